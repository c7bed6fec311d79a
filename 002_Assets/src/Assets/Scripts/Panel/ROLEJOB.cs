/// <summary>
/// The jobs as the server numbers them.
/// </summary>
public class ROLEJOB
{
    public const int ZHANSHI = Global.JOB_WARRIOR;
    public const int FASHI = Global.JOB_MAGICOR;
    public const int DAOSHI = Global.JOB_TAOIST;
}
