/// <summary>
/// An item's quality (InterItemDef.mQuality), white to red.
/// </summary>
public class ItemQuality
{
    public const int Default = 0;
    public const int Blue = 1;
    public const int Purple = 2;
    public const int Gold = 3;
    public const int Orange = 4;
    public const int Red = 5;
}
