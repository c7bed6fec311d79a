/*
 * Drives the in-dungeon side panel. Each handler method deserializes one server message from a
 * stream and fills one of several content sections: a reward list, a ranking, a two-phase
 * countdown, plain text, paired tips, tower progress, or widgets built from a '#'-separated
 * string. When the map-enter listener fires, earlier content is torn down through Clear, and a
 * section is switched on for each map whose ID contains one of the fbMap substrings. Clear
 * destroys the rows the handlers instantiate and shows the mini task controller again. Update runs
 * three separate countdowns from fields that these handlers set.
 */
using UnityEngine;
using System.Collections.Generic;
using Copy;
using Boss;
using System;

public class FBTaskPanel : MonoBehaviour
{
    /// <summary>
    /// Assigned in Awake, so it refers to the panel that woke most recently.
    /// </summary>
    public static FBTaskPanel Instance;
    public GameObject mRewardFBContent, mRankFBContent, mDominateTheWorldContent,mTextFBContent,mLifeOfTreeContent;
    public FBTask_TowerPanel mTowerContent;
    public UISprite spriteBg;
    public FBTaskWidget labelPrefab;
    public FBTaskWidget progressBarPrefab;
    public FBTaskWidget itemRowPrefab;
    public UIGrid widgetGrid;
    /// <summary>
    /// Reward item objects created by EnterFBInfo and ProccessRewordItem; Clear destroys them.
    /// </summary>
    List<GameObject> itemList = new List<GameObject>();
    /// <summary>
    /// Kept in creation order so that HandleRefresh can reach a widget by an offset from its talk
    /// ID.
    /// </summary>
    List<FBTaskWidget> widgetList = new List<FBTaskWidget>();
    /// <summary>
    /// Filled once in Awake; Dictionary.Add would throw if a type were added twice.
    /// </summary>
    Dictionary<FBTaskWidget.Type, FBTaskWidget> typePrefabDic = new Dictionary<FBTaskWidget.Type, FBTaskWidget>();
    public GameObject leaveBtnEffect;
    [HideInInspector]
    public List<Boss.sPersonBossAward> PersonBossAwardList;
    UIMsgReceive uiMsgReceive;
    public UILabel timeLabel, killMonster ,leaveLabel;
    /// <summary>
    /// Whole seconds shown in timeLabel; the main countdown in Update runs only while this is above
    /// zero, and timeCounter holds the fractional value it is rounded from.
    /// </summary>
    int curTime = 0;
    /// <summary>
    /// Seconds left on the return-to-town label; it can be set from outside, and Update resyncs its
    /// float counter whenever the two disagree.
    /// </summary>
    public int mLeaveTime = 0;
    float leaveTimeCounter = 0;
    float timeCounter = 0;
    public GameObject mAwardItem;
    public UILabel mMyRankLab, mMyIntegral;
    public UIGrid mRankGrid;
    public FBRankList mRankPrefab;
    public UILabel mTimeLabel;   
    public UILabel mTimeNumLabel;
    public UILabel mLeftPlayerNum;

    /// <summary>
    /// Set by DominateTheWorld so that, once the starting countdown held in limittime reaches zero,
    /// Update switches to counting leftTime.
    /// </summary>
    bool canLeftTimeCount = false;
    int leftTime = 0;
    int limittime = 0; 
    float counttime = 0f;
    int lefttime = 0;
    int hour =0 ;
    int min = 0;
    int sec = 0;
    string displayhour;
    string displaymin;
    string displaysec;
    float dealtime = 0;
    List<FBRankList> allRank = new List<FBRankList>();

    public RewardItem mJoinReward;
    public RewardItem mWinReward;

    public UILabel mFBText;
    public UILabel mFBIntroduce;
    public UIGrid mLifeOfTreeGrid;
    public FBChessList mChessPrefab;
    List<FBChessList> allChess = new List<FBChessList>();
    /// <summary>
    /// Substrings matched against the current map ID by CheckImpl; OnMapEnter picks them by array
    /// position.
    /// </summary>
    string[] fbMap = { "mzrqfb", "lwc", "yzbl", "smzs", "dbqbfb" }; 
    void Awake()
    {
        Instance = this;
        uiMsgReceive = Global.uiMsgReceive;
        InitTypePrefabDic();
    }

    void InitTypePrefabDic()
    {
        typePrefabDic.Add(FBTaskWidget.Type.Label, labelPrefab);
        typePrefabDic.Add(FBTaskWidget.Type.ProcessBar, progressBarPrefab);
        typePrefabDic.Add(FBTaskWidget.Type.ItemRow, itemRowPrefab);
    }

    /// <summary>
    /// Starts at 1 so the first Update after a countdown starts refreshes the label at once instead
    /// of one second later.
    /// </summary>
    private float dealtime1 = 1f;
    void Update()
    {
        if (curTime > 0)
        {
            // Dividing deltaTime by timeScale makes the countdown follow real time, while the
            // label is only rebuilt once per accumulated second.
            timeCounter -= Time.deltaTime / Time.timeScale;
            dealtime1 += Time.deltaTime / Time.timeScale;
            if (dealtime1 >= 1.0f)
            {
                dealtime1 = 0f;
                // Ceil keeps a partial second on screen: 4.2 seconds left displays as 00:05.
                curTime = Mathf.CeilToInt(timeCounter);
                // Minutes and seconds below 10 each get a leading zero: 125 gives 02:05, while 754
                // gives 12:34.
                if (curTime / 60 < 10)
                {
                    if (curTime % 60 < 10)
                    {
                        timeLabel.text = "0" + (curTime / 60).ToString() + ":0" + (curTime % 60).ToString();
                    }
                    else
                    {
                        timeLabel.text = "0" + (curTime / 60).ToString() + ":" + (curTime % 60).ToString();
                    }
                }
                else
                {
                    if (curTime % 60 < 10)
                    {
                        timeLabel.text = (curTime / 60).ToString() + ":0" + (curTime % 60).ToString();
                    }
                    else
                    {
                        timeLabel.text = (curTime / 60).ToString() + ":" + (curTime % 60).ToString();
                    }
                }
            }
        }

        if (mLeaveTime > 0)
        {
            // A new value written to mLeaveTime from outside no longer matches the rounded
            // counter, so the counter restarts from it; for example, setting 10 while the counter
            // is 0 resets it to 10.
            if (mLeaveTime != Mathf.CeilToInt(leaveTimeCounter))
            {
                leaveTimeCounter = mLeaveTime;
            }
            // Unlike the other countdowns, this one uses plain deltaTime.
            leaveTimeCounter -= Time.deltaTime;
            mLeaveTime = Mathf.CeilToInt(leaveTimeCounter);
            leaveLabel.text = mLeaveTime.ToString() + "秒后传送回城";
        }

        // Two-phase countdown set up by DominateTheWorld: limittime first holds the start delay,
        // then the remaining time.
        if (limittime > 0)
        {
            counttime -= Time.deltaTime / Time.timeScale;
            dealtime += Time.deltaTime / Time.timeScale;
            if (dealtime >= 1)
            {
                dealtime = 0;
                // 3725 seconds gives hour 1, min 2, sec 5, shown as 01:02:05; the hour part is
                // dropped when it is 00, so 125 shows 02:05.
                limittime = Mathf.CeilToInt(counttime);
                min = limittime % 3600 / 60;
                hour = limittime / 3600;
                sec = limittime % 60;
                if (hour < 10)
                {
                    displayhour = "0" + hour.ToString();
                }
                else
                {
                    displayhour = hour.ToString();
                }

                if (min < 10)
                {
                    displaymin = "0" + min.ToString();
                }
                else
                {
                    displaymin = min.ToString();
                }
                if (sec < 10)
                {
                    displaysec = "0" + sec.ToString();
                }
                else
                {
                    displaysec = sec.ToString();
                }
                if (displayhour != "00")
                {
                    mTimeNumLabel.text = displayhour + ":" + displaymin + ":" + displaysec;
                }
                else
                {
                    mTimeNumLabel.text = displaymin + ":" + displaysec;
                }
            }
        }
        else
        {
            if (canLeftTimeCount)
            {
                // Starts the second phase with leftTime; dealtime at 0.5 makes its first refresh
                // come half a second later.
                counttime = limittime = leftTime;
                dealtime = 0.5f;
                mTimeLabel.text ="剩余时间：";
                canLeftTimeCount = false;
            }
        }
    }

    /// <summary>
    /// Restarts the main countdown in red and shows the leave-button effect.
    /// </summary>
    public void SetLeaveTime(int leaveTime)
    {
        timeCounter = curTime = leaveTime;
        timeLabel.color = Color.red;
        if (!leaveBtnEffect.activeSelf)
        {
            leaveBtnEffect.SetActive(true);
        }
    }
    void OnEnable()
    {
        // Registered only while the panel is enabled, so a disabled panel does not react to map
        // changes.
        ZalvaNo.MsgDispatch.AddListener(16128, OnMapEnter);       
    }
    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16128, OnMapEnter);       
    }
    void OnMapEnter(object param)
    {        
        // If any content section is showing, everything is cleared before the new map's section is
        // chosen.
        if (mRankFBContent.activeSelf || mDominateTheWorldContent.activeSelf || mRewardFBContent.activeSelf || mTextFBContent.activeSelf || mLifeOfTreeContent.activeSelf)
        {
            Clear();
        }
        // Tower content survives a map change only when the new map ID still contains "ttt".
        if (mTowerContent.gameObject.activeSelf)
        {
            if (!CheckImpl("ttt"))
                Clear();
        }
        // These checks are independent rather than else-if, so a map ID containing several
        // substrings turns on several sections.
        if (CheckImpl(fbMap[0]))//比拼热乾
        {
            mMyRankLab.text = "0";
            mMyIntegral.text = "0";
            mRankFBContent.SetActive(true);
            uiMsgReceive._MiniTaskController.gameObject.SetActive(false);            
        }
        if (CheckImpl(fbMap[1]))//问鼎天下
        {            
            mDominateTheWorldContent.SetActive(true);
            uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
            Global.isInDominateTheWorld = true;
        }
        if (CheckImpl(fbMap[2]))//羽战比乾
        {
            mRankFBContent.SetActive(true);
            uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
            Global.isInYZBQFB = true;          
        }
		if (CheckImpl(fbMap[3]))//生命之树
		{
			mLifeOfTreeContent.SetActive(true);
			uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
		}
        if (CheckImpl(fbMap[4]))//斗兵擒拔副本
        {           
            // For this map only the global flag is raised; no section is switched on here.
            Global.isInDBQBFB = true;          
        }
    }
	public void EnterFBInfo(System.IO.Stream stream)
    {
        // Restarts the main countdown in green and adds one reward item per entry to widgetGrid;
        // the items go into itemList so Clear can destroy them.
        DailyCopy.Msg_S_C_EnterInfo enterInfo = Global.ProtoDeserialize<DailyCopy.Msg_S_C_EnterInfo>(stream);
        timeCounter = curTime = enterInfo.nLeftTime;
        timeLabel.color = Color.green;
        List<DailyCopy.sAwardItem> awardItemList = enterInfo.awardItemList;
		for (int i = 0; i < awardItemList.Count; i++)
        {           
            GameObject mItem = Instantiate(mAwardItem) as GameObject;
            mItem.transform.parent = widgetGrid.transform;
            mItem.transform.localScale = Vector3.one;
            widgetGrid.AddChild(mItem.transform);
            RewardItem mAwardItem_ = mItem.GetComponentInChildren<RewardItem>();
			int itemid = awardItemList[i].nItemId;
			int itemcount = awardItemList[i].nCount;
			mAwardItem_.AutoSetData(itemid, itemcount.ToString (), false);
            
            itemList.Add(mItem.gameObject);                      
        }
        // Lays out the newly added children before the section is shown.
        widgetGrid.Reposition();
        mRewardFBContent.SetActive(true);
        uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
    }

    /// <summary>
    /// 击败BOSS
    /// </summary>
    public void FBPersonBoss(System.IO.Stream stream)
    {
        Boss.Msg_S_C_Real_Time_Info info = Global.ProtoDeserialize<Boss.Msg_S_C_Real_Time_Info>(stream);
        killMonster.text = "击败BOSS（[00ff00]" + info.nKillBossNum + "[-]/" + info.nNeedKillBoss + "）";
    }

    /// <summary>
    /// 剩余时间+奖励物品
    /// </summary>
    public void ProccessRewordItem(System.IO.Stream stream)
    {
        // Builds the same reward layout as EnterFBInfo, but also keeps the deserialized list in
        // PersonBossAwardList, which Clear empties.
        Boss.Msg_S_C_Send_Award_List info = Global.ProtoDeserialize<Boss.Msg_S_C_Send_Award_List>(stream);
        timeCounter = curTime = info.ntime;
        timeLabel.color = Color.green;
        PersonBossAwardList = info.awardlist;
        for (int i = 0; i < PersonBossAwardList.Count; i++)
        {
            GameObject mItem = Instantiate(mAwardItem) as GameObject;
            mItem.transform.parent = widgetGrid.transform;
            mItem.transform.localScale = Vector3.one;
            widgetGrid.AddChild(mItem.transform);
            RewardItem mAwardItem_ = mItem.GetComponentInChildren<RewardItem>();
			int itemid = PersonBossAwardList[i].nItemId;
			int itemcount = PersonBossAwardList[i].nCount;
			mAwardItem_.AutoSetData(itemid, itemcount.ToString (), false);
            itemList.Add(mItem.gameObject);
        }
        widgetGrid.Reposition();
        mRewardFBContent.SetActive(true);
        uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
    }

    /// <summary>
    /// 更新击败小怪进度
    /// </summary>
    public void FBProccess(System.IO.Stream stream)
    {
        DailyCopy.Msg_S_C_UpdateProccess info = Global.ProtoDeserialize<DailyCopy.Msg_S_C_UpdateProccess>(stream);
        killMonster.text = "击败小怪" + info.strProcess;
    }

    public void FBRankInfo(System.IO.Stream stream)
    {
        // Every pooled row is hidden first, so rows beyond the new list length stay hidden: with 5
        // rows and 3 entries, rows 0 to 2 are refilled and rows 3 and 4 stay off.
        if (allRank.Count > 0)
        {
            foreach (var rank in allRank)
            {
                rank.gameObject.SetActive(false);
            }
        }
        Copy.Msg_S_C_Copy_Send_Rank info = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Send_Rank>(stream);
        // A null message leaves all rows hidden.
        if (info == null) return;
        List<Copy.sCopyMsgRankInfo> rankList = info.rankList;
        for (int i = 0; i < rankList.Count; i++)
        {
            // Existing rows are reused by index, and a new row is created only when the list is
            // longer than the pool.
            if (i < allRank.Count)
            {
                allRank[i].mPlayName = getNameText(rankList[i].strPlayerName);
                allRank[i].mIntegral = rankList[i].nRankValue;
                allRank[i].mRank = rankList[i].nRank;
                allRank[i].SetData();
                allRank[i].gameObject.SetActive(true);
            }
            else
            {
                // New rows join allRank and are destroyed only in Clear.
                FBRankList newRank = Instantiate(mRankPrefab) as FBRankList;
                newRank.transform.SetParent(mRankGrid.transform,false);
                newRank.mPlayName = getNameText(rankList[i].strPlayerName);
                newRank.mIntegral = rankList[i].nRankValue;
                newRank.mRank = rankList[i].nRank;
                newRank.SetData();
                allRank.Add(newRank);
            }
        }
        mRankGrid.Reposition();
    }

    public void FBMyRankInfo(System.IO.Stream stream)
    {
        Copy.Msg_S_C_Copy_Self_Rank_Info info = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Self_Rank_Info>(stream);
        mMyRankLab.text = info.nSelfRank.ToString();
        mMyIntegral.text = info.nSelfRankValue.ToString();
    }
    public void DominateTheWorld(System.IO.Stream stream)
    {
        Copy.Msg_S_C_Copy_Update_Wlzb_Info info = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Update_Wlzb_Info>(stream);
        // limittime takes the start delay and leftTime the later remaining time; dealtime at 1
        // forces a label refresh on the next frame.
        limittime = info.nBeginTemainTime;
        leftTime = info.nRemainTime;
        counttime = limittime;
        dealtime = 1;
        mTimeLabel.text = "开始倒计时：";
        canLeftTimeCount = true;

        List<Copy.sCopyMsgItemInfo> joinList = info.joinItemList;
        List<Copy.sCopyMsgItemInfo> winList = info.winItemList;

        // Only the first join entry and the first win entry are shown, so each list is expected to
        // hold at least one item.
        mJoinReward.AutoSetData(joinList[0].nItemID, joinList[0].nCount.ToString(), false);
        mWinReward.AutoSetData(winList[0].nItemID, winList[0].nCount.ToString(), false);
    }

    public void LeftPlayerNum(System.IO.Stream stream)
    {
        Copy.Msg_S_C_Copy_Wlzb_Player_Count info = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Wlzb_Player_Count>(stream);
        mLeftPlayerNum.text = info.nRemainCount.ToString();
    }

    public void TextFBContent(System.IO.Stream stream)
    {
        Copy.Msg_S_C_Copy_Send_Content info = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Send_Content>(stream);
        mFBText.text = info.strContent;
        // The text section replaces the rank section.
        mRankFBContent.SetActive(false);
        mTextFBContent.SetActive(true);
        uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
    }

    public void LifeOfTreeContent(System.IO.Stream stream)
    {
        Copy.Msg_S_C_Copy_Smzs_Left_Panel info = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Smzs_Left_Panel>(stream);
        mFBIntroduce.text = info.strBottomTips;

        List<Copy.sCopyMsgSmzsPanelInfo> tipsList = info.tipsList;
        // Each call appends new rows to allChess; earlier rows remain until Clear destroys them.
        for (int i = 0; i < tipsList.Count; i++)
        {
            FBChessList newChess = Instantiate(mChessPrefab) as FBChessList;
            newChess.transform.SetParent(mLifeOfTreeGrid.transform,false);
            newChess.SetData(tipsList[i].strLeftTips, tipsList[i].strRightTips);
            allChess.Add(newChess);
        }
        mLifeOfTreeGrid.Reposition();
    }

    public void TowerFBHandler( int talkid, System.IO.Stream stream ) {
        // Talk ID 12 carries floor and kill progress and talk ID 13 the countdown; any other ID is
        // ignored.
        switch(talkid){
            case 12:
                TongTianTa.Msg_S_C_TongTianTaCopyInfo info = Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTaCopyInfo>( stream );
                // The tower section is shown and the mini task controller hidden only when the
                // section is not already active.
                if ( !mTowerContent.gameObject.activeSelf ) {
                    mTowerContent.gameObject.SetActive( true );
                    uiMsgReceive._MiniTaskController.gameObject.SetActive( false );
                }
                mTowerContent.SetData( info.nTongTianTaCengShu, info.nKillBoss, info.nSumBoss, info.nKillSmallMonster, info.nSumSmallMonster );
                TowerSystem.OnFBFight();
                break;
            case 13:
                TongTianTa.Msg_S_C_TongTianTaRemainTimes time = Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTaRemainTimes>( stream );
                mTowerContent.SetCountDown( time.nRemainTimes );
                break;
        }
    }
    
    /// <summary>
    /// Asks for confirmation by handing the dispatcher parameters whose callback is SureExit.
    /// </summary>
    public void Exit()
    {
        ConfirmWindowParam okCancelParam = new ConfirmWindowParam() { };
        okCancelParam.text = "你要退出该场景吗？";
        okCancelParam.needSelelctTipControl = false;
        okCancelParam.clickbutton = new ConfirmWindow.OKorCancle(SureExit);
        ZalvaNo.MsgDispatch.SendMsg(32879, okCancelParam, false);
    }

    void SureExit(bool result)
    {
        if (result)
        {
            // The guide is closed before the exit request goes to the Lua side.
            if(GuideTip.Instance != null)
            {
                GuideTip.Instance.CloseGuide(false);
            }
            Global.SendLuaMsg("CopySystem", 300, string.Empty);
        }      
    }
    public void HandleParam(Dictionary<object, object> windowparam)
    {
        // Only the first non-empty '?'-separated part of msg is kept, so a#b?x becomes a#b.
        int talkID = (int)windowparam["talkid"];
        string msg = (string)windowparam["msg"];
        string[] strs = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        msg = strs[0];

		// Talk ID 1000 builds the widgets and any other ID refreshes an existing one, so the 1000
		// message must arrive first.
		switch (talkID)
		{
			case 1000:
				{
					HandleInit(msg);
				}
				break;
			default:
				{
					HandleRefresh(talkID, msg);
				}
				break;
		}
    }

	void HandleInit(string msg)
    {
        HandleMsg(msg);
        mRewardFBContent.SetActive(true);
        uiMsgReceive._MiniTaskController.gameObject.SetActive(false);
    }

	void HandleRefresh(int talkID, string msg)
	{
        // Talk ID 1001 maps to widget 0 and 1003 to widget 2; an index past the end of the list is
        // ignored.
        int index = talkID - 1000 - 1;
        if(widgetList.Count > index)
        {
            FBTaskWidget widget = widgetList[index];
            if (widget != null)
            {
                widget.Init(msg);
            }
        }
	}
	void HandleMsg(string msg)
	{
		// Each '#'-separated part becomes one widget, and empty parts are skipped.
		string[] parts = msg.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);

        foreach(string content in parts)
        {
            MakeWidget(content);
        }
	
		widgetGrid.Reposition();

        // The background is 40 units per widget plus 10, capped at 220: 3 widgets give 130, while
        // 6 would give 250 and are cut to 220.
        int bgHight = widgetList.Count * 40 + 10;
        if (bgHight > 220)
        {
            bgHight = 220;
        }
		spriteBg.SetDimensions(268, bgHight);
	}

    void MakeWidget(string content)
    {
        // The tag in the content picks the prefab from the dictionary filled in Awake.
        FBTaskWidget.Type type = FBTaskWidget.GetType(content);
        FBTaskWidget widget = GameObject.Instantiate(typePrefabDic[type]) as FBTaskWidget;        
        widget.Init(content);
        widgetList.Add(widget);
        widgetGrid.AddChild(widget.transform);
        widget.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Destroys every dynamically created row, hides all sections, zeroes the main and leave
    /// countdowns, resets the global map flags and shows the mini task controller again.
    /// </summary>
    void Clear()
    {
        foreach (var item in itemList)
        {
            UnityEngine.Object.Destroy(item);
        }
        if (allChess.Count > 0)
        {
            foreach (var item in allChess)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            allChess.Clear();
        }
        if (allRank.Count > 0)
        {
            foreach (var item in allRank)
            {
                UnityEngine.Object.Destroy(item.gameObject);
            }
            allRank.Clear();
        }
        itemList.Clear();
        foreach (var widget in widgetList)
        {
            if (widget != null)
            {
                UnityEngine.Object.Destroy(widget.gameObject);
            }
        }
        widgetList.Clear();
        PersonBossAwardList.Clear();
        mRewardFBContent.SetActive(false);
        mRankFBContent.SetActive(false);
        mTowerContent.Clear();
        mDominateTheWorldContent.SetActive(false);
        mTextFBContent.SetActive(false);
        mLifeOfTreeContent.SetActive(false);
        leaveBtnEffect.SetActive(false);
        leaveLabel.gameObject.SetActive(false);
        // Zeroing these stops the main and leave countdowns in Update.
        mLeaveTime = 0;
        curTime = 0;
        Global.isInDominateTheWorld = false;
        Global.isInDBQBFB = false;
        Global.isInYZBQFB = false;
        uiMsgReceive._MiniTaskController.gameObject.SetActive(true);
    }
    bool CheckImpl(string mapName)
    {
        // With no client or no map yet, nothing matches.
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
        {
            return false;
        }
        // This is a substring match, so any map ID that contains mapName counts.
        if (Global.mInterClient.mMap.mMap_ID.Contains(mapName))
        {
            return true;
        }
        return false;
    }

    string getNameText(string target)
    {
        // Keeps the text after the first hyphen, so A-B-C gives B-C; with no hyphen, IndexOf
        // returns -1 and the whole string comes back.
        int index = target.IndexOf("-");
        string name = target.Substring(index + 1, target.Length - index - 1);
        return name;
    }
}
