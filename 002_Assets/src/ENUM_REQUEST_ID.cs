/// <summary>
/// The map enter, the confirm window (32879), and the font loader's own event.
/// </summary>
public class ENUM_REQUEST_ID
{
    public const int REQUEST_ID_MAP_ENTER = Cmd_s2c.cNotifyEnterMap;
    public const int REQUEST_ID_OPEN_CONFIRMWINDOW = 32879;
    public const int REQUEST_ID_DONT_LOAD_FONT = 20036;
}
