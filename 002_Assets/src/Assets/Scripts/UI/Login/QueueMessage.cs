/// <summary>
/// The server queue's own events.
/// </summary>
public class QueueMessage
{
    /// <summary>
    /// Must stay apart from other event ids, such as MsgDef's 20016 and 20017.
    /// </summary>
    public const int FIND_SERVER_FAILED = 20069;
}
