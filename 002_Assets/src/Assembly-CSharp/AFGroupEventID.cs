/// <summary>
/// The hero list's own event.
/// </summary>
public class AFGroupEventID
{
    public const int HEROLIST_INVITE_GROUP = LocalMsgType.INVITEJOINTEAM;
}
