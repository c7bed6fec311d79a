/*
 * Holds one hunting-life entry as public fields with no behaviour; nothing checks the values, so
 * any number left unset reads 0.
 */
namespace InterMsg
{
    /// <summary>
    /// A hunting-life (monster soul) definition.
    /// </summary>
    public class InterHuntLifeDef
    {
        public int ac;
        public int accuracy;
        public int acmax;
        public int antimagic;
        public int critrate;
        public int dc;
        public int dcmax;
        public int dodge;
        public int hp;
        public int huntlifeid;
        /// <summary>
        /// The only reference-typed field here: it is null, not empty, until something assigns it.
        /// </summary>
        public string huntname;
        public int luck;
        public int mac;
        public int macmax;
        public int mc;
        public int mcmax;
        public int mp;
        public int prob;
        public int sc;
        public int scmax;
    }
}
