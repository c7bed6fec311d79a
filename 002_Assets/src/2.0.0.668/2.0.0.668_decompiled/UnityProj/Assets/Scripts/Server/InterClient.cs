/*
 * Decodes server notifications from a ByteArray and applies them to client-side state: map ghosts
 * in mMap.mGhosts and the main character's item collections (bag, typed storage, auction house,
 * consignment and trade lists). Each handler reads its fields in a fixed wire order, finds the
 * target entry by key (ghost id as a decimal string, slot position, or market id), then updates it
 * in place or builds a new one. An item whose type id arrives as zero or less is treated as an
 * emptied slot and dropped. The item's sub type is copied from the mItemDesp2 table. Most handlers
 * end by dispatching a numeric message so listeners can refresh, and GuildReSort compacts
 * typed-storage slot 1 after a removal.
 */
using UnityEngine;
using InterMsg;
using System.Collections.Generic;
using ZalvaNo;

public partial class InterClient : MonoBehaviour
{
    /// <summary>
    /// Attaches an AI string and an owner id to the ghost with the given id, creating the ghost if
    /// it is not known yet. No message is dispatched, so listeners are not told of this change.
    /// </summary>
    private void netNotifySlaveAddInfo(ByteArray msg)
    {
        // The read order (uint id, string, uint owner) must match the sender; swapping any two
        // reads shifts every later value.
        uint ghostId = msg.readUnsignedInt();
        string ai = readString(msg);
        uint ownwerId = msg.readUnsignedInt();
        // This fresh instance is only kept when no ghost with this id exists yet; otherwise it is
        // replaced by the stored one below.
        InterGhost interGhost = new InterGhost();
        lock (this.mMap.mGhosts)
        {
            // Ghost keys are the decimal text of the id, e.g. id 1001 is stored under "1001";
            // every ghost lookup in this class builds its key the same way.
            if (this.mMap.mGhosts.ContainsKey(ghostId.ToString()))
            {
                interGhost = this.mMap.mGhosts[ghostId.ToString()];
                interGhost.mAI = ai;
                interGhost.petID = ownwerId;
            }
            else
            {
                interGhost.mAI = ai;
                interGhost.petID=ownwerId;
                this.mMap.mGhosts.Add(ghostId.ToString(), interGhost);
            }
        }
    }
    /// <summary>
    /// Updates PK value and PK state on a ghost that is already known; an id with no ghost is
    /// ignored and nothing is dispatched.
    /// </summary>
    private void netNotifyPKStateChange(ByteArray msg)
    {
        uint ghostId = msg.readUnsignedInt();
        // The value comes before the state on the wire, so the two reads must stay in this order
        // even though the state is assigned first below.
        int pkvalue = (int)msg.readInt();
        int mPKState = (int)msg.readInt();
        lock (this.mMap.mGhosts)
        {
            if (this.mMap.mGhosts.ContainsKey(ghostId.ToString()))
            {
                InterGhost interGhost = this.mMap.mGhosts[ghostId.ToString()];
                interGhost.mPKState = mPKState;
                interGhost.mPKValue = pkvalue;
                // Sent only after both fields are written, with the ghost id as payload, so a
                // listener reading the ghost sees the new pair.
                dispatchMsg(16192, ghostId, false);
            }
        }
    }
    /// <summary>
    /// Records which owner and item type a map item has; map items share the ghost dictionary,
    /// keyed by the decimal text of the item id.
    /// </summary>
    private void netNotifyMapItemOwner(ByteArray msg)
    {
        int itemId = (int)msg.readInt();
        int mMapItemOwner = (int)msg.readInt();
        int mMapItemType = (int)msg.readInt();
        lock (this.mMap.mGhosts)
        {
            // A known entry keeps all its other fields; only owner and type are overwritten.
            if (this.mMap.mGhosts.ContainsKey(itemId.ToString()))
            {
                InterGhost interGhost = this.mMap.mGhosts[itemId.ToString()];
                interGhost.mMapItemOwner = mMapItemOwner;
                interGhost.mMapItemType = mMapItemType;
            }
            else
            {
                // The new entry carries only its id, owner and type; other ghost fields keep their
                // defaults until another notification fills them.
                InterGhost interGhost2 = new InterGhost();
                // The signed id is cast to uint for mID while the key keeps its signed text, so -1
                // would give mID 4294967295 but the key "-1".
                interGhost2.mID = (uint)itemId;
                interGhost2.mMapItemOwner = mMapItemOwner;
                interGhost2.mMapItemType = mMapItemType;
                this.mMap.mGhosts.Add(itemId.ToString(), interGhost2);
                // The id is taken off mRemoveGhosts once the entry is back in mGhosts. The nested
                // lock takes mGhosts first and mRemoveGhosts second; taking the two in the
                // opposite order elsewhere could deadlock.
                lock (this.mMap.mRemoveGhosts)
                {
                    this.mMap.mRemoveGhosts.Remove(itemId.ToString());
                }
            }
        }
    }
    /// <summary>
    /// Applies refine values (current and next) and, for one item kind, a spirit level to a single
    /// item. It reads thirty int fields and then a 64-bit id. sysType picks the store: 2 looks up
    /// the auction dictionary by that id, 1 and 3 look up mItemsTypeDic by position, and any other
    /// value looks up the bag mItems by position.
    /// </summary>
    private void netItemExtraChangeNtfy(ByteArray msg)
    {
        int sysType = (int)msg.readInt();
        int itemKind = (int)msg.readInt();
        int typeId = (int)msg.readInt();
        int position = (int)msg.readInt();
        int spiritLevel = (int)msg.readInt();
        // Read so that every later field stays aligned; its value is not used.
        int reserved = (int)msg.readInt();
        int refineHp = (int)msg.readInt();
        int refineMp = (int)msg.readInt();
        int refineAc = (int)msg.readInt();
        int refineAcMax = (int)msg.readInt();
        int refineMac = (int)msg.readInt();
        int refineMacMax = (int)msg.readInt();
        int refineDc = (int)msg.readInt();
        int refineDcMax = (int)msg.readInt();
        int refineMc = (int)msg.readInt();
        int refineMcMax = (int)msg.readInt();
        int refineSc = (int)msg.readInt();
        int refineScMax = (int)msg.readInt();
        int nextRefineHp = (int)msg.readInt();
        int nextRefineMp = (int)msg.readInt();
        int nextRefineAc = (int)msg.readInt();
        int nextRefineAcMax = (int)msg.readInt();
        int nextRefineMac = (int)msg.readInt();
        int nextRefineMacMax = (int)msg.readInt();
        int nextRefineDc = (int)msg.readInt();
        int nextRefineDcMax = (int)msg.readInt();
        int nextRefineMc = (int)msg.readInt();
        int nextRefineMcMax = (int)msg.readInt();
        int nextRefineSc = (int)msg.readInt();
        int nextRefineScMax = (int)msg.readInt();
        // The 64-bit id is only used as the auction-house key; the other stores are keyed by
        // position.
        long id = (long)((ulong)msg.readInt64());
        InterItem interItem = null;
        if (sysType == 2)
        {
            lock (this.mMainCharacter.mItemsTypeDic_AuctionHouse)
            {
                if (this.mMainCharacter.mItemsTypeDic_AuctionHouse.ContainsKey(id))
                {
                    interItem = this.mMainCharacter.mItemsTypeDic_AuctionHouse[id];
                }
            }
        }
        else if (sysType == 1)
        {
            // The store for sysType 1 must already exist in mItemsTypeDic; indexing a missing key
            // throws KeyNotFoundException.
            lock (this.mMainCharacter.mItemsTypeDic)
            {
                if (this.mMainCharacter.mItemsTypeDic[1].ContainsKey(position))
                {
                    interItem = this.mMainCharacter.mItemsTypeDic[1][position];
                }
            }
        }
        else if(sysType==3)
        {
            // Same precondition as for sysType 1: mItemsTypeDic[3] must exist.
            // netNotifyGoodsChange creates it the first time a sysType 3 item arrives.
            lock (this.mMainCharacter.mItemsTypeDic)
            {
                if (this.mMainCharacter.mItemsTypeDic[3].ContainsKey(position))
                {
                    interItem = this.mMainCharacter.mItemsTypeDic[3][position];
                }
            }
        }
        else
        {
            lock (this.mMainCharacter.mItems)
            {
                if (this.mMainCharacter.mItems.ContainsKey(position))
                {
                    // mItems is read through a cast, so each value stored there must be an
                    // InterItem.
                    interItem = (InterItem)this.mMainCharacter.mItems[position];
                }
            }
        }
        // The type check skips the update when the slot now holds a different item than the one
        // the server meant, e.g. a slot refilled between messages; a missing item is skipped the
        // same way.
        if (interItem != null && interItem.mTypeID == typeId)
        {
            interItem.mRefineHp = refineHp;
            interItem.mRefineMp = refineMp;
            interItem.mRefineAc = refineAc;
            interItem.mRefineAcMax = refineAcMax;
            interItem.mRefineMac = refineMac;
            interItem.mRefineMacMax = refineMacMax;
            interItem.mRefineDc = refineDc;
            interItem.mRefineDcMax = refineDcMax;
            interItem.mRefineMc = refineMc;
            interItem.mRefineMcMax = refineMcMax;
            interItem.mRefineSc = refineSc;
            interItem.mRefineScMax = refineScMax;
            interItem.mNextRefineHp = nextRefineHp;
            interItem.mNextRefineMp = nextRefineMp;
            interItem.mNextRefineAc = nextRefineAc;
            interItem.mNextRefineAcMax = nextRefineAcMax;
            interItem.mNextRefineMac = nextRefineMac;
            interItem.mNextRefineMacMax = nextRefineMacMax;
            interItem.mNextRefineDc = nextRefineDc;
            interItem.mNextRefineDcMax = nextRefineDcMax;
            interItem.mNextRefineMc = nextRefineMc;
            interItem.mNextRefineMcMax = nextRefineMcMax;
            interItem.mNextRefineSc = nextRefineSc;
            interItem.mNextRefineScMax = nextRefineScMax;
            // Spirit level is only taken when itemKind is 1; for other kinds the read value is
            // dropped.
            if (itemKind == 1)
            {
                interItem.mSpiritLevel = spiritLevel;
            }
        }
        // Sent whether or not an item matched, with no payload, so listeners must re-read the
        // stores themselves.
        MsgDispatch.SendMsg(32904, null,false);
    }
    /// <summary>
    /// Creates, updates or removes one item in the auction house (sysType 2) or in the typed
    /// storage mItemsTypeDic[sysType], then sends 16134 with position, show_flags and sys_type. An
    /// arriving type id of zero or less empties the slot. For sysType 1 that removal goes through
    /// GuildReSort, which sends its own per-slot messages, so the final dispatch is skipped.
    /// </summary>
    private void netNotifyGoodsChange(ByteArray msg)
    {

        // Wire layout: thirty-one int fields from sysType to mComat_effectiveness, a 64-bit id,
        // two more ints, then the 64-bit market id; reorder nothing.
        int sysType = (int)msg.readInt();
        int itemPosition = (int)msg.readInt();
        int typeId = (int)msg.readInt();
        int mDuraMax = (int)msg.readInt();
        int mDuration = (int)msg.readInt();
        int mValidation = (int)msg.readInt();
        int mRemainTime = (int)msg.readInt();
        int mItemFlags = (int)msg.readInt();
        int mAddAC = (int)msg.readInt();
        int mAddMAC = (int)msg.readInt();
        int mAddDC = (int)msg.readInt();
        int mAddMC = (int)msg.readInt();
        int mAddSC = (int)msg.readInt();
        int mLuck = (int)msg.readInt();
        int show_flags = (int)msg.readInt();
        int mProtect = (int)msg.readInt();
        int mItemlevel = (int)msg.readInt();
        int mItemexp = (int)msg.readInt();
        int mAddHp = (int)msg.readInt();
        int mAddMp = (int)msg.readInt();
        int mCritRate = (int)msg.readInt();
        int mZipNum = (int)msg.readInt();
        int mWashPrayAdd1 = (int)msg.readInt();
        int mWashPrayflags1 = (int)msg.readInt();
        int mWashPrayAdd2 = (int)msg.readInt();
        int mWashPrayflags2 = (int)msg.readInt();
        int mWashPrayAdd3 = (int)msg.readInt();
        int mWashPrayflags3 = (int)msg.readInt();
        int mWashPrayAdd4 = (int)msg.readInt();
        int mWashPrayflags4 = (int)msg.readInt();
        int mComat_effectiveness = (int)msg.readInt();
        long id = (long)((ulong)msg.readInt64());
        int mMaxUpgradeCount = (int)msg.readInt();
        int mMaxSpiritLevel = (int)msg.readInt();
        // marketId is the key of the auction dictionary; for storage items it is only copied onto
        // the item.
        long marketId = (long)((ulong)msg.readInt64());


        // Set only in the sysType 1 removal path further down. In the auction branch it stays
        // false, so that branch always dispatches.
        bool isRemoveGuildGoods = false;
        // Payload for message 16134; listeners read the keys "position", "show_flags" and
        // "sys_type".
        Dictionary<string, int> dic = new Dictionary<string, int>();     
        int position = itemPosition;
        
        if (sysType == 2)
        {
            lock (this.mMainCharacter.mItemsTypeDic_AuctionHouse)
            {
                InterItem interItem;
                // Auction entries are matched by market id, not by position, so an existing entry
                // keeps the mPosition it was created with.
                if (this.mMainCharacter.mItemsTypeDic_AuctionHouse.ContainsKey(marketId))
                {
                    interItem = this.mMainCharacter.mItemsTypeDic_AuctionHouse[marketId];

                    interItem.sys_type = sysType;
                    interItem.mTypeID = typeId;
                    interItem.MarketID=marketId;
                    interItem.mDuraMax = mDuraMax;
                    interItem.mDuration = mDuration;
                    interItem.mItemFlags = mItemFlags;
                    interItem.mAddAC = mAddAC;
                    interItem.mAddMAC = mAddMAC;
                    interItem.mAddDC = mAddDC;
                    interItem.mAddMC = mAddMC;
                    interItem.mAddSC = mAddSC;
                    interItem.mAddHp = mAddHp;
                    interItem.mAddMp = mAddMp;
                    interItem.mLuck = mLuck;
                    interItem.mProtect = mProtect;
                    interItem.mValidation = mValidation;
                    interItem.mRemainTime = mRemainTime;
                    interItem.mItemlevel = mItemlevel;
                    interItem.mItemexp = mItemexp;
                    interItem.mCritRate = mCritRate;
                    interItem.mZipNum = mZipNum;
                    interItem.mWashPrayAdd1 = mWashPrayAdd1;
                    interItem.mWashPrayflags1 = mWashPrayflags1;
                    interItem.mWashPrayAdd2 = mWashPrayAdd2;
                    interItem.mWashPrayflags2 = mWashPrayflags2;
                    interItem.mWashPrayAdd3 = mWashPrayAdd3;
                    interItem.mWashPrayflags3 = mWashPrayflags3;
                    interItem.mWashPrayAdd4 = mWashPrayAdd4;
                    interItem.mWashPrayflags4 = mWashPrayflags4;
                    interItem.show_flags = show_flags;
                    interItem.mComat_effectiveness = mComat_effectiveness;

                    interItem.ident_id = id;
                    interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                    interItem.mMaxSpiritLevel = mMaxSpiritLevel;

                    // The check runs after the new type id has been written, so a zero or negative
                    // value from the server removes the entry right away.
                    if (interItem.mTypeID <= 0)
                    {
                        this.mMainCharacter.mItemsTypeDic_AuctionHouse.Remove(marketId);
                    }
                    else
                    {
                        // mItemDesp2 is locked inside the auction-house lock; a type id absent
                        // from that table leaves mSubType as it was.
                        lock (this.mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(interItem.mTypeID))
                            {
                                interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                            }
                        }
                    }
                }
                else
                {
                    // Only new entries get mPosition. Unlike the storage branch below, the new
                    // auction entry is added whatever its type id.
                    interItem = new InterItem();
                    interItem.sys_type = sysType;
                    interItem.mPosition = itemPosition;
                    interItem.mTypeID = typeId;
                    interItem.MarketID=marketId;
                    interItem.mDuraMax = mDuraMax;
                    interItem.mDuration = mDuration;
                    interItem.mItemFlags = mItemFlags;
                    interItem.mAddAC = mAddAC;
                    interItem.mAddMAC = mAddMAC;
                    interItem.mAddDC = mAddDC;
                    interItem.mAddMC = mAddMC;
                    interItem.mAddSC = mAddSC;
                    interItem.mAddHp = mAddHp;
                    interItem.mAddMp = mAddMp;
                    interItem.mLuck = mLuck;
                    interItem.mProtect = mProtect;
                    interItem.mValidation = mValidation;
                    interItem.mRemainTime = mRemainTime;
                    interItem.mItemlevel = mItemlevel;
                    interItem.mItemexp = mItemexp;
                    interItem.mCritRate = mCritRate;
                    interItem.mZipNum = mZipNum;
                    interItem.mWashPrayAdd1 = mWashPrayAdd1;
                    interItem.mWashPrayflags1 = mWashPrayflags1;
                    interItem.mWashPrayAdd2 = mWashPrayAdd2;
                    interItem.mWashPrayflags2 = mWashPrayflags2;
                    interItem.mWashPrayAdd3 = mWashPrayAdd3;
                    interItem.mWashPrayflags3 = mWashPrayflags3;
                    interItem.mWashPrayAdd4 = mWashPrayAdd4;
                    interItem.mWashPrayflags4 = mWashPrayflags4;
                    interItem.show_flags = show_flags;
                    interItem.mComat_effectiveness = mComat_effectiveness;

                    interItem.ident_id = id;
                    interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                    interItem.mMaxSpiritLevel = mMaxSpiritLevel;


                    if (interItem.mTypeID > 0)
                    {
                        lock (this.mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(interItem.mTypeID))
                            {
                                interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                            }
                        }
                    }

                    // ContainsKey was checked under the same lock, so Add cannot meet a duplicate
                    // key here.
                    this.mMainCharacter.mItemsTypeDic_AuctionHouse.Add(marketId,interItem);
           
                }
            }

            if (isRemoveGuildGoods)
            {
                
            }
            else
            {
                dic["position"] = itemPosition;
                dic["show_flags"] = show_flags;
                dic["sys_type"] = sysType;

                this.dispatchMsg(16134, dic, false);   
            }

            // Returning here keeps the storage code below from indexing mItemsTypeDic with sysType
            // 2.
            return;
        }

        // Only the sysType 3 store is created on demand; any other sysType must already have an
        // inner dictionary or the indexer below throws KeyNotFoundException.
        if (sysType == 3 && !mMainCharacter.mItemsTypeDic.ContainsKey(3))
        {
            mMainCharacter.mItemsTypeDic.Add(3, new Dictionary<int,InterItem>());
        }
        lock (this.mMainCharacter.mItemsTypeDic)
        {
            // The whole lookup, update and removal, including any GuildReSort call, runs while
            // mItemsTypeDic is locked.
            if (this.mMainCharacter.mItemsTypeDic[sysType].ContainsKey(position))
            {
                
                InterItem interItem = this.mMainCharacter.mItemsTypeDic[sysType][position];
               
                interItem.sys_type = sysType;
                // Every field is overwritten, but mPosition is not, so the item keeps the slot key
                // it is stored under.
                interItem.mTypeID = typeId;
                interItem.MarketID = marketId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC = mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.mProtect = mProtect;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mCritRate = mCritRate;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.show_flags = show_flags;
                interItem.mComat_effectiveness = mComat_effectiveness;

                interItem.ident_id = id;
                interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                interItem.mMaxSpiritLevel = mMaxSpiritLevel;


                // A type id of zero or less marks the slot as emptied.
                if (interItem.mTypeID <= 0)
                {
                    // Stores other than 1 simply drop the slot and leave a gap. Store 1 is
                    // compacted by GuildReSort so that later items move down one place.
                    if (sysType != 1)
                    {
                        // sys_type was just set to sysType, so this removes from the same inner
                        // dictionary the lookup used.
                        this.mMainCharacter.mItemsTypeDic[interItem.sys_type].Remove(itemPosition);
                    }
                    else
                    {

                        // GuildReSort overwrites or removes the emptied slot and sends 16134 for
                        // each slot it touches. The flag then suppresses the single message at the
                        // end.
                        GuildReSort(itemPosition, sysType);
                        isRemoveGuildGoods = true;

                    }
                }
                else
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }
                }  
            }
            else
            {
                // A new item is only stored when its type id is positive, so an empty-slot notice
                // for a slot that is not held creates nothing, but 16134 is still sent.
                InterItem interItem = new InterItem();
                interItem.sys_type = sysType;
                interItem.mPosition = itemPosition;
                interItem.mTypeID = typeId;
                interItem.MarketID = marketId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC = mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.mProtect = mProtect;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mCritRate = mCritRate;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.show_flags = show_flags;
                interItem.mComat_effectiveness = mComat_effectiveness;

                interItem.ident_id = id;
                interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                interItem.mMaxSpiritLevel = mMaxSpiritLevel;

                if (interItem.mTypeID > 0)
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }

                    // The indexer assignment adds the entry; position and interItem.mPosition are
                    // equal here.
                    this.mMainCharacter.mItemsTypeDic[interItem.sys_type][position] = interItem;
                }
            }
        }

        // The removal path through GuildReSort has already sent its own messages; every other path
        // sends one 16134 here.
        if (isRemoveGuildGoods)
        {

        }
        else
        {
            dic["position"] = itemPosition;
            dic["show_flags"] = show_flags;
            dic["sys_type"] = sysType;

            this.dispatchMsg(16134, dic, false);
        }

    }
    /// <summary>
    /// Closes the gap left at pos in mItemsTypeDic[sysType] by moving every item with a higher key
    /// down one slot. Keys are first copied into the reused list mGuildGoodsPosition and sorted
    /// ascending. Each item above pos is then moved to key-1, its mPosition updated and its old key
    /// removed. Example: keys 0,1,2,3 and pos 1 give moves 2→1 and 3→2, messages for slots 1, 2 and
    /// the freed slot 3, and final keys 0,1,2.
    /// </summary>
    public void GuildReSort(int pos,int sysType)
    {
        // The list is cleared first because it is a shared field reused on every call; stale keys
        // would be moved again.
        mGuildGoodsPosition.Clear();
        mGuildGoodsPosition.AddRange(mMainCharacter.mItemsTypeDic[sysType].Keys);
        // Ascending order matters: each move targets a slot that was just freed, or pos itself on
        // the first move, so no item is overwritten before it has moved.
        mGuildGoodsPosition.Sort();

        int count = mGuildGoodsPosition.Count;

        int rePosition = 0;
        int startPosition = -1;
        int sPosition = -1;


        int movedCount = 0;
        
        for (int i = 0; i < count; i++)
        {
            // Only keys above pos move; items below pos keep their slots and send no message.
            if (mGuildGoodsPosition[i] > pos)
            {
                movedCount++;

                rePosition = mGuildGoodsPosition[i];
                // The target slot is one below the source, e.g. the item at key 3 moves to key 2.
                int cPosition=rePosition-1;
                startPosition = cPosition;
                // sPosition receives the moved item's show_flags and is sent with both messages
                // for this step.
                sPosition = mMainCharacter.mItemsTypeDic[sysType][rePosition].show_flags;

                // The same InterItem instance is moved, not copied, so references held elsewhere
                // see the new mPosition.
                mMainCharacter.mItemsTypeDic[sysType][cPosition] = mMainCharacter.mItemsTypeDic[sysType][rePosition];
                mMainCharacter.mItemsTypeDic[sysType][cPosition].mPosition = cPosition;


                // Removing the old key leaves it free for the next, higher item to be moved into.
                mMainCharacter.mItemsTypeDic[sysType].Remove(rePosition);
                Dictionary<string, int> dic = new Dictionary<string, int>();
                dic["position"] = startPosition;
                dic["sys_type"] = sysType;
                dic["show_flags"] = sPosition;
                // One 16134 message per moved item, naming the slot it now occupies.
                this.dispatchMsg(16134, dic, false);
                // After the highest key has moved, its old slot stays empty, so a further message
                // names that freed slot, reusing the last item's show_flags.
                if (i == count - 1)
                {
                    Dictionary<string, int> dic2 = new Dictionary<string, int>();
                    dic2["position"] = rePosition;
                    dic2["sys_type"] = sysType;
                    dic2["show_flags"] = sPosition;
                    this.dispatchMsg(16134, dic2, false);
                }
                
            }
            
        }

        // No key is above pos, i.e. the emptied item was the last one; it is removed in place
        // instead of being overwritten.
        if(movedCount==0)
        {
            startPosition = pos;
            // pos must be a key of the store here, otherwise the indexer throws
            // KeyNotFoundException.
            sPosition = mMainCharacter.mItemsTypeDic[sysType][startPosition].show_flags;
            mMainCharacter.mItemsTypeDic[sysType].Remove(startPosition);
            Dictionary<string, int> dic2 = new Dictionary<string, int>();
            dic2["position"] = startPosition;
            dic2["sys_type"] = sysType;
            dic2["show_flags"] = sPosition;
            this.dispatchMsg(16134, dic2, false);
        }
    }
    /// <summary>
    /// Updates, creates or removes one item by position. Positions 100 to 105, six slots, go to
    /// mConsignSellItems and send 16139; every other position goes to the bag mItems and sends
    /// 16134. Both messages carry position and show_flags. Wire layout is the position followed by
    /// thirty-one int fields, with no sysType and no 64-bit ids.
    /// </summary>
    private void netNotifyItemChange(ByteArray msg)
    {
     
        int position = -1;
		position = (int)msg.readInt();
        int typeId = (int)msg.readInt();
        int mDuraMax = (int)msg.readInt();
        int mDuration = (int)msg.readInt();
        int mValidation = (int)msg.readInt();
        int mRemainTime = (int)msg.readInt();
        int mItemFlags = (int)msg.readInt();
        int mAddAC = (int)msg.readInt();
        int mAddMAC = (int)msg.readInt();
        int mAddDC = (int)msg.readInt();
        int mAddMC = (int)msg.readInt();
        int mAddSC = (int)msg.readInt();
        int mLuck = (int)msg.readInt();
        int show_flags = (int)msg.readInt();
        int mProtect = (int)msg.readInt();
        int mItemlevel = (int)msg.readInt();
        int mItemexp = (int)msg.readInt();
        int mAddHp = (int)msg.readInt();
        int mAddMp = (int)msg.readInt();
        int mCritRate = (int)msg.readInt();
        int mZipNum = (int)msg.readInt();
        int mWashPrayAdd1 = (int)msg.readInt();
        int mWashPrayflags1 = (int)msg.readInt();
        int mWashPrayAdd2 = (int)msg.readInt();
        int mWashPrayflags2 = (int)msg.readInt();
        int mWashPrayAdd3 = (int)msg.readInt();
        int mWashPrayflags3 = (int)msg.readInt();
        int mWashPrayAdd4 = (int)msg.readInt();
        int mWashPrayflags4 = (int)msg.readInt();
        int mComat_effectiveness = (int)msg.readInt();
        int mMaxUpgradeCount = (int)msg.readInt();
        int mMaxSpiritLevel = (int)msg.readInt();

        Dictionary<string, int> dic = new Dictionary<string, int>();

        // Position 103 lands in the consignment list; 99 or 106 fall through to the bag.
        if (position >= 100 && position <= 105)
        {
            
            InterItem interItem;
            if (this.mMainCharacter.mConsignSellItems.ContainsKey(position))
            {
                interItem = (InterItem)this.mMainCharacter.mConsignSellItems[position];
                interItem.mTypeID = typeId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC = mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.show_flags = show_flags;
                interItem.mProtect = mProtect;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mCritRate = mCritRate;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.mComat_effectiveness = mComat_effectiveness;
                interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                interItem.mMaxSpiritLevel = mMaxSpiritLevel;

                // A zero or negative type id empties the consignment slot; the message is still
                // sent so listeners can clear it.
                if (interItem.mTypeID <= 0)
                {
                    this.mMainCharacter.mConsignSellItems.Remove(position);
                }
                else
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }
                }
            }
            else
            {
                interItem = new InterItem();
                interItem.mPosition = position;
                interItem.mTypeID = typeId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC = mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.mProtect = mProtect;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mCritRate = mCritRate;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.mComat_effectiveness = mComat_effectiveness;
                interItem.show_flags = show_flags;
                interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                interItem.mMaxSpiritLevel = mMaxSpiritLevel;

                // An empty-slot notice for a slot that is not held stores nothing.
                if (interItem.mTypeID > 0)
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }
                    this.mMainCharacter.mConsignSellItems[position] = interItem;
                }
            }

            dic["position"] = position;
            dic["show_flags"] = show_flags;
            this.dispatchMsg(16139, dic, false);
            // Returning keeps the consignment update from also being applied to the bag.
            return;
        }

        // Bag lookup, update and removal all run while mItems is locked; the dispatch below runs
        // after the lock is released.
        lock (this.mMainCharacter.mItems)
        {
            if (this.mMainCharacter.mItems.ContainsKey(position))
            {
                // mItems is read through a cast, so each value stored there must be an InterItem.
                InterItem interItem = (InterItem)this.mMainCharacter.mItems[position];
                interItem.mTypeID = typeId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC = mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.mProtect = mProtect;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mCritRate = mCritRate;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.mComat_effectiveness = mComat_effectiveness;
                interItem.show_flags = show_flags;

                interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                interItem.mMaxSpiritLevel = mMaxSpiritLevel;

                
                // The check uses the newly written type id, so a zero or negative value from the
                // server drops the slot.
                if (interItem.mTypeID <= 0)
                {
                    this.mMainCharacter.mItems.Remove(position);
                }
                else
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }
                }
            }
            else
            {
                InterItem interItem = new InterItem();
                interItem.mPosition = position;
                interItem.mTypeID = typeId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC =mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.mProtect = mProtect;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mCritRate = mCritRate;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.mComat_effectiveness = mComat_effectiveness;
                interItem.show_flags = show_flags;
                interItem.mMaxUpgradeCount = mMaxUpgradeCount;
                interItem.mMaxSpiritLevel = mMaxSpiritLevel;

                if (interItem.mTypeID > 0)
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }
                    // Keyed by mPosition, which equals the position just read.
                    this.mMainCharacter.mItems[interItem.mPosition] = interItem;
                }
            }
        }

        dic["position"] = position;
        dic["show_flags"] = show_flags;
        this.dispatchMsg(16134, dic, false);

    }
    /// <summary>
    /// Updates, creates or removes a consignment item by position, then sends 16139 with the bare
    /// position as payload, whereas netNotifyItemChange sends a dictionary under the same message
    /// id. Wire layout is thirty int fields, without the upgrade and spirit-level maxima. mSubType
    /// is not looked up here.
    /// </summary>
    private void netNotifyConsignItemChange(ByteArray msg)
    {
        int itemPosition = (int)msg.readInt();
        int typeId = (int)msg.readInt();
        int mDuraMax = (int)msg.readInt();
        int mDuration = (int)msg.readInt();
        int mValidation = (int)msg.readInt();
        int mRemainTime = (int)msg.readInt();
        int mItemFlags = (int)msg.readInt();
        int mAddAC = (int)msg.readInt();
        int mAddMAC = (int)msg.readInt();
        int mAddDC = (int)msg.readInt();
        int mAddMC = (int)msg.readInt();
        int mAddSC = (int)msg.readInt();
        int mLuck = (int)msg.readInt();
        int show_flags = (int)msg.readInt();
        int mProtect = (int)msg.readInt();
        int mItemlevel = (int)msg.readInt();
        int mItemexp = (int)msg.readInt();
        int mAddHp = (int)msg.readInt();
        int mAddMp = (int)msg.readInt();
        int mCritRate = (int)msg.readInt();
        int mZipNum = (int)msg.readInt();
        int mWashPrayAdd1 = (int)msg.readInt();
        int mWashPrayflags1 = (int)msg.readInt();
        int mWashPrayAdd2 = (int)msg.readInt();
        int mWashPrayflags2 = (int)msg.readInt();
        int mWashPrayAdd3 = (int)msg.readInt();
        int mWashPrayflags3 = (int)msg.readInt();
        int mWashPrayAdd4 = (int)msg.readInt();
        int mWashPrayflags4 = (int)msg.readInt();
        int mComat_effectiveness = (int)msg.readInt();
        if(this.mMainCharacter.mConsignSellItems.ContainsKey(itemPosition))
        {
            // Values are fetched with an as cast; each one stored in mConsignSellItems must be an
            // InterItem.
            InterItem interItem= this.mMainCharacter.mConsignSellItems[itemPosition]as InterItem;
            interItem.mTypeID = typeId;
            interItem.mDuraMax = mDuraMax;
            interItem.mDuration = mDuration;
            interItem.mItemFlags = mItemFlags;
            interItem.mAddAC = mAddAC;
            interItem.mAddMAC = mAddMAC;
            interItem.mAddDC = mAddDC;
            interItem.mAddMC = mAddMC;
            interItem.mAddSC = mAddSC;
            interItem.mAddHp = mAddHp;
            interItem.mAddMp = mAddMp;
            interItem.mLuck = mLuck;
            interItem.show_flags = show_flags;
            interItem.mProtect = mProtect;
            interItem.mValidation = mValidation;
            interItem.mRemainTime = mRemainTime;
            interItem.mItemlevel = mItemlevel;
            interItem.mItemexp = mItemexp;
            interItem.mCritRate = mCritRate;
            interItem.mZipNum = mZipNum;
            interItem.mWashPrayAdd1 = mWashPrayAdd1;
            interItem.mWashPrayflags1 = mWashPrayflags1;
            interItem.mWashPrayAdd2 = mWashPrayAdd2;
            interItem.mWashPrayflags2 = mWashPrayflags2;
            interItem.mWashPrayAdd3 = mWashPrayAdd3;
            interItem.mWashPrayflags3 = mWashPrayflags3;
            interItem.mWashPrayAdd4 = mWashPrayAdd4;
            interItem.mWashPrayflags4 = mWashPrayflags4;
            interItem.mComat_effectiveness = mComat_effectiveness;
            // A zero or negative type id removes the slot after all fields have been written.
            if (interItem.mTypeID <= 0)
            {
                this.mMainCharacter.mConsignSellItems.Remove(itemPosition);
            }
        }
        else
        {
            InterItem interItem = new InterItem();
            interItem.mPosition = itemPosition;
            interItem.mTypeID = typeId;
            interItem.mDuraMax = mDuraMax;
            interItem.mDuration = mDuration;
            interItem.mItemFlags = mItemFlags;
            interItem.mAddAC = mAddAC;
            interItem.mAddMAC = mAddMAC;
            interItem.mAddDC = mAddDC;
            interItem.mAddMC = mAddMC;
            interItem.mAddSC = mAddSC;
            interItem.mAddHp = mAddHp;
            interItem.mAddMp = mAddMp;
            interItem.mLuck = mLuck;
            interItem.mProtect = mProtect;
            interItem.mValidation = mValidation;
            interItem.mRemainTime = mRemainTime;
            interItem.mItemlevel = mItemlevel;
            interItem.mItemexp = mItemexp;
            interItem.mCritRate = mCritRate;
            interItem.mZipNum = mZipNum;
            interItem.mWashPrayAdd1 = mWashPrayAdd1;
            interItem.mWashPrayflags1 = mWashPrayflags1;
            interItem.mWashPrayAdd2 = mWashPrayAdd2;
            interItem.mWashPrayflags2 = mWashPrayflags2;
            interItem.mWashPrayAdd3 = mWashPrayAdd3;
            interItem.mWashPrayflags3 = mWashPrayflags3;
            interItem.mWashPrayAdd4 = mWashPrayAdd4;
            interItem.mWashPrayflags4 = mWashPrayflags4;
            interItem.mComat_effectiveness = mComat_effectiveness;
            interItem.show_flags = show_flags;
            // New entries are kept only for a positive type id; an empty-slot notice for an
            // unknown slot adds nothing.
            if (interItem.mTypeID > 0)
            {
                this.mMainCharacter.mConsignSellItems[interItem.mPosition] = interItem;
            }
        }
        // Sent on every path, including a removal or an ignored empty-slot notice.
        this.dispatchMsg(16139, itemPosition, false);
    }
    /// <summary>
    /// Mirrors one slot of a trade window. tradeSide 100 selects the character's own offered items,
    /// 101 the other party's. Any other value changes nothing but still sends 16184. The wire
    /// layout matches the consignment message, preceded by the side.
    /// </summary>
    private void netNotifyTradeItemChange(ByteArray msg)
    {
        int tradeSide = (int)msg.readInt();
        int itemPosition = (int)msg.readInt();
        int typeId = (int)msg.readInt();
        int mDuraMax = (int)msg.readInt();
        int mDuration = (int)msg.readInt();
        int mValidation = (int)msg.readInt();
        int mRemainTime = (int)msg.readInt();
        int mItemFlags = (int)msg.readInt();
        int mAddAC = (int)msg.readInt();
        int mAddMAC = (int)msg.readInt();
        int mAddDC = (int)msg.readInt();
        int mAddMC = (int)msg.readInt();
        int mAddSC = (int)msg.readInt();
        int mLuck = (int)msg.readInt();
        int show_flags = (int)msg.readInt();
        int mProtect = (int)msg.readInt();
        int mItemlevel = (int)msg.readInt();
        int mItemexp = (int)msg.readInt();
        int mAddHp = (int)msg.readInt();
        int mAddMp = (int)msg.readInt();
        int mCritRate = (int)msg.readInt();
        int mZipNum = (int)msg.readInt();
        int mWashPrayAdd1 = (int)msg.readInt();
        int mWashPrayflags1 = (int)msg.readInt();
        int mWashPrayAdd2 = (int)msg.readInt();
        int mWashPrayflags2 = (int)msg.readInt();
        int mWashPrayAdd3 = (int)msg.readInt();
        int mWashPrayflags3 = (int)msg.readInt();
        int mWashPrayAdd4 = (int)msg.readInt();
        int mWashPrayflags4 = (int)msg.readInt();
        int mComat_effectiveness = (int)msg.readInt();
        // Stays null for an unknown side, which skips every update below.
        Dictionary<object, object> dictionary = null;
        if (tradeSide == 100)
        {
            dictionary = this.mMainCharacter.mThisTradeItems;
        }
        else
        {
            if (tradeSide == 101)
            {
                dictionary = this.mMainCharacter.mDesTradeItems;
            }
        }
        if (dictionary != null)
        {
            if (dictionary.ContainsKey(itemPosition))
            {
                lock (this.mMainCharacter.mDesTradeItems)
                {
                    InterItem interItem = (InterItem)dictionary[itemPosition];
                    interItem.mTypeID = typeId;
                    interItem.mDuraMax = mDuraMax;
                    interItem.mDuration = mDuration;
                    interItem.mValidation = mValidation;
                    interItem.mRemainTime = mRemainTime;
                    interItem.mItemFlags = mItemFlags;
                    interItem.mAddAC = mAddAC;
                    interItem.mAddMAC = mAddMAC;
                    interItem.mAddDC = mAddDC;
                    interItem.mAddMC = mAddMC;
                    interItem.mAddSC = mAddSC;
                    interItem.mAddHp = mAddHp;
                    interItem.mAddMp = mAddMp;
                    interItem.mLuck = mLuck;
                    interItem.show_flags = show_flags;
                    interItem.mProtect = mProtect;
                    interItem.mCritRate = mCritRate;
                    interItem.mItemlevel = mItemlevel;
                    interItem.mItemexp = mItemexp;
                    interItem.mZipNum = mZipNum;
                    interItem.mWashPrayAdd1 = mWashPrayAdd1;
                    interItem.mWashPrayflags1 = mWashPrayflags1;
                    interItem.mWashPrayAdd2 = mWashPrayAdd2;
                    interItem.mWashPrayflags2 = mWashPrayflags2;
                    interItem.mWashPrayAdd3 = mWashPrayAdd3;
                    interItem.mWashPrayflags3 = mWashPrayflags3;
                    interItem.mWashPrayAdd4 = mWashPrayAdd4;
                    interItem.mWashPrayflags4 = mWashPrayflags4;
                    interItem.mComat_effectiveness = mComat_effectiveness;
                    // A zero or negative type id withdraws the item from this side's trade list.
                    if (interItem.mTypeID <= 0)
                    {
                        dictionary.Remove(itemPosition);
                    }
                    else
                    {
                        lock (this.mItemDesp2)
                        {
                            if (mItemDesp2.ContainsKey(interItem.mTypeID))
                            {
                                interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                            }
                        }
                    }
                }
            }
            else
            {
                // Only new entries get mPosition, which is also their key in the chosen
                // dictionary.
                InterItem interItem = new InterItem();
                interItem.mPosition = itemPosition;
                interItem.mTypeID = typeId;
                interItem.mDuraMax = mDuraMax;
                interItem.mDuration = mDuration;
                interItem.mValidation = mValidation;
                interItem.mRemainTime = mRemainTime;
                interItem.mItemFlags = mItemFlags;
                interItem.mAddAC = mAddAC;
                interItem.mAddMAC = mAddMAC;
                interItem.mAddDC = mAddDC;
                interItem.mAddMC = mAddMC;
                interItem.mAddSC = mAddSC;
                interItem.mAddHp = mAddHp;
                interItem.mAddMp = mAddMp;
                interItem.mLuck = mLuck;
                interItem.show_flags = show_flags;
                interItem.mProtect = mProtect;
                interItem.mCritRate = mCritRate;
                interItem.mItemlevel = mItemlevel;
                interItem.mItemexp = mItemexp;
                interItem.mZipNum = mZipNum;
                interItem.mWashPrayAdd1 = mWashPrayAdd1;
                interItem.mWashPrayflags1 = mWashPrayflags1;
                interItem.mWashPrayAdd2 = mWashPrayAdd2;
                interItem.mWashPrayflags2 = mWashPrayflags2;
                interItem.mWashPrayAdd3 = mWashPrayAdd3;
                interItem.mWashPrayflags3 = mWashPrayflags3;
                interItem.mWashPrayAdd4 = mWashPrayAdd4;
                interItem.mWashPrayflags4 = mWashPrayflags4;
                interItem.mComat_effectiveness = mComat_effectiveness;
                // An empty-slot notice for a slot that is not held creates nothing; only items
                // with a positive type id are added.
                if (interItem.mTypeID > 0)
                {
                    lock (this.mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(interItem.mTypeID))
                        {
                            interItem.mSubType = mItemDesp2[interItem.mTypeID].SubType;
                        }
                    }
                    lock (this.mMainCharacter.mDesTradeItems)
                    {
                        dictionary[interItem.mPosition] = interItem;
                    }
                }
            }
        }
        // Sent on every path with no payload, so listeners must read both trade dictionaries to
        // find what changed.
        this.dispatchMsg(16184, null, false);
    }
}
