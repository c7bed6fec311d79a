using UnityEngine;

/// <summary>The quick-use button of a new item in the bag: the item it uses.</summary>
public class QuickUse : MonoBehaviour
{
    public InterMsg.InterItem mItem;

    void OnClick()
    {
        if (mItem != null)
        {
            Global.mInterClient.BagUseItem(mItem.mPosition, mItem.mTypeID);
            gameObject.SetActive(false);
        }
    }
}
