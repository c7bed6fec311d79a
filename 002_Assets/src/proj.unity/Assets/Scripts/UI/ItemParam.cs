using UnityEngine;

/// <summary>What the item-info notice (UINotifyDefine.ExplainItemInfo) shows: an item type, under a parent.</summary>
public class ItemParam
{
    public Transform mParent;
    public int mTypeID;
    public int mZipNum;
}
