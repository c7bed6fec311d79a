/// <summary>
/// What InterClient dispatches when its connection fails; the parameter is a ClientErrorCode. It is the disconnect
/// the UI hub hears (LocalMsgType.DISCONNECT): the no-network tip at the login, the reconnect in the game.
/// </summary>
public enum DISPATCHMSG_TYPE
{
    DISPATCHMSG_TYPE_SOCKETIO_ERROR = LocalMsgType.DISCONNECT,
}
