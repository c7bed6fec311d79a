namespace InterMsg
{
    /// <summary>
    /// A skill the character has learned.
    /// </summary>
    public class InterSkill
    {
        public int mExp;
        public int misactive;
        public int mLevel;
        public int mParam1;
        /// <summary>
        /// By this id, 100 to 199 are near skills (e.g. 150); IsNeedTargetSkill holds only from 200
        /// up, since 100 to 199 are excluded; 99 fits neither.
        /// </summary>
        public int mTypeID;
        public int power_add;
        
                /// <summary>The warrior's skills and the plain attack (ids 100 to 199) strike at arm's length.</summary>
                public static bool IsNearSkill(int skillType) { return skillType / 100 == 1; }
                /// <summary>Whether a skill is cast on a target (any but the close ones and the plain attack).</summary>
                public static bool IsNeedTargetSkill(int skillType) { return skillType > 100 && !IsNearSkill(skillType); }
    }
}
