/// <summary>
/// The VIP panel's events: the lua replies, and its item click (24611).
/// </summary>
public class enUIEventID
{
    public const int VIP_RECIVE = Cmd_s2c.cCommonLuaMsgRes;
    public const int C_ITEM_CLICK_TIP = 24611;
}
