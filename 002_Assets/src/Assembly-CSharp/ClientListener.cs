/// <summary>
/// The chat's and the windows' own events.
/// </summary>
public class ClientListener
{
    public const int CLOSEALLWINDOW = 20025;
    public const int UI_CHAT_ACTIVE_LEVEL_UP_CANVAS = 20026;
    public const int UI_CHAT_ADD_MESSAGE = 20027;
    public const int UI_CHAT_SHOW_ITEMTIP_NOTICE = 20028;
    public const int UI_CHAT_SHOW_NAME_POP_MENU = 20029;
    public const int UI_CLICK_MOUSE = LocalMsgType.Mouse_Click;
}
