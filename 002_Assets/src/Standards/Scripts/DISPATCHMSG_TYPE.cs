/// <summary>
/// What InterClient dispatches when its connection fails; the parameter is a ClientErrorCode.
/// </summary>
public enum DISPATCHMSG_TYPE
{
    DISPATCHMSG_TYPE_SOCKETIO_ERROR = 17801,
}
