/// <summary>
/// The skill ids that the battle code tests. 106 and 107 are the two skills that are switched on and off
/// (the hook attacks with them while their buff is on); the ids that nothing here tells are numbered from
/// 9001, past the game's skills, so that they match no skill until the real ids are known.
/// </summary>
public partial class Skill
{
    public const int METEORITE_1ST = 106;
    public const int METEORITE_1ST_ASSASIN = 107;
    public const int PROMOTE_LEVEL = 9001;
    public const int CHANGING_EFFECT = 9002;
    public const int AUTO_FIND_WAY = 9003;
    public const int EVILKILLER = 9004;
    public const int BASE_HP_BUFF = 9005;
    public const int FUCHIHUANXING = 9006;
    public const int CRITICAL_STRIKE = 9007;

    public enum SkillID
    {
        SKILL_XINGCHENGHUIJIEGAN = 9101,
        SKILL_HUSHENBING = 9102,
        SKILL_BIZHENTU = 9103,
        SKILL_HUANHU = 9104,
        SKILL_KOUYUYIN = 9105,
        SKILL_NIXUEJIAN = 9106,
        SKILL_QIANKUNMO = 9107,
        SKILL_TIANFU = 9108,
    }

    public enum SkillType
    {
        PASSIVE = 0,
        ACTIVE = 1,
    }
}
