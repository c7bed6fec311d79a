/*
 * Holds one training level's attributes as public int fields with no methods, so any field left
 * unset reads 0.
 */
namespace InterMsg
{
    /// <summary>
    /// The attributes of a mount training level.
    /// </summary>
    public class MountTrainAttributeInfo
    {
        public int mAC;
        public int mAccuracy;
        public int mACMax;
        public int mCritRate;
        public int mDC;
        public int mDCMax;
        public int mDodge;
        public int mHpMax;
        /// <summary>
        /// mJob and mLevel sit among the attribute values as plain ints; nothing in this class
        /// limits them to a range.
        /// </summary>
        public int mJob;
        public int mLevel;
        public int mLuckyValue;
        public int mMAC;
        public int mMACMax;
        public int mMC;
        public int mMCMax;
        public int mMpMax;
        public int mPower;
        public int mSC;
        public int mSCMax;
    }
}
