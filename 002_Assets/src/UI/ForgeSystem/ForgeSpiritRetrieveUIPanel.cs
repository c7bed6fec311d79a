/*
 * Panel for taking spirit back out of equipment. Its list holds only items on the current page
 * with a spirit level above 0. Talk id 300 fetches the player's spirit total. Selecting an item
 * sends 400 with its position, and the reply fills the gain label. The retrieve button sends 401.
 * MsgReceive routes each reply by the same talk id. A successful 401 clears the selection and
 * rebuilds the list.
 */
using System.Collections.Generic;
using System.IO;
using InterMsg;
using UnityEngine;

public class ForgeSpiritRetrieveUIPanel : ForgeUIPanel
{
    private CommonItem m_selecedItem;
    private UILabel m_lbl_spiritGain;
    private UILabel m_lbl_spiritNum;

    private UIEventTrigger m_btn_retrieve;

    /// <summary>
    /// Calls base.Init before anything here, then requests the spirit total, which arrives as a 300
    /// reply.
    /// </summary>
    public override void Init(object param)
    {
        base.Init(param);
        OnEquippedButtonClick();
        m_helpTitle = "回收说明";
        m_helpText = "1.回收灵力后，装备的精炼等级还原为0级；\n2.灵力回收后，灵力将返还到拥有的灵力中；" +
            "\n3.回收精炼等级3级以上的装备灵力时，会有少量灵力逃逸掉。";

        ClearInfo();
        Global.SendLuaMsg(SYSTEM, 300, string.Empty);
        
    }

    /// <summary>
    /// Finds the panel's own widgets by child name after the base widgets are set up.
    /// </summary>
    protected override void InitWidget()
    {
        base.InitWidget();
        m_lbl_spiritGain = FindViewChild<UILabel>("SpiritGain");
        m_lbl_spiritNum = FindViewChild<UILabel>("SpiritNum");
        m_selecedItem = FindViewChild<CommonItem>("SelectedItem");
        m_btn_retrieve = FindViewChild<UIEventTrigger>("RetrieveButton");

    }

    protected override void InitButtonEvent()
    {
        base.InitButtonEvent();
        m_btn_retrieve.onClick.Add(new EventDelegate(OnRetrieveButtonClick));
        m_btn_retrieve.onPress.Add(new EventDelegate(OnButtonPress));
    }

    /// <summary>
    /// Re-enables the label that ClearInfo hides.
    /// </summary>
    private void SetSpiritGain(int num)
    {
        m_lbl_spiritGain.enabled = true;
        m_lbl_spiritGain.text = num.ToString();
    }

    private void SetSpiritNum(int num)
    {
        m_lbl_spiritNum.text = num.ToString();
    }

    /// <summary>
    /// Empties the selected slot, hides the gain label and clears the selection marker by passing
    /// null.
    /// </summary>
    private void ClearInfo()
    {
        m_selecedItem.Clear(); 
        m_lbl_spiritGain.enabled = false;
        SelectSignPosition(null);
    }

    #region 按钮回调

    /// <summary>
    /// The base handler runs first. The 400 request uses the newly set item's position, and its
    /// reply reaches OnSpiritGainInfoResp.
    /// </summary>
    protected override void OnItemClick(InterMsg.InterItem item)
    {
        base.OnItemClick(item);
        m_selecedItem.SetItem(item);
        EquipForge.Msg_C_S_Mana_Recover_Notify_Info send = new EquipForge.Msg_C_S_Mana_Recover_Notify_Info();
        send.nPos = m_selecedItem.Item.mPosition;
        Global.SendLuaMsg<EquipForge.Msg_C_S_Mana_Recover_Notify_Info>(SYSTEM, 400, send);
    }

    /// <summary>
    /// Sends 401 for the selected position; with nothing selected it only alerts.
    /// </summary>
    private void OnRetrieveButtonClick()
    {
        if (m_selecedItem.Item != null)
        {
            EquipForge.Msg_C_S_Mana_Recover_Notify_Do send = new EquipForge.Msg_C_S_Mana_Recover_Notify_Do();
            send.nPos = m_selecedItem.Item.mPosition;
            Global.SendLuaMsg<EquipForge.Msg_C_S_Mana_Recover_Notify_Do>(SYSTEM, 401, send);
        }
		else
		{
			Global.Alert ("请选择装备");
		}
    }

    #endregion 按钮回调

    #region 消息处理
    /// <summary>
    /// Talk ids match the requests this panel sends; any other id is ignored.
    /// </summary>
    protected override void MsgReceive(int talkid, Stream stream)
    {
        switch (talkid)
        {
            case 300:
                {
                    var info = Global.ProtoDeserialize<EquipForge.Msg_S_C_Mana_Update_Mana>(stream);
                    OnSpiritInfoResp(info);
                    break;
                }
            case 400:
                {
                    var info = Global.ProtoDeserialize<EquipForge.Msg_S_C_Mana_Recover_Answer_Info>(stream);
                    OnSpiritGainInfoResp(info);
                    break;
                }
            case 401:
                {
                    var info = Global.ProtoDeserialize<EquipForge.Msg_S_C_Mana_Recover_Send_Result>(stream);
                    OnResult(info);
                    break;
                }
        }
    }

    private void OnSpiritInfoResp(EquipForge.Msg_S_C_Mana_Update_Mana info)
    {
        SetSpiritNum(info.nMana);
    }

    private void OnSpiritGainInfoResp(EquipForge.Msg_S_C_Mana_Recover_Answer_Info info)
    {
        SetSpiritGain(info.nRecoverValue);
    }

    /// <summary>
    /// A failed result changes nothing in the panel.
    /// </summary>
    private void OnResult(EquipForge.Msg_S_C_Mana_Recover_Send_Result info)
    {
        if (info.bSuccess)
        {
            PlaySuccessFx();
            ClearInfo();
            RefreshList();
        }
    }

    /// <summary>
    /// Page 0 uses worn equipment and page 1 the bag. Spirit levels [0, 2, 0, 1] keep two items.
    /// The marker is then placed on the selected item, which is null right after ClearInfo.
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
            if (ite.mSpiritLevel > 0)
            {
                pasted.Add(ite);
            }
        }

        SetItems(pasted);
        SelectSignPosition(m_selecedItem.Item);
    }
    #endregion
}
