/*
 * Adds or refreshes a child sprite named Tag under an item's picture, taking its sprite name from
 * the quality of the item's definition and hiding it when no name results.
 */
using UnityEngine;

/// <summary>The quality mark on an equipment's picture: a sprite "Tag" under it, made when missing.</summary>
public static class EquipTagAdder
{
    public static void AddTag(UITexture image, InterMsg.InterItem it)
    {
        if (image == null || it == null)
        {
            return;
        }
        Transform found = image.transform.Find("Tag");
        UISprite tag = found != null ? found.GetComponent<UISprite>() : null;
        if (tag == null)
        {
            GameObject go = new GameObject("Tag");
            go.transform.parent = image.transform;
            tag = go.AddComponent<UISprite>();
        }
        InterMsg.InterItemDef def;
        // The definition dictionary is read under a lock on itself, so the lookup does not overlap
        // other code locking the same object; a type with no entry leaves def null and the tag
        // hidden.
        lock (Global.mInterClient.mItemDesp2)
        {
            Global.mInterClient.mItemDesp2.TryGetValue(it.mTypeID, out def);
        }
        tag.spriteName = def != null ? EquipUtil.GetEffectColorName(def.mQuality) : string.Empty;
        tag.gameObject.SetActive(!string.IsNullOrEmpty(tag.spriteName));
    }
}
