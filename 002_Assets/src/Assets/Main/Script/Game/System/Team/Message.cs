/// <summary>The team panel's notices (a member's operation, a friend's name), which nothing in the repository listens
/// on yet, so numbered past the known ids; and the server's lua window message (MsgID).</summary>
public class Message
{
    public const int Team_OperMessage = 18201;
    public const int Friend_NameMessage = 18202;

    public class MsgID
    {
        public const int ShowCommonLuaWnd_ID = 16406;
    }
}
