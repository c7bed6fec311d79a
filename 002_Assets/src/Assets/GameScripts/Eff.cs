/// <summary>
/// A skill's effect: who casts it, which skill, its target (object or cell) and how it is shown.
/// </summary>
public class Eff
{
    public uint ownerID;
    public int skill_type;
    public string skill_name = string.Empty;
    public int paramX;
    public int paramY;
    public uint paramID;
    public int resID;
    public int skill_isBuff;
    public bool local;
    public bool playCD = true;
    public int turnDir;
    public bool IsGoodSkill;
}
