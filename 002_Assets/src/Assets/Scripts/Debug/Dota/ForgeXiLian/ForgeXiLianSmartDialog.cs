using System.Collections.Generic;
using PrayEquiptMsg;
using UnityEngine;

/// <summary>
/// The smart refining dialog: once started it refines the equipment again and again (with the ordinary material
/// while it lasts, then the advanced one) until a refining's new properties are better than the current ones,
/// which the panel then saves (NeedAutoSave); it stops at the best properties, on the server's refusal, or when
/// no material is left.
/// </summary>
public class ForgeXiLianSmartDialog : MonoBehaviour
{
    private const string SYSTEM = "PrayEquipt";
    private const int MSG_XILIAN = 101;
    private const int MSG_SAVE = 102;

    public CommonItem m_equip;
    public string helpText = string.Empty;
    public bool NeedAutoSave;
    private int[] mMate = new int[4];
    private List<EquipProperty> mBest = new List<EquipProperty>();
    private List<EquipProperty> mCurrent = new List<EquipProperty>();
    private bool mAuto;

    public void Init()
    {
        gameObject.SetActive(false);
    }

    public void Clear()
    {
        mAuto = false;
        NeedAutoSave = false;
        mCurrent = new List<EquipProperty>();
    }

    public void SetItem(InterMsg.InterItem item)
    {
        m_equip.SetItem(item);
    }

    /// <summary>The materials: ordinary id and count needed, advanced id and count needed.</summary>
    public void SetMate(int[] mate)
    {
        mMate = mate;
    }

    public void SetBestProps(List<EquipProperty> best)
    {
        mBest = best;
    }

    public void SetCurrentProps(List<EquipProperty> current)
    {
        mCurrent = current;
    }

    /// <summary>A refining's result: better than the current properties, it is to be saved; else refine again.</summary>
    public void SetProps(List<EquipProperty> current, List<EquipProperty> next)
    {
        mCurrent = current;
        if (!mAuto || next.Count == 0)
        {
            return;
        }
        if (IsBetter(next, current))
        {
            NeedAutoSave = true;
        }
        else
        {
            Pray();
        }
    }

    /// <summary>The dialog's start button.</summary>
    public void StartAutoPray()
    {
        mAuto = true;
        Pray();
    }

    public void StopAutoPray()
    {
        mAuto = false;
    }

    public void CheckAndSave()
    {
        if (m_equip.Item != null)
        {
            Msg_C_S_Pray_Equipt_Arrt_Save save = new Msg_C_S_Pray_Equipt_Arrt_Save();
            save.nPos = m_equip.Item.mPosition;
            Global.SendLuaMsg(SYSTEM, MSG_SAVE, save);
        }
    }

    /// <summary>Saved: go on until the properties are the best.</summary>
    public void OnSaveResp()
    {
        if (mAuto && !PrayUtils.IsBest(mCurrent, mBest))
        {
            Pray();
        }
        else
        {
            mAuto = false;
        }
    }

    private void Pray()
    {
        int type = Global.GetItemNum(mMate[0]) >= mMate[1] ? 1 : Global.GetItemNum(mMate[2]) >= mMate[3] ? 2 : -1;
        if (type == -1 || m_equip.Item == null)
        {
            mAuto = false;
            Global.Alert("材料不足");
            return;
        }
        Msg_C_S_Pray_Equipt msg = new Msg_C_S_Pray_Equipt();
        msg.nPos = m_equip.Item.mPosition;
        msg.nType = type;
        Global.SendLuaMsg(SYSTEM, MSG_XILIAN, msg);
    }

    private static bool IsBetter(List<EquipProperty> next, List<EquipProperty> current)
    {
        bool higher = false;
        foreach (EquipProperty prop in next)
        {
            EquipProperty now = EquipProperty.FindPropFromListByName(current, prop.name);
            if (now != null && prop < now)
            {
                return false;
            }
            higher |= now == null || prop > now;
        }
        return higher;
    }
}
