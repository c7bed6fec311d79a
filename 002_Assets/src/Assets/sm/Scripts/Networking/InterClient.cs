/*
 * Decodes server notifications about mounts, NPC names, skill tips and item upgrades from a
 * ByteArray and applies them to client state. Each handler reads its fields in a fixed wire order,
 * since each read takes the next value from the buffer. Ghost data lives in mMap (mGhosts keyed by
 * id string, mMiniGhosts keyed by uint). Player data lives in mMainCharacter's item and mount
 * collections. Shared collections are locked on the collection object itself while read or
 * written. UI and other listeners are told of changes through dispatchMsg or MsgDispatch.SendMsg
 * after the state is updated.
 */
using System.Net.Sockets;
using System.IO.Compression;
using InterMsg;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using ZalvaNo;
using System.Collections;
using Hashtable = System.Collections.Generic.Dictionary<object, object>;

public partial class InterClient : MonoBehaviour
{
    /// <summary>
    /// Reads a ghost id and a mount value. A nonzero mount records the mount on the ghost, creating
    /// a ghost entry if none exists, and then reports flags 0. Zero skips all ghost changes and
    /// reports flags 1. Either way MountShift listeners receive a dictionary with keys "id" and
    /// "flags".
    /// </summary>
    void netNotifyOperatorMount(ByteArray mMsg)
    {
        // The id comes before the mount on the wire; swapping these two reads would exchange their
        // values for every message.
        int _id = mMsg.readInt();
        int _mount = mMsg.readInt();

        // Operator flags
        Dictionary<string, int> hashtable = new Dictionary<string, int>();

        // Mount
        if (_mount != 0)
        {
            // mGhosts is keyed by the id's decimal string, so id 1234 becomes key "1234" and every
            // lookup here converts with ToString. The lock covers the check and the write so they
            // act on the same state.
            lock (mMap.mGhosts)
            {
                if (mMap.mGhosts.ContainsKey(_id.ToString()))
                {
                    InterGhost _ghost = mMap.mGhosts[_id.ToString()];
                    // UpdateGhost is dispatched only when the stored value actually changes, so a
                    // repeated notification with the same mount causes no ghost refresh.
                    if (_ghost.mMount != _mount)
                    {
                        _ghost.mMount = _mount;
                        this.dispatchMsg(CoreMsg.InterClient.UpdateGhost, _id, false);
                    }
                }
                else
                {
                    // An unknown id gets a bare ghost carrying only its id and mount. No
                    // UpdateGhost is dispatched for it; only the MountShift message below is sent.
                    InterGhost ghost2 = new InterGhost();
                    ghost2.mID = (uint)_id;
                    ghost2.mMount = _mount;
                    // The key is rebuilt from the uint mID, giving the same decimal string as the
                    // int id for any non-negative id.
                    this.mMap.mGhosts.Add(ghost2.mID.ToString(), ghost2);
                    // mRemoveGhosts is locked while mGhosts is still held, so any other code
                    // taking both locks must take them in this same order or two threads can
                    // deadlock. Removing the id keeps it out of mRemoveGhosts now that it is
                    // present in mGhosts.
                    lock (mMap.mRemoveGhosts)
                    {
                        this.mMap.mRemoveGhosts.Remove(ghost2.mID.ToString());
                    }
                }
            }

            // Flags 0 marks a mount; the unmount branch sends 1. This dispatch runs after the lock
            // on mGhosts has been released.
            hashtable.Add("id", _id);
            hashtable.Add("flags", 0);
            this.dispatchMsg(CoreMsg.InterClient.MountShift, hashtable, false);
        }

        // Unmount
        else
        {
            // Unmount leaves the ghost's stored mMount untouched; only the MountShift message with
            // flags 1 reports the change.
            hashtable.Add("id", _id);
            hashtable.Add("flags", 1);
            this.dispatchMsg(CoreMsg.InterClient.MountShift, hashtable, false);
        }
    }

    /// <summary>
    /// Stores mount details for a ghost in mMiniGhosts, whose keys are uint ids rather than the
    /// string keys used by mGhosts.
    /// </summary>
    void netNotifyInfoMountChange(ByteArray mMsg)
    {
        int nInfoID = mMsg.readInt();

        // Four ints follow the id in this fixed order: definition id, flag, create time, expire
        // time.
        InterMount _infomount = new InterMount();
        _infomount.mMountDefID = mMsg.readInt();
        _infomount.mMountFlag = mMsg.readInt();
        _infomount.mCreateTime = mMsg.readInt();
        _infomount.mExpireTime = mMsg.readInt();
        lock (this.mMap.mMiniGhosts)
        {
            if (this.mMap.mMiniGhosts.ContainsKey((uint)nInfoID))
            {
                // Compares definition ids by their integer quotient with 10000000. Old 30000012
                // and new 30000099 both give 3, so no refresh is sent; old 30000012 and new
                // 40000001 give 3 and 4, so UpdateGhost is sent. A null previous value always
                // counts as a change. The test must run before the assignment below overwrites the
                // old value.
                bool mountTypeChanged = this.mMap.mMiniGhosts[(uint)nInfoID].mInfoMounts == null || this.mMap.mMiniGhosts[(uint)nInfoID].mInfoMounts.mMountDefID / 10000000 != _infomount.mMountDefID / 10000000;
                this.mMap.mMiniGhosts[(uint)nInfoID].mInfoMounts = _infomount;


                if (mountTypeChanged)
                {
                    this.dispatchMsg(CoreMsg.InterClient.UpdateGhost, (uint)nInfoID, false);
                }
            }
            else
            {
                // A missing entry gets a new ghost holding only this mount info. No UpdateGhost is
                // dispatched for a ghost created here.
                InterGhost ghost = new InterGhost();
                this.mMap.mMiniGhosts[(uint)nInfoID] = ghost;
                this.mMap.mMiniGhosts[(uint)nInfoID].mInfoMounts = _infomount;
            }
        }
    }

    /// <summary>
    /// Overwrites level, current exp and next-level exp on the main character's existing mount
    /// system object in place, then dispatches that same object. A listener that keeps the
    /// reference will also see later updates made here.
    /// </summary>
    void netNotifyMountExpChange(ByteArray mMsg)
    {
        this.mMainCharacter.mMountSystem.mLevel = mMsg.readInt();
        this.mMainCharacter.mMountSystem.mNowExp = mMsg.readInt();
        this.mMainCharacter.mMountSystem.mNextExp = mMsg.readInt();
        this.dispatchMsg(CoreMsg.InterClient.MountShopShow, this.mMainCharacter.mMountSystem, false);
    }

    /// <summary>
    /// Reads 22 ints in a fixed order into a new MountShowInfo and replaces the main character's
    /// copy as a whole. No message is dispatched by this handler.
    /// </summary>
    void netNotifyMountSystemAttributeChange(ByteArray mMsg)
    {
        MountShowInfo info = new MountShowInfo();
        info.mHp = mMsg.readInt();
        info.mMp = mMsg.readInt();
        info.mACMax = mMsg.readInt();
        info.mAC = mMsg.readInt();
        info.mMACMax = mMsg.readInt();
        info.mMAC = mMsg.readInt();
        info.mDCMax = mMsg.readInt();
        info.mDC = mMsg.readInt();
        info.mMCMax = mMsg.readInt();
        info.mMC = mMsg.readInt();
        info.mSCMax = mMsg.readInt();
        info.mSC = mMsg.readInt();
        info.mAccuracy = mMsg.readInt();
        info.mDodge = mMsg.readInt();
        info.mCritRate = mMsg.readInt();
        info.mLuckyValue = mMsg.readInt();
        info.mHPPres = mMsg.readInt();
        info.mMPPres = mMsg.readInt();
        info.mACPres = mMsg.readInt();
        info.mMACPres = mMsg.readInt();
        info.mCritRatePres = mMsg.readInt();
        info.mPower = mMsg.readInt();
        this.mMainCharacter.mMountShowInfo = info;
    }

    /// <summary>
    /// Reads one page of shop goods: a page number, a count, then that many records of five ints
    /// and a string each. With a count of 0 the page is stored with an empty list and is still
    /// dispatched.
    /// </summary>
    void netNotifyMountShopData(ByteArray mMsg)
    {
        MountShopInfo item = new MountShopInfo();
        item.mPage = mMsg.readInt();
        item.size = mMsg.readInt();
        for (int i = 0; i < item.size; i++)
        {
            MountShopGood good = new MountShopGood();
            good.mPos = mMsg.readInt();
            good.mMountDefID = mMsg.readInt();
            good.mNeedType = mMsg.readInt();
            good.mParam1 = mMsg.readInt();
            good.mParam2 = mMsg.readInt();
            // readString takes the description from the same buffer, so it must stay last in each
            // record for the next record's first int to line up.
            good.mDesp = this.readString(mMsg);
            item.goodList.Add(good);
        }
        // The page object is stored under its page number, and that same object is dispatched to
        // RidingWindowShow.
        this.mMainCharacter.mMountShopInfoDic.Add(item.mPage, item);
        this.dispatchMsg(CoreMsg.InterClient.RidingWindowShow, item, false);
    }

    /// <summary>
    /// Unlike netNotifyMountExpChange, this builds a fresh MountSystem and leaves mMainCharacter
    /// untouched. The leading id is read to advance past it, and the level data reaches only
    /// MountLevelChange listeners.
    /// </summary>
    void netNotifyInfoMountTLevelinfo(ByteArray mMsg)
    {
        int nInfoID = mMsg.readInt();
        MountSystem mParam = new MountSystem();
        mParam.mLevel = mMsg.readInt();
        mParam.mNowExp = mMsg.readInt();
        mParam.mNextExp = mMsg.readInt();
        this.dispatchMsg(CoreMsg.InterClient.MountLevelChange, mParam, false);
    }

    /// <summary>
    /// Renames a ghost already present in mGhosts. A name for an unknown id is still consumed from
    /// the buffer but dropped, and no message is sent.
    /// </summary>
    void netNotifyNPCNameChange(ByteArray mMsg)
    {
        int _id = mMsg.readInt();
        string _name = this.readString(mMsg);
        lock (mMap.mGhosts)
        {
            if (this.mMap.mGhosts.ContainsKey(_id.ToString()))
            {
                this.mMap.mGhosts[_id.ToString()].mName = _name;
                // Only the id travels with ChangeNPCName; the new name is reachable through
                // mGhosts under that id. The dispatch runs while the lock is still held.
                this.dispatchMsg(CoreMsg.InterClient.ChangeNPCName, _id, false);
            }
        }
    }

    /// <summary>
    /// Packs three ints and two strings into a dictionary in wire order. The string keys are the
    /// contract with OtherSkillTipShow listeners, so renaming a key here breaks the lookup on the
    /// receiving side.
    /// </summary>
    void netNotifySkillDesp(ByteArray mMsg)
    {
        Dictionary<string, object> hashtable = new Dictionary<string, object>();
        hashtable.Add("iVersion", mMsg.readInt());
        hashtable.Add("iSkillId", mMsg.readInt());
        hashtable.Add("iLevel", mMsg.readInt());
        hashtable.Add("strSkillDesp1", this.readString(mMsg));
        hashtable.Add("strSkillDesp2", this.readString(mMsg));
        this.dispatchMsg(CoreMsg.InterClient.OtherSkillTipShow, hashtable, false);
    }

    /// <summary>
    /// Reads 24 ints and a trailing Int64, finds the targeted item, and overwrites its pray fields
    /// only when the item's type id matches. No message is dispatched.
    /// </summary>
    void netNotifyItemPrayChange(ByteArray msg)
    {
        int infoID = msg.readInt();
        int sysType = msg.readInt();
        int typeID = msg.readInt();
        int itemIndex = msg.readInt();
        int prayLevel = msg.readInt();
        int curPrayCount1 = msg.readInt();
        int curPrayCount2 = msg.readInt();
        int curPrayCount3 = msg.readInt();
        int curPrayCount4 = msg.readInt();
        int curPrayCount5 = msg.readInt();
        int maxPrayCount = msg.readInt();
        int prayHp = msg.readInt();
        int prayAc = msg.readInt();
        int prayAcMax = msg.readInt();
        int prayMac = msg.readInt();
        int prayMacMax = msg.readInt();
        int prayReduceCrit = msg.readInt();
        int prayReduceCritPrec = msg.readInt();
        int prayDc = msg.readInt();
        int prayDcMax = msg.readInt();
        int prayMc = msg.readInt();
        int prayMcMax = msg.readInt();
        int praySc = msg.readInt();
        int prayScMax = msg.readInt();
        // The Int64 comes after all 24 ints and is used only as the key for auction-house items.
        long item_id = msg.readInt64();
        InterItem item = null;
        // infoID -1 selects the player's own collections, chosen by sysType. Any other value names
        // a ghost in mMiniGhosts whose mInfoItems are searched instead.
        if (infoID == -1)
        {
            switch ((InterItemSysType)sysType)
            {
                // Each case breaks from inside its lock block. Leaving the block releases the lock
                // before control leaves the switch, so no case runs into the next.
                case InterItemSysType.SysType_GuildBag:
                    lock (this.mMainCharacter.mItemsTypeDic)
                    {
                        // mItemsTypeDic is indexed by sysType first and by slot index second. The
                        // inner ContainsKey leaves item null for an empty slot, so the write step
                        // below is skipped.
                        if (this.mMainCharacter.mItemsTypeDic[sysType].ContainsKey(itemIndex))
                        {
                            item = this.mMainCharacter.mItemsTypeDic[sysType][itemIndex];
                        }
                        break;
                    }
                // Auction-house items are keyed by the 64-bit item id, not by itemIndex.
                case InterItemSysType.SysType_AuctionHouse:
                    lock (this.mMainCharacter.mItemsTypeDic_AuctionHouse)
                    {
                        if (this.mMainCharacter.mItemsTypeDic_AuctionHouse.ContainsKey(item_id))
                        {
                            item = this.mMainCharacter.mItemsTypeDic_AuctionHouse[item_id];
                        }
                        break;
                    }
                // SysType_Other uses the same two-level lookup as the guild bag, keyed by its own
                // sysType value.
                case InterItemSysType.SysType_Other:
                    lock (this.mMainCharacter.mItemsTypeDic)
                    {
                        if (this.mMainCharacter.mItemsTypeDic[sysType].ContainsKey(itemIndex))
                        {
                            item = this.mMainCharacter.mItemsTypeDic[sysType][itemIndex];
                        }
                        break;
                    }
                // Trade collections are Dictionary<object, object>, so the boxed itemIndex matches
                // a stored boxed int and the value must be cast.
                case InterItemSysType.SysType_ThisTradeItem:
                    lock (this.mMainCharacter.mThisTradeItems)
                    {
                        if (this.mMainCharacter.mThisTradeItems.ContainsKey(itemIndex))
                        {
                            item = (InterItem)this.mMainCharacter.mThisTradeItems[itemIndex];
                        }
                        break;
                    }
                case InterItemSysType.SysType_DesTradeItem:
                    lock (this.mMainCharacter.mDesTradeItems)
                    {
                        if (this.mMainCharacter.mDesTradeItems.ContainsKey(itemIndex))
                        {
                            item = (InterItem)this.mMainCharacter.mDesTradeItems[itemIndex];
                        }
                        break;
                    }
                // Every other sysType reads the general mItems collection by slot without a
                // presence check.
                default:
                    lock (this.mMainCharacter.mItems)
                    {
                        item = (InterItem)this.mMainCharacter.mItems[itemIndex];
                        break;
                    }
            }
        }
        else
        {
            // Here the ghost and the slot are looked up with no ContainsKey check, so both are
            // expected to be present when this notification arrives.
            lock (this.mMap.mMiniGhosts)
            {
                InterGhost ghost = this.mMap.mMiniGhosts[(uint)infoID];
                item = (InterItem)ghost.mInfoItems[itemIndex];
            }
        }
        // If the slot is empty or now holds an item of another type id, nothing is written and the
        // item keeps its old pray values.
        if (item != null && item.mTypeID == typeID)
        {
            item.mPrayLevel = prayLevel;
            item.mCurPrayCount1 = curPrayCount1;
            item.mCurPrayCount2 = curPrayCount2;
            item.mCurPrayCount3 = curPrayCount3;
            item.mCurPrayCount4 = curPrayCount4;
            item.mCurPrayCount5 = curPrayCount5;
            item.mMaxPrayCount = maxPrayCount;
            item.mPrayHp = prayHp;
            item.mPrayAc = prayAc;
            item.mPrayAcMax = prayAcMax;
            item.mPrayMac = prayMac;
            item.mPrayMacMax = prayMacMax;
            item.mPrayReduceCrit = prayReduceCrit;
            item.mPrayReduceCritPrec = prayReduceCritPrec;
            item.mPrayDc = prayDc;
            item.mPrayDcMax = prayDcMax;
            item.mPrayMc = prayMc;
            item.mPrayMcMax = prayMcMax;
            item.mPraySc = praySc;
            item.mPrayScMax = prayScMax;
        }
    }

    /// <summary>
    /// Reads 30 ints and then an Int64: identifying fields, three upgrade counts, twelve current
    /// strong values and twelve next-level values. nType picks the collection. 2 means the auction
    /// house by Int64 id; 1 and 3 mean mItemsTypeDic[1] and [3] by slot; any other value means
    /// mItems.
    /// </summary>
    void netNotifyItemStrongChange(ByteArray mMsg)
    {
        int nType = mMsg.readInt();
        int nItemTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nUpgradCount = mMsg.readInt();
        int nCurUpgradeCount = mMsg.readInt();
        int nMaxUpgradeCount = mMsg.readInt();
        int nStrongHp = mMsg.readInt();
        int nStrongMp = mMsg.readInt();
        int nStrongAc = mMsg.readInt();
        int nStrongAcMax = mMsg.readInt();
        int nStrongMac = mMsg.readInt();
        int nStrongMacMax = mMsg.readInt();
        int nStrongDc = mMsg.readInt();
        int nStrongDcMax = mMsg.readInt();
        int nStrongMc = mMsg.readInt();
        int nStrongMcMax = mMsg.readInt();
        int nStrongSc = mMsg.readInt();
        int nStrongScMax = mMsg.readInt();
        int nNextStrongHp = mMsg.readInt();
        int nNextStrongMp = mMsg.readInt();
        int nNextStrongAc = mMsg.readInt();
        int nNextStrongAcMax = mMsg.readInt();
        int nNextStrongMac = mMsg.readInt();
        int nNextStrongMacMax = mMsg.readInt();
        int nNextStrongDc = mMsg.readInt();
        int nNextStrongDcMax = mMsg.readInt();
        int nNextStrongMc = mMsg.readInt();
        int nNextStrongMcMax = mMsg.readInt();
        int nNextStrongSc = mMsg.readInt();
        int nNextStrongScMax = mMsg.readInt();
        long itemID = mMsg.readInt64();
        InterItem item = null;
        // The auction-house branch ignores nItemIndex and uses only the trailing 64-bit id.
        if (nType == 2)
        {
            lock (this.mMainCharacter.mItemsTypeDic_AuctionHouse)
            {
                if (this.mMainCharacter.mItemsTypeDic_AuctionHouse.ContainsKey(itemID))
                {
                    item = this.mMainCharacter.mItemsTypeDic_AuctionHouse[itemID];
                }
            }
        }
        else if (nType == 1)
        {
            // Kinds 1 and 3 reuse the two-level dictionary with fixed outer keys, each guarded by
            // an inner ContainsKey on the slot.
            lock (this.mMainCharacter.mItemsTypeDic)
            {
                if (this.mMainCharacter.mItemsTypeDic[1].ContainsKey(nItemIndex))
                {
                    item = this.mMainCharacter.mItemsTypeDic[1][nItemIndex];
                }
            }
        }
        else if (nType == 3)
        {
            lock (this.mMainCharacter.mItemsTypeDic)
            {
                if (this.mMainCharacter.mItemsTypeDic[3].ContainsKey(nItemIndex))
                {
                    item = this.mMainCharacter.mItemsTypeDic[3][nItemIndex];
                }
            }
        }
        else
        {
            // Unlike the other branches, mItems is read without a presence check.
            lock (this.mMainCharacter.mItems)
            {
                item = (InterItem)this.mMainCharacter.mItems[nItemIndex];
            }
        }
        // A matching type id gates all 27 writes; otherwise the item stays untouched.
        if (item != null && item.mTypeID == nItemTypeID)
        {
            item.mUpgradeCount = nUpgradCount;
            item.mCurUpgradCount = nCurUpgradeCount;
            item.mMaxUpgradeCount = nMaxUpgradeCount;
            item.mStrongHp = nStrongHp;
            item.mStrongMp = nStrongMp;
            item.mStrongAc = nStrongAc;
            item.mStrongAcMax = nStrongAcMax;
            item.mStrongMac = nStrongMac;
            item.mStrongMacMax = nStrongMacMax;
            item.mStrongDc = nStrongDc;
            item.mStrongDcMax = nStrongDcMax;
            item.mStrongMc = nStrongMc;
            item.mStrongMcMax = nStrongMcMax;
            item.mStrongSc = nStrongSc;
            item.mStrongScMax = nStrongScMax;
            item.mNextStrongHp = nNextStrongHp;
            item.mNextStrongMp = nNextStrongMp;
            item.mNextStrongAc = nNextStrongAc;
            item.mNextStrongAcMax = nNextStrongAcMax;
            item.mNextStrongMac = nNextStrongMac;
            item.mNextStrongMacMax = nNextStrongMacMax;
            item.mNextStrongDc = nNextStrongDc;
            item.mNextStrongDcMax = nNextStrongDcMax;
            item.mNextStrongMc = nNextStrongMc;
            item.mNextStrongMcMax = nNextStrongMcMax;
            item.mNextStrongSc = nNextStrongSc;
            item.mNextStrongScMax = nNextStrongScMax;
        }
        // UpdateNodeUpdateData is sent even when no item matched. It goes through MsgDispatch
        // directly rather than dispatchMsg.
        MsgDispatch.SendMsg((uint)CoreMsg.InterSkill.UpdateNodeUpdateData, null, false);
    }

    /// <summary>
    /// Updates talisman fields of a main-character item in mItems from 15 ints. mc comes before sc
    /// on the wire while the assignments below write sc first; each value still lands in its own
    /// field.
    /// </summary>
    void netNotifyItemTalismanChange(ByteArray mMsg)
    {
        int nTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nTalisman_level = mMsg.readInt();
        int nTalisman_exp = mMsg.readInt();
        int nTalisman_hp = mMsg.readInt();
        int nTalisman_ac = mMsg.readInt();
        int nTalisman_acm = mMsg.readInt();
        int nTalisman_mac = mMsg.readInt();
        int nTalisman_macm = mMsg.readInt();
        int nTalisman_dc = mMsg.readInt();
        int nTalisman_dcm = mMsg.readInt();
        int nTalisman_mc = mMsg.readInt();
        int nTalisman_mcm = mMsg.readInt();
        int nTalisman_sc = mMsg.readInt();
        int nTalisman_scm = mMsg.readInt();
        lock (this.mMainCharacter.mItems)
        {
            // No presence check is made on the slot; only a matching type id lets the writes
            // proceed.
            InterItem item = (InterItem)this.mMainCharacter.mItems[nItemIndex];
            if (item.mTypeID == nTypeID)
            {
                item.mTalisman_level = nTalisman_level;
                item.mTalisman_exp = nTalisman_exp;
                item.mTalisman_hp = nTalisman_hp;
                item.mTalisman_ac = nTalisman_ac;
                item.mTalisman_acm = nTalisman_acm;
                item.mTalisman_mac = nTalisman_mac;
                item.mTalisman_macm = nTalisman_macm;
                item.mTalisman_dc = nTalisman_dc;
                item.mTalisman_dcm = nTalisman_dcm;
                item.mTalisman_sc = nTalisman_sc;
                item.mTalisman_scm = nTalisman_scm;
                item.mTalisman_mc = nTalisman_mc;
                item.mTalisman_mcm = nTalisman_mcm;
            }
        }
    }

    /// <summary>
    /// Same stat layout as netNotifyItemStrongChange, but with a leading ghost id in place of the
    /// kind selector and no trailing Int64. It writes into the ghost's mInfoItems and dispatches
    /// nothing.
    /// </summary>
    void netNotifyInfoItemStrongChange(ByteArray mMsg)
    {
        int infoID = mMsg.readInt();
        int nTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nUpgradCount = mMsg.readInt();
        int nCurUpgradeCount = mMsg.readInt();
        int nMaxUpgradeCount = mMsg.readInt();
        int nStrongHp = mMsg.readInt();
        int nStrongMp = mMsg.readInt();
        int nStrongAc = mMsg.readInt();
        int nStrongAcMax = mMsg.readInt();
        int nStrongMac = mMsg.readInt();
        int nStrongMacMax = mMsg.readInt();
        int nStrongDc = mMsg.readInt();
        int nStrongDcMax = mMsg.readInt();
        int nStrongMc = mMsg.readInt();
        int nStrongMcMax = mMsg.readInt();
        int nStrongSc = mMsg.readInt();
        int nStrongScMax = mMsg.readInt();
        int nNextStrongHp = mMsg.readInt();
        int nNextStrongMp = mMsg.readInt();
        int nNextStrongAc = mMsg.readInt();
        int nNextStrongAcMax = mMsg.readInt();
        int nNextStrongMac = mMsg.readInt();
        int nNextStrongMacMax = mMsg.readInt();
        int nNextStrongDc = mMsg.readInt();
        int nNextStrongDcMax = mMsg.readInt();
        int nNextStrongMc = mMsg.readInt();
        int nNextStrongMcMax = mMsg.readInt();
        int nNextStrongSc = mMsg.readInt();
        int nNextStrongScMax = mMsg.readInt();
        lock (this.mMap.mMiniGhosts)
        {
            // Ghost and slot are looked up without presence checks, as in the other ghost item
            // handlers.
            InterGhost ghost = this.mMap.mMiniGhosts[(uint)infoID];
            InterItem item = (InterItem)ghost.mInfoItems[nItemIndex];
            if (item.mTypeID == nTypeID)
            {
                item.mUpgradeCount = nUpgradCount;
                item.mCurUpgradCount = nCurUpgradeCount;
                item.mMaxUpgradeCount = nMaxUpgradeCount;
                item.mStrongHp = nStrongHp;
                item.mStrongMp = nStrongMp;
                item.mStrongAc = nStrongAc;
                item.mStrongAcMax = nStrongAcMax;
                item.mStrongMac = nStrongMac;
                item.mStrongMacMax = nStrongMacMax;
                item.mStrongDc = nStrongDc;
                item.mStrongDcMax = nStrongDcMax;
                item.mStrongMc = nStrongMc;
                item.mStrongMcMax = nStrongMcMax;
                item.mStrongSc = nStrongSc;
                item.mStrongScMax = nStrongScMax;
                item.mNextStrongHp = nNextStrongHp;
                item.mNextStrongMp = nNextStrongMp;
                item.mNextStrongAc = nNextStrongAc;
                item.mNextStrongAcMax = nNextStrongAcMax;
                item.mNextStrongMac = nNextStrongMac;
                item.mNextStrongMacMax = nNextStrongMacMax;
                item.mNextStrongDc = nNextStrongDc;
                item.mNextStrongDcMax = nNextStrongDcMax;
                item.mNextStrongMc = nNextStrongMc;
                item.mNextStrongMcMax = nNextStrongMcMax;
                item.mNextStrongSc = nNextStrongSc;
                item.mNextStrongScMax = nNextStrongScMax;
            }
        }
    }

    /// <summary>
    /// Reads nStep and then nType before the ghost id; nStep is read only to move past it. The
    /// remaining 29 ints are the ghost id, type id, slot, two spirit levels and 24 refine values.
    /// </summary>
    void netNotifyInfoItemExtraChange(ByteArray mMsg)
    {
        int nStep = mMsg.readInt();
        int nType = mMsg.readInt();
        int infoID = mMsg.readInt();
        int nTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nSpiritLevel = mMsg.readInt();
        int nMaxSpiritLevel = mMsg.readInt();
        int nRefineHp = mMsg.readInt();
        int nRefineMp = mMsg.readInt();
        int nRefineAc = mMsg.readInt();
        int nRefineAcMax = mMsg.readInt();
        int nRefineMac = mMsg.readInt();
        int nRefineMacMax = mMsg.readInt();
        int nRefineDc = mMsg.readInt();
        int nRefineDcMax = mMsg.readInt();
        int nRefineMc = mMsg.readInt();
        int nRefineMcMax = mMsg.readInt();
        int nRefineSc = mMsg.readInt();
        int nRefineScMax = mMsg.readInt();
        int nNextRefineHp = mMsg.readInt();
        int nNextRefineMp = mMsg.readInt();
        int nNextRefineAc = mMsg.readInt();
        int nNextRefineAcMax = mMsg.readInt();
        int nNextRefineMac = mMsg.readInt();
        int nNextRefineMacMax = mMsg.readInt();
        int nNextRefineDc = mMsg.readInt();
        int nNextRefineDcMax = mMsg.readInt();
        int nNextRefineMc = mMsg.readInt();
        int nNextRefineMcMax = mMsg.readInt();
        int nNextRefineSc = mMsg.readInt();
        int nNextRefineScMax = mMsg.readInt();
        lock (this.mMap.mMiniGhosts)
        {
            InterGhost ghost = this.mMap.mMiniGhosts[(uint)infoID];
            InterItem item = (InterItem)ghost.mInfoItems[nItemIndex];
            if (item.mTypeID == nTypeID)
            {
                // Spirit levels are written only when nType is 1. The 24 refine values are written
                // for any nType once the type id matches.
                if (nType == 1)
                {
                    item.mSpiritLevel = nSpiritLevel;
                    item.mMaxSpiritLevel = nMaxSpiritLevel;
                }
                item.mRefineHp = nRefineHp;
                item.mRefineMp = nRefineMp;
                item.mRefineAc = nRefineAc;
                item.mRefineAcMax = nRefineAcMax;
                item.mRefineMac = nRefineMac;
                item.mRefineMacMax = nRefineMacMax;
                item.mRefineDc = nRefineDc;
                item.mRefineDcMax = nRefineDcMax;
                item.mRefineMc = nRefineMc;
                item.mRefineMcMax = nRefineMcMax;
                item.mRefineSc = nRefineSc;
                item.mRefineScMax = nRefineScMax;
                item.mNextRefineHp = nNextRefineHp;
                item.mNextRefineMp = nNextRefineMp;
                item.mNextRefineAc = nNextRefineAc;
                item.mNextRefineAcMax = nNextRefineAcMax;
                item.mNextRefineMac = nNextRefineMac;
                item.mNextRefineMacMax = nNextRefineMacMax;
                item.mNextRefineDc = nNextRefineDc;
                item.mNextRefineDcMax = nNextRefineDcMax;
                item.mNextRefineMc = nNextRefineMc;
                item.mNextRefineMcMax = nNextRefineMcMax;
                item.mNextRefineSc = nNextRefineSc;
                item.mNextRefineScMax = nNextRefineScMax;
            }
        }
    }

    /// <summary>
    /// Reads nType before nStep, the reverse of netNotifyInfoItemExtraChange, so the two layouts
    /// are not interchangeable. nStep 100 targets mThisTradeItems and 101 mDesTradeItems. Any other
    /// value consumes the message and changes nothing.
    /// </summary>
    void netNotifyTradeItemExtraChange(ByteArray mMsg)
    {
        int nType = mMsg.readInt();
        int nStep = mMsg.readInt();
        int nTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nSpiritLevel = mMsg.readInt();
        int nMaxSpiritLevel = mMsg.readInt();
        int nRefineHp = mMsg.readInt();
        int nRefineMp = mMsg.readInt();
        int nRefineAc = mMsg.readInt();
        int nRefineAcMax = mMsg.readInt();
        int nRefineMac = mMsg.readInt();
        int nRefineMacMax = mMsg.readInt();
        int nRefineDc = mMsg.readInt();
        int nRefineDcMax = mMsg.readInt();
        int nRefineMc = mMsg.readInt();
        int nRefineMcMax = mMsg.readInt();
        int nRefineSc = mMsg.readInt();
        int nRefineScMax = mMsg.readInt();
        int nNextRefineHp = mMsg.readInt();
        int nNextRefineMp = mMsg.readInt();
        int nNextRefineAc = mMsg.readInt();
        int nNextRefineAcMax = mMsg.readInt();
        int nNextRefineMac = mMsg.readInt();
        int nNextRefineMacMax = mMsg.readInt();
        int nNextRefineDc = mMsg.readInt();
        int nNextRefineDcMax = mMsg.readInt();
        int nNextRefineMc = mMsg.readInt();
        int nNextRefineMcMax = mMsg.readInt();
        int nNextRefineSc = mMsg.readInt();
        int nNextRefineScMax = mMsg.readInt();
        Hashtable hashtable;
        InterItem item2;
        if (nStep == 100)
        {
            hashtable = this.mMainCharacter.mThisTradeItems;
            // The slot check runs before the lock is taken; a missing slot returns at once without
            // touching the collection.
            if (!hashtable.ContainsKey(nItemIndex))
            {
                return;
            }
            lock (this.mMainCharacter.mThisTradeItems)
            {
                item2 = (InterItem)hashtable[nItemIndex];
                if (item2.mTypeID == nTypeID)
                {
                    // As in the ghost variant, spirit levels are written only for nType 1, while
                    // refine values are written whenever the type id matches.
                    if (nType == 1)
                    {
                        item2.mSpiritLevel = nSpiritLevel;
                        item2.mMaxSpiritLevel = nMaxSpiritLevel;
                    }
                    item2.mRefineHp = nRefineHp;
                    item2.mRefineMp = nRefineMp;
                    item2.mRefineAc = nRefineAc;
                    item2.mRefineAcMax = nRefineAcMax;
                    item2.mRefineMac = nRefineMac;
                    item2.mRefineMacMax = nRefineMacMax;
                    item2.mRefineDc = nRefineDc;
                    item2.mRefineDcMax = nRefineDcMax;
                    item2.mRefineMc = nRefineMc;
                    item2.mRefineMcMax = nRefineMcMax;
                    item2.mRefineSc = nRefineSc;
                    item2.mRefineScMax = nRefineScMax;
                    item2.mNextRefineHp = nNextRefineHp;
                    item2.mNextRefineMp = nNextRefineMp;
                    item2.mNextRefineAc = nNextRefineAc;
                    item2.mNextRefineAcMax = nNextRefineAcMax;
                    item2.mNextRefineMac = nNextRefineMac;
                    item2.mNextRefineMacMax = nNextRefineMacMax;
                    item2.mNextRefineDc = nNextRefineDc;
                    item2.mNextRefineDcMax = nNextRefineDcMax;
                    item2.mNextRefineMc = nNextRefineMc;
                    item2.mNextRefineMcMax = nNextRefineMcMax;
                    item2.mNextRefineSc = nNextRefineSc;
                    item2.mNextRefineScMax = nNextRefineScMax;
                }
                // Returning inside the lock releases it and skips the 101 test below.
                return;
            }
        }
        if (nStep == 101)
        {
            // Same steps as the 100 branch, applied to mDesTradeItems; here the method simply ends
            // after the lock block.
            hashtable = this.mMainCharacter.mDesTradeItems;
            if (!hashtable.ContainsKey(nItemIndex))
            {
                return;
            }
            lock (this.mMainCharacter.mDesTradeItems)
            {
                item2 = (InterItem)hashtable[nItemIndex];
                if (item2.mTypeID == nTypeID)
                {
                    if (nType == 1)
                    {
                        item2.mSpiritLevel = nSpiritLevel;
                        item2.mMaxSpiritLevel = nMaxSpiritLevel;
                    }
                    item2.mRefineHp = nRefineHp;
                    item2.mRefineMp = nRefineMp;
                    item2.mRefineAc = nRefineAc;
                    item2.mRefineAcMax = nRefineAcMax;
                    item2.mRefineMac = nRefineMac;
                    item2.mRefineMacMax = nRefineMacMax;
                    item2.mRefineDc = nRefineDc;
                    item2.mRefineDcMax = nRefineDcMax;
                    item2.mRefineMc = nRefineMc;
                    item2.mRefineMcMax = nRefineMcMax;
                    item2.mRefineSc = nRefineSc;
                    item2.mRefineScMax = nRefineScMax;
                    item2.mNextRefineHp = nNextRefineHp;
                    item2.mNextRefineMp = nNextRefineMp;
                    item2.mNextRefineAc = nNextRefineAc;
                    item2.mNextRefineAcMax = nNextRefineAcMax;
                    item2.mNextRefineMac = nNextRefineMac;
                    item2.mNextRefineMacMax = nNextRefineMacMax;
                    item2.mNextRefineDc = nNextRefineDc;
                    item2.mNextRefineDcMax = nNextRefineDcMax;
                    item2.mNextRefineMc = nNextRefineMc;
                    item2.mNextRefineMcMax = nNextRefineMcMax;
                    item2.mNextRefineSc = nNextRefineSc;
                    item2.mNextRefineScMax = nNextRefineScMax;
                }
            }
        }
    }

    /// <summary>
    /// Talisman variant for a ghost's shown items: a leading ghost id, then the same 15 ints as
    /// netNotifyItemTalismanChange. The ghost and slot are not checked for presence.
    /// </summary>
    void netNotifyInfoItemTalismanChange(ByteArray mMsg)
    {
        int infoID = mMsg.readInt();
        int nTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nTalisman_level = mMsg.readInt();
        int nTalisman_exp = mMsg.readInt();
        int nTalisman_hp = mMsg.readInt();
        int nTalisman_ac = mMsg.readInt();
        int nTalisman_acm = mMsg.readInt();
        int nTalisman_mac = mMsg.readInt();
        int nTalisman_macm = mMsg.readInt();
        int nTalisman_dc = mMsg.readInt();
        int nTalisman_dcm = mMsg.readInt();
        int nTalisman_mc = mMsg.readInt();
        int nTalisman_mcm = mMsg.readInt();
        int nTalisman_sc = mMsg.readInt();
        int nTalisman_scm = mMsg.readInt();
        lock (this.mMap.mMiniGhosts)
        {
            InterGhost ghost = this.mMap.mMiniGhosts[(uint)infoID];
            InterItem item = (InterItem)ghost.mInfoItems[nItemIndex];
            if (item.mTypeID == nTypeID)
            {
                item.mTalisman_level = nTalisman_level;
                item.mTalisman_exp = nTalisman_exp;
                item.mTalisman_hp = nTalisman_hp;
                item.mTalisman_ac = nTalisman_ac;
                item.mTalisman_acm = nTalisman_acm;
                item.mTalisman_mac = nTalisman_mac;
                item.mTalisman_macm = nTalisman_macm;
                item.mTalisman_dc = nTalisman_dc;
                item.mTalisman_dcm = nTalisman_dcm;
                item.mTalisman_sc = nTalisman_sc;
                item.mTalisman_scm = nTalisman_scm;
                item.mTalisman_mc = nTalisman_mc;
                item.mTalisman_mcm = nTalisman_mcm;
            }
        }
    }

    /// <summary>
    /// Strong variant for trade windows. The first int selects 100 for mThisTradeItems or 101 for
    /// mDesTradeItems, and any other value changes nothing. The message holds 30 ints and no
    /// trailing Int64, and nothing is dispatched.
    /// </summary>
    void netNotifyTradeItemStrongChange(ByteArray mMsg)
    {
        int nType = mMsg.readInt();
        int nItemTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nUpgradCount = mMsg.readInt();
        int nCurUpgradeCount = mMsg.readInt();
        int nMaxUpgradeCount = mMsg.readInt();
        int nStrongHp = mMsg.readInt();
        int nStrongMp = mMsg.readInt();
        int nStrongAc = mMsg.readInt();
        int nStrongAcMax = mMsg.readInt();
        int nStrongMac = mMsg.readInt();
        int nStrongMacMax = mMsg.readInt();
        int nStrongDc = mMsg.readInt();
        int nStrongDcMax = mMsg.readInt();
        int nStrongMc = mMsg.readInt();
        int nStrongMcMax = mMsg.readInt();
        int nStrongSc = mMsg.readInt();
        int nStrongScMax = mMsg.readInt();
        int nNextStrongHp = mMsg.readInt();
        int nNextStrongMp = mMsg.readInt();
        int nNextStrongAc = mMsg.readInt();
        int nNextStrongAcMax = mMsg.readInt();
        int nNextStrongMac = mMsg.readInt();
        int nNextStrongMacMax = mMsg.readInt();
        int nNextStrongDc = mMsg.readInt();
        int nNextStrongDcMax = mMsg.readInt();
        int nNextStrongMc = mMsg.readInt();
        int nNextStrongMcMax = mMsg.readInt();
        int nNextStrongSc = mMsg.readInt();
        int nNextStrongScMax = mMsg.readInt();
        Hashtable hashtable;
        InterItem item2;
        if (nType == 100)
        {
            hashtable = this.mMainCharacter.mThisTradeItems;
            // A missing slot returns before the lock; the buffer has already been fully read at
            // this point.
            if (!hashtable.ContainsKey(nItemIndex))
            {
                return;
            }
            lock (this.mMainCharacter.mThisTradeItems)
            {
                item2 = (InterItem)hashtable[nItemIndex];
                if (item2.mTypeID == nItemTypeID)
                {
                    item2.mUpgradeCount = nUpgradCount;
                    item2.mCurUpgradCount = nCurUpgradeCount;
                    item2.mMaxUpgradeCount = nMaxUpgradeCount;
                    item2.mStrongHp = nStrongHp;
                    item2.mStrongMp = nStrongMp;
                    item2.mStrongAc = nStrongAc;
                    item2.mStrongAcMax = nStrongAcMax;
                    item2.mStrongMac = nStrongMac;
                    item2.mStrongMacMax = nStrongMacMax;
                    item2.mStrongDc = nStrongDc;
                    item2.mStrongDcMax = nStrongDcMax;
                    item2.mStrongMc = nStrongMc;
                    item2.mStrongMcMax = nStrongMcMax;
                    item2.mStrongSc = nStrongSc;
                    item2.mStrongScMax = nStrongScMax;
                    item2.mNextStrongHp = nNextStrongHp;
                    item2.mNextStrongMp = nNextStrongMp;
                    item2.mNextStrongAc = nNextStrongAc;
                    item2.mNextStrongAcMax = nNextStrongAcMax;
                    item2.mNextStrongMac = nNextStrongMac;
                    item2.mNextStrongMacMax = nNextStrongMacMax;
                    item2.mNextStrongDc = nNextStrongDc;
                    item2.mNextStrongDcMax = nNextStrongDcMax;
                    item2.mNextStrongMc = nNextStrongMc;
                    item2.mNextStrongMcMax = nNextStrongMcMax;
                    item2.mNextStrongSc = nNextStrongSc;
                    item2.mNextStrongScMax = nNextStrongScMax;
                }
                // Returning here releases the lock and ends the method, so the 101 branch is never
                // tested for this message.
                return;
            }
        }
        if (nType == 101)
        {
            hashtable = this.mMainCharacter.mDesTradeItems;
            if (!hashtable.ContainsKey(nItemIndex))
            {
                return;
            }
            lock (this.mMainCharacter.mDesTradeItems)
            {
                item2 = (InterItem)hashtable[nItemIndex];
                if (item2.mTypeID == nItemTypeID)
                {
                    item2.mUpgradeCount = nUpgradCount;
                    item2.mCurUpgradCount = nCurUpgradeCount;
                    item2.mMaxUpgradeCount = nMaxUpgradeCount;
                    item2.mStrongHp = nStrongHp;
                    item2.mStrongMp = nStrongMp;
                    item2.mStrongAc = nStrongAc;
                    item2.mStrongAcMax = nStrongAcMax;
                    item2.mStrongMac = nStrongMac;
                    item2.mStrongMacMax = nStrongMacMax;
                    item2.mStrongDc = nStrongDc;
                    item2.mStrongDcMax = nStrongDcMax;
                    item2.mStrongMc = nStrongMc;
                    item2.mStrongMcMax = nStrongMcMax;
                    item2.mStrongSc = nStrongSc;
                    item2.mStrongScMax = nStrongScMax;
                    item2.mNextStrongHp = nNextStrongHp;
                    item2.mNextStrongMp = nNextStrongMp;
                    item2.mNextStrongAc = nNextStrongAc;
                    item2.mNextStrongAcMax = nNextStrongAcMax;
                    item2.mNextStrongMac = nNextStrongMac;
                    item2.mNextStrongMacMax = nNextStrongMacMax;
                    item2.mNextStrongDc = nNextStrongDc;
                    item2.mNextStrongDcMax = nNextStrongDcMax;
                    item2.mNextStrongMc = nNextStrongMc;
                    item2.mNextStrongMcMax = nNextStrongMcMax;
                    item2.mNextStrongSc = nNextStrongSc;
                    item2.mNextStrongScMax = nNextStrongScMax;
                }
            }
        }
    }

    /// <summary>
    /// Talisman variant for trade windows using the same 100 and 101 selector: 16 ints in all, with
    /// mc before sc.
    /// </summary>
    void netNotifyTradeItemTalismanChange(ByteArray mMsg)
    {
        int nType = mMsg.readInt();
        int nTypeID = mMsg.readInt();
        int nItemIndex = mMsg.readInt();
        int nTalisman_level = mMsg.readInt();
        int nTalisman_exp = mMsg.readInt();
        int nTalisman_hp = mMsg.readInt();
        int nTalisman_ac = mMsg.readInt();
        int nTalisman_acm = mMsg.readInt();
        int nTalisman_mac = mMsg.readInt();
        int nTalisman_macm = mMsg.readInt();
        int nTalisman_dc = mMsg.readInt();
        int nTalisman_dcm = mMsg.readInt();
        int nTalisman_mc = mMsg.readInt();
        int nTalisman_mcm = mMsg.readInt();
        int nTalisman_sc = mMsg.readInt();
        int nTalisman_scm = mMsg.readInt();
        Hashtable hashtable;
        InterItem item2;
        if (nType == 100)
        {
            hashtable = this.mMainCharacter.mThisTradeItems;
            // A missing slot returns before the lock, leaving the trade collection unchanged.
            if (!hashtable.ContainsKey(nItemIndex))
            {
                return;
            }
            lock (this.mMainCharacter.mThisTradeItems)
            {
                item2 = (InterItem)hashtable[nItemIndex];
                if (item2.mTypeID == nTypeID)
                {
                    item2.mTalisman_level = nTalisman_level;
                    item2.mTalisman_exp = nTalisman_exp;
                    item2.mTalisman_hp = nTalisman_hp;
                    item2.mTalisman_ac = nTalisman_ac;
                    item2.mTalisman_acm = nTalisman_acm;
                    item2.mTalisman_mac = nTalisman_mac;
                    item2.mTalisman_macm = nTalisman_macm;
                    item2.mTalisman_dc = nTalisman_dc;
                    item2.mTalisman_dcm = nTalisman_dcm;
                    item2.mTalisman_sc = nTalisman_sc;
                    item2.mTalisman_scm = nTalisman_scm;
                    item2.mTalisman_mc = nTalisman_mc;
                    item2.mTalisman_mcm = nTalisman_mcm;
                }
                return;
            }
        }
        // 101 targets mDesTradeItems. Unlike the 100 branch there is no explicit return; the
        // method just ends after the lock block.
        if (nType == 101)
        {
            hashtable = this.mMainCharacter.mDesTradeItems;
            if (!hashtable.ContainsKey(nItemIndex))
            {
                return;
            }
            lock (this.mMainCharacter.mDesTradeItems)
            {
                item2 = (InterItem)hashtable[nItemIndex];
                if (item2.mTypeID == nTypeID)
                {
                    item2.mTalisman_level = nTalisman_level;
                    item2.mTalisman_exp = nTalisman_exp;
                    item2.mTalisman_hp = nTalisman_hp;
                    item2.mTalisman_ac = nTalisman_ac;
                    item2.mTalisman_acm = nTalisman_acm;
                    item2.mTalisman_mac = nTalisman_mac;
                    item2.mTalisman_macm = nTalisman_macm;
                    item2.mTalisman_dc = nTalisman_dc;
                    item2.mTalisman_dcm = nTalisman_dcm;
                    item2.mTalisman_sc = nTalisman_sc;
                    item2.mTalisman_scm = nTalisman_scm;
                    item2.mTalisman_mc = nTalisman_mc;
                    item2.mTalisman_mcm = nTalisman_mcm;
                }
            }
        }
    }
}
