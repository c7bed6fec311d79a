/// <summary>
/// The auction house's lua talk ids: requests (eNotify*) and their replies (eAnser*).
/// </summary>
public class Market
{
    public const int eNotifyMain = 100;
    public const int eNotifyType = 101;
    public const int eNotifyBuy = 102;
    public const int eNotifyTips = 103;
    public const int eAnserMain = 1;
    public const int eAnserType = 2;
    public const int eAnserBuy = 3;
    public const int eAnserTips = 4;
}
