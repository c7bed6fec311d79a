using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem panel's dialog for one kind of gem on an equipment position: to inset a gem of the bag (the chosen one)
/// or to let the position's gem devour the chosen gems; the confirm asks the "GemStone" system (requests
/// numbered after its position-experience request, 100: devour 101, inset 102).
/// </summary>
public class GemUIDialog : MonoBehaviour
{
    public enum Type
    {
        Inset,
        Devour,
    }

    private const string SYSTEM = "GemStone";
    public int EquipPos;
    public int GemType;
    public Type Kind;
    public List<int> Selected = new List<int>();

    public void InitData(int equipPos, int gemType, Type kind)
    {
        EquipPos = equipPos;
        GemType = gemType;
        Kind = kind;
        Selected.Clear();
    }

    /// <summary>A bag gem (by its position) is chosen, or no longer; an inset takes one.</summary>
    public void SelectGem(int bagPos)
    {
        if (!Selected.Remove(bagPos))
        {
            if (Kind == Type.Inset)
            {
                Selected.Clear();
            }
            Selected.Add(bagPos);
        }
    }

    public void Confirm()
    {
        if (Selected.Count == 0)
        {
            Global.Alert("请选择魂石");
            return;
        }
        if (Kind == Type.Inset)
        {
            Global.SendLuaMsg(SYSTEM, 102, new GemStoneMsg.Msg_C_S_Gem_Stone_Set { nPosSet = EquipPos, nType = GemType, nPos = Selected[0] });
        }
        else
        {
            GemStoneMsg.Msg_C_S_Gem_Stone_Devour devour = new GemStoneMsg.Msg_C_S_Gem_Stone_Devour { nPosDevour = EquipPos, nType = GemType };
            devour.posList.AddRange(Selected);
            Global.SendLuaMsg(SYSTEM, 101, devour);
        }
        Close();
    }

    public void Close()
    {
        Selected.Clear();
        gameObject.SetActive(false);
    }
}
