/// <summary>The team panel's notices: a member operation's confirm window (the confirm window the UI hub opens) and a
/// name to befriend (the hub's add-friend); and the server's lua window message (MsgID).</summary>
public class Message
{
    public const int Team_OperMessage = LocalMsgType.PUBCONFIRMWINDOWS;
    public const int Friend_NameMessage = LocalMsgType.ADDFRIEND;

    public class MsgID
    {
        public const int ShowCommonLuaWnd_ID = 16406;
    }
}
