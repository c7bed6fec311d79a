/// <summary>The automatic equipment breakdown: where the equipment to break comes from.</summary>
public class AutoResolveEquipPanel
{
    public enum COME_FROM_TYPE
    {
        TYPE_BAG = 0,
        TYPE_DEPOT = 1,
    }
}
