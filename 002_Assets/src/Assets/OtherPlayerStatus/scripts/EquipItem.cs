using UnityEngine;

/// <summary>
/// One equipment slot of the other-player, spirit and reward views: the item (or item type) it shows.
/// </summary>
public class EquipItem : MonoBehaviour
{
    public UITexture mIcon;
    public UILabel mLabel;
    public InterMsg.InterItem mItem;
    public int mTypeID;
    public int mTargetID;

    /// <summary>Empties the slot.</summary>
    public void Init()
    {
        mItem = null;
        mTypeID = 0;
        mTargetID = 0;
        if (mIcon != null)
        {
            mIcon.mainTexture = null;
        }
        if (mLabel != null)
        {
            mLabel.text = string.Empty;
        }
    }

    /// <summary>Shows an item that a player (targetID) wears.</summary>
    public void SetEquipInfo(InterMsg.InterItem it, int targetID = 0)
    {
        mItem = it;
        mTargetID = targetID;
        SetEquipInfo(it == null ? 0 : it.mTypeID);
    }

    /// <summary>Shows an item type.</summary>
    public void SetEquipInfo(int typeID)
    {
        mTypeID = typeID;
        if (mLabel != null && Global.mInterClient.mItemDesp2.ContainsKey(typeID))
        {
            mLabel.text = Global.mInterClient.mItemDesp2[typeID].mName;
        }
    }
}
