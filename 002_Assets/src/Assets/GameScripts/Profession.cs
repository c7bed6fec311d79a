/// <summary>
/// The jobs as the server numbers them.
/// </summary>
public class Profession
{
    public const int STRONGER = Global.JOB_WARRIOR;
    public const int ATTACKER = Global.JOB_MAGICOR;
    public const int ASSASIN = Global.JOB_TAOIST;
}
