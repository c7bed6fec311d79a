/// <summary>
/// The main character's jobs under their other names, as the server numbers them.
/// </summary>
public class NewBehavior
{
    public class MainCharacter
    {
        public enum CHARACTER_JOB { TIANXIANG = Global.JOB_WARRIOR, XIAOYAO = Global.JOB_MAGICOR, ANXING = Global.JOB_TAOIST }
    }
}
