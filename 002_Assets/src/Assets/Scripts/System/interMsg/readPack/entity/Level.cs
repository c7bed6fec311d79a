/*
 * Pairs a level with a rebirth level and orders them rebirth first. One rebirth at level 10 ranks
 * above no rebirth at level 80, because Compare reads mLevel only when the rebirth levels are
 * equal.
 */
namespace InterMsg
{
    /// <summary>
    /// A level with its rebirth (转生) level: the rebirth counts first when two are compared.
    /// </summary>
    public class Level
    {
        public int mLevel;
        public int mRebornLevel;

        public Level(int level, int rebornLevel)
        {
            SetLevel(level, rebornLevel);
        }

        public void SetLevel(int level, int rebornLevel)
        {
            mLevel = level;
            mRebornLevel = rebornLevel;
        }

        static int Compare(Level a, Level b)
        {
            if (a.mRebornLevel != b.mRebornLevel)
            {
                return a.mRebornLevel.CompareTo(b.mRebornLevel);
            }
            return a.mLevel.CompareTo(b.mLevel);
        }

        /// <summary>
        /// No == operator is defined, so == still compares references, while two equal levels give
        /// true for both &lt;= and &gt;=.
        /// </summary>
        public static bool operator <(Level a, Level b) { return Compare(a, b) < 0; }
        public static bool operator >(Level a, Level b) { return Compare(a, b) > 0; }
        public static bool operator <=(Level a, Level b) { return Compare(a, b) <= 0; }
        public static bool operator >=(Level a, Level b) { return Compare(a, b) >= 0; }

        public override string ToString()
        {
            // Rebirth 2 at level 50 gives 2转50级; a rebirth of 0 or less shows only 50级.
            return mRebornLevel > 0 ? mRebornLevel + "转" + mLevel + "级" : mLevel + "级";
        }
    }
}
