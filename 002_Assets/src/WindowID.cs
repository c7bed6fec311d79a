/// <summary>
/// Window ids: the NPC window and the lua replies under the numbers InterClient dispatches them with, the item click (24611),
/// the confirm window (32879), and the lua windows' ids.
/// </summary>
public class WindowID
{
    public const int WindowID_NpcTalk = Cmd_s2c.cResNpcTalk;
    public const int WindowID_SysMsg = Cmd_s2c.cCommonLuaMsgRes;
    public const int WindowID_ItemTip = 24611;
    public const int WindowID_Confirm = 32879;
    public const int WINDOW_ID_AUCTIONHOUSE = 10040;
    public const int WINDOW_ID_FUNCTION = 10041;
    public const int WindowID_Quickbuy = 10042;
}
