/// <summary>
/// Why the connection failed (never 0, the code of a connection that works).
/// </summary>
public enum ClientErrorCode
{
    SOCKET_WRITE_ERROR = 1,
    RECVMSG_OVERTIME_ERROR = 2,
}
