/// <summary>
/// The friend list's own event.
/// </summary>
public class NCEventID
{
    public const int FRIENDLIST_OPERATE_FRIENDITORE = LocalMsgType.ADDFRIEND;
}
