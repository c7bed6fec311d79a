/*
 * Drives a dungeon entry panel that is fed by server replies: AFUIInit handles the message passed
 * in when the panel opens, and Process_FB_INFORMATION, OnMapEnter and OnItemChange handle
 * MsgDispatch messages while the panel is enabled. Each reply is deserialized with
 * Global.ProtoDeserialize and fills labels, then SwitchPanel or SwitchTempleFB picks which
 * sub-view is shown: the community event entry or reward view, the daily copy list or detail view,
 * or a public copy or temple view. Shop price, cost currency and item counts are cached in fields
 * as replies arrive, and the buy and enter buttons read those fields later. Requests go out
 * through Global.SendLuaMsg or Global.BuyShopItem, often behind a confirm window whose callback
 * does the real work.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZalvaNo;
using UnityEngine;

public class DungeonsPanel : AFUI
{
    /// <summary>
    /// Holds one button description that getButton parses from '_'-separated text. Fields beyond
    /// the third stay null when the text has fewer parts.
    /// </summary>
    private class DungeonsButton
    {
        public string mButtonName;
        public string mFunctionName;
        public int mButtonType;
        public string mGuideStr;
        public string param1;
        public string param2;
    }

    public Transform mLeftKuang;
    public Transform mRightKuang;

    public UIPanel aniView;
    public UIPanel fbListView;
    private float aniWaitTime = 0f;
    public GameObject mEnterInfo;
    public GameObject mGetAward;
    public GameObject mDailyEnterInfo;
    /** 第二次进入之前的界面 */
    public GameObject mDailySecondInfo;
    public GameObject mOtherFBInfo;
    public GameObject mTempleFBs;
    public GameObject mRebornTemple;
    public GameObject mOtherTemple;
    public GameObject closeButton;
    public GameObject buyPropButton;
    public GameObject buyPropButton2;
    public UILabel mBuyPropButText;
    public GameObject mEnterFBButton;
    public UILabel mEnterFBButText;
    public UILabel mPropTips;
    /** 转生神殿的消耗道具显示 */
    public UILabel mPropTips2;
    public GameObject aKeyComplete;
    /// <summary>
    /// When true, StartPanelAni plays the fade-and-expand opening; GoBack, EnterDetailInfo,
    /// BuyScroll and OtherFBBuyScroll set it false so a later StartPanelAni jumps straight to the
    /// final layout.
    /// </summary>
    private bool isAni = true;
    /// <summary>
    /// Lerp factor per second. At 60 fps each frame covers 8/60 ≈ 13% of the remaining distance.
    /// </summary>
    private int moveSpeed = 8;
    /// <summary>
    /// Reward multiplier picked by the eight OnButtonNClick handlers (1 to 8) and sent with the
    /// award request. It defaults to 1.
    /// </summary>
    private int mAwardMulti = 1;

    public GameObject mGrid;
    /// <summary>
    /// Eight floor labels indexed by floor minus one. SetRebornFBEnterLimit, SetLunHuiFBEnterLimit
    /// and ChoseEnterFloor index 0 to 7, so the list needs at least eight entries.
    /// </summary>
    public List<UILabel> enterLimit = new List<UILabel>();
    /** 勾选标志*/
    public List<UISprite> checkMark = new List<UISprite>();
    public List<GameObject> limitObj = new List<GameObject>();
    /** 进入限制文本*/
    private const string limitLab1 = "[beb3a7]转生神殿一层[-][7d7d7d]（70级及以下）[-]";
    private const string limitLab2 = "[beb3a7]转生神殿二层[-][7d7d7d]（70级以上）[-]";
    private const string limitLab3 = "[beb3a7]转生神殿三层[-][7d7d7d]（转1-转2）[-]";
    private const string limitLab4 = "[beb3a7]转生神殿四层[-][7d7d7d]（转3-转4）[-]";
    private const string limitLab5 = "[beb3a7]转生神殿五层[-][7d7d7d]（转5-转6）[-]";
    private const string limitLab6 = "[beb3a7]转生神殿六层[-][7d7d7d]（转7-转8）[-]";
    private const string limitLab7 = "[beb3a7]转生神殿七层[-][7d7d7d]（转9-转10）[-]";
    private const string limitLab8 = "[beb3a7]转生神殿八层[-][7d7d7d]（转11-转12）[-]";
    private const string limitLab9 = "[beb3a7]轮回神殿一层[-][7d7d7d]（90-100级）[-]";
    private const string limitLab10 = "[beb3a7]轮回神殿二层[-][7d7d7d]（101级以上）[-]";
    private const string limitLab11 = "[beb3a7]轮回神殿三层[-][7d7d7d]（地狱道）[-]";
    private const string limitLab12 = "[beb3a7]轮回神殿四层[-][7d7d7d]（恶鬼道）[-]";
    private const string limitLab13 = "[beb3a7]轮回神殿五层[-][7d7d7d]（畜生道）[-]";
    private const string limitLab14 = "[beb3a7]轮回神殿六层[-][7d7d7d]（人间道）[-]";
    private const string limitLab15 = "[beb3a7]轮回神殿七层[-][7d7d7d]（修罗道）[-]";
    private const string limitLab16 = "[beb3a7]轮回神殿八层[-][7d7d7d]（天神道）[-]";

    public UILabel mLeftTimesLab;
    public UILabel mLimitTimeLab;
    public FBList mFBList;
    public RewardItem mDungeonsItem;
    public UIScrollView mscrollView;
    public UIGrid mRewardGrid;
    public UILabel mFBName;
    public UILabel mFBIntroduce;
    public UILabel mExplainContent;
    public BoxCollider mExplainCol;
    private int mFBID;
    private string mFBNameStr;
    private string mExplain1;
    private string mExplain2;
    /// <summary>
    /// Pool of reward icons that ShowRewardInfo hides and reuses instead of destroying.
    /// </summary>
    private List<RewardItem> rewardItemList;

    private List<int> mRecommendItemIdList;
    private List<int> mRewardItemIdList;

    private int mGuidePosition;
    private static int mNpcId;
    /// <summary>
    /// String copy id taken from EnterInfo or EnterDetailInfo. OnEnterFBButtonClick and BuyScroll
    /// send it to the server.
    /// </summary>
    private string mCurFBID;
    private UIPanel uiPanel;
    private string mButton1TalkContent;
    private string mButton2TalkContent;
    private string mButton3TalkContent;
    private string mButton4TalkContent;
    private string mButton5TalkContent;
    private string mButton5Param1;
    private string mButton5Param2;

    /// <summary>
    /// Countdown seconds set by DelayCutTime. OnDestroy turns a positive value into an absolute
    /// time in mSaveSecond.
    /// </summary>
    private int mCutingSecond;
    
    /*---------------------------------以下变量保存商城信息---------------------------------*/
    /** 副本卷轴购买类型 */
    private int shopType;
    /** 副本卷轴购买价格 */
    private int itemPrice;
    /** 副本卷轴购买消耗Id */
    private int priceID;
    /** 副本购买商品ID */
    private int shopID;
    /** 副本消耗道具的ID */
    private int itemID;
    /** 副本消耗道具名称 */
    private string itemName;
    /** 副本消耗道具数量 */
    private int itemNum;
    /** 副本消耗道具拥有数量 道具变化时重新计算 */
    private int haveItemNum;
    /** 神殿副本开放的层数 */
    private int mRebornFloor;
    /// <summary>
    /// Compared with mNeedVIPLevel in OnOtherFBEnterButn. Both come from the generic nParam fields
    /// of the public copy reply.
    /// </summary>
    private int mCurVIPLevel;
    private int mNeedVIPLevel;
    
    public UILabel mAttackNeedLabel;
	public UILabel mLevelNeedLabel;
	public UILabel mEnterNumLabel;
	public UILabel mHowToPlayLabel0;
	public UILabel mHowToPlayLabel1;
	public UILabel mHowToPlayLabel2;
	public UILabel mHowToPlayLabel3;
	public UILabel mGetExperienceLabel;
	public UILabel mGetExpNumLabel;
	public UILabel mLossExpLabel;
	public UILabel mLossExpNumLabel;
	public List<UILabel> mExperienceLabelList;
	public List<UnityEngine.GameObject> mExperienceLabelPartentList;
	private int mCurPrice;
	/// <summary>
	/// Cost for each reward multiplier, index = multiplier minus one. GetAward fills one slot per
	/// award entry and SetToggleClick reads it.
	/// </summary>
	private int[] mGetPrice = new int[8];
	/// <summary>
	/// -1 means no one-key price is known. AKeyToComplete then sends the request without a confirm
	/// prompt.
	/// </summary>
	private int mCurFinishPrice = -1;

    /// <summary>
    /// Daily copy lists shorter than this leave the scroll view disabled.
    /// </summary>
    private int scrollNum = 6;// 滚动起效的条数
    /** 提示购买晶钻不足的话术 */
    private string mBuyJZTips = string.Empty;

    /// <summary>
    /// Expects a Dictionary with int "windowid" and "talkid" and an optional Stream under "msg". A
    /// missing id key throws from the indexer. Any window and talk pair not listed is ignored.
    /// </summary>
    public override void AFUIInit(object param)
    {
        Dictionary<object, object> data = (Dictionary<object, object>)param;
        int windowId = (int)data["windowid"];
        int talkId = (int)data["talkid"];
        switch (windowId)
        {
            case 10003:
                {
                    object msg;
                    Stream stream;
                    switch (talkId)
                    {
                        case 1: //进入全民讨伐界面
                            if (data.TryGetValue("msg", out msg))
                            {
                                stream = (Stream)msg;
                                EnterInfo(stream);
                            }
                            break;
                        case 2://获取奖励
                            if (data.TryGetValue("msg", out msg))
                            {
                                stream = (Stream)msg;
                                GetAward(stream);
                            }
                            break;
                    }
                }
                break;
            case 10010:
                if (talkId == 1)
                {
                    object msg;
                    Stream stream;
                    if (data.TryGetValue("msg", out msg))
                    {
                        stream = (Stream)msg;
                        EnterDailyFB(stream);
                    }
                }
                break;
            case 10023://服务器信息
                switch (talkId)
                {
                    // The msg and stream declared in this case section share scope with the whole
                    // switch block, which is why case 3 can assign them without declaring its own.
                    case 1: object msg; Stream stream;
                        if (data.TryGetValue("msg", out msg))
                        {
                            stream = (Stream)msg;
                            ParaseOtherFBInfo(stream);
                        }
                        break;
                    case 3: //进入轮回副本暂未开启
                        if (data.TryGetValue("msg", out msg))
                        {
                            stream = (Stream)msg;
                            LunhuiFBDontOpen(stream);
                        }
                        break;
                }
                break;
        }
    }

    private void Start()
    {
        // Scales the panel by the UI factor times the camera's orthographic size so it matches the
        // screen.
        TransformUtil.SetScale(transform, Global.uiFactor * UICamera.mainCamera.orthographicSize);
        uiPanel = transform.GetComponent<UIPanel>();
        // The guide overlay loads only when mGuidePosition is non-zero.
        if (mGuidePosition != 0)
        {
            LoadGuide();
        }
    }

    /// <summary>
    /// Listeners are added here and removed in OnDisable, so these handlers run only while the
    /// panel is active and are never registered twice.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener((uint)STGDefendCattleCmd.SEND_FB_INFORMATION, Process_FB_INFORMATION);
        MsgDispatch.AddListener((uint)STGMapCmd.SEND_MAP_ENTER, OnMapEnter);
        MsgDispatch.AddListener((uint)STGItemCmd.ITEM_CHANGE_RES, OnItemChange);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)STGDefendCattleCmd.SEND_FB_INFORMATION, Process_FB_INFORMATION);
        MsgDispatch.RemoveListener((uint)STGMapCmd.SEND_MAP_ENTER, OnMapEnter);
        MsgDispatch.RemoveListener((uint)STGItemCmd.ITEM_CHANGE_RES, OnItemChange);
        // Closes any guide this panel opened, so it does not outlive the panel.
        CloseGuide();
    }

    /// <summary>
    /// Any map-enter message closes the panel, for example after a copy entry request succeeds.
    /// </summary>
    void OnMapEnter(object param)
    {
        Close();
    }

    /// <summary>
    /// Either resets to the collapsed start (frames at ±15, clip width 0, alpha 0) and runs
    /// PanelAni, or places everything at the final layout (frames at ±457, clip 900 wide).
    /// </summary>
    void StartPanelAni()
    {
        if (isAni)
        {
            mLeftKuang.localPosition = new Vector3(-15, 0, 0);
            mRightKuang.localPosition = new Vector3(15, 0, 0);
            aniView.baseClipRegion = new Vector4(0f, 0f, 0f, 400f);
            aniView.gameObject.SetActive(false);

            // GetComponent is repeated here in case this runs before Start has cached uiPanel.
            if (uiPanel == null)
            {
                uiPanel = transform.GetComponent<UIPanel>();
            }

            uiPanel.alpha = 0;
            StopCoroutine(PanelAni());
            StartCoroutine(PanelAni());
        }
        else
        {
            aniView.baseClipRegion = new Vector4(0f, 0f, 900f, 400f);
            mLeftKuang.localPosition = new Vector3(-457, 0, 0);
            mRightKuang.localPosition = new Vector3(457, 0, 0);
            fbListView.baseClipRegion = new Vector4(0f, 0f, 900f, 250f);
            
            if (uiPanel == null)
            {
                uiPanel = transform.GetComponent<UIPanel>();
            }
            
            uiPanel.alpha = 1;
        }
    }

    /// <summary>
    /// 做界面进入的动画
    /// </summary>
    /// <returns></returns>
    IEnumerator PanelAni()
    {
        // Alpha rises by 4 per second, so a fade from 0 to 1 takes about 0.25 seconds.
        while (uiPanel.alpha < 1)
        {
            uiPanel.alpha = Mathf.MoveTowards(uiPanel.alpha, 1f, Time.deltaTime * 4);
            yield return null;
        }

        yield return new WaitForSeconds(0.2f);

        aniView.gameObject.SetActive(true);

        // Lerp only approaches 900 and never reaches it exactly, so the snap below ends the loop.
        // At 60 fps the width goes 0, about 120, about 224 and so on, passing 895 after a few
        // dozen frames, then it is set to 900 and the loop exits.
        while (aniView.baseClipRegion.z < 900)
        {
            aniView.baseClipRegion = Vector4.Lerp(aniView.baseClipRegion, new Vector4(0f, 0f, 900f, 400f), moveSpeed * Time.deltaTime);
            mLeftKuang.localPosition = Vector3.Lerp(mLeftKuang.localPosition, new Vector3(-457, 0, 0), moveSpeed * Time.deltaTime);
            mRightKuang.localPosition = Vector3.Lerp(mRightKuang.localPosition, new Vector3(457, 0, 0), moveSpeed * Time.deltaTime);

            if (aniView.baseClipRegion.z > 895)
            {
                aniView.baseClipRegion = new Vector4(0f, 0f, 900f, 400f);
                mLeftKuang.localPosition = new Vector3(-457, 0, 0);
                mRightKuang.localPosition = new Vector3(457, 0, 0);
            }

            // The list clip region widens in the same frames as the frame view and uses the same
            // snap threshold.
            if (fbListView.baseClipRegion.z < 900)
            {
                fbListView.baseClipRegion = Vector4.Lerp(fbListView.baseClipRegion, new Vector4(0f, 0f, 900f, 250f), moveSpeed * Time.deltaTime);
                if (fbListView.baseClipRegion.z > 895)
                {
                    fbListView.baseClipRegion = new Vector4(0f, 0f, 900f, 250f);
                }
            }
            yield return null;
        }
    }

    void OnDestroy()
    {
        if (mCutingSecond > 0)
        {
            // Ticks count 100 ns units, so dividing by 10,000,000 gives whole seconds since
            // DateTime.MinValue. Adding the remaining countdown stores its end time.
            long ticks = System.DateTime.Now.ToUniversalTime().Ticks / 10000000;
            // Static, so the end time survives this panel instance being destroyed.
            mSaveSecond = ticks + mCutingSecond;
        }
    }

    /// <summary>
    /// Handles messages while enabled: window 10003 talk 7 or 8 closes the panel, 10006 carries a
    /// shop listing, and 10010 talk 2 carries copy details.
    /// </summary>
    void Process_FB_INFORMATION(object param)
    {
        Dictionary<object, object> data = (Dictionary<object, object>)param;
        int windowId = (int)data["windowid"];
        int talkId = (int)data["talkid"];
        switch (windowId)
        {
            case 10003:
                switch (talkId)
                {
                    case 7:
                    case 8:
                        Close();
                        break;
                }
                break;
            case 10006:
                object msg;
                Stream stream;
                if (data.TryGetValue("msg", out msg))
                {
                    stream = (Stream)msg;
                    Shop.Msg_S_C_Shop_Send_Item pInfo = Global.ProtoDeserialize<Shop.Msg_S_C_Shop_Send_Item>(stream);
                    // Several views request different shop types, so a listing for another type is
                    // ignored and the cached price is left alone.
                    if (pInfo.nType != shopType) return;
                    List<Shop.sShopItemInfo> itemList = pInfo.itemList;
                    // Only the first listed item is used. An empty itemList would throw here.
                    itemPrice = itemList[0].nPrice;
                    shopID = itemList[0].nID;
                    priceID = itemList[0].nCostID;
                }
                break;
            case 10010:
                if (talkId == 2)
                {
                    if (data.TryGetValue("msg", out msg))
                    {
                        stream = (Stream)msg;
                        EnterDetailInfo(stream);
                    }
                }
                break;
        }
    }

    //进入全民讨伐面板
    void EnterInfo(Stream pStream)
    {
        DefenseCattle.Msg_S_C_EnterInfo msg = Global.ProtoDeserialize<DefenseCattle.Msg_S_C_EnterInfo>(pStream);
 		mCurFinishPrice = msg.nStartOneKeyFinishVcoin;
        mAttackNeedLabel.text = msg.nAttack.ToString();
        mLevelNeedLabel.text = msg.nLevel.ToString();
        mEnterNumLabel.text = msg.nLeftTimes.ToString();
        mHowToPlayLabel0.text = msg.lstStrDesc[0].ToString();
        mHowToPlayLabel1.text = msg.lstStrDesc[1].ToString();
        mHowToPlayLabel2.text = msg.lstStrDesc[2].ToString();
        mHowToPlayLabel3.text = msg.lstStrDesc[3].ToString();
        mCurFBID = msg.strCopyId;

        // The one-key complete button shows only when the character's level is at least
        // nStartOneKeyFinishLevel.
        if (Global.mInterClient.mMainCharacter.mLevel < msg.nStartOneKeyFinishLevel)
        {
            aKeyComplete.SetActive(false);
        }
        else
        {
            aKeyComplete.SetActive(true);
        }
        SwitchPanel(0);
    }

    //领取全民征讨的奖励
    void GetAward(Stream pStream)
    {
        DefenseCattle.Msg_S_C_GetAward msg = Global.ProtoDeserialize<DefenseCattle.Msg_S_C_GetAward>(pStream);
        int type = msg.nType;
        int sumNumber = msg.nTotalVal;
        int missNumber = msg.nLostVal;
        List<DefenseCattle.sAwardData> list = msg.lstAwardData;

        // Entries beyond the number of row parents get no visible row, but the label loops below
        // still index mExperienceLabelList and mGetPrice by entry.
        for (int i = 0; i < list.Count; i++)
        {
            if (i < mExperienceLabelPartentList.Count)
            {
                mExperienceLabelPartentList[i].SetActive(true);
            }
        }
        for (int i = list.Count; i < mExperienceLabelPartentList.Count; i++)
        {
            mExperienceLabelPartentList[i].SetActive(false);
        }

        if (type == 1)
        {
            mGetExperienceLabel.text = "获得经验";
            mLossExpLabel.text = "损失经验";
            for (int i = 0; i < list.Count; i++)
            {
                // Entries from index 2 on use the "满" wording and the first two use the plain
                // wording, so the server's order decides the label.
                if (i > 1)
                {
                    mExperienceLabelList[i].text = list[i].nMul.ToString() + "倍满经验:" + list[i].strVal + "  " + list[i].strGold;
                }
                else
                {
                    mExperienceLabelList[i].text = list[i].nMul.ToString() + "倍经验:" + list[i].strVal + "  " + list[i].strGold;
                }
                // Stores the cost of this multiplier so SetToggleClick can show and check it.
                mGetPrice[i] = list[i].nGold;
            }

        }
        else if (type == 2)
        {
            mGetExperienceLabel.text = "获得修为";
            mLossExpLabel.text = "损失修为";
            for (int i = 0; i < list.Count; i++)
            {
                if (i > 1)
                {
                    mExperienceLabelList[i].text = list[i].nMul.ToString() + "倍满修为:" + list[i].strVal + "  " + list[i].strGold;
                }
                else
                {
                  mExperienceLabelList[i].text = list[i].nMul.ToString() + "倍修为:" + list[i].strVal + "  " + list[i].strGold;
                }
				mGetPrice[i] = list[i].nGold;
            }

        }
       
        mGetExpNumLabel.text = sumNumber.ToString();
        mLossExpNumLabel.text = missNumber.ToString();
        SwitchPanel(1);
    }

    //请求信息成功后 进入每日副本进入界面
    void EnterDailyFB(Stream stream)
    {
        shopType = 3;
        Global.RequestShopItem(shopType);
        DailyCopy.Msg_S_C_CopyInfoList pInfo = Global.ProtoDeserialize<DailyCopy.Msg_S_C_CopyInfoList>(stream);
        List<DailyCopy.sCopyInfo> copyInfoList = pInfo.copyInfoList;

        // Creates one FBList row per copy under mGrid. Rows already in the grid are not removed
        // here.
        foreach (DailyCopy.sCopyInfo data in copyInfoList)
        {
            FBList fbItem = GameObject.Instantiate(mFBList) as FBList;
            fbItem.transform.parent = mGrid.transform;
            fbItem.transform.localScale = Vector3.one;
            fbItem.mFBID = data.strCopyId;
            fbItem.mAwardNameLab.text = data.strAwardName;
            // The level is shown in red when the copy needs a higher level than the character has.
            if (data.nLevel > Global.mInterClient.mMainCharacter.mLevel)
            {
                fbItem.mAwardNameLab.text += " [ff0000]" + data.nLevel + "[-]级";
				fbItem.mLevelLimitLab.text = "[ff0000]" + data.nLevel + "[-]级";
			}
			else
			{
				fbItem.mAwardNameLab.text += " " + data.nLevel + "级";
				fbItem.mLevelLimitLab.text = data.nLevel + "级";
			}
            // Zero remaining entries is shown in red and any positive count in green.
            if (data.nLeftTimes > 0)
            {
                fbItem.mLeftTimesLab.text = "剩余次数：[00ff00]" + data.nLeftTimes + "[-]次";
            }
            else
            {
                fbItem.mLeftTimesLab.text = "剩余次数：[ff0000]" + data.nLeftTimes + "[-]次";
            }
            fbItem.mFBNameLab.text = data.strCopyName;
        }
        // Reposition runs after all rows are parented so the grid lays them out at once.
        mGrid.GetComponent<UIGrid>().Reposition();
        // Example: 5 copies is fewer than 6, so scrolling stays disabled and the rows must fit.
        mscrollView.enabled = copyInfoList.Count < scrollNum ? false : true;
        SwitchPanel(2);
    }
    /// <summary>
    /// 请求副本详细信息 进入副本介绍面板
    /// </summary>
    /// <param name="stream"></param>
    void EnterDetailInfo(Stream stream)
    {
        isAni = false;
        DailyCopy.Msg_S_C_CopyDetailInfo pInfo = Global.ProtoDeserialize<DailyCopy.Msg_S_C_CopyDetailInfo>(stream);
        mCurFBID = pInfo.strCopyId;
        mLeftTimesLab.text = pInfo.nLeftTimes.ToString();
        // The limit arrives in seconds and integer division gives whole minutes, so 150 shows as
        // "2分钟".
        mLimitTimeLab.text = (pInfo.nLimitTime / 60).ToString() + "分钟";

        // The buy button appears only when none of the cost item is owned, and the owned count is
        // then shown in red.
        if (pInfo.nHadItemCount > 0)
        {
            buyPropButton.SetActive(false);
            mPropTips.text = "消耗" + pInfo.strCostItemName + ":" + pInfo.nCostItemCount + "个（拥有" + pInfo.nHadItemCount + "个）";
        }
        else
        {
            buyPropButton.SetActive(true);
            mPropTips.text = "消耗" + pInfo.strCostItemName + ":" + pInfo.nCostItemCount + "个（拥有[ff0000]" + pInfo.nHadItemCount + "[-]个）";
        }

        ShowRewardInfo(pInfo.strCopyId, pInfo.awardItemList);

        SwitchPanel(3);
    }

    /** 进入公共副本 */
    void ParaseOtherFBInfo(Stream stream)
    {
        PublicCopy.Msg_S_C_View_Info pInfo = Global.ProtoDeserialize<PublicCopy.Msg_S_C_View_Info>(stream);
        mFBID = pInfo.nPublicCopyId;
        mFBNameStr = pInfo.strPubilcCopyName;
        mExplain1 = pInfo.strPublicCopyExplain1;
        mExplain2 = pInfo.strPublicCopyExplain2;

        itemID = pInfo.nNeedItemId;
        itemName = pInfo.strItemdName;
        itemNum = pInfo.nNeedItemNum;
        haveItemNum = pInfo.nHaveItemNum;
        mRebornFloor = pInfo.nParam1;
        mCurVIPLevel = pInfo.nParam2;
        mNeedVIPLevel = pInfo.nParam3;
        shopType = pInfo.nParam4;

        switch (mFBID)
        {
            case 1: //八兆皇陵
                EnterBaZheFB();
                break;
            case 2: //转生神殿
                EnterRebornFB();
                break;
            case 3: //未知地带
                EnterUnknownFB();
                break;
            case 4: //赤龙王城
            case 5: //魔冠城
            case 6: //不死城
                EnterBossFamily();
                break;
            case 9://轮回神殿
                EnterLunhuiFB();
                break;
        }
    }

    /// <summary>
    /// itemID stays 0 until a public copy reply sets it, so item changes before that are ignored.
    /// Otherwise the owned count is recounted from the inventory and the tip is refreshed.
    /// </summary>
    void OnItemChange(object param)
    {
        if (itemID != 0)
        {
            haveItemNum = ItemUtil.CountItemNumber(itemID);
            SetBuyPropTip2();
        }
    }
    /// <summary>
    /// 打开副本界面 并将转生副本的按钮置为Active
    /// </summary>
    void EnterRebornFB()
    {
        SwitchTempleFB(1);
        SetRebornFBEnterLimit();
        buyPropButton2.SetActive(true);
        Global.RequestShopItem(shopType);
        mBuyPropButText.text = "购买卷轴";
        mEnterFBButText.text = "进入神殿";
        SetBuyPropTip2();
        mFBName.text = mFBNameStr;
        mFBIntroduce.text = mExplain1;
        ChoseEnterFloor(mRebornFloor);
    }
    /// <summary>
    /// 轮回神殿
    /// </summary>
    void EnterLunhuiFB()
    {
        SwitchTempleFB(1);
        SetLunHuiFBEnterLimit();
        buyPropButton2.SetActive(true);
        Global.RequestShopItem(shopType);
        mBuyPropButText.text = "购买卷轴";
        mEnterFBButText.text = "进入神殿";
        SetBuyPropTip2();
        mFBName.text = mFBNameStr;
        mFBIntroduce.text = mExplain1;
        ChoseEnterFloor(mRebornFloor);
    }
    /// <summary>
    /// 轮回暂未开启
    /// </summary>
    void LunhuiFBDontOpen(Stream stream)
    {
        SwitchTempleFB(3);
        PublicCopy.Msg_S_C_Less_View pInfo = Global.ProtoDeserialize<PublicCopy.Msg_S_C_Less_View>(stream);
        mFBNameStr = pInfo.strCopyName;
        mExplain1 = pInfo.strCoptEcs;
        mFBName.text = mFBNameStr;
        mFBIntroduce.text = mExplain1;
    }
    /// <summary>
    /// 打开副本界面 并将八兆副本的按钮置为Active
    /// </summary>
    void EnterBaZheFB()
    {
        SwitchTempleFB(2);
        buyPropButton2.SetActive(true);
        Global.RequestShopItem(shopType);
        mBuyPropButText.text = "购买卷轴";
        mEnterFBButText.text = "进入皇陵";
        SetBuyPropTip2();
        mFBName.text = mFBNameStr;
        mFBIntroduce.text = mExplain1;
        mExplainContent.text = mExplain2;
    }
    /// <summary>
    /// 进入未知地带
    /// </summary>
    void EnterUnknownFB()
    {
        SwitchTempleFB(2);
        buyPropButton2.SetActive(false);
        mPropTips2.text = "消耗" + itemName + "：[ffd800]" + itemNum + "[-]";
        mEnterFBButText.text = "进入地图";
        mFBName.text = mFBNameStr;
        mFBIntroduce.text = mExplain1;
        mExplainContent.text = mExplain2;
    }
    /// <summary>
    /// 进入除魔令boss城市
    /// </summary>
    void EnterBossFamily()
    {
        SwitchTempleFB(2);
        buyPropButton2.SetActive(false);
        mEnterFBButText.text = "进入地图";
        mFBName.text = mFBNameStr;
        mFBIntroduce.text = mExplain1;
        mExplainContent.text = mExplain2;
    }
    /// <summary>
    /// 0 shows the event entry, 1 the award view, 2 the daily list and 3 the daily detail. Only 3
    /// hides the close button and the temple views. Ids 0 to 2 leave mDailySecondInfo and
    /// mTempleFBs as they were, and any other id changes nothing.
    /// </summary>
    void SwitchPanel(int id)
    {
        switch (id)
        {
            case 0:
                mEnterInfo.SetActive(true);
                mGetAward.SetActive(false);
                mDailyEnterInfo.SetActive(false);
                mOtherFBInfo.SetActive(false);
                closeButton.SetActive(true);
                break;

            case 1:
                mEnterInfo.SetActive(false);
                mGetAward.SetActive(true);
                mDailyEnterInfo.SetActive(false);
                mOtherFBInfo.SetActive(false);
                closeButton.SetActive(true);
                break;
            case 2:
                mEnterInfo.SetActive(false);
                mGetAward.SetActive(false);
                mDailyEnterInfo.SetActive(true);
                mOtherFBInfo.SetActive(false);
                closeButton.SetActive(true);
                break;
            case 3:
                mEnterInfo.SetActive(false);
                mGetAward.SetActive(false);
                mDailyEnterInfo.SetActive(false);
                mOtherFBInfo.SetActive(true);
                mDailySecondInfo.SetActive(true);
                mTempleFBs.SetActive(false);
                closeButton.SetActive(false);
                break;
        }
    }
    /// <summary>
    /// Always shows the public copy container with the temple area. 1 picks the floor-based view, 2
    /// the generic view, and 3 neither, also hiding the buy and enter buttons.
    /// </summary>
    void SwitchTempleFB(int FBID)
    {
        mEnterInfo.SetActive(false);
        mGetAward.SetActive(false);
        mDailyEnterInfo.SetActive(false);
        mOtherFBInfo.SetActive(true);
        mDailySecondInfo.SetActive(false);
        mTempleFBs.SetActive(true);
        closeButton.SetActive(true);
        switch (FBID)
        {
            case 1:
                mRebornTemple.SetActive(true);
                mOtherTemple.SetActive(false);
                break;
            case 2:
                mRebornTemple.SetActive(false);
                mOtherTemple.SetActive(true);
                break;
            case 3://轮回未开启
                mRebornTemple.SetActive(false);
                mOtherTemple.SetActive(false);
                buyPropButton2.SetActive(false);
                mBuyPropButText.gameObject.SetActive(false);
                mEnterFBButton.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// 设置购买副本道具的货币名称
    /// </summary>
    /// <param name="coinID"></param>
    /// <returns></returns>
    string GetCoinName(int coinID)
    {
        switch (coinID)
        {
            case 19000:
                return "金币";
            case 19007:
                return "绑定金币";
            case 19008:
                return "元宝";
            case 19009:
                return "绑定元宝";
            default:
                return string.Empty;
        }
    }

    /// <summary>
    /// Rewriting all eight labels also clears the green markup of a floor highlighted earlier.
    /// </summary>
    void SetRebornFBEnterLimit()
    {
        enterLimit[0].text = limitLab1;
        enterLimit[1].text = limitLab2;
        enterLimit[2].text = limitLab3;
        enterLimit[3].text = limitLab4;
        enterLimit[4].text = limitLab5;
        enterLimit[5].text = limitLab6;
        enterLimit[6].text = limitLab7;
        enterLimit[7].text = limitLab8;
    }

    void SetLunHuiFBEnterLimit()
    {
        enterLimit[0].text = limitLab9;
        enterLimit[1].text = limitLab10;
        enterLimit[2].text = limitLab11;
        enterLimit[3].text = limitLab12;
        enterLimit[4].text = limitLab13;
        enterLimit[5].text = limitLab14;
        enterLimit[6].text = limitLab15;
        enterLimit[7].text = limitLab16;
    }

    /// <summary>
    /// Accepts floors 1 to 8; other values only log an error. Example: floor 3 gives index 2, and
    /// "[beb3a7]转生神殿三层[-][7d7d7d]（转1-转2）[-]" becomes "[00ff00]转生神殿三层（转1-转2）[-]".
    /// </summary>
    void ChoseEnterFloor(int floor)
    {
        if (floor < 1 || floor > 8)
        {
            Debug.LogError("层数不对" + floor);
            return;
        }
        int tmpFloor = floor - 1;
        string text = string.Empty;
        text = enterLimit[tmpFloor].text;
        text = text.Replace("[-]", string.Empty);
        text = text.Replace("[beb3a7]", string.Empty);
        text = text.Replace("[7d7d7d]", string.Empty);
        enterLimit[tmpFloor].text = "[00ff00]" + text + "[-]";
        checkMark[tmpFloor].spriteName = "select_1";
    }
    /// <summary>
    /// 显示神殿副本奖励信息
    /// </summary>
    /// <param name="rewardList"></param>
    void ShowRewardInfo(string fbID, List<DailyCopy.sAwardItem> rewardList)
    {
        if (rewardItemList == null)
        {
            rewardItemList = new List<RewardItem>();
        }

        foreach (RewardItem rewardItem2 in rewardItemList)
        {
            if (rewardItem2.gameObject.activeSelf)
            {
                rewardItem2.gameObject.SetActive(false);
            }
        }

        for (int i = 0; i < rewardList.Count; i++)
        {
            // Lays icons out six per row, 113 apart horizontally and 80 down per row. Entry 7
            // lands at column 1, row 1, so at (113, -80).
            float posX = (i % 6) * 113;
            float posY = -(i / 6) * 80;
            int id = rewardList[i].nItemId;
            if (i < rewardItemList.Count)
            {
                rewardItemList[i].ClearData();
                rewardItemList[i].AutoSetData(id, rewardList[i].nCount.ToString(), false);
                rewardItemList[i].transform.localPosition = new Vector3(posX, posY, 0);
                rewardItemList[i].gameObject.SetActive(true);
            }
            else
            {
                RewardItem rewardItem = GameObject.Instantiate(mDungeonsItem) as RewardItem;
                rewardItem.transform.parent = mRewardGrid.transform;
                rewardItem.transform.localPosition = new Vector3(posX, posY);
                rewardItem.transform.localScale = new Vector3(1f, 1f, 1f);
                rewardItem.AutoSetData(id, rewardList[i].nCount.ToString(), false);
                rewardItemList.Add(rewardItem);
            }
        }
    }

    /// <summary>
    /// Shows the tip and turns the owned count red when it is zero.
    /// </summary>
    void SetBuyPropTip2()
    {
        mPropTips2.gameObject.SetActive(true);
        if (haveItemNum > 0)
        {
            mPropTips2.text = "消耗" + itemName + ":" + itemNum + "个（拥有" + haveItemNum + "个）";
        }
        else
        {
            mPropTips2.text = "消耗" + itemName + ":" + itemNum + "个（拥有[ff0000]" + haveItemNum + "[-]个）";
        }
    }
    /// <summary>
    /// Closes through UIManager by the "dungeonspanel" key.
    /// </summary>
    public void Close()
    {
        Global.UICloseSound();
        UIManager.GetInstance().Close("dungeonspanel");
    }
    //返回上级菜单
    public void GoBack()
    {
        isAni = false;
        SwitchPanel(2);
        PlaySound();
    }
    //进入副本
    public void OnEnterFBButtonClick()
    {
        Copy.Msg_C_S_EnterCopy msg = new Copy.Msg_C_S_EnterCopy();
        msg.strCopyId = mCurFBID;
        Global.SendLuaMsg("CopySystem", (int)ClientSide.MSG_ENTER_COPY, msg);

        PlaySound();
    }
    /// <summary>
    /// 购买副本道具
    /// </summary>
    public void OnBuyPropButton()
    {
        ConfirmWindowParam param;
        param = new ConfirmWindowParam();
        param.text = "花费" + itemPrice + "绑定元宝购买副本卷轴";
        param.clickbutton = BuyScroll;
        param.needSelelctTipControl = false;
        MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
        PlaySound();
    }
    /// <summary>
    /// 其它副本进入按钮
    /// </summary>
    public void OnOtherFBEnterButn()
    {
        if (mFBID == 4)//赤龙王城
        {
            if (mCurVIPLevel < mNeedVIPLevel)
            {
                ConfirmWindowParam param;
                param = new ConfirmWindowParam();
                param.text = "您当前VIP等级不足，是否前去充值";
                param.clickbutton = RechargeButton;
                param.needSelelctTipControl = false;
                param.enterTitle = "充值";
                MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
                return;
            }
        }
        else if (mFBID == 5 || mFBID == 6)//魔冠城、不死城
        {
            if (mCurVIPLevel < mNeedVIPLevel && haveItemNum < itemNum)
            {
                ConfirmWindowParam param;
                param = new ConfirmWindowParam();
                param.text = "您当前" + itemName + "不足，是否前去充值";
                param.clickbutton = RechargeButton;
                param.needSelelctTipControl = false;
                param.enterTitle = "充值";
                MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
                return;
            }
        }
        PublicCopy.Msg_C_S_Enter_Map msg = new PublicCopy.Msg_C_S_Enter_Map();
        msg.nPublicCopyId = mFBID;
        Global.SendLuaMsg("PublicCopy", (int)ClientSide.MSG_ENTER_PUBLIC_COPY, msg);
    }
    /// <summary>
    /// 其它副本购买按钮
    /// </summary>
    public void OnOtherBuyPropButton()
    {
        // The currency name comes from the cached cost id via GetCoinName.
        ConfirmWindowParam param;
        param = new ConfirmWindowParam();
        param.text = "花费" + itemPrice + GetCoinName(priceID) + "购买" + itemName;
        param.clickbutton = OtherFBBuyScroll;
        param.needSelelctTipControl = false;
        MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
        PlaySound();
    }

    /// <summary>
    /// Buys one item, then asks again for the copy details so EnterDetailInfo redraws the owned
    /// count and the buy button.
    /// </summary>
    void BuyScroll(bool result)
    {
        if (result)
        {
            Global.BuyShopItem(shopID, 1); 
            isAni = false;
            DailyCopy.Msg_C_S_GetCopyDetailInfo msg = new DailyCopy.Msg_C_S_GetCopyDetailInfo();
            msg.strCopyId = mCurFBID;
            Global.SendLuaMsg("DailyCopy", (int)ClientSide.MSG_GET_COPY_SHOW_INFO, msg);         
        }
    }
    //购买元宝不足确认提示
    void OtherFBBuyScroll(bool result)
    {
        if (result)
        {
            if (itemPrice > Global.mInterClient.mMainCharacter.mVCoin)
            {
                if (Global.HasRecharge()==false)
                {
                    return;
                }
                else
                {
                    string recharge = "很抱歉，您的元宝不足";
                    ConfirmWindowParam param;
                    param = new ConfirmWindowParam();
                    param.text = recharge;
                    param.clickbutton = RechargeButton;
                    param.needSelelctTipControl = false;
                    param.enterTitle = "充值";
                    MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
                    return;
                }
            }
            else
            {
                Global.BuyShopItem(shopID, 1);
                isAni = false;
            }
        }
        PlaySound();
    }

    /// <summary>
    /// 领取全民征讨奖励
    /// </summary>
    public void OnGetAwardButtonClick()
    {
		// mCurPrice is set only by SetToggleClick and stays 0 until a multiplier is picked, in
		// which case this check passes.
		if (mCurPrice > Global.mInterClient.mMainCharacter.mVCoin)
		{
			string recharge = "很抱歉，您的元宝不足";
			ConfirmWindowParam param;
			param = new ConfirmWindowParam();
			param.text = recharge;
			param.clickbutton = RechargeButton;
			param.needSelelctTipControl = false;
			param.enterTitle = "充值";
			MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
			return;
		}

        DefenseCattle.Msg_C_S_GetAward msg = new DefenseCattle.Msg_C_S_GetAward();
        msg.nMul = mAwardMulti;
        Global.SendLuaMsg("DefenseCattle", (int)ClientSide.SEND_GET_AWARD, msg);
        // Closes right after sending, without waiting for the server's reply.
        Close();
        PlaySound();
    }
    //充值按钮
    public void RechargeButton(bool result)
    {
        if (result)//跳转到充值界面
        {
            FullShieldWindowMsg temp = new FullShieldWindowMsg("开服活动", null, "充值");
            UIManager.GetInstance().Open("afmenu", temp);
        }
    }
    /// <summary>
    /// 全民征讨一键完成
    /// </summary>
    public void AKeyToComplete()
    {
		// A known price shows a confirm window first. With -1 the request is sent at once.
		if (mCurFinishPrice != -1)
		{
			string str = "是否花费[ff0000]" + mCurFinishPrice + "元宝[-]一键完成";
			ConfirmWindowParam param;
			param = new ConfirmWindowParam();
			param.text = str;
			param.clickbutton = AKeyToComplete1;
			param.needSelelctTipControl = false;
			MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
		}
		else
		{
			Global.SendLuaMsg("DefenseCattle", (int)ClientSide.SEND_START_ONE_KEY_FINISH, string.Empty);
		}
        PlaySound();
    }

    /// <summary>
    /// Rechecks mVCoin against the price when the user confirms, since the amount may have changed
    /// while the window was open.
    /// </summary>
    private void AKeyToComplete1(bool state)
    {
        if (state)
        {
			if (Global.mInterClient.mMainCharacter.mVCoin < mCurFinishPrice)
			{
				string recharge = "很抱歉，您的元宝不足";
				ConfirmWindowParam param;
				param = new ConfirmWindowParam();
				param.text = recharge;
				param.clickbutton = RechargeButton;
				param.needSelelctTipControl = false;
				param.enterTitle = "充值";
				MsgDispatch.SendMsg((uint)STGGlobalCmd.CREATE_CONFIRM_WINDOW, param, false);
			}
			else
			{
		        Global.SendLuaMsg("DefenseCattle", (int)ClientSide.SEND_START_ONE_KEY_FINISH, string.Empty);
			}
        }
    }
    /// <summary>
    /// The eight button handlers map to multipliers 1 to 8.
    /// </summary>
    public void OnButton1Click()
    {
        SetToggleClick(1);
    }

    public void OnButton2Click()
    {
        SetToggleClick(2);
    }

    public void OnButton3Click()
    {
        SetToggleClick(3);
    }

    public void OnButton4Click()
    {
        SetToggleClick(4);
    }

    public void OnButton5Click()
    {
        SetToggleClick(5);
    }

    public void OnButton6Click()
    {
        SetToggleClick(6);
    }

    public void OnButton7Click()
    {
        SetToggleClick(7);
    }

    public void OnButton8Click()
    {
        SetToggleClick(8);
    }
    
    /// <summary>
    /// Expects num from 1 to 8. Button 3 sets the multiplier to 3 and the price to mGetPrice[2].
    /// </summary>
    private void SetToggleClick(int num)
    {
        mAwardMulti = num;
		mCurPrice = mGetPrice[num - 1];
        PlaySound();
    }

    void PlaySound()
    {
        Global.OpenCloseSound();
    }
    /// <summary>
    /// Returns the text between a leading tag of target.Length-1 characters and the first target,
    /// and cuts msg to what follows. Example: msg "[button]Go_F_1[/button]rest" with target
    /// "[/button]": idx 14 gives "[button]Go_F_1[/button]", dropping 8 characters leaves
    /// "Go_F_1[/button]", dropping the last 9 leaves "Go_F_1", and msg becomes "rest".
    /// </summary>
    private string getBeginText(ref string msg, string target)
    {
        int idx = msg.IndexOf(target);
        string str = msg.Substring(0, idx + target.Length);
        str = str.Substring(target.Length - 1);
        str = str.Substring(0, str.Length - target.Length);
        msg = msg.Substring(idx + target.Length);
        return str;
    }

    /// <summary>
    /// Returns everything before target and leaves msg starting at target. Example: "12,13?_x" with
    /// "?_" returns "12,13" and leaves "?_x".
    /// </summary>
    private string splitTo2(ref string msg, string target)
    {
        int idx = msg.IndexOf(target);
        string str = msg.Substring(0, idx);
        msg = msg.Substring(idx);
        return str;
    }

    /// <summary>
    /// Empty pieces are skipped, so "101,,102," gives [101, 102]. A non-numeric piece throws from
    /// int.Parse.
    /// </summary>
    private List<int> getItemIds(string msg)
    {
        List<int> ret = new List<int>();
        var strs = msg.Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);
        foreach (var str in strs)
        {
            ret.Add(int.Parse(str));
        }
        return ret;
    }

    /// <summary>
    /// Consumes one button per pass until msg starts with "?_", so that marker must follow the last
    /// button or the loop keeps reading.
    /// </summary>
    private List<DungeonsButton> getButtonList(ref string msg)
    {
        List<DungeonsButton> ret = new List<DungeonsButton>();
        while (!msg.StartsWith("?_"))
        {
            string btnStr = getBeginText(ref msg, "[/button]");
            DungeonsButton btn = getButton(btnStr);
            ret.Add(btn);
        }
        return ret;
    }

    /// <summary>
    /// Name, function and type are required and the type must parse as an int. "Go_F_1_tip" gives
    /// name Go, function F, type 1 and guide "tip". Because empty entries are dropped, an empty
    /// field shifts the later fields down by one.
    /// </summary>
    private DungeonsButton getButton(string buttonStr)
    {
        string[] strs = buttonStr.Split(new char[] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
        DungeonsButton ret = new DungeonsButton();
        ret.mButtonName = strs[0];
        ret.mFunctionName = strs[1];
        ret.mButtonType = int.Parse(strs[2]);
        if (strs.Length >= 4)
        {
            ret.mGuideStr = strs[3];
        }
        if (strs.Length >= 5)
        {
            ret.param1 = strs[4];
        }
        if (strs.Length >= 6)
        {
            ret.param2 = strs[5];
        }
        return ret;
    }

    /// <summary>
    /// Marks that this panel requested the guide, so CloseGuide acts only in that case.
    /// </summary>
    bool mHasGuide = false;
    /// <summary>
    /// Creates the guide only if no GuideTip instance exists yet, which avoids a second overlay.
    /// </summary>
    private void LoadGuide()
    {
        mHasGuide = true;
        if (GuideTip.Instance == null)
            InitGuide();
    }
    private void InitGuide()
    {
        // Loads the prefab from Resources, parents it under the window manager, and scales it by
        // the orthographic size alone, without the uiFactor used in Start.
        GameObject original = Resources.Load("GuideTips/GuideTips", typeof(GameObject)) as GameObject;
        GameObject guide = GameObject.Instantiate(original) as GameObject;
        guide.transform.parent = AfWindowMgr.Instance.transform;
        TransformUtil.SetScale(guide.transform, UICamera.mainCamera.orthographicSize);
        guide.transform.localPosition = Vector3.zero;
    }

    private void CloseGuide()
    {
        if (mHasGuide)
        {
            mHasGuide = false;
            if (GuideTip.Instance != null)
            {
                GuideTip.Instance.CloseGuide(false);
            }
        }
    }

    private void AdjustButtonPosition(int btnCount)
    {
    }

    private void ShowButton(List<DungeonsButton> mButtonList)
    {
    }

    bool isCutingTime = false;
    /// <summary>
    /// Static and shared by all instances. OnDestroy writes the countdown end time here in seconds.
    /// </summary>
    private static long mSaveSecond = 0;
    /// <summary>
    /// Leaves mCutingSecond unchanged when no character exists, or when the character's level is
    /// below mButton5Param2 and the reborn level is 0. mButton5Param2 must then hold an integer
    /// string, or int.Parse throws.
    /// </summary>
    IEnumerator DelayCutTime(int second)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null)
        {
            yield break;
        }
        else
        {
            if (Global.mInterClient.mMainCharacter.mLevel < int.Parse(mButton5Param2) && Global.mInterClient.mMainCharacter.mRebornLevel == 0)
            {
                yield break;
            }
        }
        isCutingTime = true;
        mCutingSecond = second;
        isCutingTime = false;
    }
}
