/*
 * Holds one item's bonuses at one plus level as public int fields with no methods or checks; any
 * field left unassigned reads 0.
 */
namespace InterMsg
{
    /// <summary>
    /// An item's bonus attributes at a plus level.
    /// </summary>
    public class InterItemPlusDef
    {
        public int Accuracy;
        public int AntiMagic;
        public int AntiPosion;
        public int Dodge;
        /// <summary>
        /// Pres and Prob fields come in pairs here and below (FantanPres with FantanProb, XixuePres
        /// with XixueProb), each stored as its own independent int.
        /// </summary>
        public int FantanPres;
        public int FantanProb;
        public int HpRecover;
        public int mAC;
        public int mACMax;
        public int MaxHP;
        public int MaxHPPres;
        public int MaxMP;
        public int MaxMPPres;
        public int mComatEffectiveness;
        public int mCriteRate;
        public int mCurse;
        public int mDC;
        public int mDCMax;
        public int mItemPlusDef;
        public int mItemTypeID;
        public int mLuck;
        public int mMAC;
        public int mMACMax;
        public int mMC;
        public int mMCMax;
        /// <summary>
        /// Five numbered parameters sit beside mNeedType; the class gives them no meaning or order
        /// of its own, and all five default to 0.
        /// </summary>
        public int mNeedParam1;
        public int mNeedParam2;
        public int mNeedParam3;
        public int mNeedParam4;
        public int mNeedParam5;
        public int mNeedType;
        public int MpRecover;
        public int mSC;
        public int mSCMax;
        public int XixuePres;
        public int XixueProb;
    }
}
