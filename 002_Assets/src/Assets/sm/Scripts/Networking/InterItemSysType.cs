/// <summary>
/// Where an item lies, as the server numbers it: the bag (0) and the keys of mItemsTypeDic (1 the guild bag),
/// the two sides of a trade, the auction house.
/// </summary>
public enum InterItemSysType
{
    SysType_GuildBag = 1,
    SysType_Other = 2,
    SysType_ThisTradeItem = 3,
    SysType_DesTradeItem = 4,
    SysType_AuctionHouse = 5,
}
