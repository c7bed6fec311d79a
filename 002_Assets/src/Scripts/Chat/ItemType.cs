/// <summary>
/// The item kinds (type id / 10000) the chat names.
/// </summary>
public enum ItemType
{
    _ITEM_TYPE_MOUNT = 15,
}
