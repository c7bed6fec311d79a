/*
 * A clickable wing entry. A click asks the controller to draw the wing with mMountID, frame shows
 * selection, and SetQuality colors the effect sprite by quality.
 */
using UnityEngine;

public class MountAndWingItem : MonoBehaviour
{
    public MountAndWing controller;
    public int mMountID;
    public UITexture ItemTexture;
    public GameObject frame;
    public UISprite ItemEffect;
    private string EffectColor = string.Empty;

    void OnClick()
    {
        if (controller != null)
        {
            controller.NowMountItem(mMountID);
        }
    }

    void Select()
    {
        frame.SetActive(true);
    }

    void UnSelect()
    {
        frame.SetActive(false);
    }

    public void SetQuality(int quality)
    {
        EffectColor = EquipUtil.GetEffectColor(quality);
        EquipUtil.AddItemEffect(ItemEffect, EffectColor);
    }
}
