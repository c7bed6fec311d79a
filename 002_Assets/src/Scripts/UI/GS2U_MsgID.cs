/// <summary>
/// The map enter, and the voucher panel's own event.
/// </summary>
public class GS2U_MsgID
{
    public const int GS2U_MSG_REPATRIATE = Cmd_s2c.cNotifyEnterMap;
    public const int GS2U_MSG_VOUCHER = 20034;
}
