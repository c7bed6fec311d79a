/// <summary>
/// The lua replies and the map enter.
/// </summary>
public class MSG_RECV
{
    public const int MSG_UI_INFO = Cmd_s2c.cCommonLuaMsgRes;
    public const int MSG_LOGIN = Cmd_s2c.cNotifyEnterMap;
}
