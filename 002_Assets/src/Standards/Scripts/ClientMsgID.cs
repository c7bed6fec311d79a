/// <summary>
/// The ids InterClient dispatches for what it parsed: the number a listener names,
/// else the reply's id (the request's id plus one); the others are 17501 on.
/// </summary>
public class ClientMsgID
{
    public const int MSG_HIGHFOCUS = 16245;
    public const int MSG_NOTIFYVIPINFO = 16263;
    public const int MSG_NOTIFYVIPLEVEL = 16266;
    public const int MSG_GUIMERGEEQUIP = 16279;
    public const int MSG_NOTIFYVIPDRAWSTATUS = 16304;
    public const int MSG_ACHIEVECHANGE = 17501;
    public const int MSG_LISTTALKCONTENT = 17502;
    public const int MSG_LISTTALKLIST = 17503;
    public const int MSG_LISTTALKTITLE = 17504;
    public const int MSG_NOTIFYHAVENOVIPPROP = 17505;
    public const int MSG_SHOWGIFTITEM = 17506;
    public const int MSG_MAPMEET = 33061;
}
