/// <summary>
/// The lua replies, and the gift list the gift panel shows (ClientMsgID.MSG_SHOWGIFTITEM, the server's cShowGiftList).
/// </summary>
public class TagMidMsg
{
    public const int H5_RECV = Cmd_s2c.cCommonLuaMsgRes;
    public const int R_LIBAO = ClientMsgID.MSG_SHOWGIFTITEM;
}
