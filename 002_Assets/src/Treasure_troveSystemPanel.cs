/*
 * Drives a treasure-draw panel: when shown it asks the server for draw costs and log history,
 * sends one-, five- or ten-draw requests, and animates the items that come back. Draw settings and
 * results arrive as '_'/';'/'?'-delimited strings through the NPC-talk listener. Log lists and
 * score arrive as deserialized streams through the system-message listener. Log rows are pooled
 * itemstruct objects stacked downward by a running height per list, and scroll bars are reset by
 * delayed Invoke calls. CDFinish gates purchases so that after a send another can follow only once
 * CDStop runs 0.6 s later.
 */
using UnityEngine;
using System.Collections.Generic;
using InterMsg;
using ZalvaNo;
using System.IO;

public class Treasure_troveSystemPanel : CustomBehavior
{
    /// <summary>
    /// Item ids from BuyResult; they accumulate until ItemResultEffectShow spawns them and clears
    /// the list, so two results arriving within its 1 s delay are shown as one batch.
    /// </summary>
    List<int> ResultItems = new List<int>();
    /// <summary>
    /// Preview slots filled by EquipDataInit; ids beyond this array's length in the server list are
    /// ignored.
    /// </summary>
    public NormalItemStruct[] RandomItems;
    public UILabel YuanLabel;
    public UILabel IntegralLabel;
    public UILabel XunbaotuNum;
    public UILabel MoneyNeed_OneLabel;
    public UILabel MoneyNeed_FiveLabel;
    public UILabel MoneyNeed_TenLabel;
    public GameObject JieGuoEffect;
    public GameObject JieGuoItem;
    public Transform JieGuoItemPartent;
    public GameObject LogItemprefab;
    public Transform SelfLogPartent;
    public UIDragScrollView SelfLogDrag;
    public UIScrollBar SelfLogBar;
    public Transform ServerLogPartent;
    public UIDragScrollView ServerLogDrag;
    public UIScrollBar ServerLogBar;
    public GameObject Treasure_troveRecordLabel;
    public GameObject Treasure_trovePlayersRecordLabel;
    public GameObject Treasure_troveHouse;
    public GameObject ResultShowMark;

    /// <summary>
    /// Costs and map counts parsed by EquipDataInit; they stay 0 until that message arrives, and a
    /// cost of 0 is displayed as "0".
    /// </summary>
    int OneMoneyNeed = 0;
    int FiveMoneyNeed = 0;
    int cangbaotuNeed_Five = 0;
    int TenMoneyNeed = 0;
    int cangbaotuNeed_Ten = 0;
    int cangbaotuid = 0;

    /// <summary>
    /// Draw count (1, 5 or 10) that BuyXunBaoSure passes to NetMessageSend, so it must be set
    /// before that call.
    /// </summary>
    int BuycangbaoType;

    const string SYSSTEM = "TreasureMsg";

    /// <summary>
    /// Default display name for the map item; StartGetName and SetDesp fall back to it when the
    /// looked-up name is empty.
    /// </summary>
    string cangbutuname = "寻宝图";
    /// <summary>
    /// Maps one draw consumes; 0 makes the one-draw button always go through the coin check.
    /// </summary>
    int cangbaotuNeed = 2;
    /// <summary>
    /// Refreshed from Global.GetItemNum in EquipDataInit and BuyResult.
    /// </summary>
    int cangbaotuHave = 1;

    List<TreasureMsg.sTreasureLogInfo> selfLogList = new List<TreasureMsg.sTreasureLogInfo>();
    List<TreasureMsg.sTreasureLogInfo> serverLogList = new List<TreasureMsg.sTreasureLogInfo>();

    /// <summary>
    /// Pooled UI rows, index-aligned with the log lists; rows are only ever added, and surplus rows
    /// are hidden.
    /// </summary>
    List<itemstruct> selfLogListItem = new List<itemstruct>();
    List<itemstruct> serverLogListItem = new List<itemstruct>();

    /// <summary>
    /// True until the first scroll reset for that list runs, and it picks the delay schedule; an
    /// empty list clears it directly.
    /// </summary>
    bool SelfLogInitFrist = true;
    bool ServerLogInitFrist = true;

    /// <summary>
    /// Running y offset used to stack rows; reset to 0 before each layout pass and compared with
    /// 190 to choose the scroll position.
    /// </summary>
    float selfLogListHeight;
    float serverLogListHeight;
    /// <summary>
    /// False while a purchase is cooling down; CDStop sets it back 0.6 s after a send.
    /// </summary>
    bool CDFinish = true;

    /// <summary>
    /// One log row: its root object, its label, and the log entry it currently shows.
    /// </summary>
    class itemstruct
    {
        public GameObject all;

        public UILabel NameLabel;

        public InterMsg.InterItemDef itemdef;
        public TreasureMsg.sTreasureLogInfo info;

        /// <summary>
        /// Set only for the duration of init so WaitLoading can read and advance the owning panel's
        /// running height.
        /// </summary>
        private Treasure_troveSystemPanel treasure_trovesystemPanel;

        private int type;

        /// <summary>
        /// Does nothing when handed the same entry it already shows, so that row neither rebuilds
        /// its text nor adds to the panel's running height.
        /// </summary>
        public void init(TreasureMsg.sTreasureLogInfo info, Treasure_troveSystemPanel treasure_trovesystemPanel, int type)
        {
            if (this.info == info)
            {
                return;
            }

            this.info = info;
            this.treasure_trovesystemPanel = treasure_trovesystemPanel;
            this.type = type;

            StartInit();
            // Cleared after layout; the asynchronous SetDesp callback does not use the panel.
            this.treasure_trovesystemPanel = null;
        }

        /// <summary>
        /// WaitLoading runs first because it builds the text Initing edits and it clears itemdef,
        /// so the definition is assigned afterwards. An item missing from the cache is requested
        /// through EquipUtil.GetDesp and its label hidden until SetDesp arrives.
        /// </summary>
        public void StartInit()
        {
            ActiveStateUpdate(true);
            WaitLoading();

            if (Global.mInterClient.mItemDesp2 != null && Global.mInterClient.mItemDesp2.ContainsKey(info.nItemID) == false)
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

        // 获得物品静态数据
        private void Initing()
        {
            // Swaps the red placeholder tag that WaitLoading put before the item name for the
            // colour of the item's quality.
            NameLabel.text = NameLabel.text.Replace("[ff0000]", Global.GetNameColor(itemdef.mQuality));
        }
		
		/// <summary>
		/// Builds the log text, and if the one-line version renders taller than 18 it is rebuilt
		/// with a line break before the item link. The row is then put at minus the running height,
		/// which grows by (label height / 18) * 20, so a 36-high label moves the next row down by
		/// 40.
		/// </summary>
		public void WaitLoading()
        {			
			NameLabel.text = "[d59f59]" + Global.GetNameNOAreaCode(info.strPlayerName) + "[ffffff]寻宝获得了[url=1][ff0000][" + info.strItemName +"][/url]";
			if(NameLabel.height > 18)
			{
				NameLabel.text = "[d59f59]" + Global.GetNameNOAreaCode(info.strPlayerName) + "[ffffff]寻宝获得了\n\r[url=1][ff0000][" + info.strItemName +"][/url]";
			}
            // type 1 selects the personal log; any other value the server-wide log.
            if (type == 1)
            {
                all.transform.localPosition = new Vector3(0, -treasure_trovesystemPanel.selfLogListHeight, 0);
                treasure_trovesystemPanel.selfLogListHeight += (NameLabel.height/18)*20;
            }
            else
            {
                all.transform.localPosition = new Vector3(0, -treasure_trovesystemPanel.serverLogListHeight, 0);
                treasure_trovesystemPanel.serverLogListHeight += (NameLabel.height / 18) * 20;
            }                       			
            // Resizes the click collider to the label, offset half the width right and half the
            // height down from the label's origin, so GetUrlAtPosition can be hit anywhere on the
            // text.
            var collider1 = NameLabel.gameObject.GetComponent<BoxCollider>();
            collider1.center = new Vector3(NameLabel.width * 0.5f, -NameLabel.height * 0.5f, 0);
            collider1.size = new Vector3(NameLabel.width, NameLabel.height, 0);
			itemdef = null;
        }

        public void ActiveStateUpdate(bool state)
        {
            all.SetActive(state);
        }

        // 获得物品动态数据回调
        private void SetDesp(InterMsg.InterItemDef itemDef, object param)
        {
            // A null definition leaves the label hidden.
            if (itemDef != null)
            {
                itemdef = itemDef;

                Initing();
                NameLabel.gameObject.SetActive(true);
            }
        }
    }

    void OnEnable()
    {
        // Each listener added here is removed in OnDisable, so the panel reacts only while
        // enabled.
        MsgDispatch.AddListener((int)WindowID.WindowID_NpcTalk, OnNpcTalkWindow);
        MsgDispatch.AddListener((int)WindowID.WindowID_ItemTip, ItemClick);
		MsgDispatch.AddListener((int)WindowID.WindowID_SysMsg, MsgRecive);
        if (JieGuoEffect != null)
        {
            JieGuoEffect.SetActive(false);
        }
        // Clears any result overlay left from a previous opening; the draw effect is hidden as
        // well when it exists.
        ResultShowMark.SetActive(false);
        Global.mInterClient.IconTalk("TreasureDig", string.Empty, "100");  //装备数据下发
        // Resetting on every enable means a cooldown left over from the previous session never
        // blocks the first purchase.
        CDFinish = true;
        NetMessageSend(101);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)WindowID.WindowID_NpcTalk, OnNpcTalkWindow);
        MsgDispatch.RemoveListener((int)WindowID.WindowID_ItemTip, ItemClick);
		MsgDispatch.RemoveListener((int)WindowID.WindowID_SysMsg, MsgRecive);      
    }

    void Start()
    {

    }
	
    // npc界面消息回调
    void OnNpcTalkWindow(object param)
    {
        // param must be a Dictionary<object, object> holding an int windowid and talkid and a
        // string msg; any other shape throws on the casts.
        Dictionary<object, object> dic = (Dictionary<object, object>)param;

        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        string msg = (string)dic["msg"];
        // Only windowid 54 is handled, and talkid values other than 0, 2 and 4 are ignored.
        if (windowid == 54)                        //抽奖消息
        {
            switch (talkid)
            {
                case 0:                 //装备数据返回
                    EquipDataInit(msg);
                    break;
                case 2:                 //购买物品返回
                    BuyResult(msg);
                    break;
                case 4:                 //仓库中物件发生变化
                    FreshDepot();
                    break;
            }
        }    
    }

    void FreshDepot()
    {
    }
    #region 数据初始化
    /// <summary>
    /// Lays out the personal log. An empty list shows the empty-record label and returns; otherwise
    /// rows are created as needed, the height is reset, entries are bound in list order, extra
    /// pooled rows are hidden, and the scroll resets are rescheduled.
    /// </summary>
    void SelfLogInit()
    {
        if(selfLogList.Count == 0)
        {
            SelfLogInitFrist = false;
            Treasure_troveRecordLabel.SetActive(true);
            return;
        }
        else
        {
            Treasure_troveRecordLabel.SetActive(false);
        }
        LogItemCreate(1);
        selfLogListHeight = 0;
        for(int i = 0;i<selfLogList.Count;i++)
        {
            selfLogListItem[i].init(selfLogList[i],this,1);
        }

        LogItemHide(1);
        // Cancelling first drops resets queued by an earlier call, so only the newest schedule
        // runs.
        CancelInvoke("SelfLogyeildresume");

        // Both branches queue five resets spread over 0.8 to 0.9 s.
        if (SelfLogInitFrist)
        {
            Invoke("SelfLogyeildresume", 0.1f);
            Invoke("SelfLogyeildresume", 0.3f);
            Invoke("SelfLogyeildresume", 0.5f);
            Invoke("SelfLogyeildresume", 0.7f);
            Invoke("SelfLogyeildresume", 0.9f);
        }
        else
        {
            Invoke("SelfLogyeildresume", 0.1f);
            Invoke("SelfLogyeildresume", 0.3f);
            Invoke("SelfLogyeildresume", 0.5f);
            Invoke("SelfLogyeildresume", 0.7f);
            Invoke("SelfLogyeildresume", 0.8f);
        }

        
    }

    /// <summary>
    /// Sets the bar to 0 (top) when the stacked content is under 190 high, otherwise to 1 so the
    /// last entries at the bottom are visible.
    /// </summary>
    void SelfLogyeildresume()
    {
        if (SelfLogInitFrist)
        {
            SelfLogInitFrist = false;
            // Only the first reset of a first pass presses the drag view, because the flag is
            // cleared just before.
            SelfLogDrag.OnPress(true);
            
            if (selfLogListHeight < 190)
            {
                SelfLogBar.value = 0;
            }
            else
            {
                SelfLogBar.value = 1;
            }
            
        }
        else
        {
            if (selfLogListHeight < 190)
            {
                SelfLogBar.value = 0;
            }
            else
            {
                SelfLogBar.value = 1;
            }
        }
    }

    /// <summary>
    /// Mirrors SelfLogInit for the server-wide list with its own label, height, flag and scroll
    /// bar; a first pass queues three resets instead of five.
    /// </summary>
    void serverLogInit()
    {
        if (serverLogList.Count == 0)
        {
            ServerLogInitFrist = false;
            Treasure_trovePlayersRecordLabel.SetActive(true);
            return;
        }
        else
        {
            Treasure_trovePlayersRecordLabel.SetActive(false);
        }
        LogItemCreate(2);
        serverLogListHeight = 0;
        for (int i = 0; i < serverLogList.Count; i++)
        {
            serverLogListItem[i].init(serverLogList[i],this,2);
        }

        LogItemHide(2);
        CancelInvoke("ServerLogyeildresume");

        if (ServerLogInitFrist)
        {
            Invoke("ServerLogyeildresume", 0.1f);
            Invoke("ServerLogyeildresume", 0.3f);
            Invoke("ServerLogyeildresume", 0.8f);
        }
        else
        {
            Invoke("ServerLogyeildresume", 0.1f);
            Invoke("ServerLogyeildresume", 0.3f);
            Invoke("ServerLogyeildresume", 0.5f);
            Invoke("ServerLogyeildresume", 0.7f);
            Invoke("ServerLogyeildresume", 0.8f);
        }

        
    }

    void ServerLogyeildresume()
    {
        if (ServerLogInitFrist)
        {
            ServerLogInitFrist = false;
            ServerLogDrag.OnPress(true);
            if (serverLogListHeight < 190)
            {
                ServerLogBar.value = 0;
            }
            else
            {
                ServerLogBar.value = 1;
            }
        }
        else
        {
            if (serverLogListHeight < 190)
            {
                ServerLogBar.value = 0;
            }
            else
            {
                ServerLogBar.value = 1;
            }
        }
    }

    /// <summary>
    /// Instantiates only the rows missing from the pool for the given list, naming each by its
    /// index so the click handlers can find the row again from the clicked label's parent.
    /// </summary>
    void LogItemCreate(int type)
    {
        if(type == 1)
        {
            if (selfLogListItem.Count < selfLogList.Count)
            {
                for (int i = selfLogListItem.Count; i < selfLogList.Count; i++)
                {
                    GameObject item = Instantiate(LogItemprefab) as GameObject;
                    item.name = i.ToString();
                    item.transform.SetParent(SelfLogPartent);
                    item.transform.localScale = Vector3.one;
                    itemstruct ax = new itemstruct();
                    ax.all = item;
                    ax.NameLabel = item.transform.Find("NameLabel").GetComponent<UILabel>();
                    UIEventListener.Get(ax.NameLabel.gameObject).onClick = SelfLogClick;
                    selfLogListItem.Add(ax);
                }
            }
        }
        else
        {
            if (serverLogListItem.Count < serverLogList.Count)
            {
                for (int i = serverLogListItem.Count; i < serverLogList.Count; i++)
                {
                    GameObject item = Instantiate(LogItemprefab) as GameObject;
                    item.name = i.ToString();
                    item.transform.SetParent(ServerLogPartent);
                    item.transform.localScale = Vector3.one;
                    itemstruct ax = new itemstruct();
                    ax.all = item;
                    ax.NameLabel = item.transform.Find("NameLabel").GetComponent<UILabel>();
                    UIEventListener.Get(ax.NameLabel.gameObject).onClick = SeverLogClick;
                    serverLogListItem.Add(ax);
                }
            }
        }        
    }

    /// <summary>
    /// Hides pooled rows past the list's current count; rows in range are shown again by StartInit.
    /// </summary>
    void LogItemHide(int type)
    {
        if(type == 1)
        {
            for (int i = selfLogList.Count; i < selfLogListItem.Count; i++)
            {
                selfLogListItem[i].ActiveStateUpdate(false);
            }
        }
        else
        {
            for (int i = serverLogList.Count; i < serverLogListItem.Count; i++)
            {
                serverLogListItem[i].ActiveStateUpdate(false);
            }
        }        
    }
    #endregion

    /// <summary>
    /// Handles windowid 10024, whose msg is a Stream rather than a string. GetLogInfo replaces both
    /// lists, with empty ones when deserialization yields null, and lays out both; the two send-log
    /// ids append entries and lay out one list again; the score id writes nScore to the integral
    /// label.
    /// </summary>
    void MsgRecive(object param)
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)param;

        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        Stream ms = (Stream)dic["msg"];
        if (windowid == 10024)                        //Treasure消息
        {
            switch (talkid)
            {
                case (int)TreasureMsg.MsgID.MsgID_GetLogInfo:           
                    TreasureMsg.Msg_S_C_Treasure_Answer_Log msg = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Answer_Log>(ms);
                    if (msg != null)
                    {
                        // The received lists are kept as they are, and later appends go into them.
                        this.selfLogList = msg.selfLogList;
                        this.serverLogList = msg.serverLogList;
                    }
                    else
                    {
                        this.selfLogList = new List<TreasureMsg.sTreasureLogInfo>();
                        this.serverLogList = new List<TreasureMsg.sTreasureLogInfo>();
                    }
                    SelfLogInit();
                    serverLogInit();
                    break;
                case (int)TreasureMsg.MsgID.MsgID_SendSelfLog:
                    TreasureMsg.Msg_S_C_Treasure_Add_Self_Log selflogmsg = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Add_Self_Log>(ms);
                    foreach (TreasureMsg.sTreasureLogInfo Info in selflogmsg.selfLogInfo)
                    {
                        selfLogList.Add(Info);
                    }
                    SelfLogInit();
                    break;
                case (int)TreasureMsg.MsgID.MsgID_SendServerLog:
                    TreasureMsg.Msg_S_C_Treasure_Add_Server_Log serverlogmsg = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Add_Server_Log>(ms);
                    foreach (TreasureMsg.sTreasureLogInfo Info in serverlogmsg.serverLogInfo)
                    {
                        serverLogList.Add(Info);
                    }
                    serverLogInit();
                    break;
                case (int)TreasureMsg.MsgID.MsgID_TreaseUpdateScore:
                    TreasureMsg.Msg_S_C_Treasure_Update_Score scoremsg = Global.ProtoDeserialize<TreasureMsg.Msg_S_C_Treasure_Update_Score>(ms);
                    IntegralLabel.text = scoremsg.nScore.ToString();
                    break;
            }
        }

    }

    // 发送信息
    void NetMessageSend(int type)
    {
        // 1, 5 and 10 send the matching draw command through IconTalk; 100 and 101 send an empty
        // log-info struct to the Lua system named by SYSSTEM with the type as message id; any
        // other value sends nothing.
        switch (type)
        {
            case 1:
                Global.mInterClient.IconTalk("TreasureDig", string.Empty, "OneTimeEquip");
                break;
            case 5:
                Global.mInterClient.IconTalk("TreasureDig", string.Empty, "FiveTimeEquip");
                break;
            case 10:
                Global.mInterClient.IconTalk("TreasureDig", string.Empty, "TenTimeEquip");
                break;
            case 100:
                TreasureMsg.sTreasureLogInfo info = new TreasureMsg.sTreasureLogInfo();
                Global.SendLuaMsg<TreasureMsg.sTreasureLogInfo>(SYSSTEM, type, info);
                break;
            case 101:
                TreasureMsg.sTreasureLogInfo info1 = new TreasureMsg.sTreasureLogInfo();
                Global.SendLuaMsg<TreasureMsg.sTreasureLogInfo>(SYSSTEM, type, info1);
                break;
        }
    }

    // 初始化
    public override void Init(object param)
    {
        // "#,###" formats 0 as an empty string, so zero is written explicitly; 12345 becomes
        // "12,345".
        YuanLabel.text = Global.mInterClient.mMainCharacter.mVCoin == 0 ? "0" : Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###");
        NetMessageSend(100);
        // Cancelling before Invoke keeps a reopening within 1.5 s from creating the effect twice.
        CancelInvoke("YelidInit");
        Invoke("YelidInit", 1.5f);
        // The coroutine runs on this panel, so Unity stops it if this object is deactivated.
        StartCoroutine(Treasure_troveHouse.GetComponent<Treasure_troveSystemWarehouse>().InitPre());
    }

    /// <summary>
    /// Loads and attaches the draw effect under this panel at a fixed offset and scale, left hidden
    /// until BuyResult turns it on.
    /// </summary>
    void YelidInit()
    {
        JieGuoEffect = Instantiate(Resources.Load("Effects/baozhang")) as GameObject;
        JieGuoEffect.transform.SetParent(transform);
        JieGuoEffect.transform.localPosition = new Vector3(-153, -22, 0);
        JieGuoEffect.transform.localScale = Vector3.one * 360;
        JieGuoEffect.SetActive(false);
    }

    // 装备物件数据初始化
    void EquipDataInit(string msg)
    {
        // Only text before the first '?' is read; it must contain a ';', and the part before it
        // needs at least seven '_' fields: map item id, then coins and maps for one, five and ten
        // draws. Unparseable fields become 0. For example "501_100_1_450_5_900_10;11_12" sets
        // cangbaotuid 501, OneMoneyNeed 100, cangbaotuNeed 1 and fills two preview slots.
        string aa = msg.Split('?')[0];
        string needmsg = aa.Split(';')[0];
        string randommsg = aa.Split(';')[1];
        string[] randoms = randommsg.Split('_');
        int.TryParse(needmsg.Split('_')[0], out cangbaotuid);
        int.TryParse(needmsg.Split('_')[1], out OneMoneyNeed);
        int.TryParse(needmsg.Split('_')[2], out cangbaotuNeed);
        int.TryParse(needmsg.Split('_')[3], out FiveMoneyNeed);
        int.TryParse(needmsg.Split('_')[4], out cangbaotuNeed_Five);
        int.TryParse(needmsg.Split('_')[5], out TenMoneyNeed);
        int.TryParse(needmsg.Split('_')[6], out cangbaotuNeed_Ten);
        cangbaotuHave = Global.GetItemNum(cangbaotuid);
        XunbaotuNum.text = cangbaotuHave.ToString();
        int num = randoms.Length;

        // Caps at the slot count; empty entries, such as one after a trailing '_', leave their
        // slot unchanged.
        num = num > RandomItems.Length ? RandomItems.Length : num;
        for (int i = 0; i < num; i++)
        {
            if (string.IsNullOrEmpty(randoms[i]))
            {
                continue;
            }
            int itemid = 0;
            int.TryParse(randoms[i], out itemid);
            RandomItems[i].init(itemid, 0);
        }
        NeedMoneyTipUpdate();
    }

    // 需求银两提示更新
    void NeedMoneyTipUpdate()
    {
        // Writes each cost label, with "0" for a zero cost. Only the one-draw label gets the map
        // suffix, and only when its map count is non-zero: a cost of 1500 with 2 maps shows 1,500
        // followed by (name*2). The five- and ten-draw labels are also placed at fixed positions.
        string color = "[FFCD00]";
        if (OneMoneyNeed > Global.mInterClient.mMainCharacter.mVCoin)
        {
            color = "[FFCD00]";
        }
        string itemstr = cangbaotuNeed == 0 ? string.Empty : "[FFCD00](" + cangbutuname + "*" + this.cangbaotuNeed + ")";
        MoneyNeed_OneLabel.text = OneMoneyNeed == 0 ? "0" : color + OneMoneyNeed.ToString("#,###") + itemstr;
        color = "[FFCD00]";
        if (FiveMoneyNeed > Global.mInterClient.mMainCharacter.mVCoin)
        {
            color = "[FFCD00]";
        }
        string itemstr1 = cangbaotuNeed_Five == 0 ? string.Empty : "[FFCD00](" + cangbutuname + "*" + this.cangbaotuNeed_Five + ")";
        MoneyNeed_FiveLabel.text = FiveMoneyNeed == 0 ? "0" : color + FiveMoneyNeed.ToString("#,###");
        MoneyNeed_FiveLabel.transform.localPosition = new Vector3(-164, -261, 0);
        color = "[FFCD00]";
        if (TenMoneyNeed > Global.mInterClient.mMainCharacter.mVCoin)
        {
            color = "[FFCD00]";
        }
        string itemstr2 = cangbaotuNeed_Ten == 0 ? string.Empty : "[FFCD00](" + cangbutuname + "*" + this.cangbaotuNeed_Ten + ")";
        MoneyNeed_TenLabel.text = TenMoneyNeed == 0 ? "0" : color + TenMoneyNeed.ToString("#,###");
        MoneyNeed_TenLabel.transform.localPosition = new Vector3(99, -261, 0);
    }

    //购买结果
    void BuyResult(string msg)
    {
        // Coins and map count are refreshed first because the purchase changed them.
        YuanLabel.text = Global.mInterClient.mMainCharacter.mVCoin == 0 ? "0" : Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###");
        cangbaotuHave = Global.GetItemNum(cangbaotuid);
        XunbaotuNum.text = cangbaotuHave.ToString();
        // Ids before the first '?' are '_'-separated; empty pieces are skipped and unparseable
        // ones add id 0.
        string qqq = msg.Split('?')[0];
        string[] randoms = qqq.Split('_');
        for (int i = 0; i < randoms.Length; i++)
        {
            if (string.IsNullOrEmpty(randoms[i]))
            {
                continue;
            }
            int itemid = 0;
            int.TryParse(randoms[i], out itemid);
            ResultItems.Add(itemid);
        }

        ResultShowMark.SetActive(true);
        // If a result arrives before YelidInit's 1.5 s timer, the effect is created now and the
        // pending creation cancelled, so only one exists.
        if (JieGuoEffect == null)
        {
            CancelInvoke("YelidInit");
            YelidInit();
        }

        // Turning it off and then on re-enables the effect even when it is still active from a
        // previous draw.
        JieGuoEffect.SetActive(false);
        JieGuoEffect.SetActive(true);
        


        // Rescheduling leaves earlier pending ids in ResultItems, so they appear with this batch.
        CancelInvoke("ItemResultEffectShow");
        Invoke("ItemResultEffectShow", 1f);

        NeedMoneyTipUpdate();
    }

    /// <summary>
    /// Spawns one result icon per collected id; earlier ids get higher depths so they draw on top,
    /// and they start moving 0.1 s apart from 0.6 s on.
    /// </summary>
    void ItemResultEffectShow()
    {
        for (int i = 0; i < ResultItems.Count; i++)
        {
            GameObject item = Instantiate(JieGuoItem) as GameObject;
            item.transform.SetParent(JieGuoItemPartent);
            item.transform.localPosition = new Vector3(1.5f, -2, 0);
            item.transform.localScale = Vector3.one;
            Treasure_ResultItem results = item.GetComponent<Treasure_ResultItem>();
            results.init(ResultItems[i]);
            // With 3 results the first gets icon 12, EQ 11, frame 12, and the last icon 6, EQ 5,
            // frame 6.
            results.SetDepth_ICO(3 + (ResultItems.Count - i) * 3);
            results.SetDepth_EQ(2 + (ResultItems.Count - i) * 3);
            results.SetDepth_Kuang(3 + (ResultItems.Count - i) * 3);
            
            
            var moveTo = item.GetComponent<Treasure_troveSystemBuyItemMove>();


            moveTo.MoveStart(i * 0.1f + 0.6f);
        }
        CancelInvoke("ResultShowMarkHide");
        // Hides the mask 0.1 s after the last move starts: 3 results hide it at 0.9 s.
        Invoke("ResultShowMarkHide", ResultItems.Count * 0.1f + 0.6f);
        // Cleared so the next BuyResult starts a fresh batch.
        ResultItems.Clear();
    }

    void ResultShowMarkHide()
    {
        ResultShowMark.SetActive(false);
    }

    // 物件点击ItemTip
    void ItemClick(object param)
    {
        // param must be an int item id; any exception from the cast or the tip panel is swallowed.
        try
        {
            Global.OpenCloseSound();
            int id = (int)param;
            ItemTipPanel.Instance.Init(null, id);
        }
        catch { }
    }

    // 按钮相关操作
    #region buttons;

    void CancelClick()
    {

    }

    //购买
    public void Btn_BuyOneClick()
    {
        // Ignores clicks during the cooldown and needs one free warehouse slot. With enough maps
        // and a non-zero map cost it draws directly without a coin check; otherwise
        // BuyXunBaoTipShow checks coins first.
        Global.OpenCloseSound();
        if (!CDFinish)
        {
            return;
        }
        if (CheckHoseNum(1))
        {
            if (cangbaotuHave < cangbaotuNeed || cangbaotuNeed == 0)
            {
                BuyXunBaoTipShow(OneMoneyNeed, "一次", 1);
            }
            else
            {
                BuycangbaoType = 1;
                BuyXunBaoSure(true);
            }
        }
        else
        {
            Global.Alert("宝藏仓库空间不足，请整理后再尝试");
        }
        
    }
    /// <summary>
    /// Needs five free warehouse slots and always goes through the coin check; map counts are not
    /// tested here.
    /// </summary>
    public void Btn_BuyFiveClick()
    {
        Global.OpenCloseSound();
        if (!CDFinish)
        {
            return;
        }
        if (CheckHoseNum(5))
        {
            BuyXunBaoTipShow(FiveMoneyNeed, "五次", 5);
        }
        else
        {
            Global.Alert("宝藏仓库空间不足，请整理后再尝试");
        }        
    }
    /// <summary>
    /// Same flow as the five-draw button with ten free slots and the ten-draw cost.
    /// </summary>
    public void Btn_BuyTenClick()
    {
        Global.OpenCloseSound();
        if (!CDFinish)
        {
            return;
        }
        if (CheckHoseNum(10))
        {
            BuyXunBaoTipShow(TenMoneyNeed, "十次", 10);
        }
        else
        {
            Global.Alert("宝藏仓库空间不足，请整理后再尝试");
        }        
    }
    //积分兑换
    public void Btn_EXChange()
    {
        Global.OpenCloseSound();
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("积分兑换", null, string.Empty));
    }
    //寻宝仓库
    public void Btn_House()
    {
        Global.OpenCloseSound();
        Treasure_troveHouse.SetActive(true);
    }

    //充值
    public void Btn_RmbBuy()
    {
        Global.OpenCloseSound();
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
    }
    #endregion;
    #region log updaqte
    /// <summary>
    /// g is the label, and its parent's name is the row index set in LogItemCreate. A tip opens
    /// only when the touch lies over the URL span WaitLoading wrapped around the item name.
    /// </summary>
    void SelfLogClick(GameObject g)
    {
        int index = int.Parse(g.transform.parent.name);
        bool inurl = false;
        string url = selfLogListItem[index].NameLabel.GetUrlAtPosition(UICamera.lastWorldPosition);
        if (!string.IsNullOrEmpty(url))
        {
            inurl = true;
        }
        if (inurl)
        {
            ItemTipPanel.Instance.Init(null, selfLogListItem[index].info.nItemID);
        }
    }

    /// <summary>
    /// Same as SelfLogClick against the server-wide rows.
    /// </summary>
    void SeverLogClick(GameObject g)
    {
        int index = int.Parse(g.transform.parent.name);
        bool inurl = false;
        string url = serverLogListItem[index].NameLabel.GetUrlAtPosition(UICamera.lastWorldPosition);
        if (!string.IsNullOrEmpty(url))
        {
            inurl = true;
        }
        if (inurl)
        {
            ItemTipPanel.Instance.Init(null, serverLogListItem[index].info.nItemID);
        }
    }
    #endregion

    /// <summary>
    /// Checks slots 2000 to 2199 (200 in all) of mItems, counting each whose lookup throws as
    /// empty, and returns true as soon as num are counted; for num 5 it stops at the fifth. With
    /// fewer it returns false.
    /// </summary>
    bool CheckHoseNum(int num)
    {
        int Null = 0;
        for (int i = 2000; i <= 2199; i++)
        {
            try
            {
                var a = Global.mInterClient.mMainCharacter.mItems[i];
            }
            catch 
            {
                Null++;
                if (Null >= num)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// Opens the shared confirm window with the insufficient-currency text; the bool overload below
    /// is its callback and opens the recharge page only on confirm.
    /// </summary>
    void RmbBuy()
    {
        ConfirmWindowParam data;
        data = new ConfirmWindowParam();
        data.text = "很抱歉,您的元宝不足[-]";
        data.clickbutton = RmbBuy;
        data.needSelelctTipControl = false;

        data.enterTitle = "充值";
        data.selectKey = "Treasure_troveSystemBuy";
        MsgDispatch.SendMsg(WindowID.WindowID_Confirm, data);
    }

    void RmbBuy(bool state)
    {
        if (state)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
    }

    /// <summary>
    /// A cost above current coins brings up the recharge prompt instead; coins equal to the cost
    /// are enough.
    /// </summary>
    void BuyXunBaoTipShow(int moneyneed, string msg, int type)        //类型为   1：1次  5：5次 10：10次
    {
        if (moneyneed > Global.mInterClient.mMainCharacter.mVCoin)
        {
            RmbBuy();
            return;
        }
        BuycangbaoType = type;
        BuyXunBaoSure(true);
    }

    /// <summary>
    /// A false state or an active cooldown sends nothing. Otherwise the cooldown starts before the
    /// send and CDStop is rescheduled for 0.6 s.
    /// </summary>
    void BuyXunBaoSure(bool state)
    {
        if (state && CDFinish)
        {
            CDFinish = false;
            CancelInvoke("CDStop");
            Invoke("CDStop", 0.6f);
            NetMessageSend(BuycangbaoType);
        }
    }

    void CDStop()
    {
        CDFinish = true;
    }

    /// <summary>
    /// Resolves the map item's display name, from the cache when present or via EquipUtil.GetDesp
    /// and this class's SetDesp otherwise, then rewrites the one-draw label as the plain cost
    /// followed by the map suffix.
    /// </summary>
    void StartGetName(int id)
    {
        if (Global.mInterClient.mItemDesp2 != null && Global.mInterClient.mItemDesp2.ContainsKey(id) == false)
        {
            EquipUtil.GetDesp(id, SetDesp);
        }
        else
        {
            cangbutuname = Global.mInterClient.mItemDesp2[id].mName;
            if(cangbutuname == string.Empty)
            {
                cangbutuname = "寻宝图";
            }
            string itemstr = cangbaotuNeed == 0 ? string.Empty : "[FFCD00](" + cangbutuname + "*" + this.cangbaotuNeed + ")";

            MoneyNeed_OneLabel.text = OneMoneyNeed + itemstr;
        }
    }

    /// <summary>
    /// Callback for the lookup in StartGetName; an empty name falls back to the default.
    /// </summary>
    private void SetDesp(InterItemDef itemDef, object param)
    {
        cangbutuname = itemDef.mName;
        if(cangbutuname == string.Empty)
        {
            cangbutuname = "寻宝图";
        }
        string itemstr = cangbaotuNeed == 0 ? string.Empty : "[FFCD00](" + cangbutuname + "*" + this.cangbaotuNeed + ")";
        MoneyNeed_OneLabel.text = OneMoneyNeed + itemstr;
    }

    public void BtnCloseClick()
    {
        Global.OpenCloseSound();
        UIManager.GetInstance().Close("Treasure_troveSystem");
    }
}
