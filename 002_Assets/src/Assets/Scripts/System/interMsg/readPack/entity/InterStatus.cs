namespace InterMsg
{
    /// <summary>
    /// A status (buff) on a ghost: its id, duration and parameter.
    /// </summary>
    public class InterStatus
    {
        /// <summary>
        /// Unset fields stay zero; nothing here counts dura down.
        /// </summary>
        public int dura;
        public int id;
        public int param;
    }
}
