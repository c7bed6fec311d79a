/// <summary>
/// The talk ids of the dungeons' lua requests.
/// </summary>
public class ClientSide
{
    public const int MSG_GET_COPY_SHOW_INFO = 100;
    public const int MSG_ENTER_COPY = 101;
    public const int MSG_ENTER_PUBLIC_COPY = 102;
    public const int SEND_GET_AWARD = 103;
    public const int SEND_START_ONE_KEY_FINISH = 104;
}
