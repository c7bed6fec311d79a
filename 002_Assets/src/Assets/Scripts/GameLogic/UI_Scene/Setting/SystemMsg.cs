/// <summary>
/// The confirm window (32879), and the UI hub's back to the character choice (32858) and to the login (32857).
/// </summary>
public class SystemMsg
{
    public const int MSG_CONFIRM_WINDOW = 32879;
    public const int MSG_REQUEST_CHANGE_ROLE = 32858;
    public const int MSG_REQUEST_CHANGE_ACCOUNT = 32857;
}
