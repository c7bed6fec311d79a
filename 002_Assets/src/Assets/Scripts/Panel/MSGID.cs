/// <summary>
/// Ids some panels listen on or send: the server's under the numbers InterClient dispatches them with, the confirm window's 32879.
/// </summary>
public class MSGID
{
    public const int MSGID_NPC_TALKWINDOWID = Cmd_s2c.cResNpcTalk;
    public const int MSGID_ENTERZONE_NEWITEMINBAG = 16134;
    public const int MSGID_MOUNT_CHANGED = Req.REQ_NOTIFY_MOUNT_ATIVATED;
    public const int MSGID_MOUNT_EXPCHANGED = Req.REQ_NOTIFY_MOUNT_UPLATE;
    public const int MSGID_SHOW_CONFIRMWINDOW = 32879;
}
