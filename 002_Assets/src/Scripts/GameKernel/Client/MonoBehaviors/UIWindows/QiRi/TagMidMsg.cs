/// <summary>
/// The lua replies, and the gift panel's own event.
/// </summary>
public class TagMidMsg
{
    public const int H5_RECV = Cmd_s2c.cCommonLuaMsgRes;
    public const int R_LIBAO = 20032;
}
