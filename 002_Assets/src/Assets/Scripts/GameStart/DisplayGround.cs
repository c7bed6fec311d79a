/*
 * Drives the client's game map. It receives map data, streams background tiles around the player,
 * places the mini-map image, moves the main and little-map cameras, updates and renders scene
 * objects, and picks attack targets. Map data arrives through the listener added in Awake.
 * processVDMOK stores the sizes and starts the getMap coroutine, which sets map-specific UI,
 * queues tiles through the Loader and schedules CloseLoading. FixedUpdate runs each physics step,
 * updating objects at a throttled rate and clamping the camera to the map bounds.
 * ChangeRangeTarget and FindTarget share the range, attack-mode and boss checks and write their
 * pick to DisplayMap.mTarget.AttackTarget, while CleanMap stops the coroutine and destroys loaded
 * tiles.
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalvaNo;
using LitJson;

/// <summary>
/// Its own transform is moved as the main camera position by FixedUpdate and getMap; most map state
/// it reads lives in static DisplayMap and Global members.
/// </summary>
public class DisplayGround : MonoBehaviour
{
 	public GameObject mLoadText;
    /// <summary>
    /// Static feature-level table shared by every instance, written only through SetFunctionLevel
    /// with feature names as keys.
    /// </summary>
    public static Dictionary<string, int> FunctionLevel = new Dictionary<string, int>();
    /// <summary>
    /// False until the first full CloseLoading; while false, getMap delays CloseLoading by
    /// LoginLoadingTime.
    /// </summary>
    public bool isingame = false;

    MmsMap mmsMap;
    public MmsMap mMap;
    /// <summary>
    /// 0 after CleanMap, 1 once map data has arrived and getMap has started, 2 after CloseLoading
    /// finishes.
    /// </summary>
    public int initflag = 0;

    /// <summary>
    /// Map size in logic cells, copied from the map data in TheInit and mirrored to DisplayMap.
    /// </summary>
    public int mLogicWidth;
    public int mLogicHeight;
    /// <summary>
    /// Map size in pixels, cells times cell size; 100 by 80 cells gives 4800 by 2560. Used to clamp
    /// the camera and to size the tile grid.
    /// </summary>
    public int mMapRealWidth = 0;
    public int mMapRealHeight = 0;
    /// <summary>
    /// Pixel size reported by the map data itself; sizes the mini-map quad and clamps the first
    /// camera placement in getMap.
    /// </summary>
    int minMapWidth = 0;
    int minMapHeight = 0;
    /// <summary>
    /// Pixel size of one logic cell. Half a cell on x and three quarters of a cell on y (24 pixels
    /// each) offset an object's position to the point that the camera and range checks use.
    /// </summary>
    public const int mCellWidth = 48;
    public const int mCellHeight = 32;
    public const int mMapWidth = 480;
    public const int mMapHeight = 320;
    /// <summary>
    /// Per-tile load state indexed [column, row]: 0 means not yet requested, 1 means a request was
    /// queued. Null before getMap builds it and after CleanMap or DestroyTheEnd.
    /// </summary>
    int[,] mBkMapList;
    /// <summary>
    /// Objects already picked by ChangeRangeTarget in the current cycle, keyed by mParam, so each
    /// call can step to one not yet chosen.
    /// </summary>
    Dictionary<uint, DisplayObjectPlayer> mRangeMapPlayerList = new Dictionary<uint, DisplayObjectPlayer>();
    /// <summary>
    /// Up to two object types that ChangeRangeTarget accepts; -1 fills an unused slot.
    /// </summary>
    int[] mRangeType = { -1, -1 };

    const int mMapOverCount = 2;
    const int mMapRealeseCount = 4;

    public LeftTopController _LeftTopController;

    public Transform mMapItem;
    public Transform mmsMapItem;
    public DisplayObjectConn mMapconn;
    public LoginController _LoginController;
    /// <summary>
    /// While true, FixedUpdate leaves the camera where it is; this class never changes it.
    /// </summary>
    public bool mMapLodingEnterMap = false;
    public LittleMapCamera littleMapCamera;
    public int mLoadbarPer = 0;
    /// <summary>
    /// Independent clock that FixedUpdate compares with Unity's realtimeSinceStartup.
    /// </summary>
    private TimeInterval mTimeInterval;

    //载入地图需要的时间
    public const float LoginLoadingTime = 2.0f;
    public const float SelectedEffectTime = 0.2f;

    /// <summary>
    /// Milliseconds measured by mTimeInterval since the current comparison window began.
    /// </summary>
    int realtime = 0;
    /// <summary>
    /// Count of consecutive windows in which the two clocks disagreed; a second one sends the
    /// player back to login.
    /// </summary>
    int waigua = 0;

    /// <summary>
    /// Seconds from realtimeSinceStartup since the window began; multiplied by 1000 before
    /// comparing with realtime.
    /// </summary>
    float gametime = 0;
    float gamestarttime = 0;
    float cameraSize;

    /// <summary>
    /// Static so the static isInMap can read them; they hold the camera centre and half screen size
    /// in map pixels from the latest FixedUpdate or getMap.
    /// </summary>
    private static int camX = 0;
    private static int camY = 0;
    private static int camYForLittleMap = 0;

    private static int screenHalfW = 0;
    private static int screenHalfH = 0;
    private static int screenHalfHForLittleMap = 0;

    /// <summary>
    /// Tile edge length in pixels; replaced by data.mMapMax in TheInit.
    /// </summary>
    int mapMax = 512;

    /// <summary>
    /// CheckImpl matches these entries with string Contains against the current map ID, so any ID
    /// with an entry as a substring counts.
    /// </summary>
    string[] mapNeedLeaveButton = { "vip", "hghy", "fb", "lwc", "yzbl", "smzs" ,"bzys"};//判断地图是否要显示离开额外的副本的按钮
    string[] mapNeedNavigate = { "fmfx", "tiankong", "cmsd", "emjt", "chmz", "tshc" };//判断地图是否需要显示导航按钮
    string[] mapNeedAutoFight = { "fmfx", "tiankong", "cmsd", "emjt", "chmz", "hywm", "ymwz", "jssd", "hasd", "xzw", "hldx", "mount" };//判断地图是否需要显示自动战斗的按钮
    string[] mapNeedChangeColor = { "mzrqfb", "yzbl" };//判断地图是否需要变色
    /// <summary>
    /// Tint passed to MmsMap.SetTexture for maps matched by mapNeedChangeColor, for both the tiles
    /// and the mini-map image.
    /// </summary>
    Color mapNightColor = new Color(0.35f, 0.64f, 0.81f, 1f);
    string[] mapNeedSWLCButton = { "tdfb" };//判断是否显示神武龙宫的按钮
    string[] mapNeedHideMars = { "schg", "lwc", "yzbl" };//判断是否隐藏小地图的标志

    /// <summary>
    /// When true, the next FixedUpdate restarts both clocks and begins a new comparison window.
    /// </summary>
    bool checkflag = true;
    /// <summary>
    /// Each call selects a different attackable object of the given type within range of the main
    /// character, so repeated calls step through nearby targets. Example with monsters A, B and C
    /// in range and an empty history: the first call picks the nearest, say A, and stores it. The
    /// next ignores A and takes the nearer of B and C. Once all three are picked, no new candidate
    /// is left, so the history is reduced to the last candidate scanned and the cycle restarts.
    /// </summary>
    public void ChangeRangeTarget(int type)
    {
        // A new type resets the accepted types and forgets earlier picks; type 502 also accepts
        // 504 in the second slot.
        if (!mRangeType.Contains(type))
        {
            mRangeType[0] = type;
            if (type == 502)
                mRangeType[1] = 504;
            else
                mRangeType[1] = -1;
            
            mRangeMapPlayerList.Clear();
        }

        // The type and history changes above still apply when there is no layer or main character.
        if (DisplayMap.mLayerMid == null || DisplayMap.mTarget == null)
            return;

        List<DisplayPixesObject> inList = DisplayMap.mLayerMid.mObjs;
        List<DisplayObjectPlayer> mRangeList = new List<DisplayObjectPlayer>();
        // Copy of the history keys. Every candidate still in range is zeroed here, so any key left
        // non-zero belongs to an object that no longer qualifies.
        uint[] oldKeys = mRangeMapPlayerList.Keys.ToArray();
        DisplayObjectPlayer tempDop = null;
        DisplayObjectPlayer zunpingDop = null;
		// The scene character count is reset here and not recounted until FixedUpdate counts
		// again.
		DisplayMap.mSceneCharactersNum = 0;
        // Scans from the end of the list, so tempDop ends as the qualifying candidate with the
        // lowest index.
        for (int i = inList.Count - 1; i >= 0; i--)
        {
            // Objects flagged mIsMainSlave or mIsMars are never offered.
            if (mRangeType.Contains(inList[i].mObjectType)&&(!inList[i].mIsMainSlave)&&(!inList[i].mIsMars))
            {
                DisplayObjectPlayer lastDop = (DisplayObjectPlayer)inList[i];

                if (!CheckAttackModle(lastDop)) continue;
                // Range is 10 cells each way from the main character, under 480 pixels on x and
                // 320 on y, measured from the offset point.
                if (CheckPlayerMap(10, 10, lastDop.mPixelPositionX + mCellWidth / 2, lastDop.mPixelPositionY - mCellHeight / 2 - mCellHeight / 4))
                {
                    if (lastDop.mState != 7) //死人不锁定  
                    {
                        bool zunping = false;
                        // Only type 502 objects are looked up in the ghost table. Same-team ones
                        // are skipped, and mClientDoAction 1 marks one as the preferred pick.
                        if (lastDop.mObjectType == 502 && Global.mInterClient != null && Global.mInterClient.mMap != null && Global.mInterClient.mMap.mGhosts.ContainsKey(lastDop.mParam.ToString()))
                        {
                            InterMsg.InterGhost iGhost = Global.mInterClient.mMap.mGhosts[lastDop.mParam.ToString()];
                            if (IsSameTeam(lastDop))
                                continue;
                            if (iGhost.mClientDoAction == 1)
                                zunping = true;
                        }
                        if (zunping == true)
                        {
                            zunpingDop = lastDop;
                        }
                        // Candidates picked earlier in this cycle stay in history but are not
                        // offered again; only unseen ones go into mRangeList.
                        int oldIndex = Array.IndexOf(oldKeys, lastDop.mParam);
                        if (oldIndex != -1)
                            oldKeys[oldIndex] = 0;
                        else
                            mRangeList.Add(lastDop);
                        tempDop = lastDop;

                    }
                    
                }

            }
        }
        // Drops history entries for objects that left range or stopped qualifying, so they can be
        // picked again later.
        for (int i = 0; i < oldKeys.Length; i++)
        {
            if(oldKeys[i] != 0)
                mRangeMapPlayerList.Remove(oldKeys[i]);
        }

        Vector2 dis1 = Vector2.zero,dis2 = Vector2.zero;
        Vector2 center = new Vector2(DisplayMap.mTarget.mPixelPositionX, DisplayMap.mTarget.mPixelPositionY);

        // Priority for a new pick: first the first new candidate with mClientDoAction 1. Next
        // comes any marked candidate, which also clears the history so it is the only entry.
        // Otherwise the new candidate nearest the main character wins.
        if (mRangeList.Count > 0)
        {
            DisplayObjectPlayer boss = TryGetBoss(mRangeList);
            if (boss != null)
            {
                tempDop = boss;
            }
            else if (zunpingDop != null)
            {
                tempDop = zunpingDop;
                mRangeMapPlayerList.Clear();
                if (!mRangeMapPlayerList.ContainsKey(tempDop.mParam))
                    mRangeMapPlayerList.Add((uint)tempDop.mParam, tempDop);
            }
            else
            {
                tempDop = mRangeList[0];
                dis1.x = mRangeList[0].mPixelPositionX;
                dis1.y = mRangeList[0].mPixelPositionY;
                // Starts from index 0 and walks the rest backwards; only a strictly shorter
                // distance replaces the current pick, so ties keep the earlier one.
                for (int i = mRangeList.Count - 1; i > 0; i--)
                {
                    dis2.x = mRangeList[i].mPixelPositionX;
                    dis2.y = mRangeList[i].mPixelPositionY;
                    if (Vector2.Distance(center, dis2) < Vector2.Distance(center, dis1))
                    {
                        dis1 = dis2;
                        tempDop = mRangeList[i];
                    }
                }
            }
            if (mRangeType.Contains(501)) //如果选择的是人物，则让目标亮起来
                ZalvaNo.MsgDispatch.SendMsg(Notifi.UpdatePlayerOfGroup, tempDop.mParam, false); //在选择目标的时候发个消息让攻防铺队伍的显示亮出来

            // The pick is added to history after it becomes the target, so the next call skips it.
            SetAttackTarget(tempDop);
            if (!mRangeMapPlayerList.ContainsKey(tempDop.mParam))
                mRangeMapPlayerList.Add((uint)tempDop.mParam, tempDop);
        }
        else if (tempDop != null)
        {
            // Every candidate in range was already picked this cycle. The last scanned one, or a
            // marked one if found, becomes the target, and the history restarts with just that
            // object.
            if (mRangeType.Contains(501)) //如果选择的是人物，则让目标亮起来
                ZalvaNo.MsgDispatch.SendMsg(Notifi.UpdatePlayerOfGroup, tempDop.mParam, false); //在选择目标的时候发个消息让攻防铺队伍的显示亮出来
            if (zunpingDop != null)
            {
                tempDop = zunpingDop;
            }
            SetAttackTarget(tempDop);
            mRangeMapPlayerList.Clear();
            if (!mRangeMapPlayerList.ContainsKey(tempDop.mParam))
                mRangeMapPlayerList.Add((uint)tempDop.mParam, tempDop);
        }
        // Also alerts when the current attack target has a type this selection does not accept,
        // such as one left from an earlier selection of another type.
        if (DisplayMap.mTarget.AttackTarget == null || (!mRangeType.Contains(DisplayMap.mTarget.AttackTarget.mObjectType)))
        {
            if (mRangeType.Contains(501))
                Global.Alert("当前没有可选人物");
            else
                Global.Alert("当前没有可选目标");
            DisplayMap.mTarget.mTabEffect.PlayEffect();
        }
        mRangeList.Clear();
        mRangeList = null;
    }

    /// <summary>
    /// Returns the first object in list order that has type 502, is in the ghost table and has
    /// mClientDoAction 1; null when none matches or the client map is missing.
    /// </summary>
    DisplayObjectPlayer TryGetBoss(List<DisplayObjectPlayer> mRangeList)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
            return null;
        foreach (DisplayObjectPlayer dop in mRangeList)
        {
            if (dop.mObjectType != 502)
                continue;
            if (!Global.mInterClient.mMap.mGhosts.ContainsKey(dop.mParam.ToString()))
                continue;

            InterMsg.InterGhost iGhost = Global.mInterClient.mMap.mGhosts[dop.mParam.ToString()];
            if (iGhost.mClientDoAction == 1)
            {
                return dop;
            }
        }

        return null;
    }

    /// <summary>
    /// Returns the first type 502 object in the list, or null when the client is missing or there
    /// is none.
    /// </summary>
    DisplayObjectPlayer TryGetMonster(List<DisplayObjectPlayer> mRangeList)
    {
        if (Global.mInterClient == null)
            return null;
        foreach (DisplayObjectPlayer dop in mRangeList)
        {
            if (dop.mObjectType == 502)
                return dop;
        }

        return null;
    }

    /// <summary>
    /// Besides setting the attack target, records its name and ID in DisplayMap.
    /// </summary>
    void SetAttackTarget(DisplayObjectPlayer lastDop)
    {
        DisplayMap.mTarget.AttackTarget = lastDop;
		DisplayMap.mLastFindTargetName = lastDop.mName;
		DisplayMap.mLastFindTargetID = lastDop.mParam;
    }
    /// <summary>
    /// Decides whether the main character's attack mode permits targeting this object, and objects
    /// missing from the ghost table are rejected. Mode all, and any mode not listed, allows
    /// everything, while maxmin rejects Player objects. Group and BattleHelper reject objects
    /// sharing a positive group ID or team ID. Guild rejects the same non-empty guild name when
    /// both guild titles exceed 101, and good rejects players whose PK value is under 200.
    /// </summary>
    bool CheckAttackModle(DisplayObjectPlayer target)
    {
        InterMsg.InterGhost iGhost = null;
        // The ghost table is read under a lock on itself, so code that locks the same dictionary
        // cannot change it during the lookup.
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (Global.mInterClient.mMap.mGhosts.ContainsKey(target.mParam.ToString()))
                iGhost = Global.mInterClient.mMap.mGhosts[target.mParam.ToString()];
        }
        if (iGhost == null) return false;

        switch (Global.mInterClient.mMainCharacter.mAttackMode)
        {
            case (int)InterSource.AttackModeType.all:
                break;
            case (int)InterSource.AttackModeType.maxmin:
                if (target.mObjectType == (int)InterSource.ObjectType.Player)
                {
                    return false;
                }
                return true;
            case (int)InterSource.AttackModeType.group:
                if (Global.mInterClient.mMainCharacter.mGroupID > 0 &&
                    iGhost.mGroupID == Global.mInterClient.mMainCharacter.mGroupID)
                {
                    return false;
                }
                break;
            case (int)InterSource.AttackModeType.guild:
                if (iGhost.mGuildName.Length > 0 && iGhost.mGuildTitle > 101 &&
                    Global.mInterClient.mMainCharacter.mGuildTitle > 101 &&
                    Global.mInterClient.mMainCharacter.mGuildName.Length > 0 &&
                    Global.mInterClient.mMainCharacter.mGuildName == iGhost.mGuildName)
                {
                    return false;
                }
                break;
            case (int)InterSource.AttackModeType.good:
                if (target != null && target.mObjectType == (int)InterSource.ObjectType.Player && iGhost.mPKValue < 200)
                {
                    return false;
                }
                break;
            case (int)InterSource.AttackModeType.BattleHelper:
                if (Global.mInterClient.mMainCharacter.mTeamID > 0 &&
                    iGhost.mTeamID == Global.mInterClient.mMainCharacter.mTeamID)
                {
                    return false;
                }
                break;
        }

        return true;
    }
    /// <summary>
    /// True only when the object is in the ghost table, the main character has a positive team ID,
    /// and both team IDs match.
    /// </summary>
    public static bool IsSameTeam(DisplayObjectPlayer target)
    {
        InterMsg.InterGhost iGhost = null;
        lock(Global.mInterClient.mMap.mGhosts)
        {
            if (Global.mInterClient.mMap.mGhosts.ContainsKey(target.mParam.ToString()))
                iGhost = Global.mInterClient.mMap.mGhosts[target.mParam.ToString()];
        }
        if (iGhost == null) return false;

        if (Global.mInterClient.mMainCharacter.mTeamID <= 0)
        {
            return false;
        }

        if (iGhost.mTeamID != Global.mInterClient.mMainCharacter.mTeamID)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断是否在屏幕内
    /// </summary>

    public static bool isInMap(int x, int y)
    {
        // Uses the camera state from the last update, and both checks are strict. With camX 1000
        // and screenHalfW 480, x from 521 to 1479 counts as on screen.
        if (Math.Abs(x - camX) < screenHalfW && Math.Abs(y - camY) < screenHalfH)
        {
            return true;
        }
        return false;
    }
    int lastFlashTime = 0;
    float waiguaTime = 0;
    /// <summary>
    /// Runs per physics step: a clock comparison, a once-per-second ping, throttled object updates
    /// and rendering, then camera placement.
    /// </summary>
    void FixedUpdate()
    {
        if (DisplayMap.mLayerMid == null || DisplayMap.mTarget == null)
            return;
        // Starts a new window; both clocks are reset together so their readings can be compared
        // later.
        if (checkflag)
        {
            gamestarttime = Time.realtimeSinceStartup;
            mTimeInterval.StartTime();
            gametime = 0;
            realtime = 0;
            checkflag = false;
        }
        else
        {
            gametime = Time.realtimeSinceStartup - gamestarttime;
            realtime = mTimeInterval.GetTime();
        }
        // Accumulates physics time; once it passes one second a ping goes to the server and the
        // counter restarts.
        waiguaTime += Time.fixedDeltaTime;
        if (waiguaTime > 1f)
        {
            Global.mInterClient.Ping();
            waiguaTime = 0;
        }
        // After 10000 ms on mTimeInterval the two clocks are compared, and a gap over 2000 ms
        // counts once. A second consecutive gap sends BackToLogin and turns off auto-login, while
        // a window that agrees resets the count. Either way a new window starts on the next step.
        if(realtime >= 10000)
        {
            if(System.Math.Abs(realtime - gametime*1000) > 2000f)
            {
                waigua++;
                if(waigua > 1)
                {
                    MsgDispatch.SendMsg(Notifi.BackToLogin, false);
                    DisplayMap.mIsAutoLogin = false;
                    waigua = 0;
                }
            }
            else
            {
                waigua = 0;
            }
            checkflag = true;
        }
        DisplayObjectPlayer tempDop = null;
        // Object updates run at most once per mNewUpdateGap milliseconds of game time. Steps in
        // between return here and skip the camera update as well.
        int sysTime = (int)(Time.time * 1000);
        if (sysTime - lastFlashTime < DisplayMap.mTarget.mNewUpdateGap)
            return;

        lastFlashTime = sysTime;
        List<DisplayPixesObject> inList = DisplayMap.mLayerMid.mObjs;
        // Recounted below as the number of on-screen Player objects whose ObjUpdate returned true.
        DisplayMap.mSceneCharactersNum = 0;
        for (int i = inList.Count - 1; i >= 0; i--)
        {
            int type = inList[i].mObjectType;
            if (type == (int)InterSource.ObjectType.Player)
            {
                tempDop = (DisplayObjectPlayer)inList[i];
                // An object renders only when ObjUpdate returns true and isInMap places it within
                // the screen bounds.
                if (tempDop.ObjUpdate(sysTime))
                {
                    if (isInMap(tempDop.mPixelPositionX, tempDop.mPixelPositionY))
                    {
                        DisplayMap.mSceneCharactersNum++;
                        tempDop.render();
                    }
                }
            }
            else if (type == 502)
            {
                tempDop = (DisplayObjectPlayer)inList[i];
                if (tempDop.ObjUpdate(sysTime))
                {
                    if (isInMap(tempDop.mPixelPositionX, tempDop.mPixelPositionY))
                        tempDop.render();
                }
            }
            else if (type == 509) //坐骑
            {
                tempDop = (DisplayObjectPlayer)inList[i];
                if (tempDop.ObjUpdate(sysTime))
                {
                    if (isInMap(tempDop.mPixelPositionX, tempDop.mPixelPositionY))
                        tempDop.render();
                }
            }
            else if (type == 503) //元素
            {
            }
            else
            {
                // Types other than Player, 502, 509 and 503 are cast and updated the same way; 503
                // objects get no update or render here.
                tempDop = (DisplayObjectPlayer)inList[i];
                if (tempDop.ObjUpdate(sysTime))
                {
                    if (isInMap(tempDop.mPixelPositionX, tempDop.mPixelPositionY))
                        tempDop.render();
                }
            }
        }

        if (!mMapLodingEnterMap)
        {
          
            // The camera aims at the main character shifted half a cell right and three quarters
            // of a cell up, the same point the range checks use.
            camX = DisplayMap.mTarget.mPixelPositionX + mCellWidth / 2;
            camY = DisplayMap.mTarget.mPixelPositionY - mCellHeight / 2 - mCellHeight / 4;

            camYForLittleMap = camY;
            cameraSize = Camera.main.orthographicSize;
            // Half screen extents in map pixels scale with the orthographic size; the little-map
            // camera uses its own half height.
            screenHalfW = (int)(DisplayMap.mWidth * cameraSize);
            screenHalfH = (int)(DisplayMap.mHeight * cameraSize);
            screenHalfHForLittleMap = (int)(DisplayMap.mHeightForLittleMap * cameraSize);


            // Keeps the view inside the map edges. With screenHalfW 400 and map width 4800, camX
            // 200 becomes 400 and 4600 becomes 4400; a map narrower than 800 pixels is centred
            // instead.
            if (camX < screenHalfW)
                camX = screenHalfW;
            if (camY < screenHalfH)
                camY = screenHalfH;
            if(camYForLittleMap < screenHalfHForLittleMap)
            {
                camYForLittleMap = screenHalfHForLittleMap;
            }

            if (mMapRealWidth < screenHalfW * 2)
                camX = mMapRealWidth / 2;
            else if (camX > mMapRealWidth - screenHalfW)
                camX = mMapRealWidth - screenHalfW;

            if (mMapRealHeight < screenHalfH * 2)
                camY = mMapRealHeight / 2;
            else if (mMapRealHeight - screenHalfH < camY)
                camY = mMapRealHeight - screenHalfH;

            // Same clamping for the little-map camera's vertical position against its own half
            // height.
            if (mMapRealHeight < screenHalfHForLittleMap * 2)
                camYForLittleMap = mMapRealHeight / 2;
            else if (mMapRealHeight - screenHalfHForLittleMap < camY)
                camYForLittleMap = mMapRealHeight - screenHalfHForLittleMap;
            
            // y is negated because map pixel y grows downward while Unity's y grows upward.
            transform.localPosition = new Vector3(camX, -camY, transform.localPosition.z);

            // When the half height exceeds 322, the little-map y is decreased by half of
            // screenHalfH while the camera is past the map's vertical middle, and increased by
            // screenHalfH otherwise.
            if (screenHalfH > 322)
            {
                if (camY > mMapRealHeight / 2)
                {
                    camYForLittleMap -= screenHalfH/2;
                }
                else
                {
                    camYForLittleMap += screenHalfH;
                }
            }

            if (DisplayMap.mTarget != null && littleMapCamera != null)
            {
                littleMapCamera.transform.localPosition = new Vector3(camX, -camYForLittleMap, littleMapCamera.transform.localPosition.z);
            }
        }
    }
    /// <summary>
    /// 判断player是否在玩家附近范围内
    /// </summary>
	public static bool CheckPlayerMap(int Range_x, int Range_y, int Player_x, int Player_y)
	{
		// Range is in cells: true when the point is less than Range_x cells (48 pixels each) away
		// horizontally and Range_y cells (32 pixels each) away vertically; 10 and 10 give 480 by
		// 320 pixels.
		int Main_x = DisplayMap.mTarget.mPixelPositionX;
		int Main_y = DisplayMap.mTarget.mPixelPositionY;

		if (Math.Abs(Player_x - Main_x) < Range_x * mCellWidth && Math.Abs(Player_y - Main_y) < Range_y * mCellHeight)
			return true;

		return false;
	}


    /// <summary>
    /// Stops coroutines, clears the map name and drops the tile grid. Unlike CleanMap it neither
    /// destroys loaded tiles nor clears loader queues.
    /// </summary>
    public void DestroyTheEnd()
    {
        StopAllCoroutines();
        DisplayMap.mMapName = string.Empty;
        mLoadText = null;
        mBkMapList = null;
    }

    void Awake()
    {
        // The texture folder follows the format GUIInfo reports, with rgb16/ kept when no case
        // matches; the folder is appended to LOAD_AF_PATH below.
        string formatMode = "rgb16/";
        GUIInfo.Support formatMode_Enum = GUIInfo.Support.RGB16;
        GUIInfo gui_Format = new GUIInfo();
        formatMode_Enum = gui_Format.getSupportType();
        switch (formatMode_Enum)
        {
            case GUIInfo.Support.RGB16:
                formatMode = "rgb16/";
                break;
            case GUIInfo.Support.ATC:
                formatMode = "atc/";
                break;
            case GUIInfo.Support.ETC2:
                formatMode = "etc2/";
                break;
            case GUIInfo.Support.PVRTC:
                formatMode = "pvrtc/";
                break;
            case GUIInfo.Support.DXT:
                formatMode = "dxt/";
                break;
            case GUIInfo.Support.ASTC:
                formatMode = "astc/";
                break;
        }
        Global.AFDebug(formatMode);
        Debug.Log("资源格式: " + formatMode);
        // Paths are copied into config, Global and StaticData here so later loads share the same
        // roots.
        config.APP_Path = Application.persistentDataPath;
        config.ASSERT_PATH = Application.streamingAssetsPath + "/android/";
        config.ICON_PATH = Application.streamingAssetsPath;
        config.DATA_PATH = Application.streamingAssetsPath + "/";
        Global.APP_Path = config.APP_Path;
        Global.AF_PATH = config.AF_PATH;
        Global.ASSERT_PATH = config.ASSERT_PATH;
        Global.INTER_ASSET_PATH = config.INTER_ASSET_PATH;

        ZalvaNo.InterSource.StaticData.ASSET_PATH = Global.ASSERT_PATH;
        ZalvaNo.InterSource.StaticData.LOAD_AF_PATH = config.AF_PATH;
        ZalvaNo.InterSource.StaticData.LOAD_AF_PATH += formatMode;
        ZalvaNo.InterSource.StaticData.SavePath = Global.APP_Path;
        Global.TextureFormatMode = config.TextureFormatMode;
        Global.serverkey = config.serverkey;
        Global.platAsset = config.PlatAsset;

        // The independent clock starts here, and the listener is registered so processVDMOK runs
        // when map data arrives.
        Application.targetFrameRate = 60;
        mTimeInterval = new TimeInterval();
        mTimeInterval.StartTime();
        ZalvaNo.MsgDispatch.AddListener(ZalvaNo.Notifi.Map_RequestMapData_OK, processVDMOK);
    }

    // Use this for initialization
    void Start()
    {
    }

    /// <summary>
    /// Returns the parsed monster positions for the map, or null if the map is not in the table.
    /// </summary>
    public List<Vector2> GetMapMonsterList(string mapName)
    {
        List<Vector2> posList = null;
        mapFindMonsterDic.TryGetValue(mapName, out posList);
        return posList;
    }
    /// <summary>
    /// DisplayMap and this object are initialised before getMap starts, because getMap reads the
    /// sizes and map name they store. The coroutine keeps running until CleanMap or DestroyTheEnd
    /// stops all coroutines.
    /// </summary>
    void processVDMOK(object param)
    {
        DisplayMap.TheInit((ZalvaNo.InterSource.DisplayMapData)param);
        TheInit((ZalvaNo.InterSource.DisplayMapData)param);

        StartCoroutine("getMap");

        initflag = 1;
    }
    /// <summary>
    /// Besides the sizes, mapMax from the data sets the tile edge that getMap and setMapItem use.
    /// </summary>
    void TheInit(ZalvaNo.InterSource.DisplayMapData data)
    {
        DisplayMap.mLogicWidth = this.mLogicWidth = data.mLogicWidth;
        DisplayMap.mLogicHeight = this.mLogicHeight = data.mLogicHeight;

        minMapWidth = data.mRealWidth;
        minMapHeight = data.mRealHeight;

        mapMax = data.mMapMax;

        mMapRealWidth = mLogicWidth * mCellWidth;
        mMapRealHeight = mLogicHeight * mCellHeight;
    }

    /// <summary>
    /// The connection is parented under mMapItem, so CleanMap destroys it along with the tiles.
    /// </summary>
    public void CreateMapConn(string desname, int x, int y)
    {
        DisplayObjectConn conn = GameObject.Instantiate(mMapconn) as DisplayObjectConn; ;
        conn.transform.parent = mMapItem;
        
        conn.SetMapConnData(desname, x, y);
    }
    /// <summary>
    /// Call before loading another map. It resets initflag, stops getMap, clears pending loads and
    /// destroys every child of mMapItem, gathering them into a list before destroying them.
    /// </summary>
    public void CleanMap()
    {
        initflag = 0;
        StopAllCoroutines();
        clearLoad();
        DisplayMap.mMapName = string.Empty;
        List<GameObject> maps = new List<GameObject>();
        foreach (Transform t in mMapItem.transform)
        {
            maps.Add(t.gameObject);
        }
        for (int i = 0; i < maps.Count; i++)
        {
            Destroy(maps[i]);
            maps[i] = null;
        }
        maps.Clear();
        maps = null;
        mBkMapList = null;
    }

    /// <summary>
    /// Loads the mini-map image named after the current map under mm/; SetmmMap ignores a null
    /// texture.
    /// </summary>
    public void setMinMap()
    {

        Texture prefab = Global.TextAssetToTexture("mm/" + DisplayMap.mMapName);

        SetmmMap(prefab);
    }
    /// <summary>
    /// Loader callback form: null bytes are ignored, and otherwise they are decoded to a texture
    /// for SetmmMap.
    /// </summary>
    void LoadmmDown(object retValue, object param)
    {
        byte[] bs = (byte[])retValue;
        if (bs != null)
        {
            Texture2D pre = Global.byte2texture(bs);
            SetmmMap(pre);
        }
    }
    /// <summary>
    /// The mini-map object is created once and reused for later maps. Its quad is scaled to the map
    /// data's pixel size and centred at half that size, at z 100.
    /// </summary>
    void SetmmMap(object prefab)
    {
        if (prefab != null)
        {
            if (mmsMap == null)
            {
                mmsMap = GameObject.Instantiate(mMap) as MmsMap; ;
                mmsMap.transform.parent = mmsMapItem;
            }

            Texture tex = prefab as Texture;

            Vector3 pos = new Vector3(minMapWidth / 2, -minMapHeight / 2, 100);
            Vector3 scale = new Vector3(minMapWidth, minMapHeight, 1);
            if (CheckImpl(mapNeedChangeColor))
            {
                mmsMap.SetTexture(tex, mapNightColor);
            }
            else
            {
                mmsMap.SetTexture(tex, Color.white);
            }
            mmsMap.transform.localPosition = pos;
            mmsMap.transform.localScale = scale;
            mmsMap.gameObject.layer = LayerMask.NameToLayer("ScaleMap");
        }
    }

    /// <summary>
    /// Passed as the load parameter so setMapItem knows the tile's column, row and which map
    /// requested it.
    /// </summary>
    struct MapItemInfo
    {
        public int i;
        public int j;
        public string mapName;
    }


    //小地图的位置，等比例缩放
    //得到该未知的底值，然后乘以百分比就是该点的位置
    public void setMapItem(object retVal, object param)
    {
        // Tile load callback. A result for a map other than the current one is dropped, so late
        // tiles from a previous map are not shown. Tile (i, j) is centred at i*mapMax + width/2
        // and -(j*mapMax + height/2); with mapMax 512, a 512-pixel tile at i 1 gets x 768.
        MapItemInfo info = (MapItemInfo)param;

        if (retVal != null && DisplayMap.mMapName == info.mapName)
        {
            MmsMap curMap = GameObject.Instantiate(mMap) as MmsMap;
            curMap.transform.parent = mMapItem;
            Texture tex = retVal as Texture;
            //让小地图的显示是按照象素来的，添加下面这两句，可以让小地图的图变得模糊
            tex.wrapMode = TextureWrapMode.Clamp;
            tex.filterMode = FilterMode.Bilinear;
            if (CheckImpl(mapNeedChangeColor))
            {
                curMap.SetTexture(tex, mapNightColor);
            }
            else
            {
                curMap.SetTexture(tex, Color.white);
            }
            curMap.transform.localPosition = new Vector3((info.i * mapMax + tex.width / 2), -(info.j * mapMax + tex.height / 2), 0 - 0.1f);
            curMap.transform.localScale = new Vector3(tex.width, tex.height, 1);
        }
    }

    /// <summary>
    /// Clears the listed Loader queues and all managed loads; CleanMap calls this before destroying
    /// tiles.
    /// </summary>
    void clearLoad()
    {
        ZalvaNo.Loader.Instance.ClearQueue(1);  //ths
        ZalvaNo.Loader.Instance.ClearQueue(6);  //af
        ZalvaNo.Loader.Instance.ClearQueue(4);  //af
        ZalvaNo.Loader.Instance.ClearQueue(3);  //image
        ZalvaNo.Loader.Instance.ClearAllManaged();
        Debug.Log("clearLoad");
    }

    /// <summary>
    /// Coroutine started once per map. It sets map-specific UI, places the camera, queues the focus
    /// tile and schedules CloseLoading. It then loops every half second, queuing tiles around the
    /// main character.
    /// </summary>
    IEnumerator getMap()
    {
        FunPreNotice.Refresh();
        if (Global.mInterClient != null && Global.mInterClient.mMap != null)
        {
            UIMsgReceive.instance.littleMap.SetMapName(Global.mInterClient.mMap.mName);
        }
        // Example: a map ID containing tdfb also contains fb, so it matches both lists; the leave
        // button stays hidden and the skill panel is closed.
        if (CheckNeedLeaveButton() && !CheckNeedSWLCFBButton())
        {
            _LeftTopController._UIMsgReceive.littleMap.mLeaveButton.SetActive(true);
        }
        else
        {
            _LeftTopController._UIMsgReceive.littleMap.mLeaveButton.SetActive(false);
        }

        if(CheckNeedSWLCFBButton())
        {
            UIMsgReceive.instance.FBWithCloseOrOpenSkillPanel(false);
        }
        else
        {
            UIMsgReceive.instance.FBWithCloseOrOpenSkillPanel(true);
        }

        if (CheckNeedNavigate())
        {
            HookController.fubenNavigate.NeedNavigate();
        }
        else
        {
            HookController.fubenNavigate.NoNavigate();
        }

        setMinMap();


        // The first camera placement uses the focus point, clamped with the map data's own pixel
        // size.
        camX = DisplayMap.mFocusX;
        camY = DisplayMap.mFocusY;
        cameraSize = Camera.main.orthographicSize;
        screenHalfW = (int)(DisplayMap.mWidth * cameraSize);
        screenHalfH = (int)(DisplayMap.mHeight * cameraSize);

        if (camX < screenHalfW)
            camX = screenHalfW;
        if (camY < screenHalfH)
            camY = screenHalfH;

        if (camX > minMapWidth - screenHalfW)
            camX = minMapWidth - screenHalfW;
        if (camY > minMapHeight - screenHalfH)
            camY = minMapHeight - screenHalfH;

        if ((transform != null))
        {
            transform.localPosition = new Vector3(camX, -camY, transform.localPosition.z);
        }

        // A partial tile adds a column or row only when it is at least 4 pixels. With mapMax 512
        // and width 4800: (4800 + 508) / 512 = 10 columns.
        int maxWidth = (mMapRealWidth + (mapMax - 4)) / mapMax;
        int maxHeight = (mMapRealHeight + (mapMax - 4)) / mapMax;

        // Ring reach in tiles comes from screen size: DisplayMap.mWidth 960 with mapMax 512 gives
        // 960 / 512 + 1 = 2.
        int rx = DisplayMap.mWidth / mapMax + 1;
        int ry = DisplayMap.mHeight / mapMax + 1;
        // A new int array starts with every tile at 0, meaning not yet requested.
        mBkMapList = new int[maxWidth, maxHeight];
        mBkMapList.Initialize();

        int cx = DisplayMap.mFocusX / mapMax;
        int cy = DisplayMap.mFocusY / mapMax;

        AddMapItemLoad(maxWidth, maxHeight, cx, cy);
        float waittime = 0;
        // At login, loading closes after LoginLoadingTime seconds; once isingame is set, later
        // maps schedule it with no delay.
        if(!isingame)
            waittime = LoginLoadingTime;
        Invoke("CloseLoading", waittime);
        while (true)
        {
            yield return new WaitForSeconds(0.5f);

            // Recentres on the main character each pass when there is one, else keeps the last
            // centre.
            if (DisplayMap.mTarget != null)
            {
                cx = DisplayMap.mTarget.mPixelPositionX / mapMax;
                cy = DisplayMap.mTarget.mPixelPositionY / mapMax;
            }

            // Square rings of growing size i around the centre tile are cut to rx columns and ry
            // rows on each side, so nearer tiles are requested first. AddMapItemLoad skips tiles
            // already requested.
            for (int i = 1; i <= Mathf.Max(rx, ry); i++)
            {

                for (int x = cx - i; x <= cx + i; x++)
                {
                    for (int y = cy - i; y <= cy + i; y++)
                    {
                        if (x > cx + rx || x < cx - rx) continue;
                        if (y > cy + ry || y < cy - ry) continue;

                        AddMapItemLoad(maxWidth, maxHeight, x, y);
                    }
                }
            }
        }
    }
    void AddMapItemLoad(int maxWidth, int maxHeight, int i, int j)
    {
        // Tiles outside the grid are ignored. A null grid makes the lookup throw, which is caught
        // and treated as -1, so nothing loads.
        if (i >= 0 && i < maxWidth && j >= 0 && j < maxHeight)
        {
            int ret = -1;
            try
            {
                ret = mBkMapList[i, j];
            }
            catch
            {
                ret = -1;
            }
            if (ret == 0)
            {
                string name;

                bool needSaveLocalFile = false;
                string server = Global.serverRes;
                // The map named xsc loads from the local asset path. Other maps load from the
                // server resource path and ask the loader to save the file locally.
                if (DisplayMap.mMapName == "xsc")
                    name = Global.ASSERT_PATH + "af/map/" + DisplayMap.mMapName + "/" + GetMapXYUrl(i, j);
                else
                {
                    name = server + Global.INTER_ASSET_PATH + "af/map/" + DisplayMap.mMapName + "/" + GetMapXYUrl(i, j);
                    needSaveLocalFile = true;
                }
                
                // Marked before the request so later passes do not queue the same tile again.
                mBkMapList[i, j] = 1;
                MapItemInfo mapItemInfo = new MapItemInfo(); ;
                mapItemInfo.i = i;
                mapItemInfo.j = j;
                mapItemInfo.mapName = DisplayMap.mMapName;
                LoadInfo loadInfo = new LoadInfo(name, WWWEnum.AF, WWW_Priority.MapItem);
                loadInfo.Callback = setMapItem;
                loadInfo.IsSaveFile = needSaveLocalFile;
                loadInfo.NeedDecode = true;
                loadInfo.Param = mapItemInfo;

                //加载地图上纹理 的消息
                Loader.Instance.Load(loadInfo);
                
            }
        }
    }
    /// <summary>
    /// The file name puts the row before the column: map abc with column 2 and row 3 gives
    /// abc_3_2.af.
    /// </summary>
    string GetMapXYUrl(int i,int j)
    {
        return DisplayMap.mMapName + "_" + j + "_" + i + ".af";
    }

    /// <summary>
    /// Finishes a map load. Without a client it returns to login and leaves initflag unchanged. A
    /// map change only clears ChangeMapLoading and sends ChangeMapOKFocus. The first entry closes
    /// login UI, pings, asks about group membership, and either hides the main UI for the
    /// new-player tips or makes it visible.
    /// </summary>
    public void CloseLoading()
    {
        UnityEngine.Debug.Log("CloseLoading GC.Collect");
        Resources.UnloadUnusedAssets();
        System.GC.Collect();
        if (Global.mInterClient == null)
        {
            MsgDispatch.SendMsg(Notifi.BackToLogin, false);
            return;
        }

        if (DisplayMap.ChangeMapLoading)
        {
            DisplayMap.ChangeMapLoading = false;
            MsgDispatch.SendMsg(Notifi.ChangeMapOKFocus);
        }
        else
        {
            if (Global.uiMsgReceive == null)
                Global.uiMsgReceive = GameObject.Find("UI").GetComponent<UIMsgReceive>();
            Global.uiMsgReceive.CloseAllLoginPanel();
            if (UIManager.GetInstance() != null)
                UIManager.GetInstance().Close("loading");

            MsgDispatch.SendMsg(Notifi.Ping, null, true);

            GamePanelController.couldShow = true;
            MsgDispatch.SendMsg(Notifi.GroupIdExist, null); //去服务器请求自己是否有队伍

            if (Global.mInterClient.mMap != null)
            {
                if (DisplayMap.mIsFirstInGame)
                {
                    if (Global.uiMsgReceive.littleMap.gameObject.activeSelf)
                    {
                        Global.uiMsgReceive.littleMap.gameObject.SetActive(false);
                    }
                    if (Global.uiMsgReceive._ChatMessage.gameObject.activeSelf)
                    {
                        Global.uiMsgReceive._ChatMessage.gameObject.SetActive(false);
                    }
                    if (Global.uiMsgReceive._GamePanelController.gameObject.activeSelf)
                    {
                        Global.uiMsgReceive._GamePanelController.gameObject.SetActive(false);
                    }
                    Global.uiMsgReceive.mMainPanel.alpha = 0.001f;
                    UIManager.GetInstance().OpenCommon("newplayertips");
                    DisplayMap.mIsFirstInGame = false;
                }
                else
                {
                    if (!Global.uiMsgReceive.littleMap.gameObject.activeSelf)
                    {
                        Global.uiMsgReceive.littleMap.gameObject.SetActive(true);
                    }
                    if (!Global.uiMsgReceive._ChatMessage.gameObject.activeSelf)
                    {
                        Global.uiMsgReceive._ChatMessage.gameObject.SetActive(true);
                    }
                    if (!Global.uiMsgReceive._GamePanelController.gameObject.activeSelf)
                    {
                        Global.uiMsgReceive._GamePanelController.gameObject.SetActive(true);
                    }
                    Global.uiMsgReceive.mMainPanel.alpha = 1;
                }
            }
            UIMsgReceive.instance.GameStartUIAnim();
            // Set after the first full entry, so later getMap runs close loading with no delay.
            isingame = true;
            MsgDispatch.SendMsg(Notifi.ShowMiddleMessageBox, true);
        }
        initflag = 2;
    }



    /// <summary>
    /// Maps numeric string keys 1 to 17 to feature names, inserting the level or overwriting it;
    /// key 0 and any other key are ignored. Example: key 8 with value 40 stores 40 under 坐骑.
    /// </summary>
    public static void SetFunctionLevel(string key, int value)
    {
        switch (key)
        {
            case ("0"):
                // 不做处理
                break;
            case ("1"):
                if (FunctionLevel.ContainsKey("炼器"))
                {
                    FunctionLevel["炼器"] = value;
                }
                else
                {
                    FunctionLevel.Add("炼器", value);
                }
                break;
            case ("2"):
                if (FunctionLevel.ContainsKey("锻造"))
                {
                    FunctionLevel["锻造"] = value;
                }
                else
                {
                    FunctionLevel.Add("锻造", value);
                }
                break;
            case ("3"):
                if (FunctionLevel.ContainsKey("公会"))
                {
                    FunctionLevel["公会"] = value;
                }
                else
                {
                    FunctionLevel.Add("公会", value);
                }
                break;
            case ("4"):
                if (FunctionLevel.ContainsKey("好友"))
                {
                    FunctionLevel["好友"] = value;
                }
                else
                {
                    FunctionLevel.Add("好友", value);
                }
                break;
            case ("5"):
                if (FunctionLevel.ContainsKey("翅膀"))
                {
                    FunctionLevel["翅膀"] = value;
                }
                else
                {
                    FunctionLevel.Add("翅膀", value);
                }
                break;
            case ("6"):
                if (FunctionLevel.ContainsKey("勋章"))
                {
                    FunctionLevel["勋章"] = value;
                }
                else
                {
                    FunctionLevel.Add("勋章", value);
                }
                break;
            case ("7"):
                if (FunctionLevel.ContainsKey("排行"))
                {
                    FunctionLevel["排行"] = value;
                }
                else
                {
                    FunctionLevel.Add("排行", value);
                }
                break;
            case ("8"):
                if (FunctionLevel.ContainsKey("坐骑"))
                {
                    FunctionLevel["坐骑"] = value;
                }
                else
                {
                    FunctionLevel.Add("坐骑", value);
                }
                break;
            case ("9"):
                if (FunctionLevel.ContainsKey("元神"))
                {
                    FunctionLevel["元神"] = value;
                }
                else
                {
                    FunctionLevel.Add("元神", value);
                }
                break;
            case ("10"):
                if (FunctionLevel.ContainsKey("镶嵌"))
                {
                    FunctionLevel["镶嵌"] = value;
                }
                else
                {
                    FunctionLevel.Add("镶嵌", value);
                }
                break;
            case ("11"):
                if (FunctionLevel.ContainsKey("洗炼"))
                {
                    FunctionLevel["洗炼"] = value;
                }
                else
                {
                    FunctionLevel.Add("洗炼", value);
                }
                break;
            case ("12"):
                if (FunctionLevel.ContainsKey("邮件提示"))
                {
                    FunctionLevel["邮件提示"] = value;
                }
                else
                {
                    FunctionLevel.Add("邮件提示", value);
                }
                break;
            case ("13"):
                if (FunctionLevel.ContainsKey("神器系统"))
                {
                    FunctionLevel["神器系统"] = value;
                }
                else
                {
                    FunctionLevel.Add("神器系统", value);
                }
                break;
            case ("14"):
                if (FunctionLevel.ContainsKey("神符"))
                {
                    FunctionLevel["神符"] = value;
                }
                else
                {
                    FunctionLevel.Add("神符", value);
                }
                break;
            case ("15"):
                if (FunctionLevel.ContainsKey("神盾"))
                {
                    FunctionLevel["神盾"] = value;
                }
                else
                {
                    FunctionLevel.Add("神盾", value);
                }
                break;
            case ("16"):
                if (FunctionLevel.ContainsKey("神剑"))
                {
                    FunctionLevel["神剑"] = value;
                }
                else
                {
                    FunctionLevel.Add("神剑", value);
                }
                break;
            case ("17"):
                if (FunctionLevel.ContainsKey("神珠"))
                {
                    FunctionLevel["神珠"] = value;
                }
                else
                {
                    FunctionLevel.Add("神珠", value);
                }
                break;
        }

    }

    public bool CheckNeedLeaveButton()
    {
        return CheckImpl(mapNeedLeaveButton);
    }
    public bool CheckNeedSWLCFBButton()
    {
        return CheckImpl(mapNeedSWLCButton);
    }
    bool CheckNeedNavigate()
    {
        return CheckImpl(mapNeedNavigate);
    }
    public bool CheckNeedAutoFight()
    {
        return CheckImpl(mapNeedAutoFight);
    }
    public bool CheckNeedHideMars()
    {
        return CheckImpl(mapNeedHideMars);
    }
    /// <summary>
    /// False when there is no client or map; otherwise true if the map ID contains any entry as a
    /// substring.
    /// </summary>
    bool CheckImpl(string[] maps)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
        {
            return false;
        }
        foreach (string str in maps)
        {
            if (Global.mInterClient.mMap.mMap_ID.Contains(str))
                return true;
        }
        return false;
    }

    #region
    /// <summary>
    /// Per-map monster positions, filled first from the bundled resource and then from the
    /// downloaded text, which replaces entries with the same map key.
    /// </summary>
    Dictionary<string, List<Vector2>> mapFindMonsterDic = new Dictionary<string, List<Vector2>>();
    string mapFindMonsterJsoUrl = "http://" + config.defaultIP + "/asset/map.txt";
    /// <summary>
    /// Parses the bundled file right away, then requests the remote copy through the same handler.
    /// </summary>
    public void LoadMapFindMonsterJson()
    {
        TextAsset text = Resources.Load("MapMonsterPosition/mapmonsterposition") as TextAsset;
        LoadMapFindMonsterJsonDone(text.ToString(), null);

        Global.netload.LoadText(mapFindMonsterJsoUrl, LoadMapFindMonsterJsonDone);
    }

    /// <summary>
    /// Expects an object whose key array lists map names, each naming an array of x,y strings:
    /// {"key":["m1"],"m1":["10,20"]} gives m1 mapped to (10, 20). Maps parsed before an exception
    /// stay in the table; the error and raw text are logged.
    /// </summary>
    private void LoadMapFindMonsterJsonDone(object retVal, object param)
    {
        try
        {
            if (retVal == null)
                return;

            JsonData data = JsonMapper.ToObject((string)retVal);
            if (data != null)
            {
                if (LoginController.JsonDataContainsKey(data, "key"))
                {
                    JsonData mapKeys = data["key"];
                    if (mapKeys != null && mapKeys.IsArray)
                    {
                        for (int i = 0; i < mapKeys.Count; i++)
                        {
                            string mapKey = mapKeys[i].ToString();
                            if (mapFindMonsterDic.ContainsKey(mapKey))
                                mapFindMonsterDic.Remove(mapKey);
                            JsonData mapInfo = data[mapKey];
                            List<Vector2> monsterPosList = MakeMapPointList(mapInfo);
                            mapFindMonsterDic.Add(mapKey, monsterPosList);
                        }
                    }
                }
            }
        }
        catch (Exception ex)
        {
            Debug.LogError(ex.Message + "\n" + (string)retVal);
        }

    }
    /// <summary>
    /// Each entry is split on a comma and both parts parsed as integers; a malformed entry throws
    /// to the caller's catch.
    /// </summary>
    private List<Vector2> MakeMapPointList(JsonData jd)
    {
        List<Vector2> monsterPointList = new List<Vector2>();
        for (int i = 0; i < jd.Count; i++)
        {
            string monsterPointStr = (string)jd[i];
            string[] pointArr = Global.SplitString(monsterPointStr, ',');

            Vector2 pos = new Vector2(int.Parse(pointArr[0]), int.Parse(pointArr[1]));
            monsterPointList.Add(pos);
        }
        return monsterPointList;
    }
    #endregion

    /// <summary>
    /// One-shot target pick without the cycling history. Candidates are types 501 and 502 other
    /// than the main character that pass the attack mode, lie within 10 cells and are not in state
    /// 7. A boss from TryGetBoss wins; otherwise the nearest wins by squared distance, which orders
    /// the same as distance without a square root.
    /// </summary>
    public void FindTarget()
    {
        if (DisplayMap.mLayerMid == null || DisplayMap.mTarget == null)
            return;

        DisplayObjectPlayer lastDop;
        List<DisplayPixesObject> inList = DisplayMap.mLayerMid.mObjs;
        List<DisplayObjectPlayer> mRangeList = new List<DisplayObjectPlayer>();
        DisplayObjectPlayer tempDop = null;
        DisplayMap.mSceneCharactersNum = 0;
        for (int i = inList.Count - 1; i >= 0; i--)
        {
            if (inList[i] != DisplayMap.mTarget)
            {
                if (inList[i].mObjectType == 502 || inList[i].mObjectType == 501)     //怪物，玩家
                {
                    lastDop = inList[i] as DisplayObjectPlayer;

                    if (!CheckAttackModle(lastDop)) continue;
                    if (CheckPlayerMap(10, 10, lastDop.mPixelPositionX + mCellWidth / 2, lastDop.mPixelPositionY - mCellHeight / 2 - mCellHeight / 4))
                    {
                        if (lastDop.mState != 7) //死人不锁定  
                        {
                            
                            if (Global.mInterClient != null && Global.mInterClient.mMap != null && Global.mInterClient.mMap.mGhosts.ContainsKey(lastDop.mParam.ToString()))
                            {
                                InterMsg.InterGhost iGhost = Global.mInterClient.mMap.mGhosts[lastDop.mParam.ToString()];
                            }
                            mRangeList.Add(lastDop);
                        }
                    }
                }

            }
        }

        Vector2 dis1 = Vector2.zero, dis2 = Vector2.zero;
        Vector2 center = new Vector2(DisplayMap.mTarget.mPixelPositionX, DisplayMap.mTarget.mPixelPositionY);

        if (mRangeList.Count > 0)
        {
            DisplayObjectPlayer boss = TryGetBoss(mRangeList);
            if (boss != null)
            {
                tempDop = boss;
            }
            else
            {
                tempDop = mRangeList[0];
                dis1.x = mRangeList[0].mPixelPositionX;
                dis1.y = mRangeList[0].mPixelPositionY;
                for (int i = mRangeList.Count - 1; i > 0; i--)
                {
                    dis2.x = mRangeList[i].mPixelPositionX;
                    dis2.y = mRangeList[i].mPixelPositionY;
                    if (Vector2.SqrMagnitude(center - dis2) < Vector2.SqrMagnitude(center - dis1))
                    {
                        dis1 = dis2;
                        tempDop = mRangeList[i];
                    }
                }
            }
            DisplayMap.mTarget.AttackTarget = tempDop;

        }
        else if (tempDop != null)
        {
            DisplayMap.mTarget.AttackTarget = tempDop;
        }
        // The previous attack target is kept when nothing is found, so the alert appears only if
        // none was set.
        if (DisplayMap.mTarget.AttackTarget == null)
        {
            Global.Alert("当前没有可选目标");
            DisplayMap.mTarget.mTabEffect.PlayEffect();
        }
        mRangeList.Clear();
        mRangeList = null;
    }
}
