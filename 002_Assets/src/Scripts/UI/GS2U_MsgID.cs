/// <summary>
/// The map enter, and the gift list the voucher and offer panels show (the server's cShowGiftList, as InterClient
/// dispatches it: ClientMsgID.MSG_SHOWGIFTITEM).
/// </summary>
public class GS2U_MsgID
{
    public const int GS2U_MSG_REPATRIATE = Cmd_s2c.cNotifyEnterMap;
    public const int GS2U_MSG_VOUCHER = ClientMsgID.MSG_SHOWGIFTITEM;
}
