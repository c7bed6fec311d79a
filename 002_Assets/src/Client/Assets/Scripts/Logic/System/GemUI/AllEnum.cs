/// <summary>The jobs (Global.JOB_WARRIOR, JOB_MAGICOR, JOB_TAOIST).</summary>
public class AllEnum
{
    public enum JobType
    {
        SoldierBase = Global.JOB_WARRIOR,
        MaigcBase = Global.JOB_MAGICOR,
        ArcherBase = Global.JOB_TAOIST,
    }
}
