/// <summary>
/// The jobs as the server numbers them (none: 0).
/// </summary>
public class ENUM_JOB
{
    public const int ENUM_JOB_NONE = 0;
    public const int ENUM_JOB_WARRIOR = Global.JOB_WARRIOR;
    public const int ENUM_JOB_MAGE = Global.JOB_MAGICOR;
    public const int ENUM_JOB_TAOIST = Global.JOB_TAOIST;
}
