/// <summary>
/// The talk ids of the shop system's lua replies.
/// </summary>
public enum SHOP_SYSTEM_STATE
{
    FREEALL_SHOP_SYSTEM_BOOKSTORE_INFO = 1,
    FREEALL_SHOP_SYSTEM_QUICK_BUY = 2,
}
