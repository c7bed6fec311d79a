/*
 * Turns server and input messages into changes on the displayed map: it builds, updates and
 * destroys the objects shown for other ghosts, drives the main character's movement, combat, buff
 * and death visuals, and updates the auto-fight and path-finding state kept in DisplayMap. Awake
 * registers every handler with MsgDispatch, and Start sets the scene scale and starts the MapMeet
 * coroutine. New map objects do not appear right away: MAP_MEET only queues the ghost id in
 * MeetList, and MapMeet builds one queued id per frame from the record in
 * Global.mInterClient.mMap.mGhosts. MAP_BYE either drops a still-queued id or destroys the object
 * already built. Most handlers find the display object by id in DisplayMap.mLayerMid and the ghost
 * record by the id's string form, with the ghost dictionary locked while they read it.
 */
using UnityEngine;
using InterMsg;
using ZalvaNo;
using System.Collections;
using System.Collections.Generic;
using System;


/// <summary>
/// MonoBehaviour whose GameObject is published as Global.mGameReceive in Awake. Its static members
/// (attack effect prefab, pools, effect list, GameScale) are shared with code that reaches them
/// without an instance, so there should be one live instance per scene.
/// </summary>
public class GameMsgReceive : MonoBehaviour
{
    /// <summary>
    /// Used to clear target selection on map change, play NPC sounds, show item tasks and try
    /// pickups after the main character runs.
    /// </summary>
    public XmlDataParse _xmlDataParse;
    /// <summary>
    /// UI entry point used to reach the HUD, mini map, other-player info panel, chat panel and
    /// loading overlay.
    /// </summary>
    public UIMsgReceive mUIMsgRec;
    /// <summary>
    /// Its hasBuff flags for the two meteor skills are set here, and it is asked to summon again
    /// after a pet dies or on entry for assassins.
    /// </summary>
    public HookController _hookController;
    /// <summary>
    /// Prefab cloned once per non-item ghost in processMapMeet; one inactive copy is also kept
    /// under the pool by InitObjBegin.
    /// </summary>
    public GameObject otherPlayerPrefab;
    /// <summary>
    /// Prefab cloned for each ground item shown on the map.
    /// </summary>
    public GameObject MapItemTK2D;
    /// <summary>
    /// Parent of every cloned ghost and item object, so CleanPlayerItem can destroy them all by
    /// walking its children.
    /// </summary>
    public GameObject otherPlayerParent;
    public GameObject Res_Paralysis;
    public GameObject Res_DieEffect;
    /// <summary>
    /// Its CameraEffect component decides whether an NPC greeting sound plays now or after the
    /// loading effect ends.
    /// </summary>
    public Camera GameCamera;
    /// <summary>
    /// Its orthographic size is kept at twice DisplayMap.GameCameraSize whenever the zoom changes
    /// on map entry.
    /// </summary>
    public GameObject littleMapCamera;
    /// <summary>
    /// Copied into DisplayMap.GameItem in Start; processRelive resets equipment sprites to the
    /// "default" sprite of this collection.
    /// </summary>
    public tk2dSpriteCollectionData GameItem;
    [HideInInspector]
    public GameObject TargetRingObj;
    [HideInInspector]
    public bool TalkToNpc=false;
    [HideInInspector]
    public string LastFindNpcName = string.Empty;
    [HideInInspector]
    public uint LastFindNpcID = 0;
    [HideInInspector]
    public DisplayPixesObject mTalkNpc = null;
    
    
    /// <summary>
    /// Attack effect prefab loaded once in Awake and cloned by CloneAttackEffect; static so the
    /// static helpers can reach it.
    /// </summary>
    private static GameObject Res_AttackEffect;
    /// <summary>
    /// Scene object named "Pool"; holds the inactive prefab copies made by InstantiateWithSource.
    /// </summary>
    private static Transform PoolTransform;
    /// <summary>
    /// Scene object named "ShadowPool", published for other classes.
    /// </summary>
    public static Transform ShadowPool;
    /// <summary>
    /// Every attack effect created by CloneAttackEffect, whether or not it is later destroyed,
    /// until ClearAttackEffectList destroys the rest and empties it.
    /// </summary>
    private static List<GameObject> effectMapFlyList = new List<GameObject>();
    /// <summary>
    /// Pooled copies filled once each by InitObjBegin; the ref parameter keeps a second call from
    /// making another copy.
    /// </summary>
    private GameObject mObjectSource = null;        //prefab
    private GameObject mItemSource = null;          //prefab
    private GameObject mAttackEffectSource = null;  //prefab
    /// <summary>
    /// Main character HP at the previous HP/MP update. It starts at 0, so the first update never
    /// counts as damage, e.g. 0 then 500 gives isDamage false, and later 500 then 420 gives true.
    /// </summary>
    private int LastMainCharacterHP;
    /// <summary>
    /// Incremented on every MapMeet loop pass and reset by Update every 3 seconds; a zero at that
    /// check means the coroutine did not run and it is restarted.
    /// </summary>
    private int MapMeetPing;
    /// <summary>
    /// Seconds since the last MapMeet liveness check, summed from Time.deltaTime.
    /// </summary>
    private float MapMeetPingTime;
    /// <summary>
    /// Camera size saved before entering an fb1/fb2 map so it can be restored afterwards; 0 means
    /// nothing has been saved yet.
    /// </summary>
    private float LastGameCameraSize;
    /// <summary>
    /// Caster id of the last skill seen by processUseSkill; reused as the owner of event effects
    /// built in processMapMeet.
    /// </summary>
    private uint ownerID;
    /// <summary>
    /// Set on each map entry from CheckNeedHideMars; while true, processMapMeet skips ghosts
    /// flagged mIsMars.
    /// </summary>
    private bool needHideMars;
    /// <summary>
    /// 1 / Screen.height, applied as the local scale of this object so that children placed in
    /// pixel coordinates fit the screen height in one world unit (720 px high gives 1/720).
    /// </summary>
    public static float GameScale;
    [HideInInspector]
    public List<object> MeetList = new List<object>();
    /// <summary>
    /// One ring effect entry: rightPosition is handed to AttributeUtil.hasRingEffect together with
    /// the binary form of the main character's equip-effect mask, and id, name, description and
    /// time go to BuffController.
    /// </summary>
    class RingBuff
    {
        public int rightPosition;
        public int id;
        public string mName;
        public string desc;
        public float time;
        /// <summary>
        /// time defaults to 0 and every entry in CheckRingBuff uses that default.
        /// </summary>
        public RingBuff(int rightPosition, int id, string mName, string desc, float time = 0)
        {
            this.rightPosition = rightPosition;
            this.id = id;
            this.mName = mName;
            this.desc = desc;
            this.time = time;
        }
    }

    /// <summary>
    /// Runs before Start, so the handlers are registered and the shared prefabs are loaded before
    /// any message arrives. "Pool" and "ShadowPool" must exist in the scene, because
    /// GameObject.Find returns null for a missing object and reading .transform on it throws.
    /// </summary>
    void Awake()
    {
        // Published first so code reached from the calls below can already find this object
        // through Global.
        Global.mGameReceive = gameObject;
        PoolTransform = GameObject.Find("Pool").transform;
        ShadowPool = GameObject.Find("ShadowPool").transform;
        //加载攻击特效
        Res_AttackEffect = (GameObject)Resources.Load("GameController/Player/AttactEffect", typeof(GameObject));
        LoadTargetRing();
        //为游戏消息注册事件
        RegisterGameEvent();
    }
    /// <summary>
    /// Runs after every Awake, once the screen size is known, to set the scale, share screen and
    /// sprite data with DisplayMap and start the meet queue.
    /// </summary>
    void Start()
    {
        GameScale = 1.0f / Screen.height;
        gameObject.transform.localScale = new Vector3(GameScale, GameScale, GameScale);

        DisplayMap.mHeight = Screen.height;
        DisplayMap.mWidth = Screen.width;
        DisplayMap.GameItem = GameItem;


        // Started by name because Update restarts it with StopCoroutine("MapMeet"), and the string
        // overload only stops coroutines that were started by name.
        StartCoroutine("MapMeet");
        // Needs Res_AttackEffect, which Awake has already loaded.
        InitObjBegin();
    }
    /// <summary>
    /// 为游戏消息注册事件
    /// </summary>
    void RegisterGameEvent()
    {
        //人物加载成功之后的响应
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_CHARACTER_LOAD, Process_CHARACTER_LOAD);

        //当玩家进入地图的时候的响应
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_MAP_ENTER, Process_MAP_ENTER);

        // Only queues the id; processMapMeet builds the object later from the MapMeet coroutine.
        MsgDispatch.AddListener(MsgID.MSG_SVR_MAP_MEET, processMapMeetAddQueue);

        //当玩家离开地图的时候的响应
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_MAP_LEAVE, Process_MAP_LEAVE);

        // Removes a queued id or destroys the object already shown; see processMapDequeue.
        MsgDispatch.AddListener(MsgID.MSG_SVR_MAP_BYE, processMapDequeue);

        //当角色转身的时候的响应
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_TURN, processTurn);

        //当角色走动的时候的响应
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_WALK, Process_Walk);
        // Server-forced reposition with no walk animation.
        MsgDispatch.AddListener(
        MsgID.MSG_SVR_FORCE_MOVE, Process_FORCE_MOVE);


        //当角色跑动的时候的响应
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_RUN, Process_RUN);
        //称号战斗力
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_CHATTITLE_CHANGE, processPlayerTitle);
        //角色中毒或者受伤
        //注意：SVR_TELL_GETHURT是受伤、死亡
        MsgDispatch.AddListener(
          MsgID.MSG_SVR_TELL_GETHURT, ProcessInjury);
        //角色死亡
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_DIE, processDie);
        //召唤兽死亡
        MsgDispatch.AddListener(
          MsgID.MSG_SVR_SLAVE_DIE, Process_SLAVE_DIE);
        //人物装备改变
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_CHARACTER_CHANGE, processPlayerChange);
        //施放技能
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_USE_SKILL, processUseSkill);
        //人物HP全改变
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_HPMP_CHANGE, processHpMpChange);
        //人物复活
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_RELIVE, processRelive);
        //处理人物攻击模式响应
        MsgDispatch.AddListener(
            MsgID.MSG_CMD_ATTACK_MODE_RES, processAttackModeRes);
        //MSG_SVR_MAP_CONN
        MsgDispatch.AddListener(
            MsgID.MSG_SVR_MAP_CONN, processMapConn);
        // Refreshes quest markers above an NPC.
        MsgDispatch.AddListener(MsgID.MSG_SVR_NPC_STATE, processNpcShowFlags);
        //称号装备改变
        MsgDispatch.AddListener(MsgID.MSG_CMD_CHAT_TITLE_USE, processTitleUsed);

        MsgDispatch.AddListener(MsgID.MSG_CMD_FIND_ROAD_GOTO, processFindRoadGoto);

        //处理改变非法名称玩家的名称
        MsgDispatch.AddListener(MsgID.MSG_SVR_PK_VALUE_CHANGE, processPKstate_Effect);
        //处理状态改变
        MsgDispatch.AddListener(MsgID.MSG_SVR_STATU_CHANGE,
          processPlayer_BuffChange);
        //<item action='talk' target='caodao' mlevel='20' />
        MsgDispatch.AddListener(MsgID.MSG_SVR_ITEM_TALK, processItemTalk);
        // Server request to play a skill effect, also reused locally by the buff handlers for
        // their change effect.
        MsgDispatch.AddListener(MsgID.MSG_SVR_SKILL_PLAY, processPlay_Effect);
        MsgDispatch.AddListener(MsgID.MSG_SVR_SKILL_EXT, processUseSkill_Ex);
        //自己移动的坐标
        MsgDispatch.AddListener(MsgID.MSG_SVR_CHARACTER_POSITION, processMainPlayerPosition);
        //坐骑状态改变
        MsgDispatch.AddListener(MsgID.MSG_SVR_MOUNT_FLAG, processOperatorMount);
        // Name refresh for a renamed NPC, skipped while names are hidden.
        MsgDispatch.AddListener(MsgID.MSG_SVR_NPC_RENAME, processNPCNameChange);
        // Server confirmation of the main character's run step, used to correct the client
        // position.
        MsgDispatch.AddListener(MsgID.MSG_SVR_RESRUN, processResRun);
        MsgDispatch.AddListener(MsgID.MSG_SVR_LEVEL_CHANGE, processLevelChange);
        //队伍改变颜色
        MsgDispatch.AddListener(MsgID.MSG_CMD_TEAM_RANGE, processChangTeam);
        // Raised when a path-find or forced move ends; processGotoEnd decides what to do at the
        // destination.
        MsgDispatch.AddListener(MsgID.GameMsg_GotoEnd, processGotoEnd);

        // Local input listeners: attack and the walk/run directions are handled; the die, idle and
        // magic handlers have empty bodies.
        MsgDispatch.AddListener(InputMessage.CHARACTER_DO_ATTACK, attack);
        MsgDispatch.AddListener(InputMessage.CHARACTER_DO_DIE, die);
        MsgDispatch.AddListener(InputMessage.CHARACTER_DO_IDLE, idle);
        MsgDispatch.AddListener(InputMessage.CHARACTER_DO_MAGIC, magic);
        MsgDispatch.AddListener(InputMessage.CHARACTER_DO_RUN, run);
        MsgDispatch.AddListener(InputMessage.CHARACTER_DO_WALK, walk);
    }
    /// <summary>
    /// 加载目标点击状态图像
    /// </summary>
    void LoadTargetRing()
    {
        // Loads the ring prefab and creates it as a child of this object, so it inherits
        // GameScale.
        GameObject targetRing = (GameObject)Resources.Load("GameController/Player/TargetRing", typeof(GameObject));
        TargetRingObj = Instantiate(targetRing) as GameObject;
        TargetRingObj.transform.parent = transform;
        // Scale and offset are given in the pixel space of the scaled parent.
        TargetRingObj.transform.localScale = new Vector3(100, 100, 1);
        TargetRingObj.transform.localPosition = new Vector3(21, -19, 100);
        // Starts hidden; it is shown elsewhere when a target is chosen.
        TargetRingObj.SetActive(false);
    }

    #region 事件响应函数

    //人物加载成功之后，执行的函数
    void Process_CHARACTER_LOAD(object param)
    {
        // Seeds the game panel's last-HP value with the loaded character's HP, so its first
        // comparison has a baseline.
        mUIMsgRec._GamePanelController.lastHp = Global.mInterClient.mMainCharacter.mHp;
        // Both meteor skill buffs start as not active for the hook controller; processUseSkill
        // sets them again when the server reports the buff.
        _hookController.hasBuff[Skill.METEORITE_1ST] = false;
        _hookController.hasBuff[Skill.METEORITE_1ST_ASSASIN] = false;
        mUIMsgRec.InGame();
        mUIMsgRec._DisplayGround._LeftTopController.start();
        mUIMsgRec.Rotary.Init();
        mUIMsgRec.littleMap.Init();
        //摇杆左右手选择
        mUIMsgRec._GamePanelController.ChangJoystaic(AfSettings.IsLeftDir);
    }

    /// <summary>
    /// Runs only in team attack mode: it re-applies SetGhostName to every displayed player, main
    /// player and slave, so their labels reflect the current team.
    /// </summary>
    void processChangTeam(object param)
    {
        if (Global.mInterClient.mMainCharacter.mAttackMode != Team.MODE)
        {
            return;
        }
        // The ghost dictionary is locked during the enumeration, as in every handler here that
        // reads it.
        lock (Global.mInterClient.mMap.mGhosts)
        {
            DisplayPixesObject dpo;
            foreach (InterGhost ig in Global.mInterClient.mMap.mGhosts.Values)
            {
                // Ghosts not yet built by MapMeet (still queued) have no display object and are
                // skipped.
                dpo = DisplayMap.mLayerMid.find_object(ig.mID);
                if (dpo != null)
                {
                    if (dpo.mObjectType == GameObjectType.GO_PLAYER ||
                         dpo.mObjectType == GameObjectType.GO_MAIN_PLAYER ||
                         dpo.mObjectType == GameObjectType.GO_SLAVE)
                    {
                        DisplayObjectPlayer doo = (DisplayObjectPlayer)dpo;
                        DisplayMap.SetGhostName(ig, doo);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 当玩家进入地图的时候，执行的响应函数
    /// </summary>
    /// <param name="param"></param>
    void Process_MAP_ENTER(object param)
    {
        // Refreshes VIP info from the main character's VIP level on every entry.
        Global.mInterClient.GetVipinfo(Global.mInterClient.mMainCharacter.mVip);

        DisplayMap.mIsOutHookPoint = false;
        // The param is expected to be an InterMap; a different type throws InvalidCastException
        // here.
        InterMap map = (InterMap)param;

        DisplayMap.mOneAttack = false;
        // A pending auto-find-way one-shot skill is cancelled on entry except for the STRONGER
        // job, which keeps it.
        if (DisplayMap.mOneSkill == Skill.AUTO_FIND_WAY &&
            Global.mInterClient.mMainCharacter.mJob != Profession.STRONGER)
        {
            DisplayMap.mOneSkill = 0;
        }

        if (DisplayMap.mPlantLoading != null && DisplayMap.mPlantLoading.mShowLoading)
        {
            DisplayMap.mPlantLoading.StopLoading();
        }
        if (ConfirmWindow.Instance != null && ConfirmWindow.Instance.mContent.activeSelf)
        {
            ConfirmWindow.Instance.mContent.SetActive(false);
        }
        // With initflag set a map was already loaded, so the old main character object, queued
        // meets, map data and cloned ghosts are removed before entermap builds the new ones.
        if (DisplayMap.initflag)
        {
            // On the map with this exact name the NPC talk state ends and mFlyToFight is set; the
            // warning is only shown when the stored battle state equals the literal event string.
            if (Global.mInterClient.mMap.mName == "屠魔战场")
            {
                NpcTalkOver();
                DisplayMap.mFlyToFight = true;
                if (DisplayMap.mTmzcState == "event:talk_jinru")
                {
                    Global.Alert("为了避免不必要的损失，请先清理背包，保持足够的空间！");
                }
            }
            mUIMsgRec.littleMap.CancelTips();
            MsgDispatch.SendMsg(ConfirmWindowID.CRIME, false);
            DisplayMap.ChangeMapLoading = true;
            MsgDispatch.SendMsg(FormID.COVER, false);
            DisplayMap.mAutoFightState = 0;
            // The old main character object is destroyed here; entermap below creates the new one
            // that the rest of this method uses. Movement is only stopped when no cross-map auto
            // path is running, so that the path can continue on the new map.
            if (DisplayMap.mTarget != null)
            {
                if (!DisplayMap.mIsCrossAuto)
                {
                    DisplayMap.mTarget.StopMove();
                }
                DisplayMap.mTarget.DestroyTheEnd(true);
                Destroy(DisplayMap.mTarget.gameObject);
            }
            DisplayMap.mIsStopDoingSth = true;
            DisplayMap.mIsPickUpItem = false;
            // Queued ids belong to the old map and must not be built on the new one.
            MeetList.Clear();
            DisplayMap.CleanData(true);
            CleanPlayerItem();
            _xmlDataParse.ClearTargetSelect(false);
        }
        else
        {
            // First entry only: stamps the login time in UTC ticks, starts the delayed summon/task
            // coroutine, opens mail and opens the friend menu in the navigation form.
            DisplayMap.mIsDoingTask = false;
            Global.LoginTime = DateTime.Now.ToUniversalTime().Ticks;
            StartCoroutine(SkillSlave());
            Global.mInterClient.OpenMail();
            MsgDispatch.SendMsg(FormID.GAME_NAV, InputMessage.MENU_FRIEND);
        }
        MsgDispatch.SendMsg(InputMessage.MSG_SCENE_CHANGE_STATR, map.mMap_ID);

        // Builds the map with the main character at the coordinates already stored on
        // mMainCharacter, so those must be current before this message arrives.
        DisplayMap.entermap(map.mMapFile, map.mWeather, Global.mInterClient.mMainCharacter.mX, Global.mInterClient.mMainCharacter.mY);

        // A multi-map path saved before the switch is reloaded into the DisplayMap path fields.
        if (!string.IsNullOrEmpty(DisplayMap.mContinuFindRoud))
        {
            ContinuFindRoad();
        }


        // Maps that need auto-fight start it in state 2 with target search on and fold the mini
        // map; leave-button maps only fold it; for other maps PickUpMapPanel(false) is called only
        // when ShowRightTop is false.
        if (mUIMsgRec._DisplayGround.CheckNeedAutoFight())
        {
            DisplayMap.mAutoFightState = 2;
            DisplayMap.mStartFindTarget = true;
            if (Global.uiMsgReceive.littleMap.ShowRightTop)
            {
                Global.uiMsgReceive.littleMap.PickUpMapPanel(false);
            }
        }
        else if (mUIMsgRec._DisplayGround.CheckNeedLeaveButton())
        {
            if (Global.uiMsgReceive.littleMap.ShowRightTop)
            {
                Global.uiMsgReceive.littleMap.PickUpMapPanel(false);
            }
        }
        else
        {
            if (!Global.uiMsgReceive.littleMap.ShowRightTop)
            {
                Global.uiMsgReceive.littleMap.PickUpMapPanel(false);
            }
        }

        // Read by processMapMeet to skip ghosts flagged mIsMars on this map.
        if (mUIMsgRec._DisplayGround.CheckNeedHideMars())
        {
            needHideMars = true;
        }
        else
        {
            needHideMars = false;
        }
        
        // Any map file containing fb1 or fb2 gets a fixed zoom, and the previous size is saved
        // first. With Screen.height 720: 720 / 7 / 80 ≈ 1.286 and 0.5 / 1.286 ≈ 0.389. The mini
        // map camera gets twice that, and the value is written to PlayerPrefs.
        if (map.mMapFile.Contains("fb1") || map.mMapFile.Contains("fb2"))
        {
            LastGameCameraSize = DisplayMap.GameCameraSize;
            DisplayMap.GameCameraSize = 0.5f / (Screen.height / 7f / 80f);
            Global.mGameReceive.GetComponent<GameMsgReceive>().littleMapCamera.GetComponent<Camera>().orthographicSize = DisplayMap.GameCameraSize * 2;
            PlayerPrefs.SetFloat("GameCameraSize", DisplayMap.GameCameraSize);
            Camera.main.orthographicSize = DisplayMap.GameCameraSize;
        }
        else
        {
            // On other maps the saved size is restored only if one was saved (nonzero).
            if (LastGameCameraSize != 0)
            {
                DisplayMap.GameCameraSize = LastGameCameraSize;
                Global.mGameReceive.GetComponent<GameMsgReceive>().littleMapCamera.GetComponent<Camera>().orthographicSize = DisplayMap.GameCameraSize * 2;
                PlayerPrefs.SetFloat("GameCameraSize", DisplayMap.GameCameraSize);
                Camera.main.orthographicSize = DisplayMap.GameCameraSize;
            }
        }

        mUIMsgRec._DisplayGround._LeftTopController.UpdateHpMp();

        // Sound players are assigned to the main character object that entermap just created.
        DisplayMap.mTarget._SkillSound = SoundMgr.Instance.GetSoundInstance(SoundLayer.Skill);
        DisplayMap.mTarget._mHeroSound = SoundMgr.Instance.GetSoundInstance(SoundLayer.Hero);
        DisplayMap.mTarget._AttackSound = SoundMgr.Instance.GetSoundInstance(SoundLayer.Attack);

        // Re-applies the main character's statuses to the new object, which also refreshes ring
        // buffs and BuffController.
        processPlayer_Buff(DisplayMap.mTarget.mParam);

        // Titles are not shown on the two map ids compared here.
        if (map.mMap_ID != "lwc" && map.mMap_ID != "dbqbfb")
        {
            DisplayMap.mTarget.ShowTitle();
        }

        
    }
    /// <summary>
    /// True when the current window's main menu name contains any entry of needToCloseWhenMapLeave
    /// as a substring; false when there is no window manager, window or menu name.
    /// </summary>
    private bool CheckNeedToCloseAfWindow()
    {
        if (AfWindowMgr.Instance == null || AfWindowMgr.Instance.curWindow == null || AfWindowMgr.Instance.curWindow.curMainMenu == null)
        {
            return false;
        }
        string curMainMenu = AfWindowMgr.Instance.curWindow.curMainMenu;
        for (int i = 0; i < needToCloseWhenMapLeave.Length; i++)
        {
            if (curMainMenu.Contains(needToCloseWhenMapLeave[i]))
            {
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Menu names matched as substrings by CheckNeedToCloseAfWindow.
    /// </summary>
    private string[] needToCloseWhenMapLeave = new string[] { 
        "地图",
        "邮件", 
        "坐骑", 
        "翅膀", 
        "属性", 
        "角色信息", 
        "排行",
    };
    /// <summary>
    /// Map leave handler: hides the loading object and item tips, drops queued meets, starts the
    /// camera effect, closes every window and announces the scene change with no map id.
    /// </summary>
    void Process_MAP_LEAVE(object param)
    {
        mUIMsgRec.JiaZai.SetActive(false);
        ItemTipPanel.Instance.CloseTip();
        MeetList.Clear();
        mUIMsgRec.GameCameraEffect.StartInstantiate();

        Debug.Log("Process_MAP_LEAVE");

        UIManager.GetInstance().CloseAllAfwindow();

        UIManager.GetInstance().CloseAll(string.Empty);

        MsgDispatch.SendMsg(InputMessage.MSG_SCENE_CHANGE_STATR);
    }
    /// <summary>
    /// Plays a walk step for any shown object. The table must hold newx, newy, dir and srcid with
    /// exactly int/int/int/uint values, because unboxing casts throw on any other type.
    /// </summary>
    void Process_Walk(object param)
    {
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        Dictionary<object, object> tableW = param as Dictionary<object, object>;
        if (tableW == null)
        {
            return;
        }
        int newx = (int)tableW["newx"];
        int newy = (int)tableW["newy"];
        int dir = (int)tableW["dir"];
        uint srcID = (uint)tableW["srcid"];
        DisplayObjectPlayer oplayer;
        // The direct cast throws if the object with this id is not a DisplayObjectPlayer, e.g. a
        // ground item.
        oplayer = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(srcID);
        if (oplayer != null && Global.mInterClient != null && Global.mInterClient.mMap != null)
        {
            // mWalkThrow is true when the target cell is inside a safe area and false otherwise;
            // it is refreshed on every step.
            if (Global.mInterClient.mMap.IsInSafeArea(newx, newy))
            {
                oplayer.mWalkThrow = true;
            }
            else
            {
                oplayer.mWalkThrow = false;
            }
            oplayer.walk(dir, newx, newy);
        }
    }

    /// <summary>
    /// Places an object at the server's coordinates at once: players are first put into idle at the
    /// new cell, then every object gets its position set.
    /// </summary>
    void Process_FORCE_MOVE(object pparam)
    {
        Dictionary<object, object> table = pparam as Dictionary<object, object>;
        if (table == null)
        {
            return;
        }
        uint srcID = (uint)table["srcid"];
        int newx = (int)table["newx"];
        int newy = (int)table["newy"];
        DisplayPixesObject obj = DisplayMap.mLayerMid.find_object(srcID);
        if (obj != null)
        {
            DisplayObjectPlayer oplayer = obj as DisplayObjectPlayer;
            if (oplayer != null)
            {
                oplayer.force_idle(0, newx, newy);
            }
            obj.set_position(newx, newy);
        }
        // When the moved object is the main character, the delayed talk flag is cleared and
        // GotoEnd is raised, so arrival logic runs as if a path had finished.
        if (srcID == DisplayMap.mTarget.mParam)
        {
            DisplayMap.mIsDelayTalk = false;
            MsgDispatch.SendMsg(MsgID.GameMsg_GotoEnd);
        }

    }
    /// <summary>
    /// Same flow as Process_Walk for run messages; the step is also played through walk(), and mMap
    /// is used without the null checks that walk makes.
    /// </summary>
    void Process_RUN(object param)
    {
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        Dictionary<object, object> tableR = param as Dictionary<object, object>;
        if (tableR == null)
        {
            return;
        }
        int newx = (int)tableR["newx"];
        int newy = (int)tableR["newy"];
        int dir = (int)tableR["dir"];
        uint srcID = (uint)tableR["srcid"];
        DisplayObjectPlayer oplayer;
        oplayer = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(srcID);
        if (oplayer != null)
        {
            if (Global.mInterClient.mMap.IsInSafeArea(newx, newy))
            {
                oplayer.mWalkThrow = true;
            }
            else
            {
                oplayer.mWalkThrow = false;
            }
            oplayer.walk(dir, newx, newy);

        }
    }
    /// <summary>
    /// A slave death asks the hook controller to summon again through TryUesZhaoHuan.
    /// </summary>
    void Process_SLAVE_DIE(object param)
    {
        _hookController.TryUesZhaoHuan();
    }
    #endregion
    #region instantiate prefab

    /// <summary>
    /// Makes one hidden pooled copy each of the ghost prefab, the attack effect and the item prefab
    /// under "Pool".
    /// </summary>
    void InitObjBegin()
    {
        InstantiateWithSource(ref mObjectSource, otherPlayerPrefab);
        InstantiateWithSource(ref mAttackEffectSource, Res_AttackEffect);
        InstantiateWithSource(ref mItemSource, MapItemTK2D);
    }
    /// <summary>
    /// Does nothing when obj is already set, so calling InitObjBegin twice does not create
    /// duplicates; otherwise clones source, moves it under PoolTransform and disables it.
    /// </summary>
    void InstantiateWithSource(ref GameObject obj, GameObject source)
    {
        if (obj != null) return;
        obj = Instantiate(source) as GameObject;
        obj.transform.parent = PoolTransform;
        obj.SetActive(false);
    }

    /// <summary>
    /// Destroys every effect still alive in effectMapFlyList and empties it. Entries already
    /// destroyed by the 3-second timer compare equal to null in Unity and are skipped.
    /// </summary>
    public static void ClearAttackEffectList()
    {
        for (int i = 0; i < effectMapFlyList.Count; i++)
        {
            if (effectMapFlyList[i] != null)
                Destroy(effectMapFlyList[i]);
        }
        effectMapFlyList.Clear();
    }
    /// <summary>
    /// Unity's bool conversion of an Object is false for null or destroyed objects, so a second
    /// call does nothing.
    /// </summary>
    public static void DestroyAttackEffect(GameObject obj)
    {
        if (!obj) return;
        Destroy(obj);
    }
    /// <summary>
    /// Static clone of the attack effect, made active and recorded for ClearAttackEffectList. With
    /// needAutoDestroy the 3-second destroy is started on the live instance found through
    /// Global.uiMsgReceive, since a static method cannot start a coroutine itself.
    /// </summary>
    public static GameObject CloneAttackEffect(bool needAutoDestroy = true)
    {
        GameObject effect;
        effect = Instantiate(Res_AttackEffect) as GameObject;
        effectMapFlyList.Add(effect);
        effect.SetActive(true);
        if (needAutoDestroy)
        {
            Global.uiMsgReceive._gameMsgReceive.DelayToDestroyEffect(effect);
        }
        return effect;
    }

    public void DelayToDestroyEffect(GameObject effect)
    {
        StartCoroutine(DelayToDestroyEffectImpl(effect));
    }

    /// <summary>
    /// Waits 3 seconds and destroys the effect unless it was already destroyed, which makes it
    /// false in the check.
    /// </summary>
    private IEnumerator DelayToDestroyEffectImpl(GameObject effect)
    {
        yield return new WaitForSeconds(3);
        if (!effect) yield break;
        Destroy(effect);
    }
    #endregion

    /// <summary>
    /// 清除其他玩家实例化物体
    /// </summary>
    public void CleanPlayerItem()
    {
        // Destroy is deferred to the end of the frame, so childCount and the child indexes do not
        // change during this loop and every child is reached.
        for (int i = 0; i < otherPlayerParent.transform.childCount; i++)
        {
            Destroy(otherPlayerParent.transform.GetChild(i).gameObject);
        }
    }

    #region 监测是否有怪物在地图上
    /// <summary>
    /// Every frame: runs the MapMeet watchdog and keeps the main character's target on the NPC
    /// being talked to.
    /// </summary>
    void Update()
    {
        MapMeetPingTime += Time.deltaTime;
        // Every 3 seconds the ping counter is checked: any MapMeet pass since the last check
        // leaves it above 0 and it is simply reset; 0 means the coroutine has stopped, so it is
        // started again.
        if (MapMeetPingTime >= 3f)
        {
            MapMeetPingTime = 0;
            if (MapMeetPing > 0)
            {
                MapMeetPing = 0;
            }
            else   //服务器没有答复SVR_MAP_MEET
            {
                StopCoroutine("MapMeet");
                StartCoroutine("MapMeet");
            }
        }

        if (DisplayMap.mTarget != null && TalkToNpc)
        {
            // The talk state ends only when both the searched name and id differ from the
            // remembered NPC; e.g. a new search for a monster with a different name and id drops
            // the NPC and clears any attack target, while a match on either one keeps mTalkNpc as
            // the target.
            if (DisplayMap.mLastFindTargetName != LastFindNpcName && DisplayMap.mLastFindTargetID != LastFindNpcID)
            {
                if (DisplayMap.mTarget.AttackTarget != null)
                {
                    DisplayMap.mTarget.AttackTarget = null;
                }
                NpcTalkOver();
            }
            else
            {
                if (mTalkNpc != null)
                {
                    DisplayMap.mTarget.AttackTarget = mTalkNpc;
                }
            }
        }
    }
    /// <summary>
    /// Waits 1.5 s so the main character object exists, summons for assassins, then chains
    /// SetFirstGetTask, which clears mIsFirstOpenTask 1.5 s later (3 s after the start). Started on
    /// first map entry and after the main character revives.
    /// </summary>
    private IEnumerator SkillSlave()
    {

        yield return new WaitForSeconds(1.5f);
        if (DisplayMap.mTarget != null && Global.mInterClient.mMainCharacter.mJob == Profession.ASSASIN)
        {
            _hookController.TryUesZhaoHuan();
        }
        StartCoroutine(SetFirstGetTask());
    }
    private IEnumerator SetFirstGetTask()
    {
        yield return new WaitForSeconds(1.5f);
        XmlDataParse.mIsFirstOpenTask = false;
    }




    #endregion
    #region 跳到Player的站立
    void attack(object param)
    {

        // param must be a boxed int passed to the main character's AttackButton; there is no null
        // check on mTarget here.
        DisplayMap.mTarget.AttackButton((int)param);
    }
    void die(object param)
    {
    }
    void idle(object param)
    {
    }
    void magic(object param)
    {

    }
    /// <summary>
    /// While the main character is not standing, the direction is stored in DisplayMap.mRundir
    /// instead of interrupting the current action; when standing the run starts at once.
    /// </summary>
    void run(object param)
    {
        int dir = (int)param;
        if (DisplayMap.mTarget == null)
        {
            return;
        }
        if (DisplayMap.mTarget.mState != (int)Actions.ACT_STAND)
        {
            DisplayMap.mRundir = dir;
        }
        else
        {
            DisplayMap.mTarget.run(dir);
        }

    }
    /// <summary>
    /// Same rule as run: a busy character only stores the direction in mRundir, the same field run
    /// uses.
    /// </summary>
    void walk(object param)
    {
        int dir = (int)param;
        if (DisplayMap.mTarget == null)
        {
            return;
        }
        if (DisplayMap.mTarget.mState != (int)Actions.ACT_STAND)
        {
            DisplayMap.mRundir = dir;

        }
        else
        {
            DisplayMap.mTarget.walk(dir);
        }

    }
    #endregion

    #region 响应PLAYER和其他影响主相机一样的事件
    /// <summary>
    /// Stores the destination map name and entry cell of a map connection in DisplayMap; param is
    /// read with as, so a non-InterMapConn value leaves inma null.
    /// </summary>
    void processMapConn(object param)
    {
        InterMapConn inma = param as InterMapConn;
        DisplayMap.SetMapconnData(inma.mDesMapName, inma.mFromX, inma.mFromY);
    }
    #region 响应怪物出入地图
    /// <summary>
    /// Adds the ghost id once; a repeated MAP_MEET for an id already queued is ignored.
    /// </summary>
    void processMapMeetAddQueue(object param)
    {
        InterGhost ig = (InterGhost)param;
        if (!MeetList.Contains(ig.mID))
        {
            MeetList.Add(ig.mID);
        }
    }
    /// <summary>
    /// If the id is still queued, its object was never built and removing it is enough, e.g. meet
    /// then bye in the same frame leaves nothing on screen. Otherwise processMapBye removes and
    /// destroys the object already shown.
    /// </summary>
    void processMapDequeue(object param)
    {
        if (MeetList.Contains(param))
        {
            MeetList.Remove(param);
        }
        else
        {
            processMapBye(param);
        }
    }
    /// <summary>
    /// Endless coroutine that builds at most one queued ghost per frame, so 30 arrivals take 30
    /// frames, which spreads instantiation cost. Each pass bumps MapMeetPing for the Update
    /// watchdog.
    /// </summary>
    IEnumerator MapMeet()
    {
        InterGhost ig = null;
        while (true)
        {
            MapMeetPing++;
            if (MeetList.Count > 0)
            {
                if (Global.mInterClient != null && Global.mInterClient.mMap != null)
                {
                    lock (Global.mInterClient.mMap.mGhosts)
                    {
                        // The head id is removed only once its ghost record exists; until then it
                        // stays at the head and is retried each frame, unless MAP_BYE removes it
                        // through processMapDequeue.
                        if (Global.mInterClient.mMap.mGhosts.ContainsKey(MeetList[0].ToString()))
                        {
                            ig = Global.mInterClient.mMap.mGhosts[MeetList[0].ToString()];
                            if (ig != null)
                            {
                                processMapMeet(ig);
                            }
                            MeetList.Remove(MeetList[0]);

                        }
                    }
                }
                yield return null;
            }
            else
            {
                yield return null;
            }


        }
    }
    /// <summary>
    /// Builds the display object for one ghost. Everything except items and the main player gets a
    /// clone of otherPlayerPrefab set up by type (event effect, monster, trap, plant, player,
    /// slave, NPC); items get a MapItemTK2D clone. Any exception is only logged, so an object may
    /// stay partly set up.
    /// </summary>
    void processMapMeet(object param)
    {
        try
        {
            if (param == null)
            {
                return;
            }
            // Broadcast for every non-null ghost, before the Mars and duplicate checks below.
            MsgDispatch.SendMsg(InputMessage.MAP_MEET_NPC, param);

            InterGhost ig = param as InterGhost;
            if (needHideMars && ig.mIsMars)
            {
                return;
            }
            // A ghost that already has a display object is not built twice.
            if (DisplayMap.mLayerMid != null && DisplayMap.mLayerMid.find_object(ig.mID) != null)
            {
                return;
            }

            if (ig.mType != GameObjectType.GO_ITEM && ig.mType != GameObjectType.GO_MAIN_PLAYER)
            {
                GameObject otherPlayerObject = Instantiate(otherPlayerPrefab) as GameObject;
                otherPlayerObject.transform.parent = otherPlayerParent.transform;
                otherPlayerObject.transform.localScale = Vector3.one;
                DisplayObjectPlayer playerL = otherPlayerObject.GetComponent<DisplayObjectPlayer>();

                {
                    // A positive name height from the server replaces the Y of the title position.
                    if (ig.mNameHeight > 0)
                    {
                        playerL.mPlayerTitlePos = new Vector3(playerL.mPlayerTitlePos.x, ig.mNameHeight, playerL.mPlayerTitlePos.z);
                    }
                    playerL._gameMsgReceive = this;
                    playerL.mParam = ig.mID;
                    playerL.mEquipEffect = ig.mEquipEffect;
                    playerL.mObjectType = ig.mType;
                    //替换为最终图片
                    if (!Global.IsGoodSkill(ig.mCloth) && !Global.isInDominateTheWorld || ig.mType == GameObjectType.GO_SLAVE)
                    {
                        playerL.AutoDress(0, ig.mCloth, ig);
                        playerL.AutoDress(1, ig.mWeapon, ig);
                        playerL.Dress(2, ig.mWing);
                        playerL.Dress(3, ig.mMount);

                    }
                    if (ig.mType != GameObjectType.GO_SLAVE)
                    {
                        // In the dominate-the-world mode the ghost record's name itself is
                        // replaced, so later SetGhostName calls also show the replacement.
                        if (Global.isInDominateTheWorld)
                        {
                            ig.mName = "神秘人";
                        }
                        DisplayMap.SetGhostName(ig, playerL);
                    }
                    playerL.ShowName = true;
                    playerL.gameObject.SetActive(true);
                    playerL.set_position(ig.mX, ig.mY);
                    // Event-effect ghosts whose cloth id is a good skill play that skill at the
                    // ghost's cell, owned by the last caster in ownerID; afterwards the name is
                    // blanked and the label rebuilt.
                    if (ig.mType == GameObjectType.GO_EVENT_EFFECT)
                    {
                        DisplayMap.mLayerMid.add_object(playerL);
                        if (Global.IsGoodSkill(ig.mCloth))
                        {
                            DisplayEffect dex = DisplayEffectFactory.BuildEffect(new Eff
                            {
                                local = false,
                                ownerID = ownerID,
                                paramID = ig.mID,
                                paramX = ig.mX,
                                paramY = ig.mY,
                                playCD = true,
                                resID = ig.mCloth,
                                skill_isBuff = 0,
                                skill_name = "skill" + ig.mCloth,
                                skill_type = ig.mCloth,
                                turnDir = 0,
                                IsGoodSkill = true
                            }, playerL);
                            if (dex != null)
                            {
                                dex.start();  //播放技能
                            }
                            ig.mName = string.Empty;
                            //改为显示技能名称
                            DisplayMap.SetGhostName(ig, playerL);
                        }
                    }
                    else if (ig.mType == GameObjectType.GO_MONSTER)
                    {
                        playerL.mClientDoAction = ig.mClientDoAction;
                        DisplayMap.mLayerMid.add_object(playerL);
                        playerL.mLevel = ig.mLevel;
                        playerL.mDisableMagic = true;
                        playerL.mDisablePrepare = true;
                        playerL.mDisableRun = true;
                        playerL.SetShadowTK2DState(true);
                        // Safe-area flag set from the ghost's spawn cell; the walk and run
                        // handlers refresh it on each later step.
                        if (Global.mInterClient.mMap.IsInSafeArea(ig.mX, ig.mY))
                        {
                            playerL.mWalkThrow = true;
                        }
                        else
                        {
                            playerL.mWalkThrow = false;
                        }
                        playerL.mSpecialMonster = ig.mSpecialMonster;
                        // Monster names are shown only when the server sent a nonzero client
                        // action; special monsters may cast magic.
                        if (playerL.mClientDoAction != 0)
                        {
                            playerL.ShowName = true;
                        }
                        else
                        {
                            playerL.ShowName = false;
                        }
                        if (playerL.mSpecialMonster)
                        {
                            playerL.mDisableMagic = false;
                        }
                    }
                    else if (ig.mType == GameObjectType.GO_TRAP)
                    {
                        DisplayMap.mLayerMid.add_object(playerL);
                        playerL.mName = ig.mName;
                        playerL.mID = ig.mID;
                        playerL.mDisableMagic = true;
                        playerL.mDisablePrepare = true;
                        playerL.mDisableRun = true;
                        playerL.SetShadowTK2DState(true);
                        if (Global.mInterClient.mMap.IsInSafeArea(ig.mX, ig.mY))
                        {
                            playerL.mWalkThrow = true;
                        }
                        else
                        {
                            playerL.mWalkThrow = false;
                        }

                    }
                    else if (ig.mType == GameObjectType.GO_PLANT)
                    {
                        DisplayMap.mLayerMid.add_object(playerL);
                        playerL.mDisableMagic = true;
                        playerL.mDisablePrepare = true;
                        playerL.mDisableRun = true;
                        playerL.SetShadowTK2DState(false);
                        playerL.ShowName = false;
                        if (Global.mInterClient.mMap.IsInSafeArea(ig.mX, ig.mY))
                        {
                            playerL.mWalkThrow = true;
                        }
                        else
                        {
                            playerL.mWalkThrow = false;
                        }

                    }
                    else if (ig.mType == GameObjectType.GO_PLAYER)
                    {
                        playerL.mClientDoAction = ig.mClientDoAction;
                        playerL.mID = ig.mID;
                        playerL.mName = ig.mName;
                        playerL.mGhostJob = ig.mGhostJob;
                        playerL.mGender = ig.mGhostGender;
                        playerL.mLevel = ig.mLevel;
                        playerL.mRebornLevel = ig.mRebornLevel;

                        playerL.mHide = !DisplayMap.mShowOtherPlayer;
                        playerL.SetShadowTK2DState(true);
                        if (ig.mType != GameObjectType.GO_MAIN_PLAYER)
                        {
                            playerL.mMountClose = false;
                        }
                        playerL.ShowHp = true;
                        playerL.ShowNeigon = true;
                        if (!Global.isInDominateTheWorld && !Global.isInDBQBFB)
                        {
                            playerL.ShowTitle();
                        }
                        // Suit effect is read from the ghost table entry under the lock; a missing
                        // entry leaves no suit buff.
                        lock (Global.mInterClient.mMap.mGhosts)
                        {
                            if (Global.mInterClient.mMap.mGhosts.ContainsKey(ig.mID.ToString()))
                            {
                                playerL.CreatSuitBuff(Global.mInterClient.mMap.mGhosts[ig.mID.ToString()].mSuitMark);
                            }
                        }

                        playerL.mShowName = Global.ChangeAreaNumber(ig.mName);





                        //争霸赛显示固定服装武器
                        if (Global.isInDominateTheWorld)
                        {
                            // Fixed appearance per job and gender in the dominate-the-world mode:
                            // only the weapon code changes with job, the cloth code changes with
                            // gender, and slot 2 always gets the same value. Job/gender values not
                            // listed leave the normal appearance off.
                            switch (playerL.mGhostJob)
                            {
                                case Profession.STRONGER:
                                    switch (playerL.mGender)
                                    {
                                        case Gender.GENDER_FEMALE:
                                            playerL.AutoDress(0, 14, ig);
                                            playerL.AutoDress(1, 11, ig);
                                            playerL.Dress(2, 3);
                                            break;
                                        case Gender.GENDER_MALE:
                                            playerL.AutoDress(0, 1014, ig);
                                            playerL.AutoDress(1, 11, ig);
                                            playerL.Dress(2, 3);
                                            break;
                                    }
                                    break;
                                case Profession.ATTACKER:
                                    switch (playerL.mGender)
                                    {
                                        case Gender.GENDER_FEMALE:
                                            playerL.AutoDress(0, 14, ig);
                                            playerL.AutoDress(1, 12, ig);
                                            playerL.Dress(2, 3);
                                            break;
                                        case Gender.GENDER_MALE:
                                            playerL.AutoDress(0, 1014, ig);
                                            playerL.AutoDress(1, 12, ig);
                                            playerL.Dress(2, 3);
                                            break;
                                    }
                                    break;
                                case Profession.ASSASIN:
                                    switch (playerL.mGender)
                                    {
                                        case Gender.GENDER_FEMALE:
                                            playerL.AutoDress(0, 14, ig);
                                            playerL.AutoDress(1, 13, ig);
                                            playerL.Dress(2, 3);
                                            break;
                                        case Gender.GENDER_MALE:
                                            playerL.AutoDress(0, 1014, ig);
                                            playerL.AutoDress(1, 13, ig);
                                            playerL.Dress(2, 3);
                                            break;
                                    }
                                    break;
                            }
                        }

                        // Same guild means the main character is in a guild and the guild names
                        // compare equal.
                        bool showGuildPlayers = GuildUtil.IsInGuild() && ig.mGuildName.CompareTo(Global.mInterClient.mMainCharacter.mGuildName) == 0;

                        // Hide-all wins; otherwise only same-guild players are hidden when that
                        // setting is on.
                        if (AfSettings.IsHideAllPlayers)
                        {
                            playerL.HideObj = true;
                        }
                        else if (AfSettings.IsHideGuildPlayers && showGuildPlayers)
                        {
                            playerL.HideObj = true;
                        }

                        // A player who was the last target before reappearing becomes the attack
                        // target again, and their info panel is reloaded.
                        if (playerL.mParam == DisplayMap.mLastTarget && DisplayMap.mTarget != null)
                        {
                            DisplayMap.mTarget.AttackTarget = playerL;
                            mUIMsgRec.OplayerS.loadMsg(ig.mID);
                        }

                        // Added to the layer before the buff calls, because processPlayer_Buff
                        // finds the object through mLayerMid.find_object.
                        DisplayMap.mLayerMid.add_object(playerL);
                        CheckParalysis(playerL);
                        CheckRingBuff();
                        processPlayer_Buff(playerL.mParam);
                        if (Global.mInterClient.mMap.IsInSafeArea(ig.mX, ig.mY))
                        {
                            playerL.mWalkThrow = true;
                        }
                        else
                        {
                            playerL.mWalkThrow = false;
                        }
                    }
                    else if (ig.mType == GameObjectType.GO_SLAVE)
                    {
                        if (AfSettings.IsHideAttendants)
                        {
                            playerL.HideObj = true;
                        }
                        playerL.mIsMars = ig.mIsMars;
                        if (playerL.mIsMars)
                        {
                            // Mars slaves are drawn at 85% size.
                            playerL.EquipScaleParent.localScale = new Vector3(0.85f, 0.85f, 1);
                        }

                        // A slave whose petID is the main character's id is the player's own slave
                        // and is never hidden by the show-other-players switch.
                        if (ig.petID == Global.mInterClient.mMainCharacter.mID)
                        {
                            playerL.mIsMainSlave = true;
                        }

                        if (!playerL.mIsMainSlave)
                        {
                            playerL.mHide = !DisplayMap.mShowOtherPlayer;
                        }
                        DisplayMap.mLayerMid.add_object(playerL);
                        if (Global.mInterClient.mMap.IsInSafeArea(ig.mX, ig.mY))
                        {
                            playerL.mWalkThrow = true;
                        }
                        else
                        {
                            playerL.mWalkThrow = false;
                        }
                        DisplayMap.SetGhostName(ig, playerL);
                        playerL.mDisableMagic = true;
                        playerL.mDisablePrepare = true;
                        playerL.mDisableRun = true;
                        playerL.mTextName.effectColor = Color.grey;
                        playerL.SetShadowTK2DState(true);

                    }
                    else if (ig.mType == GameObjectType.GO_NPC)
                    {
                        DisplayMap.mLayerMid.add_object(playerL);
                        playerL.mTextNameShow = true;

                        // NPC name label height comes from the server value.
                        Vector3 vr = playerL.mTextName.gameObject.transform.localPosition;
                        vr.y = (float)ig.mNameHeight;
                        playerL.mTextName.gameObject.transform.localPosition = vr;
                        playerL.SetShadowTK2DState(true);
                        // An NPC whose name matches the remembered search becomes the talk target
                        // as soon as it appears; if the camera is showing its loading effect, the
                        // greeting sound is handed to CameraEffect to play later.
                        if (ig.mName == LastFindNpcName)
                        {
                            TalkToNpc = true;
                            LastFindNpcName = ig.mName;
                            LastFindNpcID = ig.mID;
                            mTalkNpc = DisplayMap.mLayerMid.find_object(LastFindNpcID);
                            if (mTalkNpc != null && DisplayMap.mTarget != null)
                            {
                                DisplayMap.mTarget.AttackTarget = mTalkNpc;
                                CameraEffect ce = GameCamera.GetComponent<CameraEffect>();
                                if (!ce.showLoading)
                                {
                                    _xmlDataParse.PlayNpcSound(LastFindNpcName, mTalkNpc.transform.position);
                                }
                                else
                                {
                                    ce.NpcName = LastFindNpcName;
                                    ce.NpcPos = mTalkNpc.transform.position;
                                    ce.DelyPlayNpcSound = true;
                                }
                            }
                        }
                        // Quest marker: 1 shows the accept flag, 10 the complete flag, any other
                        // value hides the marker. The same switch runs again after the sound setup
                        // below.
                        switch (ig.mNpcShowFlags)
                        {
                            case 1:
                                playerL.Npc_flags.npcFlagAccept();
                                break;
                            case 10:
                                playerL.Npc_flags.npcFlagComlete();
                                break;
                            default:
                                playerL.Npc_flags.gameObject.SetActive(false);
                                break;
                        }

                    }

                    playerL._SkillSound = SoundMgr.Instance.GetSoundInstance(SoundLayer.Skill);
                    playerL._mHeroSound = SoundMgr.Instance.GetSoundInstance(SoundLayer.Hero);
                    playerL._AttackSound = SoundMgr.Instance.GetSoundInstance(SoundLayer.Attack);

                    // Pixel Y is negated for the layer's coordinates and z is taken from it, e.g.
                    // pixel (200, 300) gives (200, -300, -3), so depth follows vertical position.
                    UnityEngine.Vector3 v3p = new Vector3(playerL.mPixelPositionX, -playerL.mPixelPositionY, - playerL.mPixelPositionY/100f);
                    otherPlayerObject.transform.localPosition = v3p;



                    playerL.mPlayer.Direction = ig.mDir;
                    playerL.set_owner(DisplayMap.mLayerMid);
                    // HP is applied only when a max HP is known; a ghost at 0 or less HP is put
                    // into the die state first.
                    if (ig.mMaxHp > 0)
                    {
                        if (ig.mHp <= 0)
                        {
                            playerL.die();
                        }
                        playerL.SetHP(ig.mHp, ig.mMaxHp, false);
                    }

                    if (ig.mType == GameObjectType.GO_NPC)
                    {
                        switch (ig.mNpcShowFlags)
                        {
                            case 1:
                                playerL.Npc_flags.npcFlagAccept();
                                break;
                            case 10:
                                playerL.Npc_flags.npcFlagComlete();
                                break;
                            default:
                                playerL.Npc_flags.gameObject.SetActive(false);
                                break;
                        }

                    }
                    else if (ig.mType == GameObjectType.GO_PLAYER)
                    {
                        //处理状态            
                        if (ig.mHp > 0)
                        {
                            // Living players stand mounted or on foot by the mount value; dead
                            // players use the gray stand.
                            if (ig.mMount != 0)
                            {
                                playerL.mPlayer.Action = (int)Actions.ACT_STAND_MOUNT;
                            }
                            else
                            {
                                playerL.mPlayer.Action = (int)Actions.ACT_STAND;
                            }
                        }
                        else
                        {
                            playerL.mPlayer.Action = (int)Actions.ACT_STAND_GRAY;
                        }
                        //处理坐骑
                        Dictionary<string, int> mountTable = new Dictionary<string, int>();
                        mountTable.Add("id", (int)ig.mID);
                        if (ig.mMount != 0)
                        {
                            mountTable.Add("flags", 0);
                        }
                        else
                        {
                            mountTable.Add("flags", 1);
                        }
                        processOperatorMount(mountTable);
                    }
                    playerL.SetShowName();
                    playerL.SetNeigong(ig.mNeiGong, ig.mMaxNeiGong);
                }
            }
            else if (ig.mType == GameObjectType.GO_ITEM)
            {
                // Defaults used when the item has no description yet: icon 1, half scale, white
                // name color.
                int defaultIcon = 1;
                float scl = 0.5f;
                int col = 0xffffff;
                lock (Global.mInterClient.mItemDesp2)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(ig.mCloth))
                    {
                        defaultIcon = Global.mInterClient.mItemDesp2[ig.mCloth].mIconID;
                        // Clothes, weapons and the three ids listed are drawn at full scale; the
                        // name color comes from the item quality.
                        if (InterItemDef.IsCloth(ig.mCloth) || InterItemDef.IsWeapon(ig.mCloth) || ig.mCloth == 19000 || ig.mCloth == 19007 || ig.mCloth == 120009)
                        {
                            scl = 1;
                        }                        
                        col = Global.GetNameColorInt(Global.mInterClient.mItemDesp2[ig.mCloth].mQuality);
                    }
                }

                GameObject otherPlayerObject = Instantiate(MapItemTK2D) as GameObject;
                otherPlayerObject.transform.parent = otherPlayerParent.transform;
                otherPlayerObject.transform.localScale = Vector3.one;
                otherPlayerObject.SetActive(true);
                DisplayObjectItem itemL = otherPlayerObject.GetComponent<DisplayObjectItem>();

                itemL.mClientDoAction = ig.mClientDoAction;
                itemL.set_position(ig.mX, ig.mY);
                itemL.mObjectType = (int)GameObjectType.GO_ITEM;
                itemL.Display_ObjectItem(ig.mX, ig.mY, defaultIcon, scl, ig.mCloth);
                itemL.TheInit(DisplayMap.mVDDLoader);
                itemL.mParam = ig.mID;
                itemL.SetName(ig.mName, col);
                itemL.set_owner(DisplayMap.mLayerMid);
                //设置掉落物可显示名称
                itemL.mTextNameShow = true;
                DisplayMap.mLayerMid.add_object(itemL);
                // Items get a fixed z of 7 rather than the Y-based depth used for other objects.
                otherPlayerObject.transform.localPosition = new Vector3(itemL.mPixelPositionX, -itemL.mPixelPositionY, 7);
            }

        }
        catch (Exception e)
        {
            Debug.LogError(e.Message);
        }
    }
    #endregion


    /// <summary>
    /// Removes a shown object: clears the main character's attack target if it pointed at this id
    /// (also ending NPC talk when it was the talk NPC), then removes it from the layer and destroys
    /// it. param must be a boxed uint.
    /// </summary>
    void processMapBye(object param)
    {
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        uint ObjectId = (uint)param;
        DisplayPixesObject dpo = DisplayMap.mLayerMid.find_object(ObjectId);
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null && DisplayMap.mTarget.AttackTarget.mParam == ObjectId)
        {
            DisplayMap.mTarget.AttackTarget = null;
            if (LastFindNpcID == ObjectId)
            {
                NpcTalkOver();
            }
        }
        if (dpo != null)
        {
            DisplayMap.mLayerMid.remove_object(dpo);
            Destroy(dpo.gameObject);
            dpo = null;
        }


    }
    /// <summary>
    /// Server reply to the main character's run. The table must hold newx, newy, dir and moveStep
    /// as ints. Within 5 cells on both axes the reply is applied only if moveStep equals the
    /// client's current step, so replies to older steps are ignored; farther off it is always
    /// applied.
    /// </summary>
    void processResRun(object param)
    {
        if (DisplayMap.mTarget == null)
        {
            return;
        }
        Dictionary<object, object> td = param as Dictionary<object, object>;
        if (td == null)
        {
            return;
        }
        int x = (int)td["newx"];
        int y = (int)td["newy"];
        int dir = (int)td["dir"];
        if (DisplayMap.mTarget != null)
        {
            // Example: client at (100,100), reply (103,98) gives 3 and 2 and needs a moveStep
            // match; reply (110,100) gives 10, so the position is corrected at once.
            int xx = Math.Abs(Global.mInterClient.mMainCharacter.mX - (int)td["newx"]);
            int yy = Math.Abs(Global.mInterClient.mMainCharacter.mY - (int)td["newy"]);
            if (xx < 5 && yy < 5)
            {
                if (Global.mInterClient.mMoveStep == (int)td["moveStep"])
                {
                    ResRunHander(dir, x, y);
                }
            }
            else
            {
                ResRunHander(dir, x, y);
            }
            // Outside auto-fight, a pickup is tried at the reported cell.
            if (DisplayMap.mAutoFightState == (int)AutoFightState.NONE)
            {
                int tmpX = (int)td["newx"];
                int tmpY = (int)td["newy"];
                _xmlDataParse.TryPickupItem(tmpX, tmpY);
            }
        }

    }
    /// <summary>
    /// While a run animation (mounted or not) is playing, the character moves toward the cell;
    /// otherwise it is set there directly. The direction is set in both cases.
    /// </summary>
    void ResRunHander(int dir, int newx, int newy)
    {
        if (DisplayMap.mTarget.mPlayer.Action == (int)Actions.ACT_RUN || DisplayMap.mTarget.mPlayer.Action == (int)Actions.ACT_RUN_MOUNT)
        {
            DisplayMap.mTarget.mPlayer.Direction = dir;
            DisplayMap.mTarget.MoveTarget(newx, newy);
        }
        else
        {
            DisplayMap.mTarget.mPlayer.Direction = dir;
            DisplayMap.mTarget.set_position(newx, newy);
        }
    }
    void processLevelChange(object param)
    {
        FunctionManager.Instance.OnLevelChange();
    }
    /// <summary>
    /// Needs msg as string plus item_id and seed as ints in the table.
    /// </summary>
    void processItemTalk(object param)
    {
        Dictionary<object, object> td = param as Dictionary<object, object>;
        if (td == null)
        {
            return;
        }
        _xmlDataParse.ShowItemTask((string)td["msg"], (int)td["item_id"], (int)td["seed"]);
    }
    /// <summary>
    /// Shows the label for attack modes 100 to 105 on the HUD; other values leave the label as it
    /// was. Then re-applies SetGhostName to every displayed player and slave, the same loop as
    /// processChangTeam but without its team-mode check.
    /// </summary>
    void processAttackModeRes(object param)
    {
        switch (Global.mInterClient.mMainCharacter.mAttackMode)
        {
            case 100:
                mUIMsgRec._DisplayGround._LeftTopController.SetAttackMode("全体");
                break;
            case 101:
                mUIMsgRec._DisplayGround._LeftTopController.SetAttackMode("和平");

                break;
            case 102:
                mUIMsgRec._DisplayGround._LeftTopController.SetAttackMode("队伍");

                break;
            case 103:
                mUIMsgRec._DisplayGround._LeftTopController.SetAttackMode("公会");
                break;
            case 104:
                mUIMsgRec._DisplayGround._LeftTopController.SetAttackMode("善恶");
                break;
            case 105:
                mUIMsgRec._DisplayGround._LeftTopController.SetAttackMode("阵营");
                break;

        }
        lock (Global.mInterClient.mMap.mGhosts)
        {
            DisplayPixesObject dpo;
            foreach (InterGhost ig in Global.mInterClient.mMap.mGhosts.Values)
            {
                dpo = DisplayMap.mLayerMid.find_object(ig.mID);
                if (dpo != null)
                {
                    if (dpo.mObjectType == GameObjectType.GO_PLAYER ||
                         dpo.mObjectType == GameObjectType.GO_MAIN_PLAYER ||
                         dpo.mObjectType == GameObjectType.GO_SLAVE)
                    {
                        DisplayObjectPlayer doo = (DisplayObjectPlayer)dpo;
                        DisplayMap.SetGhostName(ig, doo);
                    }
                }
            }
        }

    }
    /// <summary>
    /// Equipment change for one ghost: re-dresses all four slots from the stored ghost record,
    /// rebuilds name and suit buff, and asks for ring buffs again when it is the main character.
    /// </summary>
    void processPlayerChange(object param)
    {
        if (Global.mInterClient == null)
        {
            return;
        }
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        // Convert.ToUInt32 accepts any boxed numeric type, unlike the direct unboxing used
        // elsewhere.
        uint ObjectId = Convert.ToUInt32(param);
        DisplayObjectPlayer dpo = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(ObjectId);
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (dpo != null && Global.mInterClient.mMap.mGhosts.ContainsKey(ObjectId.ToString()))
            {
                InterGhost rp = Global.mInterClient.mMap.mGhosts[ObjectId.ToString()];
                {
                    dpo.mClientDoAction = rp.mClientDoAction;
                    dpo.mEquipEffect = rp.mEquipEffect;
                    dpo.AutoDress(0, rp.mCloth, rp);
                    dpo.AutoDress(1, rp.mWeapon, rp);
                    dpo.Dress(2, rp.mWing);
                    dpo.Dress(3, rp.mMount);
                    CheckParalysis(dpo);
                    CheckRingBuff();
                    DisplayMap.SetGhostName(rp, dpo);

                    dpo.CreatSuitBuff(rp.mSuitMark);

                    if (DisplayMap.mTarget != null && ObjectId == DisplayMap.mTarget.mParam)
                    {
                        MsgDispatch.SendMsg(InputMessage.GET_RING_BUFF);
                    }

                }
            }
        }
    }
    /// <summary>
    /// Sets a ghost's HP from the table, which needs id (uint) and hp (int); hp_change is optional
    /// and treated as 0 when absent.
    /// </summary>
    void processHpMpChange(object param)
    {
        if (DisplayMap.mLayerMid == null
            || Global.mInterClient == null
            || Global.mInterClient.mMap == null
            || Global.mInterClient.mMap.mGhosts == null)
        {
            return;
        }
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table == null)
        {
            return;
        }

        uint srcID = (uint)table["id"];
        int newHp = (int)table["hp"];
        int change = 0;
        if (table.ContainsKey("hp_change"))
        {
            change = (int)table["hp_change"];
        }
        
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (Global.mInterClient.mMap.mGhosts.ContainsKey(srcID.ToString()))
            {
                DisplayObjectPlayer dpo = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(srcID);
                if (dpo != null && Global.mInterClient.mMap.mGhosts.ContainsKey(srcID.ToString()))
                {
                    InterGhost ig = Global.mInterClient.mMap.mGhosts[srcID.ToString()];
                    ig.mHp = newHp;

                    dpo.SetHP(ig.mHp, ig.mMaxHp, (ig.mDead > 0));

                    // Only the main character shows a heal number (positive change), refreshes the
                    // HUD and reports whether HP went down, which the automatic potion logic uses.
                    if (srcID == Global.mInterClient.mMainCharacter.mID)
                    {
                        if (change > 0)
                        {
                            dpo.Add_HPChangeTips(change);
                        }
                        mUIMsgRec._DisplayGround._LeftTopController.UpdateHpMp();

                        //自动加药判断
                        bool isDamage = newHp < LastMainCharacterHP;
                        MsgDispatch.SendMsg(InputMessage.CHARACTER_HPMP_CHANGE, isDamage);
                        LastMainCharacterHP = newHp;

                    }
                }
            }
        }
    }
    /// <summary>
    /// 主角是否使用技能
    /// </summary>
    void processUseSkill(object param)
    {
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table == null) return;
        DisplayObjectPlayer oplayer;
        oplayer =
            (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object((uint)table["srcid"]);
        if (oplayer == null)
        {
            return;
        }
        Eff eff = new Eff();
        eff.ownerID = (uint)table["srcid"];
        eff.skill_type = (int)table["skill_type"];
        eff.skill_name = (string)table["skill_name"];
        eff.paramX = (int)table["paramX"];
        eff.paramY = (int)table["paramY"];
        eff.paramID = (uint)table["paramID"];
        eff.resID = (int)table["resID"];
        eff.skill_isBuff = (int)table["skill_isBuff"];

        // Remembered so event effects built in processMapMeet use this caster as owner.
        ownerID = eff.ownerID;
        if (DisplayMap.mTarget.AttackTarget != null && InterSkill.IsNeedTargetSkill(eff.skill_type))
        {
            mUIMsgRec.OplayerS.loadMsg(DisplayMap.mTarget.AttackTarget.mParam);
        }

        //判断是否达到一次技能或者一次攻击
        if (DisplayMap.mOneSkill > 100 && eff.skill_type == DisplayMap.mOneSkill)
        {
            DisplayMap.mOneSkill = 0;
        }

        if (eff.skill_type == Skill.EVILKILLER)
        {
            // This skill's target cell is offset by +2 on both axes before playing.
            eff.paramX += 2;
            eff.paramY += 2;
        }

        if (eff.skill_type == Skill.METEORITE_1ST_ASSASIN || eff.skill_type == Skill.METEORITE_1ST)
        {

            if (Global.mInterClient.mMainCharacter.mSkills.ContainsKey(eff.skill_type))
            {
                    if (eff.skill_isBuff == Buff.BUFF_OF)
                    {
                        eff.playCD = false;
                        _hookController.hasBuff[eff.skill_type] = false;
                    }
                    else if (eff.skill_isBuff == Buff.BUFF_ON)
                    {
                        DisplayEffectFactory.SendSkillCDMsg(eff.skill_type);
                        _hookController.hasBuff[eff.skill_type] = true;
                        return;
                    }
            }
        }

        // Skills at or above BASE_HP_BUFF play as magic, except FUCHIHUANXING; CRITICAL_STRIKE is
        // tested only when that first test fails, and everything else plays as a normal attack.
        if (eff.skill_type >= Skill.BASE_HP_BUFF && eff.skill_type != Skill.FUCHIHUANXING)
        {
            oplayer.magic(eff);
        }
        else if (eff.skill_type == Skill.CRITICAL_STRIKE)
        {
            ShowYeManChongZhuang(eff);
        }
        else
        {
            oplayer.attack(eff);
        }
        // When the main character hits another player, the other-player panel is opened.
        DisplayObjectPlayer pp = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(eff.paramID);
        
        if (pp != null && pp.mObjectType == GameObjectType.GO_PLAYER)
        {
            if (DisplayMap.mTarget != null && eff.ownerID == DisplayMap.mTarget.mParam)
            {
                //判断双击列表增加
                mUIMsgRec.OplayerS.OpenOtherPlayer(true);
            }
        }
    }

    /// <summary>
    /// 转身
    /// </summary>
    void processTurn(object param)
    {

        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table == null)
        {
            return;
        }
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        DisplayObjectPlayer oplayer;
        oplayer = DisplayMap.mLayerMid.find_object((uint)table["srcid"]) as DisplayObjectPlayer;
        if (oplayer != null)
        {
            if (oplayer.mPlayer.Direction != (int)table["dir"])
            {
                oplayer.trun((int)table["dir"]);
            }
        }
    }
    /// <summary>
    /// 播放技能光效果
    /// </summary>
    void processPlay_Effect(object param)
    {
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table == null)
        {
            return;
        }
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        Eff eff = new Eff();
        eff.skill_name = (string)table["skill_name"];
        eff.skill_type = (int)table["skill_type"];
        eff.paramID = (uint)table["paramID"];
        eff.resID = (int)table["resID"];
        eff.ownerID = (uint)table["ownerID"];
        eff.paramX = (int)table["paramX"];
        eff.paramY = (int)table["paramY"];
        if (table.ContainsKey("local"))
        {
            eff.local = (bool)table["local"];
        }

        DisplayObjectPlayer oplayer;
        oplayer = DisplayMap.mLayerMid.find_object(eff.ownerID) as DisplayObjectPlayer;

        if (oplayer != null && eff.skill_type == Skill.PROMOTE_LEVEL && oplayer.mIsMain)
        {
            MsgDispatch.SendMsg(InputMessage.MSG_ROLE_LEVEL, null);
            FunPreNotice.Refresh();
            LeftTopController.Instance.UpdateLevelAndName();
            // Looks up the AF_Recieve object by name on each level-up; it must exist in the scene.
            GameObject.Find("AF_Recieve").GetComponent<Recieve>().OnRoleLevelUp();
        }
        
        DisplayEffect dex = DisplayEffectFactory.BuildEffect(eff, null);
        if (dex != null)
        {
            dex.start();
        }
        // Only level-up effects refresh the name label of the owner.
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (oplayer != null && Global.mInterClient.mMap.mGhosts.ContainsKey(oplayer.mParam.ToString()) && eff.skill_type == Skill.PROMOTE_LEVEL)
            {
                InterGhost ig = Global.mInterClient.mMap.mGhosts[oplayer.mParam.ToString()];
                DisplayMap.SetGhostName(ig, oplayer);
            }
        }
        if (DisplayMap.mTarget != null && eff.ownerID == DisplayMap.mTarget.mParam && eff.skill_type == Skill.PROMOTE_LEVEL)
        {
            lock (Global.mInterClient.mMainCharacter.mItems)
            {

                // Missing item descriptions are requested; EquipUtil.GetDesp calls
                // ShowEquipCanEquipTips with the item as param.
                foreach (object o in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    InterItem interItem = o as InterItem;
                    if (!(Global.mInterClient.mItemDesp2.ContainsKey(interItem.mTypeID)))
                    {
                        Global.mInterClient.GetItemDesp(interItem.mTypeID, string.Empty);
                    }
                    EquipUtil.GetDesp(interItem.mTypeID, ShowEquipCanEquipTips, interItem);
                }
            }
            if (Global.mInterClient.mMainCharacter.mLevel < 70)
            {
                mUIMsgRec._ChatMessage.ShowItemChangePanel();
            }

        }
    }

    /// <summary>
    /// Callback that records an item in the chat panel's ItemList, keyed by bag position, when it
    /// is equipment-like, wearable at the current level and job, in positions 0 to 74, has
    /// durability and the character is below level 70. A later item at the same position overwrites
    /// the earlier one.
    /// </summary>
    private void ShowEquipCanEquipTips(InterMsg.InterItemDef itemDef, object param)
    {
        InterMsg.InterItem interItem = (InterMsg.InterItem)param;
        // Type id divided by 10000 equal to 12 covers ids from 120000 to 129999, e.g. 120009 /
        // 10000 = 12.
        if (InterMsg.InterItemDef.IsEquipment(interItem.mTypeID) || InterMsg.InterItemDef.IsWingEquip(interItem.mTypeID) ||
            (interItem.mTypeID / 10000) == 12 || InterMsg.InterItemDef.IsfashionCloth(interItem.mTypeID) || InterMsg.InterItemDef.IsfashionWeapon(interItem.mTypeID) ||
            InterMsg.InterItemDef.IsSkillBook(interItem.mTypeID))
        {
            if (EquipUtil.IsEnoughLevelToEquip(Global.mInterClient.mItemDesp2[interItem.mTypeID]))
            {
                if (Global.mInterClient.mItemDesp2[interItem.mTypeID].mNeedType == Global.mInterClient.mMainCharacter.mJob || Global.mInterClient.mItemDesp2[interItem.mTypeID].mNeedType == 0)
                {

                    if (interItem.mPosition >= 0 && interItem.mPosition < 75 && interItem.mDuration > 0 && Global.mInterClient.mMainCharacter.mLevel < 70)
                    {
                        //女性时时装（和男的时装）
                        if (InterItemDef.IsCloth(interItem.mTypeID) || InterItemDef.IsfashionCloth(interItem.mTypeID))
                        {
                            // For clothes, gender code 200 accepts resource ids 1 to 999 and any
                            // other gender accepts resource ids above 1000; resource id 1000
                            // passes neither test.
                            if (Global.mInterClient.mMainCharacter.mGender == 200)
                            {
                                if (Global.mInterClient.mItemDesp2[interItem.mTypeID].mResourceID != 0 && Global.mInterClient.mItemDesp2[interItem.mTypeID].mResourceID < 1000)
                                {
                                    if (!mUIMsgRec._ChatMessage.ItemList.ContainsKey(interItem.mPosition))
                                    {
                                        mUIMsgRec._ChatMessage.ItemList.Add(interItem.mPosition, interItem.mTypeID);
                                    }
                                    else
                                    {
                                        mUIMsgRec._ChatMessage.ItemList[interItem.mPosition] = interItem.mTypeID;
                                    }

                                }
                            }
                            else
                            {
                                if (Global.mInterClient.mItemDesp2[interItem.mTypeID].mResourceID > 1000)
                                {
                                    if (!mUIMsgRec._ChatMessage.ItemList.ContainsKey(interItem.mPosition))
                                    {
                                        mUIMsgRec._ChatMessage.ItemList.Add(interItem.mPosition, interItem.mTypeID);
                                    }
                                    else
                                    {
                                        mUIMsgRec._ChatMessage.ItemList[interItem.mPosition] = interItem.mTypeID;
                                    }

                                }
                            }
                        }
                        else
                        {
                            if (!mUIMsgRec._ChatMessage.ItemList.ContainsKey(interItem.mPosition))
                            {
                                mUIMsgRec._ChatMessage.ItemList.Add(interItem.mPosition, interItem.mTypeID);
                            }
                            else
                            {
                                mUIMsgRec._ChatMessage.ItemList[interItem.mPosition] = interItem.mTypeID;
                            }

                        }
                    }
                }
            }
        }
    }

    void processUseSkill_Ex(object param)
    {

    }

    /// <summary>
    /// Plays the effect without a caster animation, then opens the other-player panel when the main
    /// character hit a player.
    /// </summary>
    private void ShowYeManChongZhuang(Eff eff)
    {
        //第一步：执行特效
        DisplayEffect dex = DisplayEffectFactory.BuildEffect(eff, null);
        if (dex != null)
        {
            dex.start();
        }

        //第二步：收到改技能消息，显示战士头像
        DisplayObjectPlayer pp = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(eff.paramID);
        if (pp != null && pp.mObjectType == GameObjectType.GO_PLAYER)
        {
            if (DisplayMap.mTarget != null && eff.ownerID == DisplayMap.mTarget.mParam)
            {
                //判断双击列表增加
                mUIMsgRec.OplayerS.OpenOtherPlayer(true);
            }
        }
    }

    /// <summary>
    /// Plays the mount launch effect only for the main character, and only when its ghost's mount
    /// value is at least MountOpt.UP_MOUNT. The ghost is checked under the lock and the effect is
    /// played after the lock is released.
    /// </summary>
    public void processLaunchedMount(object param)
    {
        lock (Global.mInterClient.mMap.mGhosts)
        {

            if (Global.mInterClient.mMap == null || !Global.mInterClient.mMap.mGhosts.ContainsKey(((uint)param).ToString()))
            {
                return;
            }
            InterGhost ig = Global.mInterClient.mMap.mGhosts[((uint)param).ToString()];
            if (ig == null || ig.mMount < (int)MountOpt.UP_MOUNT || (uint)param != Global.mInterClient.mMainCharacter.mID)
            {
                return;
            }
        }

        DisplayEffectLaunchedMount.PlayMountEffect((uint)param);
    }
    /// <summary>
    /// 改变玩家的颜色
    /// </summary>
    void processPKstate_Effect(object param)
    {
        if (DisplayMap.mLayerMid == null || Global.mInterClient.mMap == null || Global.mInterClient.mMap.mGhosts == null)
        {
            return;
        }
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (Global.mInterClient.mMap.mGhosts.ContainsKey(((uint)param).ToString()))
            {
                InterGhost ig = Global.mInterClient.mMap.mGhosts[((uint)param).ToString()];
                if (ig.mType == GameObjectType.GO_PLAYER || ig.mType == GameObjectType.GO_MAIN_PLAYER)
                {
                    DisplayObjectPlayer oplayer;
                    oplayer =
                        (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object((uint)param);
                    if (oplayer != null)
                    {
                        DisplayMap.SetGhostName(ig, oplayer);
                    }
                }
            }
        }
    }


    /// <summary>
    /// Death of any shown object. A final damage number is shown only for a nonzero change on a
    /// non-plant when the main character or its own slave is involved. The object is then set to 0
    /// HP and dies, and the rest depends on whether it was the main character.
    /// </summary>
    void processDie(object param)
    {
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table != null)
        {
            if (DisplayMap.mTarget != null)
            {
                DisplayObjectPlayer who;
                who = DisplayMap.mLayerMid.find_object((uint)table["srcid"]) as DisplayObjectPlayer;
                if (who != null)
                {
                    // attacker arrives as a boxed int and is converted to the uint id.
                    uint attackerID = Convert.ToUInt32((int)table["attacker"]);
                    DisplayObjectPlayer attacker = DisplayMap.mLayerMid.find_object(attackerID) as DisplayObjectPlayer;
                

                    if (who.mObjectType != GameObjectType.GO_PLANT && (int)table["change"] != 0)
                    {
                        // && binds tighter than ||: self as attacker, self as victim, or any
                        // own-slave involvement shows the number; attacks by self on a player or
                        // the main character's own death also trigger AUTO_ADD_HP.
                        if (DisplayMap.mTarget != null && attackerID == DisplayMap.mTarget.mParam //自己的召唤兽攻击别人
                            || DisplayMap.mTarget != null && (uint)table["srcid"] == DisplayMap.mTarget.mParam //自己的召唤兽受伤
                            || (attacker != null && attacker.mIsMainSlave || who.mIsMainSlave)) //他人攻击自己召唤兽
                        {
                            who.Add_Injury((int)table["change"], who.mParam, true, 301);
                            if ((attackerID == DisplayMap.mTarget.mParam && who.mObjectType == GameObjectType.GO_PLAYER) || who.mIsMain)
                            {
                                MsgDispatch.SendMsg(InputMessage.AUTO_ADD_HP);
                            }
                        }
                    }
                    who.SetHP(0, who.mMaxHp, true);
                    who.die();
                    if (who.mParam == Global.mInterClient.mMainCharacter.mID)
                    {
                        MsgDispatch.SendMsg(FormID.COVER, false);
                        DisplayMap.mTarget.StopMove();

                        //自动找路中断
                        if (DisplayMap.mIsCrossAuto)
                        {
                            DisplayMap.mIsCrossAuto = false;
                            MsgDispatch.SendMsg(InputMessage.callUI_Cross_AutoFind_RoadMap, 0);
                        }


                        // A map with the auto-revive option only shows the prompt; otherwise
                        // MAIN_PLAYER_DIE is sent, carrying freerelive when the server supplied
                        // it.
                        if (Global.mInterClient.mMap.mOptionAutoAlive != 0)
                        {
                            Global.Alert(PromptString.cRecverAutoRelive);
                        }
                        else
                        {
                            if (table.ContainsKey("freerelive"))
                            {
                                MsgDispatch.SendMsg(InputMessage.MAIN_PLAYER_DIE, table["freerelive"]);
                            }
                            else
                            {
                                MsgDispatch.SendMsg(InputMessage.MAIN_PLAYER_DIE);
                            }
                        }
                    }
                    else
                    {
                        // When the dead object was the attack target the target is dropped
                        // (closing the panel for players); in auto-fight a new search starts.
                        // Without a target, auto-fight also restarts the search.
                        if (DisplayMap.mTarget.AttackTarget != null)
                        {
                            if ((uint)table["srcid"] == DisplayMap.mTarget.AttackTarget.mParam)
                            {
                                if (DisplayMap.mTarget.AttackTarget.mObjectType == GameObjectType.GO_PLAYER)
                                {
                                    mUIMsgRec.OplayerS.OpenOtherPlayer(false);
                                }
                                DisplayMap.mStartAutoFight = false;
                                DisplayMap.mTarget.AttackTarget = null;
                                DisplayMap.mLastFindTargetID = 0;

                                if (DisplayMap.mAutoFightState != 0)
                                {
                                    DisplayMap.mStartFindTarget = true;
                                }

                            }
                        }
                        else
                        {
                            DisplayMap.mStartAutoFight = false;
                            if (DisplayMap.mAutoFightState != 0)
                            {
                                DisplayMap.mStartFindTarget = true;
                            }
                        }
                        // A pending one-shot attack ends with this death, and an auto-find-way
                        // one-shot is cleared except for STRONGER.
                        if (DisplayMap.mOneAttack)
                        {
                            if (DisplayMap.mOneSkill == Skill.AUTO_FIND_WAY &&
            Global.mInterClient.mMainCharacter.mJob != Profession.STRONGER)
                            {
                                DisplayMap.mOneSkill = 0;
                            }
                            DisplayMap.mOneAttack = false;
                        }
                    }
                }
            }
        }
    }

    /// <summary>
    /// Revive of a shown object. HP is reapplied from the object's own current and max HP. For the
    /// main character the cover form reopens, movement stops, relive and option messages are sent
    /// and the summon coroutine runs again.
    /// </summary>
    void processRelive(object param)
    {
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table != null)
        {
            if (DisplayMap.mTarget != null)
            {
                uint srcID = Convert.ToUInt32(table["srcid"]);
                DisplayObjectPlayer who;
                who = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(srcID);
                if (who != null)
                {
                    //按服务器下发的血量显示
                    who.SetHP(who.mCurHp, who.mMaxHp, false);
                    if (srcID == Global.mInterClient.mMainCharacter.mID)
                    {
                        MsgDispatch.SendMsg(FormID.COVER, true);
                        DisplayMap.mTarget.StopMove();
                        MsgDispatch.SendMsg(InputMessage.MSG_RELIVE_OVER, null);
                        MsgDispatch.SendMsg(InputMessage.MSG_REQUEST_OPTION, null);
                        StartCoroutine(SkillSlave());
                    }

                    // A monster not in the die state only gets isRelive set; anything else has its
                    // equipment and effect sprites reset to "default" and hidden before relive()
                    // runs.
                    if (who.mObjectType == GameObjectType.GO_MONSTER && who.mState != (int)Actions.ACT_DIE)
                    {
                        who.isRelive = true;
                    }
                    else
                    {
                        if (who.Clothing_sprite != null)
                        {
                            who.Clothing_sprite.SetSprite(DisplayMap.GameItem, "default");
                            who.Clothing_sprite.gameObject.SetActive(false);
                        }
                        if (who.Weapon_sprite != null)
                        {
                            who.Weapon_sprite.SetSprite(DisplayMap.GameItem, "default");
                            who.Weapon_sprite.gameObject.SetActive(false);
                        }
                        if (who.Wing_sprite != null)
                        {
                            who.Wing_sprite.SetSprite(DisplayMap.GameItem, "default");
                            who.Wing_sprite.gameObject.SetActive(false);
                        }
                        if (who.Mount_sprite != null)
                        {
                            who.Mount_sprite.SetSprite(DisplayMap.GameItem, "default");
                            who.Mount_sprite.gameObject.SetActive(false);
                        }
                        if (who.mEffect != null)
                        {
                            who.mEffect.SetSprite(DisplayMap.GameItem, "default");
                            who.mEffect.gameObject.SetActive(false);
                        }
                        who.relive();
                    }
                }
            }
        }
    }

    /// <summary>
    /// Hit on a shown object: applies the new HP and the hit animation. Numbers are shown when the
    /// main character or its own slave is involved, or the attacker id is 0. If the main character
    /// was hit by a hidden attacker, the attacker is made visible within the visible-player limit.
    /// </summary>
    void ProcessInjury(object param)
    {
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table != null)
        {
            if (DisplayMap.mTarget != null)
            {
                uint srcId = (uint)table["srcid"];
                int hp = (int)table["newhp"];
                int change = (int)table["change"];
                int flags = (int)table["flags"];
                //伤害者
                uint attackerID = Convert.ToUInt32((int)table["attacker"]);
                //被伤害者
                DisplayObjectPlayer who = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(srcId);
                lock (Global.mInterClient.mMap.mGhosts)
                {
                    if (who != null && Global.mInterClient.mMap.mGhosts.ContainsKey(srcId.ToString()))
                    {

                        InterGhost ig = Global.mInterClient.mMap.mGhosts[srcId.ToString()];
                        if (ig != null)
                        {
                            who.SetHP(hp, ig.mMaxHp, (ig.mDead > 0));
                            who.injury();

                            DisplayObjectPlayer attacker = DisplayMap.mLayerMid.find_object(attackerID) as DisplayObjectPlayer;
                            if (attackerID == DisplayMap.mTarget.mParam
                                || srcId == DisplayMap.mTarget.mParam
                                || attackerID == 0
                                || (attacker != null && attacker.mIsMainSlave || who.mIsMainSlave))
                            {//改变也要显示 如果是自己攻击自己
                                who.Add_Injury(change, attackerID, false, flags);

                                if (srcId == DisplayMap.mTarget.mParam && attacker != null)
                                {
                                    // mShowPlayerNum -1 means no limit handling; 0 simply unhides
                                    // the attacker; any other value is the maximum number of
                                    // visible players.
                                    if (DisplayMap.mShowPlayerNum != -1 && attacker.HideObj)
                                    {
                                        switch (DisplayMap.mShowPlayerNum)
                                        {
                                            case 0:
                                                attacker.HideObj = false;
                                                if (!DisplayMap.mLayerMid.UnHideObjs.ContainsKey(attacker.mParam))
                                                {
                                                    DisplayMap.mLayerMid.UnHideObjs.Add(attacker.mParam, attacker);
                                                }
                                                if (DisplayMap.mLayerMid.HideObjs.ContainsKey(attacker.mParam))
                                                {
                                                    DisplayMap.mLayerMid.HideObjs.Remove(attacker.mParam);
                                                }
                                                if (!DisplayMap.PlayerHide)
                                                {
                                                    attacker.Clothing_sprite.gameObject.SetActive(true);
                                                    attacker.Weapon_sprite.gameObject.SetActive(true);
                                                    attacker.Wing_sprite.gameObject.SetActive(true);
                                                    attacker.Mount_sprite.gameObject.SetActive(true);
                                                }
                                                break;
                                            default:
                                                attacker.HideObj = false;
                                                // At or over the limit, visible players are hidden
                                                // one at a time until the count drops below it, then
                                                // the attacker is added. Example: limit 3 with 3
                                                // visible hides one (2 left) and the attacker makes
                                                // 3. The values are copied to a list so entries can
                                                // be removed while looping.
                                                if (DisplayMap.mLayerMid.UnHideObjs.Count >= DisplayMap.mShowPlayerNum)
                                                {
                                                    foreach (DisplayPixesObject shown in new List<DisplayPixesObject>(DisplayMap.mLayerMid.UnHideObjs.Values))
                                                    {
                                                        if (!DisplayMap.mLayerMid.HideObjs.ContainsKey(shown.mParam))
                                                        {
                                                            DisplayMap.mLayerMid.HideObjs.Add(shown.mParam, shown);
                                                        }
                                                        shown.Clothing_sprite.gameObject.SetActive(false);
                                                        shown.Weapon_sprite.gameObject.SetActive(false);
                                                        shown.Wing_sprite.gameObject.SetActive(false);
                                                        shown.Mount_sprite.gameObject.SetActive(false);
                                                        shown.HideObj = true;
                                                        DisplayMap.mLayerMid.UnHideObjs.Remove(shown.mParam);
                                                        if (DisplayMap.mLayerMid.UnHideObjs.Count < DisplayMap.mShowPlayerNum)
                                                        {
                                                            break;
                                                        }
                                                    }
                                                }
                                                if (!DisplayMap.mLayerMid.UnHideObjs.ContainsKey(attacker.mParam))
                                                {
                                                    DisplayMap.mLayerMid.UnHideObjs.Add(attacker.mParam, attacker);
                                                }
                                                if (DisplayMap.mLayerMid.HideObjs.ContainsKey(attacker.mParam))
                                                {
                                                    DisplayMap.mLayerMid.HideObjs.Remove(attacker.mParam);
                                                }
                                                // Sprites are only switched on when players are not
                                                // hidden globally by DisplayMap.PlayerHide.
                                                if (!DisplayMap.PlayerHide)
                                                {
                                                    attacker.Clothing_sprite.gameObject.SetActive(true);
                                                    attacker.Weapon_sprite.gameObject.SetActive(true);
                                                    attacker.Wing_sprite.gameObject.SetActive(true);
                                                    attacker.Mount_sprite.gameObject.SetActive(true);
                                                }
                                                break;
                                        }
                                        who.headgearPos();
                                    }
                                    // Being hit by a player plays the hurt sound.
                                    if (attacker.mObjectType == GameObjectType.GO_PLAYER)
                                    { 
                                        //播放一下音效
                                        Global.uiMsgReceive._GamePanelController.TellGetHurt();
                                    }
                                }
                            }
                        }
                    }
                }
            }


        }
    }

    void StartHook()
    {
        _hookController.BeginHook();
    }
    /// <summary>
    /// 处理玩家状态改变
    /// </summary>
    /// <param name="param"></param>
    void processPlayer_BuffChange(object param)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
        {
            return;
        }
        Dictionary<string, object> table = param as Dictionary<string, object>;
        if (table == null)
        {
            return;
        }
        uint id = (uint)table["ID"];
        if (id != 0 && DisplayMap.mLayerMid != null)
        {
            lock (Global.mInterClient.mMap.mGhosts)
            {
                if (Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
                {
                    InterGhost ig = Global.mInterClient.mMap.mGhosts[id.ToString()];
                    if (ig != null)
                    {
                        InterMsg.InterStatus interStatus = (InterStatus)table["status"];
                        bool isSelfPlayer = false;
                        if (DisplayMap.mTarget != null && ig.mID == DisplayMap.mTarget.mParam)
                        {
                            isSelfPlayer = true;
                        }

                        DisplayPixesObject dpo = DisplayMap.mLayerMid.find_object(id);
                        DisplayObjectPlayer p = (DisplayObjectPlayer)dpo;

                        if (dpo != null)
                        {
                            bool isGood = false;
                            int checkStateId = interStatus.id;
                            if (ig.mStatus.ContainsKey(interStatus.id))
                            {
                                interStatus = (InterStatus)ig.mStatus[interStatus.id];
                                // A running status (dura > 0) goes to BuffSelector with the last
                                // argument true; the damage-raise summon status is then dropped
                                // from the cache.
                                if (interStatus != null && interStatus.dura > 0)
                                {

                                    isGood = new BuffSelector(BuffController.Instance).Buff_Hander(isSelfPlayer, checkStateId, interStatus, dpo, isGood, true);

                                    //存在被伤害增强状态的脱离，移除对应缓存状态
                                    if (interStatus.id == InterMsg.Status.ZHAOHUAN_DAMAGERAISE)
                                    {
                                        ig.mStatus.Remove(interStatus.id);
                                    }
                                }
                                else
                                {
                                    // An ended status clears its visual flag, restores meteor
                                    // cooldowns, or removes the title or flag effect. For the main
                                    // character the buff icon is removed as well.
                                    if (interStatus != null)
                                    {
                                        switch (checkStateId)
                                        {
                                            case InterMsg.Status.DEF_DOWN:
                                                dpo.mMofadun = false;
                                                break;
                                            case InterMsg.Status.HIDE:
                                                dpo.mAlphaColor = false;
                                                break;
                                            case InterMsg.Status.JIULONGCHUDONG:
                                            case InterMsg.Status.JIULONGZHAOHUAN_FLYING:
                                                dpo.mGreenColor = false;
                                                break;
                                            case InterMsg.Status.SHIHUA:
                                                dpo.mGrayColor = false;
                                                dpo.mPetrifaction = false;
                                                break;
                                            case InterMsg.Status.DIZZINESS:
                                                dpo.mDizziness = false;
                                                break;
                                            case InterMsg.Status.METEOR_CD:
                                                _hookController.SetSkillTime(Skill.METEORITE_1ST_ASSASIN);
                                                break;
                                            case InterMsg.Status.LICHUANG_CD:
                                                _hookController.SetSkillTime(Skill.METEORITE_1ST);
                                                break;
                                            case InterMsg.Status.PLAYER_NAME_STATE: //状态触发的称号
                                                if (isSelfPlayer)
                                                {
                                                        DisplayMap.mTarget.DeleteTitle();
                                                }
                                                else
                                                {
                                                    p.DeleteTitle();
                                                }
                                                break;
                                            case InterMsg.Status.SHOW_FLAG1:
                                            case InterMsg.Status.SHOW_FLAG2:
                                            case InterMsg.Status.SHOW_FLAG3: //状态触发的增益光效
                                                if (isSelfPlayer)
                                                {
                                            DisplayMap.mTarget.ClossFlagBuff();
                                                }
                                                else
                                                {
                                                    p.ClossFlagBuff();
                                                }
                                          break;

                                        }

                                        if (isSelfPlayer)
                                        {
                                            BuffController.Instance.RemoveBuffItem(checkStateId);
                                        }
                                    }
                                }
                            }
                            // When BuffSelector reports a change effect, it is played through
                            // processPlay_Effect. That method locks mGhosts again, which works
                            // because a C# lock can be re-entered by the same thread.
                            if (isGood)
                            {
                                Dictionary<object, object> effect_table = new Dictionary<object, object>();
                                effect_table["skill_name"] = "skill412";
                                effect_table["skill_type"] = Skill.CHANGING_EFFECT;
                                effect_table["paramID"] = dpo.mParam;
                                effect_table["resID"] = 0;
                                effect_table["ownerID"] = dpo.mParam;
                                effect_table["paramX"] = dpo.mPixelPositionX;
                                effect_table["paramY"] = dpo.mPixelPositionY;
                                processPlay_Effect(effect_table);
                            }
                        }
                        if (isSelfPlayer)
                        {
                            BuffController.Instance.InitOver();
                        }
                    }
                }
            }
        }
    }
    /// <summary>
    /// Re-applies every cached status of one ghost from scratch: color and control flags are reset
    /// first, then each status is applied or cleared. For the main character BuffController is
    /// initialized before and finished after, with ring buffs refreshed. param must be a boxed
    /// uint; 0 is ignored.
    /// </summary>
    void processPlayer_Buff(object param)
    {
        uint id = (uint)param;
        if (id == 0 || DisplayMap.mLayerMid == null)
        {
            return;
        }

        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (!Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()))
            {
                return;
            }
            InterGhost targetInterGhost = Global.mInterClient.mMap.mGhosts[id.ToString()];
            if (targetInterGhost == null)
            {
                return;
            }
            bool isSelfPlayer = false;
            if (DisplayMap.mTarget != null && targetInterGhost.mID == DisplayMap.mTarget.mParam)
            {
                isSelfPlayer = true;
                BuffController.Instance.Init();
            }

            DisplayPixesObject dpo = DisplayMap.mLayerMid.find_object(id);
            if (dpo != null)
            {
                dpo.mAlphaColor = false;
                dpo.mGreenColor = false;
                dpo.mBlueColor = false;
                dpo.mPetrifaction = false;
                dpo.mDizziness = false;
                dpo.mGrayColor = false;
               
                bool isGood = false;
                int checkStateId = 0;
                foreach (object o in targetInterGhost.mStatus.Keys)
                {
                    checkStateId = (int)o;
                    InterStatus interStatus = targetInterGhost.mStatus[checkStateId] as InterStatus;

                    if (interStatus != null && interStatus.dura > 0)
                    {
                        isGood = new BuffSelector(BuffController.Instance).Buff_Hander(isSelfPlayer, checkStateId, interStatus, dpo, isGood, false);
                    }
                    else
                    {
                        if (interStatus != null)
                        {
                            switch (checkStateId)
                            {
                                case InterMsg.Status.DEF_DOWN:
                                    dpo.mMofadun = false;
                                    break;
                                case InterMsg.Status.HIDE:
                                    dpo.mAlphaColor = false;
                                    break;
                                case InterMsg.Status.JIULONGCHUDONG:
                                case InterMsg.Status.JIULONGZHAOHUAN_FLYING:
                                    dpo.mGreenColor = false;
                                    break;
                                case InterMsg.Status.SHIHUA:
                                    dpo.mGrayColor = false;
                                    dpo.mPetrifaction = false;
                                    break;
                                case InterMsg.Status.DIZZINESS:
                                    dpo.mDizziness = false;
                                    break;
                            }

                            if (isSelfPlayer)
                            {
                                BuffController.Instance.RemoveBuffItem(checkStateId);
                            }
                        }
                    }
                }
                if (isGood)
                {
                    Dictionary<object, object> effect_table = new Dictionary<object, object>();
                    effect_table["skill_name"] = "skill412";
                    effect_table["skill_type"] = Skill.CHANGING_EFFECT;
                    effect_table["paramID"] = dpo.mParam;
                    effect_table["resID"] = 0;
                    effect_table["ownerID"] = dpo.mParam;
                    effect_table["paramX"] = dpo.mPixelPositionX;
                    effect_table["paramY"] = dpo.mPixelPositionY;
                    processPlay_Effect(effect_table);
                }
            }
            if (isSelfPlayer)
            {
                CheckRingBuff();
                BuffController.Instance.InitOver();
            }
        }
    }

    public void CheckParalysis(DisplayPixesObject obj)
    {
    }
    /// <summary>
    /// Rebuilds the ring buff icons from the main character's equip-effect mask. The mask is turned
    /// into a base-2 string (5 becomes "101"), and each ring's position is tested against it with
    /// hasRingEffect, creating or removing that ring's buff item.
    /// </summary>
    public void CheckRingBuff()
    {
        if (Global.mInterClient.mMainCharacter.mItems == null)
        {
            return;
        }
        List<RingBuff> ringBuffs = new List<RingBuff>();
        ringBuffs.Add(new RingBuff(1, 50103, "麻痹神戒", "攻击时有一定几率使目标进入麻痹状态,被麻痹的目标将无法移动及反击"));
        ringBuffs.Add(new RingBuff(2, 50104, "护身神戒", "使用当前魔法抵消所受到的伤害"));
        ringBuffs.Add(new RingBuff(3, 50105, "复活神戒", "死亡后有一定几率满血满蓝复活"));
        ringBuffs.Add(new RingBuff(4, 50106, "传送神戒", string.Empty));
        ringBuffs.Add(new RingBuff(5, 50107, "反击神戒", "濒临死亡的一段时间进入反击状态，攻击大幅提升"));
        ringBuffs.Add(new RingBuff(6, 50108, "隐身神戒", "使用后进入隐身状态，攻击或被招式命中时自动解除隐身"));
        ringBuffs.Add(new RingBuff(7, 50109, "嗜血神戒", "对目标造成伤害的同时，立即为自身回复当前所造成伤害值一定百分比的血量"));
        ringBuffs.Add(new RingBuff(8, 50110, "幸运神戒", "通过祝福油获得的幸运值基础上，额外增加一定的幸运值"));
        ringBuffs.Add(new RingBuff(9, 50111, "暴击神戒", "提升一定的暴击率"));
        string effStr = Convert.ToString(Global.mInterClient.mMainCharacter.mEquipEffect, 2);
        for (int i = 0; i < ringBuffs.Count; i++)
        {
            RingBuff tmpRingBuff = ringBuffs[i];
            if (new AttributeUtil().hasRingEffect(effStr, tmpRingBuff.rightPosition))
            {
                BuffController.Instance.CreateBuffItem(tmpRingBuff.id.ToString(), tmpRingBuff.id, tmpRingBuff.mName, tmpRingBuff.desc, tmpRingBuff.time);
            }
            else
            {
                BuffController.Instance.RemoveBuffItem(tmpRingBuff.id);
            }
        }
    }
    /// <summary>
    /// Finds the first ghost whose name equals the table's name and refreshes its headgear
    /// position. If no ghost matches, the main character's title is refreshed after 0.1 seconds
    /// instead.
    /// </summary>
    void processPlayerTitle(object param)
    {
        Dictionary<object, object> table = param as Dictionary<object, object>;
        if (table == null)
        {
            return;
        }
        string petName = (string)table["name"];
        lock (Global.mInterClient.mMap.mGhosts)
        {
            foreach (InterGhost ig in Global.mInterClient.mMap.mGhosts.Values)
            {
                if(ig.mName== petName)
                {
                    SetPlayerTitle(ig.mID);
                    return;
                }
            }
        }
        Invoke("RefreshmMainPlayerTitle", 0.1f);
    }
    void SetPlayerTitle(uint id)
    {
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        DisplayObjectPlayer dpo = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
        if (dpo != null)
        {
            dpo.headgearPos();
        }
    }
    void RefreshmMainPlayerTitle()
    {
        if (Global.mInterClient != null &&
            Global.mInterClient.mMainCharacter != null &&
            DisplayMap.mTarget != null)
        {
            DisplayObjectPlayer dpo = DisplayMap.mTarget.GetComponent<DisplayObjectPlayer>();
            if (dpo != null)
            {
                dpo.headgearPos();
            }
        }
    }

    /// <summary>
    /// 称号装备改变
    /// </summary>
    void processTitleUsed(object param)
    {
        uint id = (uint)param;
        DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);
        if (player != null)
        {
            player.ShowTitle();
        }
    }

    /// <summary>
    /// Quest marker update: 1 shows accept, 10 shows complete, anything else hides the marker.
    /// </summary>
    void processNpcShowFlags(object param)
    {
        InterGhost ig = (InterGhost)param;
        if (ig == null)
        {
            return;
        }
        DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(ig.mID);
        if (player == null)
        {
            return;
        }
        switch (ig.mNpcShowFlags)
        {
            case 1:
                player.Npc_flags.npcFlagAccept();
                break;
            case 10:
                player.Npc_flags.npcFlagComlete();
                break;
            default:
                player.Npc_flags.gameObject.SetActive(false);
                break;
        }
    }


    /// <summary>
    /// Runs when movement ends. It clears the saved multi-map path, resumes a hook-point search,
    /// ends cross-map auto-path near the destination and continues a one-shot attack. Otherwise it
    /// scans the ghosts and hands each to the handler for its type; the first handler that returns
    /// true stops the scan.
    /// </summary>
    void processGotoEnd(object param)
    {
        DisplayMap.mContinuFindRoud = string.Empty;
        // The literal autofightstart is replaced by the current task's target name.
        if (DisplayMap.mLastFindTargetName == "autofightstart")
        {
            DisplayMap.mLastFindTargetName = TaskManager.Instance.GetCurrentTaskTarget();
        }
        DisplayMap.mIsPickUpItem = false;

        if (DisplayMap.mIsOutHookPoint && DisplayMap.mAutoFightState == (int)AutoFightState.FIND_TARGET)
        {
            DisplayMap.mIsOutHookPoint = false;
            DisplayMap.mStartFindTarget = true;

            return;
        }

        if (DisplayMap.mTarget == null)
        {
            return;
        }

        // Cross-map auto-path ends when the character is on the destination map within 2 cells on
        // both axes, e.g. target (50,60) and position (52,59) ends it.
        if (Global.mInterClient != null && Global.mInterClient.mMap != null &&
                  Global.mInterClient.mMap.mMap_ID == DisplayMap.mLastFindMap &&
                   Math.Abs(DisplayMap.mTarget.mLogicPositionX - DisplayMap.mLastFindMapX) <= 2 &&
                        Math.Abs(DisplayMap.mTarget.mLogicPositionY - DisplayMap.mLastFindMapY) <= 2)
        {
            DisplayMap.mIsCrossAuto = false;
            MsgDispatch.SendMsg(InputMessage.callUI_Cross_AutoFind_RoadMap, 0);
        }

        if (DisplayMap.mTarget.AttackTarget != null && DisplayMap.mOneAttack)
        {
            if (DisplayMap.mTarget._hookController != null)
            {
                //解决咸鱼用享元一刀打不中的问题；
                DisplayMap.mUseSkillNowFlag = true;
            }
            DisplayMap.mStartAutoFight = true;
            return;
        }

        lock (Global.mInterClient.mMap.mGhosts)
        {
            // Ghosts are visited in the dictionary's enumeration order. The player, monster, plant
            // and item handlers each start with NpcTalkOver, so visiting any of those types ends
            // an NPC talk state.
            foreach (InterGhost ig in Global.mInterClient.mMap.mGhosts.Values)
            {
                switch (ig.mType)
                {
                    case GameObjectType.GO_NPC:
                        if (HandleTypeNpc(ig))
                        {
                            return;
                        }
                        break;
                    case GameObjectType.GO_PLAYER:
                        if (HandleTypePlayer(ig))
                        {
                            return;
                        }
                        break;
                    case GameObjectType.GO_MONSTER:
                        if (HandleTypeMonster(ig))
                        {
                            return;
                        }
                        break;
                    case GameObjectType.GO_PLANT:
                        if (HandleTypePlant(ig))
                        {
                            return;
                        }
                        break;
                    case GameObjectType.GO_ITEM:
                        if (HandleTypeMapItem(ig))
                        {
                            return;
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Matches the NPC by name with the last search. If its dialog is already open for this NPC, it
    /// stops without asking again. Otherwise it makes it the target, plays its sound and sends
    /// NpcTalk for its id with the "100" argument.
    /// </summary>
    private bool HandleTypeNpc(InterGhost ig)
    {
        if (ig.mName == DisplayMap.mLastFindTargetName)
        {
            TalkToNpc = true;
            LastFindNpcName = ig.mName;
            LastFindNpcID = ig.mID;
            DisplayMap.mIsCrossAuto = false;
            if (_xmlDataParse.dialogPanel.activeSelf || _xmlDataParse.dialogPanelSpecial.activeSelf)
            {
                if (_xmlDataParse.mTalkNPCName == ig.mName)
                {
                    return true;
                }
            }

            if (DisplayMap.mLayerMid != null)
            {
                mTalkNpc = DisplayMap.mLayerMid.find_object(LastFindNpcID);
                if (mTalkNpc != null)
                {
                    DisplayMap.mTarget.AttackTarget = mTalkNpc;
                    _xmlDataParse.PlayNpcSound(LastFindNpcName, mTalkNpc.transform.position);
                }
            }
            Global.mInterClient.NpcTalk((int)LastFindNpcID, "100");
            return true;
        }
        return false;
    }
    /// <summary>
    /// Resumes auto-fight when this player is DisplayMap.mMonTarget and the current attack target
    /// is still on the layer.
    /// </summary>
    private bool HandleTypePlayer(InterGhost ig)
    {
        NpcTalkOver();
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null && ig.mID == DisplayMap.mMonTarget)
        {
            DisplayPixesObject dpo = DisplayMap.mLayerMid.find_object(DisplayMap.mTarget.AttackTarget.mParam);
            if (dpo != null)
            {
                DisplayMap.mIsCrossAuto = false;
                if (DisplayMap.mTarget != null && DisplayMap.mTarget._hookController != null)
                {
                    //解决咸鱼用享元一刀打不中的问题；
                    DisplayMap.mUseSkillNowFlag = true;
                }
                DisplayMap.mStartAutoFight = true;
                return true;
            }
        }
        return false;
    }
    /// <summary>
    /// Outside auto-fight during a task, a monster whose name matches the target, or a target name
    /// containing the literal text checked, switches to monster-search auto-fight. A monster
    /// matching the last search id is attacked unless already dead; either way mMonTarget is reset.
    /// </summary>
    private bool HandleTypeMonster(InterGhost ig)
    {
        NpcTalkOver();
        if (DisplayMap.mAutoFightState == (int)AutoFightState.NONE)
        {
            if (DisplayMap.mIsDoTask || DisplayMap.mIsDoingTask)
            {
                if (DisplayMap.mLastFindTargetName.Contains("任意怪") || ig.mName == DisplayMap.mLastFindTargetName)
                {
                    DisplayMap.mIsDoTask = false;
                    DisplayMap.mIsCrossAuto = false;
                    DisplayMap.mAutoFightState = (int)AutoFightState.FIND_MONSTER;
                    DisplayMap.mStartFindTarget = true;
                    return true;
                }
            }
        }
        if (ig.mID == DisplayMap.mLastFindTargetID)
        {
            DisplayPixesObject tmp = DisplayMap.mLayerMid.find_object(DisplayMap.mLastFindTargetID);
            DisplayObjectPlayer tmpOplayer = tmp as DisplayObjectPlayer;
            if (tmpOplayer != null)
            {
                if (tmpOplayer.mState == (int)Actions.ACT_DIE)
                {
                    DisplayMap.mMonTarget = 0;
                    DisplayMap.mIsCrossAuto = false;
                    return true;
                }
            }

            if (tmp != null && DisplayMap.mTarget != null)
            {
                DisplayMap.mTarget.AttackTarget = tmp;
                if (DisplayMap.mTarget != null && DisplayMap.mTarget._hookController != null)
                {
                    //解决咸鱼用享元一刀打不中的问题；
                    DisplayMap.mUseSkillNowFlag = true;
                }
                DisplayMap.mStartAutoFight = true;
            }
            DisplayMap.mMonTarget = 0;
            return true;
        }
        return false;
    }
    /// <summary>
    /// Dead plants (mDead 1) are skipped. A task plant matched by name starts collecting after
    /// dismounting; a plant matched by id starts the main character's plant loading. Both stop
    /// auto-fight.
    /// </summary>
    private bool HandleTypePlant(InterGhost ig)
    {
        NpcTalkOver();
        if (ig != null && ig.mDead == 1)
        {
            return false;
        }
        if (DisplayMap.mIsDoTask && ig.mName == DisplayMap.mLastFindTargetName)
        {
            DisplayMap.mIsDoTask = false;
            DisplayMap.mIsCrossAuto = false;
            DisplayMap.mAutoFightState = (int)AutoFightState.NONE;
            DisplayMap.mStartAutoFight = false;
            DisplayMap.mPlantLoading.DownMount();
            DisplayMap.mIsCollecting = true;
            DisplayMap.mPlantLoading.StartToCollectPlant();
            return true;
        }
        if (DisplayMap.mTarget != null && ig.mID == DisplayMap.mLastFindTargetID)
        {
            DisplayMap.mIsCrossAuto = false;
            DisplayMap.mAutoFightState = (int)AutoFightState.NONE;
            DisplayMap.mStartAutoFight = false;
            DisplayMap.mPlantLoading.DownMount();
            DisplayMap.mTarget.addPlantLoading();
            return true;
        }
        return false;
    }
    /// <summary>
    /// Picks up the item matched by id and clears the search. It returns true only in auto-fight,
    /// where the target search restarts; otherwise the scan goes on to the remaining ghosts.
    /// </summary>
    private bool HandleTypeMapItem(InterGhost ig)
    {
        NpcTalkOver();
        if (ig.mID == DisplayMap.mLastFindTargetID)
        {
            Global.mInterClient.PickUp(ig.mID);
            DisplayMap.mPickUpItemID = ig.mID;
            DisplayMap.mLastFindTargetName = string.Empty;
            DisplayMap.mLastFindTargetID = 0;

            if (DisplayMap.mAutoFightState != (int)AutoFightState.NONE)
            {
                DisplayMap.mStartFindTarget = true;
                return true;
            }

        }
        return false;
    }
    /// <summary>
    /// Server position check for the main character. When the client's cell and direction equal the
    /// reported cpos and cdir and server values are present, the character is sent to the server
    /// cell spos with Goto. mUpdatePos is cleared even when the table is unusable.
    /// </summary>
    void processMainPlayerPosition(object param)
    {
        DisplayMap.mUpdatePos = false;
        Dictionary<string, int> t = param as Dictionary<string, int>;
        if (t == null)
        {
            return;
        }
        if (!t.ContainsKey("cpos_x") || !t.ContainsKey("cpos_y") || !t.ContainsKey("cdir"))
        {
            return;
        }

        if (DisplayMap.mTarget.mLogicPositionX == t["cpos_x"]
            && DisplayMap.mTarget.mLogicPositionY == t["cpos_y"]
            && DisplayMap.mTarget.mPlayer.Direction == t["cdir"]
            && t.ContainsKey("spos_x") && t.ContainsKey("spos_y") && t.ContainsKey("sdir"))
        {
            int posX = t["spos_x"];
            int posY = t["spos_y"];
            DisplayMap.mTarget.Goto(posX, posY, 0);
        }
    }
    /// <summary>
    /// 连续寻路
    /// </summary>
    void ContinuFindRoad()
    {
        if (!string.IsNullOrEmpty(DisplayMap.mContinuFindRoud))
        {
            Global.AFDebug("ContinuFindRoad > " + DisplayMap.mContinuFindRoud);
            string mMap1 = string.Empty;
            string mTarget2 = string.Empty;
            int x = 0, y = 0;
            string[] ss = DisplayMap.mContinuFindRoud.Split('_');
            if (ss.Length > 0)
            {
                mMap1 = ss[0];
            }
            if (ss.Length > 1)
            {
                int.TryParse(ss[1], out x);
            }
            if (ss.Length > 2)
            {
                int.TryParse(ss[2], out y);
            }
            if (ss.Length > 4)
            {
                mTarget2 = ss[4];
            }
            DisplayMap.mLastFindMap = mMap1;
            DisplayMap.mLastFindMapX = x;
            DisplayMap.mLastFindMapY = y;
            DisplayMap.mLastFindTargetName = mTarget2;
            DisplayMap.mWalk = 1;
        }
    }


    /// <summary>
    /// Rebuilds an NPC's name label unless names are hidden; the ghost is read by its string id
    /// under the lock.
    /// </summary>
    void processNPCNameChange(object param)
    {
        uint srcId = Convert.ToUInt32(param);
        if (DisplayMap.mLayerMid == null || Global.mInterClient.mMap == null)
        {
            return;
        }
        lock (Global.mInterClient.mMap.mGhosts)
        {
            DisplayPixesObject dpo = DisplayMap.mLayerMid.find_object(srcId);
            InterGhost ig = Global.mInterClient.mMap.mGhosts[srcId.ToString()];
            if (dpo != null && ig != null )
            {
                if (!DisplayMap.mShowPlayerName)
                {
                    return;
                }
                DisplayMap.SetGhostName(ig, (DisplayObjectPlayer)dpo);
            }
        }

    }
    /// <summary>
    /// 处理坐骑状态
    /// </summary>
    /// <param name="param"></param>
    void processOperatorMount(object param)
    {
        Dictionary<string, int> t = (Dictionary<string, int>)param;
        if (t == null)
        {
            return;
        }
        DisplayPixesObject dpo = DisplayMap.mLayerMid.find_object((uint)t["id"]);
        if (dpo == null)
        {
            return;
        }
        dpo.mSetectMount = t["flags"] == 0 ? true : false;
    }
    /// <summary>
    /// Starts a new cross-map path from the table's map, x, y, target and walk entries: movement
    /// stops, the attack target and target search are cleared, the values are saved in DisplayMap,
    /// and CrossAutoFindRoad runs with monster search as the follow-up state.
    /// </summary>
    void processFindRoadGoto(object param)
    {
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
        }
        DisplayMap.mTarget.AttackTarget = null;
        DisplayMap.mStartFindTarget = false;
        Dictionary<object, object> findRoad = (Dictionary<object, object>)param;
        DisplayMap.mLastFindMap = (string)findRoad["map"];
        DisplayMap.mLastFindMapX = (int)findRoad["x"];
        DisplayMap.mLastFindMapY = (int)findRoad["y"];
        DisplayMap.mLastFindTargetName = (string)findRoad["target"];
        DisplayMap.mWalk = (int)findRoad["walk"];
        DisplayMap.CrossAutoFindRoad(DisplayMap.mLastFindMap,
                                                                DisplayMap.mLastFindMapX,
                                                                DisplayMap.mLastFindMapY,
                                                                DisplayMap.mLastFindTargetName,
                                                                DisplayMap.mWalk,
                                                                DisplayMap.mFlyToFight,
                                                                false, AutoFightState.FIND_MONSTER);
    }
    #endregion

    #region 其他
    /// <summary>
    /// 当在移动中完成Npc对话需要手动清空Npc缓存值，否则会发送重复寻路消息！
    /// </summary>
    public void NpcTalkOver()
    {
        if (!TalkToNpc)
        {
            return;
        }
        LastFindNpcName = string.Empty;
        LastFindNpcID = 0;
        mTalkNpc = null;
        TalkToNpc = false;
    }
    #endregion

}
