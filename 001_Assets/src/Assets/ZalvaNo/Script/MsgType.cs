namespace ZalvaNo
{
    /// <summary>The lua channel's window message (16406: window id, talk id, a protobuf stream).</summary>
    public class MsgType
    {
        public const int MsgWindowProctoTalks = 16406;
    }

    /// <summary>The windows the UI hub opens by message.</summary>
    public enum eMsgType
    {
        MB_ConfirmWindow = 32879,
    }

    /// <summary>What a player panel asks of the UI hub: add a friend (32804), a confirm window (32879).</summary>
    public class PLAYER_MESSAGE
    {
        public const int _NET_ASK_ADD_BUDDY = 32804;
        public const int _OPEN_CONFIRM = 32879;
    }
}
