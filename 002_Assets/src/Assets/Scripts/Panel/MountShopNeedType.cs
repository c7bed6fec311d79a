/// <summary>What a mount in the mount shop needs: a mount level (its param 1).</summary>
public class MountShopNeedType
{
    public const int LEVEL = 1;
}
