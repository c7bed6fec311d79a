using System;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// An item slot of the reward lists (welfare, VIP, treasure): the item's icon and count and its binding lock.
/// A click calls the slot's callback, or, for a slot that shows its item's tip, sends the item click (24611) with the slot.
/// </summary>
public class NormalItemStruct : MonoBehaviour
{
    public GameObject Lock;
    public UITexture Icon;
    public UILabel Num;
    public int id;
    private Action<object> mClick;
    private bool mShowTip;

    public void init(int id, int num, Action<object> click = null, bool showTip = false)
    {
        this.id = id;
        mClick = click;
        mShowTip = showTip;
        gameObject.SetActive(true);
        if (Num != null)
        {
            Num.text = num > 1 ? num.ToString() : string.Empty;
        }
        Global.LoadItemIcon(id, Icon);
    }

    public void ItemActiveStatusUpdate(bool active)
    {
        gameObject.SetActive(active);
    }

    void OnClick()
    {
        if (mClick != null)
        {
            mClick(this);
        }
        else if (mShowTip)
        {
            MsgDispatch.SendMsg(enUIEventID.C_ITEM_CLICK_TIP, this);
        }
    }
}
