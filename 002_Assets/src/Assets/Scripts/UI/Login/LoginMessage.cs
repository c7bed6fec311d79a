/// <summary>
/// The login's messages: the server's replies under the ids InterClient dispatches them with,
/// the result codes of the login (SUCCESS is the 100 of a connection the server accepts),
/// and the login screens' events: those the UI hub also names (LocalMsgType), the others from 19001.
/// </summary>
public class LoginMessage
{
    public const int SUCCESS = 100;
    public const int ACCOUNT_IS_LOCK = 101;
    public const int ARGUMENT_ERROR = 102;
    public const int VERSION_ERROR = 103;
    public const int LOGIN_ERROR = 104;
    public const int USER_NO_FOUND = 105;
    public const int SERVER_FULL = 106;

    public const int LOGIN = Cmd_s2c.cNotifyConnect;
    public const int LIST_CHARACTER = Cmd_s2c.cResCharacterList;
    public const int ENTER_GAME = Cmd_s2c.cResEnterMap;

    /// <summary>AFSocket's connect result: 0 when connected, else the socket error (the 32927 that InterClient
    /// starts its timers on).</summary>
    public const int CONNECT = LocalMsgType.CONNECTCALLBACK;
    public const int CONNECT_TO_SERVER = LocalMsgType.CONNECTSERVER;
    public const int CONNECT_FAILED = LocalMsgType.UNUSUALTIPS;
    public const int CONNECT_TIMEOUT = 19004;
    public const int DISCONNECT = LocalMsgType.DISCONNECT;
    public const int PLATFORM_DISCONNECT = 19006;
    /// <summary>The character list came: UIMsgReceive opens the character panel (LocalMsgType.SELECTCHARACTERPANEL).</summary>
    public const int CREATE_CHARACTER = LocalMsgType.SELECTCHARACTERPANEL;
    public const int LOGIN_ENTER = 19008;
    public const int LOGIN_BEGIN = 19009;
    public const int OPENBULLENTIN = 19010;
    public const int CLOSEBULLENTIN = 19011;
    public const int SHOWSTATICBG = LocalMsgType.SHOWBG;
    public const int HIDESTATICBG = LocalMsgType.HIDEBG;
    public const int SDK_BULLENTIN_DATA = LocalMsgType.GETUSEID_BULL;
}
