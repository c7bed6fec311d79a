/*
 * Drives the minimap corner of the HUD. A 0.2-second repeating call writes the tracked target's
 * logic coordinates, and a coroutine pushes the battery percentage every 120 seconds. A pick-up
 * arrow collapses or expands the icon strip through a flipped sprite and a reversible scale tween.
 * While enabled it listens on the shared message dispatcher and binds red-point badge objects to
 * named keys in the notice system, unbinding them on disable. Most public Click/Open/Activity
 * methods are UI callbacks that open the "afmenu" window with a key string, often clearing that
 * key's badge, and a leave-scene flow asks for confirmation before flying out.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;	//DoTween命名空间  如果需要在代码里写代码片段，就写上这句声明

public class LittleMap : MonoBehaviour
{

    /// <summary>
    /// Looked up by the scene object name "AF_Recieve" in Awake and again in Init if still null;
    /// GameObject.Find returns null when no active object has that name, and GetComponent on that
    /// null would then throw.
    /// </summary>
    private Recieve m_recieve;
    public UILabel Label_Coordinate;
    public UILabel Label_MapName;
    public UILabel isSafeAreaLabel;
    public UISprite PickUpButton;                            //展开按钮按钮  
    public GameObject IconsObj;

    /// <summary>
    /// Played forward when the strip collapses and in reverse when it expands; SetPickUpButtonState
    /// is the only place in this class that plays it.
    /// </summary>
    public TweenScale IconTweenScale;


    /// <summary>
    /// OnEnable reads indexes 0 through 14, so the array needs at least 15 entries or registration
    /// throws IndexOutOfRangeException.
    /// </summary>
    public GameObject[] RedPoints;
    public HDTSController _HDTSController;

    public List<GameObject> AllIconGameObjects = new List<GameObject>();
    private Vector3 DefaultPos;

    public UILabel mOnlineLabel;
    public GameObject mOnlineTimeObj;
    public GameObject mLeaveButton;
    public GameObject mLeaveTips;
    public GameObject inOutMap;
    public UITexture ChouJiangTexture;
    public UILabel leaveFBTip;

    /// <summary>
    /// When true, ClickLeaveButton also shows a guide tip on the confirm button; SureLeaveFB (on
    /// confirm) and CancelTips set it back to false.
    /// </summary>
    public bool LeaveGuide = false;
    public bool ShowRightTop = true;
    void OnEnable()
    {
        // OnDisable passes the same three handler methods to RemoveListener, pairing each
        // registration made here.
        ZalvaNo.MsgDispatch.AddListener(ZalvaNo.MsgDispatch.MSG_TYPE.COUNT_DOWN, Process_COUNT_DOWN);
        ZalvaNo.MsgDispatch.AddListener(ZalvaNo.MsgDispatch.MSG_TYPE.ENABLE_WND, OnEnableWindow);
        ZalvaNo.MsgDispatch.AddListener(ZalvaNo.MsgDispatch.MSG_TYPE.NPC_TALK_WND, OnNpcTalkWindow);

        // Each key binds one badge object by index, so this order fixes which RedPoints slot
        // belongs to which key.
        Global.uiMsgReceive.mNoticeSystem.Register("寻宝", RedPoints[0]);
        Global.uiMsgReceive.mNoticeSystem.Register("每日必做", RedPoints[1]);
        Global.uiMsgReceive.mNoticeSystem.Register("福利", RedPoints[2]);
        Global.uiMsgReceive.mNoticeSystem.Register("精彩活动", RedPoints[3]);
        Global.uiMsgReceive.mNoticeSystem.Register("开服狂欢", RedPoints[4]);
        Global.uiMsgReceive.mNoticeSystem.Register("超级投资", RedPoints[5]);
        Global.uiMsgReceive.mNoticeSystem.Register("BOSS", RedPoints[6]);
        Global.uiMsgReceive.mNoticeSystem.Register("神将", RedPoints[7]);
        Global.uiMsgReceive.mNoticeSystem.Register("皇城战", RedPoints[8]);
        Global.uiMsgReceive.mNoticeSystem.Register("七日狂欢", RedPoints[9]);
        Global.uiMsgReceive.mNoticeSystem.Register("每日充值", RedPoints[10]);
        Global.uiMsgReceive.mNoticeSystem.Register("首充豪礼", RedPoints[11]);
        Global.uiMsgReceive.mNoticeSystem.Register("1元礼包", RedPoints[12]);
        Global.uiMsgReceive.mNoticeSystem.Register("特戒", RedPoints[13]);
        Global.uiMsgReceive.mNoticeSystem.Register("经验炼制", RedPoints[14]);

        // After registration these keys are switched on with OtherType, so their badges are set to
        // show on every enable until the matching click handler removes them with
        // RedPointIdType.Remove.
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "首充豪礼", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "每日充值", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "七日狂欢", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "开服狂欢", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "1元礼包", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "超级投资", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "精彩活动", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "尊贵特权", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "特戒", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.OtherType, "经验炼制", true);

    }
    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(ZalvaNo.MsgDispatch.MSG_TYPE.COUNT_DOWN, Process_COUNT_DOWN);
        ZalvaNo.MsgDispatch.RemoveListener(ZalvaNo.MsgDispatch.MSG_TYPE.ENABLE_WND, OnEnableWindow);
        ZalvaNo.MsgDispatch.RemoveListener(ZalvaNo.MsgDispatch.MSG_TYPE.NPC_TALK_WND, OnNpcTalkWindow);

        Global.uiMsgReceive.mNoticeSystem.Cancel("寻宝");
        Global.uiMsgReceive.mNoticeSystem.Cancel("每日必做");
        Global.uiMsgReceive.mNoticeSystem.Cancel("福利");
        Global.uiMsgReceive.mNoticeSystem.Cancel("精彩活动");
        Global.uiMsgReceive.mNoticeSystem.Cancel("开服狂欢");
        Global.uiMsgReceive.mNoticeSystem.Cancel("神将");
        Global.uiMsgReceive.mNoticeSystem.Cancel("皇城战");
        Global.uiMsgReceive.mNoticeSystem.Cancel("BOSS");
        Global.uiMsgReceive.mNoticeSystem.Cancel("首充豪礼");
        Global.uiMsgReceive.mNoticeSystem.Cancel("每日充值");
        Global.uiMsgReceive.mNoticeSystem.Cancel("七日狂欢");
        Global.uiMsgReceive.mNoticeSystem.Cancel("寄售");
        Global.uiMsgReceive.mNoticeSystem.Cancel("1元礼包");
        Global.uiMsgReceive.mNoticeSystem.Cancel("超级投资");
        Global.uiMsgReceive.mNoticeSystem.Cancel("特戒");

        // Stops a pending offline-experience destroy timer so it does not fire while the map is
        // disabled.
        CancelInvoke("OffLineExDestory");
    }
    /// <summary>
    /// True while the icon strip is expanded; every toggle path goes through SetPickUpButtonState
    /// so the sprite flip and the tween follow this flag.
    /// </summary>
    bool isShowButton = true;
    // Use this for initialization
    void Awake()
    {
        m_recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
        // First call is immediate, then every 0.2 seconds, i.e. five refreshes a second.
        InvokeRepeating("ShowmCoordinate", 0f, 0.2f);
        // Starts in the danger-area text until something calls SetIsSafeAreaLabel; [ff0000]...[-]
        // is NGUI colour markup for red.
        SetIsSafeAreaLabel("[ff0000]危险区域[-]");
    }

    public List<Transform> AllIcons = new List<Transform>();
    public List<GameObject> AllNumObj = new List<GameObject>();
    public List<UILabel> AllNumLabel = new List<UILabel>();
    public List<UISprite> SpecialIcon = new List<UISprite>();

    static public bool mapEmergy = false;
    /// <summary>
    /// Static, so shared by every instance; Init sets it back to 0.
    /// </summary>
    static public int OffDeadTime = 0;
    /// <summary>
    /// Resets per-map state: hides the size-changing icons and badge numbers, zeroes both counters,
    /// reacquires the receiver if missing and restarts the battery loop. StopCoroutine with a
    /// string only stops coroutines started with the same string, which is why StartCoroutine also
    /// uses the name; repeated Init calls therefore leave a single battery loop running.
    /// </summary>
    public void Init()
    {
        HideCouldChangeIcon();
        OffDeadTime = 0;
        OnlineTimeDelay = 0;
        if (m_recieve == null)
        {
            m_recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
        }

        StopCoroutine("UpdateBattery");
        StartCoroutine("UpdateBattery");
    }

    /// <summary>
    /// Loops until stopped: reads the SDK battery percentage, hands it to the game panel
    /// controller, then waits 120 seconds, so the first reading goes out as soon as the coroutine
    /// starts.
    /// </summary>
    IEnumerator UpdateBattery()
    {
        float BPower = 0f;
        while (true)
        {
            BPower = SDKApi.getBatteryPercent();
            UIMsgReceive.instance._GamePanelController.UpdateBattery(BPower);
            yield return new WaitForSeconds(120f);
        }
    }
    /// <summary>
    /// With a target it shows its logic position as "X,Y", e.g. 120 and 45 give "120,45". Without
    /// one it blanks both labels and hides the leave button; this method never shows the button
    /// again.
    /// </summary>
    void ShowmCoordinate()
    {
        if (DisplayMap.mTarget != null)
        {
            Label_Coordinate.text = DisplayMap.mTarget.mLogicPositionX.ToString() + "," + DisplayMap.mTarget.mLogicPositionY.ToString();
        }
        else
        {
            Label_Coordinate.text = string.Empty;
            Label_MapName.text = string.Empty;
            mLeaveButton.SetActive(false);
        }
    }

    public void SetMapName(string mapname)
    {
        Label_MapName.text = mapname;
    }

    public void SetIsSafeAreaLabel(string saftArealable)
    {
        isSafeAreaLabel.text = saftArealable;
    }

    private void Process_COUNT_DOWN(object param)
    {
    }
    private void OnEnableWindow(object param)
    {
    }
    /// <summary>
    /// Static; written by window 74 messages and read by Activity_CZHL, where empty means no hot
    /// button was found.
    /// </summary>
    public static string mHotButton = string.Empty;
    public static Dictionary<int, int> mActivityNum = new Dictionary<int, int>();
    /// <summary>
    /// The param must be a Dictionary&lt;object, object&gt; holding "windowid" and "talkid" as
    /// boxed ints and "msg" as a string; a missing key throws KeyNotFoundException and a wrong type
    /// throws InvalidCastException. Window ids other than 60, 74 and 75 are ignored.
    /// </summary>
    private void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dictionParam = (Dictionary<object, object>)param;
        int WindowId = (int)dictionParam["windowid"];
        int TalkId = (int)dictionParam["talkid"];
        string Msg = (string)dictionParam["msg"];
        
        switch (WindowId)
        {
            case 60:
                HandleWindowid_60(dictionParam);
                break;
            // Only the text before the first '?' is read. It is split on '#' and the first segment
            // skipped; each later segment with at least five '_' fields whose fifth is "hot" sets
            // mHotButton to its first field, so the last match wins. Example: "x#a_b_c_d_hot#e?z"
            // gives "a". A message without '?' or without a match leaves mHotButton empty.
            case 74:
                mHotButton = string.Empty;
                if (Msg.Contains("?"))
                {
                    Msg = Msg.Split('?')[0];
                    if (Msg.Contains("#"))
                    {
                        string[] args = Msg.Split('#');
                        if (args.Length > 1)
                        {
                            for (int i = 1; i < args.Length; i++)
                            {
                                if (!string.IsNullOrEmpty(args[i]) && args[i].Contains("_") && args[i].Split('_').Length > 4)
                                {
                                    string mType = args[i].Split('_')[4];
                                    if (mType == "hot")
                                    {
                                        mHotButton = args[i].Split('_')[0];
                                    }
                                }
                            }
                        }
                    }
                }
                break;
            // Acts only for talk id 99 with a '?' in the message. The part before '?' is parsed as
            // the model id; int.TryParse writes 0 when parsing fails, so the preset 11 is replaced
            // and 0 is used.
            case 75:
                if (TalkId == 99)
                {
                    if (Msg.Contains("?"))
                    {
                        Msg = Msg.Split('?')[0];
                        int ShenQiModelId = 11;
                        int.TryParse(Msg, out ShenQiModelId);
                        // If the current window already shows the "神器" menu the id is dispatched
                        // as a message to it; otherwise the menu is opened on that tab with the
                        // id.
                        if (AfWindowMgr.Instance != null && AfWindowMgr.Instance.curWindow != null && AfWindowMgr.Instance.curWindow.curMainMenu == "神器")
                        {
                            ZalvaNo.MsgDispatch.SendMsg(ZalvaNo.MsgDispatch.MSG_TYPE.SHENQI_RANDOM_TABEL, ShenQiModelId);
                        }
                        else
                        {
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神器", null, ShenQiModelId));
                        }
                    }
                }
                break;
        }
    }
    /// <summary>
    /// 点击野外箭头的任务
    /// </summary>
    public void ClickPickupButton()
    {
        IconsShowOrHide();
    }
    public List<GameObject> SpecialButton = new List<GameObject>();
    /// <summary>
    /// BOSS按钮
    /// </summary>
    public void ClickBossButton()
    {
        if (Global.CheckFunActive("BOSS", true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("BOSS", null, 0));
        }
    }
    /// <summary>
    /// 商城按钮
    /// </summary>
    public void ClickMallButton()
    {
        Global.mInterClient.VcoinShopList(0,0);
    }
    /// <summary>
    /// 精彩活动
    /// </summary>
    public void ClickWonderfulActivityButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("精彩活动", null));
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "精彩活动", true);
    }
    /// <summary>
    /// 开服狂欢
    /// </summary>
    public void ClickServerActivityButton()
    {
        #region 翻倍活动
        // NextServerACOPN is stored on the shared receiver before the request goes out, so it is
        // already set when message 100 is sent on channel "OpenServerAct".
        NextOpenPanel nextPanel = new NextOpenPanel();
        string panelName = "特惠礼包";     //特惠礼包（转生财神）
        nextPanel.NextPanelName = panelName;
        nextPanel.OpenNextPanel = true;
        Global.uiMsgReceive.NextServerACOPN = nextPanel;
        OpenServerActPacketMsg.Msg_C_S_Activities_Zklb_LingQu msg;
        msg = new OpenServerActPacketMsg.Msg_C_S_Activities_Zklb_LingQu();
        Global.SendLuaMsg<OpenServerActPacketMsg.Msg_C_S_Activities_Zklb_LingQu>("OpenServerAct", 100, msg);
        
        #endregion

        // Besides its own badge, this also clears the "单笔充值1" key, which OnEnable does not
        // register to a badge object.
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "开服狂欢", true);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "单笔充值1", true);
    }
    /// <summary>
    /// 单笔充值
    /// </summary>
    public void ClickOneRechargeButton()
    {
        Global.Alert("单笔充值已移置开服活动中。。。。。。");
    }
    /// <summary>
    /// 每日充值
    /// </summary>
    public void ClickEveryDayRechargeButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("每日充值", null));
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "每日充值", true);
    }
    /// <summary>
    /// 7天活动
    /// </summary>
    public void Click7DayActivityButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("七日狂欢", null));

        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "七日狂欢", true);
    }
    /// <summary>
    /// 游戏福礼
    /// </summary>
    public void ClickRewaredHallButton()
    {
        // Opens the first entry, in array order, whose function check passes, then stops; if none
        // passes, nothing opens.
        string[] fuliButtons = new string[] { "七日登录", "签到奖励", "在线奖励", "等级礼包", "超值理财","活跃度", "离线奖励", "激活码兑换" };

        for (int i = 0; i < fuliButtons.Length; i++)
        {
            if (Global.CheckFunActive(fuliButtons[i], false))
            {
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(fuliButtons[i], null));
                break;
            }
        }
    }
    /// <summary>
    /// 首冲豪礼
    /// </summary>
    public void ClickFirstRechargeButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("首充", null));
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "首充豪礼", true);
    }
    /// <summary>
    /// 经验炼制
    /// </summary>
    public void ClickExpRefine()
    {
        // The badge is removed even when the function check fails and no panel opens.
        if (Global.CheckFunActive("经验炼制", true))
        {
            UIManager.GetInstance().OpenCommon("exprefineuipanel");
        }
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "经验炼制", true);
    }
    /// <summary>
    /// 寄售按钮
    /// </summary>
    public void ClickConsignmentButton()
    {
        Global.Alert("制作中。。。。。。");
    }
    /// <summary>
    /// 神将按钮
    /// </summary>
    public void ClickGodGeneralButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神将", null));
    }
    public void ClickCommonActivityButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("日常活动", null));
    }
    /// <summary>
    /// 皇城战
    /// </summary>
    public void ClickEmperorActivityButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("皇城战", null));
    }
    /// <summary>
    /// 寻宝
    /// </summary>
    public void ClickTreasureHuntButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("寻宝", null));
    }
    /// <summary>
    /// 1元礼包
    /// </summary>
    public void ClickYiYuanlibaoButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("1元礼包", null));
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "1元礼包", true);
    }
    /// <summary>
    /// 成长基金
    /// </summary>
    public void ClickServerOpenFundButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("超级投资", null));
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "超级投资", true);
    }
    /// <summary>
    /// 特戒
    /// </summary>
    public void ClickSpecialRingButton()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("特戒", null));
        Global.uiMsgReceive.mNoticeSystem.SetStatus(Tools.RedPointIdType.Remove, "特戒", true);
    }

    /// <summary>
    /// 隐藏展开或者隐藏
    /// </summary>
    private void IconsShowOrHide()
    {
        isShowButton = !isShowButton;
        SetPickUpButtonState();
    }

    private void IconsShow()
    {
        isShowButton = true;
        SetPickUpButtonState();
    }

    private void IconHide()
    {
        isShowButton = false;
        SetPickUpButtonState();
    }

    /// <summary>
    /// Collapsed (isShowButton false) leaves the arrow unflipped and plays the tween forward;
    /// expanded flips it horizontally and plays the tween in reverse.
    /// </summary>
    private void SetPickUpButtonState()
    {
        if (!isShowButton)
        {
            PickUpButton.flip = UIBasicSprite.Flip.Nothing;
        }
        else
        {
            PickUpButton.flip = UIBasicSprite.Flip.Horizontally;
        }

        if (!isShowButton)
        {
            IconTweenScale.PlayForward();
        }
        else
        {
            IconTweenScale.PlayReverse();
        }
    }

    /// <summary>
    /// Acts only on a change: showButton false collapses an expanded strip, true expands a
    /// collapsed one, and a request that matches the current state does nothing, so the tween is
    /// not replayed.
    /// </summary>
    public void PickUpMapPanel(bool showButton = false)
    {
        if (isShowButton && !showButton)
        {
            IconHide();
        }
        else if (!isShowButton && showButton)
        {
            IconsShow();
        }
    }

    //打开世界地图
    public void OnClickOpenMap()
    {
        NpcMap();
    }

    /// <summary>
    /// 隐藏可能改变大小的icon
    /// </summary>
    private void HideCouldChangeIcon()
    {
        // Indexes 1, 2, 6, 7, 8 and 9 are hidden; index 5 is hidden when config.SongShen is true
        // and shown otherwise; all other indexes keep their current state. Indexes beyond Count
        // are never reached.
        for (int i = 0; i < AllIcons.Count; i++)
        {
            if (i == 1 || i == 2 || i == 6 || i == 7 || i == 8 || i == 9)
            {
                AllIcons[i].gameObject.SetActive(false);
            }
            if (i == 5)
            {
                if (config.SongShen)
                {
                    AllIcons[i].gameObject.SetActive(false);
                }
                else
                {
                    AllIcons[i].gameObject.SetActive(true);
                }
            }
        }

        // Every badge number label is cleared and every number object hidden, along with the
        // online timer.
        foreach (UILabel item in AllNumLabel)
        {
            item.text = string.Empty;
        }

        foreach (GameObject item in AllNumObj)
        {
            item.SetActive(false);
        }
        mOnlineTimeObj.SetActive(false);
    }

    /// <summary>
    /// Seconds left in the online countdown, decremented once per SetOnlineTime call.
    /// </summary>
    int OnlineTimeDelay = 0;
    /// <summary>
    /// Colour cycle position, 0 to 6.
    /// </summary>
    int mOnlineTimeColor = 0;

    /// <summary>
    /// Decrements first, so the label shows the time left after this tick. A positive value is
    /// shown as mm:ss, e.g. 125 gives m = 2, s = 125 - 120 = 5, "02:05"; values of 6000 or more
    /// give three minute digits. Each tick also advances the colour through seven Color32 values,
    /// wrapping from 6 back to 0. At zero or below it cancels its own repeating invoke by name and
    /// hides the timer.
    /// </summary>
    private void SetOnlineTime()
    {
        OnlineTimeDelay--;
        if (OnlineTimeDelay > 0)
        {
            mOnlineTimeObj.SetActive(true);
            int m = 0;
            int s = 0;
            string mStr = string.Empty;
            string sStr = string.Empty;
            if (OnlineTimeDelay < 60)
            {
                m = 0;
                mStr = "00";
            }
            else
            {
                m = OnlineTimeDelay / 60;
                mStr = m > 9 ? m.ToString() : "0" + m;
            }
            s = OnlineTimeDelay - m * 60;
            sStr = s > 9 ? s.ToString() : "0" + s;
            mOnlineLabel.text = mStr + ":" + sStr;

            mOnlineTimeColor++;
            mOnlineTimeColor = mOnlineTimeColor > 6 ? 0 : mOnlineTimeColor;

            switch (mOnlineTimeColor)
            {
                case 0:
                    mOnlineLabel.color = new Color32(255, 0, 0, 255);
                    break;
                case 1:
                    mOnlineLabel.color = new Color32(255, 102, 0, 255);
                    break;
                case 2:
                    mOnlineLabel.color = new Color32(12, 0, 255, 255);
                    break;
                case 3:
                    mOnlineLabel.color = new Color32(255, 0, 240, 255);
                    break;
                case 4:
                    mOnlineLabel.color = new Color32(252, 255, 0, 255);
                    break;
                case 5:
                    mOnlineLabel.color = new Color32(0, 255, 0, 255);
                    break;
                case 6:
                    mOnlineLabel.color = new Color32(0, 255, 222, 255);
                    break;
                default:
                    break;
            }
        }
        else
        {
            CancelInvoke("SetOnlineTime");
            mOnlineTimeObj.SetActive(false);
        }
    }
    /// <summary>
    /// Asks for confirmation through the TIPS_WND_NORMAL message with SureLeaveFB as the callback.
    /// </summary>
    public void ClickLeaveButton()//退出副本的箭头
    {
        ConfirmWindowParam md;
        md = new ConfirmWindowParam();
        md.text = "你要退出该场景吗?";
        md.clickbutton = new ConfirmWindow.OKorCancle(SureLeaveFB);
        md.needSelelctTipControl = false;
        ZalvaNo.MsgDispatch.SendMsg(ZalvaNo.MsgDispatch.MSG_TYPE.TIPS_WND_NORMAL, md);
        if (LeaveGuide)
        {
            #region 帮助提示
            // A GuideTip is loaded from Resources, parented to the window manager and scaled by
            // the UI camera's orthographic size only when none exists yet; the existing or new one
            // is then pointed at the "1_OK" child of mLeaveTips.
            if (GuideTip.Instance == null)
            {
                GameObject GuideTips = Resources.Load("GuideTips/GuideTips", typeof(GameObject)) as GameObject;
                GameObject Tip = GameObject.Instantiate(GuideTips);
                Tip.transform.parent = AfWindowMgr.Instance.transform;
                Tip.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1);
                Tip.transform.localPosition = Vector3.zero;
            }
            GuideTip.Instance.ShowGuide(mLeaveTips.transform.Find("1_OK"), "kuang", 190, 70, 2, this.gameObject, "SureLeaveFB", null, "点击确定", 200, 2, false);
            #endregion
        }
    }
    /// <summary>
    /// Only a true result acts: it clears LeaveGuide, closes any guide tip and sends Fly to leave
    /// the scene; false does nothing.
    /// </summary>
    public void SureLeaveFB(bool result)
    {
        if (result)
        {
            LeaveGuide = false;
            if (GuideTip.Instance != null)
            {
                GuideTip.Instance.CloseGuide();
            }
            Global.mInterClient.Fly("any", 0, 0, 1, string.Empty, 10);
        }
    }
    /// <summary>
    /// Clears the guide flag, closes any guide tip and hides the leave tips object.
    /// </summary>
    public void CancelTips()
    {
        LeaveGuide = false;
        if (GuideTip.Instance != null)
        {
            GuideTip.Instance.CloseGuide();
        }
        mLeaveTips.SetActive(false);
    }

    //活动大厅
    /// <summary>
    /// 每日必做
    /// </summary>
    public void Activity_RC()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("每日必做", null,null, "menu_others"));
    }

    /// <summary>
    /// 开服活动
    /// </summary>
    public void Activity_CZHL()
    {
        // Opens the menu only when window 74 left no hot button; otherwise the click does nothing.
        if (string.IsNullOrEmpty(mHotButton))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
    }
    /// <summary>
    /// 签到奖励
    /// </summary>
    public void Activity_FuLi()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("签到奖励", null));
    }

    /// <summary>
    /// 特惠礼包（转生财神）
    /// </summary>
    public void Activity_THLB()
    {
        // Reads the enabled window id list and opens the first valid entry in a fixed order:
        // "至尊会员", then "终极技能", "成长基金", "升级必备", "宝石大礼包". If "8元神兵" is valid once "至尊会员" is not, it
        // logs and returns before checking the rest, so nothing opens. The as cast yields null
        // when the stored value is not a List<int>.
        List<int> lists = Global.mInterClient.mEnable_Window["windownid"] as List<int>;
        if (AfWindowMgr.CheckActivityMenuValid("至尊会员", lists))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("至尊会员", null, null, "menu_others"));
        }
        else
        {
            if (AfWindowMgr.CheckActivityMenuValid("8元神兵", lists))
            {
                Debug.LogError("屏蔽8元神兵");
                return;
            }
            else
            {
                if (AfWindowMgr.CheckActivityMenuValid("终极技能", lists))
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("终极技能", null, null, "menu_others"));
                }
                else
                {
					if (AfWindowMgr.CheckActivityMenuValid("成长基金", lists))
					{
						UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("成长基金", null, null, "menu_others"));
					}
					else
					{
						if (AfWindowMgr.CheckActivityMenuValid("升级必备", lists))
						{
							UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("升级必备", null, null, "menu_others"));
						}
						else
						{
							if (AfWindowMgr.CheckActivityMenuValid("宝石大礼包", lists))
							{
								UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("宝石大礼包", null, null, "menu_others"));
							}
						}
					}
                }
            }
        }
    }

    /// <summary>
    /// 寻宝活动
    /// </summary>
    public void Activity_XunBao()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("寻宝", null));
    }
    
    /// <summary>
    /// 打开折扣商城
    /// </summary>
    private void OpenDiscountShopping()
    {
        Debug.LogError("屏蔽8元神兵");
    }
    /// <summary>
    /// 打开抽奖活动
    /// </summary>
    public void OpenChouJiang()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("抽奖", null));
    }

    /// <summary>
    /// 打开神豪榜
    /// </summary>
    public void OpenRMBRanking()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神壕榜", null));
    }
    /// <summary>
    /// 打开经验炼制对话
    /// </summary>
    public void OpenExpRefine()
    {
        Global.mInterClient.IconTalk("expRefine", string.Empty, "100");
    }
  
    /// <summary>
    /// 消费回馈
    /// </summary>
    private void Activity_XFHD()
    {
    }

    /// <summary>
    /// 点击地图
    /// </summary>
    public void NpcMap()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("地图", null));
    }
    /// <summary>
    /// 打开神器神甲
    /// </summary>
    public void OpenShenQiShenJia()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神器",null, "神符","menu_shenqisystem"));
    }

    /// <summary>
    /// 打开绝技
    /// </summary>
    public void OpenZhongJiJiNeng()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("终极技能", null, null, "menu_others"));
    }

    /// <summary>
    /// 打开七日目标
    /// </summary>
    public void OpenSevenDayTarget()
    {
        Debug.Log("七日目标");
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("七日目标", null));
    }

    /// <summary>
    /// 打开邮件
    /// </summary>
    public void OpenEmail()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("Email", null));
    }

    /// <summary>
    /// 打开限时活动
    /// </summary>
    public void OpenXianShiHuoDong()
    {
        Global.mInterClient.IconTalk("czhd", string.Empty, "100");
    }
    /// <summary>
    /// 点击首冲
    /// </summary>
    public void OpenChaozhilibao()
    {
        Debug.LogError("屏蔽首充");
    }
    /// <summary>
    /// 开始挂机
    /// </summary>
    public void OpenOnline()
    {
        Global.mInterClient.CountDownFinish();
    }
    /// <summary>
    /// 打开商城
    /// </summary>
    public void OpenMall()
    {
        Global.mInterClient.VcoinShopList(0, 0);
    }
    /// <summary>
    /// 打开或者关闭声音
    /// </summary>
    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

	void HandleWindowid_60(Dictionary<object, object> windowparam)
	{
		// Reads talkid and msg with the same casts as OnNpcTalkWindow, so the same key and type
		// rules apply.
		int talkid = (int)windowparam["talkid"];
		string msg = (string)windowparam["msg"];

		if (talkid == 0)
        {
			string[] buttonArr = msg.Split(new char[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries);
        }
	}
    /// <summary>
    /// 离线经验自动销毁
    /// </summary>
    /// <param name="time"></param>
    public void OffLineEXAutoDestory(float time)
    {
        CancelInvoke("OffLineExDestory");
        Invoke("OffLineExDestory", time);
    }

    /// <summary>
    /// When the timer fires it alerts the player and sends icon talk "lxgj" with "100".
    /// </summary>
    private void OffLineExDestory()
    {
        Global.Alert("对不起，离线经验已销毁，请珍惜下次领取时间！");
        Global.mInterClient.IconTalk("lxgj", string.Empty, "100");
    }

    public void OffLineEXAutoDestoryCancel()
    {
        CancelInvoke("OffLineExDestory");
    }
}
