/*
 * Moves the strengthening of one piece of equipment onto another. The first item picked from the
 * list fills the source slot and narrows the list to valid targets. The second pick fills the
 * target slot and sends message 200 to the server, whose reply is turned into a preview result
 * item and a price. The change button then sends message 201; its reply plays an effect, clears
 * the slots on success and rebuilds the list. A money-change broadcast keeps the price label's
 * colour up to date while the panel exists.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class StrengthenChangeUIPanel : ForgeUIPanel
{
    /// <summary>
    /// Currency id and amount from the latest preview reply, used by the money check and the price
    /// label. They start at 0 and ClearInfo does not reset them.
    /// </summary>
    int m_changeCrc;
    int m_changePrice;
    UILabel m_lbl_requireGameMoney;
    DZCommonItem m_resItem;
    DZCommonItem m_targetItem;
    DZCommonItem m_resultItem;
    UIEventTrigger m_btn_change;
    UIEventTrigger m_btn_buyGameMoney;
    UISprite m_crc_change;
    /// <summary>
    /// Slot type last reported through ClickAciont, which TakeOut reads to decide what to clear. It
    /// starts at -1, which matches no TakeOut case.
    /// </summary>
    int m_clickItemType = -1;

    protected override void Awake()
    {
        base.Awake();

        // Message 16144 refreshes the price colour. OnDestroy removes the same handler so the
        // dispatcher no longer calls into a destroyed panel.
        ZalvaNo.MsgDispatch.AddListener(16144, OnMoneyChange);
    }

    protected override void OnDestroy() {
        base.OnDestroy();

        ZalvaNo.MsgDispatch.RemoveListener(16144, OnMoneyChange);
    }

    public override void Init(System.Object param)
    {
        base.Init(param);

        // Called before the help text is set and the slots are emptied, so every opening starts
        // with no source or target.
        OnEquippedButtonClick();

        m_helpTitle = "转移说明";
        m_helpText = "1.目标装备的强化等级必须为0级，"+
            "原始装备的强化等级需大于0；\n"+
            "2.目标装备的强化等级上限需大于或等于原始装备的强化等级上限；\n"+
            "3.强化转移不能转移精炼属性；\n"+
            "4.转移后，目标装备的最大可强化次数会按照"+
            "原始装备的消耗次数扣除，再将星级转移，"+
            "原始装备转移后还原0级满强化次数。";
        
        ClearInfo();
    }

    protected override void InitWidget()
    {
        base.InitWidget();

        m_lbl_requireGameMoney = FindViewChild<UILabel>("RequireGameMoneyBind");
        m_resItem = FindViewChild <DZCommonItem>("ResItem");
        m_targetItem = FindViewChild <DZCommonItem> ("TargetItem");
        m_resultItem = FindViewChild <DZCommonItem>("ResultItem");
        m_btn_change = FindViewChild <UIEventTrigger>("ChangeButton");
        m_btn_buyGameMoney = FindViewChild<UIEventTrigger>("BuyGameMoneyButton");
        m_crc_change = FindViewChild<UISprite>("ChangeCrc"); 
    }

    protected override void InitButtonEvent()
    {
        base.InitButtonEvent();

        m_btn_change.onClick.Add(new EventDelegate(OnChangeButtonClick));
        m_btn_change.onPress.Add(new EventDelegate(OnButtonPress));
        m_btn_buyGameMoney.onClick.Add(new EventDelegate(OnBuyGameMoneyButtonClick));
        m_btn_buyGameMoney.onPress.Add(new EventDelegate(OnButtonPress));
        m_resItem.ClickAciont = OnItemClick;
        m_targetItem.ClickAciont = OnItemClick;
        m_resultItem.ClickAciont = OnItemClick;

        // One dictionary is shared by all three slots, so the item tip of any slot offers a
        // take-out button. TakeOut relies on m_clickItemType to tell which slot it came from.
        Dictionary<string,ItemTipButtonMsg.ClickCallBack> buttons;

        buttons = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();

        if(!buttons.ContainsKey("TakeOutButton")) {
            buttons.Add(
                "TakeOutButton",             
                delegate {
                    TakeOut();
                });
        }

        m_resItem.button_params = buttons;
        m_targetItem.button_params = buttons;
        m_resultItem.button_params = buttons;
    }

    /// <summary>
    /// Colours the price against normal plus bound game money: red when the price is at least the
    /// total, green otherwise. Example: with 3,000 plus 2,000 held, a price of 5000 shows red
    /// "5,000" and 1234 shows green "1,234". A price of 0 leaves only the colour tag, so the label
    /// looks empty.
    /// </summary>
    void SetRequire(int num) {
        ulong totalMoney = (ulong)(Global.mInterClient.mMainCharacter.mGameMoney + Global.mInterClient.mMainCharacter.mGameMoneyBind);
        string color = ((ulong)num) >= totalMoney ? "[ff0000]" : "[00ff00]";
        m_lbl_requireGameMoney.text = color + ((num == 0) ? string.Empty : num.ToString("#,###"));
    }

    void ClearInfo() {
        m_resItem.Clear();
        m_resultItem.Clear();
        m_targetItem.Clear();
        SelectSignPosition(null);
    }

    protected override void OnItemClick(InterMsg.InterItem item)
    {
        base.OnItemClick(item);

        PushItem(item);
    }

    /// <summary>
    /// Both slots must be filled. The request is sent only if Global.CheckMoneyEnough accepts the
    /// currency and price from the last preview. The server receives item positions, not the items
    /// themselves.
    /// </summary>
    void OnChangeButtonClick() {
        if(m_resItem.Item == null) {
            Global.Alert("请选择材料装备");
            return;
        }

        if(m_targetItem.Item == null) {
            Global.Alert("请选择目标装备");
            return;
        }
     
        if(Global.CheckMoneyEnough(m_changeCrc, m_changePrice, true)) {
            EquipForge.Msg_C_S_Forge_Notify_Do_Trans msg = new EquipForge.Msg_C_S_Forge_Notify_Do_Trans();
            msg.nFromPos = m_resItem.Item.mPosition;
            msg.nToPos = m_targetItem.Item.mPosition;
            Global.SendLuaMsg(SYSTEM, 201, msg);
        }        
    }

    void OnItemClick(int type) {
        m_clickItemType = type;
    }

    void OnBuyGameMoneyButtonClick() {
        QuickBuyMgr.Instance.Show(8, "StrengthenChangeBuyCoin", null, 96);
    }

    /// <summary>
    /// Talk id 200 answers the preview request from PushItem, and 201 answers the transfer from
    /// OnChangeButtonClick.
    /// </summary>
    protected override void MsgReceive(int talkid, System.IO.Stream stream)
    {
        switch(talkid) {
            case 200:
                {
                    EquipForge.Msg_S_C_Forge_Answer_Trans_Info msg = Global.ProtoDeserialize<EquipForge.Msg_S_C_Forge_Answer_Trans_Info>(stream);
                    OnSelectTargetResp(msg);
                }
            break;

            case 201:
                {
                    EquipForge.Msg_S_C_Forge_Trans_Result msg = Global.ProtoDeserialize<EquipForge.Msg_S_C_Forge_Trans_Result>(stream);
                    OnChangeResp(msg);
                }
            break;
        }
    }

    /// <summary>
    /// Success clears every slot; failure keeps the selection. In both cases the list is rebuilt
    /// afterwards.
    /// </summary>
    void OnChangeResp(EquipForge.Msg_S_C_Forge_Trans_Result result) {
        if(result.bSuccess) {
            PlaySuccessFx();
            ClearInfo();
        } else {
            PlayFailFx();
        }

        RefreshList();
    }

    /// <summary>
    /// Builds the preview: a clone of the target carrying the source's upgrade counts, with
    /// strengthen bonuses equal to the server's totals minus the base values from the target's item
    /// definition. Attribute names "1" to "5" select the AC, MAC, DC, MC and SC pairs, and other
    /// names are ignored. Example: a total AC of 15 to 20 against a base of 10 to 12 gives a bonus
    /// of 5 to 8. The target is captured before the lookup, but the source is read when the
    /// callback runs.
    /// </summary>
    void OnSelectTargetResp(EquipForge.Msg_S_C_Forge_Answer_Trans_Info info) {
        InterMsg.InterItem tItem = m_targetItem.Item;
        EquipUtil.GetDesp(tItem.mTypeID, delegate(InterMsg.InterItemDef itemDef, System.Object param) {
            InterMsg.InterItem newItem = ItemUtil.CloneItem(tItem);
            newItem.mUpgradeCount = m_resItem.Item.mUpgradeCount;
            newItem.mCurUpgradCount = m_resItem.Item.mCurUpgradCount;

            for (int i = 0, max = info.attrList.Count; i < max; i++) {

                EquipForge.sForgeItemInfo forgeInfo = info.attrList[i];

                switch (forgeInfo.strAttrName) {
                    case "1":
                    {
                            newItem.mStrongAc = forgeInfo.nAttrMinValue - itemDef.mAC;
                            newItem.mStrongAcMax = forgeInfo.nAttrMaxValue - itemDef.mACMax;
                    }
                    break;

                    case "2":
                    {
                            newItem.mStrongMac = forgeInfo.nAttrMinValue - itemDef.mMAC;
                            newItem.mStrongMacMax = forgeInfo.nAttrMaxValue - itemDef.mMACMax;
                    }
                    break;

                    case "3":
                    {
                            newItem.mStrongDc = forgeInfo.nAttrMinValue - itemDef.mDC;
                            newItem.mStrongDcMax = forgeInfo.nAttrMaxValue - itemDef.mDCMax;
                    }
                    break;

                    case "4":
                    {
                            newItem.mStrongMc = forgeInfo.nAttrMinValue - itemDef.mMC;
                            newItem.mStrongMcMax = forgeInfo.nAttrMaxValue - itemDef.mMCMax;
                    }
                    break;

                    case "5":
                    {
                            newItem.mStrongSc = forgeInfo.nAttrMinValue - itemDef.mSC;
                            newItem.mStrongScMax = forgeInfo.nAttrMaxValue - itemDef.mSCMax;
                    }
                    break;
                }
            }

            // Same subtraction for the next-level values, which fill the mNextStrong fields.
            for (int i = 0, max = info.nextAttrList.Count; i < max; i++) {
                EquipForge.sForgeItemInfo forgeInfo = info.nextAttrList[i];

                switch (forgeInfo.strAttrName) {
                    case "1":
                    {
                            newItem.mNextStrongAc = forgeInfo.nAttrMinValue - itemDef.mAC;
                            newItem.mNextStrongAcMax = forgeInfo.nAttrMaxValue - itemDef.mACMax;
                    }
                    break;

                    case "2":
                    {
                            newItem.mNextStrongMac = forgeInfo.nAttrMinValue - itemDef.mMAC;
                            newItem.mNextStrongMacMax = forgeInfo.nAttrMaxValue - itemDef.mMACMax;
                    }
                    break;

                    case "3":
                    {
                            newItem.mNextStrongDc = forgeInfo.nAttrMinValue - itemDef.mDC;
                            newItem.mNextStrongDcMax = forgeInfo.nAttrMaxValue - itemDef.mDCMax;
                    }
                    break;

                    case "4":
                    {
                            newItem.mNextStrongMc = forgeInfo.nAttrMinValue - itemDef.mMC;
                            newItem.mNextStrongMcMax = forgeInfo.nAttrMaxValue - itemDef.mMCMax;
                    }
                    break;

                    case "5":
                    {
                            newItem.mNextStrongSc = forgeInfo.nAttrMinValue - itemDef.mSC;
                            newItem.mNextStrongScMax = forgeInfo.nAttrMaxValue - itemDef.mSCMax;
                    }
                    break;
                }
            }

            m_resultItem.SetItem(newItem, false, null);

            // Stored here and reused by OnChangeButtonClick and OnMoneyChange.
            m_changeCrc = info.nCostItem;
            m_changePrice = info.nCostCount;
            m_crc_change.spriteName = Global.GetCurrencyIcon(m_changeCrc);
            m_crc_change.MakePixelPerfect();
            SetRequire(m_changePrice);
        }, null);
    }

    protected void ChangeSuccessResp() {
        ClearInfo();
    }

    void OnMoneyChange(System.Object param) {
        SetRequire(m_changePrice);
    }

    /// <summary>
    /// Filters the current page by stage. With no source, items with an upgrade count above 0 are
    /// listed. Once a source is set, only items with an upgrade count of 0 and a max upgrade count
    /// at least the source's are listed. Example: for a source max of 10, a candidate with count 0
    /// and max 12 is listed, but one with max 8 is not. Only pages 0 and 1 supply a list.
    /// </summary>
    protected override void RefreshList()
    {
        List<InterMsg.InterItem> baseList = null;
        List<InterMsg.InterItem> items = new List<InterMsg.InterItem>();

        switch(m_currentPage) {
            case 0:
                baseList = m_equippedEquips;
            break;

            case 1:
                baseList = m_baggageEquips;
            break;
        }

        for (int i = 0; i < baseList.Count; i++)
        {
            InterMsg.InterItem item = baseList[i];
            if (CurrentState() == 0)
            {
                if (item.mUpgradeCount > 0)
                {
                    items.Add(item);
                }
            }
            else if (CurrentState() == 1 && item.mUpgradeCount == 0
                && m_resItem.Item.mMaxUpgradeCount <= item.mMaxUpgradeCount) 
            {
                items.Add(item);
            }
        }
        SetItems(items);
        SelectSignPosition(m_targetItem.Item);
    }

    /// <summary>
    /// The first pick becomes the source and rebuilds the list to show targets. Every later pick
    /// replaces the target and requests a fresh preview for both positions.
    /// </summary>
    void PushItem(InterMsg.InterItem item) {
        
        if(m_resItem.Item == null) {
            m_resItem.SetItem(item, false, null);
            RefreshList();
        } else {
            m_targetItem.SetItem(item, false, null);
            EquipForge.Msg_C_S_Forge_Notify_Trans_Info msg = new EquipForge.Msg_C_S_Forge_Notify_Trans_Info();
            msg.nFromPos = m_resItem.Item.mPosition;
            msg.nToPos = m_targetItem.Item.mPosition;
            Global.SendLuaMsg(SYSTEM, 200, msg);
        }
    }

    /// <summary>
    /// Type 0 clears all three slots and returns to source selection. Type 1 clears only the target
    /// and result and keeps the source. The list is rebuilt in every case so it matches the new
    /// stage.
    /// </summary>
    void TakeOut() {
        switch (m_clickItemType) {
            case 0:
            ClearInfo();
            break;

            case 1:
            m_targetItem.Clear();
            m_resultItem.Clear();
            break;
        }

        RefreshList();
    }

    int CurrentState() {
        if (m_resItem.Item == null)
        {
            return 0;    // 空
        }
        else {
            return 1; //转移
        }
    }

    private delegate bool Select(InterMsg.InterItem item);
}
