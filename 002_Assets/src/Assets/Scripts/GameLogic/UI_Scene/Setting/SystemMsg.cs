/// <summary>
/// The confirm window (32879).
/// </summary>
public class SystemMsg
{
    public const int MSG_CONFIRM_WINDOW = 32879;
}
