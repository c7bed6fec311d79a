namespace InterMsg
{
    /// <summary>
    /// A line of the guild's event log.
    /// </summary>
    public class stResGuildEventLog
    {
        public int nParam1;
        public int nTime;
        public int nType;
        /// <summary>
        /// Names stay null until set; ints start at zero.
        /// </summary>
        public string szName1;
        public string szName2;
    }
}
