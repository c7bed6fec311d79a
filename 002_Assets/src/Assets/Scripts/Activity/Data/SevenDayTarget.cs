/*
 * Drives a seven-day goal panel whose content comes from server text messages on the NPC talk
 * channel and is cached in local files by version. Start sends the first request, and
 * OnNpcTalkWindow then routes each reply by talk id. The init reply fills the lock, box, point and
 * count strings and starts the countdown. Version replies either reuse the cache or ask for fresh
 * data, and data replies rebuild the left buttons and reward boxes. Clicking a left button builds
 * the top row, and clicking a top button starts a per-button version, data and reward-state
 * exchange that fills the right-hand goal list.
 */
using System;
using System.IO;
using System.Text;

using System.Collections.Generic;
using ZalvaNo;


using UnityEngine;
using Object = UnityEngine.Object;

/// <summary>
/// 七日目标控制类
/// </summary>
public class SevenDayTarget : MonoBehaviour
{
    /// <summary>
    /// 左边按钮滚动框
    /// </summary>
    public UIPanel mLButtonClip;
    /// <summary>
    /// 右侧目标区域滚动框
    /// </summary>
    public UIPanel mDragClip;

    /// <summary>
    /// 左上角标题
    /// </summary>
    public UILabel mTitleLabel;
    /// <summary>
    /// 活动剩余时间
    /// </summary>
    public UILabel mTimeLabel;

    /// <summary>
    /// 箱子预制
    /// </summary>
    public GameObject mBoxPrefab;
    /// <summary>
    /// 右侧目标预制
    /// </summary>
    public GameObject mDragPrefab;
    /// <summary>
    /// 左侧按钮预制
    /// </summary>
    public GameObject mLButtonPrefab;
    /// <summary>
    /// 上侧按钮预制
    /// </summary>
    public GameObject mTButtonPrefab;
    /// <summary>
    /// 下侧进度条对象
    /// </summary>
    public GameObject mProGressObj;

    /// <summary>
    /// 左侧按钮父对象
    /// </summary>
    public Transform mLButtonTran;
    /// <summary>
    /// 上侧按钮父对象
    /// </summary>
    public Transform mTButtonTran;
    /// <summary>
    /// 右侧对象父对象
    /// </summary>
    public Transform mDragTran;
    /// <summary>
    /// 箱子父对象
    /// </summary>
    public Transform mBoxTran;

    /// <summary>
    /// 进度数字
    /// </summary>
    public UILabel mProGressLabel;
    /// <summary>
    /// 进度条
    /// </summary>
    public UISprite mProGressSprite;

    /// <summary>
    /// 当前持有积分
    /// </summary>
    public int mPoint;
    /// <summary>
    /// Point value of the last reward box, read in CreatBoxs. It is the bar's full length, and
    /// while it is zero every fill ratio stays 0.
    /// </summary>
    private int MaxPoint;
    /// <summary>
    /// 如果正在刷新，需要刷新到的积分
    /// </summary>
    private int UpToPoint;

    //活动剩余时间
    private int mTime;

    //当前选中的左侧按钮ID（从0开始）
    public int LButtonState = -1;
    //当前选中的上侧按钮
    public int TButtonState = -1;



    //按钮或目标锁定锁定状态
    private string LockParam = "0000000";
    //领取箱子状态
    private string BoxParam = "0000";
    //每个按钮下目标的完成数量
    //左侧按钮个数@上侧按钮目标个数
    private string NumParam = string.Empty;



    //本地保存
    private string VerFileName = "version.txt";
    //服务器活动总版本号，数据保存后再写入本地
    private string NetVersion = string.Empty;
    /// <summary>
    /// Holds the whole-activity data string. GetLocalVer trusts the version file only while this
    /// file also exists.
    /// </summary>
    private string ParamFileName = "7daygoal.txt";
    /// <summary>
    /// Directory for all cache files: the two fixed names above, plus per-button files named by the
    /// top button ID followed by ver.txt or param.txt.
    /// </summary>
    private string LocalSavePath = config.APP_Path + "/cache/data/7daygoal/";


    //实例化的箱子对象
    private List<SDTButton> AllBoxes = new List<SDTButton>();
    //实例化的按钮对象
    private List<SDTButton> AllLButtons = new List<SDTButton>();
    /// <summary>
    /// Top buttons of the selected left button. The list is rebuilt on each left-button change, and
    /// its index equals the button's position index.
    /// </summary>
    private List<SDTButton> AllTButtons = new List<SDTButton>();
    //实例化的进度对象
    private List<SDTDragObj> AllDragObjs = new List<SDTDragObj>();

    //网络接收和本地保存时的参数对应关系表
    private Dictionary<string, string> ButtonParam = new Dictionary<string, string>();
    /// <summary>
    /// Server version per top button ID. GetTBVer records it here, and SaveNetButtonParam writes it
    /// to disk once GetTBDate has that button's data.
    /// </summary>
    private Dictionary<string, string> NetButtonVersion = new Dictionary<string, string>();


    //接收NPC对话消息
    void OnEnable() { MsgDispatch.AddListener((int)MainCmd.MSG_NPC_WINDOW_TALK, OnNpcTalkWindow); }
    //断开
    void OnDisable() { MsgDispatch.RemoveListener((int)MainCmd.MSG_NPC_WINDOW_TALK, OnNpcTalkWindow); }

    /// <summary>
    /// Sends the opening request. Everything else is built from the replies arriving through
    /// OnNpcTalkWindow, whose listener OnEnable has already added because Unity runs OnEnable
    /// before Start.
    /// </summary>
    void Start()
    {
        Global.mInterClient.IconTalk("daygoals", string.Empty, "102");
    }

    //接收处理函数
    private void OnNpcTalkWindow(object param)
    {
        // The payload must be a dictionary holding windowid, talkid and msg. A missing key or a
        // different value type throws here.
        Dictionary<object, object> dic = (Dictionary<object, object>)param;
        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        string msg = (string)dic["msg"];
        // Only window 35 is handled; messages for other windows are ignored.
        if (windowid == 35)
        {
            // Talk ids strictly between 120 and 1000 name a single box. FreshBox receives the id
            // as boxid and sets that box's state from msg.
            if (talkid > 120 && talkid < 1000)
            {
                //更新对应宝箱的可否领取状态
                FreshBox(msg, talkid);
            }
            else
            {
                switch (talkid)
                {
                    case (int)sevenday.SRLoadParam.sevenday_loadok:
                        break;
                    //更新锁定领取状态
                    case (int)sevenday.SRLoadParam.sevenday_updatalockparam:
                        FreshParam(msg);
                        break;
                    //更新版本号
                    case (int)sevenday.SRLoadParam.sevenday_getver:
                        GetNetVer(msg);
                        break;
                    //读取数据
                    case (int)sevenday.SRLoadParam.sevenday_getdate:
                        GetMainDate(msg);
                        break;
                    //接收

                    case (int)sevenday.SRLoadParam.sevenday_init:
                        {
                            // Text after the first '?' is dropped, as in every handler. The rest
                            // splits on '#': first LockParam_BoxParam_pointsAndCounts, then the
                            // seconds left. Example: "1100000_0100_120@3;2;@1;0;#3600" sets mPoint
                            // 120 and NumParam "3;2;@1;0;", and starts a one-hour countdown.
                            msg = msg.Split('?')[0];
                            string[] totalmsg = msg.Split('#');
                            if (totalmsg.Length > 0)
                            {
                                string[] lockmsg = totalmsg[0].Split('_');
                                if (lockmsg.Length > 0)
                                {
                                    //左侧按钮领取锁定状态
                                    LockParam = lockmsg[0];
                                    if (lockmsg.Length > 1)
                                    {
                                        //宝箱领取状态
                                        BoxParam = lockmsg[1];
                                        if (lockmsg.Length > 2)
                                        {
                                            string[] points = lockmsg[2].Split('@');
                                            if (points.Length > 0)
                                            {
                                                int tempvalue = 0;
                                                // mPoint is set directly from the first '@' field;
                                                // text that is not a number leaves it at 0.
                                                int.TryParse(points[0], out mPoint);

                                                // Removing the leading points field and its '@'
                                                // leaves one '@' group per left button. Each group
                                                // is a ';' list of per-top-button counts, read by
                                                // GetButtonNum.
                                                NumParam = lockmsg[2].Replace(points[0] + "@", string.Empty);
                                            }
                                        }
                                    }
                                }
                                if (totalmsg.Length > 1)
                                {  //活动剩余时间
                                    // A zero, negative or unparsable time leaves the label as it
                                    // is and starts no countdown.
                                    int.TryParse(totalmsg[1], out mTime);
                                    if (mTime > 0) SetTimeLabel();
                                }
                            }

                            // The follow-up request is sent whether or not the message parsed.
                            Global.mInterClient.IconTalk("daygoals", string.Empty, "100");
                        }
                        break;
                    case (int)sevenday.SRLoadParam.sevenday_boxupdata:
                        FreshBox(msg);
                        break;
                    //左侧按钮
                    default:
                        // The remaining ids pack a top button ID and an action: the last digit
                        // selects the case, and the other digits form the ID. Example: talk id
                        // 1231 gives digit 1 and ID "123". Click_TButton, GetTBVer and
                        // CreatDragObjs build outgoing talk ids the same way, appending 0, 1 or 2
                        // to the ID.
                        switch (talkid % 10)
                        {
                            //接收按钮版本号
                            case (int)sevenday.SR_BUTTON_PARAM.sevenday_topbutton_getver:
                                GetTBVer(talkid.ToString(), msg);
                                break;
                            //接收按钮对应的进度
                            case (int)sevenday.SR_BUTTON_PARAM.sevenday_topbutton_getdate:
                                GetTBDate(talkid.ToString(), msg);
                                break;
                            //接收奖励是否已领取
                            case (int)sevenday.SR_BUTTON_PARAM.sevenday_rbutton_getrewardstate:
                                // Reward states carry no button ID, so they are applied to
                                // whatever goal objects currently exist.
                                GetRBDate(msg);
                                break;
                        }
                        break;
                }
            }
        }
    }

    /// <summary>
    /// 开启活动倒计时
    /// </summary>
    private void SetTimeLabel()
    {
        // Restyles and moves the label for the countdown, then restarts the one-second timer.
        // Cancelling first keeps repeated init replies from stacking several timers.
        mTimeLabel.fontSize = 24;
        mTimeLabel.pivot = UIWidget.Pivot.Right;
        mTimeLabel.transform.localPosition = new Vector3(600, 240, 0);
        CancelInvoke("StartCountTime");
        InvokeRepeating("StartCountTime", 0, 1f);
    }
    //每秒调用一次刷新剩余时间
    private void StartCountTime()
    {
        // Each tick subtracts one second before formatting, so the first tick, fired immediately,
        // already shows one second less. Example: 90061 seconds becomes 90060, shown as 1 day and
        // 01:01:00.
        if (mTime > 0)
        {
            mTime--;
            int day = mTime / (24 * 3600);
            int hour = mTime % (24 * 3600) / 3600;
            int minute = mTime % (24 * 3600) % 3600 / 60;
            int second = (mTime % (24 * 3600) % 3600) % 60;

            string hourlabel = hour.ToString();
            // Hours, minutes and seconds are padded to two digits; days are not padded.
            if (hour < 10) hourlabel = "0" + hourlabel;
            string minutelable = minute.ToString();
            if (minute < 10) minutelable = "0" + minutelable;
            string secondlable = second.ToString();
            if (second < 10) secondlable = "0" + secondlable;
            mTimeLabel.text = "[00ff00]活动倒计时: [-][ff0000]" + day.ToString() + "天" + hourlabel + ":" + minutelable + ":" + secondlable + "[-]";
        }
        else
        {
            // Once the count is used up, the value is clamped to 0, the timer stops and the label
            // switches to the ended text.
            mTime = 0;
            CancelInvoke("StartCountTime");
            mTimeLabel.text = "[ff0000]活动已结束![-]";
        }
    }


    //获取服务器活动总版本号
    private void GetNetVer(string msg)
    {

        // Compares the server's total version with the cached one. A newer server version is kept
        // in NetVersion and the full data is requested; otherwise the cached data string is built
        // straight into the UI. GetLocalVer gives 0 without both cache files, so with an empty
        // cache a server version of 0 builds from an empty string and nothing appears.
        msg = msg.Split('?')[0];
        int netver = 0;
        int.TryParse(msg, out netver);

        if (netver > GetLocalVer())
        {
            // Kept in memory only; GetMainDate writes it to disk after the data file it belongs
            // to.
            NetVersion = msg;

            Global.mInterClient.IconTalk("daygoals", string.Empty, "101");
        }
        else
        {
            InitParam(GetLocalJson());
        }
    }
    //获取服务器活动版本号
    private void GetTBVer(string button, string msg)
    {
        // Same scheme per top button. The ID is the talk id without its last digit, a newer server
        // version is kept in NetButtonVersion and the button data is requested with ID+"1",
        // otherwise the cached button data builds the goal list.
        msg = msg.Split('?')[0];
        int netver = 0;
        int.TryParse(msg, out netver);

        string ID = button.Substring(0, button.Length - 1);

        if (netver > GetLocalButtonVer(ID))
        {
            if (NetButtonVersion.ContainsKey(ID))
            {
                NetButtonVersion[ID] = msg;
            }
            else
            {
                NetButtonVersion.Add(ID, msg);
            }
            string sendtalkid = ID + "1";


            Global.mInterClient.IconTalk("daygoals", string.Empty, sendtalkid);
        }
        else
        {
            // With no cached data for this ID, CreatDragObjs receives an empty string and leaves
            // the current list untouched.
            CreatDragObjs(ID, GetLocalButtonParam(ID));
        }
    }


    //获取服务器活动数据
    private void GetMainDate(string msg)
    {
        // The server data overwrites the cache file first. The version file is written only if
        // GetNetVer recorded a newer version, and then the same string builds the UI.
        msg = msg.Split('?')[0];
        SaveNetParam(LocalSavePath + ParamFileName, msg);
        if (!string.IsNullOrEmpty(NetVersion))
        {
            SaveNetParam(LocalSavePath + VerFileName, NetVersion);
        }
  
        InitParam(msg);
    }
    //获取服务器按钮数据
    private void GetTBDate(string button, string msg)
    {
        msg = msg.Split('?')[0];

        string ID = button.Substring(0, button.Length - 1);
        if (ButtonParam.ContainsKey(ID))
        {
            ButtonParam[ID] = msg;
        }
        else
        {
            ButtonParam.Add(ID, msg);
        }
        // Both the version and the data for this ID are saved before building, so a later GetTBVer
        // with an unchanged version can use the cache.
        SaveNetButtonParam(ID);


        CreatDragObjs(ID, ButtonParam[ID]);
    }
    //获取服务器发送的右键数据
    private void GetRBDate(string msg)
    {
        msg = msg.Split('?')[0];
        // States are matched to goal objects by position: the i-th comma field goes to the i-th
        // entry of AllDragObjs. Extra fields are ignored, and objects beyond the field count keep
        // their state. A message with no comma is ignored entirely, even when only one goal
        // exists.
        if (!string.IsNullOrEmpty(msg) && msg.Contains(","))
        {
            string[] param = msg.Split(',');
            for (int i = 0; i < AllDragObjs.Count; i++)
            {
                if (param.Length > i)
                {
                    AllDragObjs[i].ChangeRBState(param[i]);
                }
            }

            // Sorting after the update moves the goals into order by their new state.
            PaiXu();
        }
    }
    //将放置的按钮排序
    private void PaiXu()
    {
        //进度条排序
        for (int i = 0; i < AllDragObjs.Count; i++)
        {
            // Exchange sort ascending by isYLQ: for each slot i, every later entry is compared
            // with the one currently in slot i and smaller ones are swapped in. List entries and
            // local positions are both swapped, so on-screen order keeps matching list order.
            // Example: values 1,0,2,0 end as 0,0,1,2.
            for (int j = i; j < AllDragObjs.Count; j++)
            {
                // Both entries are read again on every j, so after a swap the comparisons continue
                // against the new occupant of slot i.
                SDTDragObj center = AllDragObjs[i];
                SDTDragObj next = AllDragObjs[j];
                if (center.isYLQ > next.isYLQ)
                {
                    Vector3 newLocal = center.transform.localPosition;
                    center.transform.localPosition = next.transform.localPosition;
                    next.transform.localPosition = newLocal;
                    AllDragObjs[i] = next;
                    AllDragObjs[j] = center;
                }
            }
        }
    }

    /// <summary>
    /// 初始化参数
    /// </summary>
    private void InitParam(string msg)
    {
        // Expects at least title#leftButtons, so a string without '#', such as the empty result
        // for a missing cache file, changes nothing. The left-button part is a flat '_' list,
        // taken three fields per button and regrouped as "a_b_c#". A trailing group with fewer
        // than three fields is dropped: "A_B_C_D_E_F_G" becomes "A_B_C#D_E_F#". The third part, if
        // present, lists the reward boxes.
        if (!string.IsNullOrEmpty(msg) && msg.Contains("#"))
        {
            string[] totalmsg = msg.Split('#');
            if (totalmsg.Length > 0)
            {
                //左上标题
                mTitleLabel.text = totalmsg[0];
                if (totalmsg.Length > 1)
                {
                    //左侧按钮数据
                    string leftbutton = totalmsg[1];
                    string[] leftlist = leftbutton.Split('_');
                    string barleftlist = string.Empty;
                    for (int i = 0; i <= leftlist.Length - 3; i += 3)
                    {
                        string buttonstring = string.Empty;
                        for (int j = i; j < i + 3; j++)
                        {
                            if (leftlist.Length > j)
                            {
                                // The first field of each group is added as is, and the next two
                                // get a '_' prefix.
                                if (j % 3 == 0)
                                {
                                    buttonstring += leftlist[j];
                                }
                                else
                                {
                                    buttonstring += "_" + leftlist[j];
                                }
                            }
                        }
                        barleftlist += buttonstring + "#";

                    }
                    CreatLeftButtons(barleftlist);
                    if (totalmsg.Length > 2)
                    {
                        //进度条
                        CreatBoxs(totalmsg[2]);
                    }
                }
            }
        }
    }
    /// <summary>
    /// 创建左侧按钮
    /// </summary>
    private void CreatLeftButtons(string leftbutton)
    {
        // Rebuilds the left column from the '#' entries; the empty entry after the trailing '#' is
        // skipped but still takes an index. Each button gets the LockParam character at its index
        // as its state, or "0" when LockParam is shorter. It also gets the sum of its counts from
        // NumParam.
        if (!string.IsNullOrEmpty(leftbutton) && leftbutton.Contains("#"))
        {
            ClearLeftButtons();
            string[] buttonlist = leftbutton.Split('#');
            char[] lockvalue = LockParam.ToCharArray();
            for (int i = 0; i < buttonlist.Length; i++)
            {

                if (!string.IsNullOrEmpty(buttonlist[i]))
                {
                    GameObject obj = (GameObject)Object.Instantiate(mLButtonPrefab);
                    obj.transform.parent = mLButtonTran;
                    obj.transform.localScale = Vector3.one;
                    // Buttons are stacked 81 units apart, going down by index.
                    obj.transform.localPosition = new Vector3(0, -i * 81, 0);
                    SDTButton button = obj.GetComponent<SDTButton>();
                    AllLButtons.Add(button);
                    string tempstate = "0";
                    if (lockvalue.Length > i)
                    {
                        tempstate = lockvalue[i].ToString();
                    }
                    button.SetDate(i, this, "LB", buttonlist[i], tempstate);
                    button.GetNum(GetButtonNum(i));
                }
            }
            UIScrollView obj1 = mLButtonTran.GetComponent<UIScrollView>();
            if (obj1 != null)
            {
                // Scrolling is turned on only when there are more than seven buttons; with seven
                // or fewer the column stays fixed.
                if (AllLButtons.Count > 7)
                {
                    obj1.enabled = true;
                }
                else
                {
                    obj1.enabled = false;
                }
            }
            // Resets the scroll offset and clip, so a rebuilt column starts at its top.
            SetLeftButtonsClip();
        }
    }
    /// <summary>
    /// 创建上侧按钮
    /// </summary>
    private void CreatTopButtons(string topbutton)
    {
        // Needs at least one '_'. A single entry without one builds nothing and leaves the old top
        // row in place. Buttons go left to right, 170 units apart, all with state "0". Each shows
        // the NumParam count for the selected left button and its own top index.
        if (!string.IsNullOrEmpty(topbutton) && topbutton.Contains("_"))
        {
            ClearTopButtons();
            string[] buttonlist = topbutton.Split('_');
            for (int i = 0; i < buttonlist.Length; i++)
            {
                if (!string.IsNullOrEmpty(buttonlist[i]))
                {
                    GameObject obj = (GameObject)Object.Instantiate(mTButtonPrefab);
                    obj.transform.parent = mTButtonTran;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = new Vector3(i * 170, 0, 0);
                    SDTButton button = obj.GetComponent<SDTButton>();
                    AllTButtons.Add(button);
                    button.SetDate(i, this, "TB", buttonlist[i], "0");
                    button.GetNum(GetButtonNum(LButtonState, i));
                }
            }
        }
    }
    /// <summary>
    /// 创建放置到右侧的目标
    /// </summary>
    private void CreatDragObjs(string topbuttonid, string dragparam)
    {
        // Builds one goal object per non-empty '@' entry, then requests their reward states with
        // topbuttonid+"2", which GetRBDate handles. Data without '@' leaves the current list and
        // sends no request.
        if (!string.IsNullOrEmpty(dragparam) && dragparam.Contains("@"))
        {
            ClearDragObjs();
            string[] dragbutton = dragparam.Split('@');
            for (int i = 0; i < dragbutton.Length; i++)
            {
                if (!string.IsNullOrEmpty(dragbutton[i]))
                {
                    GameObject obj = (GameObject)Object.Instantiate(mDragPrefab);
                    // Objects are named from 1 and stacked 130 units apart.
                    obj.name = (i + 1).ToString();
                    obj.transform.parent = mDragTran;
                    obj.transform.localScale = Vector3.one;
                    obj.transform.localPosition = new Vector3(0, -i * 130, 0);
                    SDTDragObj drag = obj.GetComponent<SDTDragObj>();
                    AllDragObjs.Add(drag);
                    drag.SetDate(dragbutton[i]);
                }
            }
            string sendtalkid = topbuttonid + "2";

            Global.mInterClient.IconTalk("daygoals", string.Empty, sendtalkid);
            SetDragClip();
        }
    }
    //点击左侧按钮
    public void Click_LButton(SDTButton button)
    {
        // Clicking the button that is already selected does nothing. Otherwise every left button
        // refreshes its look after LButtonState changes. The top row is then rebuilt from the
        // second comma field of the button's content; content without a comma throws on that
        // index.
        if (LButtonState != button.mIndex)
        {
            LButtonState = button.mIndex;
            foreach (SDTButton sdtbutton in AllLButtons)
            {
                sdtbutton.ChangeLTBState();
            }
            string topbuttonlist = button.mContent.Split(',')[1];
            CreatTopButtons(topbuttonlist);
        }
    }
    //点击上侧按钮
    public void Click_TButton(SDTButton button)
    {
        // The top row repeats the same selection logic. A request is sent only when the content
        // has a ';' and at least two parts, as the button's ID with "0" appended.
        if (TButtonState != button.mIndex)
        {
            TButtonState = button.mIndex;
            foreach (SDTButton sdtbutton in AllTButtons)
            {
                sdtbutton.ChangeLTBState();
            }
            if (!string.IsNullOrEmpty(button.mContent) && button.mContent.Contains(";"))
            {
                string[] centerstate = button.mContent.Split(';');
                if (centerstate.Length > 1)
                {
                    string sendtalkid = button.mID.ToString() + "0";

                    Global.mInterClient.IconTalk("daygoals", string.Empty, sendtalkid);
                }
            }
        }
    }
    //创建单个宝箱
    private void CreatBoxs(string msg)
    {
        // MaxPoint comes from the first comma field of the last non-empty entry, not from the
        // largest one, and the bar is shown with it before any box is built.
        if (!string.IsNullOrEmpty(msg) && msg.Contains("@"))
        {
            string[] boxlist = msg.Split('@');
            if (boxlist.Length > 0) 
            {
                for (int i = boxlist.Length - 1; i >= 0; i--)
                {
                    if (!string.IsNullOrEmpty(boxlist[i]))
                    {
                        string barpoint = boxlist[i].Split(',')[0];
                        int.TryParse(barpoint, out MaxPoint);
                        ShowDownProgress();

                        break;
                    }
                }
                // Old boxes are cleared only after MaxPoint is set, so the bar's scale is up to
                // date when the new boxes are positioned.
                ClearBoxes();
                char[] boxvalue = BoxParam.ToCharArray();
                for (int i = 0; i < boxlist.Length; i++)
                {
                    if (!string.IsNullOrEmpty(boxlist[i]) && boxlist[i].Contains(","))
                    {
                        string[] box = boxlist[i].Split(',');
                        int pointnum = 0;
                        int.TryParse(box[0], out pointnum);
                        GameObject obj = (GameObject)Object.Instantiate(mBoxPrefab);
                        obj.transform.parent = mBoxTran;
                        obj.transform.localScale = Vector3.one;
                        float pianyi = 0;
                        // Each box sits along the bar at its share of MaxPoint, clamped to the
                        // end. Example: with MaxPoint 100 and a bar 500 wide, a box at 40 points
                        // goes to x 200 and one at 150 points to x 500.
                        if (MaxPoint > 0)
                        {
                            pianyi = (float)pointnum / (float)MaxPoint;
                            if (pianyi > 1) pianyi = 1;
                        }
                        obj.transform.localPosition = new Vector3(pianyi * mProGressSprite.width, 0, 0);
                        SDTButton button = obj.GetComponent<SDTButton>();
                        AllBoxes.Add(button);
                        // The state is the BoxParam character at the entry's index, or "D" when
                        // BoxParam is shorter. The index counts every '@' entry, including skipped
                        // ones.
                        string boxstate = "D";
                        if (boxvalue.Length > i)
                        {
                            boxstate = boxvalue[i].ToString();
                        }
                        button.SetDate(i, this, "Box", boxlist[i], boxstate);
                    }
                }
            }
        }
    }
    //显示进度条
    private void ShowDownProgress()
    {
        // The bar fills by scaling its x from 0 to 1 with mPoint/MaxPoint. Points above MaxPoint
        // still show in the label, but the bar stops at full.
        mProGressLabel.text = "[ff0000]" + mPoint.ToString() + "[-] / " + MaxPoint.ToString();
        float pianyi = 0;
        if (MaxPoint > 0)
        {
            pianyi = (float)mPoint / (float)MaxPoint;
            if (pianyi > 1) pianyi = 1;
        }
        mProGressSprite.transform.localScale = new Vector3(pianyi, 1, 1);
        mProGressObj.SetActive(true);
    }
    //刷新领取状态
    private void FreshParam(string msg)
    {
        // A claim reply. The part before '_' is a goal ID matched against each goal's ButtonMSG,
        // and the part after it is the points gained. The ID must hold 'w', then 't', then 'b',
        // otherwise Substring throws; the digits between them are the 1-based left and top button
        // numbers. Example: "w2t3b…" with 15 points adds 15 to left button 2 and top button 3. It
        // also animates the bar up by 15 and lowers that NumParam count by 15.
        msg = msg.Split('?')[0];
        if (!string.IsNullOrEmpty(msg))
        {
            string[] backmsg = msg.Split('_');
            if (backmsg.Length > 0)
            {
                //修改右侧目标领取状态
                FreshRBState(backmsg[0]);
                if (backmsg.Length > 1)
                {
                    //修改进度
                    int point = 0;
                    int.TryParse(backmsg[1], out point);
                    // The target is mPoint plus the gain; mPoint itself only rises step by step in
                    // ProGressAnim.
                    FreshProGressBar(mPoint + point);
                    int leftnum=0;
                    int rightnum=0;
                    int freshindex = backmsg[0].IndexOf("w");
                    int freshindex1 = backmsg[0].IndexOf("t");
                    string leftnum1 = backmsg[0].Substring(freshindex + 1, freshindex1 - freshindex - 1);
                    int.TryParse(leftnum1, out leftnum);                  

                    for (int i = 0; i < AllLButtons.Count; i++)
                    {
                        if (i + 1 == leftnum)
                        {
                            AllLButtons[i].FreshNum(point);
                            break;
                        }
                    }
                    freshindex = backmsg[0].IndexOf("t");
                    freshindex1 = backmsg[0].IndexOf("b");

                    string rightnum1 = backmsg[0].Substring(freshindex + 1, freshindex1 - freshindex - 1);
                    int.TryParse(rightnum1, out rightnum);
                    for (int i = 0; i < AllTButtons.Count; i++)
                    {

                        if (i + 1 == rightnum)
                        {
                            AllTButtons[i].FreshNum(point);
                            break;
                        }
                    }
                    SaveNumParam(leftnum, rightnum, point);
                }
            }
        }
    }
    /// <summary>
    /// Marks the first goal whose ButtonMSG equals the ID with state "O;" and re-sorts. With no
    /// match, only the sort runs.
    /// </summary>
    private void FreshRBState(string id)
    {

        for (int i = 0; i < AllDragObjs.Count; i++)
        {
            if (AllDragObjs[i].ButtonMSG == id)
            {
                AllDragObjs[i].ChangeRBState("O;");
                break;
            }
        }
        PaiXu();
    }
    /*
     *说明：
     * 为了满足动画刷新需要，根据全局变量判断是否刷新，临时保存需要刷新的目标，
     * 然后通过动画专程传入数值刷新
     */
    private void FreshProGressBar(int topoint)
    {
        // A lower target is applied at once, and a higher one runs ProGressAnim every 0.025 s. An
        // equal target only stops a running animation. Because the running animation is cancelled
        // first, a new claim during an animation continues from the mPoint already reached.
        UpToPoint = topoint;
        CancelInvoke("ProGressAnim");
        if (UpToPoint < mPoint)
        {
            float pianyi = 0;
            if (MaxPoint > 0)
            {
                pianyi = (float)UpToPoint / (float)MaxPoint;
                if (pianyi > 1) pianyi = 1;
            }
            mProGressLabel.text = "[ff0000]" + UpToPoint.ToString() + "[-] / " + MaxPoint.ToString();
            mProGressSprite.transform.localScale = new Vector3(pianyi, 1, 1);
            mPoint = UpToPoint;
        }
        else if (UpToPoint > mPoint)
        {
            InvokeRepeating("ProGressAnim", 0, 0.025f);
        }
    }
    //进度条动画调用
    private void ProGressAnim()
    {
        // Adds one point per tick, so a gain of 15 takes 15 ticks. On the final tick the label and
        // bar are set to the target and every box state is reapplied from BoxParam. On earlier
        // ticks, only a box whose BoxPoint equals the current point is refreshed, so boxes update
        // as the bar reaches them.
        mPoint++;
        float pianyi = 0;
        if (mPoint >= UpToPoint)
        {
            CancelInvoke("ProGressAnim");
            if (MaxPoint > 0)
            {
                pianyi = (float)UpToPoint / (float)MaxPoint;
                if (pianyi > 1) pianyi = 1;
            }
            mProGressLabel.text = "[ff0000]" + UpToPoint.ToString() + "[-] / " + MaxPoint.ToString();
            mProGressSprite.transform.localScale = new Vector3(pianyi, 1, 1);
            mPoint = UpToPoint;
            FreshAllBox();
        }
        else
        {
            if (MaxPoint > 0)
            {
                pianyi = (float)mPoint / (float)MaxPoint;
                if (pianyi > 1) pianyi = 1;
            }
            mProGressLabel.text = "[ff0000]" + mPoint.ToString() + "[-] / " + MaxPoint.ToString();
            mProGressSprite.transform.localScale = new Vector3(pianyi, 1, 1);
            // As in CreatBoxs, the box's list index selects its BoxParam character, with "D"
            // beyond its length.
            char[] boxvalue = BoxParam.ToCharArray();
            for (int i = 0; i < AllBoxes.Count; i++)
            {
                if (AllBoxes[i].BoxPoint == mPoint)
                {
                    string boxstate = "D";
                    if (boxvalue.Length > i)
                    {
                        boxstate = boxvalue[i].ToString();
                    }
                    AllBoxes[i].SetBoxState(boxstate);
                    break;
                }
            }
        }
    }
    /// <summary>
    /// 刷新进度条上的宝箱
    /// </summary>
    private void FreshBox(string msg, int boxid = (int)sevenday.BoxID.BoxID)
    {
        // When boxid is above the BoxID value, only the box with that mID gets msg as its state.
        // With the default, msg replaces BoxParam as a whole and shows only when CreatBoxs or the
        // bar animation next applies box states.
        msg = msg.Split('?')[0];

        if (boxid > (int)sevenday.BoxID.BoxID)
        {
            foreach (SDTButton button in AllBoxes)
            {
                if (button.mID == boxid)
                {
                    button.SetBoxState(msg);
                    break;
                }
            }
        }
        else
        {
            BoxParam = msg;
        }
    }
    /// <summary>
    /// 刷新所有箱子
    /// </summary>
    private void FreshAllBox()
    {
        // Reapplies BoxParam to the boxes character by character in list order; boxes past its
        // length get "D".
        char[] boxvalue = BoxParam.ToCharArray();
        for (int i = 0; i < AllBoxes.Count; i++)
        {
            string boxstate = "D";
            if (boxvalue.Length > i)
            {
                boxstate = boxvalue[i].ToString();
            }
            AllBoxes[i].SetBoxState(boxstate);
        }
    }
    //获取对应id下的完成积分（L左侧索引，R上侧索引）
    private int GetButtonNum(int L, int T = -1)
    {
        // L is 0-based here. With T below 0 the group's counts are summed, otherwise the T-th
        // count is returned. Indices out of range or unparsable values give 0. Example:
        // "3;2;@1;0;" gives 5 for L 0, 2 for L 0 with T 1, and 1 for L 1.
        int result = 0;
        if (!string.IsNullOrEmpty(NumParam))
        {
            string[] leftindex = NumParam.Split('@');
            if (leftindex.Length > L)
            {
                string[] rightindex = leftindex[L].Split(';');
                if (T < 0)
                {
                    foreach (string num in rightindex)
                    {
                        if (!string.IsNullOrEmpty(num))
                        {
                            int tempvalue = 0;
                            int.TryParse(num, out tempvalue);
                            result += tempvalue;
                        }
                    }
                }
                else
                    if (rightindex.Length > T)
                    {
                        int.TryParse(rightindex[T], out result);
                    }
            }
        }
        return result;
    }
    //保存数据（L左侧索引，R右侧索引）
    private void SaveNumParam(int L, int T, int point)
    {
        // Unlike GetButtonNum, L and T are 1-based here, as FreshParam parses them. The matching
        // count drops by point but not below 0, and NumParam is rebuilt with ';' after each count
        // and '@' between groups; empty groups and counts are left out. Example: "3;2;@1;0;" with
        // L 1, T 2 and point 1 becomes "3;1;@1;0;".
        if (!string.IsNullOrEmpty(NumParam))
        {
            string[] leftindex = NumParam.Split('@');
            List<string> leftbutton = new List<string>();
            string savestring = string.Empty;
            for (int i = 0; i < leftindex.Length; i++)
            {
                if (!string.IsNullOrEmpty(leftindex[i]))
                {
                    if (i != L - 1)
                    {
                        leftbutton.Add(leftindex[i]);
                    }
                    else
                    {
                        string[] rightindex = leftindex[L - 1].Split(';');
                        List<string> rightbutton = new List<string>();
                        for (int j = 0; j < rightindex.Length; j++)
                        {
                            if (!string.IsNullOrEmpty(rightindex[j]))
                            {
                                if (j != T - 1)
                                {
                                    rightbutton.Add(rightindex[j]);
                                }
                                else
                                {
                                    int tempvalue = 0;
                                    int.TryParse(rightindex[j], out tempvalue);
                                    int endnum = tempvalue - point;
                                    if (endnum < 0) endnum = 0;
                                    rightbutton.Add(endnum.ToString());
                                }
                            }
                        }
                        string savestring1 = string.Empty;
                        foreach (string temporder in rightbutton)
                        {
                            savestring1 += temporder + ";";
                        }
                        leftbutton.Add(savestring1);
                    }
                }
            }
            for (int i = 0; i < leftbutton.Count; i++)
            {
                if (i == leftbutton.Count - 1)
                {
                    savestring += leftbutton[i];
                }
                else
                {
                    savestring += leftbutton[i] + "@";
                }
            }
            Global.AFDebug("oldnum >> " + NumParam + "\nnewnum >> " + savestring);
            NumParam = savestring;
        }
    }
    /// <summary>
    /// 设置左侧按钮裁剪区域
    /// </summary>
    private void SetLeftButtonsClip()
    {
        // Puts the scrolled content and the clip window back to fixed starting values, returning
        // the column to its top.
        mLButtonTran.localPosition = new Vector3(0, 249, 0);
        mLButtonClip.clipOffset = new Vector2(0, 1);
        mLButtonClip.baseClipRegion = new Vector4(0, -250, 176, 594);
        mLButtonClip.clipSoftness = new Vector2(1, 1);
    }
    /// <summary>
    /// 设置右侧裁剪区域
    /// </summary>
    private void SetDragClip()
    {
        // The SpringPanel is switched off first, so a spring still running from an earlier drag
        // cannot move the panel away from the position set below.
        SpringPanel spring = mDragTran.GetComponent<SpringPanel>();
        if (spring != null)
        {
            spring.enabled = false;
        }
        mDragTran.localPosition = new Vector3(-1, 194, 0);
        mDragClip.clipOffset = new Vector2(0, 9);
        mDragClip.baseClipRegion = new Vector4(0, -152, 1024, 438);
        mDragClip.clipSoftness = new Vector2(1, 1);
    }
    //清空左侧按钮
    private void ClearLeftButtons()
    {
        // Unity destroys the children only at the end of the frame, while the list is cleared at
        // once. Resetting LButtonState to -1 makes the next click on any index, 0 included, count
        // as a change.
        foreach (Transform child in mLButtonTran)
        {
            Destroy(child.gameObject);
        }
        AllLButtons.Clear();
        LButtonState = -1;
    }
    //清空上侧按钮
    private void ClearTopButtons()
    {
        // Resetting TButtonState to -1 lets any top button be picked after a rebuild.
        foreach (Transform child in mTButtonTran)
        {
            Destroy(child.gameObject);
        }
        AllTButtons.Clear();
        TButtonState = -1;
    }
    //清空右侧对象
    private void ClearDragObjs()
    {
        // The selected top button is kept, because only the goal list under it is being replaced.
        foreach (Transform child in mDragTran)
        {
            Destroy(child.gameObject);
        }
        AllDragObjs.Clear();
    }
    //清空箱子
    private void ClearBoxes()
    {
        // Called only after MaxPoint is set in CreatBoxs, so the next boxes use the new bar
        // length.
        foreach (Transform child in mBoxTran)
        {
            Destroy(child.gameObject);
        }
        AllBoxes.Clear();
    }
    /// <summary>
    /// 重置进度条
    /// </summary>
    private void ReSetProGress()
    {
        // Empties the boxes and label, shrinks the bar to 0.001 of its width and hides the bar
        // object; ShowDownProgress shows it again.
        ClearBoxes();        
        mProGressLabel.text = string.Empty;
        mProGressSprite.transform.localScale = new Vector3(0.001f, 1, 1);        
        mProGressObj.SetActive(false);
    }

    private int GetLocalVer()
    {
        // Returns 0 unless both the version file and the data file exist, so any positive server
        // version wins. Read or parse errors are logged and also give 0.
        int ver = 0;

        if (File.Exists(LocalSavePath + VerFileName) && File.Exists(LocalSavePath + ParamFileName))
        {
            try
            {
                byte[] bytes = Global.ReadBytes(LocalSavePath + VerFileName);
                string buf = Encoding.UTF8.GetString(bytes);
                int.TryParse(buf, out ver);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }
        return ver;
    }
    //获取本地活动按钮数据Ver
    private int GetLocalButtonVer(string buttonid)
    {
        // Per-button form of GetLocalVer, using the ID-prefixed ver.txt and param.txt files.
        int ver = 0;

        if (File.Exists(LocalSavePath + buttonid + "ver.txt") && File.Exists(LocalSavePath + buttonid + "param.txt"))
        {
            try
            {
                byte[] bytes = Global.ReadBytes(LocalSavePath + buttonid + "ver.txt");
                string buf = Encoding.UTF8.GetString(bytes);
                int.TryParse(buf, out ver);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        return ver;
    }
    //获取本地保存的活动总数据JSON
    private string GetLocalJson()
    {
        // Returns an empty string when the file is missing or cannot be read; InitParam then
        // changes nothing.
        string json = string.Empty;
        if (File.Exists(LocalSavePath + ParamFileName))
        {
            try
            {
                byte[] bytes = Global.ReadBytes(LocalSavePath + ParamFileName);
                json = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        return json;
    }
    //获取本地活动按钮数据
    private string GetLocalButtonParam(string buttonid)
    {
        // An empty result makes CreatDragObjs keep the current goal list.
        string json = string.Empty;

        if (File.Exists(LocalSavePath + buttonid + "param.txt"))
        {
            try
            {
                byte[] bytes = Global.ReadBytes(LocalSavePath + buttonid + "param.txt");
                json = Encoding.UTF8.GetString(bytes);
            }
            catch (Exception e)
            {
                Debug.Log(e.Message);
            }
        }

        return json;
    }
    //将服务器的活动总数据存到本地
    private void SaveNetParam(string savepath, string savestring)
    {
        // Write failures are only logged, and callers still build the UI from the received string.
        try
        {
            byte[] bytes = Encoding.UTF8.GetBytes(savestring);
            Global.WriteBytes(savepath, bytes);
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }
    //将服务器的活动按钮数据存到本地
    private void SaveNetButtonParam(string buttonid)
    {
        // The version file is written only if GetTBVer recorded a newer version for this ID, and
        // the data file only if ButtonParam holds data for it. Both writes share one try, so a
        // failure in the first skips the second.
        try
        {
            foreach (string button in NetButtonVersion.Keys)
            {
                if (button == buttonid)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(NetButtonVersion[buttonid]);
                    Global.WriteBytes(LocalSavePath + buttonid + "ver.txt", bytes);
                    break;
                }
            }
            foreach (string button in ButtonParam.Keys)
            {
                if (button == buttonid)
                {
                    byte[] bytes = Encoding.UTF8.GetBytes(ButtonParam[buttonid]);
                    Global.WriteBytes(LocalSavePath + buttonid + "param.txt", bytes);
                    break;
                }
            }
        }
        catch (Exception e)
        {
            Debug.Log(e.Message);
        }
    }

}
