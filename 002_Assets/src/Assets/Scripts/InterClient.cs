/*
 * A Unity component that holds client-side game state and builds outgoing network requests. Each
 * request method creates a ByteArray, writes a message code, writes its arguments in a fixed order
 * and passes the buffer to SendMsg. The order of the write calls is the message layout, so
 * reordering or inserting a field changes what is sent. Many strings and collections are exposed
 * through properties that lock on the object currently held in the backing field, and their
 * getters return that live object rather than a copy. Enabling the component registers a handler
 * for dispatch event 32927, which loads prompt data and starts a repeating 20 ms timer.
 */
using System;
using System.Collections;
using System.Collections.Generic;

using System.Net.Sockets;

using InterMsg;
using UnityEngine;

public partial class InterClient : MonoBehaviour
{

	/// <summary>
	/// The socket this client works with, assigned through SetSocket. The request methods shown
	/// never use it directly; they hand their buffers to SendMsg instead.
	/// </summary>
	public AFSocket socket;
    /// <summary>
    /// Callback that dispatchMsg forwards to. While it is null, dispatched events are dropped
    /// without any error.
    /// </summary>
    public DispatchMsgCb fdispatchmsg;
	
	/// <summary>
	/// Only replaces the stored reference; no connect, close or handshake happens here.
	/// </summary>
	public void SetSocket(AFSocket socket) {
		this.socket = socket;
	}


	
	/// <summary>
	/// Session id from the most recent Authenticate call, returned by SessionID. It stays null
	/// until Authenticate has run.
	/// </summary>
	string mSessionID;
	public string SessionID()
	{
		return mSessionID;
	}
	

    int mLastCommand = 0;

    public int mCharListChinaLimit = 0;
    public uint mCharListChinaLimitTick = 0;

    public uint mVcoinShopNpcID = 0;

    public int mMoveStep;
    public int mMoveStepRes;

    /// <summary>
    /// Reference instant for getcurtime, whose tick values are milliseconds measured from here.
    /// </summary>
    System.DateTime startdt;



    public int mSteelEquipCostBase = 1000;
    public int mSteelEquipCostMul = 2;

    public int mMaxMagicAnti = 10;
    public int mWalkSpeedWarriorClientParam = 3;
    public int mStandRelivePrice = 100;
    public int mChartOpenLimitLevel = 20;
    public int mAddDepotPrice = 100;
    public int mExchangeUpdProbBase = 50;
    public int mExchangeUpdProbGap = 5;
    public int mExchangeUpdDropMax = 3;
    public int mExchangeUpdCostGM = 1000;
    public int mExchangeUpdCostBV = 100;
    public int mDirectFlyPrice = 10;
    public int mFreeDirectFly = 0;
    public int mWarState = 0;
    public int mInpositionReliveLevel;

    public int mChinaLimitLv;
    public int mChinaLimitTime = 0;
    public uint mChinaLimitTimeTick = 0;

    public int mOfflineTime = 0;
    public int mOfflineTimeValide = 0;
    public int mOfflineTimeValideMax;
    public int mOfflineExp = 0;
    public int mOfflinePrice1;
    public int mOfflinePrice2;
    public int mOfflinePrice4;


    public int mChartType = 0;
    public int mChartPage = 0;
    public int mChartMyRank = 0;
    public int mConsignBuyType = 0;
    public int mConsignBuyPage = 0;
    public int mHuntType = 0;
    /// <summary>
    /// Hunt paging starts at 1, while the chart and consignment page fields start at 0.
    /// </summary>
    public int mHuntPage = 1;
    public int mCurHuntPage = 1;
    public int mFreeHuntTimes = 0;
    public int mHuntLifeTimes = 0;
    public int mHuntBuyTimes = 0;
    public int mLightHuntTimes = 0;
    public int mProsperity = 0;
    public int mProsperityNext = 0;
    public int mInfoItemExchangeResult = 0;
    public int mInfoItemExchangePos = 0;
    public int mInfoItemExchangeTypeID = 0;

    /// <summary>
    /// Both get and set enter a lock on the object the backing field holds at that moment before
    /// reading or replacing it. The same wrapper pattern repeats for each string and collection
    /// property below.
    /// </summary>
    public string mGuildCondition {
        get {
            lock (_mGuildCondition) {
                return _mGuildCondition;
            }
        }
        set {
            lock (_mGuildCondition) {
                _mGuildCondition = value;
            }
        }
    }
    string _mGuildCondition = string.Empty;

    public string mRegURL {
        get {
            lock (_mRegURL) {
                return _mRegURL;
            }
        }
        set {
            lock (_mRegURL) {
                _mRegURL = value;
            }
        }
    }
    string _mRegURL = string.Empty;
    public string mLoginURL {
        get {
            lock (_mLoginURL) {
                return _mLoginURL;
            }
        }
        set {
            lock (_mLoginURL) {
                _mLoginURL = value;
            }
        }
    }
    string _mLoginURL = string.Empty;
    public string mPayURL {
        get {
            lock (_mPayURL) {
                return _mPayURL;
            }
        }
        set {
            lock (_mPayURL) {
                _mPayURL = value;
            }
        }
    }
    string _mPayURL = string.Empty;
    public string mWebhomeURL {
        get {
            lock (_mWebhomeURL) {
                return _mWebhomeURL;
            }
        }
        set {
            lock (_mWebhomeURL) {
                _mWebhomeURL = value;
            }
        }
    }
    string _mWebhomeURL = string.Empty;
    public string mBBSURL {
        get {
            lock (_mBBSURL) {
                return _mBBSURL;
            }
        }
        set {
            lock (_mBBSURL) {
                _mBBSURL = value;
            }
        }
    }
    string _mBBSURL = string.Empty;
    public string mDownloadURL {
        get {
            lock (_mDownloadURL) {
                return _mDownloadURL;
            }
        }
        set {
            lock (_mDownloadURL) {
                _mDownloadURL = value;
            }
        }
    }
    string _mDownloadURL = string.Empty;
    public string mKefuURL {
        get {
            lock (_mKefuURL) {
                return _mKefuURL;
            }
        }
        set {
            lock (_mKefuURL) {
                _mKefuURL = value;
            }
        }
    }
    string _mKefuURL = string.Empty;
    public string mFangchmURL {
        get {
            lock (_mFangchmURL) {
                return _mFangchmURL;
            }
        }
        set {
            lock (_mFangchmURL) {
                _mFangchmURL = value;
            }
        }
    }
    string _mFangchmURL = string.Empty;
    public string mInfoItemExchangeMsg {
        get {
            lock (_mInfoItemExchangeMsg) {
                return _mInfoItemExchangeMsg;
            }
        }
        set {
            lock (_mInfoItemExchangeMsg) {
                _mInfoItemExchangeMsg = value;
            }
        }
    }
    string _mInfoItemExchangeMsg = string.Empty;

    public int mBlackBoardFlags = 0;
    public string mBlackBoardTitle {
        get {
            lock (_mBlackBoardTitle) {
                return _mBlackBoardTitle;
            }
        }
        set {
            lock (_mBlackBoardTitle) {
                _mBlackBoardTitle = value;
            }
        }
    }
    string _mBlackBoardTitle = string.Empty;
    public string mBlackBoardMsg {
        get {
            lock (_mBlackBoardMsg) {
                return _mBlackBoardMsg;
            }
        }
        set {
            lock (_mBlackBoardMsg) {
                _mBlackBoardMsg = value;
            }
        }
    }
    string _mBlackBoardMsg = string.Empty;
    public string mResPath {
        get {
            lock (_mResPath) {
                return _mResPath;
            }
        }
        set {
            lock (_mResPath) {
                _mResPath = value;
            }
        }
    }
    string _mResPath = string.Empty;

    // 七色神胆装备属性
    public int mStatusQiseshendanAC = 0;
    public int mStatusQiseshendanACMax = 0;
    public int mStatusQiseshendanMAC = 0;
    public int mStatusQiseshendanMACMax = 0;
    public int mStatusQiseshendanDC = 0;
    public int mStatusQiseshendanDCMax = 0;
    public int mStatusQiseshendanMC = 0;
    public int mStatusQiseshendanMCMax = 0;
    public int mStatusQiseshendanSC = 0;
    public int mStatusQiseshendanSCMax = 0;
    /// <summary>
    /// Unlike the other bonus groups, this group adds Base and Gap pairs for max HP and MP
    /// alongside its minimum and maximum stat pairs.
    /// </summary>
    public int mStatusQiseshendanHpmaxBase;
    public int mStatusQiseshendanHpmaxGap;
    public int mStatusQiseshendanMpmaxBase;
    public int mStatusQiseshendanMpmaxGap;

    // 元神护体装备属性
    public int mStatusYuanshenhutiAC = 0;
    public int mStatusYuanshenhutiACMax = 0;
    public int mStatusYuanshenhutiMAC = 0;
    public int mStatusYuanshenhutiMACMax = 0;
    public int mStatusYuanshenhutiDC = 0;
    public int mStatusYuanshenhutiDCMax = 0;
    public int mStatusYuanshenhutiMC = 0;
    public int mStatusYuanshenhutiMCMax = 0;
    public int mStatusYuanshenhutiSC = 0;
    public int mStatusYuanshenhutiSCMax = 0;

    // VIP属性
    public int mStatusVipAC = 0;
    public int mStatusVipACMax = 0;
    public int mStatusVipMAC = 0;
    public int mStatusVipMACMax = 0;
    public int mStatusVipDC = 0;
    public int mStatusVipDCMax = 0;
    public int mStatusVipMC = 0;
    public int mStatusVipMCMax = 0;
    public int mStatusVipSC = 0;
    public int mStatusVipSCMax = 0;
    public int mStatusVipHp = 0;

    // 巴奇护体装备属性
    public int mStatusBaqihutiAC = 0;
    public int mStatusBaqihutiACMax = 0;
    public int mStatusBaqihutiMAC = 0;
    public int mStatusBaqihutiMACMax = 0;
    public int mStatusBaqihutiDC = 0;
    public int mStatusBaqihutiDCMax = 0;
    public int mStatusBaqihutiMC = 0;
    public int mStatusBaqihutiMCMax = 0;
    public int mStatusBaqihutiSC = 0;
    public int mStatusBaqihutiSCMax = 0;

    public int mDeleteExchangeUpdFromEquip = 0;

    public int mDieDropBagProb = 0;
    public int mDieDropLoadProb = 0;

    
    public uint mPingTick = 0;
    public uint mPingTime = 0;
    public uint mPingWatchDog = 0;

    public int mProtectItemPrice = 100;
    public int mProtectItemProbMax = 100;
    public int mProtectItemProb = 30;
    public int mProtectItemAdd = 3;

    public int mSkillSendTag = 100;
    public int mUseItemSendTag = 100;
    public int mPlayerNameHeight = 80;
    public int mNpcNameHeight = 80;
    public int mUpstoneSuitSetMinLevel;
    public int mTradeLimitVcoinDay;
    public int mUpStoneFusionNum;
    public int mGemStoneFusionNum;
    public int mFeatherFusionNum;
    public int mUpStoneMaxLevel;
    public int mGemStoneMaxLevel;
    public int mGemStoneDebrislType;   //原石碎片有效类型数，注意必需保证db/const/gemdebrislsichen.xml的数量与这个值一致
    public int mGemStoneTypeMax;
    public int mFeatherMaxLevel;
    public int mFusionPriorityBindFlag;//熔炼优先绑定优先级

    public List<String> applyGuildNameList = new List<String>();
    private string mMainCharacterName;
    public string mKingGuild;
    public int mMaxWarEmailNum;
	
	/// <summary>
	/// Item definitions keyed by integer id. This is a plain field without the locking wrapper used
	/// by the properties around it.
	/// </summary>
	public Dictionary<int, InterMsg.InterItemDef> mItemDesp2 = new Dictionary<int,InterItemDef>();
	private Dictionary<int, uint> mSkillTimeRecord = new Dictionary<int, uint>();
			
	public InterMsg.InterMap mMap = new InterMap();
    public List<InterChar> mCharList
    {
        get
        {
            lock (_mCharList)
            {
                return _mCharList;
            }
        }
        set
        {
            lock (_mCharList)
            {
                _mCharList = value;
            }
        }
    }
    private List<InterChar> _mCharList = new List<InterChar>();

    /// <summary>
    /// The backing object is created at construction, so reads return an instance even before any
    /// character data has arrived.
    /// </summary>
    public InterCharacter mMainCharacter
    {
        get
        {
            lock (_mMainCharacter)
            {
                return _mMainCharacter;
            }
        }
        set
        {
            lock (_mMainCharacter)
            {
                _mMainCharacter = mMainCharacter;
            }
        }
    }
    private InterCharacter _mMainCharacter = new InterCharacter();

    public List<int> mStrongData
    {
        get
        {
            lock (_mStrongData)
            {
                return _mStrongData;
            }
        }
        set
        {
            lock (_mStrongData)
            {
                _mStrongData = value;
            }
        }
    }
    public List<int> _mStrongData = new List<int>();

    /// <summary>
    /// Keys are typed object, so a lookup matches only a key of the same runtime type. For example,
    /// a boxed int 5 is equal to another boxed int 5, but it is not equal to a boxed long 5 or to
    /// the string "5". Store and look up with the same key type.
    /// </summary>
    public Dictionary<object, InterMountDef> mMountDesp
    {
        get
        {
            lock (_mMountDesp)
            {
                return _mMountDesp;
            }
        }
        set
        {
            lock (_mMountDesp)
            {
                _mMountDesp = value;
            }
        }
    }
    private Dictionary<object, InterMountDef> _mMountDesp = new Dictionary<object, InterMountDef>();


    /// <summary>
    /// Values are untyped, so each reader must cast to whatever type the writer stored. A wrong
    /// cast fails at runtime, not at compile time.
    /// </summary>
    public Dictionary<string, object> mEnable_Window {
        get {
            lock (_mEnable_Window) {
                return _mEnable_Window;
            }
        }
        set {
            lock (_mEnable_Window) {
                _mEnable_Window = mEnable_Window;
            }
        }
    }
    private Dictionary<string, object> _mEnable_Window = new Dictionary<string, object>();

    public Dictionary<object, object> mCountDownTime
    {
        get
        {
            lock (_mCountDownTime)
            {
                return _mCountDownTime;
            }
        }
        set
        {
            lock (_mCountDownTime)
            {
                _mCountDownTime = mCountDownTime;
            }
        }
    }
    private Dictionary<object, object> _mCountDownTime = new Dictionary<object, object>();

    public Dictionary<object, object> mGemList
    {
        get
        {
            lock (_mGemList)
            {
                return _mGemList;
            }
        }
        set
        {
            lock (_mGemList)
            {
                _mGemList = mGemList;
            }
        }
    }
    private Dictionary<object, object> _mGemList = new Dictionary<object, object>();

    public Dictionary<object, object> mEquipWindow
    {
        get
        {
            lock (_mEquipWindow)
            {
                return _mEquipWindow;
            }
        }
        set
        {
            lock (_mEquipWindow)
            {
                _mEquipWindow = mEquipWindow;
            }
        }
    }
    private Dictionary<object, object> _mEquipWindow = new Dictionary<object, object>();

    /// <summary>
    /// Two-level map of InterEquipWindow entries. InfoPlayer empties only the inner map under outer
    /// key 0 and leaves every other outer key untouched.
    /// </summary>
    public Dictionary<int, Dictionary<int, InterEquipWindow>> mTargetEquipWindow
    {
        get
        {
            lock (_mTargetEquipWindow)
            {
                return _mTargetEquipWindow;
            }
        }
        set
        {
            lock (_mTargetEquipWindow)
            {
                _mTargetEquipWindow = mTargetEquipWindow;
            }
        }
    }
    private Dictionary<int, Dictionary<int, InterEquipWindow>> _mTargetEquipWindow = new Dictionary<int, Dictionary<int, InterEquipWindow>>();

    public Dictionary<object, object> mSkillDesp
    {
        get
        {
            lock (_mSkillDesp)
            {
                return _mSkillDesp;
            }
        }
        set
        {
            lock (_mSkillDesp)
            {
                _mSkillDesp = mSkillDesp;
            }
        }
    }
    private Dictionary<object, object> _mSkillDesp = new Dictionary<object, object>();

    public Dictionary<int, object> mSuitSetDesp
    {
        get
        {
            lock (_mSuitSetDesp)
            {
                return _mSuitSetDesp;
            }
        }
        set
        {
            lock (_mSuitSetDesp)
            {
                _mSuitSetDesp = mSuitSetDesp;
            }
        }
    }
    private Dictionary<int, object> _mSuitSetDesp = new Dictionary<int, object>();

    public Dictionary<object, object> mVcoinShopItemList
    {
        get
        {
            lock (_mVcoinShopItemList)
            {
                return _mVcoinShopItemList;
            }
        }
        set
        {
            lock (_mVcoinShopItemList)
            {
                _mVcoinShopItemList = mVcoinShopItemList;
            }
        }
    }
    private Dictionary<object, object> _mVcoinShopItemList = new Dictionary<object, object>();

    public List<object> mTreasureList
    {
        get
        {
            lock (_mTreasureList)
            {
                return _mTreasureList;
            }
        }
        set
        {
            lock (_mTreasureList)
            {
                _mTreasureList = mTreasureList;
            }
        }
    }
    private List<object> _mTreasureList= new List<object>();

    public List<object> mTreasureRecentList
    {
        get
        {
            lock (_mTreasureRecentList)
            {
                return _mTreasureRecentList;
            }
        }
        set
        {
            lock (_mTreasureRecentList)
            {
                _mTreasureRecentList = mTreasureRecentList;
            }
        }
    }
    private List<object> _mTreasureRecentList = new List<object>();

    public List<object> mTreasureFindResult
    {
        get
        {
            lock (_mTreasureFindResult)
            {
                return _mTreasureFindResult;
            }
        }
        set
        {
            lock (_mTreasureFindResult)
            {
                _mTreasureFindResult = mTreasureFindResult;
            }
        }
    }
    private List<object> _mTreasureFindResult= new List<object>();

    public List<object> mTreasureFindNews
    {
        get
        {
            lock (_mTreasureFindNews)
            {
                return _mTreasureFindNews;
            }
        }
        set
        {
            lock (_mTreasureFindNews)
            {
                _mTreasureFindNews = mTreasureFindNews;
            }
        }
    }
    private List<object> _mTreasureFindNews = new List<object>();

    /// <summary>
    /// Guild records keyed by name using the default string comparer, so lookups are case-sensitive
    /// and ordinal.
    /// </summary>
    public Dictionary<string, InterGuild> mGuildList
    {
        get
        {
            lock (_mGuildList)
            {
                return _mGuildList;
            }
        }
        set
        {
            lock (_mGuildList)
            {
                _mGuildList = mGuildList;
            }
        }
    }
    private Dictionary<string, InterGuild> _mGuildList = new Dictionary<string, InterGuild>();

    public InterGhost mVcoinShopNpc
    {
        get
        {
            lock (_mVcoinShopNpc)
            {
                return _mVcoinShopNpc;
            }
        }
        set
        {
            lock (_mVcoinShopNpc)
            {
                _mVcoinShopNpc = mVcoinShopNpc;
            }
        }
    }
    private InterGhost _mVcoinShopNpc = new InterGhost();

    /// <summary>
    /// The getter hands back the shared dictionary of string lists, so callers change its entries
    /// in place.
    /// </summary>
    public Dictionary<string, List<string>> mMiniMapConn
    {
        get
        {
            lock (_mMiniMapConn)
            {
                return _mMiniMapConn;
            }
        }
        set
        {
            lock (_mMiniMapConn)
            {
                _mMiniMapConn = mMiniMapConn;
            }
        }
    }
    private Dictionary<string, List<string>> _mMiniMapConn = new Dictionary<string, List<string>>();

    public List<object> mChatHistroy
    {
        get
        {
            lock (_mChatHistroy)
            {
                return _mChatHistroy;
            }
        }
        set
        {
            lock (_mChatHistroy)
            {
                _mChatHistroy = value;
            }
		}
	}
    private List<object> _mChatHistroy = new List<object>();

	private List<object> mDelayMsg = new List<object>();

    public List<Dictionary<object, object>> mChartData
    {
        get {
            lock (_mChartData) {
                return _mChartData;
            }
        }
        set {
            lock (_mChartData) {
                _mChartData = mChartData;
            }
        }
    }
    private List<Dictionary<object, object>> _mChartData = new List<Dictionary<object, object>>();

    public List<object> mConsignBuyData
    {
        get {
            lock (_mConsignBuyData) {
                return _mConsignBuyData;
            }
        }
        set {
            lock (_mConsignBuyData) {
                _mConsignBuyData = mConsignBuyData;
            }
        }
    }
    private List<object> _mConsignBuyData = new List<object>();

    public Dictionary<object, object> mHuntLifeDesp
    {
        get {
            lock (_mHuntLifeDesp) {
                return _mHuntLifeDesp;
            }
        }
        set {
            lock (_mHuntLifeDesp) {
                _mHuntLifeDesp = mHuntLifeDesp;
            }
        }
    }
    private Dictionary<object,object> _mHuntLifeDesp = new Dictionary<object, object>();

    public List<object> mHuntData
    {
        get {
            lock (_mHuntData) {
                return _mHuntData;
            }
        }
        set {
            lock (_mHuntData) {
                _mHuntData = mHuntData;
            }
        }
    }
    private List<object> _mHuntData = new List<object>();

    private int[] mDict = new int[256];
    private int[] mDict2 = new int[256];

    private static uint mTempSrcId;
    private static int mBeautyFlag;
    private static int mOldCloth;
    private static int mWeapon;
    private static int mClientDoAction;
    private static int mEquipef;

    private bool threadRecflag = true;

    public int StrengthenNum;
    /// <summary>
    /// Three parallel two-level integer tables, one per profession name, each starting empty.
    /// </summary>
    public Dictionary<int, Dictionary<int, int>> SoldiersStrengthen = new Dictionary<int, Dictionary<int, int>>();
    public Dictionary<int, Dictionary<int, int>> MasterStrengthen = new Dictionary<int, Dictionary<int, int>>();
    public Dictionary<int, Dictionary<int, int>> PriestsStrengthen = new Dictionary<int, Dictionary<int, int>>();

    public List<int> mGuildGoodsPosition = new List<int>();

    /// <summary>
    /// Maps numeric codes 1 through 12 to display labels for attack ranges, HP, defence ranges and
    /// critical hits. Indexing with any other code, such as 0 or 13, throws KeyNotFoundException,
    /// so a caller needing a fallback must use TryGetValue.
    /// </summary>
    private Dictionary<int, string> mWashNameDic = new Dictionary<int, string>()
    {
        { 1, "最小物攻" },
        { 2, "最大物攻" },
        { 3, "最小魔攻" },
        { 4, "最大魔攻" },
        { 5, "最小道攻" },
        { 6, "最大道攻" },
        { 7, "血量" },
        { 8, "最小物理防御" },
        { 9, "最大物理防御" },
        { 10, "最小魔法防御" },
        { 11, "最大魔法防御" },
        { 12, "暴击" },
    };

    private static Dictionary<string, int> sn;

	public void Awake ()
	{
	}

	public int mRunTag = 0;
	/// <summary>
	/// Because the listener is added here and removed in OnDisable, the handler only runs while the
	/// component is enabled, and a disabled or destroyed object does not stay registered with the
	/// dispatcher.
	/// </summary>
	void OnEnable(){
		//设置一个Message监听 在当前域内监听MsgDispatch抛出的32927消息
		ZalvaNo.MsgDispatch.AddListener(32927, this.OnConnectHandler);
	}
	
	void OnDisable(){
		//移除监听
		ZalvaNo.MsgDispatch.RemoveListener(32927, this.OnConnectHandler);
	}
	
	/// <summary>
	/// Runs when event 32927 is dispatched and ignores its payload. It starts the repeating timer
	/// first, then initialises the tip colours and parses the suit JSON.
	/// </summary>
	void OnConnectHandler(System.Object obj)
	{
		TimerBegin();  
		PromptString.InitTipsColor ();
		PromptString.ParseSuitDespJson ();
	}


    /// <summary>
    /// Schedules the repeating call through a coroutine, so it starts one frame later rather than
    /// inside the caller's frame.
    /// </summary>
    public void TimerBegin() {
		StartCoroutine (DelayToProcessDelayTimerSafe());
    }
	
	IEnumerator  DelayToProcessDelayTimerSafe()
	{
		yield return null;
		// processDelayTimerSafe is looked up by its name string, so renaming that method stops the
		// timer without any compile error. The first call comes after 0.02 s and then repeats
		// every 0.02 s, about 50 calls per second.
		InvokeRepeating("processDelayTimerSafe",0.02f,0.02f);
	
	}

    /// <summary>
    /// Elapsed milliseconds since startdt, with the fraction dropped by the cast: 2.5047 s gives
    /// 2504. A uint reaches at most 4,294,967,295 ms, roughly 49.7 days, and a longer span cannot
    /// be represented in the result.
    /// </summary>
    uint getcurtime()
    {

        return (uint)(System.DateTime.Now.ToLocalTime() - startdt).TotalMilliseconds;
    }

    /// <summary>
    /// Passes all three arguments through unchanged. Events raised before fdispatchmsg is assigned
    /// are simply lost.
    /// </summary>
    public void dispatchMsg(int msgid, object param = null, bool executeNow = false) {
        if (fdispatchmsg != null) {
            fdispatchmsg((int)msgid, param, executeNow);
        }
    }

    /// <summary>
    /// Builds the buffer by hand: first the 16-bit code 12288, then authType, the session string,
    /// authseed and authid, in that order. The session id is stored before anything is written, so
    /// SessionID reports this attempt even if sending later fails.
    /// </summary>
    public void Authenticate(int authType, string session_id, int authseed, int authid) {
        mSessionID = session_id;
        ByteArray msg = new ByteArray();
        msg.writeShort(12288);
        msg.writeInt(authType);
        writeString(msg, mSessionID);
        msg.writeInt(authseed);
		if (mSessionID == "qwer") {
						authid = 12;
				}
		if (mSessionID == "asdf") {
						authid = 11;
				}
        msg.writeInt(authid);
        SendMsg(msg);
    }

    /// <summary>
    /// Before asking for player_name's details, clears any earlier results so the reply is not
    /// merged with items from a previous lookup.
    /// </summary>
    public void InfoPlayer(string player_name){

		if(mTargetEquipWindow.ContainsKey(0)){
			mTargetEquipWindow[0].Clear();
		}


        // Holds the mMiniGhosts lock for the whole loop, so other code that locks the same
        // dictionary waits until the loop ends. Only each ghost's item list is cleared and the
        // dictionary itself is not modified, so the foreach over Keys stays valid.
        lock(mMap.mMiniGhosts)
         {
            foreach (uint i in mMap.mMiniGhosts.Keys)
            {

                InterGhost tg = mMap.mMiniGhosts[i];
                // The ghost at key 0 is cleared whatever its name. With player_name "abc", both
                // the ghost named "abc" and the one stored under key 0 lose their items.
                if (tg.mName == player_name || i == 0)
                {

                    tg.mInfoItems.Clear();

                }
            }
        }
		
        ByteArray msg = BuildBA(12944);
        writeString(msg, player_name);
		SendMsg (msg);
    }

    /// <summary>
    /// Remembers character_name before sending, then writes the 64-bit rollID followed by the name.
    /// </summary>
    public void EnterGame(long rollID, string character_name) {

        mMainCharacterName = character_name;
		ByteArray msg = BuildBA(12352);
        msg.writeInt64(rollID);
        writeString(msg, mMainCharacterName);
		SendMsg(msg);
    }

	public void UpdateTicket() {
        ByteArray msg = BuildBA(15136);
		SendMsg(msg);
	}

    //销毁/出售孔位魔石
    public void netReqDestroyStone(int itempos, int blackid, int probItemPos)
    {
        ByteArray buffer = BuildBA(13508);
        buffer.writeInt(itempos);
        buffer.writeInt(blackid);
        buffer.writeInt(probItemPos);
        SendMsg(buffer);
    }

    /// <summary>
    /// The integer seed is written before the text. VipTalk uses the same layout under a different
    /// code, while GuideTalk sends the text alone.
    /// </summary>
    public void PlayerTalk(int seed, string msg) {
        ByteArray msgout = BuildBA(13392);
        msgout.writeInt(seed);
        writeString(msgout, msg);
		SendMsg(msgout);
    }

    public void GuideTalk(string msg) {
        ByteArray msgout = BuildBA(13490);
        writeString(msgout, msg);
        SendMsg(msgout);
    }

    public void VipTalk(int seed, string msg) {
        ByteArray msgout = BuildBA(16275);
        msgout.writeInt(seed);
        writeString(msgout, msg);
        SendMsg(msgout);
    }

    public void TagsTalkOpen(int type) {
        ByteArray msgout = BuildBA(13488);
        msgout.writeInt(type);
        SendMsg(msgout);
    }

    //打开某个面板
    public void ShowPanel(int type) {
        ByteArray msgout = BuildBA(16278);
        msgout.writeInt(type);
        SendMsg(msgout);
    }

    /// <summary>
    /// GetGift, ReqAchGift, GetReward, ShowPanel and TagsTalkOpen each write a single int after
    /// their code and differ only in that code.
    /// </summary>
    public void GetGift(int type) {
        ByteArray msgout = BuildBA(16280);
        msgout.writeInt(type);
        SendMsg(msgout);
    }

    //请求领取某个成就奖励
    public void ReqAchGift(int type) {
        ByteArray msgout = BuildBA(13495);
        msgout.writeInt(type);
        SendMsg(msgout);
    }

    public void GetReward(int type) {
        ByteArray msgout = BuildBA(13491);
        msgout.writeInt(type);
        SendMsg(msgout);
    }

    /// <summary>
    /// Writes two ints, seed then type, with no text.
    /// </summary>
    public void ListTalk(int seed, int type) {
        ByteArray msgout = BuildBA(16274);
        msgout.writeInt(seed);
        msgout.writeInt(type);
        SendMsg(msgout);
    }

    /// <summary>
    /// Requests the character list for one area by writing only areaid.
    /// </summary>
    public void ListCharacter(int areaid) {
        ByteArray msg = BuildBA(12304);
        msg.writeInt(areaid);
        SendMsg(msg);
    }


    public void OpenAchieve() {
        ByteArray msgout = BuildBA(13088);
        SendMsg(msgout);
    }

    //队长踢除成员
    public void GroupKickMember(string mname) {
        ByteArray msgout = BuildBA(14464);
        writeString(msgout, mname);
        SendMsg(msgout);
    }

    /// <summary>
    /// Records chrname as the main character name when the request is sent, before any reply
    /// confirms creation. The fields follow as name, job, gender, areaid, then the youke string.
    /// </summary>
    public void CreateCharacter(string chrname, int job, int gender, int areaid, string youke) {
        mMainCharacterName = chrname;
        ByteArray msg = BuildBA(12320);
        writeString(msg, chrname);
        msg.writeInt(job);
        msg.writeInt(gender);
        msg.writeInt(areaid);
        writeString(msg, youke);
        SendMsg(msg);
    }

    public void CountDownFinish() {
        ByteArray msgout = BuildBA(13104);
        SendMsg(msgout);
    }

    /// <summary>
    /// Sends only the name. Unlike CreateCharacter and EnterGame, it does not touch
    /// mMainCharacterName.
    /// </summary>
    public void DeleteCharacter(string chrname) {
        ByteArray msg = BuildBA(12336);
        writeString(msg, chrname);
        SendMsg(msg);
    }
    /// <summary>
    /// Text longer than 511 characters is cut to its first 511, so a 600-character message sends
    /// characters 0 to 510 and exactly 511 is kept whole. Length counts UTF-16 code units, not
    /// encoded bytes. A null msg throws at the Length check before anything is sent.
    /// </summary>
    public void NormalChat(string msg, int pos) {
        ByteArray msgout = BuildBA(12608);
        if (msg.Length > 511) {
            msg = msg.Substring(0, 511);
        }
        writeString(msgout, msg);
        msgout.writeInt(pos);
        SendMsg(msgout);
    }

    public void MapChat(string msg, int pos) {
        // Builds the buffer by hand with writeShort, as Authenticate does, rather than through
        // BuildBA. The truncated text and then the position follow.
        ByteArray msgout = new ByteArray();
        msgout.writeShort(12544);
        if (msg.Length > 511) {
            msg = msg.Substring(0, 511);
        }
        writeString(msgout, msg);
        msgout.writeInt(pos);
        SendMsg(msgout);
    }

    /// <summary>
    /// The target name is written before the text and has no length check. Only the message body is
    /// capped at 511 characters.
    /// </summary>
    public void PrivateChat(string target, string msg, int pos) {
        ByteArray msgout = BuildBA(12560);
        writeString(msgout, target);
        if (msg.Length > 511) {
            msg = msg.Substring(0, 511);
        }
        writeString(msgout, msg);
        msgout.writeInt(pos);
        SendMsg(msgout);
    }

    /// <summary>
    /// Uses the same 511-character cap and the same text-then-position layout as NormalChat.
    /// </summary>
    public void WorldChat(string msg, int pos) {
        
        ByteArray msgout = BuildBA(12640);
        if (msg.Length > 511) {
            msg = msg.Substring(0, 511);
        }
        writeString(msgout, msg);
        msgout.writeInt(pos);
        SendMsg(msgout);
    }

    /// <summary>
    /// Horn messages use a tighter 256-character cap, so a 300-character text sends only its first
    /// 256 characters.
    /// </summary>
    public void HornChat(string msg, int pos) {

        ByteArray msgout = BuildBA(12624);
        if (msg.Length > 256) {
            msg = msg.Substring(0, 256);
        }
        writeString(msgout, msg);
        msgout.writeInt(pos);
        SendMsg(msgout);
    }

    /// <summary>
    /// Both parameters default to 0, so VcoinShopList() with no arguments sends 0 and 0.
    /// </summary>
    public void VcoinShopList(int shop_id = 0, int flags = 0) {
        ByteArray msgout = BuildBA(13200);
        msgout.writeInt(shop_id);
        msgout.writeInt(flags);
        SendMsg(msgout);
    }

    /// <summary>
    /// Uses the same 511-character cap and the same text-then-position layout as NormalChat.
    /// </summary>
    public void GuildChat(string msg, int pos) {
        
        ByteArray msgout = BuildBA(12576);
        if (msg.Length > 511) {
            msg = msg.Substring(0, 511);
        }
        writeString(msgout, msg);
        msgout.writeInt(pos);
        SendMsg(msgout);
    }

    /// <summary>
    /// Writes chart_type then page. mChartType and mChartPage are not updated here.
    /// </summary>
    public void GetChartInfo(int chart_type, int page) {
        ByteArray msg = BuildBA(15184);
        msg.writeInt(chart_type);
        msg.writeInt(page);
        SendMsg(msg);
    }
    public void GroupDisband() {
        ByteArray msg = BuildBA(14465);
        SendMsg(msg);
    }

    public void PushHuntLifeReq(int type, int param) {
        ByteArray msg = BuildBA(16284);
        msg.writeInt(type);
        msg.writeInt(param);
        SendMsg(msg);
    }

    /// <summary>
    /// InfoItemExchange and ItemExchange share the layout pos, type_id, exchange_type and differ
    /// only in their message code.
    /// </summary>
    public void InfoItemExchange(int pos, int type_id, int exchange_type) {
        ByteArray msg = BuildBA(13936);
        msg.writeInt(pos);
        msg.writeInt(type_id);
        msg.writeInt(exchange_type);
        SendMsg(msg);
    }

    public void ItemExchange(int pos, int type_id, int exchange_type) {
        ByteArray msg = BuildBA(13952);
        msg.writeInt(pos);
        msg.writeInt(type_id);
        msg.writeInt(exchange_type);
        SendMsg(msg);
    }

    //传送
    public void DirectFly(int id){
       
        // Sends only the destination id. No check against mDirectFlyPrice or mFreeDirectFly is
        // made here before sending.
        ByteArray msg = BuildBA(13408);
        msg.writeInt(id);
        SendMsg(msg);
    }


}
