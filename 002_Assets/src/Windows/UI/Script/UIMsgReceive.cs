/*
 * Turns messages from ZalvaNo.MsgDispatch into window opens, HUD updates and session changes for
 * the game's main UI. Awake publishes the component through instance and Global, sizes the cameras
 * and registers one handler per message ID. Server notices arrive as dictionaries or protobuf
 * streams, and many 3xxxx IDs are also sent by this class itself, so one handler can be reached
 * from the network or from another handler here. Leaving play goes through BackToLogin,
 * BackToSelectChar or GoConnectAgain; each calls ResetGameData and records mBackState and
 * mBgState, which the later loading and background callbacks read to decide what to clean and
 * which panel to show. Shared state includes the dispose-flag and red-packet dictionaries, static
 * email and care-state caches, and three capped pools of result effects.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using InterMsg;
using DG.Tweening;
using System;


/// <summary>
/// Awake assigns both instance and Global.uiMsgReceive to this component, so if a second one wakes,
/// both point at it instead; other code in this class calls back through
/// Global.uiMsgReceive.mNoticeSystem.
/// </summary>
public class UIMsgReceive : MonoBehaviour
{

    /// <summary>
    /// True while the revival panel is open: OpenRevivalPanel sets it and CloseRevivalPanel clears
    /// it.
    /// </summary>
    [HideInInspector]
    public bool IsDie;
    public LittleMap littleMap;
    public UIJoystick Joystick;
    public UIAnchor righttopAnchor;

    /// <summary>
    /// Titles of the currently open server activities, cleared and refilled from each window 10034
    /// / talk 100 message before one of them is opened.
    /// </summary>
    public List<string> ServerActivitiesOoenInfo = new List<string>();

    public ChatMessage _ChatMessage;
    public AutoActTip _AutoActTip;
    public RotaryContrillers Rotary;
    public XmlDataParse _xmlDataParse;
    public MiniTaskController _MiniTaskController;
    public OtherPlayerStatus OplayerS;

    /// <summary>
    /// Created the first time ShowMainPower has a rise to animate, then reused; BackLogin and
    /// BackSelectChar destroy its GameObject.
    /// </summary>
    private PowerAnimation PowerAnimationObj;

    /// <summary>
    /// Assigned in LoadingComplete. WaitSendHDTS waits 2 s instead of 0 whenever this is non-null.
    /// </summary>
    public LoadingPanel loadController;

    public ToolsPlantLoader mPlantLoad;

    public DisplayGround _DisplayGround;

    public CameraEffect GameCameraEffect;
    public GrayscaleEffect _GameCameraEffect;
    public DialogController _dialogController;
    public NewDialogControllerSpecial _NewDialogControllerSpecial;
    public GamePanelController _GamePanelController;
    public QuickUse quick;
    public SWLCPanel _SWLCPanel;
    public SWLCInfoPanel _SWLCInfoPanel;

    public GameObject FCM;
    public UILabel mChinaLimitTipsLab;

    public UIPanel mMainPanel;
    public Transform Login;
    public Transform LeftPanel;
    public GameObject LeftTaskPanel;
    public GameObject JiaZai;
    public GameObject Round;
    public GameObject Windows;


    public Camera _Camera;
    public UICamera _UICamera;
    public   Recieve m_Recieve;
    public GameMsgReceive _gameMsgReceive;

    public GameObject Res_PowerAnimation;
    public GameObject activityTipPrefab;
    public GameObject tasktipsPrefab;

    /// <summary>
    /// Created on first use by loadActivityTips and kept under Windows; later tips reuse it.
    /// </summary>
    private GameObject activityTipsPanel;
    /// <summary>
    /// Created on first use by OpenTaskTipsPanel; ProcessMapEnter hides it on entering a map.
    /// </summary>
    private GameObject tasktipspanel;

    /// <summary>
    /// Set by CleanLoginData and consumed by BackToLogin, which switches account only while it is
    /// true.
    /// </summary>
    private bool mIsGameBack = false;

    /// <summary>
    /// Time accumulated between rotation steps of the Round spinner in FixedUpdate.
    /// </summary>
    private float LoadingTime = 0.0f;

    private float Change_time = 0.0f;

    /// <summary>
    /// While true, FixedUpdate raises mMainPanel.alpha until it reaches 1; CloseNewPlayerTip turns
    /// it on, ResetGameData turns it off.
    /// </summary>
    private bool AddMainPanelAlpha = false;

    /// <summary>
    /// Filled from window 10005 / talk 3 (Msg_S_C_Send_Server_Start_Day.nStartDay).
    /// </summary>
    public int ServerStartDay;

    /// <summary>
    /// Overwritten by window 10013 / talk 7 with the donation value the server reports.
    /// </summary>
    public int GuildContribution;
    public NextOpenPanel NextServerACOPN;
    public NextOpenPanel NextFuliOPN;

    private string PkLeftEvent;
    private int PKSeed;

    /// <summary>
    /// Red-point and status bookkeeping shared with other code through
    /// Global.uiMsgReceive.mNoticeSystem.
    /// </summary>
    public NoticeSystem mNoticeSystem = new NoticeSystem();
    /// <summary>
    /// Guild invitations wait here until a window 10013 / talk 5 result reports success, which
    /// clears all of them at once.
    /// </summary>
    public Queue<GuildMsg.Msg_S_C_Guild_BeInvite_Enter> GuildBeInviteEnterQueue = new Queue<GuildMsg.Msg_S_C_Guild_BeInvite_Enter>();

	/// <summary>
	/// Base of the render queue used by SetDepth with Type 1: a panel of depth 30 starts at 3030.
	/// </summary>
	private const int DefaultRQ = 3000;

	int mBackState = 0;// NORMAL
	/// <summary>
	/// One of the BgState constants, or -1 once loadBgPanel has opened the login screen;
	/// loadBgPanel reads it to decide what to show.
	/// </summary>
	int mBgState = 0;

	/// <summary>
	/// Killer name from NpcTalkWindow window 2000; OpenRevivalPanel appends it after "&amp;",
	/// CloseRevivalPanel clears it.
	/// </summary>
	private string WhoKillMe = string.Empty;

    public static UIMsgReceive instance { get; private set; }
    /// <summary>
    /// Write-only access to mBackState for other classes, which LoadingComplete reads to pick its
    /// cleanup.
    /// </summary>
    public int MBackState { set { mBackState = value; } }

    /// <summary>
    /// Server clock minus local clock, set by window 10005 / talk 6.
    /// </summary>
    public int mServerTimeDiff { get; protected set; }

    /// <summary>
    /// Four item-source texts, filled only while the array is empty, so the first window 10005 /
    /// talk 17 reply is kept and later ones are ignored.
    /// </summary>
    [HideInInspector]
    public string[] getEquipInfo;

    /// <summary>
    /// Values for mBackState, telling LoadingComplete which path led out of play.
    /// </summary>
    public class BackStateFromGame
	{
		public const int BACK_STATE_NONE          = 0;
		public const int BACK_STATE_LOGIN         = 1;
		public const int BACK_STATE_SELECTCHAR    = 2;
		public const int BACK_STATE_CONNECTAGAIN  = 3;
	};

    /// <summary>
    /// Values for mBgState, telling loadBgPanel what to do once the background panel is loaded.
    /// </summary>
    public class BgState 
    {
        public const int STATE_LOGIN = 1;
        public const int STATE_SELECTCHAR = 2;
        public const int STATE_NONETWORKTIPS = 3;
    }

	/// <summary>
	/// Runs before Start: the UI manager, fonts and Global references must exist before
	/// RegisterUIEvent lets any message reach the handlers below.
	/// </summary>
	void Awake()
	{        
        instance = this;

		UIManager.GetInstance();
        LoadPreFont();

		Global.mUIReceive = gameObject;
		Global.uiMsgReceive = this;
        Global.UIOpen = this.gameObject.GetComponent<AudioSource>();
        Screen.sleepTimeout = SleepTimeout.NeverSleep;

        // Aspect is capped at 16:9, so wider screens size like 16:9. Example: 1920x1080 gives min
        // 0.92 and max 1.1224; 1024x768 (aspect 1.333) gives min 1.7778 / 1.3333 * 0.92 = 1.2267
        // and max 1.4966.
        float aspect = (float)Screen.width / Screen.height;
        aspect = Mathf.Clamp(aspect, 0, 1.7777778f);
        UISettingPanel.mUICameraMinSize = 1.7777778f / aspect * 0.92f;
        UISettingPanel.mUICameraMaxSize = UISettingPanel.mUICameraMinSize * 1.22f;
        // The game camera limits depend on pixel height: at 1080 rows the range is 200/1080 =
        // 0.185 to 420/1080 = 0.389.
        UISettingPanel.mGameCameraMaxSize = 420f / Screen.height;
        UISettingPanel.mGameCameraMinSize = 200f / Screen.height;

        // A new install gets group 1, which the team handlers do not read; they use the
        // per-character key "group_<name>".
        if (!PlayerPrefs.HasKey("group"))
            PlayerPrefs.SetInt("group", 1);
		// The loading hint starts hidden; ShowLoadingTip and HideLoadingTip toggle it later.
		JiaZai.SetActive(false);


		RegisterUIEvent();

		// Full-shield windows opened or closed through UIManager go to AfWindowMgr through these
		// two delegates.
		UIManager.GetInstance().SetFullShiledOpenImpl(new UIManager.FullShiledOpenImpl(FullShiledOpenImpl));
		UIManager.GetInstance().SetFullShiledCloseImpl(new UIManager.FullShiledCloseImpl(FullShiledCloseImpl));

        Global.mRTAnchor = righttopAnchor;

        // Needs a scene object named AF_Recieve with a Recieve component; its uid and
        // SwitchAccount are used later.
        m_Recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();

        // For screens narrower than 16:9 the factor is width over the width a 1280x720 layout
        // would take at this height. Example: 1024x768 gives height 768 / 720 * 1280 = 1365.3 and
        // factor 1024 / 1365.3 = 0.75; 16:9 and wider give 1.
        if ((float)Screen.width / Screen.height < 1.7777778f)
        {
            var height = Screen.height / 720f * 1280f;
            mUIFactor = Screen.width / height;
        }
        else
        {
            mUIFactor = 1;
        }
	}

    public float mUIFactor { get; protected set; }

    /// <summary>
    /// Loads NGUI fonts from Resources into Global; a missing asset leaves its Global field null,
    /// since "as UIFont" does not throw.
    /// </summary>
    void LoadPreFont()
    {
        Global.mFont14 = Resources.Load("GameController/Font/A750-14", typeof(UIFont)) as UIFont;
        Global.RankFont = Resources.Load("GameController/Font/Rank/RankFont", typeof(UIFont)) as UIFont;
        Global.ShouChongFont = Resources.Load("GameController/Font/shouchong/ShouChongFont", typeof(UIFont)) as UIFont;
        Global.LiBaoMoney = Resources.Load("GameController/Font/libao/huodongNum", typeof(UIFont)) as UIFont;
        Global.QiangHuaFont = Resources.Load("GameController/Font/qianghua/Font_Attriblute", typeof(UIFont)) as UIFont;
        Global.UpGradeFont = Resources.Load("GameController/Font/UpGrade/mUpGradeFont", typeof(UIFont)) as UIFont;
        Global.ZDLFont = Resources.Load("GameController/Font/ZDL/PowerFont", typeof(UIFont)) as UIFont;
    }

	/// <summary>
	/// Each ID maps to one handler taking an object; NpcTalkWindow serves both 13314 and 32821.
	/// Messages sent by this class with SendMsg reach the handlers listed here, for example 32879
	/// to pubConfirm, 32868 to OnQuitDialogPanel, 32809 to processMiniTask and 32871 to
	/// CloseRevivalPanel.
	/// </summary>
	void RegisterUIEvent()
	{
        ZalvaNo.MsgDispatch.AddListener(16137, ShowMainPower);
        ZalvaNo.MsgDispatch.AddListener(16290, Process_NEW_REBORNATTRIBUTE_CHANGE);
        ZalvaNo.MsgDispatch.AddListener(13314, NpcTalkWindow);
        ZalvaNo.MsgDispatch.AddListener(16215, processNameAdd);
        ZalvaNo.MsgDispatch.AddListener(13329, Process_NPCShop);
        ZalvaNo.MsgDispatch.AddListener(16144, Process_GameMoneyChange);
        ZalvaNo.MsgDispatch.AddListener(16146, InsertTask);
        ZalvaNo.MsgDispatch.AddListener(Cmd_s2c.CResNotifyLevelUpParam, Process_ALERT_NOTIFY);
        ZalvaNo.MsgDispatch.AddListener(16339, Process_REFRESH_GUILD_SHOP);
        ZalvaNo.MsgDispatch.AddListener(12945, Info_Player);
        ZalvaNo.MsgDispatch.AddListener(16177, Process_JOIN_GROUP_TO_LEADER);
        ZalvaNo.MsgDispatch.AddListener(16178, Process_INVITE_GROUP_TO_MEMBER);
        ZalvaNo.MsgDispatch.AddListener(16303, Process_RES_DISPOSE_FLAG);

        ZalvaNo.MsgDispatch.AddListener(16182, SetOtherPlayerTradeInviteButton);
        ZalvaNo.MsgDispatch.AddListener(16183, OtherPlayerTradeInfo);
        ZalvaNo.MsgDispatch.AddListener(16231, CheckPLAYERTalk);
        ZalvaNo.MsgDispatch.AddListener(16300, Process_FB_COUNT_DOWN);
        ZalvaNo.MsgDispatch.AddListener(16209, Process_SESSION_CLOSED);

        ZalvaNo.MsgDispatch.AddListener(16226, ProcessChinaLimit);


        ZalvaNo.MsgDispatch.AddListener(16240, Process_BLACK_BOARD_NOTIFY);
        ZalvaNo.MsgDispatch.AddListener(16338, Process_NOTIFY_GUILD_SHOP);

        ZalvaNo.MsgDispatch.AddListener(16345, processNewFunction);
        ZalvaNo.MsgDispatch.AddListener(16352, processActivityLevelChange);
        ZalvaNo.MsgDispatch.AddListener(16357, processSevenDayWindown);

        ZalvaNo.MsgDispatch.AddListener(16361, Process_INTER_NOTIFY_NEW_EMAIL);
        ZalvaNo.MsgDispatch.AddListener(16364, Process_INTER_NOTIFY_MAIL);

        ZalvaNo.MsgDispatch.AddListener(16134, Process_ITEM_CHANGE);

        ZalvaNo.MsgDispatch.AddListener(16403, Process_GEM_INFO_CHANGE);

        ZalvaNo.MsgDispatch.AddListener(16245, OnNotifyHighFocus);

        // Anything sent with ID 1 is written to the Unity log as it is.
        ZalvaNo.MsgDispatch.AddListener(1, Debug.Log);

        ZalvaNo.MsgDispatch.AddListener(16406, Process_Common_INFORMATION);

        ZalvaNo.MsgDispatch.AddListener(16128, ProcessMapEnter);

        ZalvaNo.MsgDispatch.AddListener(32841, loadChar);
        ZalvaNo.MsgDispatch.AddListener(32879, pubConfirm);
        ZalvaNo.MsgDispatch.AddListener(32872, loadNoNetworkTips);
        ZalvaNo.MsgDispatch.AddListener(32878, CloseNewPlayerTip);
        ZalvaNo.MsgDispatch.AddListener(32870, OpenRevivalPanel);
        ZalvaNo.MsgDispatch.AddListener(32871, CloseRevivalPanel);
        ZalvaNo.MsgDispatch.AddListener(32804, AddFriend);
        ZalvaNo.MsgDispatch.AddListener(Cmd_s2c.cSendFriendInvitation, Process_FRIEND_INVITATION);
        ZalvaNo.MsgDispatch.AddListener(32800, InviteTeam);
        ZalvaNo.MsgDispatch.AddListener(32817, RefreshSpirit);
        ZalvaNo.MsgDispatch.AddListener(32828, AddActivityTips);
        ZalvaNo.MsgDispatch.AddListener(32826, AddActivateTips);
        ZalvaNo.MsgDispatch.AddListener(32832, AddEquipTips);
        ZalvaNo.MsgDispatch.AddListener(32834, AddTaskTips);
        ZalvaNo.MsgDispatch.AddListener(32830, AddChangeItemTips);
        ZalvaNo.MsgDispatch.AddListener(32838, OpenHDTSPanel);
        ZalvaNo.MsgDispatch.AddListener(32822, OpenTeSeWanFa);
        ZalvaNo.MsgDispatch.AddListener(32890, OpenCZJL);
        ZalvaNo.MsgDispatch.AddListener(32883, OpenFULI);
        ZalvaNo.MsgDispatch.AddListener(32884, OpenCHAOZHIPanel);
        ZalvaNo.MsgDispatch.AddListener(32814, AddSkillEffect);
        ZalvaNo.MsgDispatch.AddListener(32816, OnAddRotary);
        ZalvaNo.MsgDispatch.AddListener(32894, OnVcoinShopList);
        ZalvaNo.MsgDispatch.AddListener(32818, OnOpenOtherPlayerPanel);
        ZalvaNo.MsgDispatch.AddListener(32863, OpenTaskPanel);
        ZalvaNo.MsgDispatch.AddListener(32867, OpenDialogPanel);
        ZalvaNo.MsgDispatch.AddListener(32868, OnQuitDialogPanel);
        ZalvaNo.MsgDispatch.AddListener(32851, OpenBGPANEL);
        ZalvaNo.MsgDispatch.AddListener(32852, CloseBGPANEL);
        ZalvaNo.MsgDispatch.AddListener(32839, OpenLoginPanel);
        ZalvaNo.MsgDispatch.AddListener(32847, OpenLoading);
        ZalvaNo.MsgDispatch.AddListener(32857, BackLogin);
        ZalvaNo.MsgDispatch.AddListener(32858, BackSelectChar);
        ZalvaNo.MsgDispatch.AddListener(32859, ChangeMap);
        ZalvaNo.MsgDispatch.AddListener(32874, OnShowConnectAgainTips);
        ZalvaNo.MsgDispatch.AddListener(32876, OnConnectAgainTips);
        ZalvaNo.MsgDispatch.AddListener(32887, ShowFCM);
        ZalvaNo.MsgDispatch.AddListener(32888, QuitFCM);
        ZalvaNo.MsgDispatch.AddListener(32891, OnTabTarget);
        ZalvaNo.MsgDispatch.AddListener(32892, OnShowNewFunctionSpecial);
        ZalvaNo.MsgDispatch.AddListener(32893, OnFunPreNotice);
        ZalvaNo.MsgDispatch.AddListener(32860, OnGetUseId);
        ZalvaNo.MsgDispatch.AddListener(32916, DisconnectNet);
        ZalvaNo.MsgDispatch.AddListener(32917, processUIentergame);
        ZalvaNo.MsgDispatch.AddListener(32921, processUnusualtip);
        ZalvaNo.MsgDispatch.AddListener(32798, processCreatItem);
        ZalvaNo.MsgDispatch.AddListener(32806, processFlyShoeButton);
        ZalvaNo.MsgDispatch.AddListener(32808, processBuyVIPPanel);
        ZalvaNo.MsgDispatch.AddListener(32809, processMiniTask);
        ZalvaNo.MsgDispatch.AddListener(32821, NpcTalkWindow);
        ZalvaNo.MsgDispatch.AddListener(33064, OnFunctionOpen);
        ZalvaNo.MsgDispatch.AddListener(33063, OnFunctionState);

        ZalvaNo.MsgDispatch.AddListener(32877, OnNoticeChange);
	}

    /// <summary>
    /// Routes general server notices by "windowid" and then "talkid", both read from the dictionary
    /// and cast to int; pairs not listed are ignored. Most branches take the "msg" entry as a
    /// Stream and either deserialize it with Global.ProtoDeserialize or pass it to the panel that
    /// owns the feature.
    /// </summary>
    void Process_Common_INFORMATION(object param)
    {
        Dictionary<object, object> msgObj = (Dictionary<object, object>)param;
        int windid = (int)msgObj["windowid"];
        int talkid = (int)msgObj["talkid"];
        object data;
        switch (windid)
        {
            case 10002:
                {
                    switch (talkid)
                    {
                        case 1:
                            {
                                // TryGetValue writes into param itself, so from here on param
                                // holds the "msg" entry (null if the key is missing), not the
                                // dictionary; only the branches that skip this call or use data
                                // still pass the whole dictionary on.
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    _SWLCInfoPanel.FBProgressPanel(serializer);
                                }
                                break;
                            }
                        case 2:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    FBTaskPanel.Instance.FBRankInfo(serializer);
                                }
                                break;
                            }
                        case 3:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    FBTaskPanel.Instance.DominateTheWorld(serializer);
                                }
                                break;
                            }
                        case 4:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    FBTaskPanel.Instance.FBMyRankInfo(serializer);
                                }
                                break;
                            }
                        case 5:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    FBTaskPanel.Instance.TextFBContent(serializer);
                                }
                                break;
                            }
                        case 6:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    // The window name goes into FullShieldWindowMsg and the raw
                                    // stream goes along for the window to read.
                                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("夜战无双城", null, serializer));
                                }
                                break;
                            }
                        case 7:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    FBTaskPanel.Instance.LifeOfTreeContent(serializer);
                                }
                                break;
                            }
                        case 8:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    FBTaskPanel.Instance.LeftPlayerNum(serializer);
                                }
                                break;
                            }
                        case 9:
                            {
                                UIManager.GetInstance().OpenCommon("pkcounttime", null);
                                break;
                            }
                        default:
                            break;
                    }
                    break;
                }
            case 10003:
                {
                    switch (talkid)
                    {
                        case 1:
                        case 2:
                            {
                                // 32868 reaches OnQuitDialogPanel, closing any NPC dialog before
                                // the dungeon list opens; param is still the whole message
                                // dictionary here.
                                ZalvaNo.MsgDispatch.SendMsg(32868);
                                UIManager.GetInstance().OpenCommon("dungeonspanel", param);
                                break;
                            }
                        case 3:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    if (_SWLCPanel != null)
                                    {
                                        _SWLCPanel.EnterDefenseCattleRsp(serializer);
                                        // Entering this activity hides the mini task list; nothing
                                        // here shows it again.
                                        _MiniTaskController.gameObject.SetActive(false);
                                    }
                                }
                                break;
                            }
                        case 4:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    if (_SWLCPanel != null)
                                        _SWLCPanel.UpdateMedalNum(serializer);
                                }
                                break;
                            }
                        case 5:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    if (_SWLCPanel != null)
                                        _SWLCPanel.UpdateCurAwardVal(serializer);
                                }
                                break;
                            }
                        case 6:
                            {
                                // Dungeon end: closes the menu, stops the player and clears every
                                // auto-task and auto-fight flag, turns pickup back on, then shows
                                // the statistics with the whole message. The same steps recur for
                                // 10010/5, 10021/12, 10054/14-15 and NpcTalkWindow 61/0.
                                UIManager.GetInstance().Close("afmenu");
                                if (DisplayMap.mTarget != null)
                                {
                                    DisplayMap.mTarget.StopMove();
                                }
                                DisplayMap.mIsDoTask = false;
                                DisplayMap.mIsDoingTask = false;
                                DisplayMap.mIsCrossAuto = false;
                                DisplayMap.mAutoFightState = DisplayMap.Em_nAutoFightState.None;
                                XmlDataParse.BeginPickUp = true;
                                UIManager.GetInstance().OpenCommon("fbstatistics", param);
                            }
                            break;
                        case 10:
                            {
                                if (msgObj.TryGetValue("msg", out param))
                                {
                                    Stream serializer = (Stream)param;
                                    if (_SWLCPanel != null)
                                        _SWLCPanel.UpdateMonsterNum(serializer);
                                }
                                break;
                            }
                        default:
                            break;
                    }
                    break;
                }
            case 10005:
                switch (talkid)
                {
                    case 1:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            if (_ChatMessage != null)
                                _ChatMessage.GetRebornOrRoundMessage(serializer);
                        }
                        break;
                    case 3:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Send_Server_Start_Day Msg = Global.ProtoDeserialize<Common.Msg_S_C_Send_Server_Start_Day>(serializer);
                            ServerStartDay = Msg.nStartDay;
                            Debug.Log("ServerStartDay-->" + ServerStartDay);
                        }
                        break;
                    case 4:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("传送员", null, serializer));
                        }
                        break;
                    case 6:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Send_Current_Time Msg = Global.ProtoDeserialize<Common.Msg_S_C_Send_Current_Time>(serializer);
                            // Example: server time 1000 and local 990 give a difference of 10.
                            mServerTimeDiff = Msg.int32CurrentTime - AFUtils.GetCurrentTime();
                        }
                        break;
                    case 7:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Common_Safe_Area_Change Msg = Global.ProtoDeserialize<Common.Msg_S_C_Common_Safe_Area_Change>(serializer);
                            if (Msg != null)
                            {
                                // The label text uses NGUI color tags, green for entering and red
                                // for leaving.
                                if (Msg.bEnter)
                                {
                                    littleMap.SetIsSafeAreaLabel("[00ff16]安全区域[-]");
                                }
                                else
                                {
                                    littleMap.SetIsSafeAreaLabel("[ff0000]危险区域[-]");
                                }
                            }
                        }
                        break;
                    case 8:
                        // Window 10005 / talk 8 halts local movement at the server's request, with
                        // no payload read.
                        _xmlDataParse.ServerStopMove();
                        break;
                    case 10:
                        _gameMsgReceive._hookController.ForceHook();
                        break;
                    case 11:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            FunctionManager.Instance.Init(param);
                        }
                        break;
                    case 12:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            //监听是否弹出覆盖
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Common_Times_Exp Msg = Global.ProtoDeserialize<Common.Msg_S_C_Common_Times_Exp>(serializer);
                            // nType is stored in the field because SureMultExp runs later from the
                            // confirm button and sends it back.
                            nType = Msg.nType;
                            var param2 = new ConfirmWindowParam();
                            param2.text = "您已经拥有多倍经验的状态!是否需要覆盖当前状态";
                            param2.clickbutton = SureMultExp;
                            param2.needSelelctTipControl = false;
                            param2.enterTitle = "覆盖";
                            // 32879 reaches pubConfirm, which fills the shared ConfirmWindow from
                            // param2.
                            ZalvaNo.MsgDispatch.SendMsg(32879, param2);
                        }
                        break;
                    case 13:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Common_Client_Achieve Msg = Global.ProtoDeserialize<Common.Msg_S_C_Common_Client_Achieve>(serializer);
                            // Each character of the returned string becomes the digit value char -
                            // '0' under its index. Example: "101" stores {0:1, 1:0, 2:1}; an entry
                            // already present is overwritten. When index 0 holds 0, Lua message
                            // Common 108 is sent.
                            string state = Global.ParseBinary(Msg.nSign);
                            char[] CharArry = state.ToCharArray();
                            for (int k = 0; k < CharArry.Length; ++k)
                            {                        
                                int m = Convert.ToInt32(CharArry[k] - '0');
                                if (!CareState.ContainsKey(k))
                                {
                                    CareState.Add(k, m);
                                }
                                else
                                {
                                    CareState[k] = m;
                                }
                                Debug.Log("----> " + k + "\t:\t" + m);
                            }
                            
                            if (CareState.ContainsKey(0) && CareState[0] == 0) 
                            {
                                Global.SendLuaMsg("Common", 108, string.Empty);
                            }                                                      
                        }
                        break;
                    case 14:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_C_D_Common_Round_Open nMsg = Global.ProtoDeserialize<Common.Msg_C_D_Common_Round_Open>(serializer);
                            if (nMsg.nIndex == 0)   //设置地图上显示灵镜SD卡雷达
                            {
                                DisplayMap.mIsOpenRound = false;
                            }
                            else if (nMsg.nIndex == 1)
                            {
                                DisplayMap.mIsOpenRound = true;
                            }
                        }
                        break;
                    case 15:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Common_Answer_First_Pay_Tips Msg = Global.ProtoDeserialize<Common.Msg_S_C_Common_Answer_First_Pay_Tips>(serializer);
                            if (Msg != null)
                            {
                                // Stored with blank lines around the title, for the confirm window
                                // that ShowChargeActivityPanel opens later.
                                FirshChargeTip = "\n" + Msg.strTitle + "\n\n" + Msg.strContent;
                            }
                        }
                        break;
                    case 17:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            Common.Msg_S_C_Common_Answer_Acquire_Equip_Info Msg = Global.ProtoDeserialize<Common.Msg_S_C_Common_Answer_Acquire_Equip_Info>(serializer);
                            if (getEquipInfo.Length <= 0)
                            {
                                getEquipInfo = new string[4];
                                getEquipInfo[0] = Msg.strMianJiaAcquireInfo;
                                getEquipInfo[1] = Msg.strJianJiaAcquireInfo;
                                getEquipInfo[2] = Msg.strHuXiAcquireInfo;
                                getEquipInfo[3] = Msg.strZuShiAcquireInfo;
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10010:
                switch (talkid)
                {
                    case 1:
                        ZalvaNo.MsgDispatch.SendMsg(32868);
                        UIManager.GetInstance().OpenCommon("dungeonspanel", param);
                        break;
                    case 3:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            FBTaskPanel.Instance.EnterFBInfo(serializer);
                            Global.OpenCloseSound();
                            UIManager.GetInstance().Close("dungeonspanel");
                        }
                        break;
                    case 4:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            FBTaskPanel.Instance.FBProccess(serializer);
                        }
                        break;
                    case 5:
                        UIManager.GetInstance().Close("afmenu");
                        if (DisplayMap.mTarget != null)
                        {
                            DisplayMap.mTarget.StopMove();
                        }
                        DisplayMap.mIsDoTask = false;
                        DisplayMap.mIsDoingTask = false;
                        DisplayMap.mIsCrossAuto = false;
                        DisplayMap.mAutoFightState = DisplayMap.Em_nAutoFightState.None;
                        XmlDataParse.BeginPickUp = true;
                        UIManager.GetInstance().OpenCommon("fbstatistics", param);
                        break;
                    default:
                        break;
                }
                break;
            case 10013:
                switch (talkid)
                {
                    case 4:
                        {
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                var retProtocol = Global.ProtoDeserialize<GuildMsg.Msg_S_C_Guild_BeInvite_Enter>(serializer);
                                Debug.Log("接受到玩家的邀请" + retProtocol.strGuildName + "\t" + retProtocol.strPlayerName);
                                // The invitation is queued first, so the tip that follows can read
                                // it from GuildBeInviteEnterQueue.
                                GuildBeInviteEnterQueue.Enqueue(retProtocol);
                                _GamePanelController.ShowBeInviteJoinGuildTip();
                            }
                            else
                            {
                                Debug.LogWarning("10013 4 == > can not get msg");
                            }

                            break;
                        }
                    case 5:
                        {
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                var retProtocol = Global.ProtoDeserialize<GuildMsg.Msg_C_S_Guild_Enter_Result>(serializer);
                                Debug.Log("确定邀请结果: " + retProtocol.bSuccess);
                                // On success every queued invitation is dropped; on failure the
                                // tip is shown again for those still waiting.
                                if (retProtocol.bSuccess) 
                                {
                                    GuildBeInviteEnterQueue.Clear();
                                }
                                else
                                {
                                    _GamePanelController.ShowBeInviteJoinGuildTip();
                                }
                            }
                            else
                            {
                                Debug.LogWarning("10013 5 == > can not get msg");
                            }

                            break;
                        }
                    case 7:
                        {
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                var retProtocol = Global.ProtoDeserialize<GuildMsg.Msg_S_C_Guild_Update_Donation>(serializer);
                                if (retProtocol != null)
                                    GuildContribution = retProtocol.nDonation;
                            }
                            break;
                        }
                    default:
                        break;
                }
                break;
            case 10016:
                switch (talkid)
                {
                    case 1:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("合成", null, serializer));
                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10021:
                switch (talkid)
                {
                    case 5:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            FBTaskPanel.Instance.FBPersonBoss(serializer);
                        }
                        break;
                    case 11:
                        if (msgObj.TryGetValue("msg", out param))
                        {

                            Stream serializer = (Stream)param;
                            FBTaskPanel.Instance.ProccessRewordItem(serializer);
                        }
                        break;
                    case 12:
                        UIManager.GetInstance().Close("afmenu");
                        if (DisplayMap.mTarget != null)
                        {
                            DisplayMap.mTarget.StopMove();
                        }
                        DisplayMap.mIsDoTask = false;
                        DisplayMap.mIsDoingTask = false;
                        DisplayMap.mIsCrossAuto = false;
                        DisplayMap.mAutoFightState = DisplayMap.Em_nAutoFightState.None;
                        XmlDataParse.BeginPickUp = true;
                        UIManager.GetInstance().OpenCommon("fbstatistics", param);
                        break;
                    default:
                        break;
                }
                break;
            case 10023:
                switch (talkid)
                {
                    case 1:
                    case 3:
                        if (msgObj.TryGetValue("msg", out data))
                        {
                            Stream serializer = (Stream)data;
                            ZalvaNo.MsgDispatch.SendMsg(32868);
                            UIManager.GetInstance().OpenCommon("dungeonspanel", param);
                        }
                        break;
                    case 4:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            RefreshBossPanel.instance.Init(serializer);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10025:
                switch (talkid)
                {
                    case 2:
                        {
                            var param2 = new ConfirmWindowParam();
                            param2.text = "您已经拥有多倍VIP经验的状态!是否需要覆盖当前状态？";
                            param2.clickbutton = SureMultVIPExp;
                            param2.needSelelctTipControl = false;
                            param2.enterTitle = "覆盖";
                            ZalvaNo.MsgDispatch.SendMsg(32879, param2);
                            break;
                        }
                    default:
                        break;
                }
                break;
            case 10030:
                switch (talkid)
                {
                    case 1:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            KingWarMsg.Msg_S_C_KingWar_Be_Declare_War nMsg = Global.ProtoDeserialize<KingWarMsg.Msg_S_C_KingWar_Be_Declare_War>(serializer);
                            _GamePanelController.KingWaring(nMsg.strContent);
                        }
                        break;
                    case 2:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            KingWarMsg.Msg_S_C_KingWar_War_State nMsg = Global.ProtoDeserialize<KingWarMsg.Msg_S_C_KingWar_War_State>(serializer);
                            _GamePanelController.IsKingWaring(nMsg.bBegin);
                            // The notice system is switched on for the start and off for the end,
                            // under the same key.
                            if (nMsg.bBegin)
                            {
                                Global.uiMsgReceive.mNoticeSystem.SetStatus(NoticeSystem.Event.STATUS_ON, "皇城战");
                            }
                            else
                            {
                                Global.uiMsgReceive.mNoticeSystem.SetStatus(NoticeSystem.Event.STATUS_OFF, "皇城战");
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10031:
                if (msgObj.TryGetValue("msg", out param))
                {
                    Stream serializer = (Stream)param;
                    GuideManager.Instance().Init(serializer);
                }
                break;
            case 10033:
                switch (talkid)
                {
                    case 1:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            GoldTask.Msg_S_C_Send_View_Info Msg = Global.ProtoDeserialize<GoldTask.Msg_S_C_Send_View_Info>(serializer);
                            WindowsMgr.minstance.Open("experienceuipanel", Msg);
                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10034:
                switch (talkid)
                {
                    case 100:
                        if (msgObj.TryGetValue("msg", out param))
                        {                           
                            // A null reply leaves the method at once. Otherwise the panel named by
                            // NextServerACOPN opens when it is among the titles, and the first
                            // title opens when it is not.
                            Stream serializer = (Stream)param;
                            OpenServerActPacketMsg.Msg_S_C_Activities_Title Msg = Global.ProtoDeserialize<OpenServerActPacketMsg.Msg_S_C_Activities_Title>(serializer);

                            if (Msg == null) { return; }
                            ServerActivitiesOoenInfo.Clear();
                            for (int a = 0; a < Msg.listTitle.Count; a++)
                            {
                                ServerActivitiesOoenInfo.Add(Msg.listTitle[a].strTitle);
                            }

                            if (ServerActivitiesOoenInfo.Contains(NextServerACOPN.NextPanelName))
                            {
                                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(NextServerACOPN.NextPanelName, null, null));
                            }
                            else
                            {
                                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(ServerActivitiesOoenInfo[0], null, null));
                            }
                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10038:
                switch (talkid)
                {
                    case 1:
                        {
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                RedPoint.Msg_S_C_Send_Red_Point_Info ProtolBuf = Global.ProtoDeserialize<RedPoint.Msg_S_C_Send_Red_Point_Info>(serializer);
                                mNoticeSystem.DataHandler(ProtolBuf.nType, ProtolBuf.nNum);
                            }
                            break;
                        }
                    case 2:
                        {
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                RedPoint.Msg_S_C_Send_All_Red_Point_Info ProtolBuf = Global.ProtoDeserialize<RedPoint.Msg_S_C_Send_All_Red_Point_Info>(serializer);

                                // Each entry of the full list goes through the same DataHandler as
                                // a single update.
                                foreach (RedPoint.sRedPointInfo sInfo in ProtolBuf.redpointlist)
                                {
                                    mNoticeSystem.DataHandler(sInfo.nType, sInfo.nNum);
                                }
                            }
                            break;
                        }
                    default:
                        break;
                }
                break;
            case 10039:
                {
                    switch (talkid)
                    {
                        case 11:
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                OpenFrame.Msg_S_C_OpenFrame_View ProtolBuf = Global.ProtoDeserialize<OpenFrame.Msg_S_C_OpenFrame_View>(serializer);
                                int FrameId = ProtolBuf.nFrameId;
                                // Only frame 1 opens a window; other frame IDs are read and
                                // ignored.
                                switch (FrameId)
                                {
                                    case 1:
                                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("首充", null, null));
                                        break;
                                    default:
                                        break;
                                }
                            }
                            break;
                        case 12:
                            if (msgObj.TryGetValue("msg", out param))
                            {
                                Stream serializer = (Stream)param;
                                OpenFrame.Msg_S_C_HideFrame_View ProtolBuf = Global.ProtoDeserialize<OpenFrame.Msg_S_C_HideFrame_View>(serializer);
                                // nIsShow 0 hides the function and any other value shows it; both
                                // refresh the little-map button for that icon.
                                if (ProtolBuf.nIsShow == 0)
                                {
                                    FunctionManager.Instance.ServerCloseFunction(ProtolBuf.sHideIconId);
                                    littleMap._HDTSController.UpdateButtonState(ProtolBuf.sHideIconId);
                                }
                                else
                                {
                                    FunctionManager.Instance.ServerOpenFunction(ProtolBuf.sHideIconId);
                                    littleMap._HDTSController.UpdateButtonState(ProtolBuf.sHideIconId);
                                }
                            }
                            break;
                        default:
                            break;
                    }


                    break;
                }
            case 10029:
                // Here the stream is read before the talk ID is checked, so a message without
                // "msg" is dropped for every talk ID.
                if (msgObj.TryGetValue("msg", out param))
                {
                    Stream serializer = (Stream)param;
                    switch (talkid)
                    {
                        case 2:
                            {
                                ActMsg.Msg_S_C_Act_Start_Signal ProtolBuf = Global.ProtoDeserialize<ActMsg.Msg_S_C_Act_Start_Signal>(serializer);
                                if (ProtolBuf != null)
                                {
                                    _GamePanelController.ActStart(ProtolBuf);
                                }
                            }
                            break;
                        case 3:
                            {
                                ActMsg.Msg_S_C_Act_Close_Signal ProtolBuf = Global.ProtoDeserialize<ActMsg.Msg_S_C_Act_Close_Signal>(serializer);
                                if (ProtolBuf != null)
                                {
                                    _GamePanelController.ActEnd(ProtolBuf);
                                }
                            }
                            break;
                        default:
                            break;
                    }
                }
                break;
            case 10045:
                switch (talkid)
                {
                    case 4:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            Stream serializer = (Stream)param;
                            QMRedPacketMsg.Msg_S2C_RedPacket_Show_Icon ProtolBuf = Global.ProtoDeserialize<QMRedPacketMsg.Msg_S2C_RedPacket_Show_Icon>(serializer);

                            // The icon is shown and the packet ID is recorded with state 0; a
                            // repeated ID keeps its recorded state.
                            _GamePanelController.HongBaoIcoShow(ProtolBuf.nType);
                            HongBaoIDAdd(ProtolBuf.nType);
                        }
                        break;
                    case 6:
                        if (msgObj.TryGetValue("msg", out param))
                        {
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("全民红包1", null, param));

                        }
                        break;
                    default:
                        break;
                }
                break;
            case 10051:
                switch (talkid)
                {
                    case 102:
                        // 102 clears the offline rewards flag; 104 sets it and opens the panel.
                        OfflineHookSystem.HasRewards = false;
                        break;
                    case 104:
                        OfflineHookSystem.HasRewards = true;
                        OfflineHookSystem.ShowOfflineHookPanel(true);
                        break;
                    default:
                        break;
                }
                break;
            case 10053:
                if (msgObj.TryGetValue("msg", out param))
                {
                    Stream serializer = (Stream)param;
                    switch (talkid)
                    {
                        case 104:
                            GemSystem.SetPosActiveData(serializer);
                            break;
                        default:
                            break;
                    }
                }
                break;

            case 10054:
                // Uses data instead of param, so param stays the whole dictionary that the
                // statistics window receives for talks 14 and 15.
                if (msgObj.TryGetValue("msg", out data))
                {
                    Stream serializer = (Stream)data;
                    switch (talkid)
                    {
                        case 12:
                        case 13:
                            FBTaskPanel.Instance.TowerFBHandler(talkid, serializer);
                            break;
                        case 14:
                        case 15:
                            UIManager.GetInstance().Close("afmenu");
                            if (DisplayMap.mTarget != null)
                            {
                                DisplayMap.mTarget.StopMove();
                            }
                            DisplayMap.mIsDoTask = false;
                            DisplayMap.mIsDoingTask = false;
                            DisplayMap.mIsCrossAuto = false;
                            DisplayMap.mAutoFightState = DisplayMap.Em_nAutoFightState.None;
                            XmlDataParse.BeginPickUp = true;
                            UIManager.GetInstance().OpenCommon("fbstatistics", param);
                            // The tower is told the result after the statistics window is opened.
                            TowerSystem.OnFBResult();
                            break;
                        case 16:
                            TowerSystem.Resp_Floor(serializer);
                            break;
                    }
                }
                break;
            default:
                break;
        }

    }




    /// <summary>
    /// Confirm callback: only the accept button sends Vip_System 103.
    /// </summary>
    private void SureMultVIPExp(bool result)
    {
        if (result)
        {
            Global.SendLuaMsg("Vip_System", 103, string.Empty);
        }
    }
    /// <summary>
    /// Confirm callback: sends the nType saved when window 10005 / talk 12 opened the dialog.
    /// </summary>
    private void SureMultExp(bool result)
    {
        if (result)
        {
            Common.Msg_C_D_Common_Sure_Times_Exp Msg = new Common.Msg_C_D_Common_Sure_Times_Exp();
            Msg.nType = nType;
            Global.SendLuaMsg("Common", 106, Msg);
        }
    }
    void OnNotifyHighFocus(object param)
    {
        Dictionary<object, object> uf = (Dictionary<object, object>)param;
        int windowid = (int)uf["window"];
        string txt = (string)uf["txt"];
        int xx = (int)uf["xx"];
        int yy = (int)uf["yy"];
        string goodname = (string)uf["goodname"];
    }

    /// <summary>
    /// Rebuilds mLocalEmail from "&lt;SavePath&gt;/cache/data/email/&lt;character name&gt;.txt",
    /// split on '@' with empty pieces skipped. Example: "0a@1b@" gives ["0a", "1b"]. Text with no
    /// '@' adds nothing; no character or no file leaves the list empty.
    /// </summary>
    void LocalEmailInit()
    {
        mLocalEmail.Clear();

        if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
        {
            string path = InterSource.StaticData.SavePath + "/cache/data/email/" + Global.mInterClient.mMainCharacter.mName + ".txt";
            if (System.IO.File.Exists(path))
            {
                string str = System.Text.Encoding.UTF8.GetString(Global.ReadBytes(path));
                if (!string.IsNullOrEmpty(str) && str.Contains("@"))
                {
                    for (int i = 0; i < str.Split('@').Length; i++)
                    {
                        if (!string.IsNullOrEmpty(str.Split('@')[i])) mLocalEmail.Add(str.Split('@')[i]);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Counts entries whose first character is "0"; with ["0a", "1b", "0c"] the result is 2.
    /// </summary>
    int LocalEmailCount()
    {
        int count = 0;

        if (mLocalEmail != null)
        {
            for (int i = 0; i < mLocalEmail.Count; i++)
            {
                if (!string.IsNullOrEmpty(mLocalEmail[i]) && mLocalEmail[i].Substring(0, 1) == "0")
                {
                    count++;
                }
            }
        }

        return count;
    }


    /// <summary>
    /// 100 runs the first-time setup when entering play, 103 starts the reconnect check, and any
    /// other value returns to login.
    /// </summary>
    void processUIentergame(object param)
    {
        switch ((int)param)
        {
            case 100:
                SkillParam.Init();
                InterMsg.InterGemDef.LoadData();
				_DisplayGround.LoadMapFindMonsterJson();
                LocalEmailInit();
				Global.mInterClient.IconTalk("czxg", string.Empty, "100");
				SetDepth(JiaZai, 550);//JiaZai层级大于zztext142
                break;
            case 103:
                ShowConnectAgainTips();
                break;
            default:
                BackToLogin();
                break;
        }

    }

    /// <summary>
    /// Loads the tip prefab, parents it under Login at unit scale and origin, and hands param to
    /// LoginUnusualTips; a missing prefab or component means nothing is shown.
    /// </summary>
    void processUnusualtip(object param)
    {
        GameObject obj = Resources.Load("Login/UnusualTipPanel", typeof(GameObject)) as GameObject;
        if (obj != null)
        {
            GameObject go = Instantiate(obj) as GameObject;
            if (go != null)
            {
                go.transform.parent = Login;
                go.transform.localScale = Vector3.one;
                go.transform.localPosition = Vector3.zero;

                LoginUnusualTips src = go.GetComponent<LoginUnusualTips>();
                if (src != null)
                { src.SetData(param); }
            }
        }
    }
    /// <summary>
    /// Every 32879 sender must pass a ConfirmWindowParam; each of its fields goes straight to
    /// ConfirmWindow.Init.
    /// </summary>
    void pubConfirm(object param)
    {
        var _param = param as ConfirmWindowParam;
        ConfirmWindow.Instance.Init(_param.text, _param.clickbutton, _param.attach, _param.windowTitle,
        _param.enterTitle, _param.closeTitle, _param.buttonevent1, _param.buttonevent2, _param.needSelelctTipControl,
        _param.selectKey, _param.oneButton);
    }

    /// <summary>
    /// Instantiates a fresh PubItemPrefab for every call and lets PubItemInit build the item from
    /// param.
    /// </summary>
    void processCreatItem(object param)
    {
        GameObject obj = Resources.Load("ItemPrefab/PubItemPrefab", typeof(GameObject)) as GameObject;
        if (obj != null)
        {
            GameObject go = Instantiate(obj) as GameObject;
            if (go != null)
            {
                PubItemInit pubItemCont = go.GetComponent<PubItemInit>();
                if (pubItemCont != null)
                { pubItemCont.Creat(param); }
            }
        }
    }

    /// <summary>
    /// 0 hides an existing button; 1 shows it, creating it once under Windows if no instance exists
    /// yet; other values do nothing.
    /// </summary>
    void processFlyShoeButton(object param)
    {
        int flags = (int)param;
        switch (flags)
        {
            case 0:
                if (FlyShoeButton.Instance != null)
                {
                    FlyShoeButton.Instance.HideFlyButton();
                }
                break;
            case 1:
                if (FlyShoeButton.Instance == null)
                {
                    var FlyShoeButtonObj = Resources.Load("FlyShoe/FlyButton", typeof(GameObject)) as GameObject;
                    if (FlyShoeButtonObj != null)
                    {
                        GameObject flyShoeButton = Instantiate(FlyShoeButtonObj) as GameObject;
                        flyShoeButton.transform.parent = Windows.transform;
                        flyShoeButton.transform.localScale = new Vector3(1.2f, 1.2f, 0);
                        // Placed at a fixed offset in Windows, scaled 1.2 in x and y.
                        flyShoeButton.transform.localPosition = new Vector3(140, -130, 0);
                        if (flyShoeButton != null)
                        {
                            var flyShoe = flyShoeButton.GetComponent<FlyShoeButton>();
                            if (flyShoe != null)
                            {
                                flyShoe.ShowFlyButton();
                            }
                        }
                    }
                }
                else
                {
                    FlyShoeButton.Instance.ShowFlyButton();
                }

                break;
        }
    }
    void processBuyVIPPanel(object param)
    {
    }
    /// <summary>
    /// Entering a map hides a visible task tip.
    /// </summary>
    void ProcessMapEnter(object param)
    {
        if (tasktipspanel != null && tasktipspanel.activeSelf)
        {
            tasktipspanel.GetComponent<TaskTips>().SetActiveState(false);
        }
    }

    void processMiniTask(object param)
    {
        if (_MiniTaskController != null)
        {
            _MiniTaskController.FreshTask(param);
        }
    }
    void processNewFunction(object param)
    {
        Dictionary<string, object> nMsg = (Dictionary<string, object>)param;
        int flags = (int)nMsg["flag"];
        string Icon = (string)nMsg["Icon"];
        string msg = (string)nMsg["msg"];
        string msgDetail = (string)nMsg["msgDetail"];
    }

    /// <summary>
    /// 5, 36, 64, 68 and 80 are delayed through WaitOpenPanel; the others act at once, and unlisted
    /// IDs do nothing.
    /// </summary>
    void processSevenDayWindown(object param)
    {
        int windowId = (int)param;
        switch (windowId)
        {
            case 5:
            case 36:
            case 64:
            case 68:
            case 80:
                // Started by name so that it can be stopped by name: a newer request cancels a
                // delayed one that has not run yet.
                StopCoroutine("WaitOpenPanel");
                StartCoroutine("WaitOpenPanel", windowId);
                break;
            case 53:
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("皇城争霸", null, null, "menu_others"));
                break;
            case 100:
                DisplayMap.ShowJHM = true;
                break;
            case 200:
            case 201:
                DisplayMap.HCorZYZ = windowId;
                break;
            case 220:
                UIManager.GetInstance().OpenCommon("vipalertpanel", param);
                break;
            case 300:
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("技能", null, 1));
                break;
            case 500:
                _xmlDataParse.ParseLinkText("event:local_guide_more", string.Empty, false, 0);
                break;
        }
    }

    /// <summary>
    /// Waits 2.5 s while a LoadingPanel instance exists and no time otherwise, then opens the panel
    /// for the ID; 36 opens nothing.
    /// </summary>
    IEnumerator WaitOpenPanel(int WindownId)
    {
        float wait = 0.0f;
        if (LoadingPanel.Instance != null)
        {
            wait = 2.5f;
        }

        yield return new WaitForSeconds(wait);
        switch (WindownId)
        {
            case 5:
                {
                    EquipQuickPush.InitParam pushParam = new EquipQuickPush.InitParam();
                    pushParam.panelName = "终极技能";
                    UIManager.GetInstance().OpenCommon("equipquickpush", pushParam);
                    break;
                }
            case 36:
                break;
            case 64:
                Debug.LogError("8元神兵");
                break;
            case 68:
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("战斗力分析", null, null, "menu_nolist"));
                break;
            case 80:
                {
                    EquipQuickPush.InitParam pushParam = new EquipQuickPush.InitParam();
                    pushParam.panelName = "祝福油";
                    UIManager.GetInstance().OpenCommon("equipquickpush", pushParam);
                    break;
                }
        }
    }

	/// <summary>
	/// Called by UIManager through the delegate set in Awake; param must be a FullShieldWindowMsg.
	/// </summary>
	private void FullShiledOpenImpl(object param)
	{
        AfWindowMgr.Instance.Show((FullShieldWindowMsg)param);
	}

	/// <summary>
	/// false closes the top full-shield window, true closes all of them.
	/// </summary>
	private void FullShiledCloseImpl(bool all)
	{
        if (!all)
        {
            AfWindowMgr.Instance.Close();
        }
        else
        {
            AfWindowMgr.Instance.CloseAllAfWindow();
        }
	}

    /// <summary>
    /// Positions 2000 to 2199 inclusive are also forwarded as 32910. A non-zero show_flags marks
    /// the item as new and, for one-key-use types, offers it through the quick-use panel; the bag
    /// and gem red points are refreshed in every case.
    /// </summary>
    private void Process_ITEM_CHANGE(object param)
    {
        Dictionary<string, int> msgObj = param as Dictionary<string, int>;

        if (msgObj != null)
        {
            if (msgObj["position"] >= 2000 && msgObj["position"] <= 2199)
                ZalvaNo.MsgDispatch.SendMsg(32910, msgObj["position"]);

            // The item table is read under its own lock, so the lookup and cast happen together.
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(msgObj["position"]))
                {
                    InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[msgObj["position"]];
                    if (msgObj["show_flags"] >= 1)
                    {
                        item.mIsNewGet = true;   // a new item: the bag marks it
                        if (ItemUtil.CanOneKeyUse(item.mTypeID))
                        {
                            quick.mItem = item;   // and the main screen offers to use it
                            quick.gameObject.SetActive(true);
                        }
                    }
                }
            }
        }

        Global.uiMsgReceive.mNoticeSystem.SetStatus(Global.GetBeiBaoNumHave(), "背包");
        Global.uiMsgReceive.mNoticeSystem.SetStatus(GemSystem.GetRedPoint(), "头像/角色/魂石");
    }

    void Process_GEM_INFO_CHANGE(object param)
    {
        Global.uiMsgReceive.mNoticeSystem.SetStatus(GemSystem.GetRedPoint(), "头像/角色/魂石");
    }
    /// <summary>
    /// Unread count is server mails with istate 0 plus local mails counted by LocalEmailCount; the
    /// flag sent as 32795 is false only when the total is 0.
    /// </summary>
    void Process_INTER_NOTIFY_MAIL(object param)
    {
        List<Dictionary<string, object>> emailReq = (List<Dictionary<string, object>>)param;
        if (emailReq != null)
        {
            EmailController.mEmailNum = 0;
            for (int i = 0; i < emailReq.Count; i++)
            {
                if ((int)emailReq[i]["istate"] == 0)
                    EmailController.mEmailNum++;
            }
            EmailController.mEmailNum += LocalEmailCount();
            Dictionary<string, bool> nMsg = new Dictionary<string, bool>();
            if (EmailController.mEmailNum == 0)
                nMsg.Add("EMail", false);
            else
                nMsg.Add("EMail", true);

            ZalvaNo.MsgDispatch.SendMsg(32795, nMsg);
                
        }
    }

    /// <summary>
    /// Each new-mail notice adds one to the shared count and always sends the mail flag as true.
    /// </summary>
    void Process_INTER_NOTIFY_NEW_EMAIL(object param)
    {
        int count = 0;
        count = EmailController.mEmailNum;
        count++;
        EmailController.mEmailNum = count;
        Dictionary<string, bool> nMsg = new Dictionary<string, bool>();
        nMsg.Add("EMail", true);
        ZalvaNo.MsgDispatch.SendMsg(32795, nMsg);
    }

    /// <summary>
    /// The table's entries are not read here; a non-null table only sends the same param to
    /// OpenNpcShop under the guild shop name.
    /// </summary>
    void Process_NOTIFY_GUILD_SHOP(object param)
    {
        Dictionary<object, InterMsg.InterGoods> msgObj = (Dictionary<object, InterMsg.InterGoods>)param;
        if (msgObj != null)
            OpenNpcShop(param, "公会商店");
    }
    /// <summary>
    /// Window ID to dispose flag, written by Process_RES_DISPOSE_FLAG. BackToLogin and
    /// BackToSelectChar set it to null, which is why that handler recreates it.
    /// </summary>
    [HideInInspector]
    public Dictionary<int, int> mDisposeFlag = new Dictionary<int, int>();
    // 界面管理
    void Process_BLACK_BOARD_NOTIFY(object param)
    {
        // An empty board text restores the left task panel and closes the board; any text hides
        // the task panel and opens the board.
        if (Global.mInterClient.mBlackBoardMsg == string.Empty)
        {
            UIManager.GetInstance().Close("zyzpanel");
            ShowLeftTaskPanel(true);
        }
        else
        {
            ShowLeftTaskPanel(false);
            UIManager.GetInstance().OpenCommon("zyzpanel", null);
        }
    }

    /// <summary>
    /// Returns to login without switching account, then shows the reason one second later through
    /// SessionClosed.
    /// </summary>
    void Process_SESSION_CLOSED(object param)
    {
        Global.AFDebug("InterRecEvent.SESSION_CLOSED");
        BackToLogin(false);
        StartCoroutine(SessionClosed(param));
    }

    /// <summary>
    /// A non-zero limit closes and reopens the countdown so it restarts with the new data; zero
    /// closes both countdown windows.
    /// </summary>
    void Process_FB_COUNT_DOWN(object param)
    {
        Dictionary<object, object> msgObj = (Dictionary<object, object>)param;
        if ((int)msgObj["limittime"] != 0)
        {
            UIManager.GetInstance().Close("fbcounttime");
            UIManager.GetInstance().OpenCommon("fbcounttime", param);
        }
        else
        {
            UIManager.GetInstance().Close("fbcounttime");
            UIManager.GetInstance().Close("pkcounttime");
        }
    }
    /// <summary>
    /// The flag's last digit decides and the digits above it are an activity count. Example: 30
    /// gives flag 0 and count 3, stored for the window; 37 gives flag 7, which removes the window
    /// from both tables. AfWindowMgr is refreshed afterwards.
    /// </summary>
    void Process_RES_DISPOSE_FLAG(object param)
    {
        Dictionary<string, int> msgObj = param as Dictionary<string, int>;
        if (mDisposeFlag == null) { mDisposeFlag = new Dictionary<int, int>(); }
        if (LittleMap.mActivityNum == null) { LittleMap.mActivityNum = new Dictionary<int, int>(); }
        
        if (msgObj != null)
        {
            int iWindowId = msgObj["windowid"];
            int iDisposeFlag = msgObj["flag"];
            int flag = iDisposeFlag % 10;
            int activit = iDisposeFlag / 10;
            if (flag == 0)
            {
                if (mDisposeFlag.ContainsKey(iWindowId))
                {
                    mDisposeFlag[iWindowId] = flag;
                }
                else
                {
                    mDisposeFlag.Add(iWindowId, flag);
                }
                if (LittleMap.mActivityNum.ContainsKey(iWindowId))
                {
                    LittleMap.mActivityNum[iWindowId] = activit;
                }
                else
                {
                    LittleMap.mActivityNum.Add(iWindowId, activit);
                }
            }
            else
            {
                if (mDisposeFlag.ContainsKey(iWindowId))
                {
                    mDisposeFlag.Remove(iWindowId);
                }
                if (LittleMap.mActivityNum.ContainsKey(iWindowId))
                {
                    LittleMap.mActivityNum.Remove(iWindowId);
                }
            }
            AfWindowMgr.Instance.UpdateActivitCount();
        }
    }


    /// <summary>
    /// The per-character key "group_&lt;name&gt;" holds 2 for auto-accept, 1 for asking through a
    /// tip, and any other value for auto-refuse. With no key yet, 2 is stored and the invitation is
    /// accepted.
    /// </summary>
    void Process_INVITE_GROUP_TO_MEMBER(object param)
    {
        string key = "group_" + Global.mInterClient.mMainCharacter.mName;
        if (PlayerPrefs.HasKey(key))
        {
            int agreeInfo = PlayerPrefs.GetInt(key);
            if (agreeInfo == 2)
            {
                Dictionary<object, object> nMsg2 = (Dictionary<object, object>)param;
                string leader = (string)nMsg2["leader_name"];
                int groupid = (int)nMsg2["group_id"];
                Global.mInterClient.AgreeInviteGroup(leader, groupid);
            }
            else if (agreeInfo == 1)
            {
                _GamePanelController.ShowTeamTip(1, param);
            }
            else
            {
                Dictionary<object, object> nMsg2 = (Dictionary<object, object>)param;
                Global.Alert("已拒绝加入" + (string)nMsg2["leader_name"] + " 的队伍");
                Global.mInterClient.Refuse_Group((string)nMsg2["leader_name"]);
            }
        }
        else
        {
            PlayerPrefs.SetInt(key, 2);
            Dictionary<object, object> nMsg = (Dictionary<object, object>)param;
            string leader = (string)nMsg["leader_name"];
            int groupid = (int)nMsg["group_id"];
            Global.mInterClient.AgreeInviteGroup(leader, groupid);
        }
    }
    /// <summary>
    /// Same per-character setting as Process_INVITE_GROUP_TO_MEMBER, applied to a player asking to
    /// join; param is that player's name.
    /// </summary>
    void Process_JOIN_GROUP_TO_LEADER(object param)
    {
        string key = "group_" + Global.mInterClient.mMainCharacter.mName;
        if (PlayerPrefs.HasKey(key))
        {
            int agreeInfo = PlayerPrefs.GetInt(key);
            if (agreeInfo == 2)
            {
                string player_name = (string)param;
                Global.mInterClient.AgreeJoinGroup(player_name);
            }
            else if (agreeInfo == 1)
            {
                _GamePanelController.ShowTeamTip(2, param);
            }
            else
            {
                Global.Alert("已拒绝" + (string)param + " 加入队伍");
                Global.mInterClient.Refuse_Group((string)param);
            }
        }
        else
        {
            PlayerPrefs.SetInt(key, 2);
            string player_name = (string)param;
            Global.mInterClient.AgreeJoinGroup(player_name);
        }
    }
    /// <summary>
    /// The guild shop is requested again only while the mall state is GuildShop.
    /// </summary>
    void Process_REFRESH_GUILD_SHOP(object param)
    {
        if (DisplayMap.mMallState == (int)DisplayMap.MallState.GuildShop)
        {
            Global.mInterClient.ReqGuildShop();
        }
    }
    /// <summary>
    /// Text tagged "&lt;HDTS&gt;" from characters above level 1 goes to the event push after a
    /// delay; other text goes to chat as a system message.
    /// </summary>
    void Process_ALERT_NOTIFY(object param)
    {
        Dictionary<object, object> msgContentList = (Dictionary<object, object>)param;
        string msgContent = (string)msgContentList["msg"];
        if (Global.mInterClient.mMainCharacter.mLevel > 1 && msgContent.Contains("<HDTS>"))
        {
            msgContent = msgContent.Replace("<HDTS>", string.Empty);
            // The ID comes before the first '#' of the part before the first '?'. Example:
            // "24#abc?x" gives "24#abc", then "24", so nId is 24; text that does not parse leaves
            // 0.
            string[] Split = msgContent.Split('?');
            string[] Split2 = Split[0].Split('#');
            int nId = 0;
            int.TryParse(Split2[0], out nId);
            if (nId == 24)//无主之地-马上离开推图状态
            {
                if (DisplayMap.mTarget != null)
                {
                    DisplayMap.mTarget.StopMove();
                    DisplayMap.mIsCrossAuto = false;
                }
            }
            StartCoroutine(WaitSendHDTS(msgContent));
        }
        else
        {
            _ChatMessage.ShowSystemMessage(param);
        }
    }
    /// <summary>
    /// Waits 2 s when loadController is set, resets HDTSSeed, then sends 32838, which OpenHDTSPanel
    /// receives and only logs.
    /// </summary>
    IEnumerator WaitSendHDTS(string param)
    {
        float wait = 0.0f;
        if (loadController != null)
        {
            wait = 2.0f;
        }

        yield return new WaitForSeconds(wait);
        HDTS.HDTSSeed = -1;
        ZalvaNo.MsgDispatch.SendMsg(32838, param);
        yield break;
    }

    /// <summary>
    /// Money changes are written to chat, then the top-left currency display is refreshed if it
    /// exists.
    /// </summary>
    void Process_GameMoneyChange(object param)
    {
        _ChatMessage.GetMoneyMessage(param);
        if (LeftTopController.Instance != null)
        {
            LeftTopController.Instance.UpdateYuanbaoJinbi();
        }
    }

    /// <summary>
    /// param is a ghost ID. When it is the player's own, the rebirth success panel opens and the
    /// own name is redrawn; otherwise the matching scene object, if both it and its ghost exist,
    /// gets its name redrawn.
    /// </summary>
    void Process_NEW_REBORNATTRIBUTE_CHANGE(object param)
    {
        uint index = (uint)param;
        if (DisplayMap.mTarget != null && index.Equals(DisplayMap.mTarget.mParam))
        {
            UIManager.GetInstance().OpenCommon("zhuanshengsuccessprefab", null);
			if (DisplayMap.mTarget != null)
				DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
		}
		else
		{
            if (DisplayMap.mLayerMid != null)
            {
                DisplayPixesObject playerObj = DisplayMap.mLayerMid.find_object(index);

                InterMsg.InterGhost pr = null;
                lock (Global.mInterClient.mMap.mGhosts)
                {
                    // Ghost keys are the ID as text, so a uint 7 is looked up as "7".
                    if (Global.mInterClient.mMap.mGhosts.ContainsKey(index.ToString()))
                    {
                        pr = Global.mInterClient.mMap.mGhosts[index.ToString()];
                    }
                }

                if (playerObj != null && pr != null)
                {
                    DisplayMap.SetGhostName(pr, (DisplayObjectPlayer)playerObj);
                }
            }


        }
    }
    void Process_NPCShop(object param)
    {
        OpenNpcShop(param, "商城");
    }

    // Use this for initialization
    void Start()
    {
        // Start runs after every Awake: the resource URL and item tip panel are set up, Windows
        // gets depth 10, and the GuideManager singleton is created.
        InterSource.StaticData.MAINURL = Global.serverRes;
        ItemTipPanel.Instance.InitItemTipPanel();
        SetDepth(Windows, 10);
        GuideManager.Instance();
    }

    /// <summary>
    /// FixedUpdate's Time.deltaTime is the fixed step, so with the default 0.02 s every call passes
    /// the 0.01 s test and turns the spinner 8 degrees.
    /// </summary>
    void FixedUpdate()
    {
        LoadingTime += Time.deltaTime;
        if (LoadingTime >= 0.01f)
        {
            LoadingTime = 0.0f;
            this.Round.transform.Rotate(new Vector3(0, 0, -8));
        }

        if (AddMainPanelAlpha)
        {
            // Alpha rises by 3 per second, so a panel at 0 is fully shown after about 0.33 s.
            mMainPanel.alpha += Time.deltaTime * 3;
            //缓慢出现主界面
            if (mMainPanel.alpha >= 1)
            {
                mMainPanel.alpha = 1;
                AddMainPanelAlpha = false;
            }
        }
    }

    /// <summary>
    /// After the new-player tips close, the little map, chat and game panel are shown if hidden,
    /// the main panel fades in, and 32809 sends 2 to processMiniTask.
    /// </summary>
    void CloseNewPlayerTip(object param)
    {
        UIManager.GetInstance().Close("newplayertips");
        if (!littleMap.gameObject.activeSelf)
        {
            littleMap.gameObject.SetActive(true);
        }
        if (!_ChatMessage.gameObject.activeSelf)
        {
            _ChatMessage.gameObject.SetActive(true);
        }
        if (!_GamePanelController.gameObject.activeSelf)
        {
            _GamePanelController.gameObject.SetActive(true);
        }
        //缓慢出现主界面
        AddMainPanelAlpha = true;
        ZalvaNo.MsgDispatch.SendMsg(32809, 2);
    }

    /// <summary>
    /// Counts the offline timer down once per InvokeRepeating tick and stops the repeat at 0.
    /// </summary>
    private void ReduceOfftime()
    {
        LittleMap.OffDeadTime--;
        if (LittleMap.OffDeadTime <= 0)
        {
            LittleMap.OffDeadTime = 0;
            this.CancelInvoke("ReduceOfftime");
        }
    }

    /// <summary>
    /// The panel receives "param&amp;killer" (killer may be empty). Both the UI event mask and the
    /// game camera are limited to layer 12 (1 &lt;&lt; 12 = 4096) until CloseRevivalPanel sets them
    /// back to layer 9.
    /// </summary>
    void OpenRevivalPanel(object param)
    {
        _GameCameraEffect.enabled = true;
        string paramNew = param.ToString() + "&" + WhoKillMe;
        UIManager.GetInstance().OpenCommon("revivalpanel", paramNew);
        IsDie = true;
        _UICamera.eventReceiverMask = 1 << 12;
        _Camera.cullingMask = 1 << 12;
    }
    void CloseRevivalPanel(object param)
    {
        _GameCameraEffect.enabled = false;
        WhoKillMe = string.Empty;
        UIManager.GetInstance().Close("revivalpanel");
        IsDie = false;
        _UICamera.eventReceiverMask = 1 << 9;
        _Camera.cullingMask = 1 << 9;//设置相机的显示范围1<<9 1左移9位为512
    }

    /// <summary>
    /// Sends the friend change with code 100 for the named player.
    /// </summary>
    void AddFriend(object param)
    {
        Global.mInterClient.FriendChange((string)param, 100);
    }
    // a player asks to be friends: taken at once when the friends window's toggle says so, else asked
    void Process_FRIEND_INVITATION(object param)
    {
        if (Global.isAutoAgreeFriendRequest)
        {
            AddFriend(param);
            return;
        }
        ConfirmWindowParam confirm = new ConfirmWindowParam();
        confirm.text = (string)param + " 请求加你为好友";
        // The lambda captures param, so the name accepted is the one from this invitation even if
        // others arrive first.
        confirm.clickbutton = (ok) => { if (ok) AddFriend(param); };
        ZalvaNo.MsgDispatch.SendMsg(32879, confirm);
    }
    void InviteTeam(object param)
    {
        Global.mInterClient.FastTeam((string)param);
    }
    void RefreshSpirit(object param)
    {
        if (DisplayMap.mTarget != null)
            DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
    }
    /// <summary>
    /// A visible activity tip is closed first, then loadActivityTips shows the new text using the
    /// prefab.
    /// </summary>
    void AddActivityTips(object param)
    {
        if (activityTipsPanel != null)
        {
            var a = activityTipsPanel.GetComponent<ActivityTips>();
            if (a != null)
            {
                a.CloseActivity(true);
            }
        }
        loadActivityTips(activityTipPrefab, param);
    }
    void AddActivateTips(object param)
    {
        UIManager.GetInstance().OpenCommon("activatetipspanel", param);
    }
    /// <summary>
    /// Closing before opening makes a repeated call rebuild the equip tip with the new param.
    /// </summary>
    void AddEquipTips(object param)
    {
        UIManager.GetInstance().Close("equiptipspanel");
        UIManager.GetInstance().OpenCommon("equiptipspanel", param);
    }
    /// <summary>
    /// A different text, or none shown yet, reopens the tip; the same text only restarts its timer.
    /// </summary>
    void AddTaskTips(object param)
    {
        var p = (string)param;
        if (TaskTips.Instance != null)
        {
            if (string.IsNullOrEmpty(TaskTips.Instance.Text) || TaskTips.Instance.Text.CompareTo(p) != 0)
            {
                OpenTaskTipsPanel(param);
            }
            else
            {
                TaskTips.Instance.ResetTime();
            }
        }
        else
        {
            OpenTaskTipsPanel(param);
        }
    }
    /// <summary>
    /// The panel is created once under Windows; a visible one is turned off before AFUIInit so the
    /// new text starts its show from scratch.
    /// </summary>
    void OpenTaskTipsPanel(object param)
    {
        if (tasktipspanel == null)
        {
            tasktipspanel = Instantiate(tasktipsPrefab) as GameObject;
            tasktipspanel.transform.parent = Windows.transform;
            tasktipspanel.transform.localScale = Vector3.one;
            tasktipspanel.transform.localPosition = Vector3.zero;
        }
        if (tasktipspanel.activeSelf)
        {
            tasktipspanel.GetComponent<TaskTips>().SetActiveState(false);
        }
        tasktipspanel.GetComponent<TaskTips>().AFUIInit(param);

        tasktipspanel.GetComponent<TaskTips>().SetActiveState(true);
    }
    void AddChangeItemTips(object param)
    {       
        _GamePanelController.ShowNewEquipTip(param);
    }
    /// <summary>
    /// 32838 messages end here and only write a log line.
    /// </summary>
    void OpenHDTSPanel(object param)
    {
        UnityEngine.Debug.Log("屏蔽大事件推送功能");
    }
    void OpenGodOfWar(object param)
    {
        UIManager.GetInstance().Close("afmenu");
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("战神", null, null));
    }

    void OpenYoujian(object param)
    {
        UIManager.GetInstance().Close("afmenu");
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("邮件", null, null));
    }

    void OpenTeSeWanFa(object param)
    {
    }

    void OpenCZJL(object param)
    {
        switch ((int)param)
        {
		case 0:
			UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("七日充值", null, null, "menu_others"));
            break;
        case 1:
            break;
        }
    }

    void OpenAresPanel(object param)
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("战神", null, null));
    }

    void OpenFULI(object param)
    {
        switch ((int)param)
        {
		case 0:
			break;
        case 2:
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("在线奖励", null, null));
            break;
        }
    }

    void OpenCHAOZHIPanel(object param)
    {
		Debug.LogError ("屏蔽首充");
    }
    void OnAddRotary(object param)
    {
        AddRotary(param);
    }
    void OnVcoinShopList(object param)
    {
        Global.mInterClient.VcoinShopList();
    }
    void OnOpenOtherPlayerPanel(object param)
    {
        openOtherPlayerPanel(param);
    }

    /// <summary>
    /// The loading hint is turned on and off around the open, so it shows only while OpenCommon
    /// runs.
    /// </summary>
    void OpenTaskPanel(object param)
    {
        UIManager.GetInstance().Close("afmenu");
        JiaZai.SetActive(true);
        UIManager.GetInstance().OpenCommon("taskpanel", param);
        Global.UIOpenSound();
        JiaZai.SetActive(false);
    }
    /// <summary>
    /// Does nothing while a guide tip or the special new-function tip exists. Dialog text
    /// containing "taskroot" opens the task dialog, text containing "window" opens the special
    /// dialog (only with a player in the scene), and anything else is routed by the NPC name.
    /// </summary>
    void OpenDialogPanel(object param)
    {
        if (GuideTip.Instance != null)
        {
            return;
        }
        else if (NewFunctionTipsSpecial.Instance != null)
        {
            return;
        }

        // When the stored dialog html carries this marker, it replaces param and the NPC name, so
        // the item-use confirmation goes through the routing below.
        if (_xmlDataParse.mDialogHtml.Contains("覆盖当前状态"))
        {
            _xmlDataParse.mTalkNPCName = "使用物品";
            param = _xmlDataParse.mDialogHtml;
            ItemTipPanel.Instance.CloseTip();
        }

        // param must be a string here, or the Contains calls below fail on null.
        string NpcText = param as string;
        if (_dialogController != null && NpcText.Contains("taskroot"))
        {
            UIManager.GetInstance().CloseAll(string.Empty);
            UIManager.GetInstance().CloseAllAfwindow();
            _dialogController.gameObject.SetActive(true);
            _dialogController.StartInsertData(_xmlDataParse.mDialogHtml);
        }
        else if (NpcText.Contains("window"))
        {
            if (DisplayMap.mTarget == null)
            { return; }
            UIManager.GetInstance().Close("afmenu");
            _NewDialogControllerSpecial.gameObject.transform.localPosition = new Vector3(0, 0, -55);
            _NewDialogControllerSpecial.gameObject.SetActive(true);
            _NewDialogControllerSpecial.StartLoad(param as string);
        }
        else
        {
            // Named NPCs open their own window; an unknown name clears all windows and shows the
            // standard dialog with the stored html.
            switch (_xmlDataParse.mTalkNPCName)
            {
                case "传送员":
                    break;
                case "转生使者":
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("装备合成", null, _xmlDataParse));
                    break;
                case "除魔使者":
                    WindowsMgr.minstance.Open("demonslayerpanel", null);
                    break;
                case "书店老板":
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("低级技能", null, null));
                    break;
                case "仓库":
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("仓库", null, null));
                    break;
				case "坐骑幻境":
					if(GuideTip.Instance != null || DisplayMap.mTarget == null)
					{
						return;
					}
					UIManager.GetInstance().Close("activityfbplane"); 
					UIManager.GetInstance().OpenCommon("activityfbplane",null); 
					break;
                default:
                    UIManager.GetInstance().CloseAll(string.Empty);
                    UIManager.GetInstance().CloseAllAfwindow();
                    _dialogController.gameObject.SetActive(true);
                    _dialogController.StartInsertData(_xmlDataParse.mDialogHtml);
                    break;
            }
        }
    }
    /// <summary>
    /// Only the open dialog is closed: the standard one is also cleaned and followed by 32809 with
    /// 7, while the special one is just hidden.
    /// </summary>
    void OnQuitDialogPanel(object param)
    {
        if (_dialogController.gameObject.activeSelf)
        {
            Global.UICloseSound(0.1f);
            _dialogController.CleanData();
            _dialogController.gameObject.SetActive(false);
            if (DisplayMap.mShowXunzhang && _ChatMessage.ShowItemPanel != null)
            {
                Destroy(_ChatMessage.ShowItemPanel);
                _ChatMessage.ShowItemPanel = null;
            }

            // Task-following survives closing the dialog only when the current task is main-line.
            DisplayMap.mIsDoingTask = TaskManager.Instance.IsMainLine && DisplayMap.mIsDoingTask ? true : false;

            ZalvaNo.MsgDispatch.SendMsg(32809, 7);
        }
        else if (_NewDialogControllerSpecial.gameObject.activeSelf)
        {
            _NewDialogControllerSpecial.gameObject.SetActive(false);
        }
    }
    /// <summary>
    /// UIManager calls loadBgPanel once the background is loaded, and it acts on mBgState.
    /// </summary>
    void OpenBGPANEL(object param)
    {
        UIManager.GetInstance().OpenCommon("bgpanel", param, null, loadBgPanel);
    }
    void CloseBGPANEL(object param)
    {
        UIManager.GetInstance().Close("bgpanel");
    }
    void OpenLoginPanel(object param)
    {
        loadLogin(param);
    }
    void OpenLoading(object param)
    {
        UIManager.GetInstance().OpenCommon("loading", param, null, loadLoadingDone);
    }
    /// <summary>
    /// A null param means switch account as well; a bool param decides it. Chat, the new-equip tip,
    /// the equip tip and the power animation are cleared afterwards.
    /// </summary>
    void BackLogin(object param)
    {
        bool shouldCallLogin = true;
        if (param != null)
        {
            shouldCallLogin = (bool)param;
        }
        BackToLogin(shouldCallLogin);
        _ChatMessage.Clear();
        _GamePanelController.CloseNewEquipTip();
        UIManager.GetInstance().Close("equiptipspanel");

        if (PowerAnimationObj != null)
        {
            Destroy(PowerAnimationObj.gameObject);
        }
    }

    /// <summary>
    /// Same cleanup as BackLogin but returning to character select, and it also closes the activity
    /// tip.
    /// </summary>
    void BackSelectChar(object param)
    {
        BackToSelectChar();
        _ChatMessage.Clear();
        _GamePanelController.CloseNewEquipTip();

        if (activityTipsPanel != null)
        {
            var a = activityTipsPanel.GetComponent<ActivityTips>();
            a.CloseActivity(true);
        }
        UIManager.GetInstance().Close("equiptipspanel");

        if (PowerAnimationObj != null)
        {
            Destroy(PowerAnimationObj.gameObject);
        }
    }
    /// <summary>
    /// A map change closes the activity and equip tips and refreshes the function preview.
    /// </summary>
    void ChangeMap(object param)
    {
        if (activityTipsPanel != null)
        {
            var a = activityTipsPanel.GetComponent<ActivityTips>();
            a.CloseActivity(true);
        }
        UIManager.GetInstance().Close("equiptipspanel");
        FunPreNotice.Refresh();

    }

    /// <summary>
    /// Opens the loading panel, which loadConnectAgainTips turns into the reconnect panel.
    /// </summary>
    void OnShowConnectAgainTips(object param)
    {
        UIManager.GetInstance().OpenCommon("loading", param, null, loadConnectAgainTips);
    }

    void OnConnectAgainTips(object param)
    {
        ShowConnectAgainTips();
    }

    /// <summary>
    /// Sets the text and depth; FCM is not activated here.
    /// </summary>
    void ShowFCM(object param)
    {
        mChinaLimitTipsLab.text = ((string)param);
        SetDepth(FCM, 50);
    }
    void QuitFCM(object param)
    {
        FCM.SetActive(false);
    }

    void OnTabTarget(object param)
    {
        _DisplayGround.ChangeRangeTarget((int)param);
    }
    void OnShowNewFunctionSpecial(object param)
    {
        Debug.Log("屏蔽三大新功能开启，坐骑翅膀勋章");
    }
    void OnFunPreNotice(object param)
    {
        FunPreNotice.Initialze();
    }
    /// <summary>
    /// Stores the login uid and marks STATE_LOGIN, so the background load opens the login panel.
    /// </summary>
    void OnGetUseId(object param)
    {
        DisplayMap.mLoginName = m_Recieve.uid;
        mBgState = BgState.STATE_LOGIN;
        UIManager.GetInstance().OpenCommon("bgpanel", param, null, loadBgPanel);
    }
    void ProcessChinaLimit(object param)
    {
        ZalvaNo.MsgDispatch.SendMsg(32887/*显示防沉迷*/, param);
    }

    /// <summary>
    /// Recomputes VIP time every frame.
    /// </summary>
    void Update()
    {
        UpdateVIPTime();
    }
    /// <summary>
    /// Routes NPC and talk notices by "windowid", then by "talkid" where needed; unlisted windows
    /// do nothing.
    /// </summary>
    void NpcTalkWindow(object param)
    {
        Dictionary<object, object> Msg = (Dictionary<object, object>)param;
        switch ((int)Msg["windowid"])
        {
            case 1:
                if ((int)Msg["talkid"] == 0)
                {
                    WindowsMgr.minstance.Open("timedactivitypanel", param);
                }

                if ((int)Msg["talkid"] == 1)
                {
                    WindowsMgr.minstance.Open("phantompanel", param);
                }

                break;
            case 3:
                UIManager.GetInstance().OpenCommon("toastpanel", param);
                break;
            case 5:
                int action = (int)Msg["talkid"];
                if (action == 1)
                {
                    DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
                }
                break;
            case 8:
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("元神殿堂", null, param));
                break;
            case 12:
                //限时活动
                if (GuideTip.Instance != null || DisplayMap.mTarget == null)
                {
                    return;
                }
                UIManager.GetInstance().Close("activityfbplane");
                UIManager.GetInstance().OpenCommon("activityfbplane", param);
                break;
            case 21://世界BOss结界
                // The NPC ID is kept for SureEnterNextLevel_lhzj, which runs after the confirm
                // button.
                m_npcID_lhzj = (uint)Msg["srcid"];
                InsideNPCDialog_lhzj((string)Msg["msg"]);
                break;
            case 40:
                int talkid68 = (int)Msg["talkid"];
                if (talkid68 == 0)
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("限时活动", null, param));
                }
                break;
            case 41:
                int talkid = (int)Msg["talkid"];
                switch (talkid)
                {
                    case 2:
                        //取消离线倒计时的人数统计
                        string[] splitData = ((string)Msg["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
                        if (splitData[0] == "1")
                        {
                            LittleMap.OffDeadTime = 0;
                        }
                        break;
                    case 3:
                        // The value is the second '#' field of the first ';' field of the first
                        // '?' field: "a#120;b?c" gives 120. A new timer subtracts mLoadtime; a
                        // running one is kept.
                        string[] splitData2 = ((string)Msg["msg"]).Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
                        splitData2 = splitData2[0].Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                        string[] number = splitData2[0].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
                        int OffTime = int.Parse(number[1]);
                        if (LittleMap.OffDeadTime == 0)
                        {
                            OffTime -= Global.mInterClient.mMainCharacter.mLoadtime;
                            LittleMap.OffDeadTime = OffTime;
                        }
                        else
                        {
                            OffTime = LittleMap.OffDeadTime;
                        }

                        if (LittleMap.OffDeadTime > 0)
                        {
                            // Cancelling before InvokeRepeating keeps a single one-second tick
                            // however often this arrives.
                            base.CancelInvoke("ReduceOfftime");
                            base.InvokeRepeating("ReduceOfftime", 1f, 1f);
                        }
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("离线奖励", null, null));
                        break;
                    default:
                        break;
                }
                break;
            case 61:
                int talkid2 = (int)Msg["talkid"];
                switch (talkid2)
                {
                    case 0:
                        UIManager.GetInstance().Close("afmenu");
                        if (DisplayMap.mTarget != null)
                        {
                            DisplayMap.mTarget.StopMove();
                        }
                        DisplayMap.mIsDoTask = false;
                        DisplayMap.mIsDoingTask = false;
                        DisplayMap.mIsCrossAuto = false;
                        DisplayMap.mAutoFightState = DisplayMap.Em_nAutoFightState.None;
                        XmlDataParse.BeginPickUp = true;
                        UIManager.GetInstance().OpenCommon("fbstatistics", Msg["msg"]);

                        ZalvaNo.MsgDispatch.SendMsg(32809, 7);
                        break;
                    case 10:
                        UIManager.GetInstance().Close("fbstatistics");
                        break;
                    default:
                        break;
                }
                break;
            case 63:
                UIManager.GetInstance().OpenCommon("onekeyaddfriendspanel", Msg);
                break;
            case 65:
                int talkid3 = (int)Msg["talkid"];
                switch (talkid3)
                {
                    case 0:
                        // 0 checks the local function-level table against the server version and 1
                        // stores a new table; only the text before the first '?' is used.
                        CheckFunVer(((string)Msg["msg"]).Split('?')[0]);
                        break;
                    case 1:
                        SetFunVer(((string)Msg["msg"]).Split('?')[0]);
                        break;
                    default:
                        break;
                }
                break;
            case 69:
                int talkid4 = (int)Msg["talkid"];
                switch (talkid4)
                {
                    case 0:
                        // Builds a new buy panel under Windows each time and passes the "msg" text
                        // to BuyPlugs as its ID.
                        GameObject go = GameObject.Instantiate(Resources.Load("GameController/Prefab/BuyVIPPanel/BuyPanel", typeof(GameObject))) as GameObject;
                        go.transform.parent = Windows.transform;
                        go.transform.localPosition = Vector3.zero;
                        go.transform.localScale = Vector3.one;
                        BuyPlugs BuyPlugsObj = go.GetComponent<BuyPlugs>();
                        BuyPlugsObj.SetID((string)Msg["msg"]);
                        break;
                }
                break;
            case 111:
                // Checked in this order, so 1000 and above goes to the dungeon panel before 600
                // and 500 are tested, and every other value goes to UniversalFBTip.
                if ((int)Msg["talkid"] >= 1000)
                {
                    FBTaskPanel.Instance.HandleParam(Msg);
                }
                else if ((int)Msg["talkid"] == 600)
                {//任务快速推送处理
                    new TaskQuickPushHandler().OnHandle(Msg);
                }
                else if ((int)Msg["talkid"] == 500)
                {
                    ItemRecommendPanel.HandleParam(Msg);
                }
                else
                {
                    UniversalFBTip.HandleParam(Msg);
                }
                break;
            case 2000:
                // Stored for the revival panel, which opens later in a separate message.
                WhoKillMe = (string)Msg["msg"];
                break;
            case 2001:
                int talkid5 = (int)Msg["talkid"];
                if (talkid5 == 0)
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("回收", null, Msg));
                }
                break;
            case 2002:
                int talkid6 = (int)Msg["talkid"];
                switch (talkid6)
                {
                    case 0:
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("通天塔", null, Msg));
                        break;
                    default:
                        break;
                }

                break;
            case 164:
                //经验降低功能(提示炼化)
                if ((int)Msg["talkid"] == 0)
                {
                    UIManager.GetInstance().OpenCommon("exprefine", Msg);
                }
                break;
            case 165:
                //经验成长礼包
                if ((int)Msg["talkid"] == 0)
                {
                    WindowsMgr.minstance.Open("experienceuipanel", Msg);
                }
                break;
        }
    }

    /// <summary>
    /// Local data is "version#name_level;name_level..." from PlayerPrefs or, before any save, the
    /// FunLevel text asset. If that version is not lower than the server's, each pair sets a
    /// function level; otherwise the table is requested with IconTalk and arrives through
    /// SetFunVer.
    /// </summary>
    void CheckFunVer(string msg)
    {
        int localVer = 1;
        int serverVer = 1;
        string levels = string.Empty;
        if (PlayerPrefs.HasKey("FunctionLevel"))
        {
            string saved = PlayerPrefs.GetString("FunctionLevel");
            // Example: "3#funA_10;funB_20" gives version 3 and levels "funA_10;funB_20"; a version
            // that does not parse makes TryParse leave 0.
            int.TryParse(saved.Split('#')[0], out localVer);
            levels = saved.Split('#')[1];
        }
        else
        {
            TextAsset asset = Resources.Load("FunctionLevel/FunLevel", typeof(TextAsset)) as TextAsset;
            int.TryParse(asset.text.Split('#')[0], out localVer);
            levels = asset.text.Split('#')[1];
        }
        int.TryParse(msg, out serverVer);
        if (localVer >= serverVer)
        {
            string[] items = levels.Split(';');
            for (int i = 0; i < items.Length; i++)
            {
                if (!string.IsNullOrEmpty(items[i]))
                {
                    string funName = items[i].Split('_')[0];
                    int level = 1;
                    int.TryParse(items[i].Split('_')[1], out level);
                    DisplayGround.SetFunctionLevel(funName, level);
                }
            }
        }
        else
        {
            Global.mInterClient.IconTalk("FunctionLevel", string.Empty, "101");
        }
    }

    /// <summary>
    /// Applies the same "version#name_level;..." format as CheckFunVer and then saves the whole
    /// text, so the next check compares against this version.
    /// </summary>
    void SetFunVer(string msg)
    {
        string[] items = msg.Split('#')[1].Split(';');
        for (int i = 0; i < items.Length; i++)
        {
            if (!string.IsNullOrEmpty(items[i]))
            {
                string funName = items[i].Split('_')[0];
                int level = 1;
                int.TryParse(items[i].Split('_')[1], out level);
                DisplayGround.SetFunctionLevel(funName, level);
            }
        }
        PlayerPrefs.SetString("FunctionLevel", msg);
    }

    /// <summary>
    /// Runs only while time remains. Ticks are 100 ns, so dividing by 10,000,000 gives seconds
    /// since login. Example: a limit of 100 with 100 s elapsed and mLoadtime 0 gives 0, so VIP info
    /// is requested and the value drops to -1, which stops later frames from asking again.
    /// </summary>
    void UpdateVIPTime()
    {
        //VIP时效时间
        if (VIP.VIPTIME > 0 && Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
        {
            long SYSTime = System.DateTime.Now.ToUniversalTime().Ticks;
            VIP.VIPTIME = VIP.VIPTIMELIMIT - (int)((SYSTime - Global.LoginTime) / 10000000) - Global.mInterClient.mMainCharacter.mLoadtime;
            if (VIP.VIPTIME < 1f)
            {
                Global.mInterClient.GetVipinfo(Global.mInterClient.mMainCharacter.mVip);
                VIP.VIPTIME--;
            }
        }
    }

    /// <summary>
    /// The UI camera is reset first. With no player in the scene (login or character select) 32872
    /// leads to loadNoNetworkTips and the red points are hidden; in play the reconnect check runs.
    /// </summary>
    void DisconnectNet(object param)
    {
        StopCoroutine(ChangingUIScale());
        ResetUICamera();

        if (DisplayMap.mTarget == null) //在登录界面或角色选择界面 -> 直接提示断开重连
        {
            ZalvaNo.MsgDispatch.SendMsg(32872, null);
            Global.uiMsgReceive.HideRedPoint_TopAnchor();
            return;
        }
        // else在游戏内 -> 提示无网络信息，根据连接结果提示继续连接游戏还是退出游戏
        ShowConnectAgainTips();
    }

    void processActivityLevelChange(object param)
    {
    }
    /// <summary>
    /// Always refreshes the top-left power. The animation runs only when the old value is non-zero
    /// and the new one is higher: 0 to 500 and 500 to 400 are skipped, 500 to 600 animates.
    /// </summary>
    void ShowMainPower(object param = null)
    {
        _DisplayGround._LeftTopController.UpdatePower();
        Dictionary<object, object> dict = param as Dictionary<object, object>;
        if (dict != null && Res_PowerAnimation != null)
        {
            int oldAllce = (int)dict["oldAllce"];
            int newAllce = (int)dict["newAllce"];
            if (oldAllce == 0 || newAllce <= oldAllce) return;
            if (PowerAnimationObj == null)
            {
                GameObject go = Instantiate(Res_PowerAnimation) as GameObject;
                go.transform.parent = Windows.transform;
                // Placed relative to the right-top anchor: 200 units right of its mirrored x and
                // 190 below it.
                go.transform.localPosition = new Vector3(-Global.mRTAnchor.transform.localPosition.x + 200,
                    Global.mRTAnchor.transform.localPosition.y - 190, 0);
                go.transform.localScale = Vector3.one;
                PowerAnimationObj = go.GetComponent<PowerAnimation>();
            }


            if (PowerAnimationObj != null)
            {
                PowerAnimationObj.Init(oldAllce, newAllce);
            }
        }
    }
    /// <summary>
    /// Needs all six int keys. Button_Pos is an index into ButtonTrans, so the count check needs
    /// Count of at least Button_Pos + 1; Cover 1 always writes the button, otherwise only an empty
    /// one (ButtonID 0) is set, and each write is saved.
    /// </summary>
    void AddRotary(object param)
    {
        Dictionary<string, int> nMsg = param as Dictionary<string, int>;
        if (nMsg == null)
        {
            return;
        }
        int type_id = nMsg["Type_Id"];
        int Item_Pos = nMsg["Item_Pos"];
        int Button_Type = nMsg["Button_Type"];
        int IconID = nMsg["IconID"];
        int button_Pos = nMsg["Button_Pos"];
        int Cover = nMsg["Cover"];


        //新月形按钮一共18个 自定义可以配置6个按钮 把设置信息保存到一个list里
        //设置2 3 4 5 6按钮 所以+1
        if (Rotary.ButtonTrans.Count < button_Pos + 1)
        {
            return;
        }

        if (Cover == 1)
        {
            Rotary.ButtonTrans[button_Pos].SetButton(type_id, Button_Type, Item_Pos, IconID, -1, false);
            Rotary.SaveSet();
        }
        else if (Rotary.ButtonTrans[button_Pos].ButtonID == 0)
        {
            Rotary.ButtonTrans[button_Pos].SetButton(type_id, Button_Type, Item_Pos, IconID, -1, false);
            Rotary.SaveSet();
        }

    }


    /// <summary>
    /// Skill 505 is cast at once at the player's own position and ID. The effect then flies to the
    /// free button TryGetEmptyButton returns, and -1 means there is none, so no effect is shown.
    /// </summary>
    void AddSkillEffect(object param)
    {
        Dictionary<string, object> nMsg = param as Dictionary<string, object>;
        if (nMsg == null)
            return;

        int skillID = (int)nMsg["SkillID"];//主界面技能id
		int escapeButton = Rotary.TryGetEmptyButton (skillID);
        if (skillID == 505)
        {
			Global.mInterClient.UseSkill(505, Global.mInterClient.mMainCharacter.mX, Global.mInterClient.mMainCharacter.mY, Global.mInterClient.mMainCharacter.mID, 0);
        }
		if (escapeButton == -1)
		    return;

			Rotary.ShowAddSkillEffect (escapeButton, skillID, (Vector3)nMsg["Pos"]);
    }

    void CheckPLAYERTalk(object msg)
    {
        Dictionary<object, object> uf;
    }

    /// <summary>
    /// Runs the stored PK link with its seed only when the confirm button was accepted.
    /// </summary>
    private void OnPKConfirmResult(bool result)
    {
        if (result == true)
            _xmlDataParse.ParseLinkText(PkLeftEvent, string.Empty, false, PKSeed);
    }

    /// <summary>
    /// The task name is cut at its first space before it goes to TaskManager, so "Escort Task"
    /// becomes "Escort"; the guide tip then updates for the same task.
    /// </summary>
    void InsertTask(object param)
    {
        InterTask it = param as InterMsg.InterTask;

        string Name = it.mName;
        if (Name.Contains(" "))
            Name = Name.Substring(0, Name.IndexOf(" "));
        TaskManager.Instance.GetTaskData(it.mShortDesp, Name, it.mTaskID, it.mState, it.mParam_1, it.mParam_2, it.mParam_3, it.mParam_4, it.mFlags);

        GuideManager.Instance().UpdateTaskGuideTip(it);
    }

    /// <summary>
    /// Only while the leave button is visible: it closes the menu, builds the guide tip under
    /// AfWindowMgr if needed, scaled to the UI camera's size, and points it at the leave button.
    /// </summary>
    public void LeaveFBGuide()
    {
        if (littleMap.mLeaveButton != null && littleMap.mLeaveButton.activeSelf)
        {
            UIManager.GetInstance().Close("afmenu");
            littleMap.LeaveGuide = true;
            XmlDataParse.BeginPickUp = true;
            if (GuideTip.Instance == null)
            {
                GameObject obj = Resources.Load("GuideTips/GuideTips", typeof(GameObject)) as GameObject;
                GameObject parent = GameObject.Instantiate(obj) as GameObject;
                parent.transform.parent = AfWindowMgr.Instance.transform;                
                parent.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1f);
                parent.transform.localPosition = Vector3.zero;
            }
            GuideTip.Instance.ShowGuide(
                littleMap.mLeaveButton.transform,
                "yuan",
                100,
                100,
                2,
                littleMap.gameObject,
                "ClickLeaveButton",
                null,
                "点击离开副本",
                10,
                0,
                false);
        }
    }

    
    /// <summary>
    /// The name is redrawn only when the scene layer exists and both the ghost and its scene object
    /// are found, all checked inside the ghost lock.
    /// </summary>
    void processNameAdd(object param)
    {
        uint nID = (uint)param;
        lock (Global.mInterClient.mMap.mGhosts)
        {
            if (DisplayMap.mLayerMid != null &&
                Global.mInterClient != null &&
                Global.mInterClient.mMap.mGhosts.ContainsKey(nID.ToString()) &&
                DisplayMap.mLayerMid.find_object(nID) != null)
            {
                DisplayMap.SetGhostName(
                    Global.mInterClient.mMap.mGhosts[nID.ToString()],
                    (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(nID));
            }

        }
    }

    void openOtherPlayerPanel(object param)
    {
        OplayerS.loadMsg((uint)param);
    }

    /// <summary>
    /// Only objects of type 501 are handled: paralysis and ring buffs are checked, then the name is
    /// redrawn from the matching ghost.
    /// </summary>
    void Info_Player(object param)
    {
        Dictionary<object, object> msgObj = param as Dictionary<object, object>;
        if (msgObj != null)
        {
            DisplayObjectPlayer player = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object((uint)msgObj["player_id"]);
            if (player != null && (int)player.mObjectType == 501)
            {
                _gameMsgReceive.CheckParalysis(player);
                _gameMsgReceive.CheckRingBuff();
                lock (Global.mInterClient.mMap.mGhosts)
                {
                    if (Global.mInterClient.mMap.mGhosts.ContainsKey(player.mParam.ToString()))
                    {
                        InterMsg.InterGhost ghost = Global.mInterClient.mMap.mGhosts[player.mParam.ToString()];
                        DisplayMap.SetGhostName(ghost, player);
                    }
                }
            }
        }
    }

    /// <summary>
    /// While transactions are not refused, the inviter is remembered and the trade icon shown;
    /// otherwise the trade is refused at once.
    /// </summary>
    void SetOtherPlayerTradeInviteButton(object param)
    {
        if (!AfSettings.IsRefuseTransaction)
        {
            OplayerS.SaveTransactionLis((string)param);
            _GamePanelController.ShowTransactionIcon();
        }
        else
        {
            Global.mInterClient.RefuseTrade((string)param);
        }
    }

    public void OtherPlayerTradeInvite()
    {
        OplayerS.ShowConfirmPanel();
    }

    /// <summary>
    /// Opens the trade window only when none is already open and the player has a trade target.
    /// </summary>
    void OtherPlayerTradeInfo(object param)
    {
        if (Transaction.isOpening)
        {
            return;
        }
        if (Global.mInterClient.mMainCharacter.mTradeTarget.Equals(string.Empty))
        {
            return;
        }
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("交易", null, null));
    }

    /// <summary>
    /// Shop pages 20 and 21 open nothing (20 is passed on as 32924). Otherwise the mall state is
    /// set, selling or portable-bag mode stops here, the name is replaced for NPC shops, and an
    /// open mall gets 32913 while a closed one opens a window.
    /// </summary>
    void OpenNpcShop(object param, string name, bool open = true)
    {
        if (param == null)
            return;

        Dictionary<object, object> ShopDic = param as Dictionary<object, object>;
        if (ShopDic != null && ShopDic.ContainsKey("page"))
        {
            int type = (int)ShopDic["page"];
            if (type == 20 || type == 21)
            {
                if (type == 20)
                {
                    ZalvaNo.MsgDispatch.SendMsg(32924, param);
                }
                return;
            }
        }

        Mall.MallState(ShopDic);

        if (isSell(ShopDic) || isPortable(ShopDic))
        { return; }

        
        // In NpcShop state the window takes the NPC's ghost name, or a generic shop name when the
        // ghost is gone.
        name = ChangeByStateAndNpcID(name, ShopDic);

        if (Mall.isShow())
        {
            ZalvaNo.MsgDispatch.SendMsg(32913, param);
        }
        else
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(name, null, param));
        }
    }
    /// <summary>
    /// 经过数据的处理返回城镇商店的名字，当第一次进来的时候他是城镇商店，在当点击NPC商店的时候这个时候显示的是当前NPC的名字
    /// </summary>
    /// <param name="name"></param>
    /// <returns></returns>
    public string ChangeByStateAndNpcID(string name, Dictionary<object, object> shopDic)
    {
        if (DisplayMap.mMallState == (int)DisplayMap.MallState.NpcShop)
        {
            uint NpcID = (uint)shopDic["srcid"];
            lock (Global.mInterClient.mMap.mGhosts)
            {
                if (Global.mInterClient.mMap.mGhosts.ContainsKey(NpcID.ToString()))
                {
                    return Global.mInterClient.mMap.mGhosts[NpcID.ToString()].mName;
                }
                else
                {
                     return "npc商店";
                }
            }
        }
        else
        {
            return name;
        }
    }
    /// <summary>
    /// The "bagshop" message sends 32905 and tells OpenNpcShop to stop.
    /// </summary>
    private bool isPortable(Dictionary<object, object> shopDic)
    {
        if (shopDic == null)
        { return false; }
        if ((string)shopDic["msg"] == "bagshop")
        {
            ZalvaNo.MsgDispatch.SendMsg(32905);
            return true;
        }
        return false;
    }
    /// <summary>
    /// True whenever _xmlDataParse.mIsSell is set, which stops OpenNpcShop before any window opens.
    /// </summary>
    private bool isSell(Dictionary<object, object> ShopDic)
    {
        return _xmlDataParse.mIsSell == true ? true : false;
    }
    public void CloseAllLoginPanel()
    {
        ZalvaNo.MsgDispatch.SendMsg(32922, null, true);
    }
    void LoadBrivaniaCenterPanel(object retVal, object param)
    {
    }

    /// <summary>
    /// retVal is the prefab; the panel is built once under Windows, then re-shown at depth 250 with
    /// param added as a tip.
    /// </summary>
    void loadActivityTips(System.Object retVal, object param)
    {
        if (activityTipsPanel == null)
        {
            activityTipsPanel = Instantiate(retVal as UnityEngine.Object) as GameObject;
            activityTipsPanel.transform.parent = Windows.transform;
        }
        activityTipsPanel.SetActive(true);
        activityTipsPanel.transform.localScale = Vector3.one;
        SetDepth(activityTipsPanel, 250);
        var af = activityTipsPanel.GetComponent<ActivityTips>();
        af.AddAcitivityTips((string)param, true);
    }


    void PlayDengLuSound()
    {
        SoundMgr.Instance.PlaySound(SoundLayer.LoginBGM, "10300", 1.0f, 0f, true);
    }

    /// <summary>
    /// The background is parked under Login, hidden, and then handled by mBgState: login opens the
    /// login panel once and sets -1 so a later load does not reopen it; no-network shows the
    /// background; character select does nothing.
    /// </summary>
    void loadBgPanel(GameObject go, object initParam)
    {
        SoundMgr.Instance.Stop(SoundLayer.GameBGM);

        go.transform.parent = Login.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        go.SetActive(false);
        switch (mBgState)
        {
            case BgState.STATE_LOGIN:
                loadLogin(null);
                mBgState = -1;
                break;
            case BgState.STATE_SELECTCHAR:
                break;
            case BgState.STATE_NONETWORKTIPS:
                go.SetActive(true);
                break;
        }

        // Needs a child named "0_BG" with a UITexture, sized for a 720-high layout.
        Global.AdjustBGSize(go.transform.Find("0_BG").GetComponent<UITexture>(), 720);
    }

    /// <summary>
    /// Closes the no-network tips before opening login under Login, then sends 32881 and switches
    /// music to the login track.
    /// </summary>
    void loadLogin(object param)
    {
        UIManager.GetInstance().Close("nonetworktips");
        UIManager.GetInstance().OpenCommon("login", param, Login.transform);
        ZalvaNo.MsgDispatch.SendMsg(32881);

        SoundMgr.Instance.Stop(SoundLayer.GameBGM);
        PlayDengLuSound();
    }

    void loadChar(object param)
    {
        SoundMgr.Instance.Stop(SoundLayer.GameBGM);
        PlayDengLuSound();

        UIManager.GetInstance().OpenCommon("characterpanel", param, Login.transform, null, true);
    }

    /// <summary>
    /// Renamed and parented under Login, then given render queue 3030 (DefaultRQ + 30) through
    /// SetDepth Type 1.
    /// </summary>
    void loadLoadingDone(GameObject go, object initParam)
    {
        go.name = "Loading";
        go.transform.parent = Login.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        SetDepth(go, 30, 1);
        LoadingComplete(go);
    }

    /// <summary>
    /// Starts the loading bar at depth 35, then cleans up by mBackState: login cleans login data
    /// but keeps the state, character select resets it to NONE first, reconnect does nothing.
    /// </summary>
    void LoadingComplete(GameObject go)
    {
        SoundMgr.Instance.Stop(SoundLayer.GameBGM);

        loadController = go.GetComponent<LoadingPanel>();
        loadController.mType = LoadingPanel.MyType.LoadingPanel;
        ShowLoadingBar(1, 35);

        switch (mBackState)
        {
			case BackStateFromGame.BACK_STATE_LOGIN:
				CleanLoginData();
				break;
			case BackStateFromGame.BACK_STATE_SELECTCHAR:
				mBackState = BackStateFromGame.BACK_STATE_NONE;
				CleanSelectCharData();
				break;
			case BackStateFromGame.BACK_STATE_CONNECTAGAIN:
				break;
        }
    }

    /// <summary>
    /// mBgState is set before anything opens, and every window is closed so only the no-network
    /// tips and the dialog remain.
    /// </summary>
    void loadNoNetworkTips(object param)
    {
        SoundMgr.Instance.Stop(SoundLayer.GameBGM);

        mBgState = BgState.STATE_NONETWORKTIPS;

        UIManager.GetInstance().CloseAll(string.Empty);
        UIManager.GetInstance().CloseAllAfwindow();
        UIManager.GetInstance().OpenCommon("nonetworktips", null, Login.transform);

        NoNetWorkDialogBox();
    }

    /// <summary>
    /// Accept sends 32876, which reaches OnConnectAgainTips; decline stops auto login, sends 32839
    /// to open login and asks Recieve to switch account.
    /// </summary>
    void NoNetWorkDialogBox()
    {
        var param = new ConfirmWindowParam();
        param.text = "与服务器连接中断，请检查网络是否正常";
        param.enterTitle = "重新连接";
        param.closeTitle = "返回登录";
        param.clickbutton = ((bool ok) =>
            {
                if (ok)
                {
                    ZalvaNo.MsgDispatch.SendMsg(32876);
                }
                else
                {
                    DisplayMap.mIsAutoLogin = false;
                    ZalvaNo.MsgDispatch.SendMsg(32839);
                    var recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
                    if (recieve != null) recieve.SwitchAccount();
                }
            });

        ZalvaNo.MsgDispatch.SendMsg(32879, param);
    }

    /// <summary>
    /// The loading prefab becomes the reconnect panel at queue 3055 and starts its process right
    /// away.
    /// </summary>
    void loadConnectAgainTips(GameObject go, object initParam)
    {
        SoundMgr.Instance.Stop(SoundLayer.GameBGM);

        go.name = "ConnectAgain";
        go.transform.parent = Login.transform;
        go.transform.localScale = Vector3.one;
        go.transform.localPosition = Vector3.zero;

        SetDepth(go, 55, 1);
        LoadingPanel nLoadController = go.GetComponent<LoadingPanel>();
        nLoadController.mType = LoadingPanel.MyType.ConnectAgainTips;
        nLoadController.StartLoadProcess();
    }
    void ClearEventTrigger()
    {
        if (NewFunctionPanel.Instance != null)
        {
            NewFunctionPanel.Instance.ClearAllItem();
        }
    }
	/// <summary>
	/// Clears game state and windows, records LOGIN in both state fields, closes the revival panel
	/// through 32871 and drops mDisposeFlag. CleanLoginData sets mIsGameBack, so the last block
	/// always runs here: it clears the flag and switches account unless shouldCallLogin is false.
	/// </summary>
	void BackToLogin(bool shouldCallLogin = true)
	{
		ResetGameData ();
        if (UIManager.GetInstance() != null)
        {
            UIManager.GetInstance().Close("newfunctiontipsspecial");
            UIManager.GetInstance().Close("afmenu");
        }

		_DisplayGround.CancelInvoke("CloseLoading");//解决切换账号时，商城本地时间走动的bug

		StopCoroutine(ChangingUIScale());
        ResetUICamera();

        ZalvaNo.MsgDispatch.SendMsg(32922, null, true);
        GameMsgReceive.ClearAttackEffectList();

        ClearEventTrigger();
        mBackState = BackStateFromGame.BACK_STATE_LOGIN;
        mBgState = BgState.STATE_LOGIN;
        ZalvaNo.MsgDispatch.SendMsg(32871);

        if (mDisposeFlag != null)
        {
            mDisposeFlag.Clear();
            mDisposeFlag = null;
        }

        CleanLoginData();

        if (mIsGameBack)
        {
            mIsGameBack = false;
            if (shouldCallLogin)
                m_Recieve.SwitchAccount();
        }
    }

    /// <summary>
    /// Removes the player, the preloader and map data, hides the little map and resets first-visit
    /// flags. mIsGameBack is set here for BackToLogin to read.
    /// </summary>
    void CleanLoginData()
    {
        GameMsgReceive.ClearAttackEffectList();
        mIsGameBack = true;
        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }
        
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
            DisplayMap.mTarget.AttackTarget = null;
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }

        XmlDataParse.BeginPickUp = false;

        DisplayMap.mIsAutoLogin = false;
        DisplayMap.CleanData(true);
        DisplayMap.DestroyTheEnd(true);
        DisplayMap.mContinuFindRoud = string.Empty;
        _gameMsgReceive.MeetList.Clear();

        littleMap.gameObject.SetActive(false);

        //切换了账号，帮助页面强制显示
        XmlDataParse.mIsFirstOpenTask = true;
        Global.ReplaceWelcomeName = true;
        Global.DetectCacheParam = string.Empty;
        ZalvaNo.MsgDispatch.SendMsg(32809, 6);
    }
    /// <summary>
    /// Records SELECTCHAR before sending 32847, so the loading panel that OpenLoading brings up
    /// reaches LoadingComplete and runs CleanSelectCharData.
    /// </summary>
    void BackToSelectChar()
    {
        ResetGameData();
        if (UIManager.GetInstance() != null)
        {
            UIManager.GetInstance().Close("afmenu");
        }
        StopCoroutine(ChangingUIScale());
        ResetUICamera();

        ZalvaNo.MsgDispatch.SendMsg(32922, false, true);
        GameMsgReceive.ClearAttackEffectList();
        ClearEventTrigger();
        mBackState = BackStateFromGame.BACK_STATE_SELECTCHAR;
        mBgState = BgState.STATE_SELECTCHAR;
        ZalvaNo.MsgDispatch.SendMsg(32847);
        ZalvaNo.MsgDispatch.SendMsg(32871);

        if (mDisposeFlag != null)
        {
            mDisposeFlag.Clear();
            mDisposeFlag = null;
        }

        SoundMgr.Instance.Stop(SoundLayer.GameBGM);
    }

    /// <summary>
    /// Character-select cleanup: resets again, returns the camera effect to map mode, removes the
    /// player and preloader, hides the little map and sends 32915 and 32809 with 6.
    /// </summary>
    void CleanSelectCharData()
    {
        ResetGameData();
        GameCameraEffect.InMap();
        GameMsgReceive.ClearAttackEffectList();
        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null)
        {
            DisplayMap.mVDDPreLoader.DestroyTheEnd();
            DisplayMap.mVDDPreLoader = null;
        }

        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
            DisplayMap.mTarget.AttackTarget = null;
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }

        XmlDataParse.BeginPickUp = false;
        _gameMsgReceive.MeetList.Clear();

        littleMap.gameObject.SetActive(false);
        ZalvaNo.MsgDispatch.SendMsg(32915, null);
        ZalvaNo.MsgDispatch.SendMsg(32809, 6);
        XmlDataParse.mIsFirstOpenTask = true;
        Global.ReplaceWelcomeName = true;
        Global.DetectCacheParam = string.Empty;
    }

    /// <summary>
    /// Destroys the client and detaches it from the dispatcher before dropping it, so no message
    /// arrives from it afterwards; then records the no-network state and plays login music.
    /// </summary>
    void ShowNoNetworkTips(object param)
    {
        if (Global.mInterClient != null)
        {
            Global.mInterClient.DestroyTheEnd();
			Global.mInterClient.fdispatchmsg -= ZalvaNo.MsgDispatch.SendMsg;
            Global.mInterClient = null;
        }

        mBgState = BgState.STATE_NONETWORKTIPS;

        StopCoroutine(ChangingUIScale());
        ResetUICamera();
		
        ZalvaNo.MsgDispatch.SendMsg(32922, null, true);

        DisplayMap.ChangeMapLoading = false;

        SoundMgr.Instance.Stop(SoundLayer.GameBGM);
        PlayDengLuSound();

        OplayerS.OpenOtherPlayer(false, true);
        if (DisplayMap.mVDDPreLoader != null) { DisplayMap.mVDDPreLoader.DestroyTheEnd(); DisplayMap.mVDDPreLoader = null; }
    }

    /// <summary>
    /// After the camera reset, Recieve.isSessionValid decides what happens next; IsBackToLogin is
    /// the public entry point that takes the result.
    /// </summary>
    void ShowConnectAgainTips()
    {
        StopCoroutine(ChangingUIScale());
        ResetUICamera();

        ZalvaNo.MsgDispatch.SendMsg(32922, null, true);

        m_Recieve.isSessionValid();
    }

    /// <summary>
    /// Sets auto login and CONNECTAGAIN, closes the revival panel, then CleanConnectAgainData opens
    /// the reconnect panel through 32874.
    /// </summary>
    void GoConnectAgain()
    {
        ClearEventTrigger();
        if (UIManager.GetInstance() != null)
        {
            UIManager.GetInstance().Close("afmenu");
        }
        DisplayMap.mIsAutoLogin = true;
        mBackState = BackStateFromGame.BACK_STATE_CONNECTAGAIN;
        ZalvaNo.MsgDispatch.SendMsg(32871);
        CleanConnectAgainData();

        SoundMgr.Instance.Stop(SoundLayer.GameBGM);
        PlayDengLuSound();
    }

    /// <summary>
    /// 32874 reaches OnShowConnectAgainTips, which loads the reconnect panel; the player object is
    /// destroyed and the map search path cleared.
    /// </summary>
    void CleanConnectAgainData()
    {
        ResetGameData();
        ZalvaNo.MsgDispatch.SendMsg(32874);
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }

        littleMap.gameObject.SetActive(false);
        ZalvaNo.MsgDispatch.SendMsg(32809, 6);
        Global.ReplaceWelcomeName = true;
        Global.DetectCacheParam = string.Empty;
        DisplayMap.mContinuFindRoud = string.Empty;
    }

    /// <summary>
    /// Shared by every exit path: closes guides and windows, shows the background through 32851,
    /// destroys the player and client, resets DisplayMap flags, HUD pieces, buffs and system
    /// caches, and hides the main panel at alpha 0.001 for the next fade-in.
    /// </summary>
    void ResetGameData()
    {
		GuideManager.Instance ().ClearAllGuideCache ();
        if (MiniTaskController.Instance != null)
        {
            MiniTaskController.Instance.CloseChumoGuide();
        }
        ClearEventTrigger();
        if (UIManager.GetInstance() != null)
        {
            UIManager.GetInstance().CloseAllAfwindow();
            UIManager.GetInstance().CloseAll(string.Empty);
        }
        ZalvaNo.MsgDispatch.SendMsg(32851);

        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
            DisplayMap.mTarget.AttackTarget = null;
            DisplayMap.mTarget.DestroyTheEnd(true);
            Destroy(DisplayMap.mTarget.gameObject);
        }

        _DisplayGround.isingame = false;
        ShowLeftTaskPanel(true);
        DisplayGround.FunctionLevel.Clear();

        if (Global.mInterClient != null)
        {
            Global.mInterClient.DestroyTheEnd();
        }

        DisplayMap.ChangeMapLoading = false;
		DisplayMap.mIsCrossAuto = false;
		DisplayMap.mUpdatePos = false;
		DisplayMap.mIsOutHookPoint = false;
		DisplayMap.mLastFindTargetID = 0;
		DisplayMap.mLastFindTargetName = string.Empty;
		DisplayMap.mContinuFindRoud = string.Empty;
		DisplayMap.mIsPickUpItem = false;
		DisplayMap.mStartFindTarget = false;
		DisplayMap.mLastTarget = 0;
		DisplayMap.initflag = false;
        DisplayMap.mFlyToFight = false;
        DisplayMap.mOneSkill = 0;
        DisplayMap.mIsDoTask = false;
        DisplayMap.ShowJHM = false;
        ZalvaNo.MsgDispatch.SendMsg(32885, 0, true);
        _ChatMessage.SkillTips.Clear();
        _ChatMessage.IsShowSkillTip = false;
        _ChatMessage.Clear();
        HDTS.RecPKHDTS = true;
        SetDepth(JiaZai, 5);
        ChatMessage.isChangItem = false;
        if (LeftTopController.Instance != null)
        {
            LeftTopController.Instance.ClearCritText();
        }

        GameCameraEffect.DestroyMapLoading();
        ZalvaNo.MsgDispatch.SendMsg(32820, false);//关闭queuepanel

        DisplayMap.CleanData(false);
        DisplayMap.DestroyTheEnd(false);

        if (GuideTip.Instance != null)
        {
            GuideTip.Instance.CloseGuide(false);
        }
        if (ConfirmWindow.Instance != null && ConfirmWindow.Instance.mContent.activeSelf)
        {
            ConfirmWindow.Instance.mContent.SetActive(false);
        }

        if (!littleMap.ShowRightTop)
            littleMap.PickUpMapPanel(false);

        XmlDataParse.mIsFirstOpenTask = true;
        XmlDataParse.BeginPickUp = false;
        // Alpha is kept just above 0, and CloseNewPlayerTip fades it back to 1.
        mMainPanel.alpha = 0.001f;
        DisplayMap.mTmzcState = string.Empty;
        _GamePanelController.CloseRedShine();
        _xmlDataParse.CleanData();
        AddMainPanelAlpha = false;
        _ChatMessage.gameObject.SetActive(false);
        _GamePanelController.gameObject.SetActive(false);
        littleMap.CancelTips();
        _ChatMessage.ItemList.Clear();
        _gameMsgReceive.CleanPlayerItem();
        _gameMsgReceive._hookController.ReSetHookButton();
        _AutoActTip.HideAutoTips();
        if (BuffController.Instance != null)
        {
            BuffController.Instance.RemoveAllBuffItem();
        }
        DisplayMap.mAutoFightState = DisplayMap.Em_nAutoFightState.None;

        ZalvaNo.MsgDispatch.SendMsg(32862);
		FunctionManager.Instance.Clear();
        OfflineHookSystem.Clear();
        TowerSystem.Clear();
        TaskManager.Instance.Clear();

        HongBaoStates.Clear();

        if (HDTSController.Instance!=null)
        {
            HDTSController.Instance.Clear();
        }
        if (ConfirmWindow.Instance!=null)
        {
            ConfirmWindow.Instance.Clear();
        }
        _GamePanelController.Clear();
    }

    /// <summary>
    /// false goes to BackToLogin and true to GoConnectAgain.
    /// </summary>
    public void IsBackToLogin(bool is_backtologin)
    {
        if (!is_backtologin)
        {
            BackToLogin();
        }
        else
        {
            GoConnectAgain();
        }
    }

    /// <summary>
    /// Does nothing until LoadingComplete has set loadController; otherwise sets its render queue
    /// from Depth and starts the bar of the given type.
    /// </summary>
    void ShowLoadingBar(int Type = 0, int Depth = 0)
    {
        if (loadController != null)
        {
            SetDepth(loadController.gameObject, Depth, 1);
            loadController.StartLoadProcess(Type);
        }

    }
    /// <summary>
    /// The one-second wait lets BackToLogin finish before the tip; an empty message shows nothing,
    /// and 32921 reaches processUnusualtip with type 16209.
    /// </summary>
    IEnumerator SessionClosed(object param)
    {
        yield return new WaitForSeconds(1.0f);
        string msg = (string)param;
        if (!string.IsNullOrEmpty(msg))
        {
            UnusualTipParam _param = new UnusualTipParam();
            _param.Type = 16209;
            _param.Tips = msg;
            ZalvaNo.MsgDispatch.SendMsg(32921, _param);
        }
    }

    /// <summary>
    /// Null panels or ones without a UIPanel are ignored. Type 1 fixes the render queue at
    /// DefaultRQ + depth (depth 55 gives 3055); other types use the automatic queue. FCM gets
    /// sorting order 3 while that role window is open.
    /// </summary>
    public void SetDepth(GameObject mPanel, int mDepth, int Type = 0)
    {
        if (mPanel == null)
        {
            return;
        }
        var uiPanel = mPanel.GetComponent<UIPanel>();
        if (uiPanel != null)
        {
            uiPanel.depth = mDepth;
            if (Type == 1)
            {
                uiPanel.renderQueue = UIPanel.RenderQueue.StartAt;
                uiPanel.startingRenderQueue = DefaultRQ + mDepth;
            }
            else
                uiPanel.renderQueue = UIPanel.RenderQueue.Automatic;
            if (mPanel == FCM)
            {
                if (AfWindowMgr.Instance.isOpen("角色", "属性"))
                {
                    uiPanel.sortingOrder = 3;
                }
            }
        }
    }

    /// <summary>
    /// The left task list and the mini task toggle are shown or hidden together.
    /// </summary>
    void ShowLeftTaskPanel(bool show)
    {
        LeftTaskPanel.SetActive(show);
        _MiniTaskController.mTaskShoufangButton.gameObject.SetActive(show);
    }
    /// <summary>
    /// Shows the loading hint at the given depth and position, the origin by default.
    /// </summary>
    public void ShowLoadingTip(int depth = 5, Vector3 localPosition = default(Vector3))
    {
        JiaZai.SetActive(true);
        JiaZai.GetComponent<UIPanel>().depth = depth;
        JiaZai.transform.localPosition = localPosition;
    }

    /// <summary>
    /// Text before '?' holds '|' fields: title, item, needed, owned, event. Owned is green only
    /// when greater than needed, so 5 of 5 is red. The event is kept for SureEnterNextLevel_lhzj.
    /// </summary>
    void InsideNPCDialog_lhzj(string param)
    {
        string[] splitData = param.Split('?')[0].Split('|');

        string message = "是否进入{0}\n消耗{1}:{2}个(拥有{3}个)";

        int need_count = 0;
        int has_count = 0;
        int.TryParse(splitData[2], out need_count);
        int.TryParse(splitData[3], out has_count);

        string Color = has_count > need_count ? "[00FF00]{0}[-]" : "[FF0000]{0}[-]";

        splitData[3] = string.Format(Color, splitData[3]);

        message = string.Format(message, splitData[0], splitData[1], splitData[2], splitData[3]);
        string title = splitData[0];
        m_npcEvent_lhzj = splitData[4];
        var param2 = new ConfirmWindowParam();
        param2.windowTitle = title;
        param2.text = message;
        param2.enterTitle = "确 认";
        param2.closeTitle = "取 消";
        param2.clickbutton = SureEnterNextLevel_lhzj;
        ZalvaNo.MsgDispatch.SendMsg(32879, param2);
    }
    private uint m_npcID_lhzj;
    private string m_npcEvent_lhzj;
    /// <summary>
    /// Accepting talks to the stored NPC with the stored event; either answer clears the event.
    /// </summary>
    void SureEnterNextLevel_lhzj(bool result)
    {
        if (result == true)
        {
            Global.mInterClient.NpcTalk((int)m_npcID_lhzj, m_npcEvent_lhzj);
        }
        m_npcEvent_lhzj = string.Empty;
    }

    /// <summary>
    /// Leaves an already hidden hint alone; otherwise hides it and moves it back to the origin.
    /// </summary>
    public void HideLoadingTip()
    {
        if (!JiaZai.activeSelf)
        { return; }
        JiaZai.SetActive(false);
        JiaZai.transform.localPosition = default(Vector3);
    }
    /// <summary>
    /// Shows the main HUD and applies settings for this character. On the first entry into a map
    /// whose file name contains "xhc" the main panel starts almost invisible.
    /// </summary>
    public void InGame()
    {
        _GamePanelController.gameObject.SetActive(true);
        ZalvaNo.MsgDispatch.SendMsg(32809, 5);
        _ChatMessage.gameObject.SetActive(true);
        littleMap.gameObject.SetActive(true);
        if (DisplayMap.mIsFirstInGame)
		{
			if (Global.mInterClient.mMap.mMapFile != null && Global.mInterClient.mMap.mMapFile.Contains("xhc"))
				mMainPanel.alpha = 0.001f;
		}

        // Cancelling first keeps one pending tip however often InGame runs; the tip appears 13 s
        // later.
        CancelInvoke("ShowNetStateTip");
        Invoke("ShowNetStateTip", 13f);

        AfSettings.CheckAndInit(Global.mInterClient.mMainCharacter.mName);
        SoundMgr.Instance.ApplySetting();
        UISettingPanel.InitSetting();
        mNoticeSystem.SetStatus(NoticeSystem.Event.STATUS_ON, "经验炼制");
    }
    /// <summary>
    /// Builds a new tip under Login at the right-top anchor's height each time it runs.
    /// </summary>
    void ShowNetStateTip()
    {
        GameObject obj = Resources.Load("Login/NetStateTip", typeof(GameObject)) as GameObject;
        GameObject nTipPanel = Instantiate(obj) as GameObject;
        nTipPanel.transform.parent = Login.transform;
        nTipPanel.transform.localScale = Vector3.one;
        nTipPanel.transform.localPosition = new Vector3(0, Global.mRTAnchor.transform.localPosition.y, 0);
    }
    public List<GameObject> needCloseUI = new List<GameObject>();
    public List<GameObject> needOpenUI = new List<GameObject>();
    public List<Collider> needHideCollider = new List<Collider>();
    /// <summary>
    /// Does nothing while needCloseUI or needHideCollider is empty; otherwise true shows the close
    /// list, hides the open list and enables the colliders, and false does the reverse.
    /// </summary>
    public void FBWithCloseOrOpenSkillPanel(bool isOpen)
    {
        if (needCloseUI.Count <= 0 ||
            needHideCollider.Count <= 0)
        {
            return;
        }
        foreach (var v in needCloseUI)
        {
            v.SetActive(isOpen);
        }
        foreach (var v in needOpenUI)
        {
            v.SetActive(!isOpen);
        }
        foreach (var v in needHideCollider)
        {
            v.enabled = isOpen;
        }
    }


    /// <summary>
    /// Each effect type keeps at most this many instances.
    /// </summary>
    private const int maxFxCount = 4;
    public GameObject SucceedEffect;
    public GameObject FailedEffect;
    public GameObject LevelUPEffect;
    public Transform UIFxRoot;
    private Queue<GameObject> succeedFxList = new Queue<GameObject>();
    private Queue<GameObject> failedFxList = new Queue<GameObject>();
    private Queue<GameObject> levelUpFxList = new Queue<GameObject>();

    /// <summary>
    /// Until the pool holds four, a new effect is built with a 2 s AutoHide; after that the oldest
    /// is taken from the front, toggled off and on to restart it, and put back at the tail, so the
    /// fifth call replays the first.
    /// </summary>
    public void PlaySucceedEffect(Vector3 pos = default(Vector3))
    {
        GameObject fx = null;
        if (succeedFxList.Count < maxFxCount)
        {
            fx = Instantiate(SucceedEffect) as GameObject;
            fx.transform.SetParent(UIFxRoot);
            fx.transform.localScale = Vector3.one;
            fx.AddComponent<AutoHide>().m_time = 2;
        }
        else
        {
            fx = succeedFxList.Dequeue();
            fx.gameObject.SetActive(false);
            fx.gameObject.SetActive(true);
        }
        succeedFxList.Enqueue(fx);
        fx.transform.localPosition = pos;
        SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "success");
    }

    /// <summary>
    /// Same pooling as PlaySucceedEffect, with the failure effect and sound.
    /// </summary>
    public void PlayFailedEffect(Vector3 pos = default(Vector3))
    {
        GameObject fx = null;
        if (failedFxList.Count < maxFxCount)
        {
            fx = Instantiate(FailedEffect) as GameObject;
            fx.transform.SetParent(UIFxRoot);
            fx.transform.localScale = Vector3.one;
            fx.AddComponent<AutoHide>().m_time = 2;
        }
        else
        {
            fx = failedFxList.Dequeue();
            fx.gameObject.SetActive(false);
            fx.gameObject.SetActive(true);
        }
        failedFxList.Enqueue(fx);
        fx.transform.localPosition = pos;
        SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "failed");
    }

    /// <summary>
    /// Same pooling as PlaySucceedEffect, with the level-up effect and the success sound.
    /// </summary>
    public void PlayLevelUPEffect(Vector3 pos = default(Vector3))
    {
        GameObject fx = null;
        if (levelUpFxList.Count < maxFxCount)
        {
            fx = Instantiate(LevelUPEffect) as GameObject;
            fx.transform.SetParent(UIFxRoot);
            fx.transform.localScale = Vector3.one;
            fx.AddComponent<AutoHide>().m_time = 2;
        }
        else
        {
            fx = levelUpFxList.Dequeue();
            fx.gameObject.SetActive(false);
            fx.gameObject.SetActive(true);
        }
        levelUpFxList.Enqueue(fx);
        fx.transform.localPosition = pos;
        SoundMgr.Instance.PlaySound(SoundLayer.UIFx, "success");
    }

    /// <summary>
    /// Multi-experience type from window 10005 / talk 12, sent back by SureMultExp.
    /// </summary>
    private int nType;

    public void GameStartUIAnim()
    {
        if (Global.IsIPhoneX())
        {
            // On iPhone X the UI camera keeps the middle 92% of the width, 4% off each side, until
            // ResetUICamera restores it.
            UICamera.mainCamera.rect = new Rect(0.04f, 0f, 0.92f, 1f);
        }
        StartCoroutine(ChangingUIScale());
    }
    /// <summary>
    /// Grows the UI camera size from the minimum to the size for the saved scale at 0.3 per second
    /// of scaled time, updating DisplayMap, AfWindowMgr and 32794 each frame. Example: 0.92 to 1.10
    /// takes 0.6 s; a target below the start is set on the first step.
    /// </summary>
    IEnumerator ChangingUIScale()
    {
        float tempSize = UISettingPanel.mUICameraMinSize;
        float targetSize = UISettingPanel.GetUICameraSizeByScale(AfSettings.UIScale);
        UICamera.mainCamera.orthographicSize = tempSize;
        while (true)
        {
            tempSize += Time.deltaTime * Time.timeScale * 0.3f;
            if (tempSize >= targetSize)
            {
                UICamera.mainCamera.orthographicSize = targetSize;
                DisplayMap.UICameraSize = targetSize;
                AfWindowMgr.Instance.SetScaleSize(targetSize);
                ZalvaNo.MsgDispatch.SendMsg(32794);
                break;
            }
            else
            {
                UICamera.mainCamera.orthographicSize = tempSize;
                DisplayMap.UICameraSize = tempSize;
                AfWindowMgr.Instance.SetScaleSize(tempSize);
                ZalvaNo.MsgDispatch.SendMsg(32794);
                yield return null;
            }
        }
    }
    /// <summary>
    /// Restores the full viewport and size 1 whenever the UI leaves play or loses the network.
    /// </summary>
    private void ResetUICamera()
    {
        if (Global.IsIPhoneX())
        {
            UICamera.mainCamera.rect = new Rect(0f, 0f, 1f, 1f);
        }
        UICamera.mainCamera.orthographicSize = 1.0f;
    }
    /// <summary>
    /// Hides every red point on the little map and, when it exists, in the top-left controller.
    /// </summary>
    public void HideRedPoint_TopAnchor()
    {
        foreach(GameObject go in littleMap.RedPoints)
        {
            go.SetActive(false);
        }
        if (LeftTopController.Instance != null)
        {
            foreach (GameObject go in LeftTopController.Instance.RedPoints)
            {
                go.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Highest packet ID below 10000 seen by HongBaoIDAdd; it starts at -10000, so the first such
    /// ID replaces it.
    /// </summary>
    [HideInInspector]
    public int MaxHongBaoID_System = -10000;
    /// <summary>
    /// Packet ID to state, cleared by ResetGameData.
    /// </summary>
    private Dictionary<int, int> HongBaoStates = new Dictionary<int, int>();
    /// <summary>
    /// The indexer adds a missing ID or overwrites an existing one.
    /// </summary>
    public void HongBaoStateUpdate(int id, int state)
    {
        try
        {
            HongBaoStates[id] = state;
        }
        catch
        {
            HongBaoStates.Add(id, state);
        }
    }
    public int HongBaoStateGet(int id)
    {
        // A missing ID makes the indexer throw, so the catch returns 0 for unknown packets.
        try
        {
            return HongBaoStates[id];
        }
        catch
        {
            return 0;
        }
    }
    /// <summary>
    /// 添加一个红包ID
    /// </summary>
    /// <param name="id">红包ID</param>
    public void HongBaoIDAdd(int id)
    {
        // Add throws on a repeated ID, so a repeat keeps its state and does not change the
        // maximum. Example: IDs 5 then 12 give a maximum of 12; 20000 is recorded but left out of
        // the maximum.
        try
        {
            HongBaoStates.Add(id, 0);
            if(id < 10000 && id > MaxHongBaoID_System) MaxHongBaoID_System = id;
        }
        catch
        {
        }
    }

    //英雄每日首充和全服首充活动的志红色按钮
    public void ShowChargeActivityPanel()
    {
        // The text comes from FirshChargeTip, filled by window 10005 / talk 15; accepting opens
        // the first-charge window and turns its notice off.
        var confirm = new ConfirmWindowParam();
        confirm.clickbutton = (ok) =>
        {
            if (ok)
            {
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("首充", null, null));
                Global.uiMsgReceive.mNoticeSystem.SetStatus(NoticeSystem.Event.STATUS_OFF, "首充豪礼", true);
            }
        };
        confirm.text = FirshChargeTip;
        confirm.enterTitle = "查看活动";
        confirm.closeTitle = "取消";
        ZalvaNo.MsgDispatch.SendMsg(32879, confirm);
    }

    /// <summary>
    /// Filled by LocalEmailInit and counted by LocalEmailCount; static, so it lives as long as the
    /// class.
    /// </summary>
    public static List<string> mLocalEmail = new List<string>();


    /// <summary>
    /// Index to digit from window 10005 / talk 13; static, so values remain after a return to
    /// login.
    /// </summary>
    public static Dictionary<int, int> CareState = new Dictionary<int, int>();
    public static string FirshChargeTip = string.Empty;

    /// <summary>
    /// Notice events go to the game panel as a key and an on flag, where status above 0 means on.
    /// </summary>
    void OnNoticeChange(object param)
    {
        var evt = param as NoticeSystem.EventData;
        if (evt != null)
        {
            _GamePanelController.PowerBg_rightShowJuge(evt.keyStr, evt.status > 0);
        }
    }



    /// <summary>
    /// Functions with an opening scene freeze the player and stop movement, then play the animation
    /// and open their window in the callback; the small-shoe case only allows it, and the three
    /// system names do nothing.
    /// </summary>
    void OnFunctionOpen(object param)
    {
        if (param == null || !(param is FunctionManager.Fun))
        {
            return;
        }
        var fun = param as FunctionManager.Fun;
        switch (fun.name)
        {
            case "翅膀系统":
            case "坐骑系统":
            case "勋章系统":
                break;
            case "神器":
                DisplayMap.mIsFreezing = true;
                _xmlDataParse.ServerStopMove();
                OpenAnim(fun.name, () =>
                {
					UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神器", null, "神符", "menu_shenqisystem"));
                    SoundMgr.Instance.PlaySound(SoundLayer.Npc, "guide_shenqi", 1f, 0.5f);
                });

                break;
            case "翅膀":
                DisplayMap.mIsFreezing = true;
                _xmlDataParse.ServerStopMove();
                OpenAnim(fun.name, () =>
                {
                   UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("翅膀升阶", null, null));
                    SoundMgr.Instance.PlaySound(SoundLayer.Npc, "guide_wing", 1f, 0.5f);
                });
                break;
            case "神将":
                DisplayMap.mIsFreezing = true;
                _xmlDataParse.ServerStopMove();
                OpenAnim(fun.name, () =>
                    {
                        GuideManager.Instance().SendGuideState(671, 1);
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神将", null, null));
                        SoundMgr.Instance.PlaySound(SoundLayer.Npc, "guide_ares", 1f, 0.5f);
                    });
                break;
            case "坐骑":
                DisplayMap.mIsFreezing = true;
                _xmlDataParse.ServerStopMove();
                OpenAnim(fun.name, () =>
                    {
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("坐骑", null, null));
                    });
                break;
            case "小飞鞋":
                DisplayMap.CouldUseFeiXie = true;
                break;
        }
    }

    /// <summary>
    /// Any state change of a known function refreshes its notice under the function's name.
    /// </summary>
    void OnFunctionState(object param)
    {
        if (param == null || !(param is FunctionManager.Fun))
        {
            return;
        }
        var fun = param as FunctionManager.Fun;
        mNoticeSystem.DataUpdate(fun.name);
    }
    /// <summary>
    /// Every window is closed first, so the animation panel stands alone; the callback runs through
    /// AnimCallback when the panel calls it.
    /// </summary>
    void OpenAnim(string function, System.Action callback)
    {
        UIManager.GetInstance().CloseAll(string.Empty);
        UIManager.GetInstance().OpenCommon("functionopenanimpanel", new OpenAnimParam(function, new AnimCallback(callback)));
    }
}
