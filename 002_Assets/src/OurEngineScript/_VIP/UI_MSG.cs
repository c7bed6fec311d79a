/// <summary>
/// The dialogs' own events. A window's close is the new player's tips' (their start button), which the UI hub
/// hears as LocalMsgType.QUITNEWPLAYERTIPS.
/// </summary>
public class UI_MSG
{
    public const int UI_DIALOG_CLOSE = 20037;
    public const int UI_WINDOW_CLOSE = LocalMsgType.QUITNEWPLAYERTIPS;
}
