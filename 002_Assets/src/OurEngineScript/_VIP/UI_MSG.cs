/// <summary>
/// The dialogs' own events.
/// </summary>
public class UI_MSG
{
    public const int UI_DIALOG_CLOSE = 20037;
    public const int UI_WINDOW_CLOSE = 20038;
}
