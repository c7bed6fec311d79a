/*
 * Holds a mount definition as public fields, and GetPhase derives a phase from a type id by
 * integer division: ids 1 to 10 give phase 1, 11 gives 2 and 40 gives 4, while 0 also gives 1
 * because C# division truncates toward zero, so (0 - 1) / 10 is 0.
 */
namespace InterMsg
{
    /// <summary>
    /// A mount's definition.
    /// </summary>
    public class InterMountDef
    {
        public int mAdd_ac;
        public int mAdd_ac_pres;
        public int mAdd_accuracy;
        public int mAdd_acmax;
        public int mAdd_comat_effectiveness;
        public int mAdd_crit_rate;
        public int mAdd_crit_rate_pres;
        public int mAdd_dc;
        public int mAdd_dcmax;
        public int mAdd_dodge;
        public int mAdd_hp;
        public int mAdd_hp_pres;
        public int mAdd_luck;
        public int mAdd_mac;
        public int mAdd_mac_pres;
        public int mAdd_macmax;
        public int mAdd_mc;
        public int mAdd_mcmax;
        public int mAdd_mp;
        public int mAdd_mp_pres;
        public int mAdd_sc;
        public int mAdd_sc_max;
        public int mAdd_Speed;
        public int mAdd_xuxue_pre;
        public int mAdd_xuxue_prob;
        public int mCoin_id;
        /// <summary>
        /// mDesp and mName are the only strings and stay null until assigned; every other field
        /// reads 0 when unset.
        /// </summary>
        public string mDesp;
        public string mName;
        public int mResource_id;
        public int mType_id;
        
                /// <summary>A mount's phase (1 to 4): ten levels a phase, the type id being the level.</summary>
                public static int GetPhase(int typeID) { return (typeID - 1) / 10 + 1; }
    }
}
