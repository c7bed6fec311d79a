/// <summary>
/// A skill-wheel slot: what it holds (a skill or an item), its id and its icon.
/// </summary>
public class SkillSettingIconData
{
    public int id;
    public int type;
    public int iconid;
}
