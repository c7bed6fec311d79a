/*
 * Holds the client's per-map display and auto-navigation state as static fields, and handles map
 * entry, tile passability queries and cross-map pathing for the main player. entermap runs start
 * once to load display and pick-up preferences, then builds the layer, the resource loaders and
 * the main player object; it needs netloaderM, the cached Hero prefab and the Game scene object to
 * already exist. Block and cover grids arrive through TheInit and are read by GetBlockLogic,
 * GetAlphaLogic, FindRoad and the point-finding helpers; when those grids are null, tile queries
 * fall back to mDefaultBlock or 0. DoGotoCommand and CrossAutoFindRoad turn a target map and tile
 * into a Goto on mTarget, either directly, through a listed map connection, or through a
 * breadth-first search over mMiniMapConn. Reads of the shared ghost and connection collections are
 * wrapped in a lock on those collections.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
public class DisplayMap
{
    public static int mWidth = 800;
    public static int mHeight = 480;
    public static int mHeightForLittleMap = 800;
    /// <summary>
    /// Tile size in pixels. entermap and the Pixel2Screen helpers use the same 48 and 32 as
    /// literals, so changing these fields alone does not change those conversions.
    /// </summary>
    public static int cellWidth = 48;
    public static int cellHeight = 32;
    /// <summary>
    /// Both flags are copied from the current map in entermap. GetBlockLogic uses mRunPlayer for
    /// tiles holding another player and mRunMonster for tiles holding an NPC: when a flag is set
    /// that tile is FREEPASS, otherwise PLAYERPASS.
    /// </summary>
    public static bool mRunMonster = false;
    public static bool mRunPlayer = false;
    /// <summary>
    /// Logical grid bounds checked by IsValidLogic and passed to ToolsAStar; valid coordinates are
    /// 0 to 255 on each axis with these defaults.
    /// </summary>
    public static int mLogicWidth = 256;
    public static int mLogicHeight = 256;
    /// <summary>
    /// Value GetBlockLogic returns for any tile outside the grid or while mBlockData is null;
    /// TheInit replaces it with the map's own default.
    /// </summary>
    public static int mDefaultBlock = 0;
    public static string mMapName;
    /// <summary>
    /// Must be assigned before entermap runs, because entermap passes netloaderM and its
    /// mAnimLoader into the new animation loader without a null check.
    /// </summary>
    public static InterSource.NetLoaderMaster netloaderM;
    public static InterSource.NetLoaderVDD mVDDLoader;
    /// <summary>
    /// Created on the first entermap only; neither CleanData nor DestroyTheEnd clears it, so the
    /// job-specific preloads run once per session and every later mVDDLoader is chained to this
    /// same instance.
    /// </summary>
    public static InterSource.NetLoaderVDD mVDDPreLoader;
    public static InterSource.NetLoaderAnimation mAnimLoader;
    /// <summary>
    /// Obtained from mAnimLoader when null; CleanData destroys and nulls it, so the next entermap
    /// loads it again from the new animation loader.
    /// </summary>
    public static InterSource.DisplayAnim mMonsterDieAnimLoader;
    /// <summary>
    /// Fetched from the main camera once and then kept; CleanData only calls CleanMap on it and
    /// leaves the reference in place.
    /// </summary>
    public static DisplayGround mGround;
    public static DisplayLayer mLayerMid;
    /// <summary>
    /// Indexed [x, y] in logical tiles; true marks a blocked tile that GetBlockLogic reports as
    /// NOTPASS. SetBlockLogic can only set entries to true.
    /// </summary>
    public static bool[,] mBlockData;
    /// <summary>
    /// Indexed [x, y]; GetAlphaLogic returns the entry directly, or 0 when the tile is out of range
    /// or no cover data is loaded.
    /// </summary>
    public static int[,] mCoverData;
    /// <summary>
    /// Pixel coordinates of the centre of the player's tile, set in entermap as tile * 48 + 24 and
    /// tile * 32 + 16.
    /// </summary>
    public static int mFocusX = 0;
    public static int mFocusY = 0;
    /// <summary>
    /// Pixel origin subtracted by Pixel2ScreenX/Y and added back by Screen2PixelX/Y.
    /// </summary>
    public static int mRenderFocusX = 0;
    public static int mRenderFocusY = 0;
    public static int mFocusLastStepX = 0;
    public static int mFocusLastStepY = 0;
    public static int mFocusMoveTimeX = 160;
    public static int mFocusMoveTimeY = 240;
    public static int mRenderTick = 0;
    public static int mRenderCount = 0;
    public static int mRenderCountMax = 2;
    public static int mRenderGap = 0;
    public static bool mWindowFocus = true;
    public static int mSceneCharactersNum = 0;
    /// <summary>
    /// The main player's display object, created in entermap. StopAction, CrossAutoFindRoad's
    /// movement paths, FindNpcPointHandle, AutoCrossFindPoint, FindPointToGo's fallback and
    /// IsTooFar all read it, so it must be set before they run; DestroyTheEnd drops the reference.
    /// </summary>
    public static DisplayGameObjectMain mTarget;
    public static float mScale = 1f;
    public static bool mRightDown = false;
    public static int mRunSoundID = 4003;
    public static int mWeather = 0;
    /// <summary>
    /// Set to true at the end of entermap, just before InitLoad.
    /// </summary>
    public static bool initflag = false;
    public static bool ChangeMapLoading = false;
    public static bool mShowOtherPlayer = true;
    public static bool mShowPlayerName = true;
    public static ToolsPlantLoader mPlantLoading;
    public static InterSource.VDD mMapconnVDD;
    public static bool mIsFlyTo = false;
    private static bool IsCrossAuto = false;
    /// <summary>
    /// Plain wrapper over IsCrossAuto. CrossAutoFindRoad sets it when it starts a long or cross-map
    /// walk, and StopAction clears it.
    /// </summary>
    public static bool mIsCrossAuto
    {
        get
        {
            return IsCrossAuto;
        }
        set
        {
            IsCrossAuto = value;
        }
    }
    public static bool mIsStopFindGo = true;
    public static bool mIsCollecting = false;
    /// <summary>
    /// StopAction resets this to 0, and DoGotoCommand also resets it to 0 when it finds it at 1
    /// before starting a new goto.
    /// </summary>
    public static int mAutoFightState = 0;
    public class Em_nAutoFightState
    {
        public const int None = 0;
    }
    public enum AutoFightType
    {
        Noting = 0,
    }
    public static bool mIsFightingMon = false;
    public static int mWalk = 0;
    private static float mUICameraSize;
    /// <summary>
    /// Each assignment, even of an unchanged value, broadcasts a RESIZE message with no payload
    /// through MsgDispatch.
    /// </summary>
    public static float UICameraSize
    {
        set
        {
            mUICameraSize = value;
            MsgDispatch.SendMsg((int)MsgIDDefine.RESIZE, null);
        }
        get
        {
            return mUICameraSize;
        }
    }
    public static int mRundir = -1;
    public static string mNPCTalkTarget = string.Empty;
    public static uint mMonTarget = 0;
    public static string mLastFindMap = string.Empty;
    public static string mLastFindTargetName = string.Empty;
    public static uint mLastFindTargetID = 0;
    public static int mLastFindMapX = 0;
    public static int mLastFindMapY = 0;
    /// <summary>
    /// Route key compared with the auto_road string built in CrossAutoFindRoad
    /// (map_x_y_walk_target). A differing key clears it unless the search is a boss search, and an
    /// empty or differing key allows the SHOWAUTOSKILLBTN message with value 1 to be sent.
    /// </summary>
    public static string mContinuFindRoud = string.Empty;
    public static bool mStartAutoFight = false;
    public static bool mStartFindTarget = false;
    public static bool mOneAttack = false;
    public static int mOneSkill = 0;
    public static int mSkillState = 0;
    public static int mLastSkill = 0;
    public static int mDefaultKill = 0;
    public static bool PlayerHide = false;
    public static bool isStart = false;
    public static bool mIsDoTask = false;
    public static string mUIToNotice = string.Empty;
    public static bool mIsConnectAgain = false;
    public static bool mIsAutoLogin = false;
    public static bool mIsDoingTask = false;
    public static bool mIsFreezing = false;
    public static bool mIsFirstInGame = false;
    public static UnityEngine.Vector2 mHookPoint = new UnityEngine.Vector2(0, 0);
    public static bool mIsOutHookPoint = false;
    public static bool mIsDelayTalk = false;
    public static bool mIsStopDoingSth = false;
    public static bool mFlyToFight = false;
    public static bool mFindAttackMonPos = false;
    public static int mFindAttackX = 0;
    public static int mFindAttackY = 0;
    public static uint mLastTarget = 0;
    public static string mLoginName = string.Empty;
    public static bool mShowXunzhang = false;
    private static GameObject Hero;
    private static GameObject Game;
    public static string mTmzcState = string.Empty;
    public static List<UnityEngine.Vector2> mNpcMapLinePosList = new List<UnityEngine.Vector2>();
    public static UnityEngine.Vector3 mNpcEndPoint = new UnityEngine.Vector3(0, 0, 0);
    public static string mNpcPosShowText = string.Empty;
    /// <summary>
    /// CrossAutoFindRoad sends SHOWAUTOSKILLBTN with value 1 only while this is true.
    /// </summary>
    public static bool CouldUseFeiXie = true;                                                                                 // 进入地图后禁止使用飞行、卷轴等瞬间地图间传送
    public static int mDialogImgIndex = 0;
    public static string mGameArea = string.Empty;
    public static int mMallState = 0;
    public enum MallState
    {
        None = 0,
        NpcShop = 1,
        GuildShop = 2,
    }
    public static float GameCameraSize;
    public static tk2dSpriteCollectionData GameItem;
    public const int mNPCLastClothID = 3005;
    public const int mPlayerLastWomanClothID = 1008;
    public const int mPlayerLastManClothID = 8;
    public const int mPlayerLastWeaponID = 40;
    public const int mPlayerLastWingID = 2;
    /// <summary>
    /// start sets these three from Performance_flag: the default performance mode turns all three
    /// off, and the other mode turns all three on.
    /// </summary>
    public static bool mUseNPCLast = false;
    public static bool mUsePlayerLast = false;
    public static bool mHideWing = false;
    public static int mAllActivityLevelPoint = 0;
    public static int mMaxActivityLevelPoint = 0;
    public static bool mLevelFlag = true;
    public static bool mBlueEffectFlag = false;                                                     // 是否显示装备蓝品以上的特效
    public static bool mPurpleEffectFlag = false;                                                   // 是否显示装备紫品以上的特效
    public static bool mOrangeEffectFlag = false;                                                   // 是否显示装备橙品以上的特效
    public static bool mGoldenEffectFlag = false;                                                   // 是否显示装备金品以上的特效
    public static bool mRedEffectFlag = false;                                                   // 是否显示装备红品以上的特效
    /// <summary>
    /// Each pick-up flag defaults to true in start. The golden flag is stored under the
    /// pickUp_Yellow key, not a golden-named key.
    /// </summary>
    public static bool mPickUpWhite = false;
    public static bool mPickUpBlue = false;
    public static bool mPickUpPurple = false;
    public static bool mPickUpGolden = false;
    public static bool mPickUpOrange = false;
    public static bool mPickUpRed = false;
    public static bool mUpdatePos = false;
    public static InterSource.NetLoaderMapData netLoader;
    public static bool mIsPickUpItem = false;                                                // 是否拾取掉落于地面的物品
    public static uint mPickUpItemID = 0;
    /// <summary>
    /// Stays -1 until start runs; start then reads show_player_num, or writes and uses 50 when the
    /// key is missing.
    /// </summary>
    public static int mShowPlayerNum = -1;
    public static string mServerName = string.Empty;
    public static string mServerId = string.Empty;
    public static bool mUseSkillNowFlag = false;
    public static bool ShowJHM = false;
    public static int HCorZYZ = 0;
    public static bool mIsOpenRound = false;
    /// <summary>
    /// Loads preferences into the static flags, running once via the isStart guard in entermap.
    /// Every effect and pick-up flag follows the same rule: a missing key counts as on and has 1
    /// written back, a stored 1 is on, and any other stored value is off. Finally it caches the
    /// Hero prefab and the Game scene object that entermap uses to build the player.
    /// </summary>
    private static void start()
    {
        if (PlayerPrefs.HasKey("blue_effect_flag") == false ||
            PlayerPrefs.GetInt("blue_effect_flag") == 1)
        {
            PlayerPrefs.SetInt("blue_effect_flag", 1);
            mBlueEffectFlag = true;
        }
        else
        {
            mBlueEffectFlag = false;
        }

        if (PlayerPrefs.HasKey("purple_effect_flag") == false ||
            PlayerPrefs.GetInt("purple_effect_flag") == 1)
        {
            PlayerPrefs.SetInt("purple_effect_flag", 1);
            mPurpleEffectFlag = true;
        }
        else
        {
            mPurpleEffectFlag = false;
        }

        if (PlayerPrefs.HasKey("orange_effect_flag") == false ||
            PlayerPrefs.GetInt("orange_effect_flag") == 1)
        {
            PlayerPrefs.SetInt("orange_effect_flag", 1);
            mOrangeEffectFlag = true;
        }
        else
        {
            mOrangeEffectFlag = false;
        }

        if (PlayerPrefs.HasKey("golden_effect_flag") == false ||
            PlayerPrefs.GetInt("golden_effect_flag") == 1)
        {
            PlayerPrefs.SetInt("golden_effect_flag", 1);
            mGoldenEffectFlag = true;
        }
        else
        {
            mGoldenEffectFlag = false;
        }

        if (PlayerPrefs.HasKey("red_effect_flag") == false ||
            PlayerPrefs.GetInt("red_effect_flag") == 1)
        {
            PlayerPrefs.SetInt("red_effect_flag", 1);
            mRedEffectFlag = true;
        }
        else
        {
            mRedEffectFlag = false;
        }

        if (PlayerPrefs.HasKey("pickUp_White") == false ||
            PlayerPrefs.GetInt("pickUp_White") == 1)
        {
            PlayerPrefs.SetInt("pickUp_White", 1);
            mPickUpWhite = true;
        }
        else
        {
            mPickUpWhite = false;
        }

        if (PlayerPrefs.HasKey("pickUp_Blue") == false ||
            PlayerPrefs.GetInt("pickUp_Blue") == 1)
        {
            PlayerPrefs.SetInt("pickUp_Blue", 1);
            mPickUpBlue = true;
        }
        else
        {
            mPickUpBlue = false;
        }

        if (PlayerPrefs.HasKey("pickUp_Purple") == false ||
            PlayerPrefs.GetInt("pickUp_Purple") == 1)
        {
            PlayerPrefs.SetInt("pickUp_Purple", 1);
            mPickUpPurple = true;
        }
        else
        {
            mPickUpPurple = false;
        }

        if (PlayerPrefs.HasKey("pickUp_Yellow") == false ||
            PlayerPrefs.GetInt("pickUp_Yellow") == 1)
        {
            PlayerPrefs.SetInt("pickUp_Yellow", 1);
            mPickUpGolden = true;
        }
        else
        {
            mPickUpGolden = false;
        }

        if (PlayerPrefs.HasKey("pickUp_Orange") == false ||
            PlayerPrefs.GetInt("pickUp_Orange") == 1)
        {
            PlayerPrefs.SetInt("pickUp_Orange", 1);
            mPickUpOrange = true;
        }
        else
        {
            mPickUpOrange = false;
        }

        if (PlayerPrefs.HasKey("pickUp_Red") == false ||
            PlayerPrefs.GetInt("pickUp_Red") == 1)
        {
            PlayerPrefs.SetInt("pickUp_Red", 1);
            mPickUpRed = true;
        }
        else
        {
            mPickUpRed = false;
        }

        // A missing key or 1 selects the default mode: stores 1 and turns off the last-NPC,
        // last-player and hide-wing options. Any other value is normalised to 0 and turns all
        // three on. level_flag is written as 1 in both branches.
        if (PlayerPrefs.HasKey("Performance_flag") == false ||
            PlayerPrefs.GetInt("Performance_flag") == 1)
        {
            PlayerPrefs.SetInt("Performance_flag", 1);
            PlayerPrefs.SetInt("level_flag", 1);
            mLevelFlag = true;
            PlayerPrefs.SetInt("oneNPC_flag", 0);
            mUseNPCLast = false;
            PlayerPrefs.SetInt("onePlayer_flag", 0);
            mUsePlayerLast = false;
            PlayerPrefs.SetInt("hideWing_flag", 0);
            mHideWing = false;
        }
        else
        {
            PlayerPrefs.SetInt("Performance_flag", 0);
            PlayerPrefs.SetInt("level_flag", 1);
            mLevelFlag = true;
            PlayerPrefs.SetInt("oneNPC_flag", 1);
            mUseNPCLast = true;
            PlayerPrefs.SetInt("onePlayer_flag", 1);
            mUsePlayerLast = true;
            PlayerPrefs.SetInt("hideWing_flag", 1);
            mHideWing = true;
        }

        if (!PlayerPrefs.HasKey("show_player_num"))
        {
            PlayerPrefs.SetInt("show_player_num", 50);
            mShowPlayerNum = 50;
        }
        else
        {
            mShowPlayerNum = PlayerPrefs.GetInt("show_player_num");
        }

        // Marked before the resource lookups, so later entermap calls skip all of start even if
        // those lookups returned nothing.
        isStart = true;

        Hero = (GameObject)Resources.Load("GameController/Player/Hero");
        Game = GameObject.Find("Game");
    }

    /// <summary>
    /// Enters a map at logical tile (characterx, charactery). It runs start if needed, records the
    /// map name and weather, builds a fresh mid layer and loaders, instantiates and configures the
    /// main player, and sets the camera focus. The order matters: mAnimLoader needs mVDDLoader,
    /// which needs mVDDPreLoader, and the player needs the layer, the Game object and the ghost
    /// table before its name, death state and position are applied.
    /// </summary>
    public static void entermap(string map_name, int weather, int characterx, int charactery)
    {
        if (!isStart)
        {
            start();
        }

        mMapName = map_name;
        mWeather = weather;

        // A new layer is created on every entry; the previous layer is not destroyed here.
        mLayerMid = new DisplayLayer();
        mLayerMid.TheInit();

        GameMsgReceive.ClearAttackEffectList();
        // Preloads run only when the preloader does not exist yet. The set loaded depends on the
        // main character's job value (100, 101 or 102), followed by a list shared by every job and
        // three LoadVDDLocal entries.
        if (mVDDPreLoader == null)
        {
            mVDDPreLoader = new InterSource.NetLoaderVDD();
            mVDDPreLoader.TheInit(null);
            if (Global.mInterClient.mMainCharacter.mJob == 100)
            {
                mVDDPreLoader.LoadAF("e/102/1", true);
                mVDDPreLoader.LoadAF("e/103/1", true);
                mVDDPreLoader.LoadAF("e/104/1", true);
                mVDDPreLoader.LoadAF("e/105/1", true);
                mVDDPreLoader.LoadAF("e/106/1", true);
                mVDDPreLoader.LoadAF("e/107/1", true);
            }
            else if (Global.mInterClient.mMainCharacter.mJob == 101)
            {
                mVDDPreLoader.LoadAF("e/401/1", true);
                mVDDPreLoader.LoadAF("e/401/2", true);
                mVDDPreLoader.LoadAF("e/401/3", true);
                mVDDPreLoader.LoadAF("e/402/1", true);
                mVDDPreLoader.LoadAF("e/405/1", true);
                mVDDPreLoader.LoadAF("e/405/2", true);
                mVDDPreLoader.LoadAF("e/409/1", true);
                mVDDPreLoader.LoadAF("e/409/2", true);
                mVDDPreLoader.LoadAF("e/412/1", true);
                mVDDPreLoader.LoadAF("e/412/2", true);
                mVDDPreLoader.LoadAF("e/414/1", true);
                mVDDPreLoader.LoadAF("e/414/2", true);
                mVDDPreLoader.LoadAF("e/411/1", true);
            }
            else if (Global.mInterClient.mMainCharacter.mJob == 102)
            {
                mVDDPreLoader.LoadAF("e/503/1", true);
                mVDDPreLoader.LoadAF("e/503/2", true);
                mVDDPreLoader.LoadAF("e/503/3", true);
                mVDDPreLoader.LoadAF("e/504/1", true);
                mVDDPreLoader.LoadAF("e/504/2", true);
                mVDDPreLoader.LoadAF("e/504/3", true);
                mVDDPreLoader.LoadAF("e/505/1", true);
                mVDDPreLoader.LoadAF("e/505/2", true);
                mVDDPreLoader.LoadAF("e/514/1", true);
                mVDDPreLoader.LoadAF("e/514/2", true);
                mVDDPreLoader.LoadAF("e/507/1", true);
                mVDDPreLoader.LoadAF("e/507/2", true);
                mVDDPreLoader.LoadAF("e/509/1", true);
                mVDDPreLoader.LoadAF("e/509/2", true);
                mVDDPreLoader.LoadAF("e/512/1", true);
                mVDDPreLoader.LoadAF("e/512/2", true);
            }

            mVDDPreLoader.LoadAF("e/611/1", true);
            mVDDPreLoader.LoadAF("e/612/1", true);
            mVDDPreLoader.LoadAF("e/613/1", true);
            mVDDPreLoader.LoadAF("e/614/2", true);
            mVDDPreLoader.LoadAF("e/615/2", true);
            mVDDPreLoader.LoadAF("e/616/1", true);
            mVDDPreLoader.LoadAF("e/617/1", true);
            mVDDPreLoader.LoadAF("e/618/1", true);
            mVDDPreLoader.LoadAF("e/619/1", true);

            mVDDPreLoader.LoadVDDLocal("e/602/1", true);
            mVDDPreLoader.LoadVDDLocal("e/10000/0", true);
            mVDDPreLoader.LoadVDDLocal("e/406/1", true);
        }

        // Created whenever CleanData or DestroyTheEnd has nulled it, and always chained to the
        // long-lived preloader.
        if (mVDDLoader == null)
        {
            mVDDLoader = new InterSource.NetLoaderVDD();
            mVDDLoader.TheInit(mVDDPreLoader);
        }

        // Checks the client's current map ID rather than the map_name argument; only maps whose ID
        // contains "bjxc" get this extra local resource.
        if (Global.mInterClient.mMap.mMap_ID.Contains("bjxc"))
        {
            mVDDLoader.LoadVDDLocal("h/3030/0", false);
        }

        if (mPlantLoading == null)
        {
            mPlantLoading = Global.mUIReceive.GetComponent<UIMsgReceive>().mPlantLoad;
        }

        // A new animation loader is made on every entry. The previous one is expected to have been
        // destroyed by CleanData or DestroyTheEnd, which both call DestroyTheEnd on it and null
        // it.
        mAnimLoader = new InterSource.NetLoaderAnimation();
        mAnimLoader.TheInit(mVDDLoader, netloaderM.mAnimLoader, netloaderM);

        if (mMonsterDieAnimLoader == null)
        {
            mMonsterDieAnimLoader = mAnimLoader.LoadAnim("e/10001/1", true, false);
        }

        if (mGround == null)
        {
            mGround = Camera.main.GetComponent<DisplayGround>();
        }
        // Instantiates the Hero prefab cached by start, takes its DisplayGameObjectMain component,
        // parents it under the Game object and resets its scale.
        mTarget = ((GameObject)UnityEngine.Object.Instantiate(Hero)).GetComponent(typeof(DisplayGameObjectMain)) as DisplayGameObjectMain;

        mTarget.gameObject.transform.parent = Game.transform;
        mTarget.gameObject.transform.localScale = Vector3.one;

        // Tile to pixel: for example, tile (10, 5) gives pixel position (480, 160), the tile's
        // top-left corner, whereas mFocusX/Y below use the tile centre.
        mTarget.mPixelPositionX = characterx * 48;
        mTarget.mPixelPositionY = charactery * 32;

        // Starts loading the map file Global.ASSERT_PATH + "map/" + map_name; CleanData destroys
        // this loader.
        netLoader = new InterSource.NetLoaderMapData();
        netLoader.Load(Global.ASSERT_PATH + "map/" + map_name);

        mRunMonster = Global.mInterClient.mMap.mRunMonster;
        mRunPlayer = Global.mInterClient.mMap.mRunPlayer;

        mTarget.mIsMain = true;
        mTarget.ShowHp = true;
        mTarget.ShowNeigon = true;
        mTarget.ShowName = true;
        mTarget.mObjectType = Global.GAMEOBJECT_MAIN_PLAYER;

        mTarget.set_owner(mLayerMid);
        mTarget.mParam = Global.mInterClient.mMainCharacter.mID;

        mTarget.SetHP(Global.mInterClient.mMainCharacter.mHp,
           Global.mInterClient.mMainCharacter.mMaxHp,
           false);
        mTarget.SetNeigong(Global.mInterClient.mMainCharacter.mNeiGong,
                           Global.mInterClient.mMainCharacter.mMaxNeiGong);
        mTarget.mLevel = Global.mInterClient.mMainCharacter.mLevel;
        mTarget.mRebornLevel = Global.mInterClient.mMainCharacter.mRebornLevel;
        mTarget.mEquipEffect = Global.mInterClient.mMainCharacter.mEquipEffect;
        mTarget.mClientDoAction = Global.mInterClient.mMainCharacter.mClientDoAction;

        // Any positive VIP.VIPTIME counts as the month-card privilege, which is passed to SetName
        // together with white (0xFFFFFF).
        bool isMonthcardPrivilege = (VIP.VIPTIME) > 0 ? true : false;

        mTarget.SetName(Global.mInterClient.mMainCharacter.mName, 0xFFFFFF, isMonthcardPrivilege);

        mTarget.CreatSuitBuff(Global.mInterClient.mMainCharacter.mSuitMark);
        mTarget.mIsMain = true;

        mTarget._gameMsgReceive = Game.GetComponent<GameMsgReceive>();

        mTarget.SetTargetRing(mTarget._gameMsgReceive.TargetRingObj);

        mTarget._gameMsgReceive.CheckParalysis(mTarget);
        mTarget._gameMsgReceive.CheckRingBuff();

        mTarget.mTextNameShow = true;

        mTarget.mGender = Global.mInterClient.mMainCharacter.mGender;
        // The mount preference is stored per character name and defaults to 1. Only a stored 0
        // closes the mount; any other value leaves it open.
        if (!PlayerPrefs.HasKey("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName))
        {
            PlayerPrefs.SetInt("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName, 1);          // 默认开启1
        }

        int typeStatus = PlayerPrefs.GetInt("LaunchedMountStatus_" + Global.mInterClient.mMainCharacter.mName);
        if (typeStatus == 0)
        {
            mTarget.mMountClose = true;
        }
        else
        {
            mTarget.mMountClose = false;
        }

        // mObjectType was set to GAMEOBJECT_MAIN_PLAYER above, so this takes the 0.85 equipment
        // scale branch.
        if (mTarget.mObjectType == Global.GAMEOBJECT_OTHER_PLAYER ||
            mTarget.mObjectType == Global.GAMEOBJECT_MAIN_PLAYER)
        {
            mTarget.EquipScaleParent.localScale = new Vector3(0.85f, 0.85f, 1);
        }
        else
        {
            mTarget.EquipScaleParent.localScale = Vector3.one;
        }

        // Applies cloth, weapon, wing and mount from the main character's data before the object
        // is positioned and added to the layer.
        mTarget.Dress(Global.PARTS_CLOTH, Global.mInterClient.mMainCharacter.mCloth);
        mTarget.Dress(Global.PARTS_WEAPON, Global.mInterClient.mMainCharacter.mWeapon);
        mTarget.Dress(Global.PARTS_WING, Global.mInterClient.mMainCharacter.mWing);
        mTarget.Dress(Global.PARTS_MOUNT, Global.mInterClient.mMainCharacter.mMount);

        mTarget.set_position(characterx, charactery);
        mTarget.mPlayer.Direction = Global.mInterClient.mMainCharacter.mDir;
        mLayerMid.add_object(mTarget);

        // The ghost table is locked, as in every other reader here. Ghosts are keyed by the ID as
        // a string, so mParam is converted with ToString before the lookup.
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (Global.mInterClient.mMap.mGhosts.ContainsKey(mTarget.mParam.ToString()))
            {
                InterMsg.InterGhost g =
                    (InterMsg.InterGhost)Global.mInterClient.mMap.mGhosts[mTarget.mParam.ToString()];
                SetGhostName(g, mTarget);
                // A ghost whose status holds the dead key sets mMofadunbegin and sends
                // UIPLAYONE_COMMAND with the player's ID.
                if (g.mStatus.ContainsKey(GameConstant.MAINCHAR_STATE_DEAD))
                {
                    //死亡动画
                    mTarget.mMofadunbegin = true;
                    MsgDispatch.SendMsg((int)MsgIDDefine.UIPLAYONE_COMMAND, mTarget.mParam);
                }
            }
        }

        // A main character with HP at or below zero enters the dead state; otherwise HP is applied
        // again after the ghost-based setup.
        if (Global.mInterClient.mMainCharacter.mHp <= 0)
        {
            mTarget.dead();
        }
        else
        {
            mTarget.SetHP(Global.mInterClient.mMainCharacter.mHp,
                                    Global.mInterClient.mMainCharacter.mMaxHp,
                                    false);
        }

        // Only job 100 receives the walk speed-up, with the value taken from
        // mWalkSpeedWarriorClientParam.
        if (Global.mInterClient.mMainCharacter.mJob == 100)
        {
            mTarget.SpeedUp = true;
            mTarget.SpeedUpParam = Global.mInterClient.mWalkSpeedWarriorClientParam;
        }

        // Focus is the centre of the starting tile: tile (10, 5) gives (10*48+24, 5*32+16) = (504,
        // 176).
        mFocusX = characterx * 48 + 24;
        mFocusY = charactery * 32 + 16;

        // initflag is raised before InitLoad, so it is already true while InitLoad runs.
        initflag = true;
        
        mTarget.InitLoad();
    }

    public static void DieMask()
    {

    }

    public static void ClearDieMask()
    {

    }

    public static void ResetSize()
    {

    }

    public static void BuildMask(int mask_type)
    {

    }
    public static void processResize()
    {
        ResetSize();
    }
    public static void SetRenderGap(int i)
    {

    }

    /// <summary>
    /// Stores the block grid, default block value and cover grid from the loaded map data; from
    /// then on the tile queries read these instead of falling back.
    /// </summary>
    public static void TheInit(InterSource.DisplayMapData mapdata)
    {
        mBlockData = mapdata.mBlockData;
        mDefaultBlock = mapdata.mDefaultBlock;
        mCoverData = mapdata.mCoverData;
    }

    /// <summary>
    /// Passes the connection's destination name and tile straight to mGround.CreateMapConn; mGround
    /// must already be set by entermap.
    /// </summary>
    public static void SetMapconnData(string desname, int x, int y)
    {
        mGround.CreateMapConn(desname, x, y);
    }

    /// <summary>
    /// Cancels automatic fighting, task walking and target following, clears the remembered target
    /// name and ID, stops mTarget's movement and clears the cross-map flag. mContinuFindRoud and
    /// the last map and coordinates are left untouched.
    /// </summary>
    public static void StopAction()
    {
        mStartAutoFight = false;
        mAutoFightState = 0;
        mIsDoTask = false;
        mIsDoingTask = false;
        mLastFindTargetName = string.Empty;
        mLastFindTargetID = 0;
        mTarget.StopMove();
        mIsCrossAuto = false;
    }

    // 寻路的闭包
    public static List<Vector2> FindRoad(Vector2 sp, Vector2 ep)
    {
        // Runs a fresh A* search over the current block grid and logical bounds from sp to ep,
        // returns whatever path it produced, and destroys the solver before returning. A null
        // mBlockData is passed through to the solver as is.
        List<Vector2> mList = null;
        ToolsAStar mAStar = new ToolsAStar();
        mAStar.TheInit(mBlockData, mLogicWidth, mLogicHeight, sp, ep);
        mList = mAStar.findPath();
        mAStar.DestroyTheEnd();
        mAStar = null;

        return mList;
    }

    /// <summary>
    /// Per-map teardown. It hides the preview notice, then destroys and nulls the monster-death
    /// animation, map data loader, animation loader and VDD loader, cleans the ground without
    /// dropping it, and nulls both grids. mTarget, mLayerMid and mVDDPreLoader are kept, and
    /// afterwards GetBlockLogic returns mDefaultBlock.
    /// </summary>
    public static void CleanData(bool gc_clean = true)
    {
        //隐藏预告
        FunPreNotice.Hide();

        if (mMonsterDieAnimLoader != null)
        {
            mMonsterDieAnimLoader.DestroyTheEnd();
            mMonsterDieAnimLoader = null;
        }

        if (netLoader != null)
        {
            netLoader.DestroyTheEnd();
            netLoader = null;
        }

        if (mGround != null)
        {
            mGround.CleanMap();
        }

        if (mAnimLoader != null)
        {
            mAnimLoader.DestroyTheEnd();
            mAnimLoader = null;
        }

        if (mVDDLoader != null)
        {
            mVDDLoader.DestroyTheEnd();
            mVDDLoader = null;
        }

        mBlockData = null;
        mCoverData = null;
    }

    /// <summary>
    /// Fuller teardown. It drops the mTarget reference without destroying its GameObject, destroys
    /// the ground, animation loader and VDD loader, and nulls the grids and mMapconnVDD. netLoader
    /// and mMonsterDieAnimLoader are not touched here.
    /// </summary>
    public static void DestroyTheEnd(bool gc_clean = true)
    {
        mTarget = null;

        if (mGround != null)
        {
            mGround.DestroyTheEnd();
        }

        if (mAnimLoader != null)
        {
            mAnimLoader.DestroyTheEnd();
            mAnimLoader = null;
        }

        if (mVDDLoader != null)
        {
            mVDDLoader.DestroyTheEnd();
            mVDDLoader = null;
        }

        mBlockData = null;
        mCoverData = null;
        mMapconnVDD = null;
    }

    /// <summary>
    /// processActivate and processDeactivate only record window focus in mWindowFocus; nothing else
    /// in this class reads it.
    /// </summary>
    public static void processActivate()
    {
        mWindowFocus = true;
    }

    public static void processDeactivate()
    {
        mWindowFocus = false;
    }


    public static DisplayPixesObject MouseFocusObject
    {
        set
        {

        }
    }

    public static DisplayPixesObject MyHitTest(int x, int y)
    {
        return null;
    }
    /// <summary>
    /// Negative pixel x is shifted a further 48 left. With mRenderFocusX = 100, x = 10 gives -90
    /// and x = -10 gives -10 - 100 - 48 = -158.
    /// </summary>
    public static int Pixel2ScreenX(int x)
    {
        if (x < 0)
        {
            return x - mRenderFocusX - 48;
        }
        return x - mRenderFocusX;
    }

    /// <summary>
    /// Same rule vertically with a 32-pixel extra shift for negative y: with mRenderFocusY = 50, y
    /// = -5 gives -87.
    /// </summary>
    public static int Pixel2ScreenY(int y)
    {
        if (y < 0)
        {
            return y - mRenderFocusY - 32;
        }
        return y - mRenderFocusY;
    }

    /// <summary>
    /// Adds the render focus back with no negative-value adjustment, so a round trip with
    /// Pixel2ScreenX returns the original value only for non-negative pixel x.
    /// </summary>
    public static int Screen2PixelX(int x)
    {
        return x + mRenderFocusX;
    }

    public static int Screen2PixelY(int y)
    {
        return y + mRenderFocusY;
    }
    /// <summary>
    /// Returns 0 for out-of-range tiles or when no cover data is loaded; otherwise returns the raw
    /// cover value.
    /// </summary>
    public static int GetAlphaLogic(int x, int y)
    {
        int r = 0;
        if (!IsValidLogic(x, y))
        {
            return 0;
        }
        if (mCoverData != null)
        {
            r = mCoverData[x, y];
        }
        return r;
    }
    /// <summary>
    /// Only marks a tile as blocked. Calls for out-of-range tiles or with no grid loaded do
    /// nothing, and no method here unblocks a tile.
    /// </summary>
    public static void SetBlockLogic(int x, int y)
    {
        if (!IsValidLogic(x, y))
        {
            return;
        }
        if (mBlockData != null)
        {
            mBlockData[x, y] = true;
        }
    }

    /// <summary>
    /// Defaults to checking objects standing on the tile.
    /// </summary>
    public static int GetBlockLogic(int x, int y)
    {
        return GetBlockLogic(x, y, true);
    }
    /// <summary>
    /// Checks in a fixed order: out of range or no grid gives mDefaultBlock; a blocked cell gives
    /// NOTPASS; a missing client map or mTarget gives NOTPASS; a safe area gives FREEPASS; with
    /// checkobj false or an empty tile it gives FREEPASS; otherwise the occupant's type decides.
    /// For example, another player on the tile gives PLAYERPASS unless mRunPlayer is set. An
    /// occupant of a type not listed leaves the initial 0.
    /// </summary>
    public static int GetBlockLogic(int x, int y, bool checkobj)
    {
        int re = 0;
        if (mBlockData != null && IsValidLogic(x, y))
        {
            if (mBlockData[x, y])
            {
                re = GameConstant.NOTPASS;
            }
            else if (Global.mInterClient != null && Global.mInterClient.mMap != null && mTarget != null)
            {
                if (Global.mInterClient.mMap.IsInSafeArea(x, y))
                {
                    re = GameConstant.FREEPASS;
                }
                else if (checkobj)
                {
                    DisplayPixesObject obj = mLayerMid.find_object_position(x, y);
                    if (obj != null)
                    {
                        switch (obj.mObjectType)
                        {
                            case Global.GAMEOBJECT_MAPITEM:
                                re = GameConstant.FREEPASS;
                                break;
                            case Global.GAMEOBJECT_OTHER_PLAYER:
                                if (mRunPlayer)
                                {
                                    re = GameConstant.FREEPASS;
                                }
                                else
                                {
                                    re = GameConstant.PLAYERPASS;
                                }
                                break;
                            case Global.GAMEOBJECT_NPC:
                                if (mRunMonster)
                                {
                                    re = GameConstant.FREEPASS;
                                }
                                else
                                {
                                    re = GameConstant.PLAYERPASS;
                                }
                                break;
                            case Global.GAMEOBJECT_MONSTER:
                            case Global.GAMEOBJECT_FAKE_PLAYER:
                            case Global.GAMEOBJECT_COLLECT:
                            case Global.GAMEOBJECT_JOB_FUNCTION_NPC:
                            case Global.GAMEOBJECT_MAIN_PLAYER:
                                re = GameConstant.FREEPASS;
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        re = GameConstant.FREEPASS;
                    }
                }
                else
                {
                    re = GameConstant.FREEPASS;
                }
            }
            else
            {
                re = GameConstant.NOTPASS;
            }
        }
        else
        {
            re = mDefaultBlock;
        }
        return re;
    }
    /// <summary>
    /// Inclusive lower bound and exclusive upper bound: with 256x256, x = 255 is valid and x = 256
    /// is not.
    /// </summary>
    public static bool IsValidLogic(int x, int y)
    {
        if (x >= 0 && x < mLogicWidth && y >= 0 && y < mLogicHeight)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Sets the display name and colour for a ghost's object. NPCs are coloured by their action
    /// state, players by the main character's attack mode and the ghost's group, guild, PK or team,
    /// map items green with an owner suffix, fake players cyan and monsters red. It also writes
    /// obj.mName, shows or hides the guild line for players, and sets mRedColor for any type with a
    /// PK value of 200 or more. A null ghost or object returns without changes.
    /// </summary>
    public static void SetGhostName(InterMsg.InterGhost g, DisplayObjectPlayer obj)
    {
        int color = 0xFFFFFF;
        if (g == null || obj == null)
        {
            return;
        }
        string name = g.mName;
        obj.mName = g.mName;
        switch (g.mType)
        {
            case Global.GAMEOBJECT_NPC:
            case Global.GAMEOBJECT_JOB_FUNCTION_NPC:
                // Red for CANACCEPT, orange 0xFF9922 for GIVE_AWARD, otherwise white. The
                // displayed NPC name has its trailing number stripped by RemoveNameLastNum.
                if (g.mClientDoAction == (int)Global.NPC_DO_ACTION.CANACCEPT)
                {
                    color = 0xFF0000;
                }
                else if (g.mClientDoAction == (int)Global.NPC_DO_ACTION.GIVE_AWARD)
                {
                    color = 0xFF9922;
                }
                else
                {
                    color = 0xFFFFFF;
                }

                name = Global.RemoveNameLastNum(name);
                break;
            case Global.GAMEOBJECT_OTHER_PLAYER:
            case Global.GAMEOBJECT_MAIN_PLAYER:
                // The colour depends on the main character's attack mode, not on the ghost's. In
                // peace mode only the main player stays white; in group, guild and team modes,
                // matching members are cyan or green and others red, but all are white when the
                // main character has no group, guild or team; an unknown mode keeps white.
                switch (Global.mInterClient.mMainCharacter.mAttackMode)
                {
                    case Global.PLAYER_ATTACK_PEACE:
                        if (g.mType == Global.GAMEOBJECT_MAIN_PLAYER)
                        {
                            color = 0xFFFFFF;
                        }
                        else
                        {
                            color = 0xFF0000;
                        }
                        break;
                    case Global.PLAYER_ATTACK_ALL:
                        color = 0xFFFFFF;
                        break;
                    case Global.PLAYER_ATTACK_GROUP:
                        if (Global.mInterClient.mMainCharacter.mGroupID > 0)
                        {
                            if (g.mGroupID == Global.mInterClient.mMainCharacter.mGroupID)
                            {
                                color = 0x00FFFF;
                            }
                            else
                            {
                                color = 0xFF0000;
                            }
                        }
                        else
                        {
                            color = 0xFFFFFF;
                        }
                        break;
                    case Global.PLAYER_ATTACK_GUILD:
                        if (Global.mInterClient.mMainCharacter.mGuildName.Length > 0)
                        {
                            if (Global.mInterClient.mMainCharacter.mGuildName == g.mGuildName)
                            {
                                color = 0x00FF00;
                            }
                            else
                            {
                                color = 0xFF0000;
                            }
                        }
                        else
                        {
                            color = 0xFFFFFF;
                        }
                        break;
                    case Global.PLAYER_ATTACK_KILL:
                        // In kill mode, only players with a PK value of at least 200 turn red.
                        if (g.mPKValue >= 200)
                        {
                            color = 0xFF0000;
                        }
                        else
                        {
                            color = 0xFFFFFF;
                        }
                        break;
                    case Global.PLAYER_ATTACK_TEAM:
                        if (Global.mInterClient.mMainCharacter.mTeamID > 0)
                        {
                            if (g.mTeamID == Global.mInterClient.mMainCharacter.mTeamID)
                            {
                                color = 0x00FFFF;
                            }
                            else
                            {
                                color = 0xFF0000;
                            }
                        }
                        else
                        {
                            color = 0xFFFFFF;
                        }
                        break;
                    default:
                        break;
                }

                // The guild line appears only when the ghost has a guild name and one of the four
                // listed titles. In isInDominateTheWorld it appears only on the main character's
                // own object; in every other case it is closed. The guild name has its area number
                // removed and a title suffix with its own colour appended.
                if (String.IsNullOrEmpty(g.mGuildName) == false &&
                    (g.mGuildTitle == GameConstant.GUILD_MEMBER_JUNIOR ||
                     g.mGuildTitle == GameConstant.GUILD_MEMBER_PRESIDENT ||
                     g.mGuildTitle == GameConstant.GUILD_MEMBER_SENIOR ||
                     g.mGuildTitle == GameConstant.GUILD_LEADER))
                {
                    if (!Global.isInDominateTheWorld || g.mID == Global.mInterClient.mMainCharacter.mID)
                    {
                        string showName = Global.RemoveAreaNumber(g.mGuildName);
                        switch (g.mGuildTitle)
                        {
                            case GameConstant.GUILD_MEMBER_JUNIOR:
                                obj.Show_gangsName(showName, 0xFFFFFF);
                                break;
                            case GameConstant.GUILD_MEMBER_SENIOR:
                                obj.Show_gangsName(showName + " 长老", 0xFEFE33);
                                break;
                            case GameConstant.GUILD_MEMBER_PRESIDENT:
                                obj.Show_gangsName(showName + " 副会长", 0xFEFE33);
                                break;
                            case GameConstant.GUILD_LEADER:
                                obj.Show_gangsName(showName + " 会长", 0xFE9833);
                                break;
                            default:
                                break;
                        }
                    }
                    else
                    {
                        obj.Close_gangsName();
                    }
                }
                else
                {
                    obj.Close_gangsName();
                }

                // Player names are shown through ChangeAreaNumber, and the result is kept in
                // mShowName as well as used for SetName.
                obj.mShowName = Global.ChangeAreaNumber(g.mName);
                name = obj.mShowName;


                break;
            case Global.GAMEOBJECT_MAPITEM:
                color = 0x00FF00;
                // An item name of the form "a||b" is shown as a followed by the area-stripped b in
                // brackets. For example "Sword||Bob" becomes "Sword(" + RemoveAreaNumber("Bob") +
                // ")". A name without "||" is shown unchanged.
                int index = g.mName.IndexOf("||");
                if (index == -1)
                {
                    name = g.mName;
                }
                else
                {
                    name = g.mName.Substring(index + 2, g.mName.Length - (index + 2));
                    name = g.mName.Substring(0, index) + "(" + Global.RemoveAreaNumber(name) + ")";
                }
                break;
            case Global.GAMEOBJECT_FAKE_PLAYER:
                color = 0x00FFFF;
                break;
            case Global.GAMEOBJECT_MONSTER:
                color = 0xFF0000;
                break;
            default:
                break;
        }

        obj.SetName(name, color, false);

        // Applies to every ghost type, independent of the colour chosen above.
        if (g.mPKValue >= 200)
        {
            obj.mRedColor = true;
        }
        else
        {
            obj.mRedColor = false;
        }
    }

    /// <summary>
    /// Reapplies SetGhostName to every player ghost that has an object in the mid layer, for
    /// example after the main character's attack mode, group or guild changes. Ghosts without a
    /// display object are skipped.
    /// </summary>
    public static void RefreshGhostNameLevel()
    {
        lock (Global.mInterClient.mMap.mGhosts)
        {
            foreach (InterMsg.InterGhost g in Global.mInterClient.mMap.mGhosts.Values)
            {
                if (g.mType == Global.GAMEOBJECT_OTHER_PLAYER ||
                    g.mType == Global.GAMEOBJECT_MAIN_PLAYER)
                {
                    DisplayPixesObject obj = mLayerMid.find_object(g.mID);
                    if (obj != null)
                    {
                        SetGhostName(g, (DisplayObjectPlayer)obj);
                    }
                }
            }
        }
    }

    /// <summary>
    /// For every ghost of type objType that has a display object, re-dresses only the given part:
    /// cloth and weapon go through AutoDress with the ghost, and mount and wing through Dress. Any
    /// other part value does nothing.
    /// </summary>
    public static void RefreshGhostCloth(int objType, int type)
    {
        lock (Global.mInterClient.mMap.mGhosts)
        {
            foreach (InterMsg.InterGhost g in Global.mInterClient.mMap.mGhosts.Values)
            {
                if (objType == g.mType)
                {
                    DisplayPixesObject obj = mLayerMid.find_object(g.mID);
                    if (obj != null)
                    {
                        switch (type)
                        {
                            case Global.PARTS_CLOTH:
                                ((DisplayObjectPlayer)obj).AutoDress(type, g.mCloth, g);
                                break;
                            case Global.PARTS_WEAPON:
                                ((DisplayObjectPlayer)obj).AutoDress(type, g.mWeapon, g);
                                break;
                            case Global.PARTS_MOUNT:
                                ((DisplayObjectPlayer)obj).Dress(type, g.mMount);
                                break;
                            case Global.PARTS_WING:
                                ((DisplayObjectPlayer)obj).Dress(type, g.mWing);
                                break;
                            default:
                                break;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Handles a goto command whose param holds the map at index 2, x and y at 3 and 4, and the
    /// target name at 5 (6 entries) or 6 (7 entries, which also sets mFlyToFight). Any other length
    /// only clears auto-fight state 1 and sets mIsDoTask.
    /// </summary>
    public static void DoGotoCommand(string[] param)
    {
        if (mAutoFightState == 1)
        {
            mAutoFightState = 0;
        }

        mIsDoTask = true;

        if (param.Length == 6 || param.Length == 7)
        {
            string map = param[2];   // 地图的ID
            // Any map ID containing "bjxc" or "bianjingxd" is redirected: if the player is already
            // on a map of that family the current map ID is used, otherwise a fixed entry map of
            // the family is used.
            if (map.Contains("bjxc"))
            {
                if (Global.mInterClient.mMap.mMap_ID.Contains("bjxc"))
                {
                    mLastFindMap = Global.mInterClient.mMap.mMap_ID;
                }
                else
                {
                    mLastFindMap = "bjxc0";
                }
            }
            else if (map.Contains("bianjingxd"))
            {
                if (Global.mInterClient.mMap.mMap_ID.Contains("bianjingxd"))
                {
                    mLastFindMap = Global.mInterClient.mMap.mMap_ID;
                }
                else
                {
                    mLastFindMap = "bianjingxd";
                }
            }
            else
            {
                mLastFindMap = map;
            }
            int npcX = 0;   // NPC的横坐标
            int npcY = 0;   // NPC的纵坐标
            // An unparsable coordinate leaves the value at 0 because TryParse's result is ignored.
            int.TryParse(param[3], out npcX);
            int.TryParse(param[4], out npcY);

            mLastFindMapX = npcX;
            mLastFindMapY = npcY;

            string target = string.Empty;   // NPC的名称
            switch (param.Length)
            {
                case 6:
                    target = param[5];
                    mFlyToFight = false;
                    break;
                case 7:
                    target = param[6];
                    mFlyToFight = true;
                    break;
                default:
                    target = string.Empty;
                    mFlyToFight = false;
                    break;
            }

            // Switching to a different target name ends any collecting in progress.
            if (mLastFindTargetName != target)
            {
                mIsCollecting = false;
            }
            mLastFindTargetName = target;
            lock (Global.mInterClient.mMap.mGhosts)
            {
                // Takes the ID of the first ghost whose name equals the target. When none matches,
                // mLastFindTargetID keeps its previous value.
                foreach (InterMsg.InterGhost g in Global.mInterClient.mMap.mGhosts.Values)
                {
                    if (g.mName == target)
                    {
                        mLastFindTargetID = g.mID;
                        break;
                    }
                }
            }
            CrossAutoFindRoad(mLastFindMap, npcX, npcY, target, 1, mFlyToFight);
        }
    }
    /// <summary>
    /// 开始找寻至NPC的路标
    /// </summary>
    /// <param name="map_name"></param>
    /// <param name="x"></param>
    /// <param name="y"></param>
    /// <param name="target_npc"></param>
    /// <param name="walk"></param>
    /// <param name="flytofight"></param>
    public static void CrossAutoFindRoad(string map_name, int x, int y, string target_npc, int walk = 1, bool flytofight = false, bool findboss = false, int rang = 2)
    {
        // Walks mTarget toward (x, y) on map_name. On the same map it goes to the tile, or to a
        // neighbour when the tile is blocked. Otherwise it goes to the source tile of a direct
        // connection, or of the first connection whose breadth-first search over mMiniMapConn
        // reaches map_name, and it shows a tip when no route exists. It returns early with no
        // mTarget or an empty map name.
        if (mTarget == null)
        {
            return;
        }

        if (String.IsNullOrEmpty(map_name))
        {
            return;
        }

        // Map names of the "bjxc" and "bianjingxd" families may be swapped here for the current
        // map ID; see LinesMapNameReset.
        map_name = LinesMapNameReset(map_name);

        if (!String.IsNullOrEmpty(target_npc))
        {
            mLastFindTargetName = target_npc;
        }

        mOneAttack = false;

        // A saved single skill equal to AT_CROSS is cleared for any job other than warrior.
        if (mOneSkill == GameConstant.AT_CROSS && Global.mInterClient.mMainCharacter.mJob != GameConstant.PLAYER_JOB_WARRIOR)
        {
            mOneSkill = 0;
        }

        // Sends 0 first; the branches below may send 1 when the teleport option is allowed and the
        // route key is new.
        MsgDispatch.SendMsg((int)MsgIDDefine.SHOWAUTOSKILLBTN, 0);

        mFlyToFight = flytofight;

        // The route key uses mWalk from before this call, because mWalk is only updated in the
        // cross-map branch. For example map "m1", tile (10, 20), mWalk 1 and target "Npc" give
        // "m1_10_20_1_Npc".
        string auto_road = map_name + "_" + x.ToString() + "_" + y.ToString() + "_" + mWalk.ToString() + "_" + target_npc;

        // This loop runs at most once: for a normal search it clears mContinuFindRoud when the key
        // differs, and for a boss search it is skipped so the key is kept.
        while (!findboss)
        {
            if (auto_road == mContinuFindRoud)
            {
                break;
            }
            else
            {
                mContinuFindRoud = String.Empty;
                break;
            }
        }

        if (Global.mInterClient.mMap.mMap_ID == map_name)
        {
            // Only a move of more than 5 tiles on either axis counts as an automatic cross walk
            // and can offer the teleport option. On this branch that also requires mIsDoingTask
            // and a map other than "sc".
            if (Mathf.Abs(x - mTarget.mLogicPositionX) > 5 ||
                Mathf.Abs(y - mTarget.mLogicPositionY) > 5)
            {
                mIsCrossAuto = true;
                if (CouldUseFeiXie && mIsDoingTask && map_name != "sc")
                {
                    if (String.IsNullOrEmpty(mContinuFindRoud) || auto_road != mContinuFindRoud)
                    {
                        MsgDispatch.SendMsg((int)MsgIDDefine.SHOWAUTOSKILLBTN, 1);
                    }
                }
            }

            mTarget.mShowAutoFind = true;
            mTarget.mAutoFindByWalk = walk;

            int re = GetBlockLogic(x, y);
            // A target tile beyond CONNPASS, or beyond FREEPASS when mTarget cannot walk through,
            // is replaced by a passable neighbour from FindPointToGo, and the neighbour is stored
            // as the last find coordinates. Otherwise it walks to within rang tiles of the exact
            // target.
            if (re > GameConstant.CONNPASS || (re > GameConstant.FREEPASS && !mTarget.mWalkThrow))
            {
                Vector2 for_npcpoint = FindPointToGo(x, y);

                mLastFindMapX = (int)for_npcpoint.x;
                mLastFindMapY = (int)for_npcpoint.y;

                mTarget.Goto((int)for_npcpoint.x, (int)for_npcpoint.y);
            }
            else
            {
                mTarget.Goto(x, y, rang);
            }
        }
        else
        {
            mWalk = walk;
            bool isgoto = false;
            lock (Global.mInterClient.mMap.mConn)
            {
                // A direct connection to the target map is tried first, walking to its source tile
                // with range 2.
                foreach (InterMsg.InterMapConn conn in Global.mInterClient.mMap.mConn)
                {
                    if (conn.mDesMapID == map_name)
                    {
                        mIsCrossAuto = true;
                        mTarget.mShowAutoFind = true;
                        mTarget.mAutoFindByWalk = walk;
                        mTarget.Goto(conn.mFromX, conn.mFromY, 2);
                        if (CouldUseFeiXie &&
                            map_name != Global.mInterClient.mMap.mMap_ID)
                        {
                            // Unlike the same-map branch, this condition passes when either a task
                            // is running or the target is not "sc".
                            if (mIsDoingTask || map_name != "sc")                   // 在寻路时不能跳转的地图
                            {
                                if (String.IsNullOrEmpty(mContinuFindRoud) || auto_road != mContinuFindRoud)
                                {
                                    MsgDispatch.SendMsg((int)MsgIDDefine.SHOWAUTOSKILLBTN, 1);
                                }
                            }
                        }
                        isgoto = true;
                        break;
                    }
                }
            }
            // Fallback search. For each connection out of the current map, a breadth-first search
            // over mMiniMapConn starts from that connection's destination, with ctab as the
            // visited set (seeded with the current map) and ftab as the next level; deep counts
            // levels up to 100. The outer loop stops at the first connection whose search reaches
            // map_name, so later connections are not compared. Example: connection to B, B lists
            // D, D lists the target; the target is found at depth 2 and the player walks to the
            // connection's source tile.
            if (!isgoto)
            {
                //暴力寻路
                bool isfind = false;
                int min = 300;
                int minx = 0;
                int miny = 0;
                string mindesmapid = string.Empty;
                lock (Global.mInterClient.mMap.mConn)
                {
                    foreach (InterMsg.InterMapConn conn in Global.mInterClient.mMap.mConn)
                    {
                        bool iscrossfind = false;
                        int deep = 0;
                        Dictionary<string, string> ctab = new Dictionary<string, string>();
                        ctab[Global.mInterClient.mMap.mMap_ID] = Global.mInterClient.mMap.mMap_ID;
                        List<string> ftab = new List<string>();
                        ftab.Add(conn.mDesMapID);
                        while (deep < 100 && iscrossfind == false)
                        {
                            deep++;
                            if (deep >= min)
                            {
                                break;
                            }
                            object[] temp = ftab.ToArray();
                            ftab = new List<string>();
                            foreach (string s in temp)
                            {
                                if (iscrossfind == true)
                                {
                                    break;
                                }
                                ctab[s] = s;
                                if (Global.mInterClient.mMiniMapConn.ContainsKey(s) && Global.mInterClient.mMiniMapConn[s] != null)
                                {
                                    foreach (string ss in Global.mInterClient.mMiniMapConn[s])
                                    {
                                        if (ss == map_name)
                                        {
                                            iscrossfind = true;
                                            if (deep < min)
                                            {
                                                isfind = true;
                                                min = deep;
                                                minx = conn.mFromX;
                                                miny = conn.mFromY;
                                                mindesmapid = conn.mDesMapID;
                                            }
                                            break;
                                        }
                                        else
                                        {
                                            if (!ctab.ContainsKey(ss) && !ftab.Contains(ss))
                                            {
                                                ftab.Add(ss);
                                            }
                                        }
                                    }
                                }
                            }
                        }
                        if (iscrossfind == true)
                        {
                            break;
                        }
                    }
                }
                if (isfind == true)
                {
                    mIsCrossAuto = true;
                    mTarget.mShowAutoFind = true;
                    mTarget.mAutoFindByWalk = walk;
                    mTarget.Goto(minx, miny, 2);
                    if (CouldUseFeiXie && mindesmapid != Global.mInterClient.mMap.mMap_ID)
                    {
                        if (mIsDoingTask || map_name != "sc")
                        {
                            if (String.IsNullOrEmpty(mContinuFindRoud) || auto_road != mContinuFindRoud)
                            {
                                MsgDispatch.SendMsg((int)MsgIDDefine.SHOWAUTOSKILLBTN, 1);
                            }
                        }
                    }
                }
                else
                {
                    // With no map, no connection list or an empty connection list the first tip is
                    // shown; otherwise the connections exist but none leads to the target, and the
                    // second tip is shown.
                    if (Global.mInterClient.mMap == null || Global.mInterClient.mMap.mConn == null)
                    {
                        Global.FindRoadTip(Global.FindRoadTips1);
                        return;
                    }

                    lock (Global.mInterClient.mMap.mConn)
                    {
                        if (Global.mInterClient.mMap.mConn.Count <= 0)
                        {
                            Global.FindRoadTip(Global.FindRoadTips1);
                            return;
                        }
                    }

                    Debug.LogError("...........aaaaaa");

                    Global.FindRoadTip(Global.FindRoadTips2);
                }
            }
        }
    }

    /// <summary>
    /// Moves the point one tile toward the player on each axis where it is more than one tile away.
    /// For example, an NPC at (10, 10) with the player at (4, 10) gives (9, 10). If that tile is
    /// beyond FREEPASS, a free neighbour of the original point is used instead.
    /// </summary>
    public static Vector2 FindNpcPointHandle(int x, int y)
    {
        int mNeWx = x;
        int mNewy = y;

        if (Mathf.Abs(x - mTarget.mLogicPositionX) > 1)
        {
            if (x > mTarget.mLogicPositionX)
            {
                x--;
            }
            else
            {
                x++;
            }
        }

        if (Mathf.Abs(y - mTarget.mLogicPositionY) > 1)
        {
            if (y > mTarget.mLogicPositionY)
            {
                y--;
            }
            else
            {
                y++;
            }
        }

        Vector2 point = new Vector2(x, y);

        if (DisplayMap.GetBlockLogic((int)point.x, (int)point.y) > GameConstant.FREEPASS)
        {
            point = FindPointToGo(mNeWx, mNewy);
        }

        return point;
    }
    /// <summary>
    /// The flag is always stored, but it is applied to the layer only when the layer, client map
    /// and ghost table all exist.
    /// </summary>
    public static void HidePlayer(bool isHibe)
    {
        PlayerHide = isHibe;
        if (mLayerMid != null && Global.mInterClient != null && Global.mInterClient.mMap != null &&
            Global.mInterClient.mMap.mGhosts != null)
        {
            mLayerMid.Hide_PlayerObj(isHibe);
        }
    }

    // 自动跨地图寻路
    public static Vector2 AutoCrossFindPoint(int x, int y)
    {
        Vector2 point = new Vector2(x, y);
        if (mTarget.mLogicPositionX > x)
        {
            while (point.x > 0f && point.x < mLogicWidth)
            {
                point += new Vector2(1, 0);
                int re = GetBlockLogic((int)point.x, (int)point.y);
                if (re > GameConstant.CONNPASS || (re > GameConstant.FREEPASS && !mTarget.mWalkThrow))
                {
                }
                else
                {
                    return point;
                }
            }
        }
        else if (mTarget.mLogicPositionX <= x)
        {
            while (point.x > 0f && point.x < mLogicWidth)
            {
                point += new Vector2(-1, 0);
                int re = GetBlockLogic((int)point.x, (int)point.y);
                if (re > GameConstant.CONNPASS || (re > GameConstant.FREEPASS && !mTarget.mWalkThrow))
                {
                }
                else
                {
                    return point;
                }
            }
        }
        else
        {
            if (mTarget.mLogicPositionY > y)
            {
                while (point.y > 0f && point.y < mLogicHeight)
                {
                    point += new Vector2(0, 1);
                    if (GetBlockLogic((int)point.x, (int)point.y) > GameConstant.CONNPASS ||
                       (GetBlockLogic((int)point.x, (int)point.y) > GameConstant.FREEPASS && !mTarget.mWalkThrow))
                    {
                    }
                    else
                    {
                        return point;
                    }
                }
            }
            else if (mTarget.mLogicPositionY <= y)
            {
                while (point.y > 0f && point.y < mLogicHeight)
                {
                    point += new Vector2(0, -1);
                    if (GetBlockLogic((int)point.x, (int)point.y) > GameConstant.CONNPASS ||
                       (GetBlockLogic((int)point.x, (int)point.y) > GameConstant.FREEPASS && !mTarget.mWalkThrow))
                    {
                    }
                    else
                    {
                        return point;
                    }
                }
            }
        }

        Global.FindRoadTip(Global.FindRoadTips3);
        return new Vector2(mTarget.mLogicPositionX, mTarget.mLogicPositionY);
    }

    // 找一个能走的点
    public static Vector2 FindPointToGo(int x, int y)
    {
        int nx = x;
        int ny = y;
        bool findpoint = false;
        for (int i = -1; i <= 1; i++)
        {
            for (int j = -1; j <= 1; j++)
            {
                if (i == 0 && j == 0)
                {
                    continue;
                }
                if (GetBlockLogic(x + i, y + j) > GameConstant.FREEPASS)
                {
                    continue;
                }
                nx = x + i;
                ny = y + j;
                findpoint = true;
                break;
            }
            if (findpoint)
            {
                break;
            }
        }
        if (!findpoint)
        {
            Global.FindRoadTip(Global.FindRoadTips3);
            return new Vector2(mTarget.mLogicPositionX, mTarget.mLogicPositionY);
        }
        Vector2 point = new Vector2(nx, ny);
        return point;
    }

    // 剔除不必要的地图名称，进行匹配
    public static string LinesMapNameReset(string map_name)
    {
        if (!map_name.Contains("bjxc") && !map_name.Contains("bianjingxd"))
        {
            return map_name;
        }

        string ori_z_map = Global.mInterClient.mMap.mMap_ID;

        string erase_num_map = eraseNumStr(ori_z_map);
        string erase_num_last = eraseNumStr(mLastFindMap);

        if (ori_z_map != mLastFindMap && erase_num_map.Contains(erase_num_last))
        {
            return ori_z_map;
        }
        else
        {
            return map_name;
        }
    }

    // 取开头的字母部分，去掉后面的数字
    public static string eraseNumStr(string origin)
    {
        string pattern = "(^[A-Za-z]+)";

        System.Text.RegularExpressions.Match result = System.Text.RegularExpressions.Regex.Match(origin, pattern);

        if (result.Success)
        {
            string sResult = result.Groups[1].Value;
            return sResult;
        }
        else
        {
            return string.Empty;
        }
    }

    /// <summary>
    /// True when the object with this ID is missing from the mid layer or is more than 5 tiles away
    /// from mTarget on either axis. For example, a difference of 6 in x and 0 in y is too far.
    /// </summary>
    public static bool IsTooFar(uint npcid)
    {
        DisplayObjectPlayer target = mLayerMid.find_object(npcid) as DisplayObjectPlayer;
        if (target != null)
        {
            if (Mathf.Abs(mTarget.mLogicPositionX - target.mLogicPositionX) > 5 ||
                Mathf.Abs(mTarget.mLogicPositionY - target.mLogicPositionY) > 5)
            {
                return true;
            }
        }
        else
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// Wraps nIndex in a Msg_C_S_Common_Fly message and sends it through Global.SendLuaMsg under
    /// "Common" with message number 100.
    /// </summary>
    public static void SendToFly(int nIndex)
    {
        Common.Msg_C_S_Common_Fly msg = new Common.Msg_C_S_Common_Fly();
        msg.nIndex = nIndex;
        Global.SendLuaMsg("Common", 100, msg);
    }
}
