/// <summary>A special ring as the ring panel shows it: its kind, levels, skill and upgrade material, from the
/// server's ring and ring-skill information.</summary>
public class RingDetail
{
    public int ringType;
    public string ringName = string.Empty;
    public int curLevel;
    public int maxLevel;
    public int ringSkillID;
    public bool isActive;
    public bool isRedpoint;
    public string getWay = string.Empty;
    public int materialID;
    public int materialNum;
    public string curAtt = string.Empty;
    public string nextAtt = string.Empty;
    public string skillName = string.Empty;
    public string curSkillDescripe = string.Empty;
    public string nextLevel = string.Empty;
    public string upgradCondition = string.Empty;
    public string nextSkillDescripe = string.Empty;
}
