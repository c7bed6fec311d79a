/// <summary>
/// Ids some panels listen on or send.
/// </summary>
public class UINotifyDefine
{
    public const int BSPanelMenu = Cmd_s2c.cCommonLuaMsgRes;
    public const int BuyPointGoods = Cmd_s2c.cResNpcGoodInfo;
    public const int ItemChangeNotify = 16134;
    public const int ExplainItemInfo = 20031;
}
