/// <summary>Item positions: the bag's run from 0 to where the equipment's start.</summary>
public class ItemPos
{
    public const int ITEMPOS_BAG = 0;
    public const int ITEMPOS_EQUIP = (int)BagType.DEPOT_SIZE;
}
