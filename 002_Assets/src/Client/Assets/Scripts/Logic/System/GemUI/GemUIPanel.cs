/*
 * Runs the soul-stone panel: the equipment slot widgets, the backpack grid of gem items, the gem
 * row for the selected slot, the summed attribute labels and a quick-buy shop list. Start builds
 * the slot map from child widgets, refreshes slots, backpack and properties, selects the first
 * usable slot and asks GemSystem for base info. While the panel is enabled, server replies come in
 * through CommonLuaMsg. The shop-type reply triggers a shop item request, whose reply fills the
 * quick-buy list. The exp reply fills m_gemExpList for gem tips, and a result reply plays an
 * effect, closes the dialog and re-selects the current slot. m_gemMap is the same dictionary
 * object as the main character's gem info, so changes made to that dictionary show up here.
 */
using System;
using System.Collections.Generic;
using ZalvaNo;
using DG.Tweening;
using UnityEngine;
using Shop;

public class GemUIPanel : CustomBehavior
{
    public CommonItemPro m_prefab_item; // 公共物品
    public QuickBuyItem m_prefab_shopItem; // 快捷购买
    public UIEventTrigger m_btn_resonance; // 共鸣
    public UIEventTrigger m_btn_help; // 帮助
    public UIEventTrigger m_btn_equipPanelUp; // 装备面板上按钮
    public UIEventTrigger m_btn_equipPanelDown; // 装备面板下按钮
    public PagePanel m_equipPagePanel; // 装备分页
    public PagePanel m_bagPagePanel; // 背包分页
    public Transform m_equipRoot; // 装备根节点
    public Transform m_packsackRoot; // 背包根节点
    public Transform m_divideRoot; // 分解框根节点
    public Transform m_shopItemRoot; // 快捷购买根节点
    public Transform m_selected; // 选中
    /// <summary>
    /// Indexed like the gem indices of EquipGemInfo.GetGem and like m_gemExpList; InitWidgets gives
    /// each its index.
    /// </summary>
    public List<GemItem> m_gems; // 魂石
    /// <summary>
    /// Filled in order from the array returned by CalculateProperty, so there must be no more
    /// labels than that array's four entries.
    /// </summary>
    public List<UILabel> m_properties; // 属性
    public GemUIDialog m_go_dialog; // 镶嵌吞噬面板
    public GemUITipsPanel m_tipPanel; // 魂石魂石共鸣提示框
    public Transform m_selectedItem; // 选择的装备

    /// <summary>
    /// Keys are the nonzero positions from GemSystem.EQUIP_POS_ARRAY; Dictionary.Add throws if the
    /// table repeats a position.
    /// </summary>
    protected Dictionary<int, GemUIItemWidget> m_pos2item = new Dictionary<int, GemUIItemWidget>(); // {装备位置, item}
    protected Dictionary<int, UILabel> pos2gemLevel = new Dictionary<int, UILabel>();
    /// <summary>
    /// Assigned in InitData, not copied, so changes to the character's dictionary object are seen
    /// without reassigning.
    /// </summary>
    protected Dictionary<int, InterMsg.EquipGemInfo> m_gemMap; // {装备位置 魂石位置}
    protected List<EquipProperty> GemProps = new List<EquipProperty>();

    protected List<CommonItemPro> m_itemList = new List<CommonItemPro>(); // {背包中的空格, item}
    /// <summary>
    /// Holds the entries of the last per-slot exp reply, replaced as a whole each time; OnGemClick
    /// reads it by gem index.
    /// </summary>
    protected List<GemStoneMsg.sStoneItemInfo> m_gemExpList = new List<GemStoneMsg.sStoneItemInfo>(); // 魂石经验list
    protected List<QuickBuyItem> m_shopItemList = new List<QuickBuyItem>();

    /// <summary>
    /// Backpack cell counts are always whole multiples of this page size.
    /// </summary>
    protected const int EACH_PAGE_COUNT = 9; // 每面item数量
    protected readonly Vector3 SELECTED_OFFSET = new Vector3(0f, 0f); // 选框偏移
    /// <summary>
    /// Parks the selection frame far off screen when the position has no widget.
    /// </summary>
    protected readonly Vector3 OUT_OFF_VIEW = new Vector3(99999f, 99999f); // 视野范围外
    /// <summary>
    /// Computed in Start from the UI camera size and uiFactor; used as the position of the success
    /// effect.
    /// </summary>
    protected Vector3 fxPosition;
    /// <summary>
    /// Set only when an active slot is clicked; the inset and devour dialogs use it, and so does
    /// re-selection after a result reply.
    /// </summary>
    private int currentEquipPosition; // 当前装备位置
    private int currentGemIndex; // 当前魂石index

    /// <summary>
    /// Comes from the base-info reply; shop item replies with any other type are ignored.
    /// </summary>
    private int shopType;
    /// <summary>
    /// Sum of gem levels over the slots that currently hold an item, recomputed by UpdateProperties
    /// and shown in the resonance tip.
    /// </summary>
    private int totalLevel;

    // 详细说明
    private const string HELP_TEXT =
        "1.魂石是镶嵌到装备部位上，不随装备掉落而掉落；\r\n2.魂石镶嵌上去之后是无法拆卸的；\r\n3.有魂石镶嵌部位只有在穿戴装备的时候才会获得魂石效果；\r\n4.镶嵌的魂石可通过吞噬其他同类型的魂石来获得经验升级；\r\n5.全身魂石达到一定等级会产生共鸣，魂石共鸣会给角色带来大量属性加成。\r\n";

    #region 生命周期
    void Start()
    {
        // Red-point data is refreshed first because UpdateEquips reads it for each slot's marker.
        GemSystem.UpdateRedPointData();
        fxPosition = new Vector3(-45 * DisplayMap.UICameraSize * Global.uiFactor,
            17 * DisplayMap.UICameraSize * Global.uiFactor);
        // InitData must run before UpdateProperties, and InitWidgets before UpdateEquips and
        // SelectFirst, because they read m_gemMap and m_pos2item.
        InitData();
        InitWidgets();
        InitEvent();
        UpdateEquips();
        UpdatePacksackList();
        UpdateProperties();
        m_go_dialog.Close();
        m_bagPagePanel.ResetToFirst();
        m_bagPagePanel.ObjParam = packagePanelDragParam;
        // The equipment pager always has two pages.
        m_equipPagePanel.SetPageCount(2);
        m_equipPagePanel.onMoveEnd.Add(new EventDelegate(OnEquipPanelMoveEnd));
        m_equipPagePanel.ResetToFirst();
        m_equipPagePanel.ObjParam = equipPanelDragParam;
        // Called once directly so the up and down arrows match the first page before any page move
        // has ended.
        OnEquipPanelMoveEnd();
        // Runs after UpdateEquips has set slot states, so slots marked Inactive are skipped.
        SelectFirst();
        // Starts the chain of base info, then shop request, then shop list, handled in
        // CommonLuaMsg.
        GemSystem.Req_BaseInfo();
    }

    void OnEnable()
    {
        // Listeners exist only between OnEnable and OnDisable, so replies that arrive while the
        // panel is disabled reach none of its handlers.
        MsgDispatch.AddListener((int) Scenario.SMessage.MessageID.MSG_NPC_SHOP, CommonLuaMsg);
        MsgDispatch.AddListener((int) Item.SMessage.MessageID.MSG_ITEMCHANGE, OnItemChange);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((int) Scenario.SMessage.MessageID.MSG_NPC_SHOP, CommonLuaMsg);
        MsgDispatch.RemoveListener((int) Item.SMessage.MessageID.MSG_ITEMCHANGE, OnItemChange);
    }

    #endregion

    #region 初始化

    protected void InitData()
    {
        m_gemMap = Global.mInterClient.mMainCharacter.mEquipGemInfoDic;
    }

    protected void InitWidgets()
    {
        // Child index i is also the index into GemSystem.EQUIP_POS_ARRAY; children without a
        // GemUIItemWidget are skipped but still use up an index.
        for (int i = 0, count = m_equipRoot.childCount; i < count; i++)
        {
            Transform widget = m_equipRoot.GetChild(i);
            GemUIItemWidget item = widget.GetComponentInChildren<GemUIItemWidget>();
            if (item)
            {
                ItemInitHandler(i, widget.GetComponentInChildren<GemUIItemWidget>());
                // Tags slot drags with equipPanelDragParam so they can be told apart from backpack
                // drags, which carry packagePanelDragParam.
                widget.GetComponentInChildren<ItemDrag>().ObjParam = equipPanelDragParam;
            }
        }
        for (int i = 0, count = m_gems.Count; i < count; i++)
        {
            m_gems[i].Init(i, this);
        }
    }

    protected void InitEvent()
    {
        // Press shows the tip and release hides it, so it is visible only while the button is
        // held.
        m_btn_resonance.onPress.Add(new EventDelegate(() => { OnResonancePress(true); }));
        m_btn_resonance.onRelease.Add(new EventDelegate(() => { OnResonancePress(false); }));
        m_btn_help.onPress.Add(new EventDelegate(() => { OnHelpPress(true); }));
        m_btn_help.onRelease.Add(new EventDelegate(() => { OnHelpPress(false); }));
        // The arrows page the equipment pager; OnEquipPanelMoveEnd updates their visibility after
        // each move.
        m_btn_equipPanelUp.onClick.Add(new EventDelegate(() => { m_equipPagePanel.MovePre(); }));
        m_btn_equipPanelUp.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_equipPanelDown.onClick.Add(new EventDelegate(() => { m_equipPagePanel.MoveNext(); }));
        m_btn_equipPanelDown.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        for (int i = 0, count = m_gems.Count; i < count; i++)
        {
            int index = i;
            m_gems[i].SetClickAction(OnGemClick);
        }
    }

    protected void ItemInitHandler(int index, GemUIItemWidget item)
    {
        // A table value of 0 means no slot, so that widget gets no key and no click handler.
        int pos = GemSystem.EQUIP_POS_ARRAY[index];
        if (pos != 0)
        {
            m_pos2item.Add(pos, item);
            item.SetKey(pos);
            // pos is a local of each call, so each lambda keeps its own position.
            item.onClick.Add(new EventDelegate(() => { OnEquipClick(pos); }));
            item.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        }
    }

    private void SetPacksackGems()
    {
    }

    private void SelectFirst()
    {
        // Dictionary enumeration order decides which usable slot gets selected first.
        foreach (var pair in m_pos2item)
        {
            if (pair.Value.State != GemUIItemWidget.StateType.Inactive)
            {
                OnEquipClick(pair.Key);
                return;
            }
        }

        OnEquipClick(0);
    }

    private void UpdateEquips()
    {
        foreach (var pos in m_pos2item.Keys)
        {
            UpdateEquip(pos);
        }
    }

    private void UpdateEquip(int pos)
    {
        if (m_pos2item.ContainsKey(pos))
        {
            GemUIItemWidget widget = m_pos2item[pos];
            // Inactive when the tower floor is below the slot's requirement; otherwise Equiped if
            // the character has an item at pos, else Noequiped. For example, floor 5 with
            // requirement 8 gives Inactive whether or not an item is worn.
            bool isFloorMeet = TowerSystem.Floor >= GemSystem.GetTowerFloorRequired(pos);
            bool containPos = Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos);
            // The red-point key for a slot is its position as text, for example "3".
            widget.RedPoint.SetActive(GemSystem.GetRedPointStatus(pos.ToString()) > 0);
            widget.State = isFloorMeet
                ? (containPos ? GemUIItemWidget.StateType.Equiped : GemUIItemWidget.StateType.Noequiped)
                : GemUIItemWidget.StateType.Inactive;
            widget.SetLevel(GemSystem.GetEquipGemLevel(pos));
        }
    }

    private void UpdatePacksackList()
    {
        List<InterMsg.InterItem> items = GemSystem.PacksackGems();
        var dataCount = items.Count;
        // There are at least 27 cells. Above that the count grows by whole pages: 30 gems give 27
        // + ceil(3/9)*9 = 36 cells (4 pages), while 27 gems stay at 27.
        int itemCount = 27; // 三页
        if (itemCount < dataCount)
        {
            itemCount += (int) Mathf.Ceil(((float) dataCount - itemCount)/EACH_PAGE_COUNT)*EACH_PAGE_COUNT;
        }
        for (int i = 0; i < itemCount; i++)
        {
            // The gem list is padded with nulls up to the cell count; null entries are drawn as
            // empty cells through Clear.
            if (i >= dataCount)
            {
                items.Add(null);
            }
        }
        UIUtils.SetUIItemList(m_packsackRoot, m_prefab_item, items, ref m_itemList, (data, item, index) =>
        {
            BoxCollider box = item.GetComponent<BoxCollider>();
            box.size = new Vector3(95, 95, 1);
            ItemDrag drag = item.GetComponent<ItemDrag>();
            // ItemDrag is added only when missing, so reused cells keep theirs and only new ones
            // get the backpack tag here.
            if (drag == null)
            {
                item.gameObject.AddComponent<ItemDrag>().ObjParam = packagePanelDragParam;
            }
            item.m_lbl_name = null;
            if (data != null)
            {
                item.SetItem(data);
                item.SetNum(data.mZipNum);
            }
            else
            {
                item.Clear();
            }
            item.SetClickAction(OnItemClick);
        }, null, true);
        // itemCount is always a multiple of EACH_PAGE_COUNT, so this division is exact.
        m_bagPagePanel.SetPageCount(itemCount/EACH_PAGE_COUNT);
    }

    private void UpdateProperties()
    {
        List<int> ids = new List<int>();
        totalLevel = 0;
        foreach (var pair in m_gemMap)
        {
            // Only slots where the character holds a non-null item count toward properties and
            // totalLevel.
            if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(pair.Key)
                && Global.mInterClient.mMainCharacter.mItems[pair.Key] != null)
            {
                // Gem indices 0 to 3 are read; an id of 0 means the place is empty.
                for (int i = 0; i < 4; i++)
                {
                    int id = pair.Value.GetGem(i);
                    if (id != 0)
                    {
                        ids.Add(id);
                    }
                }
                totalLevel += GemSystem.GetEquipGemLevel(pair.Key);
            }
        }
        var properties = CalculateProperty(ids);
        for (int i = 0, count = m_properties.Count; i < count; i++)
        {
            // properties[i].ToString() supplies the text, one label per entry in the array's
            // order.
            m_properties[i].text = properties[i].ToString();
        }
    }

    private void UpdateEquipGemState(int pos)
    {
        // A slot with no gem info shows every gem as empty (id 0), but its red points are still
        // looked up.
        if (m_gemMap.ContainsKey(pos))
        {
            InterMsg.EquipGemInfo gemInfo = m_gemMap[pos];
            for (int i = 0, count = m_gems.Count; i < count; i++)
            {
                m_gems[i].SetItem(gemInfo.GetGem(i));
                // The red-point key is "position/gemIndex", for example "3/1" for the second gem
                // of position 3.
                m_gems[i].m_redPoint.gameObject.SetActive(
                    GemSystem.GetRedPointStatus(string.Format("{0}/{1}", pos, i)) > 0);
            }
        }
        else
        {
            for (int i = 0, count = m_gems.Count; i < count; i++)
            {
                m_gems[i].SetItem(0);
                m_gems[i].m_redPoint.gameObject.SetActive(
                    GemSystem.GetRedPointStatus(string.Format("{0}/{1}", pos, i)) > 0);
            }
        }
    }

    #endregion

    #region PVE 详细请求

    private void OnBaseInfoResp(GemStoneMsg.Msg_S_C_Gem_Stone_Shop_Type baseInfo)
    {
        shopType = baseInfo.nShopType;
        // Asks the Shop module for items of the stored type; the reply returns as
        // MSG_S_C_SHOP_SEND_ITEM and is checked against shopType.
        Msg_C_S_Shop_Notify_Item sendMsg = new Msg_C_S_Shop_Notify_Item();
        sendMsg.nType = shopType;
        Global.SendLuaMsg("Shop", (ushort) Shop.CMessage.MessageID.MSG_C_S_SHOP_NOTIFY_ITEM, sendMsg);
    }

    private void OnGemExpResp(GemStoneMsg.Msg_S_C_Gem_Stone_Pos_Exp expInfo)
    {
        m_gemExpList.Clear();
        m_gemExpList.AddRange(expInfo.stoneItemList);
    }

    private void OnResultResp()
    {
        // Clicking the current slot again refreshes the gem row and selection frame and requests
        // fresh exp; UpdateProperties then recomputes totals and totalLevel.
        PlaySuccessFx();
        m_go_dialog.Close();
        OnEquipClick(currentEquipPosition);
        UpdateProperties();
    }

    private void OnShopInfoResp(Shop.Msg_S_C_Shop_Send_Item shopInfo)
    {
        if (shopType == shopInfo.nType)
        {
            UIUtils.SetUIItemList(m_shopItemRoot, m_prefab_shopItem, shopInfo.itemList, ref m_shopItemList,
                (data, item, index) =>
                {
                    // nIsUse is treated as a flag, where 1 means true.
                    item.SetParam(data.nItemID, data.nID, data.nPrice, data.nCostID, data.nIsUse == 1, false, "gem_quick_buy");
                }, null, true);
        }
    }

    #endregion

    #region 事件

    // 监听物品变化
    private void OnItemChange(object param)
    {
        // The backpack is rebuilt, then red-point data is refreshed before UpdateEquips reads it
        // for slot markers and states.
        UpdatePacksackList();
        GemSystem.UpdateRedPointData();
        UpdateEquips();
    }

    private void OnHelpPress(bool press)
    {
        if (press)
        {
            PubHelp.Instance.ShowHelp("魂石说明", HELP_TEXT, 99, "Default", 792, 412);
            // The button stays gray while held and turns white again on release.
            m_btn_help.GetComponent<UISprite>().color = Color.gray;
            Global.OpenCloseSound();
        }
        else
        {
            PubHelp.Instance.Close();
            m_btn_help.GetComponent<UISprite>().color = Color.white;
        }
    }

    private void OnItemClick(int typeId, InterMsg.InterItem item)
    {
        // A null item is an empty padding cell, so it shows no tip.
        if (item != null)
        {
            Dictionary<string, ItemTipButtonMsg.ClickCallBack> dict = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
            // The divide button is offered only for stacks of two or more.
            if (item.mZipNum >= 2)
            {
                dict.Add("DivideButton", () =>
                {
                    ItemUtil.DivideItem(item, m_divideRoot);
                });
            }
            ItemTipPanel.Instance.InitButton(dict);
            ItemTipPanel.Instance.Init(item, item.mTypeID, item.mName, true, true);
        }
    }

    private void OnEquipClick(int pos)
    {
        if (m_pos2item.ContainsKey(pos))
        {
            GemUIItemWidget item = m_pos2item[pos];
            // Inactive slots are not selected; an alert shows the tower floor that unlocks them.
            if (item.State != GemUIItemWidget.StateType.Inactive)
            {
                UpdateEquipGemState(pos);
                SetSelectedPosition(pos);
                currentEquipPosition = pos;
                // The reply replaces m_gemExpList, which OnGemClick then reads for this slot's
                // gems.
                GemSystem.Req_GemsExp(pos);
                // 右下角
                m_selectedItem.Find("Icon").GetComponent<UISprite>().spriteName =
                    item.GetComponentInParent<UISprite>().spriteName;
                m_selectedItem.Find("Text").GetComponent<UILabel>().text = EquipUtil.Pos2TypeName(pos);
            }
            else
            {
                int floor = GemSystem.GetTowerFloorRequired(pos);
                Global.Alert(string.Format("通关通天塔{0}层之后开启该部位", floor));
            }
        }
    }

    private void OnGemClick(int index)
    {
        // The index must be within both the gem row and the exp list; a gem with itemId 0 is empty
        // and shows no tip.
        if (m_gems.Count > index && m_gemExpList.Count > index)
        {
            GemStoneMsg.sStoneItemInfo expInfo = m_gemExpList[index];
            GemItem gem = m_gems[index];
            if (gem.itemId != 0)
            {
                m_tipPanel.ShowGemTip(gem.itemId, expInfo.nExp);
            }
        }
    }

    public void OnGemInsetClick(int type)
    {
        m_go_dialog.gameObject.SetActive(true);
        // The dialog works on the selected slot; the server's result comes back as
        // MSG_S_C_GEM_STONE_RESULT and is handled by OnResultResp.
        m_go_dialog.InitData(currentEquipPosition, type, GemUIDialog.Type.Inset);
    }

    public void OnGemDevourClick(int type)
    {
        m_go_dialog.gameObject.SetActive(true);
        m_go_dialog.InitData(currentEquipPosition, type, GemUIDialog.Type.Devour);
    }

    public void OnResonancePress(bool press)
    {
        if (press)
        {
            m_tipPanel.ShowResonanceTip(totalLevel);
            Global.OpenCloseSound();
        }
        else
        {
            m_tipPanel.Close();
        }
    }

    private void OnEquipPanelMoveEnd()
    {
        // The up arrow is hidden on the first page and the down arrow on the last, so with the two
        // pages set in Start only one shows at a time.
        m_btn_equipPanelUp.gameObject.SetActive(m_equipPagePanel.CurrentIndex > 0);
        m_btn_equipPanelDown.gameObject.SetActive(m_equipPagePanel.CurrentIndex < m_equipPagePanel.PageCount - 1);
    }

    #endregion

    #region roll效果

    private void SetSelectedPosition(int pos)
    {
        if (m_pos2item.ContainsKey(pos))
        {
            // Each widget sits under a child of m_equipRoot, so the frame follows that parent's
            // local position.
            m_selected.localPosition = m_pos2item[pos].transform.parent.localPosition + SELECTED_OFFSET;
        }
        else
        {
            m_selected.localPosition = OUT_OFF_VIEW;
        }
    }

    #endregion

    #region 通知

    /// <summary>
    /// Plain object instances whose only role is their identity, used as drag tags for the two
    /// panels.
    /// </summary>
    protected object equipPanelDragParam = new object();
    protected object packagePanelDragParam = new object();

    protected void CommonLuaMsg(object param)
    {
        // Expects keys windowid, talkid and msg; the casts throw if the values have other types.
        Dictionary<object, object> d = (Dictionary<object, object>) param;
        int windowID = (int) d["windowid"];
        int talkID = (int) d["talkid"];
        System.IO.Stream stream = (System.IO.Stream) d["msg"];
        // Gem-window replies are dispatched by talkID, and talk IDs not listed are ignored.
        if (windowID == (int) LuaModuleID.LUA_MOUDLE_GEM_UI_PANEL_ID)
        {
            switch (talkID)
            {
                case (int) GemStoneMsg.SMessage.MessageID.MSG_S_C_GEM_STONE_SHOP_TYPE:
                    var baseInfo = Global.ProtoDeserialize<GemStoneMsg.Msg_S_C_Gem_Stone_Shop_Type>(stream);
                    OnBaseInfoResp(baseInfo);
                    break;
                case (int) GemStoneMsg.SMessage.MessageID.MSG_S_C_GEM_STONE_POS_EXP:
                    var expInfo = Global.ProtoDeserialize<GemStoneMsg.Msg_S_C_Gem_Stone_Pos_Exp>(stream);
                    OnGemExpResp(expInfo);
                    break;
                // The result reply has no payload read here; it only triggers the refresh.
                case (int) GemStoneMsg.SMessage.MessageID.MSG_S_C_GEM_STONE_RESULT:
                    OnResultResp();
                    break;
            }
        }
        else if (windowID == (int) LuaModuleID.LUA_MODULE_SHOP_ID && stream != null)
        {
            // Shop replies need a non-null stream, and deserialization errors there are logged
            // instead of thrown.
            try
            {
                switch (talkID)
                {
                    case (int) Shop.SMessage.MessageID.MSG_S_C_SHOP_SEND_ITEM:
                        Shop.Msg_S_C_Shop_Send_Item shopInfo =
                            Global.ProtoDeserialize<Shop.Msg_S_C_Shop_Send_Item>(stream);
                        OnShopInfoResp(shopInfo);
                        break;
                }
            }
            catch (Exception ex)
            {
                Debug.LogError(ex.Message);
            }
        }
    }

    #endregion

    #region 成功特效

    public EquipProperty[] CalculateProperty(List<int> ids)
    {
        // The order is attack, max HP, physical defence, magic defence, which matches the order of
        // m_properties.
        EquipProperty[] property = new EquipProperty[]
        {
            new EquipProperty("攻击", 0, 0, false),
            new EquipProperty("生命上限", 0, true),
            new EquipProperty("物理防御", 0, 0, false),
            new EquipProperty("魔防防御", 0, 0, false)
        };

        foreach (int id in ids)
        {
            // Ids without a gem definition add nothing.
            InterMsg.InterGemDef def = InterMsg.InterGemDef.GetData(id);
            if (def != null)
            {
                // Min parts add into value and max parts into max; HP has only value. For example,
                // two gems with attmin 5 and attmax 8 give value 10 and max 16.
                property[0].value += def.attmin;
                property[0].max += def.attmax;

                property[1].value += def.hp;

                property[2].value += def.acmin;
                property[2].max += def.acmax;
                property[3].value += def.macmin;
                property[3].max += def.macmax;
            }
        }

        return property;
    }

    private void PlaySuccessFx()
    {
        UIMsgReceive.instance.PlaySucceedEffect(fxPosition);
    }

    #endregion
}
