using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem panel's dialog for one kind of gem on an equipment position: to inset a gem of the bag (the chosen one)
/// or to let the position's gem devour the chosen gems; the confirm asks the "GemStone" system (GemSystem's requests).
/// </summary>
public class GemUIDialog : MonoBehaviour
{
    public enum Type
    {
        Inset,
        Devour,
    }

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
            GemSystem.Req_Inset(EquipPos, GemType, Selected[0]);
        }
        else
        {
            GemSystem.Req_Devour(EquipPos, GemType, Selected);
        }
        Close();
    }

    public void Close()
    {
        Selected.Clear();
        gameObject.SetActive(false);
    }
}
