/*
 * Panel for injecting spirit into equipment. It keeps the player's spirit total from 300 replies
 * and the selected item's cost from 301 replies, and shows them as "have/need". Selecting an item
 * sends 301 with its position, and the server returns current and next attributes, level and cost.
 * The spirit button sends 302. On success, the row is refreshed and info re-requested; if the item
 * has reached max level, a confirm window is shown and closing it rebuilds the list. Init can take
 * an InterItem to open on its tab and page with it selected.
 */
using System;
using System.Collections.Generic;
using System.IO;
using ZalvaNo;
using InterMsg;
using UnityEngine;

public class ForgeSpiritUIPanel : ForgeUIPanel
{
    /// <summary>
    /// Spirit total from the latest 300 reply.
    /// </summary>
    private int m_currentSpirit = 0;
    /// <summary>
    /// Cost from the latest 301 reply; ClearInfo resets it to 0.
    /// </summary>
    private int m_currentEquipRequire = 0;
    private CommonItem m_selectedItem;
    private UILabel m_lbl_spiritRequire;
    private UIEventTrigger m_btn_spirit;
    private UIEventTrigger m_btn_buyGameMoney;
    private SpiritLevelBox m_levelLabel;
    private EquipPropsBox m_propertiesBox;

    public override void Init(object param)
    {
        base.Init(param);
        m_helpTitle = "精炼说明";
        m_helpText = "1.使用精炼结晶可以获得灵力；\n2.将灵力注入到装备中，可以增加装备属性；\n3.精炼结晶可以通过活动、怪物掉落、商城购买等途径获得。";
        // ClearInfo runs before InitParam so the selection that InitParam makes is not wiped.
        ClearInfo();

        InitParam(param);
        Global.SendLuaMsg(SYSTEM, 300, string.Empty);
    }

    /// <summary>
    /// The item's index in the shown list is divided by 20 to get the page, so index 45 opens page
    /// 2. An item in neither list is only logged. A null or non-InterItem param opens the worn tab.
    /// </summary>
    private void InitParam(object param)
    {
        if (param != null && param is InterItem)
        {
            InterItem interItem = param as InterItem;
            //当前指向选中物品
            if (m_equippedEquips.Contains(interItem))
            {
                OnEquippedButtonClick();
                OnItemClick(interItem);

                int direct = -1;
                direct = m_showingEquips.IndexOf(interItem);
                if (direct >= 0)
                {
                    m_pagePanel.SetToPage(direct / 20);
                }
            }
            else if (m_baggageEquips.Contains(interItem))
            {
                OnBaggageButtonClick();
                OnItemClick(interItem);

                int direct = -1;
                direct = m_showingEquips.IndexOf(interItem);
                if (direct >= 0)
                {
                    m_pagePanel.SetToPage(direct / 20);
                }
            }
            else
            {
                Debug.Log("Equip can not be spirited!!! Type Id = " + interItem.mTypeID);
            }
        }
        else
        {
            OnEquippedButtonClick();
        }
    }

    protected override void InitWidget()
    {
        base.InitWidget();
        m_lbl_spiritRequire = FindViewChild<UILabel>("SpiritRequire");
        m_selectedItem = FindViewChild<CommonItem>("SelectedItem");
        m_levelLabel = FindViewChild<SpiritLevelBox>("LevelLabel");
        m_propertiesBox = FindViewChild<EquipPropsBox>("PropertiesBox");
        m_btn_spirit = FindViewChild<UIEventTrigger>("SpiritButton");
        m_btn_buyGameMoney = FindViewChild<UIEventTrigger>("BuyGameMoneyButton");
    }

    protected override void InitButtonEvent()
    {
        base.InitButtonEvent();
        m_btn_spirit.onClick.Add(new EventDelegate(OnSpiritButtonClick));
        m_btn_spirit.onPress.Add(new EventDelegate(OnButtonPress));
        m_btn_buyGameMoney.onClick.Add(new EventDelegate(OnBuyGameMoneyButtonClick));
        m_btn_buyGameMoney.onPress.Add(new EventDelegate(OnButtonPress));
    }

    private void RefreshSpirit()
    {
        // NGUI colour markup, where "[-]" ends the colour. Spirit 120 with cost 150 gives
        // "[ff0000]120[-]/150". Equal values stay green because only a strictly greater cost turns
        // red.
        string red = m_currentEquipRequire > m_currentSpirit ? "[ff0000]" : "[00ff00]";
        m_lbl_spiritRequire.text = red + m_currentSpirit.ToString() + "[-]/" + m_currentEquipRequire.ToString();
    }

    /// <summary>
    /// Shows the level box on first use; ClearInfo hides it again.
    /// </summary>
    private void SetLevel(int level, int max)
    {
        if (!m_levelLabel.gameObject.activeSelf)
        {
            m_levelLabel.gameObject.SetActive(true);
        }
        m_levelLabel.Set(level, max);
    }

    private void SetProperties(List<EquipProperty> cur, List<EquipProperty> next)
    {
        if (!m_propertiesBox.gameObject.activeSelf)
        {
            m_propertiesBox.gameObject.SetActive(true);
        }
        m_propertiesBox.Set(cur, next, true);
    }

    /// <summary>
    /// Resets the cost and redraws the "have/need" text so the old item's numbers do not stay
    /// visible.
    /// </summary>
    private void ClearInfo()
    {
        m_propertiesBox.gameObject.SetActive(false);
        m_levelLabel.gameObject.SetActive(false);
        m_currentEquipRequire = 0;
        m_selectedItem.Clear();
        RefreshSpirit();
        SelectSignPosition(null);
    }

    #region 按钮事件回调

    /// <summary>
    /// A null item clears the slot without sending a request.
    /// </summary>
    protected override void OnItemClick(InterItem item)
    {
        base.OnItemClick(item);

        m_selectedItem.SetItem(item);

        if (item != null)
        {
            EquipForge.Msg_C_S_Mana_Notify_Info send = new EquipForge.Msg_C_S_Mana_Notify_Info();
            send.nPos = m_selectedItem.Item.mPosition;
            Global.SendLuaMsg<EquipForge.Msg_C_S_Mana_Notify_Info>(SYSTEM, 301, send);
        }
    }

    /// <summary>
    /// Sends 302 with the selected position; with nothing selected it only alerts.
    /// </summary>
    private void OnSpiritButtonClick()
    {
        if (m_selectedItem.Item != null)
        {
            EquipForge.Msg_C_S_Mana_Recover_Notify_Info send = new EquipForge.Msg_C_S_Mana_Recover_Notify_Info();
            send.nPos = m_selectedItem.Item.mPosition;
            Global.SendLuaMsg<EquipForge.Msg_C_S_Mana_Recover_Notify_Info>(SYSTEM, 302, send);
        }
        else
        {
            Global.Alert("请选择装备");
        }
    }

    private void OnBuyGameMoneyButtonClick()
    {
        // After a purchase, the callback asks for the spirit total again so the label updates.
        QuickBuyMgr.Instance.Show(10, "SpiritBuySpiritStone", delegate(int count)
        {
            Global.SendLuaMsg(SYSTEM, 300, string.Empty);
        }, 96);
    }

    #endregion 按钮事件回调

    #region 消息处理
    protected override void MsgReceive(int talkid, Stream stream)
    {
        switch (talkid)
        {
            case 300:
                {
                    var mana = Global.ProtoDeserialize<EquipForge.Msg_S_C_Mana_Update_Mana>(stream);
                    OnSpiritInfoResp(mana);
                    break;
                }
            case 301:
                {
                    var info = Global.ProtoDeserialize<EquipForge.Msg_S_C_Mana_Update_Info>(stream);
                    OnEquipSpiritInfoResp(info);
                    break;
                }
            case 302:
                {
                    var result = Global.ProtoDeserialize<EquipForge.Msg_S_C_Mana_Send_Result>(stream);
                    OnResultResp(result);
                    break;
                }
        }
    }

    private void OnSpiritInfoResp(EquipForge.Msg_S_C_Mana_Update_Mana info)
    {
        m_currentSpirit = info.nMana;
        RefreshSpirit();
    }

    private void OnEquipSpiritInfoResp(EquipForge.Msg_S_C_Mana_Update_Info info)
    {
        List<EquipProperty> cur = new List<EquipProperty>();
        List<EquipProperty> next = new List<EquipProperty>();

        // Attributes are paired by index up to the shorter list, so cur and next always stay the
        // same length. Current [10–20, 5–5] against next [12–24, 5–5] keeps only the first pair.
        for (int i = 0, count = Mathf.Min(info.curAttrList.Count, info.nextAttrList.Count); i < count; i++)
        {
            //两个值都相等说明升级不涨相应属性，跳过
            if (info.nextAttrList[i].nAttrMinValue == info.curAttrList[i].nAttrMinValue
                && info.nextAttrList[i].nAttrMaxValue == info.curAttrList[i].nAttrMaxValue)
            {
                continue;
            }
            var name = GetPropertyName(info.curAttrList[i].strAttrName);
            EquipProperty prop = new EquipProperty(name, info.curAttrList[i].nAttrMinValue, info.curAttrList[i].nAttrMaxValue);
            cur.Add(prop);
            name = GetPropertyName(info.nextAttrList[i].strAttrName);
            EquipProperty next_prop = new EquipProperty(name, info.nextAttrList[i].nAttrMinValue, info.nextAttrList[i].nAttrMaxValue);
            next.Add(next_prop);
        }
        SetProperties(cur, next);
        SetLevel(info.nCurLevel, info.nMaxLevel);
        // Stored before RefreshSpirit so the redraw compares against the new cost.
        m_currentEquipRequire = info.nCost;

        RefreshSpirit();
    }

    /// <summary>
    /// Success compares the selected item's mSpiritLevel with its max. At max, it re-requests info
    /// and opens a confirm window whose callback clears and rebuilds the list, dropping the maxed
    /// item. Below max, it updates the item's row in place and re-requests info.
    /// </summary>
    private void OnResultResp(EquipForge.Msg_S_C_Mana_Send_Result info)
    {
        if (info.bSuccess)
        {
            PlaySuccessFx();

            if (m_selectedItem.Item.mSpiritLevel >= m_selectedItem.Item.mMaxSpiritLevel)
            {
                OnItemClick(m_selectedItem.Item);

                ConfirmWindowParam param = new ConfirmWindowParam();
                param.windowTitle = "强化成功";
                param.text = "恭喜，该装备已精炼到满级";
                param.enterTitle = "确认";
                param.clickbutton = delegate(bool ok)
                {
                    ClearInfo();
                    RefreshList();
                };
                MsgDispatch.SendMsg((int)MsgID.OpenConfirmWindow, param);

                // The index is checked against both lists because m_uiEquips may hold fewer rows
                // than m_showingEquips has items.
                int index = m_showingEquips.IndexOf(m_selectedItem.Item);
                if (index >= 0 && index < m_uiEquips.Count)
                {
                    m_uiEquips[index].SetItem(m_selectedItem.Item);
                }
            }
            else
            {
                int index = m_showingEquips.IndexOf(m_selectedItem.Item);
                Debug.Log(index + "   " + m_uiEquips.Count);
                if (index >= 0 && index < m_uiEquips.Count)
                {
                    m_uiEquips[index].SetItem(m_selectedItem.Item);
                }
                OnItemClick(m_selectedItem.Item);
            }
        }
    }

    /// <summary>
    /// Keeps only items below their max spirit level. Levels 3/5 and 5/5 keep just the first.
    /// </summary>
    protected override void RefreshList()
    {
        List<InterItem> all = null;
        List<InterItem> pasted = new List<InterItem>();
        switch (m_currentPage)
        {
            case 0:
                all = m_equippedEquips;
                break;
            case 1:
                all = m_baggageEquips;
                break;
        }
        for (int i = 0; i < all.Count; i++)
        {
            InterItem ite = all[i];
            if (ite.mSpiritLevel < ite.mMaxSpiritLevel)
            {
                pasted.Add(ite);
            }
        }

        SetItems(pasted);
        SelectSignPosition(m_selectedItem.Item);
    }

    /// <summary>
    /// An item qualifies when it is below max spirit level and IsForgable accepts it.
    /// </summary>
    private bool CanSpirit(InterItem item)
    {
        return item.mSpiritLevel < item.mMaxSpiritLevel && IsForgable(item);
    }

    #endregion
}
