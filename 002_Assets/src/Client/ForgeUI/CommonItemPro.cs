using System;

/// <summary>An item slot with its count and a click that hands the panel the item's type and the item.</summary>
public class CommonItemPro : CommonItem
{
    private Action<int, InterMsg.InterItem> mClick;

    public void SetNum(int num)
    {
        m_lbl_num.text = num > 1 ? num.ToString() : string.Empty;
    }

    public void SetClickAction(Action<int, InterMsg.InterItem> click)
    {
        mClick = click;
    }

    void OnClick()
    {
        if (mClick != null)
        {
            mClick(TypeId, Item);
        }
    }
}
