using System;

/// <summary>An item slot of the recycle panel (its recycle list or the bag, named by msg): a click and a double
/// click hand the panel the slot's index and list.</summary>
public class EquipmentRecycleButton : EquipSpr
{
    public int ID;
    public string msg = string.Empty;
    public Action<int, string> onClick;
    public Action<int, string> onTwoClick;

    void OnClick()
    {
        if (onClick != null)
        {
            onClick(ID, msg);
        }
    }

    void OnDoubleClick()
    {
        if (onTwoClick != null)
        {
            onTwoClick(ID, msg);
        }
    }
}
