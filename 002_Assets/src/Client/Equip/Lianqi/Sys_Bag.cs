/// <summary>The bag's positions: 0 up to the bag's size.</summary>
public class Sys_Bag
{
    public enum equipLimib_Pos
    {
        maxPosition = BagType.DEPOT_SIZE,
    }
}
