/*
 * Runs a shop panel. Show sends an open-view request, and the reply on the ProcessMsg channel
 * (window 10006, talk id 1) carries a protobuf item list. ItemCreate keeps a pool of rows cloned
 * from a template, each named by its index and wrapped in an itemstruct that loads its item
 * definition and icon asynchronously. A buy click reads the row index back from the object name,
 * shows a confirm window, and on acceptance sends a buy message for one unit.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using System.IO;
using ProtoBuf;

public class ShenqiJiejingBuyPanel : MonoBehaviour
{
    /// <summary>
    /// Holds the widgets of one cloned row and its shop entry, and loads the definition and icon in
    /// two async steps, with a loading indicator shown in between.
    /// </summary>
    private class itemstruct
    {
        public GameObject All;
        public GameObject LoadingEffect;
        public UITexture ico;
        public UISprite Effect;
        public UILabel NumLabel;
        public UILabel namelabel;
        public UISprite moneykindIco;
        public UILabel moneyneednumLabel;
        public Shop.sShopItemInfo iteminfo;
        bool ISNeedUpdate;
        public InterMsg.InterItemDef itemDef;

        void ItemWaitInit()
        {
            LoadingEffect.SetActive(true);
        }

        /// <summary>
        /// Always shows the row. A new entry shows the loading indicator and uses a cached
        /// definition or fetches one; an unchanged entry just hides the indicator. The buy label is
        /// rewritten on every call.
        /// </summary>
        public void ItemInit()
        {
            ActiveStateUpdate(true);
            if (ISNeedUpdate)
            {
                ItemWaitInit();
                if (!Global.mInterClient.mItemDesp2.ContainsKey(iteminfo.nItemID))
                {
                    // Asynchronous: SetDesp continues the setup when the definition arrives, and a
                    // null definition leaves the row loading.
                    EquipUtil.GetDesp(iteminfo.nItemID, SetDesp);
                }
                else
                {
                    itemDef = Global.mInterClient.mItemDesp2[iteminfo.nItemID];
                    ItemIniting();
                }
            }
            else
            {
                ItemInitFinish();
            }

            if (iteminfo.nIsUse == 1)
            {
                All.transform.Find("initfinish/Btn_Buy/Label").GetComponent<UILabel>().text = "购买并使用";
            }
            else
            {
                All.transform.Find("initfinish/Btn_Buy/Label").GetComponent<UILabel>().text = "购买";
            }
        }
        void ItemInitFinish()
        {
            LoadingEffect.SetActive(false);
        }

        public void ActiveStateUpdate(bool State)
        {
            All.SetActive(State);
        }

        /// <summary>
        /// Marks an update only when a different object is passed, by reference, so re-sending the
        /// same object does not reload the row.
        /// </summary>
        public void SetIteminfo(Shop.sShopItemInfo iteminfo)
        {
            ISNeedUpdate = false;
            if ((object)this.iteminfo != (object)iteminfo)
            {
                this.iteminfo = iteminfo;
                ISNeedUpdate = true;
            }
        }

        void SetDesp(InterMsg.InterItemDef itemDef, object param)
        {
            Debug.LogError("SetDesp  " + iteminfo.nItemID);
            if (itemDef != null)
            {
                this.itemDef = itemDef;
                ItemIniting();
            }
        }

        void ItemIniting()
        {
            Effect.spriteName = "eq" + itemDef.mQuality;
            namelabel.text = "[ff0000]" + itemDef.mName;
            // "#,###" prints nothing for zero, so zero is written out explicitly; 12500 prints as
            // "12,500".
            moneyneednumLabel.text = iteminfo.nPrice == 0 ? "0" : iteminfo.nPrice.ToString("#,###");
            // Picks the currency icon from the cost ID. Other IDs keep whatever sprite was set
            // before.
            switch (iteminfo.nCostID)
            {
                case 19000:
                    moneykindIco.spriteName = "jinbi";
                    break;
                case 19007:
                    moneykindIco.spriteName = "bangjin";
                    break;
                case 19008:
                    moneykindIco.spriteName = "yuanbao";
                    break;
                case 19009:
                    moneykindIco.spriteName = "bangyuan";
                    break;
            }
            //加载图片
            string str = ToolsID2String.tran(itemDef.mIconID);
            // The icon ID is converted to a file name and requested by network path, with LoadDone
            // as the callback.
            string itempath = "data/i/" + str + ".png";
            Global.netload.LoadData(itempath, new LoadCallback(LoadDone), null, false);
        }
        private void LoadDone(object retValue, object param)
        {
            byte[] bytes = (byte[])retValue;

            if (bytes != null)
            {
                // The loading indicator is hidden only after a texture was decoded and assigned.
                Texture2D texture = Global.byte2texture(bytes);
                if (texture != null)
                {
                    ico.mainTexture = texture;
                    ItemInitFinish();
                    texture = null;
                }
                bytes = null;
            }
        }
    }

    public GameObject Itemtemp;
    public Transform ItemtempPartent;
    UIGrid ItemtempPartentGrid;

    /// <summary>
    /// Row pool, indexed the same as the server list and the clone names; it grows but never
    /// shrinks.
    /// </summary>
    List<itemstruct> items = new List<itemstruct>();
    /// <summary>
    /// System name passed with every Lua message this panel sends.
    /// </summary>
    const string SYTEM = "Shop";
    int Curkind = 0;
    /// <summary>
    /// Set by Btn_ItemBuyClick just before the confirm window, and read later by OK, so it always
    /// names the last clicked row.
    /// </summary>
    int CurBuyID = 0;
    int CurBuyIndex = 0;
    void OnEnable()
    {
        MsgDispatch.AddListener((int)MsgId.ProcessMsg, MsgRecive);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)MsgId.ProcessMsg, MsgRecive);
    }

    /// <summary>
    /// 网络消息发送
    /// </summary>
    void NetMessageSend(int type)
    {
        // Only type 100 sends anything; it asks for the view of the selected kind, offset by 3.
        switch (type)
        {
            case 100:
                ShenQi.Msg_C_S_Open_View info = new ShenQi.Msg_C_S_Open_View();
                info.strType = Curkind + 3;
                Global.SendLuaMsg(SYTEM, type, info);
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// 购买相关
    /// </summary>
    /// <param name="count"></param>
    public void BuyClick(int count)
    {
        Global.OpenCloseSound();
        // Cost ID 19008 is compared with the character's VCoin. If the price is higher, the
        // recharge prompt is shown, or nothing happens when recharge is unavailable; otherwise the
        // purchase confirm is shown.
        if (items[CurBuyIndex].iteminfo.nCostID == 19008 && (items[CurBuyIndex].iteminfo.nPrice > Global.mInterClient.mMainCharacter.mVCoin))
        {
            if (!Global.HasRecharge())
            {
                return;
            }
            ConfirmWindowParam param = new ConfirmWindowParam();
            param.text = "[beb3a7]很抱歉，您的元宝不足[-]";
            param.clickbutton = Chongzhi;
            param.needSelelctTipControl = false;
            // The select keys include the character name, so each character has its own key.
            param.selectKey = "shengqisystembuyMoney_" + Global.mInterClient.mMainCharacter.mName;
            param.enterTitle = "充值";
            MsgDispatch.SendMsg((int)MsgId.ConfirmWindow, param);
        }
        else
        {
            ConfirmWindowParam param = new ConfirmWindowParam();
            param.text = TipContextGet();
            param.clickbutton = OK;
            param.needSelelctTipControl = true;
            param.selectKey = "shengqisystembuy_" + Global.mInterClient.mMainCharacter.mName;
            MsgDispatch.SendMsg((int)MsgId.ConfirmWindow, param);
        }
    }

    /// <summary>
    /// 返回购买时提示语句
    /// </summary>
    /// <returns></returns>
    string TipContextGet()
    {
        System.Text.StringBuilder everystr = new System.Text.StringBuilder();
        everystr.Append("[ffffff]您确定要花费");
        // Reads the clicked row's itemDef, which is set only after its definition has loaded.
        everystr.Append(items[CurBuyIndex].iteminfo.nPrice == 0 ? "0" : items[CurBuyIndex].iteminfo.nPrice.ToString("#,###"));
        switch (items[CurBuyIndex].iteminfo.nCostID)
        {
            case 19000:
                everystr.Append("金币");
                break;
            case 19007:
                everystr.Append("绑定金币");
                break;
            case 19008:
                everystr.Append("元宝");
                break;
            case 19009:
                everystr.Append("绑定元宝");
                break;
        }
        everystr.Append("购买");
        everystr.Append(EquipUtil.GetEffectColorCode(items[CurBuyIndex].itemDef.mQuality));
        everystr.Append(items[CurBuyIndex].itemDef.mName);
        everystr.Append("[ffffff]*1[-]");
        return everystr.ToString();
    }

    void Chongzhi(bool state)
    {
        if (state)
        {
            // Accepting the prompt opens the "afmenu" window on its recharge page.
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
    }

    void OK(bool state)
    {
        if (state)
        {
            // Buys exactly one unit of the entry whose ID was stored at click time, as message
            // 101.
            Shop.Msg_C_S_Shop_Buy info = new Shop.Msg_C_S_Shop_Buy();
            info.nID = CurBuyID;
            info.nCount = 1;
            Global.SendLuaMsg(SYTEM, 101, info);
        }
    }
    /// <summary>
    /// 消息接受函数
    /// </summary>
    /// <param name="param"></param>
    void MsgRecive(object param)
    {
        Dictionary<object, object> dicData = (Dictionary<object, object>)param;
        int windowid = (int)dicData["windowid"];
        int talkid = (int)dicData["talkid"];
        Stream message = (Stream)dicData["msg"];

        // Other windows and null streams are ignored. Deserialization errors are caught and
        // logged, leaving the rows unchanged.
        if (windowid == 10006 && message != null)
        {
            try
            {
                switch (talkid)
                {
                    case 1:
                        Shop.Msg_S_C_Shop_Send_Item tempState = Global.ProtoDeserialize<Shop.Msg_S_C_Shop_Send_Item>(message);
                        // An empty list is skipped, so rows from an earlier reply stay visible.
                        if (tempState.itemList.Count > 0)
                        {
                            ItemCreate(tempState.itemList);
                        }
                        break;
                    default:
                        break;
                }
            }
            catch (System.Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    /// <summary>
    /// 开启显示窗口
    /// </summary>
    public void Show(int Curkind)
    {
        // The kind is stored before the request because NetMessageSend builds the view type from
        // it. The grid component is looked up once and cached.
        this.Curkind = Curkind;
        NetMessageSend(100);
        if (ItemtempPartentGrid == null)
        {
            ItemtempPartentGrid = ItemtempPartent.GetComponent<UIGrid>();
        }
    }

    void ItemCreate(List<Shop.sShopItemInfo> iteminfos)
    {
        // Clones only the rows that are missing, continuing from the current pool size, so earlier
        // rows are reused.
        if (iteminfos.Count > items.Count)
        {
            Vector3 temppos = Itemtemp.transform.localPosition;
            itemstruct temp = new itemstruct();
            for (int i = items.Count; i < iteminfos.Count; i++)
            {
                GameObject g = GameObject.Instantiate(Itemtemp);
                // The index stored as the object name is what the click handlers parse back, so it
                // must stay a plain integer.
                g.name = i.ToString();
                g.transform.parent = ItemtempPartent;
                g.transform.localScale = Vector3.one;
                g.SetActive(true);

                Getitemstruct(g, out temp);
                items.Add(temp);

                GameObject g2 = g.transform.Find("initfinish/Btn_Buy").gameObject;
                // The buy button sits two levels below the row, so Btn_ItemBuyClick reads
                // parent.parent; Btn is a direct child, so Btn_ItemClick reads parent.
                UIEventListener.Get(g2).onClick = Btn_ItemBuyClick;

                GameObject g3 = g.transform.Find("Btn").gameObject;
                UIEventListener.Get(g3).onClick = Btn_ItemClick;
            }
            ItemtempPartentGrid.enabled = true;
        }

        // Rows up to the list length are refreshed in order, and pooled rows beyond it are hidden
        // instead of destroyed.
        for (int i = 0; i < iteminfos.Count; i++)
        {
            items[i].SetIteminfo(iteminfos[i]);
            items[i].ItemInit();
        }

        for (int i = iteminfos.Count; i < items.Count; i++)
        {
            items[i].ActiveStateUpdate(false);
        }
    }

    /// <summary>
    /// The child paths must match the template's hierarchy. The texts and sprites are cleared so a
    /// fresh clone shows nothing copied from the template before its data loads.
    /// </summary>
    void Getitemstruct(GameObject g, out itemstruct temp)
    {
        temp = new itemstruct();
        temp.All = g;
        temp.LoadingEffect = g.transform.Find("Loading").gameObject;
        temp.ico = g.transform.Find("initfinish/ico").GetComponent<UITexture>();
        temp.Effect = g.transform.Find("initfinish/Effect").GetComponent<UISprite>();
        temp.moneykindIco = g.transform.Find("initfinish/money/moneykind").GetComponent<UISprite>();
        temp.namelabel = g.transform.Find("initfinish/nameLabel").GetComponent<UILabel>();
        temp.NumLabel = g.transform.Find("initfinish/Num").GetComponent<UILabel>();
        temp.moneyneednumLabel = g.transform.Find("initfinish/money/MoneyNeedLabel").GetComponent<UILabel>();
        temp.Effect.spriteName = string.Empty;
        temp.moneykindIco.spriteName = string.Empty;
        temp.namelabel.text = string.Empty;
        temp.NumLabel.text = string.Empty;
        temp.moneyneednumLabel.text = string.Empty;
    }

    /// <summary>
    /// 购买
    /// </summary>
    /// <param name="g"></param>
    public void Btn_ItemBuyClick(GameObject g)
    {
        Global.OpenCloseSound();
        // Example: the button under the row named "3" gives index 3, and both the row index and
        // the shop entry ID are stored for OK.
        int index = int.Parse(g.transform.parent.parent.name);
        CurBuyIndex = index;
        CurBuyID = items[index].iteminfo.nID;
        BuyClick(1);
    }

    /// <summary>
    /// 具体的点击物品进行说明
    /// </summary>
    /// <param name="g"></param>
    void Btn_ItemClick(GameObject g)
    {
        int index = int.Parse(g.transform.parent.name);
        // Opens the item tip for the entry's item ID.
        ItemTipPanel.Instance.Init(null, items[index].iteminfo.nItemID, string.Empty, true, true);
    }

    void DialogueShow(string msg)
    {
        // Shows a confirm window with fixed text; Btn_OKClick only logs which choice was made.
        ConfirmWindowParam param = new ConfirmWindowParam();
        param.text = "很抱歉你的元宝不足[-]";
        param.clickbutton = Btn_OKClick;
        param.needSelelctTipControl = true;
        param.selectKey = "Shenqisystembuy1";
        MsgDispatch.SendMsg((int)MsgId.ConfirmWindow, param);
    }
    void Btn_OKClick(bool state)
    {
        Debug.LogError(state);
    }
}
