/*
 * Decodes server notifications from a ByteArray by reading ints and strings in a fixed order, then
 * either updates client-side state or packs the values into dictionaries and lists for
 * dispatchMsg. The state it updates includes ghosts on mMap, cached item and mount definitions,
 * equipment windows, strengthen tables and fields of mMainCharacter. Each read consumes the next
 * field, so the sequence of readInt and readString calls must match the server's layout exactly;
 * adding, dropping or reordering one read shifts every field after it. Some handlers rely on
 * others having run first: item changes take mSubType from mItemDesp2, which is filled by
 * netNotifyItemDesp, and mount changes look up resource ids in mMountDesp, which is filled by
 * netNotifyMountDesp. mMiniGhosts, mItemDesp2, mEquipWindow, mMountDesp and mGhosts are accessed
 * inside lock blocks.
 */
using System;
using System.Collections.Generic;
using InterMsg;

public partial class InterClient : UnityEngine.MonoBehaviour
{
    #region Imp

    /// <summary>
    /// Merges one item slot of one ghost into that ghost's mInfoItems, keyed by slot position; a
    /// type id of zero or less empties the slot. All 28 ints are read before any state is touched,
    /// so the message is fully consumed even when nothing ends up stored.
    /// </summary>
    void netNotifyInfoItemChange(ByteArray msg)
    {
        InterItem ii;
        // The id arrives as a signed int and is cast to uint, so a negative wire value becomes a
        // large key; for example -1 becomes 4294967295.
        uint ghost_id = (uint)msg.readInt();
        int iPosition = msg.readInt();
        int mTypeID = msg.readInt();
        int mDuraMax = msg.readInt();
        int mDuration = msg.readInt();
        int mItemFlags = msg.readInt();
		int mAddAC = msg.readInt();
        int mAddMAC = msg.readInt();
        int mAddDC = msg.readInt();
        int mAddMC = msg.readInt();		
		int mAddSC = msg.readInt();	
        int mLuck = msg.readInt();	
		int mProtect = msg.readInt();	
		//装备成长度等级
		int mItemlevel = msg.readInt();
		//装备成长度值
		int mItemexp = msg.readInt();
        int mAddHp = msg.readInt();	
        int mAddMp = msg.readInt();	
        // iLuck is a separate field from mLuck; below it is stored into mCritRate, not into a luck
        // field.
        int iLuck = msg.readInt();	
		//装备封灵符
		int mZipNum = msg.readInt();
		
		//装备洗炼信息
		//附加属性1
		int mWashPrayAdd1 = msg.readInt();
		//附加属性1洗炼类型
		int mWashPrayflags1 = msg.readInt();
		//附加属性2
		int mWashPrayAdd2 = msg.readInt();
		//附加属性2洗炼类型
		int mWashPrayflags2 = msg.readInt();
		//附加属性3
		int mWashPrayAdd3 = msg.readInt();
		//附加属性3洗炼类型
		int mWashPrayflags3 = msg.readInt();
		//附加属性4
		int mWashPrayAdd4 = msg.readInt();
		//附加属性4洗炼类型
		int mWashPrayflags4 = msg.readInt();
        int mComat_effectiveness = msg.readInt();

        InterGhost ig;
        // Lookup and creation happen under one lock, so two threads cannot each create their own
        // InterGhost for the same id. An unknown ghost gets a fresh empty entry, which later item
        // records then accumulate into.
        lock (this.mMap.mMiniGhosts)
        {
            if (this.mMap.mMiniGhosts.ContainsKey(ghost_id))
                ig = this.mMap.mMiniGhosts[ghost_id];
            else
            {
                this.mMap.mMiniGhosts[ghost_id] = new InterGhost();
                ig = this.mMap.mMiniGhosts[ghost_id];
            }
        }

        if (ig != null)
        {
            // An existing slot is updated in place on the same InterItem object, so any other
            // holder of that reference sees the new values.
            if (ig.mInfoItems.ContainsKey(iPosition))
            {
                ii = (InterItem)ig.mInfoItems[iPosition];
                ii.mTypeID = mTypeID;
                ii.mDuraMax = mDuraMax;
                ii.mDuration = mDuration;
                ii.mItemFlags = mItemFlags;
                ii.mAddAC = mAddAC;
                ii.mAddMAC = mAddMAC;
                ii.mAddDC = mAddDC;
                ii.mAddMC = mAddMC;
                ii.mAddSC = mAddSC;
                ii.mAddHp = mAddHp;
                ii.mAddMp = mAddMp;
                ii.mLuck = mLuck;
                ii.mProtect = mProtect;
                ii.mCritRate = iLuck;
                ii.mWashPrayAdd1 = mWashPrayAdd1;
                ii.mWashPrayflags1 = mWashPrayflags1;
                ii.mWashPrayAdd2 = mWashPrayAdd2;
                ii.mWashPrayflags2 = mWashPrayflags2;
                ii.mWashPrayAdd3 = mWashPrayAdd3;
                ii.mWashPrayflags3 = mWashPrayflags3;
                ii.mWashPrayAdd4 = mWashPrayAdd4;
                ii.mWashPrayflags4 = mWashPrayflags4;
                ii.mItemlevel = mItemlevel;
                ii.mItemexp = mItemexp;
                ii.mZipNum = mZipNum;
               
                ii.mComat_effectiveness = mComat_effectiveness;
					
                // A type id of zero or negative marks the slot as emptied, so the entry is removed
                // instead of being kept with new values.
                if (ii.mTypeID <= 0)
                {
                    //要删除
                    ig.mInfoItems.Remove(iPosition);
                }
                else
                {
                    // The key here is ii.mPosition, which this branch never rewrites, so it is the
                    // position set when the entry was first created.
                    ig.mInfoItems[ii.mPosition] = ii;
                    // SubType is copied only if netNotifyItemDesp has already cached this type id.
                    // Otherwise mSubType keeps whatever value it had before, which may belong to
                    // an older type id.
                    lock (mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(ii.mTypeID))
                            ii.mSubType = mItemDesp2[ii.mTypeID].SubType;
                    }
                }
            }
                //不存在游戏里面
            else
            {
                // A new slot is built with its position. It is stored only when mTypeID > 0, so a
                // removal notice for a slot that is not known does nothing.
                ii = new InterItem();
                ii.mPosition = iPosition;
                ii.mTypeID = mTypeID;
                ii.mDuraMax = mDuraMax;
                ii.mDuration = mDuration;
                ii.mItemFlags = mItemFlags;
                ii.mAddAC = mAddAC;
                ii.mAddMAC = mAddMAC;
                ii.mAddDC = mAddDC;
                ii.mAddMC = mAddMC;
                ii.mAddSC = mAddSC;
                ii.mAddHp = mAddHp;
                ii.mAddMp = mAddMp;
                ii.mLuck = mLuck;
                ii.mProtect = mProtect;
                ii.mCritRate = iLuck;
                ii.mWashPrayAdd1 = mWashPrayAdd1;
                ii.mWashPrayflags1 = mWashPrayflags1;
                ii.mWashPrayAdd2 = mWashPrayAdd2;
                ii.mWashPrayflags2 = mWashPrayflags2;
                ii.mWashPrayAdd3 = mWashPrayAdd3;
                ii.mWashPrayflags3 = mWashPrayflags3;
                ii.mWashPrayAdd4 = mWashPrayAdd4;
                ii.mWashPrayflags4 = mWashPrayflags4;
                ii.mItemlevel = mItemlevel;
                ii.mItemexp = mItemexp;
                ii.mZipNum = mZipNum;

                ii.mComat_effectiveness = mComat_effectiveness;
					
                // The lookup mirrors the update branch; the item is added to mInfoItems only after
                // its SubType is resolved.
                if (ii.mTypeID > 0)
                {
                    lock (mItemDesp2)
                    {
                        if (mItemDesp2.ContainsKey(ii.mTypeID))
                            ii.mSubType = mItemDesp2[ii.mTypeID].SubType;
                    }
                    ig.mInfoItems[ii.mPosition] = ii;
                }
            }
        }
    }

    /// <summary>
    /// Fills both sides of the trade on mMainCharacter in wire order: own money, vcoin and submit
    /// flag, then the partner's name, then the partner's money, vcoin, submit flag and level.
    /// Listeners receive a null payload and read these fields back from mMainCharacter.
    /// </summary>
    void netNotifyTradeInfo(ByteArray msg)
    {
        mMainCharacter.mTradeGameMoney = msg.readInt();
        mMainCharacter.mTradeVcoin = msg.readInt();
        mMainCharacter.mTradeSubmit = msg.readInt();
        mMainCharacter.mTradeTarget = readString(msg);
        mMainCharacter.mTradeDesGameMoney = msg.readInt();
        mMainCharacter.mTradeDesVcoin = msg.readInt();
        mMainCharacter.mTradeDesSubmit = msg.readInt();
        mMainCharacter.mTradeDesLevel = msg.readInt();
        // An empty partner name replaces both item dictionaries with new empty ones, so items left
        // from an earlier trade are dropped before listeners are notified.
        if (mMainCharacter.mTradeTarget.Length <= 0)
        {
            mMainCharacter.mThisTradeItems = new Dictionary<object, object>();
            mMainCharacter.mDesTradeItems = new Dictionary<object, object>();
        }
        dispatchMsg(Req.REQ_NOTIFY_TRADE_INFO, null);
    }
    /// <summary>
    /// Reads nothing from the message; listeners get an empty dictionary, so only the arrival of
    /// the notice matters.
    /// </summary>
    void netNotifyAutoFight(ByteArray msg)
    {
        Dictionary<object, object> p = new Dictionary<object, object>();
        dispatchMsg(Req.REQ_NOTIFY_AUTOFIGHT, p);
    }
    /// <summary>
    /// Packs equipment data under fixed string keys, including "arrtib" spelled as here; listeners
    /// must look up these exact spellings.
    /// </summary>
    void netNotifyEquipData(ByteArray msg)
    {
        Dictionary<object, object> dic = new Dictionary<object, object>();
        dic.Add("position", msg.readInt());
        dic.Add("level", msg.readInt());
        dic.Add("arrtib", readString(msg));
        dic.Add("gold", msg.readInt());
        dic.Add("point", msg.readInt());
        dic.Add("prob", msg.readInt());
        // The cast works because the boxed value came from readInt. The clamp only caps the top,
        // so 130 becomes 100 while a negative value passes through unchanged.
        if ((int)dic["prob"] > 100)
            dic["prob"] = 100;
        dic.Add("stone", msg.readInt());
        dispatchMsg(Req.REQ_NOTIFY_EIQIUP_DATA, dic);
    }
    /// <summary>
    /// Reads a count-prefixed list of position and item id pairs. Dictionary.Add throws on a
    /// repeated position, so a duplicate aborts the handler before anything is dispatched.
    /// </summary>
    void netNotifyEmailChangePack(ByteArray msg)
    {
        Dictionary<int, int> dic = new Dictionary<int, int>();
        int listLen = msg.readInt();
        for (int i = 0; i < listLen; i++)
        {
            int pos = msg.readInt();
            int itemId = msg.readInt();
            dic.Add(pos, itemId);
        }
        dispatchMsg(Req.REQ_NOTIFY_MAIL_EQUIP_CHANGE, dic);
    }
    /// <summary>
    /// Reads 15 ints for the main character's window at one position: position, luck and level,
    /// then base and max pairs for AC, MAC, DC, MC and SC, then hp and mp. The result replaces any
    /// earlier entry for that position, and then a strengthen notice is sent with no payload.
    /// </summary>
    void netNotifyEquipWindow(ByteArray msg)
    {
        InterEquipWindow iew = new InterEquipWindow();
		
        iew.mPosition = msg.readInt();
        iew.mLuck = msg.readInt();
        iew.mLevel = msg.readInt();
		iew.mAddAC = msg.readInt();		
		iew.mAddACMax = msg.readInt();

        iew.mAddMAC = msg.readInt();
		iew.mAddMACMax = msg.readInt();
		iew.mAddDC = msg.readInt();		
		iew.mAddDCMax = msg.readInt();

        iew.mAddMC = msg.readInt();
		iew.mAddMCMax = msg.readInt();
		iew.mAddSC = msg.readInt();		
		iew.mAddSCMax = msg.readInt();

        iew.mAddHp = msg.readInt();
        iew.mAddMp = msg.readInt();
		
        lock (mEquipWindow)
        {
            mEquipWindow[iew.mPosition] = iew;
        }
        dispatchMsg(Req.REQ_NOTIFY_STRENGTHEN, null);
    }
    /// <summary>
    /// Uses the same 15-int layout as netNotifyEquipWindow, followed by a trailing target id, so
    /// changes to one reader must be mirrored in the other. Results go into a per-target dictionary
    /// keyed by position, and no message is dispatched.
    /// </summary>
    void netNotifyTargetEquipWindow(ByteArray msg)
    {
        InterEquipWindow iew = new InterEquipWindow();
        iew.mPosition = msg.readInt();
        iew.mLuck = msg.readInt();
        iew.mLevel = msg.readInt();
		iew.mAddAC = msg.readInt();		
		iew.mAddACMax = msg.readInt();

        iew.mAddMAC = msg.readInt();
		iew.mAddMACMax = msg.readInt();
		iew.mAddDC = msg.readInt();		
		iew.mAddDCMax = msg.readInt();

        iew.mAddMC = msg.readInt();
		iew.mAddMCMax = msg.readInt();
		iew.mAddSC = msg.readInt();		
		iew.mAddSCMax = msg.readInt();

        iew.mAddHp = msg.readInt();
        iew.mAddMp = msg.readInt();
            
        // The target id is read last, after all window fields, which matches its position at the
        // end of the message.
        int targetID = msg.readInt();
        if (mTargetEquipWindow.ContainsKey(targetID))
        {
            mTargetEquipWindow[targetID][iew.mPosition] = iew;
        }
        else
        {
            Dictionary<int, InterEquipWindow> dic = new Dictionary<int, InterEquipWindow>();
            dic[iew.mPosition] = iew;
            mTargetEquipWindow[targetID] = dic;
        }
    }

    /// <summary>
    /// The VIP level is stored on mMainCharacter before dispatch, so listeners can read it from
    /// either the payload "level" key or the character.
    /// </summary>
    void netNotifyVipChange(ByteArray msg)
    {
        Dictionary<object, object> dic = new Dictionary<object, object>();
        mMainCharacter.mVip = msg.readInt();
        dic.Add("level", mMainCharacter.mVip);
        dispatchMsg(Req.REQ_NOTIFY_VIP_CHANGE, dic);
    }

    /// <summary>
    /// Builds one item definition from a long fixed sequence of fields: name and description
    /// strings first, then ints, with three more strings placed among the later fields. Later
    /// handlers resolve items against the cached result in mItemDesp2.
    /// </summary>
    void netNotifyItemDesp(ByteArray mMsg)
    {
        InterItemDef mInterItemDef = new InterItemDef();
        mInterItemDef.mName = readString(mMsg);

        mInterItemDef.mDesp = readString(mMsg);
        mInterItemDef.mTypeID = mMsg.readInt();
        mInterItemDef.mIconID = mMsg.readInt();
        mInterItemDef.mPrice = mMsg.readInt();
        mInterItemDef.mTeXiao = mMsg.readInt();
        mInterItemDef.mDurationMax = mMsg.readInt();
        mInterItemDef.mNeedType = mMsg.readInt();
        mInterItemDef.mNeedParam = mMsg.readInt();
        mInterItemDef.mNeedParam2 = mMsg.readInt();
        mInterItemDef.mColor = mMsg.readInt();
        mInterItemDef.mResourceID = mMsg.readInt();
        mInterItemDef.mInnerID = mMsg.readInt();

        mInterItemDef.mAC = mMsg.readInt();
        mInterItemDef.mACMax = mMsg.readInt();
        mInterItemDef.mMAC = mMsg.readInt();
        mInterItemDef.mMACMax = mMsg.readInt();
        mInterItemDef.mDC = mMsg.readInt();
        mInterItemDef.mDCMax = mMsg.readInt();
        mInterItemDef.mMC = mMsg.readInt();
        mInterItemDef.mMCMax = mMsg.readInt();
        mInterItemDef.mSC = mMsg.readInt();
        mInterItemDef.mSCMax = mMsg.readInt();
        mInterItemDef.mLuck = mMsg.readInt();
        mInterItemDef.mCurse = mMsg.readInt();

        mInterItemDef.mAccuracy = mMsg.readInt();
        mInterItemDef.mDodge = mMsg.readInt();
        mInterItemDef.mAntiMagic = mMsg.readInt();
        mInterItemDef.mAntiPoison = mMsg.readInt();
        mInterItemDef.mHpRecover = mMsg.readInt();
        mInterItemDef.mMpRecover = mMsg.readInt();
        mInterItemDef.SubType = mMsg.readInt();
        mInterItemDef.mXixueProb = mMsg.readInt();
        mInterItemDef.mXixuePres = mMsg.readInt();
        mInterItemDef.mFantanProb = mMsg.readInt();
        mInterItemDef.mFantanPres = mMsg.readInt();
        mInterItemDef.mMaxHp = mMsg.readInt();
        mInterItemDef.mMaxMp = mMsg.readInt();
        mInterItemDef.mMaxHpPres = mMsg.readInt();
        mInterItemDef.mMaxMpPres = mMsg.readInt();
        mInterItemDef.mOverLay = mMsg.readInt();
        mInterItemDef.mComatEffectiveness = mMsg.readInt();
        mInterItemDef.mQuality = mMsg.readInt();
        mInterItemDef.mHoldType = mMsg.readInt();
        mInterItemDef.mDoAction = mMsg.readInt();
        mInterItemDef.mCritRate = mMsg.readInt();

        mInterItemDef.mCanFusion = mMsg.readInt();
        mInterItemDef.mDecomposeGet = readString(mMsg);
        mInterItemDef.mDecomposeGetNum = readString(mMsg);
        mInterItemDef.mCanPray = mMsg.readInt();
        mInterItemDef.mAddCon = mMsg.readInt();
        mInterItemDef.mCostCon = mMsg.readInt();
        mInterItemDef.mItemType = mMsg.readInt();
        mInterItemDef.mRecycle = readString(mMsg);

        mInterItemDef.mCritValue = mMsg.readInt();
        mInterItemDef.mNeiGong = mMsg.readInt();
		
		mInterItemDef.mMaxRefineLevel = mMsg.readInt();
		
        mInterItemDef.mNextStrongHp = mMsg.readInt();
        mInterItemDef.mNextStrongMp = mMsg.readInt();
        mInterItemDef.mNextStrongAc = mMsg.readInt();
        mInterItemDef.mNextStrongAcMax = mMsg.readInt();
        mInterItemDef.mNextStrongMac = mMsg.readInt();
        mInterItemDef.mNextStrongMacMax = mMsg.readInt();
        mInterItemDef.mNextStrongDc = mMsg.readInt();
        mInterItemDef.mNextStrongDcMax = mMsg.readInt();
        mInterItemDef.mNextStrongMc = mMsg.readInt();
        mInterItemDef.mNextStrongMcMax = mMsg.readInt();
        mInterItemDef.mNextStrongSc = mMsg.readInt();
        mInterItemDef.mNextStrongScMax = mMsg.readInt();
        mInterItemDef.mNextRefineHp = mMsg.readInt();
        mInterItemDef.mNextRefineMp = mMsg.readInt();
        mInterItemDef.mNextRefineAc = mMsg.readInt();
        mInterItemDef.mNextRefineAcMax = mMsg.readInt();
        mInterItemDef.mNextRefineMac = mMsg.readInt();
        mInterItemDef.mNextRefineMacMax = mMsg.readInt();
        mInterItemDef.mNextRefineDc = mMsg.readInt();
        mInterItemDef.mNextRefineDcMax = mMsg.readInt();
        mInterItemDef.mNextRefineMc = mMsg.readInt();
        mInterItemDef.mNextRefineMcMax = mMsg.readInt();
        mInterItemDef.mNextRefineSc = mMsg.readInt();
        mInterItemDef.mNextRefineScMax = mMsg.readInt();

        // These aliases reuse values already read: HPChange and ZipType both copy mAC, MPChange
        // copies mMAC, and ZipNumber copies mDurationMax.
        mInterItemDef.HPChange = mInterItemDef.mAC;
        mInterItemDef.MPChange = mInterItemDef.mMAC;
        mInterItemDef.ZipType = mInterItemDef.mAC;
        mInterItemDef.ZipNumber = mInterItemDef.mDurationMax;
        // A description containing [T] must also contain a later [/T]; otherwise pEnd is -1 and
        // Substring throws. Text between the tags goes to mDesp2, and only the text after [/T]
        // stays in mDesp. For example, "[T]Sword[/T]Sharp" gives pBegin 0 and pEnd 8, so mDesp2 is
        // Substring(3,5) "Sword" and mDesp is Substring(12,5) "Sharp". Any text before [T] is
        // discarded.
        if (mInterItemDef.mDesp.Contains("[T]"))
        {
            int pBegin = mInterItemDef.mDesp.IndexOf("[T]");
            int pEnd = mInterItemDef.mDesp.IndexOf("[/T]");
            mInterItemDef.mDesp2 = mInterItemDef.mDesp.Substring(pBegin + 3, pEnd - pBegin - 3);
            mInterItemDef.mDesp = mInterItemDef.mDesp.Substring(pEnd + 4, mInterItemDef.mDesp.Length - pEnd - 4);
        }

        // The first definition stored for a type id wins; a later message with the same id is
        // discarded. Returning inside the lock still releases it.
        lock (mItemDesp2)
        {
            if (mItemDesp2.ContainsKey(mInterItemDef.mTypeID))
                return;
            mItemDesp2[mInterItemDef.mTypeID] = mInterItemDef;
        }
    }

    /// <summary>
    /// Reads a total, then a count-prefixed list of goods records of seven ints each. The
    /// dispatched dictionary holds only this message's goods, while mGuildGoods keeps goods from
    /// every message and overwrites entries that share a position.
    /// </summary>
    public void netNotifyGuildShop(ByteArray mMsg)
    {
        Dictionary<object,InterGoods> dic = new Dictionary<object,InterGoods>();
        
        int totalPoint = mMsg.readInt();
        int itemsNum = mMsg.readInt();
        
        for (int j = 0; j < itemsNum; j++)
        {
            InterGoods itemInfo = new InterGoods();
            itemInfo.pos = mMsg.readInt();//位置
            itemInfo.type_id = mMsg.readInt();//typeid
            itemInfo.price = mMsg.readInt();
            itemInfo.price_type = mMsg.readInt();
            itemInfo.limit_type = mMsg.readInt();
            itemInfo.limit_param = mMsg.readInt();
            itemInfo.need_param = mMsg.readInt();	      		
            // Dictionary.Add throws if one message repeats a position, which stops the handler
            // before dispatch.
            dic.Add(itemInfo.pos,itemInfo);
            if (mMainCharacter.mGuildGoods.ContainsKey(itemInfo.pos))
            {
                mMainCharacter.mGuildGoods[itemInfo.pos] = itemInfo;
            }
            else
            {
                mMainCharacter.mGuildGoods.Add(itemInfo.pos,itemInfo);
            }
        }
        dispatchMsg(Req.REQ_NOTIFY_GUILD_SHOP,dic);
    }
    /// <summary>
    /// Forwards a single shop slot change as five named ints; no cached state is touched.
    /// </summary>
    private void netNotifyGuildShop_Update(ByteArray mMsg)
    {
        int playerid = mMsg.readInt();
        int page = mMsg.readInt();
        int index = mMsg.readInt();
        int itemid = mMsg.readInt();
        int num = mMsg.readInt();
        Dictionary<string, int> dic = new Dictionary<string, int>();
        dic.Add("playerid", playerid);
        dic.Add("page", page);
        dic.Add("index", index);
        dic.Add("itemid", itemid);
        dic.Add("num", num);
        dispatchMsg(Req.REQ_NOTIFY_GUILD_SHOP_UPDATE, dic);
    }
    /// <summary>
    /// Reads a count-prefixed guild log. Each record is type, time, two names and one int, read in
    /// that order.
    /// </summary>
    private void netNotifyGuildRecord(ByteArray mMsg)
    {
        int count = mMsg.readInt();
        List<stResGuildEventLog> record = new List<stResGuildEventLog>();
        for (int i = 0; i < count; i++)
        {
            stResGuildEventLog ai = new stResGuildEventLog();
            ai.nType = mMsg.readInt();
            ai.nTime = mMsg.readInt();

            ai.szName1 = readString(mMsg);
            ai.szName2 = readString(mMsg); 	
            ai.nParam1 = mMsg.readInt();
            record.Add(ai);
        }

        dispatchMsg(Req.REQ_NOTIFY_GUILD_RECORD,record);

    }
    /// <summary>
    /// Reads a count of groups, each holding a type, an attribute count and that many attribute and
    /// value pairs. mType / 100 routes a group: 101 to 199 go to SoldiersStrengthen, 201 to 299 to
    /// MasterStrengthen, 301 to 399 to PriestsStrengthen; for example 205 gives 2, so the data
    /// lands in MasterStrengthen[205]. Pairs for any other range are still read, which keeps the
    /// stream aligned, but they are not stored.
    /// </summary>
    private void netNotifyStrengthenParam(ByteArray mMsg)
    {
        int num = mMsg.readInt();
        for (int i = 0; i < num; i++)
        {
            int mType = mMsg.readInt();
            int attriNum = mMsg.readInt();
            // This is overwritten for each group, so after the loop it holds the attribute count
            // of the last group.
            StrengthenNum = attriNum;
            for (int j = 0; j < attriNum; j++)
            {
                int mAttributeType = mMsg.readInt();
                int mParam = mMsg.readInt();
                // Integer division truncates toward zero, so 99 gives 0 and -150 gives -1; both
                // fall through the switch.
                switch (mType / 100)
                {
                    case 1:
                        if (SoldiersStrengthen.ContainsKey(mType))
                        {
                            // An existing table is updated one attribute at a time, so attributes
                            // missing from this message keep their earlier values.
                            SoldiersStrengthen[mType][mAttributeType] = mParam;
                        }
                        else
                        {
                            Dictionary<int, int> value = new Dictionary<int, int>();
                            value[mAttributeType] = mParam;
                            SoldiersStrengthen[mType] = value;
                        }
                        break;
                    case 2:
                        if (MasterStrengthen.ContainsKey(mType))
                        {
                            MasterStrengthen[mType][mAttributeType] = mParam;
                        }
                        else
                        {
                            Dictionary<int, int> value = new Dictionary<int, int>();
                            value[mAttributeType] = mParam;
                            MasterStrengthen[mType] = value;
                        }
                        break;
                    case 3:
                        if (PriestsStrengthen.ContainsKey(mType))
                        {
                            PriestsStrengthen[mType][mAttributeType] = mParam;
                        }
                        else
                        {
                            Dictionary<int, int> value = new Dictionary<int, int>();
                            value[mAttributeType] = mParam;
                            PriestsStrengthen[mType] = value;
                        }
                        break;
                }
            }
        }
    }
    /// <summary>
    /// Forwards a fast strengthen result as nine named ints. The key "positon" is spelled as here
    /// and listeners must use that spelling.
    /// </summary>
    private void netNotifyFastStrengthen(ByteArray mMsg)
    {
        int msgPosition = mMsg.readInt();
        int msgLevel = mMsg.readInt();
        int msgStatus = mMsg.readInt();
        int msgGold = mMsg.readInt();
        int msgVcoin = mMsg.readInt();
        int msgProtection = mMsg.readInt();
        int msgBuyProtection = mMsg.readInt();
        int msgStone = mMsg.readInt();
        int msgUpgradeCnt = mMsg.readInt();
        Dictionary<string, int> p = new Dictionary<string, int>();
        p.Add("positon", msgPosition);
        p.Add("toLevel", msgLevel);
        p.Add("upgradeStatus", msgStatus);
        p.Add("useGold", msgGold);
        p.Add("useVcoin", msgVcoin);
        p.Add("useProtectionNum", msgProtection);
        p.Add("autoBuyProtectionCnt", msgBuyProtection);
        p.Add("useStones", msgStone);
        p.Add("operateCnt", msgUpgradeCnt);
        dispatchMsg(Req.REQ_NOTIFY_FAST_UPDATE, p);
    }
    /// <summary>
    /// Forwards an int flag and three strings, read in this order, as a named payload.
    /// </summary>
    private void netNotifyNewFunction(ByteArray mMsg)
    {
        int msgFlag = mMsg.readInt();
        string msgIcon = readString(mMsg);
        string msgUpTip = readString(mMsg);
        string msgDetailCon = readString(mMsg);
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("flag", msgFlag);
        p.Add("Icon", msgIcon);
        p.Add("msg", msgUpTip);
        p.Add("msgDetail", msgDetailCon);
        dispatchMsg(Req.REQ_NOTIFY_NEWFUNCTION, p);
    }
    /// <summary>
    /// Reads a string type followed by three ints; all four go to listeners under the keys below.
    /// </summary>
    private void netNotifyActivityLevel(ByteArray mMsg)
    {
        string type = readString(mMsg);
        int addPoint = mMsg.readInt();
        int allPoint = mMsg.readInt();
		int addCnt = mMsg.readInt();
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("addtype", type);
        p.Add("addpoint", addPoint);
        p.Add("allpoint", allPoint);
		p.Add("addCnt",addCnt);
        dispatchMsg(Req.REQ_NOTIFY_ACTIVITY_LEVEL, p);
    }
    /// <summary>
    /// The payload mixes "secret_name" with item records keyed "0", "1" and so on. For example, num
    /// 2 yields keys secret_name, "0" and "1", so listeners find records by index string.
    /// </summary>
    private void netNotifySecretParam(ByteArray mMsg)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        string name = readString(mMsg);
        int num = mMsg.readInt();
        Dictionary<string, object> m;
        p.Add("secret_name", name);
        for (int i = 0; i < num; i++)
        {
            int pos = mMsg.readInt();
            int iItemID = mMsg.readInt();
            int iDisable = mMsg.readInt();
            int itemnum = mMsg.readInt();
            m = new Dictionary<string, object>();
            m.Add("pos", pos);
            m.Add("iItemID", iItemID);
            m.Add("iDisable", iDisable);
            m.Add("num", itemnum);
            p.Add(i.ToString(), m);
        }
        dispatchMsg(Req.REQ_NOTIFY_SECRTE_PARAM, p);
    }

    /// <summary>
    /// Uses the same indexed-key scheme as netNotifySecretParam, but the record layout is type id,
    /// name, position, count, and three header keys come first.
    /// </summary>
    private void netNotifySecretResult(ByteArray mMsg)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        Dictionary<string, object> m;
        int send_type = mMsg.readInt();
        string name = readString(mMsg);
        int findnum = mMsg.readInt();
        int num = mMsg.readInt();
        p.Add("send_type", send_type);
        p.Add("name", name);
        p.Add("treasure_find_num", findnum);
        for (int i = 0; i < num; i++)
        {
            int type_id = mMsg.readInt();
            string treasure_name = readString(mMsg);
            int Pos = mMsg.readInt();
            int Num = mMsg.readInt();
            m = new Dictionary<string, object>();
            m.Add("type_id", type_id);
            m.Add("treasure_name", treasure_name);
            m.Add("pos", Pos);
            m.Add("num", Num);
            p.Add(i.ToString(), m);
        }

        dispatchMsg(Req.REQ_NOTIFY_SECRTE_RESULT, p);
    }
    /// <summary>
    /// The bare int is boxed as the payload, with no dictionary around it.
    /// </summary>
    private void netNotifySecretType(ByteArray mMsg)
    {
        int Type = mMsg.readInt();
        dispatchMsg(Req.REQ_NOTIFY_SECRTE_RESULT_TYPE, Type);
    }
    /// <summary>
    /// Level, donation and member cap apply only to the main character's guild, found by name; if
    /// mGuildList lacks that name the values are dropped. The refresh is dispatched in either case.
    /// </summary>
    private void netNotifyGuildLevel(ByteArray mMsg)
    {
        string guildname = mMainCharacter.mGuildName;
        int iLevel = mMsg.readInt();
        int iDonation = mMsg.readInt();
        int iMax = mMsg.readInt();
        if (mGuildList.ContainsKey(guildname))
        {
            InterGuild guild = mGuildList[guildname];
            guild.mDonation = iDonation;
            guild.mLevel = iLevel;
            guild.Member_Max = iMax;
            mGuildList[guildname] = guild;
        }
        dispatchMsg(Req.REQ_NOTIFY_GUILD_LEVEL_REFRESH);
    }
    /// <summary>
    /// Forwards a single int window id as the payload.
    /// </summary>
    private void cNotifyEveryDayWindowid(ByteArray mMsg)
    {
        int windowid = mMsg.readInt();
        dispatchMsg(Req.REQ_NOTIFY_EVERYDAY_WINDOW_ID, windowid);
    }
    /// <summary>
    /// Reads two sets of x, y and direction in the order c then s, and forwards them under the keys
    /// below.
    /// </summary>
    void netNotifyMainPlayerLocalPosition(ByteArray mMsg)
    {
        int mapcposx = mMsg.readInt();
        int mapcposy = mMsg.readInt();
        int cdir = mMsg.readInt();
        int mapspos_x = mMsg.readInt();
        int mapspos_y = mMsg.readInt();
        int sdir = mMsg.readInt();
        Dictionary<string, int> m = new Dictionary<string, int>();
        m.Add("cpos_x", mapcposx);
        m.Add("cpos_y", mapcposy);
        m.Add("cdir", cdir);
        m.Add("spos_x", mapspos_x);
        m.Add("spos_y", mapspos_y);
        m.Add("sdir", sdir);
        dispatchMsg(Req.REQ_NOTIFY_MAIN_POSITION, m);
    }
    /// <summary>
    /// Reads the mail index, title and content type, and forwards them as one named payload.
    /// </summary>
    private void netNotifyNewMail(ByteArray mMsg)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        int mailIndex = mMsg.readInt();
        string strtitle = readString(mMsg);
		int content_type = mMsg.readInt();
        p.Add("index", mailIndex);
        p.Add("strTitle", strtitle);
		p.Add("content_type", content_type);
        dispatchMsg(Req.REQ_NOTIFY_NEW_MAIL, p);
    }
    /// <summary>
    /// Reads a count-prefixed list of indexes; "size" repeats that count next to the list.
    /// </summary>
    private void netNotifyDeleteMessages(ByteArray mMsg)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        List<int> vec = new List<int>();
        int num = mMsg.readInt();
        for (int i = 0; i < num; i++)
        {
            int index = mMsg.readInt();
            vec.Add(index);
        }
        p.Add("size", num);
        p.Add("index", vec);
        dispatchMsg(Req.REQ_NOTIFY_DELETE_MESSAGES, p);
    }
    /// <summary>
    /// Each mail record has six fields; the last int is passed on under "leftDay".
    /// </summary>
    private void netNotifyMail(ByteArray mMsg)
    {
        List<Dictionary<string, object>> listdic = new List<Dictionary<string, object>>();
        int num = mMsg.readInt();
        for (int i = 0; i < num; i++)
        {
            Dictionary<string, object> m = new Dictionary<string, object>();
            int mailIndex = mMsg.readInt();
            int Mail_istate = mMsg.readInt();
            int Mail_Time = mMsg.readInt();
            int content_type = mMsg.readInt();
            string strSender = readString(mMsg);
            int Mail_iDate = mMsg.readInt();
            m.Add("index", mailIndex);
            m.Add("istate", Mail_istate);
            m.Add("mailtime", Mail_Time);
			m.Add("content_type", content_type);
            m.Add("strSender", strSender);
            m.Add("leftDay", Mail_iDate);
            listdic.Add(m);
        }
        dispatchMsg(Req.REQ_NOTIFY_MAIL, listdic);
    }
    private void netNotifyMailTitle(ByteArray mMsg)
    {
        Dictionary<string, object> m = new Dictionary<string, object>();
        int mailIndex = mMsg.readInt();
        int Mail_istate = mMsg.readInt();
        string strtitle = readString(mMsg);
        m.Add("index", mailIndex);
        m.Add("istate", Mail_istate);
        m.Add("strTitle", strtitle);
        dispatchMsg(Req.REQ_NOTIFY_MAIL_TITLE, m);
    }
    /// <summary>
    /// The layout is content string, three ints, a count-prefixed attachment list of three ints
    /// each, and then the sender string. The sender must be read after the loop, or it would be
    /// taken from the attachment bytes.
    /// </summary>
    private void netNotifyMailData(ByteArray mMsg)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        List<Dictionary<string, int>> items = new List<Dictionary<string, int>>();
        string strContent = readString(mMsg);
        int mailIndex = mMsg.readInt();
        int Mail_istate = mMsg.readInt();
        int Mail_Time = mMsg.readInt();
        int num = mMsg.readInt();
        for (int i = 0; i < num; i++)
        {
            Dictionary<string, int> m = new Dictionary<string, int>();
            int type_id = mMsg.readInt();
            int item_num = mMsg.readInt();
            int item_flags = mMsg.readInt();
            m.Add("type_id", type_id);
            m.Add("num", item_num);
            m.Add("flag", item_flags);
            items.Add(m);
        }
        string sender = readString(mMsg);
        p.Add("strContent", strContent);
        p.Add("index", mailIndex);
        p.Add("istate", Mail_istate);
        p.Add("recivetime", Mail_Time);
        p.Add("items", items);
        p.Add("strSender", sender);
        dispatchMsg(Req.REQ_NOTIFY_MAIL_DATA, p);
    }
    /// <summary>
    /// Reads three ints and renames them in the payload to "openstate" and "mailnewstate".
    /// </summary>
    private void netNotifyMailItem(ByteArray mMsg)
    {
        Dictionary<string, int> p = new Dictionary<string, int>();
        int mailIndex = mMsg.readInt();
        int Mail_istate = mMsg.readInt();
        int Mail_iAssign = mMsg.readInt();
        p.Add("index", mailIndex);
        p.Add("openstate", Mail_istate);
        p.Add("mailnewstate", Mail_iAssign);
        dispatchMsg(Req.REQ_NOTIFY_MAIL_ITEM, p);
    }
    /// <summary>
    /// Reads 28 ints and then the name and description strings. The strings come last here, unlike
    /// item definitions, where they lead.
    /// </summary>
    private void netNotifyMountDesp(ByteArray mMsg)
    {
        InterMountDef mountDef = new InterMountDef();
        mountDef.mType_id = mMsg.readInt();
        mountDef.mResource_id = mMsg.readInt();
        mountDef.mCoin_id = mMsg.readInt();
        mountDef.mAdd_hp = mMsg.readInt();
        mountDef.mAdd_mp = mMsg.readInt();
        mountDef.mAdd_ac = mMsg.readInt();
        mountDef.mAdd_acmax = mMsg.readInt();
        mountDef.mAdd_mac = mMsg.readInt();
        mountDef.mAdd_macmax = mMsg.readInt();
        mountDef.mAdd_dc = mMsg.readInt();
        mountDef.mAdd_dcmax = mMsg.readInt();
        mountDef.mAdd_mc = mMsg.readInt();
        mountDef.mAdd_mcmax = mMsg.readInt();
        mountDef.mAdd_sc = mMsg.readInt();
        mountDef.mAdd_sc_max = mMsg.readInt();
        mountDef.mAdd_luck = mMsg.readInt();
        mountDef.mAdd_crit_rate = mMsg.readInt();
        mountDef.mAdd_accuracy = mMsg.readInt();
        mountDef.mAdd_dodge = mMsg.readInt();
        mountDef.mAdd_xuxue_prob = mMsg.readInt();
        mountDef.mAdd_xuxue_pre = mMsg.readInt();
        mountDef.mAdd_hp_pres = mMsg.readInt();
        mountDef.mAdd_mp_pres = mMsg.readInt();
        mountDef.mAdd_ac_pres = mMsg.readInt();
        mountDef.mAdd_mac_pres = mMsg.readInt();
        mountDef.mAdd_crit_rate_pres = mMsg.readInt();
        mountDef.mAdd_Speed = mMsg.readInt();
        mountDef.mAdd_comat_effectiveness = mMsg.readInt();
        mountDef.mName = readString(mMsg);
        mountDef.mDesp = readString(mMsg);
        // Unlike item definitions, a newer mount definition replaces a cached one with the same
        // type id.
        lock (this.mMountDesp)
        {
            if (this.mMountDesp.ContainsKey(mountDef.mType_id))
            {
                this.mMountDesp[mountDef.mType_id] = mountDef;
            }
            else
            {
                this.mMountDesp.Add(mountDef.mType_id, mountDef);
            }
        }
    }
    /// <summary>
    /// Reads an operation code and a four-int mount record. Op 0 removes the mount by definition
    /// id, op 1 adds or replaces it, and any other op changes no dictionary but still reaches the
    /// dispatch at the end.
    /// </summary>
    private void netNotifyMountChange(ByteArray mMsg)
    {
        int mountOP = mMsg.readInt();
        InterMount interMount = new InterMount();
        interMount.mMountDefID = mMsg.readInt();
        interMount.mMountFlag = mMsg.readInt();
        interMount.mCreateTime = mMsg.readInt();
        interMount.mExpireTime = mMsg.readInt();
switch (mountOP)
        {
            case 0:
                //坐骑已经删除
                if (mMainCharacter.mMountDic.ContainsKey(interMount.mMountDefID))
                {
                    mMainCharacter.mMountDic.Remove(interMount.mMountDefID);
                }
                break;
            case 1:
                //坐骑修改或者新添加
                if (mMainCharacter.mMountDic.ContainsKey(interMount.mMountDefID))
                {
                    mMainCharacter.mMountDic[interMount.mMountDefID] = interMount;
                }
                else
                {
                    mMainCharacter.mMountDic.Add(interMount.mMountDefID, interMount);
                }
                break;
        }
        // The resource id is looked up only when op is non-zero and the definition is cached;
        // otherwise it stays -1 and the ghost update is skipped.
        int mountResourceID = -1;
        lock (this.mMountDesp)
        {
            if (mountOP != 0 && this.mMountDesp.ContainsKey(interMount.mMountDefID))
            {
                mountResourceID = this.mMountDesp[interMount.mMountDefID].mResource_id;
            }
        }
        // The map ghost is changed only when the resource id is positive and differs from
        // mMainCharacter.mMount. The ghost's mMount is updated, mMainCharacter.mMount is left as
        // it was, and listeners are told that the main character moved.
        if (mountResourceID > 0)
        {
            if (mMainCharacter.mMount != mountResourceID)
            {
                lock (this.mMap.mGhosts)
                {
                    // mGhosts is keyed by the id's string form, unlike mMiniGhosts, which uses
                    // uint keys.
                    if (this.mMap.mGhosts.ContainsKey(mMainCharacter.mID.ToString()))
                    {
                        InterGhost ig;
                        ig = this.mMap.mGhosts[mMainCharacter.mID.ToString()];
                        ig.mMount = mountResourceID;
                        dispatchMsg(Req.REQ_NOTIFY_GHOST_MOVE, mMainCharacter.mID);
                    }
                }
            }
        }
        // Sent on every path, including removals and unknown op codes.
        dispatchMsg(Req.REQ_NOTIFY_MOUNT_UPLATE);
    }
    /// <summary>
    /// Stores the activated mount id and sends a payload-free notice; listeners read the id from
    /// mMountSystem.
    /// </summary>
    private void netNotifyActivatedMount(ByteArray mMsg)
    {
        mMainCharacter.mMountSystem.mActivatedMount = mMsg.readInt();
        dispatchMsg(Req.REQ_NOTIFY_MOUNT_ATIVATED);
    }
    /// <summary>
    /// Reads job, level and 17 stats, with each max value before its base for AC, MAC, DC, MC and
    /// SC, which is the reverse of the equipment window layout. Each message appends a new entry
    /// and never replaces one, so repeated notices for the same job and level add duplicate
    /// entries.
    /// </summary>
    private void netNotifyMountTrainAttributeInfo(ByteArray mMsg)
    {
        MountTrainAttributeInfo mountTrainAttributeInfo = new MountTrainAttributeInfo();
        mountTrainAttributeInfo.mJob = mMsg.readInt();
        mountTrainAttributeInfo.mLevel = mMsg.readInt();
        mountTrainAttributeInfo.mHpMax = mMsg.readInt();
        mountTrainAttributeInfo.mMpMax = mMsg.readInt();
        mountTrainAttributeInfo.mACMax = mMsg.readInt();
        mountTrainAttributeInfo.mAC = mMsg.readInt();
        mountTrainAttributeInfo.mMACMax = mMsg.readInt();
        mountTrainAttributeInfo.mMAC = mMsg.readInt();
        mountTrainAttributeInfo.mDCMax = mMsg.readInt();
        mountTrainAttributeInfo.mDC = mMsg.readInt();
        mountTrainAttributeInfo.mMCMax = mMsg.readInt();
        mountTrainAttributeInfo.mMC = mMsg.readInt();
        mountTrainAttributeInfo.mSCMax = mMsg.readInt();
        mountTrainAttributeInfo.mSC = mMsg.readInt();
        mountTrainAttributeInfo.mAccuracy = mMsg.readInt();
        mountTrainAttributeInfo.mDodge = mMsg.readInt();
        mountTrainAttributeInfo.mCritRate = mMsg.readInt();
        mountTrainAttributeInfo.mLuckyValue = mMsg.readInt();
        mountTrainAttributeInfo.mPower = mMsg.readInt();
        mMainCharacter.mMountTrainAttributeInfoList.Add(mountTrainAttributeInfo);

    }
    #endregion
}
