/// <summary>
/// An item's flags (InterItem.mItemFlags).
/// </summary>
public class ItemFlag
{
    public const int Binding = (int)InterMsg.InterItem.ItemFlags.IT_BIND;
    public const int Bound = (int)InterMsg.InterItem.ItemFlags.IT_USE_BIND;
}
