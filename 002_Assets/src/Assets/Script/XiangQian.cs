using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The gem inlay panel: the chosen equipment bar, its four holes, and the gem chosen for each hole before the
/// inlay (InlayTask); the gem popup and the confirm window's collider are its parts.
/// </summary>
public class XiangQian : MonoBehaviour
{
    public GameObject ConfirmWindowCollider;
    public GemsPopup gemsPopup;
    public List<BSXQHole> holes = new List<BSXQHole>();
    public int[] InlayTask = new int[4];
    private XQZhuangBei curBar;

    /// <summary>The effect around a gem: its quality's.</summary>
    public string buildEffectSpriteName(int gemID)
    {
        InterMsg.InterItemDef def;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.TryGetValue(gemID, out def))
            {
                return string.Empty;
            }
        }
        return EquipUtil.GetEffectColorName(def.mQuality);
    }

    /// <summary>A click elsewhere: the gem popup closes.</summary>
    public void OtherClick()
    {
        if (gemsPopup != null)
        {
            gemsPopup.gameObject.SetActive(false);
        }
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>An equipment bar is chosen: its holes show it and no gem is chosen for them yet.</summary>
    public void SelectEquipBar(XQZhuangBei bar)
    {
        curBar = bar;
        for (int i = 0; i < InlayTask.Length; i++)
        {
            InlayTask[i] = 0;
        }
        for (int i = 0; i < holes.Count; i++)
        {
            holes[i].Init(bar, i);
        }
    }

    public void SelectGemToHole(int holeIndex, int gemTypeID)
    {
        InlayTask[holeIndex] = gemTypeID;
        holes[holeIndex].SelectGem(gemTypeID);
    }
}
