/// <summary>
/// The consignment's job limits, as the server numbers the jobs.
/// </summary>
public class ServiceEnum
{
    public enum ConsignVocationLimit { PHYSICIANS = Global.JOB_WARRIOR, MAGICIAN = Global.JOB_MAGICOR, TAOISM = Global.JOB_TAOIST }
}
