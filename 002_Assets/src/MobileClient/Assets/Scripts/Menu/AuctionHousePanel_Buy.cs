/*
 * Runs the buying side of the auction house: it requests the level-type list and help text, then
 * pages listings in from the server and feeds them to a fixed pool of six recycled rows inside a
 * UIWrapContent. Setup must go in order: Init requests the level types, their answer sets
 * ISLevelInitFinish and sends the first list request, and only then are further list requests
 * allowed. Every answer comes back through MsgRecive, which appends pages to ItemDatastemp keyed
 * by data index and asks for more as the user scrolls near the end. Filter, search and category
 * buttons all go through RecoverStart, which clears the data and restarts paging. A click on a row
 * opens a confirmation, checks currency, sends the buy, and on success removes that entry and
 * shifts later indices down.
 */
#region Using

using System;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

#endregion Using

//------------------------------------------------------------------------------

/// <summary>
/// 拍卖所-购买行为
/// </summary>
public class AuctionHousePanel_Buy : CustomBehavior
{
    #region Static Private Fields

    /// <summary>
    /// 系统标示
    /// </summary>
    private static string SYTEM = "Market";

    /// <summary>
    /// 拍卖所消息监听标识
    /// </summary>
    private const int AuctionHouseMsgID = 16406;

    #endregion Static Private Fields

    #region Fields

    /// <summary>
    /// The ConfirmWindowPanel
    /// </summary>
    public AuctionHousePanel_BuyConfirmWindowPanel ConfirmWindowPanel;
    /// <summary>
    /// 列表包裹
    /// </summary>
    public UIWrapContent wrapcontent;

    /// <summary>
    /// 说明按钮
    /// </summary>
    public GameObject Btn_info;

    /// <summary>
    /// 说明按钮图片
    /// </summary>
    private UISprite Btn_infoSprite;

    /// <summary>
    /// 过滤按钮
    /// </summary>
    public GameObject Btn_GouPartent;

    /// <summary>
    /// 过滤按钮是否显示
    /// </summary>
    private bool GouShow = false;

    /// <summary>
    /// 过滤按钮
    /// </summary>
    public GameObject Gou;

    /// <summary>
    /// 搜索输入框
    /// </summary>
    public UIInput SerachNameInput;

    /// <summary>
    /// 说明文本
    /// </summary>
    private string HelpInfoStr = string.Empty;

    /// <summary>
    /// 加载动画
    /// </summary>
    public GameObject Loading;

    /// <summary>
    /// 按钮组
    /// </summary>
    public UIButton[] BtnSprites;

    /// <summary>
    /// 当前搜索名称
    /// </summary>
    private string CurSerachName = string.Empty;

    /// <summary>
    /// 当前选中显示类型
    /// </summary>
    private int CurSelectType = 0;


    /// <summary>
    /// 是否可以发送消息
    /// </summary>
    private bool CanSendMessage = true;

    /// <summary>
    /// 当前页数
    /// </summary>
    private int CurPage = 0;

    /// <summary>
    /// 当前等级类型
    /// </summary>
    private int CurLevelType = 0;

    /// <summary>
    /// 已经是最后一页
    /// </summary>
    private bool ISMaxCount = false;

    /// <summary>
    /// 发送的页数
    /// </summary>
    private int SendPagetemp;

    /// <summary>
    /// 当前购买物品数据
    /// </summary>
    private MarketMsg.sMarketInfo CurBuyItemDatatemp;

    /// <summary>
    /// 是否显示自己可用
    /// </summary>
    private bool ISShowSelfWork = false;

    /// <summary>
    /// 当前选中对象
    /// </summary>
    private GameObject CurSelectGameobject;

    /// <summary>
    /// TypeMenu的移动栏
    /// </summary>
    public TweenPosition TypeMenu_TP;


    /// <summary>
    /// 标题文本
    /// </summary>
    public UILabel TypeLabel;

    /// <summary>
    /// 时限类型的Type资源
    /// </summary>
    public GameObject TypeORLevelItemprefab;

    /// <summary>
    /// 生成时限类型的Type资源位置
    /// </summary>
    public Transform TypePartent;

    /// <summary>
    /// 菜单背景
    /// </summary>
    public UISprite TypeBG;

    /// <summary>
    /// 菜单滚动界面
    /// </summary>
    private UIScrollView TypeScrollview;

    /// <summary>
    /// 菜单界面遮罩
    /// </summary>
    public GameObject TypeMask;

    /// <summary>
    /// 菜单界面ui滚动
    /// </summary>
    public UIScrollView scrollview;

    /// <summary>
    /// 计算菜单BG的高度
    /// </summary>
    private int MenuBGHight = 223;

    /// <summary>
    /// 时限类型的Types是否显示
    /// </summary>
    private bool TypesISShow = true;

    /// <summary>
    /// 当前选中的时限类型
    /// </summary>
    private string CurTypeSelect;

    /// <summary>
    /// 时限类型名字
    /// </summary>
    private string[] TypeNams;

    /// <summary>
    /// 初始化时限类型
    /// </summary>
    private bool ISLevelInitFinish = false;

    /// <summary>
    /// 菜单界面第一次显示函数调用，为了开始可以直接滑动ScrollView
    /// </summary>
    private bool TypeMenuShowFrist = true;



    /// <summary>
    /// Item预置
    /// </summary>
    public GameObject ItemPrefab;
    /// <summary>
    /// Item预置的父节点
    /// </summary>
    public Transform ItemPrefabPartent;

    #endregion Fields

    #region Private Fields

    /// <summary>
    /// 最大创建的预置Item的数量
    /// </summary>
    private int ItemPrefabMax = 6;

    /// <summary>
    /// 时限类型的字典数据
    /// </summary>
    private Dictionary<string, int> LevelTypeData = new Dictionary<string, int>();

    /// <summary>
    /// 总数据
    /// </summary>
    private Dictionary<int, MarketMsg.sMarketInfo> ItemDatastemp = new Dictionary<int, MarketMsg.sMarketInfo>();

    /// <summary>
    /// 预置结构组
    /// </summary>
    private Dictionary<GameObject, AuctionHousePanel_ItemStruct> ItemPrefabstemp = new Dictionary<GameObject, AuctionHousePanel_ItemStruct>();

    /// <summary>
    /// 距离最后一条数据多少条时开始请求
    /// </summary>
    private int CountStartAdd = 20;

    /// <summary>
    /// 连续请求的数据量上限
    /// </summary>
    private int CountMaxAdd = 40;



    /// <summary>
    /// 当前选中Item的index
    /// </summary>
    private int CurSelectItemindex = -10000000;

    /// <summary>
    /// 当前最后一个移动到的位置INDEX
    /// </summary>
    private int CurMoveIndex = 0;

    /// <summary>
    /// List  <  时限类型 >
    /// </summary>
    private List<ComposeTypeORLevel> Types = new List<ComposeTypeORLevel>();
    /// <summary>
    ///struct : 时限类型 && 归类
    /// </summary>
    private struct ComposeTypeORLevel
    {
        public GameObject All;

        public UILabel TitleLabel;
    }

    #endregion Private Fields

    #region Private Methods

    /// <summary>
    /// 当启用此物体时调用
    /// </summary>
    private void OnEnable()
    {
        // The listener is bound only while the panel is enabled and removed in OnDisable, so a
        // hidden panel ignores market answers.
        MsgDispatch.AddListener(AuctionHouseMsgID, MsgRecive);


        // The check mark is restored from GouShow every time the panel is shown.
        Gou.SetActive(GouShow);

    }


    /// <summary>
    /// 当禁用此物体时调用
    /// </summary>
    private void OnDisable()
    {
        MsgDispatch.RemoveListener(AuctionHouseMsgID, MsgRecive);
    }

    /// <summary>
    /// 发消息CD结束
    /// </summary>
    private void SendMessageCDFinish()
    {
        CanSendMessage = true;
    }

    /// <summary>
    /// 网络消息发送(消息协议类型，物品GUID)
    /// </summary>
    /// <param name="type"></param>
    /// <param name="strMarketID">默认""</param>
    private void NetMessageSend(int type, string strMarketID = "")
    {



        switch (type)
        {
            case (int)Market.eNotifyMain://请求列表主信息

                // List requests are throttled: a call made within 0.2 seconds of the previous one,
                // or before the level types have arrived, is dropped without queuing.
                if (CanSendMessage == false)
                    return;

                if (ISLevelInitFinish == false)
                    return;

                CanSendMessage = false;
                MarketMsg.Msg_C2S_Market_Notify_Main Pro;
                Pro = new MarketMsg.Msg_C2S_Market_Notify_Main();
                Pro.nLevelType = CurLevelType;
                Pro.nPage = CurPage;
                Pro.nPageType = CurSelectType;
                Pro.strSearch = CurSerachName;
                // The job filter is sent as 1 when the check mark is on and 0 otherwise.
                Pro.nCareJob = GouShow == true ? 1 : 0;
                // The page asked for is remembered so MsgRecive can drop answers that belong to an
                // older request.
                SendPagetemp = CurPage;
                Global.SendLuaMsg(SYTEM, type, Pro);
                // Reopens the send gate after 0.2 seconds.
                Invoke("SendMessageCDFinish", 0.2f);

                break;

            case (int)Market.eNotifyBuy://购买物品

                MarketMsg.Msg_C2S_Market_Notify_Buy pro;
                pro = new MarketMsg.Msg_C2S_Market_Notify_Buy();
                pro.strMarketID = strMarketID;
                Global.SendLuaMsg(SYTEM, type, pro);

                break;

            case (int)Market.eNotifyType:     //请求时限类型

                MarketMsg.Msg_C2S_Market_Notify_Main pro3;
                pro3 = new MarketMsg.Msg_C2S_Market_Notify_Main();
                Global.SendLuaMsg(SYTEM, type, pro3);
                break;

            case (int)Market.eNotifyTips://请求提示
                MarketMsg.Msg_C2S_Market_Notify_Tips pro5;
                pro5 = new MarketMsg.Msg_C2S_Market_Notify_Tips();
                pro5.nType = 1;
                Global.SendLuaMsg(SYTEM, type, pro5);
                break;
        }

    }

    /// <summary>
    /// 处理协议数据
    /// </summary>
    /// <param name="param"></param>
    private void MsgRecive(object param)
    {
        // The dispatcher delivers a dictionary holding the window ID, message ID and payload
        // stream; a missing key or wrong type throws before the try block below.
        Dictionary<object, object> temp = (Dictionary<object, object>)param;
        int windowID = (int)temp["windowid"];
        int msgid = (int)temp["talkid"];
        System.IO.Stream msg = (System.IO.Stream)temp["msg"];

        if (windowID == (int)WindowID.WINDOW_ID_AUCTIONHOUSE)
        {
            try
            {
                switch (msgid)
                {
                    case (int)Market.eAnserMain://接收列表主信息
                        #region 协议

                        // An empty payload is treated as the end of the list: paging stops, the
                        // shown row count shrinks to the data count when it is below the pool
                        // size, and the scroll range is clamped to the loaded data.
                        if (msg == null)
                        {
                            ISMaxCount = true;
                            if (ISMaxCount == true && ItemDatastemp.Count < ItemPrefabMax)
                            {
                                wrapcontent.ShowItemWithNum(ItemDatastemp.Count);
                            }
                            Loading.SetActive(false);
                            wrapcontent.minIndex = -ItemDatastemp.Count + 1;
                            return;
                        }

                        MarketMsg.Msg_S2C_Market_Answer_Main pro = Global.ProtoDeserialize<MarketMsg.Msg_S2C_Market_Answer_Main>(msg);

                        // An answer is accepted only if its page, search text and category all
                        // match the request currently in flight; anything else is a stale reply
                        // from before a reset and is ignored.
                        if (SendPagetemp == pro.nPage && CurPage == pro.nPage && pro.strSearch == CurSerachName && pro.nPageType == CurSelectType)
                        {
                            // New entries are keyed from the current count onwards, so keys stay
                            // contiguous from 0; for example 40 stored entries plus a page of 20
                            // gives keys 40 to 59.
                            int index = ItemDatastemp.Count;
                            for (int i = 0; i < pro.marketList.Count; i++)
                            {

                                ItemDatastemp.Add(index + i, pro.marketList[i]);//刷新数据
                            }

                            // A page shorter than the server's page size marks the last page.
                            if (pro.marketList.Count != pro.nPrePageCount)//是否到最后一页
                            {
                                ISMaxCount = true;
                            }


                            // The next request asks for the page after the one just received.
                            CurPage = pro.nPage + 1;



                            if (ISMaxCount == true)//最后一页
                            {
                                if (ItemDatastemp.Count < ItemPrefabMax)//数据少于创建数量
                                {
                                    wrapcontent.ShowItemWithNum(ItemDatastemp.Count);
                                }
                                // The wrap content walks downwards through negative indices, so a
                                // minimum of -(count-1) lets it reach every entry; with 13 entries
                                // the range is 0 to -12.
                                wrapcontent.minIndex = -ItemDatastemp.Count + 1;//数据数量
                            }
                            else
                            {
                                // While fewer than CountMaxAdd entries were added by this answer,
                                // another page is requested at once, though it is still subject to
                                // the 0.2 second send gate.
                                if ((ItemDatastemp.Count - index) < CountMaxAdd)//数据量不足
                                {
                                    NetMessageSend((int)Market.eNotifyMain);//请求数据
                                }
                            }





                            // After the first page the pool rows are laid out; later pages just
                            // extend the data the rows read from.
                            if (CurPage == 1)//第一页初始化
                            {
                                ItemInit();
                            }


                            Loading.SetActive(false);
                        }
                        #endregion
                        break;
                    case (int)Market.eAnserBuy://购买反馈

                        #region

                        if (msg == null)
                        {
                            return;
                        }

                        MarketMsg.Msg_S2C_Market_Buy_Result pro2 = Global.ProtoDeserialize<MarketMsg.Msg_S2C_Market_Buy_Result>(msg);

                        // Only a successful purchase removes the selected entry; a failed one
                        // leaves the list untouched.
                        if (pro2.bSuccess == true)
                        {
                            ShopRemoveSucess();
                        }

                        #endregion

                        break;

                    case (int)Market.eAnserType://接受时限类型
                        #region

                        if (msg == null)
                        {
                            return;
                        }

                        MarketMsg.Msg_S2C_Market_Answer_Extra_Info pro3 = Global.ProtoDeserialize<MarketMsg.Msg_S2C_Market_Answer_Extra_Info>(msg);

                        for (int i = 0; i < pro3.lvList.Count; i++)
                        {
                            // Each level name maps to its server type; a repeated name makes Add
                            // throw, and the catch below then logs it, leaving setup unfinished.
                            LevelTypeData.Add(pro3.lvList[i].strContent, pro3.lvList[i].nType);
                        }

                        TypeNams = new string[LevelTypeData.Keys.Count];
                        int index2 = 0;
                        foreach (string item in LevelTypeData.Keys)
                        {
                            TypeNams[index2] = item;
                            index2++;
                        }

                        // The menu rows are built over several frames while setup continues here.
                        StartCoroutine(CreateTypeItem());

                        // The first level in the answer becomes the default selection; an empty
                        // list throws here and setup stops.
                        CurTypeSelect = pro3.lvList[0].strContent;
                        TypeLabel.text = CurTypeSelect;
                        CurLevelType = LevelTypeData[CurTypeSelect];

                        // Opening the gate only now means the first list request always carries a
                        // real level type.
                        ISLevelInitFinish = true;
                        NetMessageSend((int)Market.eNotifyMain);

                        #endregion
                        break;

                    case (int)Market.eAnserTips://提示
                        #region
                        if (msg == null)
                        {
                            return;
                        }

                        MarketMsg.Msg_S2C_Market_Answer_Tips pro5 = Global.ProtoDeserialize<MarketMsg.Msg_S2C_Market_Answer_Tips>(msg);
                        if (pro5.nType == 1)
                        {
                            HelpInfoStr = pro5.strTips;
                        }

                        #endregion
                        break;
                }
            }
            catch (System.Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
    }

    /// <summary>
    ///  初始化
    /// </summary>
    /// <param name="param"></param>
    public override void Init(object param)
    {
        if (wrapcontent != null)
        {
            // Rows are filled by CurMoveItemIndexUpdate whenever the wrap content repositions
            // them.
            wrapcontent.onInitializeItem = CurMoveItemIndexUpdate;
        }

        UIEventListener.Get(Btn_info).onPress += Btn_InfoPress;

        Loading.SetActive(true);

        StartCoroutine(CreateItem());
        TypeMenu_TP.duration = 0.1f;
        Btn_infoSprite = Btn_info.GetComponent<UISprite>();
        BtnStatesUpdate();
        // The level-type request has to come first: its answer triggers the first list request,
        // while the tips request only fills the help text.
        NetMessageSend((int)Market.eNotifyType);
        NetMessageSend((int)Market.eNotifyTips);
    }

    /// <summary>
    /// Item初始化
    /// </summary>
    public void ItemInit()
    {
        // Shows the smaller of data count and pool size, so a page of 3 entries shows 3 rows and a
        // full page shows all 6.
        if (ItemDatastemp.Count < ItemPrefabstemp.Count)
        {
            wrapcontent.ShowItemWithNum(ItemDatastemp.Count);
        }
        else
        {
            wrapcontent.ShowItemWithNum(ItemPrefabstemp.Count);
        }

        wrapcontent.NeedUpdate = true;
        wrapcontent.WrapContent();
    }

    /// <summary>
    /// Item预置创建
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreateItem()
    {
        int i = 0;
        while (i < ItemPrefabMax)
        {
            // Each pool row is stacked 104 units apart, named by its pool position, and starts
            // blank with its selection mark off and its click routed to ItemClick.
            GameObject clone = Instantiate(ItemPrefab) as GameObject;
            clone.transform.SetParent(ItemPrefabPartent);
            clone.transform.localScale = Vector3.one;
            clone.transform.localPosition = new Vector3(0, 104 * i, 0);
            clone.name = i.ToString();

            ItemPrefabstemp.Add(clone, clone.GetComponent<AuctionHousePanel_ItemStruct>());
            ItemPrefabstemp[clone].SelectMark.SetActive(false);
            ItemPrefabstemp[clone].WaitInit();
            ItemPrefabstemp[clone].CallBack = ItemClick;
            ItemPrefabstemp[clone].EquipSprInit();
            // Creation pauses until the end of the frame at i = 0 and i = 3, so the six rows are
            // spread over several frames.
            if (i % 3 == 0)
            {
                yield return new WaitForEndOfFrame();
            }
            i++;
        }
        // The wide placeholder range lets scrolling run before the real count is known; it is
        // narrowed once the last page arrives.
        wrapcontent.minIndex = -1000;
        wrapcontent.maxIndex = 0;
        wrapcontent.cullContent = false;
        wrapcontent.enabled = true;
    }

    /// <summary>
    /// 时限类型的Item创建
    /// </summary>
    /// <returns></returns>
    private IEnumerator CreateTypeItem()
    {
        int i = 0;
        while (i < TypeNams.Length)
        {
            GameObject clone = Instantiate(TypeORLevelItemprefab) as GameObject;
            clone.name = i.ToString();
            clone.transform.SetParent(TypePartent);
            clone.transform.localScale = Vector3.one;
            // Menu entries go downwards 50 units apart, and each is named by its index for
            // TypeClick to read back.
            clone.transform.localPosition = new Vector3(0, -50 * i, 0);
            ComposeTypeORLevel temp = new ComposeTypeORLevel();
            temp.All = clone;
            temp.TitleLabel = clone.transform.Find("Label").GetComponent<UILabel>();
            GameObject btn = (clone.transform.Find("Btn_Select")).gameObject;
            UIEventListener.Get(btn).onClick = TypeClick;
            // Dragging on an entry's button scrolls the menu instead of being swallowed by the
            // button.
            btn.GetComponent<UIDragScrollView>().scrollView = TypeScrollview;
            temp.TitleLabel.text = TypeNams[i];
            // Creation pauses every second entry, starting with the first.
            if (i % 2 == 0)
            {
                yield return new WaitForEndOfFrame();
            }
            i++;
        }
    }

    /// <summary>
    /// 当前预置Item移动
    /// </summary>
    /// <param name="go">预置对象</param>
    /// <param name="wrapIndex">包裹索引</param>
    /// <param name="realIndex">数据索引</param>
    void CurMoveItemIndexUpdate(GameObject go, int wrapIndex, int realIndex)
    {
        ItemPrefabstemp[go].SelectMark.SetActive(false);
        // The wrap content hands out negative indices when scrolling down, so the absolute value
        // is the data index.
        realIndex = Mathf.Abs(realIndex);

        // Getting within CountStartAdd entries of the end asks for the next page; with 60 entries
        // loaded, reaching index 41 triggers a request.
        if (ItemDatastemp.Count - realIndex < CountStartAdd)
        {
            //请求数据
            NetMessageSend((int)Market.eNotifyMain);
        }
        // A row beyond the loaded data keeps its old contents until data arrives.
        if (realIndex >= ItemDatastemp.Count)
        {
            return;
        }

        ItemPrefabstemp[go].Init(ItemDatastemp[realIndex], realIndex);
    }

    /// <summary>
    /// 移除当前Item
    /// </summary>
    void ShopRemoveSucess()
    {
        ItemDatastempRemoveIndex();
        // The data is shifted first so the wrap content refills the remaining rows from the
        // updated indices.
        wrapcontent.RemoveItem(CurSelectGameobject.transform, 0.01f);
        ItemPrefabstemp[CurSelectGameobject].SelectMark.SetActive(false);
    }

    /// <summary>
    /// 与服务器的ItemDatastemp重新排序序列
    /// </summary>
    void ItemDatastempRemoveIndex()
    {
        // Entries after the removed index move down by one and the removed one is dropped: with
        // keys 0 to 4 and index 2 selected, keys 2, 3 and 4 are removed and 3 and 4 come back as 2
        // and 3.
        Dictionary<int, MarketMsg.sMarketInfo> temp = new Dictionary<int, MarketMsg.sMarketInfo>();
        List<int> RemoveKey = new List<int>();
        foreach (int item in ItemDatastemp.Keys)
        {

            if (item >= CurSelectItemindex)
            {
                if (item > CurSelectItemindex)
                {
                    temp.Add(item, ItemDatastemp[item]);
                }
                RemoveKey.Add(item);
            }

        }
        for (int i = 0; i < RemoveKey.Count; i++)
        {
            ItemDatastemp.Remove(RemoveKey[i]);
        }
        foreach (int item in temp.Keys)
        {
            ItemDatastemp.Add(item - 1, temp[item]);
        }
        temp.Clear();
        // The scroll range shrinks to the new count, and the selection index goes back to its
        // sentinel so nothing is selected.
        wrapcontent.minIndex = -ItemDatastemp.Count + 1;//数据数量
        CurSelectItemindex = -10000000;
    }

    /// <summary>
    /// Item创建重置
    /// </summary>
    public void RecoverStart()
    {
        // Clears everything tied to the old query and restarts at page 0; callers change the query
        // fields before calling this.
        ItemDatastemp.Clear();
        ISMaxCount = false;
        CanSendMessage = true;
        CurPage = 0;
        CurMoveIndex = 0;
        CurSelectItemindex = -10000000;
        wrapcontent.minIndex = -1000;

        // Resetting the wrap content puts the pool rows back at the start for the new results.
        wrapcontent.reset(true);

        Loading.SetActive(true);
        NetMessageSend((int)Market.eNotifyMain);
    }

    /// <summary>
    /// 显示类型按钮状态更新
    /// </summary>
    private void BtnStatesUpdate()
    {
        int i = 0;
        while (i < BtnSprites.Length)
        {
            if (i == CurSelectType)
            {
                // The highlighted sprite marks the category matching CurSelectType.
                BtnSprites[i].normalSprite = "button_1";
            }
            else
            {
                BtnSprites[i].normalSprite = "button_3";
            }
            i++;
        }

        // The job filter is offered only for category 1, which Btn_EquipClick selects.
        if (CurSelectType != 1)
        {
            Btn_GouPartent.SetActive(false);
        }
        else
        {
            Btn_GouPartent.SetActive(true);
        }
    }

    /// <summary>
    /// 显示对话框
    /// </summary>
    private void DialogShow()
    {
        ConfirmWindowParam cwp;
        cwp = new ConfirmWindowParam();
        cwp.text = "[beb3a7]很抱歉，您的元宝不足[-]";
        cwp.clickbutton = onConfirmRecharge;
        cwp.enterTitle = "充值";
        MsgDispatch.SendMsg((int)GameMsg.MSG_SHOW_CONFIRM_WINOD, cwp, false);
    }

    /// <summary>
    /// 是否充值
    /// </summary>
    /// <param name="state"></param>
    private void onConfirmRecharge(bool state = false)
    {
        if (state == true)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
        try
        {
            // The empty catch absorbs the lookup failing when no row has been selected.
            ItemPrefabstemp[CurSelectGameobject].SelectMark.SetActive(false);
        }
        catch { }
    }

    /// <summary>
    /// 单项点击
    /// </summary>
    /// <param name="datatemp"></param>
    /// <param name="g"></param>
    private void ItemClick(MarketMsg.sMarketInfo datatemp, GameObject g)
    {
        // The row's stored data index is what ItemDatastempRemoveIndex later removes if the
        // purchase goes through.
        CurSelectItemindex = ItemPrefabstemp[g].Curindex;

        ItemPrefabstemp[g].SelectMark.SetActive(true);
        CurSelectGameobject = g;
        // Only the clicked row keeps its selection mark.
        foreach (GameObject item in ItemPrefabstemp.Keys)
        {
            if (item != g)
            {
                ItemPrefabstemp[item].SelectMark.SetActive(false);
            }
        }

        CurBuyItemDatatemp = datatemp;
        ConfirmWindowParam cwp;
        cwp = new ConfirmWindowParam();
        // The text uses the row's loaded item definition for the quality colour.
        cwp.text = "\r\n您确定要花费" + datatemp.nPrice + "元宝购买" + Global.GetNameColor(ItemPrefabstemp[g].itemdef.mQuality) + datatemp.strItemName + "[-]?";
        cwp.clickbutton = BuyResult;
        cwp.needSelelctTipControl = false;
        MsgDispatch.SendMsg((int)GameMsg.MSG_SHOW_CONFIRM_WINOD, cwp, false);
    }

    /// <summary>
    /// 发送购买
    /// </summary>
    /// <param name="state"></param>
    private void BuyResult(bool state = false)
    {
        if (state == true)
        {
            // The currency check is done on the client before sending; when it fails the recharge
            // dialog appears and no buy message is sent.
            if (Global.mInterClient.mMainCharacter.mVCoin < CurBuyItemDatatemp.nPrice)
            {
                DialogShow();
                return;
            }
            NetMessageSend((int)Market.eNotifyBuy, CurBuyItemDatatemp.strMarketID);
        }
        // The row's selection mark is cleared once the dialog closes, whatever the answer; the
        // empty catch covers the case where no row is selected.
        try
        {
            ItemPrefabstemp[CurSelectGameobject].SelectMark.SetActive(false);
        }
        catch { }
    }



    /// <summary>
    /// 按下说明
    /// </summary>
    /// <param name="g"></param>
    /// <param name="ispress"></param>
    private void Btn_InfoPress(GameObject g, bool ispress)
    {
        // The help popup stays up only while the button is held, and the button is dimmed for that
        // time.
        if (ispress)
        {
            Global.OpenCloseSound();
            Btn_infoSprite.color = new Color(0.5f, 0.5f, 0.5f, 1f);
            PubHelp.Instance.ShowHelp("购买说明", HelpInfoStr, 100, "Default", 360, 240, 0f);

        }
        else
        {
            Btn_infoSprite.color = new Color(1f, 1f, 1f, 1f);
            PubHelp.Instance.Close();
        }
    }

    /// <summary>
    /// 点击勾
    /// </summary>
    public void Btn_GouClick()
    {
        // Toggling the job filter changes the query, so the list restarts from page 0.
        GouShow = !GouShow;
        Gou.SetActive(GouShow);
        Global.OpenCloseSound();
        RecoverStart();
    }

    /// <summary>
    /// 点击搜索
    /// </summary>
    public void Btn_SerachClick()
    {
        Global.OpenCloseSound();
        CurSerachName = SerachNameInput.value;
        RecoverStart();
    }

    /// <summary>
    /// 点击恢复重置
    /// </summary>
    public void Btn_Recover()
    {
        Global.OpenCloseSound();
        SerachNameInput.value = string.Empty;
        CurSerachName = SerachNameInput.value;
        RecoverStart();
    }

    /// <summary>
    /// 点击全部
    /// </summary>
    public void Btn_ALLClick()
    {
        // Each category button does nothing if its category is already current; otherwise it picks
        // up the search text and restarts the list.
        if (CurSelectType == 0)
            return;
        CurSelectType = 0;
        Global.OpenCloseSound();
        CurSerachName = SerachNameInput.value;
        RecoverStart();
        BtnStatesUpdate();
    }

    /// <summary>
    /// 点击装备
    /// </summary>
    public void Btn_EquipClick()
    {
        if (CurSelectType == 1)
            return;
        CurSelectType = 1;
        Global.OpenCloseSound();
        CurSerachName = SerachNameInput.value;
        RecoverStart();
        BtnStatesUpdate();
        // Restores the check mark because BtnStatesUpdate has just shown the filter group again.
        Gou.SetActive(GouShow);
    }

    /// <summary>
    /// 点击药品
    /// </summary>
    public void Btn_DrugsClick()
    {
        if (CurSelectType == 2)
            return;
        CurSelectType = 2;
        Global.OpenCloseSound();
        CurSerachName = SerachNameInput.value;
        RecoverStart();
        BtnStatesUpdate();
    }

    /// <summary>
    /// 点击材料
    /// </summary>
    public void Btn_MaterialClick()
    {
        if (CurSelectType == 3)
            return;
        CurSelectType = 3;
        Global.OpenCloseSound();
        CurSerachName = SerachNameInput.value;
        RecoverStart();
        BtnStatesUpdate();
    }

    /// <summary>
    /// 点击其他
    /// </summary>
    public void Btn_OtherClick()
    {
        if (CurSelectType == 4)
            return;
        CurSelectType = 4;
        Global.OpenCloseSound();
        CurSerachName = SerachNameInput.value;
        RecoverStart();
        BtnStatesUpdate();

    }


    /// <summary>
    /// 点击下拉等级菜单
    /// </summary>
    public void Btn_MenuClick()
    {
        Global.OpenCloseSound();

        // On the first open the drag effect is off while the menu is scrolled back to the top, and
        // is then set to MomentumAndSpring for good.
        if (TypeMenuShowFrist == true)
        {
            scrollview.dragEffect = UIScrollView.DragEffect.None;

        }
        // TypesISShow true means the menu is closed and this click opens it; after the toggle it
        // records the opposite state.
        if (TypesISShow == true)
        {

            scrollview.SetDragAmount(0, 0, false);
        }
        TypeMask.SetActive(TypesISShow);
        TypeMenu_TP.Play(TypesISShow);
        TypesISShow = !TypesISShow;
        if (TypeMenuShowFrist == true)
        {
            scrollview.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
            TypeMenuShowFrist = false;
        }

    }

    /// <summary>
    /// 时限类型点击
    /// </summary>
    /// <param name="g"></param>
    private void TypeClick(GameObject g)
    {
        Global.OpenCloseSound();
        // The entry's level name is read from its label and mapped to a server type through
        // LevelTypeData.
        int indextemp = int.Parse(g.transform.parent.name);
        CurTypeSelect = g.transform.parent.Find("Label").GetComponent<UILabel>().text;
        TypeLabel.text = CurTypeSelect;
        TypeMenu_TP.Play(false);
        TypeMask.SetActive(false);

        // Marks the menu as closed, so the next menu click opens it again.
        TypesISShow = true;
        try
        {
            // A label missing from LevelTypeData throws, which is logged and leaves the current
            // list unchanged.
            CurLevelType = LevelTypeData[CurTypeSelect];
            RecoverStart();
        }
        catch
        {
            Debug.LogError("TypeClick  has Error");
        }
    }

    #endregion Private Methods
}
