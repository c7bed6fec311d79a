/// <summary>
/// The equipment positions (an equipped kind lies at -2 x kind: weapon -4, rings and bracelets -10 to -13, boots -20, medal -24, mount -122).
/// </summary>
public class EquipType
{
    public const int XT_WEAPON = -4;
    public const int XT_CLOTHING = -6;
    public const int XT_ARMET = -8;
    public const int XT_FINERY1 = -10;
    public const int XT_FINERY2 = -11;
    public const int XT_FINERY3 = -12;
    public const int XT_FINERY4 = -13;
    public const int XT_NECKLACE = -14;
    public const int XT_WAISTBAND = -16;
    public const int XT_BELT = -18;
    public const int XT_XPSHOE = -20;
    public const int XT_BADGE = -24;
    public const int XT_MOUNT = -122;
}
