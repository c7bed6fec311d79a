/// <summary>The shops' currencies (Global.GetCurrencyName): gold and bound ingots.</summary>
public class StoreInfo
{
    public enum MONEY_TYPE
    {
        MT_GOLD = 19000,
        MT_LOCK_GIFT_MONEY = 19009,
    }
}
