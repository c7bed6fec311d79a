using System.Collections.Generic;
using UnityEngine;

/// <summary>The mount appearance shop: a click on an item selects it (its mark) and the others lose it.</summary>
public class MountAppearancePanel : MonoBehaviour
{
    public List<MountAppearanceItem> items = new List<MountAppearanceItem>();
    public MountAppearanceItem selected;

    public void ClickItem(MountAppearanceItem item)
    {
        selected = item;
        foreach (MountAppearanceItem i in items)
        {
            i.yellowLight.SetActive(i == item);
        }
    }
}
