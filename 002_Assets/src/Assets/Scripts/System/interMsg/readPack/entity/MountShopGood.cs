namespace InterMsg
{
    /// <summary>
    /// A good of the mount shop.
    /// </summary>
    public class MountShopGood
    {
        /// <summary>
        /// mDesp stays null until set; the ints start at zero.
        /// </summary>
        public string mDesp;
        public int mMountDefID;
        public int mNeedType;
        public int mParam1;
        public int mParam2;
        public int mPos;
    }
}
