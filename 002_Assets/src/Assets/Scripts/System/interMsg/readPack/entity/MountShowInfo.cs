/*
 * Holds the numbers a mount displays as public int fields with no methods; each one reads 0 until
 * it is set.
 */
namespace InterMsg
{
    /// <summary>
    /// The attributes a mount shows.
    /// </summary>
    public class MountShowInfo
    {
        public int mAC;
        public int mAccuracy;
        public int mACMax;
        /// <summary>
        /// The Pres fields (mACPres, mCritRatePres, mHPPres, mMACPres, mMPPres) are separate ints
        /// kept beside the flat values.
        /// </summary>
        public int mACPres;
        public int mCritRate;
        public int mCritRatePres;
        public int mDC;
        public int mDCMax;
        public int mDodge;
        public int mHp;
        public int mHPPres;
        public int mLuckyValue;
        public int mMAC;
        public int mMACMax;
        public int mMACPres;
        public int mMC;
        public int mMCMax;
        public int mMp;
        public int mMPPres;
        public int mPower;
        public int mSC;
        public int mSCMax;
    }
}
