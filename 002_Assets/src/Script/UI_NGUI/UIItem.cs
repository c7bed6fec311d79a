/*
 * Static helpers and two NGUI components for the item screens, all built on the main character's
 * item dictionary and the item definition table (mItemDesp2) held by Global.mInterClient. ItemUtil
 * counts stacked items, clears new-item flags by position range, and compares a candidate's power
 * and level needs against what is equipped. It also checks job, sex and quick-use rules, copies
 * items, and opens the split, destroy and discard dialogs that send requests back through
 * mInterClient. SelectNumberPanel is a count chooser: it is instantiated and filled by Create, set
 * up by Unity's Start, and reports the chosen count through a callback. SliderShower animates a
 * slider from empty to full once Restart is called.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
using DG.Tweening;

/// <summary>
/// Stateless. Every member reads Global.mInterClient, so it needs the client, its main character
/// and the definition table to be loaded first.
/// </summary>
public class ItemUtil
{
    /// <summary>
    /// Adds up mZipNum, the stack size, over all items of typeId whose position is in the half-open
    /// range 0 to 74. For example, stacks of 20 and 5 at positions 3 and 40 give 25, and a stack at
    /// position 1005 is not counted.
    /// </summary>
    public static int CountItemNumber(int typeId)
    {
        int itemNum = 0;

        // Locking the dictionary keeps the loop from running alongside other code that locks the
        // same object.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (InterMsg.InterItem interItem in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                if (interItem.mTypeID == typeId && interItem.mPosition >= 0 && interItem.mPosition < 75)
                {
                    itemNum += interItem.mZipNum;
                }
            }
        }

        return itemNum;
    }
    /// <summary>
    /// 将所有背包中的物品 NewTip 设为0
    /// </summary>
    public static void ClearAllNewTipBag()
    {
        ClearAllNewTip(0, 100);
    }
    /// <summary>
    /// 将所有仓库中的物品 NewTip设为0
    /// </summary>
    public static void ClearAllNewTipStorage()
    {
        ClearAllNewTip(1000, 2000);
    }
    /// <summary>
    /// The range is half-open, so leftValue is included and rightValue is not. The bag wrapper
    /// covers positions 0 to 99 and the storage wrapper covers 1000 to 1999. Only mIsNewGet
    /// changes, and items outside the range keep their flag.
    /// </summary>
    private static void ClearAllNewTip(int leftValue, int rightValue)
    {
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (InterMsg.InterItem interItem in Global.mInterClient.mMainCharacter.mItems.Values)
            {
                if (interItem.mPosition >= leftValue && interItem.mPosition < rightValue)
                {
                    interItem.mIsNewGet = false;
                }
            }
        }
    }
    /// <summary>
    /// 通过比较背包物品战力和身上物品战力来确定显示
    /// </summary>
    /// <param name="interItem"></param>
    /// <returns></returns>
    public static int CheckItemPower(InterMsg.InterItem interItem)
    {

        // Each array gets four values from the definition last read by GetPowerByJob: AC, ACMax,
        // MAC and MACMax. They are used only to break a tie. The method returns 0 when the
        // equipped piece is stronger, 1 when the candidate is stronger and 2 when both are equal.
        int[] roleTemp = new int[4];
        int[] itemTemp = new int[4];
        // When nothing is equipped in the matching slot, bodyPower is 0 and roleTemp stays all
        // zeros. Any candidate with positive power then returns 1.
        int bodyPower = GetRolePower(interItem.mTypeID, roleTemp);

        // The candidate is measured by its own required job. A required job of 0 makes
        // GetPowerByJob fall back to the main character's job.
        int needJob = Global.mInterClient.mItemDesp2[interItem.mTypeID].mNeedType;
        int itemPower = GetPowerByJob(needJob,
            Global.mInterClient.mItemDesp2[interItem.mTypeID],
            itemTemp);
        if (bodyPower > itemPower)
        { /*绿色*/
            return 0;
        }
        else if (bodyPower < itemPower)
        {/*红色*/
            return 1;
        }
        else
        {
            // Tie-break on the summed defence values. For example, with equal power 30, an
            // equipped sum of 5+8+0+0=13 and a candidate sum of 6+9+0+0=15 return 1.
            bodyPower = 0;
            itemPower = 0;
            for (int i = 0; i < 4; i++)
            {
                bodyPower += roleTemp[i];
                itemPower += itemTemp[i];
            }
            if (bodyPower != itemPower)
                return bodyPower > itemPower ? 0 : 1;
            return 2;//都一样
        }
    }
    /// <summary>
    /// 获得玩家身上装备战力
    /// </summary>
    /// <param name="typeid"></param>
    /// <returns></returns>
    private static int GetRolePower(int typeid, int[] otherAttrs)
    {
        // Looks up the equipped item for the candidate's category through the negative slot keys
        // from GetGoodTypeKey, then measures it with the main character's job.
        int k1 = 0, k2 = 0;
        int typekey = typeid;
        // A key of 0 means the category has no slot, so that branch finds nothing.
        GetGoodTypeKey(typekey, out k1, out k2);
        int dc1 = 0, dc2 = 0;
        //判断是不是武器
        if (typekey / 10000 == 5 || typekey / 10000 == 6)
        {
            // Categories 5 and 6 have two slots. Each filled slot is measured, and an empty slot
            // counts as 0.
            if (k1 != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(k1))
            {
                int itemsearch = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[k1])).mTypeID;
                dc1 = GetPowerByJob(Global.mInterClient.mMainCharacter.mJob,
                    Global.mInterClient.mItemDesp2[itemsearch],
                    otherAttrs);
            }
            if (k2 != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(k2))
            {
                int itemsearch2 = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[k2])).mTypeID;
                dc2 = GetPowerByJob(Global.mInterClient.mMainCharacter.mJob,
                    Global.mInterClient.mItemDesp2[itemsearch2],
                    otherAttrs);
            }
            // The smaller of the two is returned. If one slot is empty its 0 wins, so a candidate
            // compares against an empty slot.
            if (dc1 < dc2)
                return dc1;
            return dc2;
        }
        else
        {
            if (k1 != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(k1))
            {
                int dcitem = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[k1])).mTypeID;
                dc1 = GetPowerByJob(Global.mInterClient.mMainCharacter.mJob,
                    Global.mInterClient.mItemDesp2[dcitem],
                    otherAttrs);
                return dc1;
            }
            else
            {
                // No equipped item in the single slot: power 0, and otherAttrs is left untouched.
                return 0;
            }

        }
    }
    /// <summary>
    /// 根据职业来计算战力
    /// </summary>
    /// <param name="job"></param>
    /// <param name="interItemdef"></param>
    /// <returns></returns>
    private static int GetPowerByJob(int job, InterMsg.InterItemDef interItemdef, int[] otherAttrs)
    {
        // A job of 0 is replaced by the main character's job.
        int nType = job;
        if (nType == 0)
            nType = Global.mInterClient.mMainCharacter.mJob;

        // otherAttrs is filled before the switch, so the defence values are set even when the
        // method returns 0.
        otherAttrs[0] = interItemdef.mAC;
        otherAttrs[1] = interItemdef.mACMax;
        otherAttrs[2] = interItemdef.mMAC;
        otherAttrs[3] = interItemdef.mMACMax;

        // Jobs 100, 101 and 102 select mDCMax, mMCMax and mSCMax. Any other job gives power 0.
        switch (nType)
        {
            case 100:
                return interItemdef.mDCMax;
            case 101:
                return interItemdef.mMCMax;
            case 102:
                return interItemdef.mSCMax;
        }
        return 0;
    }
    /// <summary>
    /// 对比部位装备的等级
    /// </summary>
    /// <param name="interItemTypeID"></param>
    /// <param name="targetlv1"></param>
    /// <param name="targetlv2"></param>
    public static void GetRoleItemLv(int interItemTypeID, out int targetlv1, out int targetlv2)
    {
        // Reports the mNeedParam / mNeedParam2 pair of the equipped item in the slot the candidate
        // would use. Both values pass through TrugaEquipParse.
        int k1 = 0, k2 = 0;
        int chooseKey = 0;
        int typekey = interItemTypeID;
        GetGoodTypeKey(typekey, out k1, out k2);
        int dc1 = 0, dc2 = 0;
        int t2 = 0, t4 = 0;
        // With two slots, the slot with the lower mNeedParam2 is chosen, then the one with the
        // lower mNeedParam. A full tie picks k1. An empty slot counts as 0/0, so with k1 at 40/1
        // and k2 empty, t2 > t4 chooses k2. It then falls through to int.MinValue below.
        if (typekey / 10000 == 5 || typekey / 10000 == 6)
        {
            if (k1 != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(k1))
            {
                int itemsearch = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[k1])).mTypeID;
                dc1 = Global.mInterClient.mItemDesp2[itemsearch].mNeedParam;
                t2 = Global.mInterClient.mItemDesp2[itemsearch].mNeedParam2;
                TrugaEquipParse(itemsearch, ref dc1, ref t2);
            }
            if (k2 != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(k2))
            {
                int itemsearch2 = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[k2])).mTypeID;
                dc2 = Global.mInterClient.mItemDesp2[itemsearch2].mNeedParam;
                t4 = Global.mInterClient.mItemDesp2[itemsearch2].mNeedParam2;
                TrugaEquipParse(itemsearch2, ref dc2, ref t4);
            }
            // Example: k1 at 40/1 and k2 at 35/1 tie on t, and dc1 > dc2 selects k2, so the output
            // is 35/1.
            if (t2 < t4)
            {
                chooseKey = k1;
            }
            else if (t2 == t4)
            {
                if (dc1 <= dc2)
                    chooseKey = k1;
                else
                    chooseKey = k2;
            }
            else
            {
                chooseKey = k2;
            }
        }
        else
        {
            if (k1 != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(k1))
            {
                int dcitem = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[k1])).mTypeID;
                dc1 = Global.mInterClient.mItemDesp2[dcitem].mNeedParam;
                chooseKey = k1;
            }
        }

        // The chosen slot is read again so the outputs come from exactly one item.
        if (chooseKey != 0 && Global.mInterClient.mMainCharacter.mItems.ContainsKey(chooseKey))
        {
            int dcitem = ((InterMsg.InterItem)(Global.mInterClient.mMainCharacter.mItems[chooseKey])).mTypeID;
            targetlv1 = Global.mInterClient.mItemDesp2[dcitem].mNeedParam;
            targetlv2 = Global.mInterClient.mItemDesp2[dcitem].mNeedParam2;
            TrugaEquipParse(dcitem, ref targetlv1, ref targetlv2);
        }
        else
        {
            // The outputs are 0/0 when the category has no slot, and int.MinValue for both when a
            // slot exists but holds no item.
            if ((k1 == 0) && (k2 == 0))
            {
                targetlv1 = 0;
                targetlv2 = 0;
            }
            else
            {
                targetlv1 = int.MinValue;
                targetlv2 = int.MinValue;
            }
        }
    }

    /// <summary>
    /// Matching equipment is reported as 999/999. Otherwise the values passed in come back
    /// unchanged.
    /// </summary>
    public static void TrugaEquipParse(int typeId,ref int targetlv1, ref int targetlv2)
    {
        if (InterMsg.InterItemDef.IsTrugaEquip(typeId))
        {
            targetlv1 = 999; targetlv2 = 999;

        }
    }
    /// <summary>
    /// The category is typeId / 10000.
    /// </summary>
    private static void GetGoodTypeKey(int typeId, out int key, out int key2)
    {
        int gType = typeId / 10000;
        switch (gType)
        {
            case 2:
            case 3:
            case 4:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 19:
            case 20:
            case 21:
            case 22:
            case 23:
            case 24:
            case 31:
            case 61:
            case 62:
            case 63:
            case 64:
            case 70:
            case 71:
            case 72:
            case 73:
            case 80:
            case 81:
            case 82:
            case 83:
            case 84:
            case 85:
            case 42:
            case 43:

                // Single-slot categories map to -(category*2). For example, typeId 30123 is
                // category 3, giving key -6, and category 61 gives -122.
                key = -(typeId / 10000 * 2);
                key2 = 0;
                break;
            // The two-slot categories each get a pair of keys. Both are 0 for unlisted categories.
            case 5:
                key = -10;
                key2 = -11;
                break;
            case 6:
                key = -12;
                key2 = -13;
                break;
            default:
                key = 0;
                key2 = 0;
                break;
        }
    }

    public static void SetEquipPowerTitle(EquipSpr equipSpr, bool vaildJob = true)
    {
        // EquipTitleInit(-1) is used for the wrong job and for non-equipment. Otherwise the title
        // takes CheckItemPower's 0, 1 or 2.
        if (!vaildJob)
        {
            equipSpr.EquipTitleInit(-1);
            return;
        }
        InterMsg.InterItem nn = equipSpr.it;
        if (!InterMsg.InterItemDef.IsEquipment(nn.mTypeID))
        {
            equipSpr.EquipTitleInit(-1);
            return;
        }
        // A missing definition logs an error and leaves the title as it was, without calling
        // EquipTitleInit.
        if (!Global.mInterClient.mItemDesp2.ContainsKey(nn.mTypeID))
        {
            Debug.LogError("can not find typeID--> " + nn.mTypeID);
            return;
        }
        equipSpr.EquipTitleInit(CheckItemPower(nn));
    }
    /// <summary>
    /// 通过传入装备条件来判断穿与不穿是否提示红叉
    /// </summary>
    /// <param name="equipSpr"></param>
    /// <param name="vaildJob"></param>
    public static void SetEquipIsVaildJob(EquipSpr equipSpr, bool vaildJob = true)
    {
        // The flag passed on is the inverse of vaildJob, so false marks the item as not usable by
        // this job.
        if (!vaildJob)
        {
            equipSpr.SetGoodsIsBelongMyJob(true);
        }
        else
        {
            equipSpr.SetGoodsIsBelongMyJob(false);
        }
    }

    public static void SetItemEffect(EquipSpr espr)
    {
        // The item's quality picks the effect sprite through EquipUtil.
        int color = Global.mInterClient.mItemDesp2[espr.it.mTypeID].mQuality;
        string spriteName = EquipUtil.GetEffectColorName(color);
        espr.ItemEffectTex.spriteName = spriteName;
    }

    #region 检查物品是否可使用、是否可以设置模板在快捷栏上

    /// <summary>
    /// 是否可以“快捷使用”
    /// </summary>
    /// <returns></returns>
    public static bool CanOneKeyUse(int type_id)
    {
        // Returns false before touching the table if the client or table is missing.
        if (Global.mInterClient == null || Global.mInterClient.mItemDesp2 == null)
        {
            return false;
        }

        // Equipment is never quick-used. mDoAction values 2 and 3 allow quick use, and 1 and 3
        // allow placing on the bar, so 3 allows both.
        if (!InterMsg.InterItemDef.IsEquipment(type_id))//装备不可以 快捷用
            if (Global.mInterClient.mItemDesp2.ContainsKey(type_id))
            {

                int action = Global.mInterClient.mItemDesp2[type_id].mDoAction;
                if (action == 2 || action == 3)
                    return true;
            }

        return false;
    }
    /// <summary>
    /// 能否将道具设在快捷栏上
    /// </summary>
    /// <param name="type_id"></param>
    /// <returns></returns>
    public static bool CanSettingRoatry(int type_id)
    {
        // Same rule as CanOneKeyUse, with the null checks folded into the condition.
        if (!InterMsg.InterItemDef.IsEquipment(type_id))//装备不可以 快捷用
            if (Global.mInterClient != null && Global.mInterClient.mItemDesp2 != null && Global.mInterClient.mItemDesp2.ContainsKey(type_id))
            {
                int action = Global.mInterClient.mItemDesp2[type_id].mDoAction;
                //可设在快捷栏上者
                if (action == 1 || action == 3)
                    return true;
            }

        return false;
    }
    #endregion
    static public int GetDepotMaxNum()
    {
        // Capacity is a base of 1074 plus the character's mDepotSlotAdd.
        return 1074 + Global.mInterClient.mMainCharacter.mDepotSlotAdd;
    }
    /// <summary>
    /// 检测职业
    /// </summary>
    /// <param name="mTypeID"></param>
    /// <returns>true 可用职业   false非自已职业</returns>
    public static bool IsValidJob(int mTypeID)
    {
        // An unknown type is invalid. A required job of 0 is valid for every job.
        if (!Global.mInterClient.mItemDesp2.ContainsKey(mTypeID))
            return false;

        if (Global.mInterClient.mItemDesp2[mTypeID].mNeedType != 0 && Global.mInterClient.mItemDesp2[mTypeID].mNeedType != Global.mInterClient.mMainCharacter.mJob)
        {
            return false;
        }
        return true;
    }

    /// <summary>
    /// 判断物品性别,是否衣服也是需要判断的
    /// </summary>
    /// <param name="mTypeID"></param>
    /// <returns>true 可用性别   false非自已性别</returns>
    public static bool IsValidSex(int mTypeID)
    {
        // A sex of 0 from GetGoodsSex means no restriction. Any other value must equal mGender.
        int sex = GetGoodsSex(mTypeID);
        if (sex != 0)
            if (sex != Global.mInterClient.mMainCharacter.mGender)
                return false;

        return true;
    }
    /// <summary>
    /// 取装备性别
    /// </summary>
    /// <param name="mTypeID"></param>
    /// <returns></returns>
    public static int GetGoodsSex(int mTypeID)
    {
        // Only clothes carry a sex. Resource IDs 1 to 999 give 200 and IDs above 1000 give 201.
        // Resource 0 and exactly 1000 give 0.
        if (InterMsg.InterItemDef.IsCloth(mTypeID))
        {
            int resouceID = Global.mInterClient.mItemDesp2[mTypeID].mResourceID;
            if (resouceID < 1000 && resouceID != 0)
            {
                return 200;
            }
            else if (resouceID > 1000)
            {
                return 201;
            }
        }
        return 0;
    }

    public static InterMsg.InterItem CloneItem(InterMsg.InterItem proto)
    {
        // The new item receives only the fields listed. Others such as mPosition, mZipNum and
        // mIsNewGet keep whatever the InterItem constructor gives them. A null input returns null.
        if (proto != null)
        {
            InterMsg.InterItem item = new InterMsg.InterItem
            {
                mTypeID = proto.mTypeID,
                mLuck = proto.mLuck,

                mDuraMax = proto.mDuraMax,
                mDuration = proto.mDuration,
                mItemFlags = proto.mItemFlags,
                mAddAC = proto.mAddAC,
                mAddMAC = proto.mAddMAC,
                mAddDC = proto.mAddDC,
                mAddMC = proto.mAddMC,
                mAddSC = proto.mAddSC,
                mProtect = proto.mProtect,
                mAddHp = proto.mAddHp,
                mAddMp = proto.mAddMp,
                mCritRate = proto.mCritRate,
                mUpgradeCount = proto.mUpgradeCount,
                mCurUpgradCount = proto.mCurUpgradCount,
                mMaxUpgradeCount = proto.mMaxUpgradeCount,
                mStrongHp = proto.mStrongHp,
                mStrongMp = proto.mStrongMp,
                mStrongAc = proto.mStrongAc,
                mStrongAcMax = proto.mStrongAcMax,
                mStrongMac = proto.mStrongMac,
                mStrongMacMax = proto.mStrongMacMax,
                mStrongDc = proto.mStrongDc,
                mStrongDcMax = proto.mStrongDcMax,
                mStrongMc = proto.mStrongMc,
                mStrongMcMax = proto.mStrongMcMax,
                mStrongSc = proto.mStrongSc,
                mStrongScMax = proto.mStrongScMax,
                mNextStrongHp = proto.mNextStrongHp,
                mNextStrongMp = proto.mNextStrongMp,
                mNextStrongAc = proto.mNextStrongAc,
                mNextStrongAcMax = proto.mNextStrongAcMax,
                mNextStrongMac = proto.mNextStrongMac,
                mNextStrongMacMax = proto.mNextStrongMacMax,
                mNextStrongDc = proto.mNextStrongDc,
                mNextStrongDcMax = proto.mNextStrongDcMax,
                mNextStrongMc = proto.mNextStrongMc,
                mNextStrongMcMax = proto.mNextStrongMcMax,
                mNextStrongSc = proto.mNextStrongSc,
                mNextStrongScMax = proto.mNextStrongScMax,

                mSpiritLevel = proto.mSpiritLevel,
                mMaxSpiritLevel = proto.mMaxSpiritLevel,
                mRefineHp = proto.mRefineHp,
                mRefineMp = proto.mRefineMp,
                mRefineAc = proto.mRefineAc,
                mRefineAcMax = proto.mRefineAcMax,
                mRefineMac = proto.mRefineMac,
                mRefineMacMax = proto.mRefineMacMax,
                mRefineDc = proto.mRefineDc,
                mRefineDcMax = proto.mRefineDcMax,
                mRefineMc = proto.mRefineMc,
                mRefineMcMax = proto.mRefineMcMax,
                mRefineSc = proto.mRefineSc,
                mRefineScMax = proto.mRefineScMax,
                mNextRefineHp = proto.mNextRefineHp,
                mNextRefineMp = proto.mNextRefineMp,
                mNextRefineAc = proto.mNextRefineAc,
                mNextRefineAcMax = proto.mNextRefineAcMax,
                mNextRefineMac = proto.mNextRefineMac,
                mNextRefineMacMax = proto.mNextRefineMacMax,
                mNextRefineDc = proto.mNextRefineDc,
                mNextRefineDcMax = proto.mNextRefineDcMax,
                mNextRefineMc = proto.mNextRefineMc,
                mNextRefineMcMax = proto.mNextRefineMcMax,
                mNextRefineSc = proto.mNextRefineSc,
                mNextRefineScMax = proto.mNextRefineScMax,

                mPrayLevel = proto.mPrayLevel,
                mCurPrayCount1 = proto.mCurPrayCount1,
                mCurPrayCount2 = proto.mCurPrayCount2,
                mCurPrayCount3 = proto.mCurPrayCount3,
                mCurPrayCount4 = proto.mCurPrayCount4,
                mCurPrayCount5 = proto.mCurPrayCount5,
                mMaxPrayCount = proto.mMaxPrayCount,
                mPrayHp = proto.mPrayHp,
                mPrayAc = proto.mPrayAc,
                mPrayAcMax = proto.mPrayAcMax,
                mPrayMac = proto.mPrayMac,
                mPrayMacMax = proto.mPrayMacMax,
                mPrayReduceCrit = proto.mPrayReduceCrit,
                mPrayReduceCritPrec = proto.mPrayReduceCritPrec,
                mPrayDc = proto.mPrayDc,
                mPrayDcMax = proto.mPrayDcMax,
                mPrayMc = proto.mPrayMc,
                mPrayMcMax = proto.mPrayMcMax,
                mPraySc = proto.mPraySc,
                mPrayScMax = proto.mPrayScMax
            };
            return item;
        }
        else
        {
            return null;
        }
    }

    /// <summary>
    ///  宝石从130000 - 139999
    /// </summary>
    /// <param name="typeId"></param>
    /// <returns></returns>
    public static bool IsGem(int typeId)
    {
        // Inclusive on both ends.
        return (130000 <= typeId && typeId <= 139999);
    }

    public static string GetItemTypeName(int itemType)
    {
        // Maps type codes 1 to 29 to display labels. Any other code gets the fallback label.
        string itemTypeName = "";
        switch (itemType)
        {
            case 1:
                itemTypeName = "道具";
                break;
            case 2:
                itemTypeName = "药品";
                break;
            case 3:
                itemTypeName = "材料";
                break;
            case 4:
                itemTypeName = "神符";
                break;
            case 5:
                itemTypeName = "神盾";
                break;
            case 6:
                itemTypeName = "神剑";
                break;
            case 7:
                itemTypeName = "神珠";
                break;
            case 8:
                itemTypeName = "武器";
                break;
            case 9:
                itemTypeName = "衣服";
                break;
            case 10:
                itemTypeName = "护腕";
                break;
            case 11:
                itemTypeName = "戒指";
                break;
            case 12:
                itemTypeName = "腰带";
                break;
            case 13:
                itemTypeName = "鞋子";
                break;
            case 14:
                itemTypeName = "项链";
                break;
            case 15:
                itemTypeName = "头盔";
                break;
            case 16:
                itemTypeName = "面甲";
                break;
            case 17:
                itemTypeName = "肩甲";
                break;
            case 18:
                itemTypeName = "护膝";
                break;
            case 19:
                itemTypeName = "足饰";
                break;
            case 20:
                itemTypeName = "勋章";
                break;
            case 21:
                itemTypeName = "矿石";
                break;
            case 22:
                itemTypeName = "技能书";
                break;
            case 23:
                itemTypeName = "魔冠";
                break;
            case 24:
                itemTypeName = "魔巾";
                break;
            case 25:
                itemTypeName = "魔镜";
                break;
            case 26:
                itemTypeName = "魔链";
                break;
            case 27:
                itemTypeName = "魔玉";
                break;
            case 28:
                itemTypeName = "魔鼓";
                break;
	    case 29:
                itemTypeName = "魂石";
                break;
            default:
                itemTypeName = "其他";
                break;
        }
        return itemTypeName;
    }

    public static void DivideItem(InterMsg.InterItem item, Transform parentPanel)
    {
        if (item == null) return;
        // Stacks of 2 or fewer split off 1 at once without a dialog.
        if (item.mZipNum <= 2)
        {
            Global.mInterClient.DivideItem(item.mPosition, 1);
        }
        else
        {
            // For larger stacks the dialog is loaded asynchronously. Its maximum is mZipNum-1 and
            // its start value is 1, so at least one item stays in the original stack. A stack of
            // 10 allows 1 to 9.
            InterMsg.InterItemDef info = Global.mInterClient.mItemDesp2[item.mTypeID];
            int color = info.mQuality;
            // The name is wrapped in the quality colour code and NGUI's "[-]" closing tag.
            string name = EquipUtil.GetEffectColorCode(color) + info.mName + "[-]";
            string str = Global.ASSERT_PATH + "selectnumberpanel.winner";
            Global.netload.LoadResource(str, delegate(object retValue, object param)
            {
                SelectNumberPanel.Create(((GameObject)retValue).GetComponent<SelectNumberPanel>(), "拆分物品", "选择数量", item.mZipNum-1, 1,
                    EquipUtil.GetEffectColorName(color), name, parentPanel, delegate(int num)
                    { DivideCallBack(num, item); });
            },null, false);
        }
    }

    private static void DivideCallBack(int number, InterMsg.InterItem item)
    {
        // item.mPosition is read when the player confirms, not when the dialog opened.
        Global.mInterClient.DivideItem(item.mPosition, number);
    }


    public static void ShowItem(InterMsg.InterItem item)
    {
        if (item == null)
            return;
        string str = null;
        // Locked while reading the definition table. If the type is missing, str stays null and
        // the chat window opens with a null name.
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
            {
                InterMsg.InterItemDef info = Global.mInterClient.mItemDesp2[item.mTypeID];
                // The token has the form "##position,name##".
                str = "##" + item.mPosition + "," + info.mName + "##";
            }
        }
        Dictionary<string, string> dict = new Dictionary<string, string>();
        dict["way"] = "展示";
        dict["name"] = str;
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, dict));
    }
    //实际销毁物品
    public static void DestroyItem(InterMsg.InterItem item)
    {
        if (item == null)
            return;

        ConfirmWindowParam param;
        param = new ConfirmWindowParam();
        param.text = "[beb3a7]物品销毁将永久消失，不可找回，\n是否继续销毁该物品？[-]";
        // The request is sent only when the player confirms. Cancelling does nothing.
        param.clickbutton = delegate(bool ok)
        {
            //点击了确认
            if (ok == true)
                Global.mInterClient.DestoryItem(item.mPosition, item.mTypeID);
        };
        MsgDispatch.SendMsg(EventID.OPEN_CONFIRM_WINDOW, param, false);
    }
    //丢弃物品
    public static void DiscardItem(InterMsg.InterItem item)
    {
        // Items with bit 0 of mItemFlags set are refused with an alert, and no dialog opens.
        if ((1 & item.mItemFlags) != 0)
        {
            Global.Alert("亲，绑定物品不能丢弃哦！");
            return;
        }

        ConfirmWindowParam param;
        param = new ConfirmWindowParam();
        param.text = "[beb3a7]是否丢弃物品？[-]";
        param.clickbutton = delegate(bool ok)
        {
            if (ok)
                Global.mInterClient.DropItem(item.mPosition, item.mTypeID);
        };
        param.windowTitle = "确认提示";
        param.needSelelctTipControl = true;
        // The confirm window receives the key "EquipDiscard" along with needSelelctTipControl.
        param.selectKey = "EquipDiscard";
        MsgDispatch.SendMsg(EventID.OPEN_CONFIRM_WINDOW, param, false);
    }
    /// <summary>
    /// 找拥有者
    /// </summary>
    /// <param name="item"></param>
    /// <param name="owner"></param>
    public static bool FindOwner(InterMsg.InterItem item, out  InterMsg.InterGhost owner, out bool isMain)
    {
        // owner and isMain are set to defaults first, so callers get null and false on every
        // failing path.
        owner = null;
        isMain = false;
        if (item != null)
        {
            // The main character is checked first, and only that match sets isMain. Matching uses
            // the dictionary's value equality.
            if (Global.mInterClient.mMainCharacter.mItems.ContainsValue(item))
            {
                owner = Global.mInterClient.mMainCharacter;
                isMain = true;
                return true;
            }
            else
            {
                // The minimap ghosts' mInfoItems are scanned next. The first ghost holding the
                // item is returned.
                foreach (InterMsg.InterGhost ghost in Global.mInterClient.mMap.mMiniGhosts.Values)
                {
                    if (ghost.mInfoItems.ContainsValue(item))
                    {
                        owner = ghost;
                        return true;
                    }
                }
            }
        }
        return false;
    }
}
/// <summary>
/// Create instantiates and fills the panel. Unity runs Start later, which sizes the slider from
/// maxNumber and loads the icon. OnAdd, OnCut and the slider keep the count between 1 and
/// maxNumber. OnEnter passes the count to the callback and destroys the panel.
/// </summary>
public class SelectNumberPanel : MonoBehaviour
{
    public delegate void OnEnterCallBack(int number);

    public UILabel title;
    public UILabel descption;
    public UILabel number;
    public UILabel GoodName;
    public UITexture itemIcon;
    public UISprite itemEffect;
    public UISlider slider;
    public GameObject isShowVcion;
    public UISprite vcionIcon;
    public UISprite suoIcon;
    public UILabel vcionNmber;
    public UISprite vcionIcon2;
    public UISprite suoIcon2;
    public UILabel vcionTotal;
    public Shader iconShader;

    /// <summary>
    /// The unit price shown in the price row. The total shown is the unit price times nowNumber.
    /// </summary>
    private int nowVcionNumber;
    private int nowNumber;
    private int maxNumber;
    private OnEnterCallBack CALLBACK;
    /// <summary>
    /// Used to load the icon in Start. It stays 0 when a texture is passed to Create.
    /// </summary>
    int curItemID = 0;

    public static SelectNumberPanel Create(SelectNumberPanel panelResource,
        string title, string descption, int maxNumber, int nowNumber, string effectColor, string goodName, Transform tran, OnEnterCallBack callBack, UITexture Tex = null,
        bool isShowPrice = false, int priceType = 0, int vcionNumber = 0, int itemID = 0)
    {
        // All fields are set here, before Start runs, so Start can rely on maxNumber and
        // curItemID.
        SelectNumberPanel p = Instantiate(panelResource) as SelectNumberPanel;
        p.title.text = title;
        p.descption.text = descption;
        p.maxNumber = maxNumber;
        p.nowNumber = nowNumber;
        // With no texture given, the icon keeps AutoRelease on and is loaded later by itemID. With
        // a texture, it shares the caller's texture and AutoRelease is turned off.
        if (Tex == null)
        {
            p.itemIcon.AutoRelease = true;
            p.curItemID = itemID;
        }
        else
        {
            p.itemIcon.AutoRelease = false;
            p.itemIcon.mainTexture = Tex.mainTexture;
        }
        p.itemIcon.width = Equip.nIconSizeW;
        p.itemIcon.height = Equip.nIconSizeH;
        p.itemEffect.spriteName = effectColor;
        p.GoodName.text = goodName;
        // With a parent, the panel is placed at that parent's world position. Otherwise it goes
        // under the global Windows object at the world origin. The scale is reset after
        // reparenting.
        if (tran != null)
        {
            p.transform.parent = tran;
            p.transform.position = tran.position;
        }
        else
        {
            p.transform.parent = Global.uiMsgReceive.Windows.transform;
            p.transform.position = Vector3.zero;
        }
        p.transform.localScale = Vector3.one;
        p.CALLBACK = callBack;

        // priceType 0 shows "jinbi" without the lock sprite, 1 shows "yuanbao" without it, 2 shows
        // "yuanbao" with it and 3 shows "jinbi" with it. Other values keep the prefab's sprites.
        if (isShowPrice)
        {
            p.isShowVcion.SetActive(true);
            if (priceType == 1)
            {
                p.vcionIcon2.spriteName = p.vcionIcon.spriteName = "yuanbao";
                p.suoIcon2.enabled = p.suoIcon.enabled = false;
            }
            else if (priceType == 2)
            {
                p.vcionIcon2.spriteName = p.vcionIcon.spriteName = "yuanbao";
                p.suoIcon2.enabled = p.suoIcon.enabled = true;
            }
            if (priceType == 0)
            {
                p.vcionIcon2.spriteName = p.vcionIcon.spriteName = "jinbi";
                p.suoIcon2.enabled = p.suoIcon.enabled = false;
            }
            else if (priceType == 3)
            {
                p.vcionIcon2.spriteName = p.vcionIcon.spriteName = "jinbi";
                p.suoIcon2.enabled = p.suoIcon.enabled = true;
            }
            p.nowVcionNumber = vcionNumber;
            // The custom format "#,###" turns 0 into an empty string, so 0 is handled separately.
            // For example, 12345 shows as "12,345" with a comma group separator.
            p.vcionNmber.text = vcionNumber == 0 ? "0" : vcionNumber.ToString("#,###");
        }
        else
        {
            p.isShowVcion.SetActive(false);
        }

        return p;
    }

    void GetTex(int itemID)
    {
        // Locked while reading the table. The icon path comes from mIconID through
        // ToolsID2String.tran and is loaded asynchronously into LoadDone.
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(itemID))
            {
                string path = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemID].mIconID);
                path = "data/i/" + path + ".png";
                Global.netload.LoadData(path, LoadDone);
            }
        }
    }
    void LoadDone(object retValue, object param)
    {
        // The icon is replaced only if the bytes arrived and decoded into a texture. Otherwise the
        // current texture stays.
        byte[] downloadedBytes = (byte[])retValue;
        if (downloadedBytes == null)
        {
            return;
        }
        Texture2D tex = Global.byte2texture(downloadedBytes);
        if (tex == null)
        {
            return;
        }

        itemIcon.mainTexture = tex;
    }
    // Use this for initialization
    void Start()
    {
        // maxNumber+1 steps let the slider stop at every count from 0 to maxNumber, each at value
        // i/maxNumber. maxNumber 9 gives 10 steps.
        slider.numberOfSteps = maxNumber + 1;
        RefreshView();
        itemIcon.shader = iconShader;
        GetTex(curItemID);
    }

    public void OnClose()
    {
        PlaySound();
        Destroy(this.gameObject);
    }
    public void OnAdd()
    {
        PlaySound();
        // Capped at maxNumber.
        if (nowNumber < maxNumber)
        {
            nowNumber++;
        }
        RefreshView();
    }
    public void OnCut()
    {
        PlaySound();
        // Floored at 1.
        if (nowNumber > 1)
        {
            nowNumber--;
        }
        RefreshView();
    }
    public void OnEnter()
    {
        PlaySound();
        // Zero is possible only if Create was given nowNumber 0 and the count was never changed.
        // In that case nothing is reported.
        if (nowNumber == 0)
        {
            return;
        }
        // The callback runs before the panel is destroyed.
        CALLBACK(nowNumber);
        OnClose();
    }
    public void OnValueChange()
    {
        // The slider value is scaled back to a count, and 0 is raised to 1. Mathf.RoundToInt
        // rounds .5 to even, so with maxNumber 9 a value of 0.5 gives 4.5, which becomes 4.
        nowNumber = Mathf.RoundToInt(slider.value * maxNumber);
        if (nowNumber == 0)
        {
            nowNumber = 1;
        }
        RefreshView();
    }
    void RefreshView()
    {
        number.text = nowNumber.ToString();
        // Puts the slider back on the position for the current count, so button changes move the
        // slider too.
        slider.value = nowNumber / (float)maxNumber;
        // Same zero handling as the unit price, because of the "#,###" format.
        vcionTotal.text = nowVcionNumber * nowNumber == 0 ? "0" : (nowVcionNumber * nowNumber).ToString("#,###");
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}

/// <summary>
/// After Restart, fills the slider from 0 to 1 over `time` seconds with the sprite at alpha 0.4,
/// then restores alpha 1.
/// </summary>
public class SliderShower : MonoBehaviour
{
    public UISlider mUISlider;
    public UISprite mSpriteLabel;
    /// <summary>
    /// 过度时间
    /// </summary>
    public float time = 0.7f;
    /// <summary>
    /// True while the fill is running. Update does nothing otherwise.
    /// </summary>
    private bool isStarting;
    private float currentValue;
    /// <summary>
    /// 逝去时间
    /// </summary>
    private float timeElapsed;
    /// <summary>
    /// 启动进度条提醒任务
    /// </summary>
    void Update()
    {
        if (isStarting)
        {
            Color tempColor = mSpriteLabel.color;
            mSpriteLabel.color = new Color(tempColor.r, tempColor.g, tempColor.b, 0.4f);
            // Dividing by timeScale undoes time scaling, so the fill lasts the same real time. For
            // example, deltaTime 0.01 at timeScale 0.5 adds 0.02.
            timeElapsed += Time.deltaTime / Time.timeScale;
            // Lerp clamps its parameter, so the value never passes 1.
            currentValue = Mathf.Lerp(0, 1, timeElapsed / time);
            mUISlider.value = currentValue;
            // Stops at 0.99, after about 0.693 seconds with time 0.7, then snaps to exactly 1.
            if (currentValue >= 0.99f)
            {
                mSpriteLabel.color = new Color(tempColor.r, tempColor.g, tempColor.b,1f);
                mUISlider.value = 1.0f;
                isStarting = false;
            }
        }
    }
/// <summary>
/// 重新开始
/// </summary>
    public void Restart()
    {
        // Ignored while a fill is running, so a second call does not reset the progress.
        if (!isStarting)
        {
            timeElapsed = 0;
            currentValue = 0;
            isStarting = true;
        }
    }
}
