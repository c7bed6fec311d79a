/*
 * Runs the panel that moves refined properties from one piece of equipment to another. A first
 * click in the item list fills the source slot, builds the source properties and asks the server
 * for the cost. A second click fills the target slot and asks for the highest values the target
 * can hold; that reply builds a preview of what the target would get. The transfer button checks
 * that both slots are filled and the money is enough, asks for confirmation when values would be
 * lowered, then sends the request. The status field decides which items the list shows at each
 * step, and a result code of 3 resets the whole panel.
 */
using ZalvaNo;
using DG.Tweening;
using InterMsg;
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public class ForgeXilianChangeUIPanel : ForgeUIPanel
{
    protected DZCommonItem m_sourceItem;
    protected DZCommonItem m_targetItem;
    protected EquipPropsBox m_propsBox;
    protected UIButton m_btn_transfer;
    protected UILabel m_lbl_requireMoney;
    protected UISprite m_spt_requireMoneyIcon;

    /// <summary>
    /// Set by both slots' shared click callback and read by TakeOut to choose which slot to empty;
    /// while it is -1, TakeOut only refreshes the list.
    /// </summary>
    int m_clickItemType = -1;  //当前点击的是哪个条目 0源装备 1目标装备

    /// <summary>
    /// Picks the list filter in RefreshList: status 0 lists items that already have refined
    /// properties, and statuses 1 and 2 list empty targets that are compatible with the source.
    /// </summary>
    int currentStatus = 0;   //0 包裹条目 1源装备条目 2目标装备条目

    /// <summary>
    /// Built from the source item by UpdateSourceProps; OnHighestPropsResp and IsOverflow compare
    /// it by name against bestProps.
    /// </summary>
    List<EquipProperty> sourceProps = new List<EquipProperty>();
    /// <summary>
    /// Preview of the target's properties after a transfer, rebuilt on each highest-values reply.
    /// </summary>
    List<EquipProperty> targetProps = new List<EquipProperty>();
    List<EquipProperty> bestProps = new List<EquipProperty>(); //玩家的身体可以达到的最大洗炼属性

    /// <summary>
    /// Maps item id to the amount the transfer needs, filled from the cost reply; when an id
    /// repeats, its first amount is kept.
    /// </summary>
    Dictionary<int, int> comsumes = new Dictionary<int, int>();

    /// <summary>
    /// SYSTEM is the channel name passed to every SendLuaMsg in this panel, so it is set here,
    /// before anything can send a request.
    /// </summary>
    public override void Init(System.Object param)
    {
        base.Init(param);

        m_helpTitle = "洗炼转移";
        m_helpText = "1.目标装备的洗炼属性不会超过自身最大可洗炼属性数量和对应属性值上限；\r\n2.目标装备的洗炼属性必须为空。原始装备必须已有洗炼属性；\r\n3.同职业、同部位装备才能进行洗炼属性转移操作。";

        SYSTEM = "PrayEquipt";
        WINDOWID = 10052;

        OnEquippedButtonClick();
    }

    protected override void InitWidget()
    {
        base.InitWidget();

        m_sourceItem = this.FindViewChild<DZCommonItem>("SourceItem");
        m_targetItem = this.FindViewChild<DZCommonItem>("TargetItem");
        m_propsBox = this.FindViewChild<EquipPropsBox>("PropertiesBox");
        m_btn_transfer = this.FindViewChild<UIButton>("TransferButton");
        m_lbl_requireMoney = this.FindViewChild<UILabel>("RequireMoney");
        m_spt_requireMoneyIcon = this.FindViewChild<UISprite>("RequireMoneyIcon");
    }

    protected override void InitButtonEvent()
    {
        base.InitButtonEvent();

        m_btn_transfer.onClick.Add(new EventDelegate(OnTransferClick));
        m_btn_transfer.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        // Both slots share one callback; the int each slot passes is stored for TakeOut.
        m_targetItem.ClickAciont = OnItemClick;
        m_sourceItem.ClickAciont = OnItemClick;

        // Both slots get the same dictionary, so their take-out button runs TakeOut, which uses
        // m_clickItemType to tell the slots apart.
        Dictionary<string, ItemTipButtonMsg.ClickCallBack> button_params = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
        if (!button_params.ContainsKey("TakeOutButton"))
        {
            button_params.Add("TakeOutButton", () => TakeOut());
        }
        m_sourceItem.button_params = button_params;
        m_targetItem.button_params = button_params;
    }

    protected override void MsgReceive(int talkid, Stream stream)
    {
        // Talk ids 108, 105 and 110 are the highest-values reply, the result and the cost reply;
        // any other id is ignored.
        switch (talkid)
        {
            case 108:
                {
                    PrayEquiptMsg.Msg_S_C_Pray_Equipt_Arrt_Info info = Global.ProtoDeserialize<PrayEquiptMsg.Msg_S_C_Pray_Equipt_Arrt_Info>(stream);
                    OnHighestPropsResp(info);
                }
                break;
            case 105:
                {
                    PrayEquiptMsg.Msg_C_S_Pray_Equipt_Result info = Global.ProtoDeserialize<PrayEquiptMsg.Msg_C_S_Pray_Equipt_Result>(stream);
                    OnPrayResultResp(info);
                }
                break;
            case 110:
                {
                    PrayEquiptMsg.Msg_S_C_Pray_Equipt_Arrt_Shift_Info info = Global.ProtoDeserialize<PrayEquiptMsg.Msg_S_C_Pray_Equipt_Arrt_Shift_Info>(stream);
                    OnPrayChangeComsumeResp(info);
                }
                break;
        }
    }

    /// <summary>
    /// Server codes "1" to "5" give a value and a max, "6" a value only, and "7" a percentage
    /// value; any other code still adds an entry, with null value and max. When there is no main
    /// character, bestProps stays empty, so every preview entry falls back to the source property.
    /// </summary>
    void OnHighestPropsResp(PrayEquiptMsg.Msg_S_C_Pray_Equipt_Arrt_Info info)
    {
        bestProps.Clear();
        if (Global.mInterClient.mMainCharacter != null)
        {
            for (int i = 0, count = info.sArrtInfo.Count; i < count; ++i)
            {
                int min = info.sArrtInfo[i].nAttrMinValue;
                int max_value = info.sArrtInfo[i].nAttrMaxValue;
                // The display name must equal the names used in UpdateSourceProps, because
                // FindPropFromListByName matches entries by name.
                string name = GetPropertyName(info.sArrtInfo[i].strAttrName);
                int? value = null, max = null;
                bool percent = false;
                switch (info.sArrtInfo[i].strAttrName)
                {
                    case "1": value = min; max = max_value; break;
                    case "2": value = min; max = max_value; break;
                    case "3": value = min; max = max_value; break;
                    case "4": value = min; max = max_value; break;
                    case "5": value = min; max = max_value; break;
                    case "6": value = min; break;
                    case "7": value = min; percent = true; break;
                }
                bestProps.Add(new EquipProperty(name, value, max, percent));
            }
        }
        targetProps.Clear();
        // For each source property, the target's own entry is used when PrayUtils.IsBest says so;
        // otherwise the source property is carried over unchanged.
        for (int i = 0, max = sourceProps.Count; i < max; ++i)
        {
            var prop = EquipProperty.FindPropFromListByName(bestProps, sourceProps[i].name);
            if (prop != null && PrayUtils.IsBest(sourceProps[i], prop))
            {
                targetProps.Add(prop);
            }
            else
            {
                targetProps.Add(sourceProps[i]);
            }
        }
        m_propsBox.SetNext(targetProps, true);
    }

    void OnPrayResultResp(PrayEquiptMsg.Msg_C_S_Pray_Equipt_Result info)
    {
        // Only code 3 resets the panel; any other result leaves both slots and the preview as they
        // are.
        if (info.nResult == 3)
        {
            PlaySuccessFx();
            m_sourceItem.Clear();//清空装备条目
            m_targetItem.Clear();
            m_propsBox.Clear();

            // Set back to 0 before RefreshList, so the list again offers source candidates.
            currentStatus = 0;

            this.RefreshList();

            m_lbl_requireMoney.gameObject.SetActive(false);
        }
    }

    void OnPrayChangeComsumeResp(PrayEquiptMsg.Msg_S_C_Pray_Equipt_Arrt_Shift_Info info)
    {
        comsumes.Clear();
        foreach (PrayEquiptMsg.sNeedItemInfo item in info.sNeedInfo)
        {
            if (!comsumes.ContainsKey(item.nItemId))
            {
                comsumes.Add(item.nItemId, item.nItemNum);
            }
        }
        // Only the first entry of the reply is shown on the price label; with the "#,###" format,
        // 1234567 shows as "1,234,567" and 0 shows as an empty string.
        if (info.sNeedInfo.Count > 0)
        {
            m_lbl_requireMoney.gameObject.SetActive(true);
            m_lbl_requireMoney.text = info.sNeedInfo[0].nItemNum.ToString("#,###");
            m_spt_requireMoneyIcon.spriteName = Global.GetCurrencyIcon(info.sNeedInfo[0].nItemId);
        }
    }

    void OnItemClick(int type)
    {
        m_clickItemType = type;
    }

    protected override void OnItemClick(InterMsg.InterItem item)
    {
        base.OnItemClick(item);

        // While the source slot is empty the click fills it; once it is filled, every later click
        // replaces the target.
        if (m_sourceItem.Item == null)
        {
            m_sourceItem.SetItem(item);
            UpdateSourceProps();
            currentStatus = 1;

            PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Shift_Info infoArgs = new PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Shift_Info();
            infoArgs.nPos = item.mPosition;
            // The cost reply (talk id 110) fills comsumes and the price label.
            Global.SendLuaMsg<PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Shift_Info>(SYSTEM, 110, infoArgs);
        }
        else
        {
            m_targetItem.SetItem(item);
            currentStatus = 2;

            PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Max messageArgs = new PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Max();
            messageArgs.nPos = item.mPosition;
            // The reply under talk id 108 builds bestProps and the target preview.
            Global.SendLuaMsg<PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Max>(SYSTEM, 108, messageArgs);
        }
        this.RefreshList();
    }

    void OnTransferClick()
    {
        // Checks run in order: both slots filled, then money, then the overflow confirmation.
        if (m_sourceItem.Item == null || m_targetItem.Item == null)
        {
            Global.Alert("请选择装备");
        }
        else if (CheckEnough())
        {
            if (IsOverflow())
            {
                ConfirmWindowParam param = new ConfirmWindowParam();
                param.clickbutton = (ok) =>
                {
                    if (ok)
                    {
                        TransferReq();
                    }
                };
                param.text = "原始装备的洗炼属性超过了目标装备的洗炼属性上限，转移后洗炼属性会被降低，你确定要转移吗？";
                param.enterTitle = "确定";
                param.closeTitle = "取消";
                // The confirm dialog is opened through MsgDispatch; TransferReq runs only when the
                // player presses OK.
                MsgDispatch.SendMsg(32879, param, false);
            }
            else
            {
                TransferReq();
            }
        }
    }

    void TransferReq()
    {
        PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Shift transferArgs = new PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Shift();
        transferArgs.nPos = m_sourceItem.Item.mPosition;
        transferArgs.nShiftPos = m_targetItem.Item.mPosition;
        Global.SendLuaMsg<PrayEquiptMsg.Msg_C_S_Pray_Equipt_Arrt_Shift>(SYSTEM, 103, transferArgs); 
    }

    /// <summary>
    /// Only the four listed ids are checked, through Global.CheckMoneyEnough; other costs are
    /// ignored. An empty map, such as before the cost reply arrives, returns true.
    /// </summary>
    bool CheckEnough()
    {
        foreach (KeyValuePair<int, int> kv in comsumes)
        {
            if (kv.Key == 19000
                || kv.Key == 19007
                || kv.Key == 19008
                || kv.Key == 19009)
            {
                if (!Global.CheckMoneyEnough(kv.Key, kv.Value, true))
                {
                    return false;
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Returns true when any source property would be lowered on the target. When both maxes are
    /// set they are compared, for example source max 20 against best max 15 gives true; otherwise
    /// the values are compared, and a lifted comparison with a null side is false.
    /// </summary>
    bool IsOverflow()
    {
        foreach (EquipProperty prop in sourceProps)
        {
            var _bestProp = EquipProperty.FindPropFromListByName(bestProps, prop.name);
            if (_bestProp != null)
            {
                if (prop.max != null && _bestProp.max != null)
                {
                    if (prop.max > _bestProp.max)
                    {
                        return true;
                    }
                }
                else if (prop.value > _bestProp.value)
                {
                    return true;
                }
            }
        }
        return false;
    }

    protected override void RefreshList()
    {
        List<InterItem> originItems = null;
        List<InterItem> targetItems = new List<InterItem>();
        switch (m_currentPage)
        {
            case 0: originItems = m_equippedEquips; break;
            case 1: originItems = m_baggageEquips; break;
        }
        // Page 0 lists equipped items and page 1 lists bag items.
        for (int i = 0; i < originItems.Count; ++i)
        {
            var item = originItems[i];
            bool selectable = false;
            switch (currentStatus)
            {
                case 0:
                    selectable = EquipUtil.HasPray(item);
                    break;
                case 1:
                case 2:
                    InterItemDef curdef = null;
                    InterItemDef showdef = null;
                    if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
                        curdef = Global.mInterClient.mItemDesp2[item.mTypeID];
                    if(Global.mInterClient.mItemDesp2.ContainsKey(m_sourceItem.Item.mTypeID))
                        showdef = Global.mInterClient.mItemDesp2[m_sourceItem.Item.mTypeID];
                    // A target must allow refining, have none yet, allow at least the source's
                    // refine level, and share item type and need type with the source. Items
                    // without a definition are left out. The source itself, having refined
                    // properties, fails the check.
                    if (curdef != null && showdef != null)
                        selectable = item.mMaxPrayCount > 0
                        && !EquipUtil.HasPray(item)
                        && m_sourceItem.Item.mPrayLevel <= item.mMaxPrayCount
                        && curdef.mItemType == showdef.mItemType
                        && curdef.mNeedType == showdef.mNeedType;
                    break;
            }
            if (selectable)
            {
                targetItems.Add(item);
            }
        }

        this.SetItems(targetItems);

        // The current target is passed, which is null when no target is set.
        SelectSignPosition(m_targetItem.Item);
    }

    void TakeOut()
    {
        // Type 0 resets both slots and the price; type 1 clears only the target and shows the
        // source properties alone again. Any other value only refreshes.
        switch (m_clickItemType)
        {
            case 0:
                m_sourceItem.Clear();//清空装备条目
                m_targetItem.Clear();
                m_propsBox.Clear();

                currentStatus = 0;

                m_lbl_requireMoney.gameObject.SetActive(false);
                break;
            case 1:
                m_targetItem.Clear();
                m_propsBox.Clear();
                m_propsBox.SetCurrent(sourceProps, true);
                currentStatus = 1;
                break;
        }
        this.RefreshList();
    }

    void UpdateSourceProps()
    {
        sourceProps.Clear();
        InterItem item = m_sourceItem.Item;
        // The five attack and defence properties are added when either their value or their max is
        // positive. The two crit properties carry no max and are added only when their value is
        // positive; the last of them is shown as a percentage.
        if (item.mPrayDc > 0 || item.mPrayDcMax > 0)
        {
            sourceProps.Add(new EquipProperty("物理攻击", item.mPrayDc, item.mPrayDcMax, false));
        }
        if (item.mPrayMc > 0 || item.mPrayMcMax > 0)
        {
            sourceProps.Add(new EquipProperty("魔法攻击", item.mPrayMc, item.mPrayMcMax, false));
        }
        if (item.mPraySc > 0 || item.mPrayScMax > 0)
        {
            sourceProps.Add(new EquipProperty("道术攻击", item.mPraySc, item.mPrayScMax, false));
        }
        if (item.mPrayAc > 0 || item.mPrayAcMax > 0)
        {
            sourceProps.Add(new EquipProperty("物理防御", item.mPrayAc, item.mPrayAcMax, false));
        }
        if (item.mPrayMac > 0 || item.mPrayMacMax > 0)
        {
            sourceProps.Add(new EquipProperty("魔法防御", item.mPrayMac, item.mPrayMacMax, false));
        }
        if (item.mPrayReduceCrit > 0)
        {
            sourceProps.Add(new EquipProperty("暴击抗性", item.mPrayReduceCrit, null, false));
        }
        if (item.mPrayReduceCritPrec > 0)
        {
            sourceProps.Add(new EquipProperty("暴击免伤", item.mPrayReduceCritPrec, null, true));
        }

        m_propsBox.SetCurrent(sourceProps, true);
    }
}
