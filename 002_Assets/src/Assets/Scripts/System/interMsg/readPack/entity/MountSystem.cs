namespace InterMsg
{
    /// <summary>
    /// The character's mount training: level, experience, the mount in use.
    /// </summary>
    public class MountSystem
    {
        public int mActivatedMount;
        public int mLevel;
        /// <summary>
        /// Nothing here keeps mNowExp below mNextExp.
        /// </summary>
        public int mNextExp;
        public int mNowExp;
    }
}
