/// <summary>
/// The main screen's own events.
/// </summary>
public class MsgIDDefine
{
    public const int RESIZE = 20070;
    public const int SHOWAUTOSKILLBTN = 20071;
    public const int UIPLAYONE_COMMAND = 20072;
}
