/// <summary>
/// The main screen's own events. The auto-path's button (1 shows it, 0 hides it) is the fly shoe's
/// (LocalMsgType.FLYSHOESTATE), offered where the path may fly instead.
/// </summary>
public class MsgIDDefine
{
    public const int RESIZE = 20070;
    public const int SHOWAUTOSKILLBTN = LocalMsgType.FLYSHOESTATE;
    public const int UIPLAYONE_COMMAND = 20072;
}
