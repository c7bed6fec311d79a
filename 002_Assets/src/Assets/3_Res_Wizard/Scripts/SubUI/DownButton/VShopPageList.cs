/// <summary>
/// The pages of the VIP NPC shop.
/// </summary>
public class VShopPageList
{
    public const int VSPL_VIP_NPC_2 = 2;
}
