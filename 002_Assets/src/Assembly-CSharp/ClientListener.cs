/// <summary>
/// The chat's and the windows' own events.
/// </summary>
public class ClientListener
{
    public const int CLOSEALLWINDOW = 20005;
    public const int UI_CHAT_ACTIVE_LEVEL_UP_CANVAS = 20006;
    public const int UI_CHAT_ADD_MESSAGE = 20007;
    public const int UI_CHAT_SHOW_ITEMTIP_NOTICE = 20008;
    public const int UI_CHAT_SHOW_NAME_POP_MENU = 20009;
    public const int UI_CLICK_MOUSE = 20010;
}
