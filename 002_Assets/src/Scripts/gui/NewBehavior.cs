/// <summary>
/// The main character's jobs under their other names, as the server numbers them (SkillUtil gives ANXING the
/// skills 101-299, the warrior's rows of the skill level table; TIANXIANG the 4xx, XIAOYAO the 5xx).
/// </summary>
public class NewBehavior
{
    public class MainCharacter
    {
        public enum CHARACTER_JOB { ANXING = Global.JOB_WARRIOR, TIANXIANG = Global.JOB_MAGICOR, XIAOYAO = Global.JOB_TAOIST }
    }
}
