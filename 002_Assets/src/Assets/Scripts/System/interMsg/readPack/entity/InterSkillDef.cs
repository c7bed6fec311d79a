/*
 * Holds one skill's data at one level as public fields with no methods; desp and skillName start
 * null, and the ints start at 0.
 */
namespace InterMsg
{
    /// <summary>
    /// A skill's definition at one level.
    /// </summary>
    public class InterSkillDef
    {
        public string desp;
        public int skill_CD;
        public int skill_id;
        public int skill_Lv;
        public int skill_Type;
        public int skillCost;
        public string skillName;
        public int skillNeedItem;
        public int skillNeedLv;
        public int spell;
        public int spell_def;
    }
}
