/// <summary>
/// The lua replies and the item click (24611).
/// </summary>
public class MSG_ROOT
{
    public const int MSG_TCPSOCKET = Cmd_s2c.cCommonLuaMsgRes;
    /// <summary>
    /// WarehouseItemStruct.ItemClick sends this id, with the slot itself as the argument.
    /// </summary>
    public const int MSG_ITEM_CLICK = 24611;
}
