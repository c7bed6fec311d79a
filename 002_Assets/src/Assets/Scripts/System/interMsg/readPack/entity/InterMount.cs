namespace InterMsg
{
    /// <summary>
    /// A mount the character owns.
    /// </summary>
    public class InterMount
    {
        /// <summary>
        /// Unset times and ids stay zero; nothing here compares them.
        /// </summary>
        public int mCreateTime;
        public int mExpireTime;
        public int mMountDefID;
        public int mMountFlag;
    }
}
