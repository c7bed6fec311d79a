/// <summary>
/// The lua replies under the number InterClient dispatches them with.
/// </summary>
public class ClientMsg
{
    public const int CLIENT_WINDOWTALKV2 = Cmd_s2c.cCommonLuaMsgRes;
}
