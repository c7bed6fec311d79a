/// <summary>
/// The main screen's own events.
/// </summary>
public class MsgIDDefine
{
    public const int RESIZE = 20042;
    public const int SHOWAUTOSKILLBTN = 20043;
    public const int UIPLAYONE_COMMAND = 20044;
}
