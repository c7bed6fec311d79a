/*
 * Runs a window where players trade treasure-hunt points for items. Init shows a loading overlay,
 * sends requests 101, 201 and 200 through Global.SendLuaMsg, and then fills two NGUI lists from
 * replies that arrive on message 16406 for window 10024. The record list (itemstruct) stacks
 * exchange-log rows using a running height kept on this component. The goods list
 * (ExchanegItemStruct) shows the items of the selected category with colored cost labels and an
 * exchange button that is enabled only when the score and cost item allow it. Both lists reuse
 * pooled GameObjects named by their index, and click handlers parse that name back into a list
 * index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using ZalvaNo;

public class Treasure_troveIntegralExchange : CustomBehavior {
    /// <summary>
    /// Category tabs indexed like CurSelectIndex (0 to 4, set by the Btn_*Click handlers); BtnsInit
    /// gives the selected tab the "button_1" sprite and every other tab "button_3".
    /// </summary>
    public UIButton[] Btns;
    /// <summary>
    /// Sent to the server as nType = CurSelectIndex + 1 in requests 201 and 202, so tab 0 is
    /// category 1.
    /// </summary>
    private int CurSelectIndex;//按钮索引
    /// <summary>
    /// Holds the server-side nIndex of the chosen goods entry, not its position in the pooled list.
    /// </summary>
    private int CurExchanegItemindex;//当前选中的FC索引

    public UILabel ScoreLabel;
    /// <summary>
    /// Written only by reply talk id 4; both ISScoreEngouth checks and BtnExchangeUpdate compare
    /// costs against it.
    /// </summary>
    private int CurScore;//当前寻宝值

    public GameObject Loading;

    public GameObject ItemPrefab;
    public Transform ItemPartent;
    public UIScrollView ItemScrollView;
    /// <summary>
    /// Fetched from ItemPartent in Init; CretaeExchangeItem enables it again after adding children.
    /// </summary>
    UIGrid ItemGrid;
    public UIScrollBar ItemScrollBar;
    public UIDragScrollView ItemDrag;

    public GameObject RecordItemPrefab;
    public Transform RecordPartent;
    public GameObject NoRecordMark;
    public UIScrollView testscrollview;

    public UIScrollBar RecordScrollBar;
    public UIDragScrollView RecordDrag;

    const string SYSTEM = "TreasureMsg";
    /// <summary>
    /// True until the first log render finishes; it selects the longer two-step scroll fix in
    /// logListInit and is cleared there on an empty log or in LogListYeildResume.
    /// </summary>
    bool logListInitFrist = true;
    /// <summary>
    /// Running vertical offset of the log rows. logListInit resets it to 0, and each row's
    /// WaitLoading places itself at -offset and then adds (label height / 18) * 20 using integer
    /// division; for example, a label 18 high adds 20 and one 36 high adds 40. The total is
    /// compared with 240 to decide whether to scroll to the top or the bottom.
    /// </summary>
    float logListHeigth = 0;
    List<TreasureMsg.sTreasureLogInfo> logList = new List<TreasureMsg.sTreasureLogInfo>();
    /// <summary>
    /// Pool of rows; row i shows logList[i], and rows past logList.Count are hidden rather than
    /// destroyed.
    /// </summary>
    List<itemstruct> logListItem = new List<itemstruct>();
    List<TreasureMsg.sTreasureGoodsInfo> TreasureGoodsInfos = new List<TreasureMsg.sTreasureGoodsInfo>();
    /// <summary>
    /// Pool of goods rows that matches TreasureGoodsInfos the same way, by index.
    /// </summary>
    List<ExchanegItemStruct> TreasureGoods = new List<ExchanegItemStruct>();
    class itemstruct
    {
        public GameObject all;
        public UILabel NameLabel;

        public InterMsg.InterItemDef itemdef;
        public TreasureMsg.sTreasureLogInfo info;
        Treasure_troveIntegralExchange treasure_troveintegralexchange;
        /// <summary>
        /// When the same info object is passed again, nothing is redone, so the row keeps its old
        /// position and adds nothing to the owner's running height. The owner reference is held
        /// only while StartInit runs, because WaitLoading reads and advances the owner's
        /// logListHeigth.
        /// </summary>
        public void init(TreasureMsg.sTreasureLogInfo info, Treasure_troveIntegralExchange treasure_troveintegralexchange)
        {
            if (this.info == info)
                return;
            this.info = info;
            this.treasure_troveintegralexchange = treasure_troveintegralexchange;
            StartInit();
            this.treasure_troveintegralexchange = null;
        }
        public void StartInit()
        {
            // Text and position are set before the description lookup. If the description is not
            // cached, it is requested asynchronously and the label stays hidden until SetDesp gets
            // a non-null result.
            ActiveStateUpdate(true);
            WaitLoading();
            if (Global.mInterClient.mItemDesp2 == null || !Global.mInterClient.mItemDesp2.ContainsKey(info.nItemID))
            {
                EquipUtil.GetDesp(info.nItemID, SetDesp);
                NameLabel.gameObject.SetActive(false);
            }
            else
            {
                itemdef = Global.mInterClient.mItemDesp2[info.nItemID];
                Initing();
            }
        }
        public void WaitLoading()
        {
            // The [url=1] span marks the clickable item name that RecordItemClick detects;
            // [ff0000] is a placeholder that Initing later replaces with the quality color.
            NameLabel.text = "[d59f59]" + Global.GetNameNOAreaCode(info.strPlayerName) + "[ffffff] 刚刚兑换了" + "[url=1][ff0000][" + info.strItemName + "][/url]";
            // A label taller than one 18-pixel line means the text wrapped, so the text is rebuilt
            // with an explicit break that puts the item name on its own line.
            if (NameLabel.height > 18)
            {
                NameLabel.text = "[d59f59]" + Global.GetNameNOAreaCode(info.strPlayerName) + "[ffffff] 刚刚兑换了\n\r" + "[url=1][ff0000][" + info.strItemName + "][/url]";
            }
            // The position is taken before the height is advanced, so the first row sits at 0, a
            // one-line second row at -20, and so on.
            all.transform.localPosition = new Vector3(0, -treasure_troveintegralexchange.logListHeigth, 0);
            treasure_troveintegralexchange.logListHeigth += (NameLabel.height / 18) * 20;

            // The collider is fitted to the label's rectangle, measured from its top-left corner,
            // so a click anywhere on the text reaches RecordItemClick.
            BoxCollider box = NameLabel.gameObject.GetComponent<BoxCollider>();
            box.center = new Vector3(NameLabel.width * 0.5f, -NameLabel.height * 0.5f, 0);
            box.size = new Vector3(NameLabel.width, NameLabel.height, 0);
            // Cleared so a description left over from an earlier entry is not reused for this one.
            itemdef = null;
        }
        void Initing()
        {
            // Swaps the red placeholder color for the item quality's color code.
            NameLabel.text = NameLabel.text.Replace("[ff0000]", Global.GetNameColor(itemdef.mQuality));
        }
        public void UpdateTextPostion()
        {
        }
        public void ActiveStateUpdate(bool state)
        {
            all.SetActive(state);

        }
        /// <summary>
        /// A null description is ignored, and the label then stays hidden.
        /// </summary>
        void SetDesp(InterMsg.InterItemDef itemDef, object param)
        {
            if (itemDef != null)
            {
                itemdef = itemDef;
                Initing();
                NameLabel.gameObject.SetActive(true);
            }
        }
    }
    /// <summary>
    /// The listener is registered only while the window is enabled, so replies that arrive while it
    /// is disabled are not handled.
    /// </summary>
    private void OnEnable()
    {
        MsgDispatch.AddListener(16406, MsgRecive);
    }
    private void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, MsgRecive);
    }
    /// <summary>
    /// The type picks the payload. Types 101 and 200 send an empty sTreasureLogInfo, 201 asks for
    /// the goods of the current category, and 202 asks to exchange goods CurExchanegItemindex.
    /// </summary>
    void NetMessageSend(int type)
    {
        switch (type)
        {
            case 200:
                {
                    TreasureMsg.sTreasureLogInfo info = new TreasureMsg.sTreasureLogInfo();
                    Global.SendLuaMsg<TreasureMsg.sTreasureLogInfo>(SYSTEM, type, info);
                    break;
                }
            case 201:
                {
                    TreasureMsg.Msg_C_S_Treasure_Notify_Goods notify = new TreasureMsg.Msg_C_S_Treasure_Notify_Goods();
                    notify.nType = CurSelectIndex + 1;
                    Global.SendLuaMsg<TreasureMsg.Msg_C_S_Treasure_Notify_Goods>(SYSTEM, type, notify);
                    break;
                }
            case 202:
                {
                    TreasureMsg.Msg_C_S_Treasure_Notify_Exchange exchange = new TreasureMsg.Msg_C_S_Treasure_Notify_Exchange();
                    exchange.nType = CurSelectIndex + 1;
                    exchange.nIndex = CurExchanegItemindex;
                    Global.SendLuaMsg<TreasureMsg.Msg_C_S_Treasure_Notify_Exchange>(SYSTEM, type, exchange);
                    break;
                }
            case 101:
                {
                    TreasureMsg.sTreasureLogInfo info = new TreasureMsg.sTreasureLogInfo();

                    Global.SendLuaMsg<TreasureMsg.sTreasureLogInfo>(SYSTEM, type, info);
                    break;
                }
            default:
                break;
        }

    }
    /// <summary>
    /// Replies use different talk ids from the requests: 201 replaces the whole log, 202 appends
    /// one entry, 4 updates the score, and 203 delivers the goods list. Messages for any window
    /// other than 10024 are ignored.
    /// </summary>
    void MsgRecive(object param)
    {
        Dictionary<object, object> MsgInfo = (Dictionary<object, object>)param;
        int windowid = (int)MsgInfo["windowid"];
        int talkid = (int)MsgInfo["talkid"];
        Stream msg = (Stream)MsgInfo["msg"];
        if (windowid == 10024)
        {
            switch (talkid)
            {
                case 201:
                    TreasureMsg.Msg_S_C_Treasure_Answer_Score_Log msg2 = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Answer_Score_Log>(msg);
                    if (msg2 != null)
                    {
                        // When deserializing fails, the previous log is kept and rendered again.
                        logList = msg2.logList;
                    }
                    logListInit();
                    break;
                case 202:
                    TreasureMsg.Msg_S_C_Treasure_Add_Score_Log msg1 = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Add_Score_Log>(msg);
                    // Only the first entry of logInfo is taken.
                    logList.Add(msg1.logInfo[0]);
                    logListInit();
                    break;
                case 4:
                    TreasureMsg.Msg_S_C_Treasure_Update_Score msg3 = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Update_Score>(msg);
                    CurScore = msg3.nScore;
                    ScoreLabel.text = CurScore.ToString();
                    BtnExchangeUpdate();
                    break;
                case 203:
                    TreasureMsg.Msg_S_C_Treasure_Answer_Goods msg4 = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Answer_Goods>(msg);
                    TreasureGoodsInfos = msg4.goodsList;
                    ExchangeInit();
                    break;
            }
        }
    }
	/// <summary>
	/// Sends the log-related requests 101 and 200 around the goods request 201. The loading overlay
	/// stays up until ExchangeInit handles the goods reply.
	/// </summary>
	public override void Init (object param)
    {
        Loading.SetActive(true);
        ItemGrid = ItemPartent.GetComponent<UIGrid>();
        BtnsInit();
        NetMessageSend(101);
        NetMessageSend(201);
        NetMessageSend(200);
	}
    void BtnsInit()
    {
        for (int i = 0; i < Btns.Length; i++)
        {
            if (CurSelectIndex == i)
            {
                Btns[i].normalSprite = "button_1";
            }
            else
            {
                Btns[i].normalSprite = "button_3";
            }
        }
    }

    /// <summary>
    /// Grows the pool, resets the running height, lays out every row in order, hides the extra
    /// rows, and then schedules a delayed scroll adjustment. An empty log only shows the no-record
    /// mark.
    /// </summary>
    void logListInit()
    {
        if (logList.Count == 0)
        {
            NoRecordMark.SetActive(true);
            LogListHdie();
            logListInitFrist = false;
            return;
        }
        NoRecordMark.SetActive(false);
        CreateLogItem();
        // Must be reset before the loop, because each row's init adds its own height.
        logListHeigth = 0;
        for (int i = 0; i < logList.Count;i++)
        {
            logListItem[i].init(logList[i], this);
        }
        LogListHdie();
        
        // The first render schedules two calls, LogListYeildResume1 at 0.15 s and
        // LogListYeildResume at 0.2 s; later renders schedule one call at 0.1 s that runs
        // LogListYeildResume1 itself. The calls are made by string name, so renaming these methods
        // silently stops them.
        if (logListInitFrist)
        {
            CancelInvoke("LogListYeildResume");
            Invoke("LogListYeildResume", 0.2f);
            CancelInvoke("LogListYeildResume1");
            Invoke("LogListYeildResume1", 0.15f);
        }
        else
        {
            CancelInvoke("LogListYeildResume");
            Invoke("LogListYeildResume", 0.1f);
        }
    }
    /// <summary>
    /// A log up to 240 high stays scrolled to the top (0); a taller one jumps to the bottom (1),
    /// where the newest appended rows sit.
    /// </summary>
    void LogListYeildResume()
    {
        if (logListInitFrist)
        {
            logListInitFrist = false;
            RecordDrag.OnPress(true);
            if (logListHeigth <= 240)
            {
                testscrollview.SetDragAmount(0, 0, false);
            }
            else
            {
                testscrollview.SetDragAmount(0, 1, false);
            }
        }
        else
        {
            RecordDrag.OnPress(true);
            RecordDrag.OnPress(false);
            if (logListHeigth <= 240)
            {
                RecordScrollBar.value = 0;
            }
            else
            {
                RecordScrollBar.value = 1;
            }
            LogListYeildResume1();
        }
    }
    /// <summary>
    /// Repeats the 240 threshold on the scroll bar. It is called both from Invoke and from
    /// LogListYeildResume.
    /// </summary>
    void LogListYeildResume1()
    {
        for (int i = 0; i < logListItem.Count; i++)
        {
            logListItem[i].UpdateTextPostion();
        }
        if (logListHeigth <= 240)
        {
            RecordScrollBar.value = 0;
        }
        else
        {
            RecordScrollBar.value = 1;
        }
    }
    void LogListHdie()
    {
        // Hides the pooled rows at indexes from logList.Count onward, so a shorter log leaves the
        // extra rows inactive instead of destroying them.
        for (int i = logList.Count; i < logListItem.Count; i++)
        {
            logListItem[i].ActiveStateUpdate(false);
        }
    }
    /// <summary>
    /// Each new row is named by its index, and RecordItemClick reads that name through the label's
    /// parent. The click listener is attached to the label, not the row.
    /// </summary>
    void CreateLogItem()
    {
        if (logList.Count > logListItem.Count)
        {
            for (int i = logListItem.Count; i < logList.Count; i++)
            {
                GameObject g = (GameObject)Instantiate(RecordItemPrefab);
                g.name = i.ToString();
                g.transform.parent = RecordPartent;
                g.transform.localScale = Vector3.one;
                itemstruct item = new itemstruct();
                item.all = g;
                item.NameLabel = g.transform.Find("NameLabel").GetComponent<UILabel>();

                UIEventListener.Get(item.NameLabel.gameObject).onClick = RecordItemClick;
                logListItem.Add(item);
            }
        }
    }
    /// <summary>
    /// Passes fresh delegates bound to this window's score checks into every goods row, then hides
    /// the unused rows and hides the overlay. Scroll reset is deferred by 0.1 s.
    /// </summary>
    void ExchangeInit()
    {
        CretaeExchangeItem();

        for (int i = 0; i < TreasureGoodsInfos.Count;i++)
        {

            TreasureGoods[i].init(TreasureGoodsInfos[i], new ExchanegItemStruct.booldelegta(ISScoreEngouth), new ExchanegItemStruct.booldelegta1(ISScoreEngouth1));
        }
        ExchangeHide();
        CancelInvoke("ExchangeYeildResum");
        Invoke("ExchangeYeildResum", 0.1f);
        Loading.SetActive(false);
    }
    /// <summary>
    /// Scrolls the goods view to the top, then switches the drag effect to MomentumAndSpring 0.05 s
    /// later.
    /// </summary>
    void ExchangeYeildResum()
    {
        ItemDrag.OnPress(true);
        ItemDrag.OnPress(false);
        ItemScrollView.SetDragAmount(0, 0, false);
        CancelInvoke("ItemScrollViewDrageffectUpdate");
        Invoke("ItemScrollViewDrageffectUpdate", 0.05f);
    }
    void ItemScrollViewDrageffectUpdate()
    {
        ItemScrollView.dragEffect = UIScrollView.DragEffect.MomentumAndSpring;
    }
    void CretaeExchangeItem()
    {
        // New rows are created only when the list grew, and the grid is enabled only in that case
        // so it lays them out.
        if (TreasureGoodsInfos.Count > TreasureGoods.Count)
        {
            for (int i = TreasureGoods.Count; i < TreasureGoodsInfos.Count; i++)
            {
                GameObject g = (GameObject)Instantiate(ItemPrefab);
                g.name = i.ToString();
                g.transform.parent = ItemPartent;
                g.transform.localScale = Vector3.one;
                g.transform.localPosition = Vector3.zero;

                ExchanegItemStruct item = new ExchanegItemStruct();
                item.all = g;
                item.BtnExchange = g.transform.Find("Btn_Exchange").GetComponent<UIButton>();
                item.BtnExchangeBoxcollider = item.BtnExchange.GetComponent<BoxCollider>();
                item.Ico = g.transform.Find("ico").GetComponent<UITexture>();
                item.Loading = g.transform.Find("loading").gameObject;
                item.name = g.transform.Find("nameLabel").GetComponent<UILabel>();
                item.NeedScoreLabel = g.transform.Find("numLabel").GetComponent<UILabel>();
                item.scorepre = g.transform.Find("scorepre").gameObject;
                item.eq = g.transform.Find("eq").GetComponent<UISprite>();
                TreasureGoods.Add(item);

                UIEventListener.Get(item.BtnExchange.gameObject).onClick = BtnExchanegClick;
                GameObject itemclick = g.transform.Find("Btn_Item").gameObject;
                UIEventListener.Get(itemclick).onClick = ItemClcik;
            }
            ItemGrid.enabled = true;
        }
    }

    void ExchangeHide()
    {
        for (int i = TreasureGoodsInfos.Count; i < TreasureGoods.Count; i++)
        {
            TreasureGoods[i].ActiveStateUpdate(false);
        }
    }
    /// <summary>
    /// Returns true when the score covers scoreneed and, for a nonzero itemid, at least one of that
    /// item is held. For example, with need 100 and score 100, itemid 0 gives true, but itemid 5
    /// with none held gives false.
    /// </summary>
    bool ISScoreEngouth(int scoreneed, int itemid)
    {
        if (itemid != 0)
        {
            if (CurScore < scoreneed)
            {
                return false;
            }
            else
            {
                if (ItemUtil.CountItemNumber(itemid) > 0)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
        }
        else
        {
            if (CurScore < scoreneed)
            {
                return false;
            }
            else
            {
                return true;
            }
        }
    }
    /// <summary>
    /// Checks only the score; used to color the score part of a cost label.
    /// </summary>
    bool ISScoreEngouth1(int scoreneed)
    {
        if (CurScore >= scoreneed)
        {
            return true;
        }
        else
        {
            return false;
        }
    }
    /// <summary>
    /// Loops over the goods count, so a score update that arrives before any goods reply touches no
    /// rows. Rows from ExchangeInit are reused by index.
    /// </summary>
    void BtnExchangeUpdate()
    {
        for (int i = 0; i < TreasureGoodsInfos.Count; i++)
        {
            TreasureGoods[i].BtnEchangeUpdate(CurScore);
        }
    }
    /// <summary>
    /// Clicking the tab that is already selected does nothing. Otherwise the current goods are
    /// hidden, the overlay is shown, and the list is refilled when reply 203 arrives.
    /// </summary>
    public void Btn_WeaponClick()
    {
        Global.OpenCloseSound();
        if (CurSelectIndex != 0)
        {
            CurSelectIndex = 0;
            BtnsInit();
            Loading.SetActive(true);
            ExchangeHide();
            NetMessageSend(201);
        }
    }
    public void Btn_ClothClick()
    {
        Global.OpenCloseSound();
        if (CurSelectIndex != 1)
        {
            CurSelectIndex = 1;
            BtnsInit();
            Loading.SetActive(true);
            ExchangeHide();
            NetMessageSend(201);
        }
    }
    public void Btn_PartClick()
    {
        Global.OpenCloseSound();
        if (CurSelectIndex != 2)
        {
            CurSelectIndex = 2;
            BtnsInit();
            Loading.SetActive(true);
            ExchangeHide();
            NetMessageSend(201);
        }
    }
    public void Btn_SexChanegClick()
    {
        Global.OpenCloseSound();
        if (CurSelectIndex != 3)
        {
            CurSelectIndex = 3;
            BtnsInit();
            Loading.SetActive(true);
            ExchangeHide();
            NetMessageSend(201);
        }
    }
    public void Btn_OtherClick()
    {
        Global.OpenCloseSound();
        if (CurSelectIndex != 4)
        {
            CurSelectIndex = 4;
            BtnsInit();
            Loading.SetActive(true);
            ExchangeHide();
            NetMessageSend(201);
        }
    }
    /// <summary>
    /// g is the label; its parent row's name is the pool index. The tip panel opens only when the
    /// click lands on the [url] span of the item name.
    /// </summary>
    void RecordItemClick(GameObject g)
    {
        int index = int.Parse(g.transform.parent.name);
        bool IS = false;
        string oggxx = logListItem[index].NameLabel.GetUrlAtPosition((UICamera.lastWorldPosition));
        if (!string.IsNullOrEmpty(oggxx))
        {
            IS = true;
        }
        if (IS)
        {
            ItemTipPanel.Instance.Init(null, logListItem[index].info.nItemID, string.Empty);
        }
    }
    /// <summary>
    /// The parent row's name gives the pool index, which maps to the server's nIndex for request
    /// 202.
    /// </summary>
    void BtnExchanegClick(GameObject g)
    {
        Global.OpenCloseSound();
        int index = int.Parse(g.transform.parent.name);
        CurExchanegItemindex = TreasureGoods[index].info.nIndex;
        NetMessageSend(202);
    }
    /// <summary>
    /// Opens the item tip for the goods row whose index is the parent's name.
    /// </summary>
    void ItemClcik(GameObject g)
    {
        Global.OpenCloseSound();
        int index = int.Parse(g.transform.parent.name);
        ItemTipPanel.Instance.Init(null, TreasureGoods[index].info.nItemID, string.Empty);
    }

    void CancelClick()
    {

    }
    /// <summary>
    /// One goods row: it shows the icon, quality frame, name and cost, and enables its exchange
    /// button only when the cost can be paid.
    /// </summary>
    class ExchanegItemStruct
    {
        public GameObject all;
        public UITexture Ico;
        public UISprite eq;
        public UILabel name;
        public GameObject Loading;

        public UILabel NeedScoreLabel;
        public UIButton BtnExchange;
        public BoxCollider BtnExchangeBoxcollider;
        public GameObject scorepre;
        public InterMsg.InterItemDef itemdef;
        public TreasureMsg.sTreasureGoodsInfo info;

        public booldelegta del1;
        public booldelegta1 del2;


        public bool CanClick = true;

        /// <summary>
        /// Number of the cost item held, or 1 when no cost item is needed, so the "item held"
        /// condition then always passes.
        /// </summary>
        int CostitemNum;
        public delegate bool booldelegta(int score, int id);
        public delegate bool booldelegta1(int score);
        /// <summary>
        /// The delegates are stored on every call, even when the same info causes an early return;
        /// in that case Initing does not run again and they stay set.
        /// </summary>
        public void init(TreasureMsg.sTreasureGoodsInfo info,booldelegta del1,booldelegta1 del2)
        {
            this.del1 = del1;
            this.del2 = del2;
            if (this.info == info)
                return;
            // The old icon is cleared before a new entry loads, so the previous item's picture
            // does not linger.
            Ico.mainTexture = null;
            this.info = info;
            StartInit();
        }
        void StartInit()
        {
            ActiveStateUpdate(true);
            WaitLoading();
            scorepre.SetActive(true) ;
            if (info.nCostItemID != 0)
            {
                CostitemNum = ItemUtil.CountItemNumber(info.nCostItemID);
                
            }
            else
            {
                CostitemNum = 1;
            }
            // Each part of the cost is green when met and red otherwise; a label with a cost item
            // reads item name + points.
            string vip = CostitemNum > 0 ? "[00FF00]" : "[ff0000]";
            string scorecolor = del2(info.nCostScore) ? "[00FF00]" : "[ff0000]";

            if (info.nCostItemID != 0)
            {
                NeedScoreLabel.text = vip + info.nCostItemName + " [ffffff]+ " + scorecolor + info.nCostScore + "寻宝积分";
            }
            else
            {
                NeedScoreLabel.text = scorecolor + info.nCostScore + "寻宝积分";
            }
            // Uses the same cached-description lookup as the log rows, with SetDesp as the async
            // callback.
            if ((Global.mInterClient.mItemDesp2 == null || !Global.mInterClient.mItemDesp2.ContainsKey(info.nItemID)))
            {
                EquipUtil.GetDesp(info.nItemID, SetDesp);
            }
            else
            {
                itemdef = Global.mInterClient.mItemDesp2[info.nItemID];
                Initing();
            }
        }
        public void WaitLoading()
        {
            Loading.SetActive(true);
            if (name != null)
                name.text = string.Empty;
            Ico.mainTexture = null;
            BtnExchange.gameObject.SetActive(false);
            scorepre.SetActive(false);
        }
        /// <summary>
        /// Sets the name and the "eq"+quality frame, starts the async icon load, and then uses del1
        /// once to color the label and enable or disable the button. If del1 is already null, that
        /// check is skipped.
        /// </summary>
        void Initing()
        {
            name.text = EquipUtil.GetEffectColorCode(itemdef.mQuality) + itemdef.mName;
            eq.spriteName = "eq" + itemdef.mQuality;
            string itemtostring = ToolsID2String.tran(itemdef.mIconID);
            string path = "data/i/" + itemtostring + ".png";
            Global.netload.LoadData(path, LoadDone);
            BtnExchange.gameObject.SetActive(true);
            if (del1 != null)
            {
                if (del1(info.nCostScore, info.nCostItemID))
                {
                    string vipp = "[00FF00]";
                    string scorecolorr = "[00FF00]";
                    if (info.nCostItemID != 0)
                    {
                        NeedScoreLabel.text = vipp + info.nCostItemName + " [ffffff]+ " + scorecolorr +  info.nCostScore + "寻宝积分";
                    }
                    else
                    {
                        NeedScoreLabel.text = scorecolorr + info.nCostScore + "寻宝积分";
                    }
                    BtnExchange.normalSprite = "button_1";
                    BtnExchangeBoxcollider.enabled = true;                   
                }
                else
                {
                    string vip = CostitemNum > 0 ? "[00FF00]" : "[ff0000]";
                    string scorecolor = del2(info.nCostScore) ? "[00FF00]" : "[ff0000]";
                    if (info.nCostItemID != 0)
                    {
                        NeedScoreLabel.text = vip + info.nCostItemName + " [ffffff]+ " + scorecolor + info.nCostScore + "寻宝积分";
                    }
                    else
                    {
                        NeedScoreLabel.text = scorecolor + info.nCostScore + "寻宝积分";                        
                    }
                    BtnExchange.normalSprite = "button_3";
                    BtnExchangeBoxcollider.enabled = false;                    
                }
                // The delegates are dropped after a single use; later changes come through
                // BtnEchangeUpdate, which is given the score directly.
                del2 = null;
                del1 = null;
            }
        }
        /// <summary>
        /// Applies the same rule as ISScoreEngouth, using a recounted item total and the score
        /// passed in. For example, a cost of 50 with a score of 49 turns the score red and disables
        /// the button.
        /// </summary>
        public void BtnEchangeUpdate(int scoresum)
        {
            if (info.nCostItemID != 0)
            {
                CostitemNum = ItemUtil.CountItemNumber(info.nCostItemID);
            }
            else
            {
                CostitemNum = 1;
            }
            string vip = CostitemNum > 0 ? "[00FF00]" : "[ff0000]";
            string scorecolor = scoresum >= info.nCostScore ? "[00FF00]" : "[ff0000]";
            if (info.nCostItemID != 0)
            {
                NeedScoreLabel.text = vip + info.nCostItemName + " [ffffff]+ " + scorecolor + info.nCostScore + "寻宝积分";
            }
            else
            {
                NeedScoreLabel.text = scorecolor + info.nCostScore + "寻宝积分";
            }
            if (scoresum >= info.nCostScore && CostitemNum > 0)
            {
                BtnExchange.normalSprite = "button_1";
                BtnExchangeBoxcollider.enabled = true;
            }
            else
            {
                try
                {
                    BtnExchange.normalSprite = "button_3";
                    BtnExchangeBoxcollider.enabled = false;
                    // When disabled, the color tween is turned off and the button is forced back
                    // to its Normal state.
                    BtnExchange.GetComponent<TweenColor>().enabled = false;
                    BtnExchange.SetState(UIButtonColor.State.Normal, false);
                }
                catch (System.Exception)
                { }
            }
        }
        /// <summary>
        /// The row's loading overlay is hidden only after an icon texture has been decoded; a
        /// failed load leaves it shown.
        /// </summary>
        void InitFinish()
        {
            Loading.SetActive(false);
        }
        public void ActiveStateUpdate(bool state)
        {
            all.SetActive(state);
        }
        /// <summary>
        /// retValue is expected to be raw image bytes. A null result, or bytes that cannot be
        /// decoded, leaves the icon empty.
        /// </summary>
        void LoadDone(object retValue, object param)
        {
            byte[] bytes = (byte[])retValue;
            if (bytes != null)
            {
                Texture2D texture = Global.byte2texture(bytes);
                if (texture != null)
                {
                    Ico.mainTexture = texture;
                    texture = null;
                    InitFinish();
                }
                bytes = null;
            }
        }
        /// <summary>
        /// A null description is ignored, and the row then keeps its loading state without a name.
        /// </summary>
        void SetDesp(InterMsg.InterItemDef itemDef, object param)
        {
            if (itemDef != null)
            {
                itemdef = itemDef;
                Initing();
            }
        }
    }
}
