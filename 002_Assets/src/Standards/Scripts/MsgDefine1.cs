/// <summary>
/// The lua byte message's request id, and ids InterClient dispatches: the number a listener names;
/// the others are 17601 on.
/// </summary>
public class MsgDefine1
{
    public const int MSG_CHINALIMITLV = 16226;
    public const int CMSG_BYTELUAMSG = 17601;
    public const int MSG_BUTTONLOCK = 17602;
    public const int MSG_NOTIFYGEMFUSIONINFO = 17603;
    public const int MSG_NOTIFYITEMSTRONGINFO = 17604;
    public const int MSG_TITLECHANGE = 17605;
    public const int MSG_USEDTITLE = 17606;
}
