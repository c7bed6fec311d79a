/*
 * Describes one item type as public fields and sorts type ids into kinds. Each kind test divides
 * the type id by 10000 through Kind, then matches the result against one kind or an inclusive
 * range through KindIn. IsEquipment joins several of those tests. Isshenqi instead asks the shared
 * shenqi table, which stays empty until it is filled from outside. IsPosInBag sorts slot
 * positions, not type ids.
 */
using System.Collections.Generic;

namespace InterMsg
{
    /// <summary>
    /// An item's definition (the item table the server sends on demand), and the kinds of item by type id: type id / 10000 is the kind, and an equipped kind lies at position -2 x kind (weapon 2 at -4, wing 31 at -62, mount equipment 61-64 at -122..-128, magic 80-85 at -160..-170).
    /// </summary>
    public class InterItemDef
    {
        public int HPChange;
        public int mAC;
        public int mAccuracy;
        public int mACMax;
        public int mAddCon;
        public int mAntiMagic;
        public int mAntiPoison;
        public int mCanFusion;
        public int mCanPray;
        public int mColor;
        public int mComatEffectiveness;
        public int mCostCon;
        public int mCritRate;
        public int mCritValue;
        public int mCurse;
        public int mDC;
        public int mDCMax;
        public string mDecomposeGet;
        public string mDecomposeGetNum;
        public string mDesp;
        public string mDesp2;
        public int mDoAction;
        public int mDodge;
        public int mDurationMax;
        public int mFantanPres;
        public int mFantanProb;
        public int mHoldType;
        public int mHpRecover;
        public int mIconID;
        public int mInnerID;
        public int mItemType;
        public int mLuck;
        public int mMAC;
        public int mMACMax;
        public int mMaxHp;
        public int mMaxHpPres;
        public int mMaxMp;
        public int mMaxMpPres;
        public int mMaxRefineLevel;
        public int mMC;
        public int mMCMax;
        public int mMpRecover;
        public string mName;
        public int mNeedParam;
        public int mNeedParam2;
        public int mNeedType;
        public int mNeiGong;
        public int mNextRefineAc;
        public int mNextRefineAcMax;
        public int mNextRefineDc;
        public int mNextRefineDcMax;
        public int mNextRefineHp;
        public int mNextRefineMac;
        public int mNextRefineMacMax;
        public int mNextRefineMc;
        public int mNextRefineMcMax;
        public int mNextRefineMp;
        public int mNextRefineSc;
        public int mNextRefineScMax;
        public int mNextStrongAc;
        public int mNextStrongAcMax;
        public int mNextStrongDc;
        public int mNextStrongDcMax;
        public int mNextStrongHp;
        public int mNextStrongMac;
        public int mNextStrongMacMax;
        public int mNextStrongMc;
        public int mNextStrongMcMax;
        public int mNextStrongMp;
        public int mNextStrongSc;
        public int mNextStrongScMax;
        public int mOverLay;
        public int MPChange;
        /// <summary>
        /// Starts as an empty list, so an item with no extra attributes has zero entries rather
        /// than a null field.
        /// </summary>
        public List<InterItemPlusDef> mPlusA = new List<InterItemPlusDef>();
        public int mPoisonRecover;
        public int mPrice;
        public int mQuality;
        public string mRecycle;
        public int mResourceID;
        public int mSC;
        public int mSCMax;
        public int mTeXiao;
        /// <summary>
        /// mTypeID is an instance field; the static tests below take their type id as a parameter
        /// and read no instance field.
        /// </summary>
        public int mTypeID;
        public int mXixuePres;
        public int mXixueProb;
        public int SubType;
        public int ZipNumber;
        public int ZipType;
        
                /// <summary>The artifacts' refine attributes by type id (filled from the server's artifact list).</summary>
                public static Dictionary<int, Dictionary<string, int>> shenqi = new Dictionary<int, Dictionary<string, int>>();
        
                /// <summary>
                /// Integer division truncates toward zero: 20015 gives kind 2, 619999 gives 61, and
                /// any id from -9999 to 9999 gives 0.
                /// </summary>
                static int Kind(int typeID) { return typeID / 10000; }
                /// <summary>
                /// Both ends are inclusive, so KindIn(id, 61, 64) holds for ids from 610000 to
                /// 649999.
                /// </summary>
                static bool KindIn(int typeID, int from, int to) { int k = Kind(typeID); return k >= from && k <= to; }
        
                /// <summary>Goods used as soon as they are picked up: kind 0.</summary>
                public static bool IsAutoUseGoods(int typeID) { return typeID > 0 && Kind(typeID) == 0; }
                /// <summary>Drugs, scrolls and other goods used up: kind 1.</summary>
                public static bool IsDissipative(int typeID) { return Kind(typeID) == 1; }
                /// <summary>
                /// Each test below reads one kind or one inclusive range. For example, 420001 gives
                /// kind 42, a fashion weapon, while 300000 gives kind 30, which matches none of
                /// them.
                /// </summary>
                public static bool IsWeapon(int typeID) { return Kind(typeID) == 2; }
                public static bool IsCloth(int typeID) { return Kind(typeID) == 3; }
                public static bool IsMedalItems(int typeID) { return Kind(typeID) == 12; }
                public static bool IsGemStone(int typeID) { return Kind(typeID) == 13; }
                public static bool IsSkillBook(int typeID) { return Kind(typeID) == 14; }
                /// <summary>
                /// Kinds 15 to 22, eight in all, count as this one group.
                /// </summary>
                public static bool IsYuanShenEquip(int typeID) { return KindIn(typeID, 15, 22); }
                public static bool IsWingEquip(int typeID) { return Kind(typeID) == 31; }
                public static bool IsFaBao(int typeID) { return Kind(typeID) == 32; }
                public static bool IsfashionWeapon(int typeID) { return Kind(typeID) == 42; }
                public static bool IsfashionCloth(int typeID) { return Kind(typeID) == 43; }
                public static bool IsMountEquip(int typeID) { return KindIn(typeID, 61, 64); }
                public static bool IsTrugaEquip(int typeID) { return KindIn(typeID, 70, 73); }
                public static bool IsMagicEquipment(int typeID) { return KindIn(typeID, 80, 85); }
                /// <summary>
                /// Unlike the tests above, this one ignores the kind and depends only on what
                /// shenqi holds at the moment of the call.
                /// </summary>
                public static bool Isshenqi(int typeID) { return shenqi.ContainsKey(typeID); }
        
                /// <summary>What can be worn: each kind that has an equipment position.</summary>
                public static bool IsEquipment(int typeID)
                {
                    // Kinds 2 to 12 take in weapons, clothes and medals, but gem stones (13),
                    // skill books (14), kind 32 and kind 1 are not equipment. Example: 150500
                    // gives kind 15 and passes through IsYuanShenEquip, while 130001 gives 13 and
                    // fails every test.
                    return KindIn(typeID, 2, 12) || IsYuanShenEquip(typeID) || IsWingEquip(typeID) || IsfashionWeapon(typeID) || IsfashionCloth(typeID)
                        || IsMountEquip(typeID) || IsTrugaEquip(typeID) || IsMagicEquipment(typeID);
                }
        
                /// <summary>Bag positions are 0 to 999; the depot's are 1000 on; what is worn is below 0.</summary>
                public static bool IsPosInBag(int position) { return position >= 0 && position < 1000; }
    }
}
