/*
 * Decodes server notifications and replies for the client. Each handler reads fields from a
 * ByteArray in a fixed order, updates cached client state, and then usually calls dispatchMsg with
 * a numeric event id and an optional payload. The cached state includes the main character's
 * items, friends, consignments and gem slots, the map's ghost tables, and many scalar fields.
 * Shared collections are locked while being changed. Every read must follow the wire order
 * exactly, because one skipped or extra read shifts every later value in the same message.
 */
using System.Collections.Generic;
using InterMsg;

public partial class InterClient
{
		/// <summary>
		/// Reads a header of flags, len and num, then num entries whose layout and destination
		/// depend on flags. Each entry becomes a dictionary keyed by field name. Values 1 to 4 each
		/// rebuild one treasure list from scratch. Value 5 deletes items from the main character's
		/// bag. Any other flags value reads none of the entries.
		/// </summary>
		private void netNotifyTreasuresList (ByteArray msg)
		{
				int flags = msg.readInt ();
				int len = msg.readInt ();
				int num = msg.readInt ();
				int i = 0;
				Dictionary<object,object> data = new Dictionary<object, object> ();
				if (flags == 1) {
						// Clear empties the old list object in place, so any other reference to
						// that same list also sees it empty before the field gets a new list.
						mTreasureFindResult.Clear ();
						mTreasureFindResult = null;
						mTreasureFindResult = new List<object> ();
						// With num 0 the loop does nothing, and the treasure list ends up new and
						// empty.
						for (i=0; i<num; i++) {
								data = new Dictionary<object, object> ();
								data.Add ("type_id", msg.readInt ());
								data.Add ("treasure_name", readString (msg));
								data.Add ("treasure_color", msg.readInt ());
								mTreasureFindResult.Add (data);
						}
				} else if (flags == 2) {
						mTreasureList = null;
						mTreasureList = new List<object> ();
						for (i=0; i<num; i++) {
								data = new Dictionary<object, object> ();
								data.Add ("type_id", msg.readInt ());
								data.Add ("treasure_name", readString (msg));
								data.Add ("treasure_color", msg.readInt ());
								mTreasureList.Add (data);
						}
				} else if (flags == 3) {
						mTreasureRecentList = null;
						mTreasureRecentList = new List<object> ();
						for (i=0; i<num; i++) {
								data = new Dictionary<object, object> ();
								data.Add ("type_id", msg.readInt ());
								data.Add ("treasure_name", readString (msg));
								data.Add ("treasure_color", msg.readInt ());
								mTreasureRecentList.Add (data);
						}
				} else if (flags == 4) {
						mTreasureFindNews = null;
						mTreasureFindNews = new List<object> ();
						for (i=0; i<num; i++) {
								data = new Dictionary<object, object> ();
								data.Add ("type_id", msg.readInt ());
								data.Add ("treasure_name", readString (msg));
								data.Add ("treasure_color", msg.readInt ());
								mTreasureFindNews.Add (data);
						}
						// Flag 4 is the only treasure case that raises an event; the other lists
						// are replaced silently.
						dispatchMsg (13424, null);
				} else if (flags == 5) {
						// Flag 5 entries carry a position instead of a colour. The item at that
						// position is removed from mItems and nothing is stored, so data only
						// serves as a temporary holder.
						for (i=0; i<num; i++) {
								data = new Dictionary<object, object> ();
								data.Add ("type_id", msg.readInt ());
								data.Add ("treasure_name", readString (msg));
								data.Add ("position", msg.readInt ());
								// The lock is taken once per entry, so other threads may touch
								// mItems between removals of one message.
								lock (mMainCharacter.mItems) {
										if (mMainCharacter.mItems.ContainsKey (data ["position"])) {
												mMainCharacter.mItems.Remove (data ["position"]);
										}
								}
						}
				}
		}

		/// <summary>
		/// Caches flags, title and content for the blackboard, then raises the event with no
		/// payload; listeners must read the cached fields.
		/// </summary>
		private void netNotifyBlackBoard (ByteArray msg)
		{
				int flags = msg.readInt ();
				string title = readString (msg);
				string content = readString (msg);
				mBlackBoardFlags = flags;
				mBlackBoardTitle = title;
				mBlackBoardMsg = content;
				dispatchMsg (16240);
		}

		// 好友数据改变了

		void netNotifyFriendChange (ByteArray msg)
		{
				// Ten fields are read in wire order before the lock, so the stream is consumed
				// fully even when the friend entry ends up unchanged.
				string name = readString (msg);
				int title = msg.readInt ();
				int online_state = msg.readInt ();
				int job = msg.readInt ();
				int level = msg.readInt ();
				int rebornlevel = msg.readInt ();
				int gender = msg.readInt ();
				int comat_effectiveness = msg.readInt ();
				int vip_time = msg.readInt ();	
				string guildName = readString (msg);
				lock (mMainCharacter.mFriends) {
						if (mMainCharacter.mFriends.ContainsKey (name)) {
								// A negative title means removal. For a name not already present,
								// a negative title does nothing at all.
								if (title < 0) {
										mMainCharacter.mFriends.Remove (name);
								} else {
										// Updates the existing dictionary in place, so anyone
										// holding a reference to it sees the new values without
										// being notified.
										Dictionary<object,object> data = (Dictionary<object,object>)mMainCharacter.mFriends [name];
										data ["title"] = title;
										data ["online_state"] = online_state;
										data ["job"] = job;
										data ["level"] = level;
										data ["rebornlevel"] = rebornlevel;
										data ["gender"] = gender;
										data ["comat_effectiveness"] = comat_effectiveness;
										data ["vip_time"] = vip_time;
										data ["guildName"] = guildName;
								}	
						} else if (title >= 0) {
								Dictionary<object,object> data = new Dictionary<object, object> ();
								data.Add ("name", name);
								data.Add ("title", title);
								data.Add ("online_state", online_state);
								data.Add ("job", job);
								data.Add ("level", level);
								data.Add ("rebornlevel", rebornlevel);
								data.Add ("gender", gender);
								data.Add ("comat_effectiveness", comat_effectiveness);
								data.Add ("vip_time", vip_time);
								data.Add ("guildName", guildName);
								// The indexer is used here, and it would also overwrite an
								// existing key. The branch is only reached when the name is
								// absent, so it behaves as an insert.
								mMainCharacter.mFriends [name] = data;
						}
				}
		}

		/// <summary>
		/// Forwards a single panel index read from the stream as the event payload.
		/// </summary>
		private void netNotifyGuiOpenPanel (ByteArray msg)
		{
				int index = msg.readInt ();
				dispatchMsg (16233, index);
		}

		/// <summary>
		/// The chat handlers below each read one string and forward it under a channel-specific
		/// event id. Private chat instead packs uid, target name and text into a dictionary.
		/// </summary>
		void netResMapChat (ByteArray msg)
		{
				string chat = readString (msg);
				dispatchMsg (12545, chat);

		}

		void netResPrivateChat (ByteArray msg)
		{
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("uid", readString (msg));
				data.Add ("targetname", readString (msg));
				data.Add ("msg", readString (msg));


				dispatchMsg (12561, data);
		}

		void netResGroupChat (ByteArray msg)
		{
				string chat = readString (msg);
				dispatchMsg (12593, chat);
		}

		void netResGuildChat (ByteArray msg)
		{
				string chat = readString (msg);
				dispatchMsg (12577, chat);
		}

		void netResNormalChat (ByteArray msg)
		{
				string chat = readString (msg);
				dispatchMsg (12609, chat);
		}

		/// <summary>
		/// Only the item id is forwarded; no cached state changes.
		/// </summary>
		void netResUpgradeNoGold (ByteArray msg)
		{
				int itemID = msg.readInt ();
				dispatchMsg (14870, itemID);
		}

		void netResWorldChat (ByteArray msg)
		{
				string chat = readString (msg);
				dispatchMsg (12641, chat);
		}

		void netResHornChat (ByteArray msg)
		{
				string chat = readString (msg);
				dispatchMsg (12625, chat);
		}

		/// <summary>
		/// Stores the current and next prosperity values before raising the event, which carries no
		/// payload.
		/// </summary>
		void netNotifyProsperityChange (ByteArray msg)
		{
				mProsperity = msg.readInt (); 
				mProsperityNext = msg.readInt ();
				dispatchMsg (16232);
		}

		/// <summary>
		/// Builds the reply dictionary and also copies each field into its own cached member. The
		/// casts succeed because the values were stored as the int and string types read from the
		/// stream.
		/// </summary>
		void netResInfoItemExchange (ByteArray msg)
		{
				Dictionary<object,object> data = new Dictionary<object, object> ();
				data.Add ("pos", msg.readInt ());
				data.Add ("type_id", msg.readInt ());
				data.Add ("ret", msg.readInt ());
				data.Add ("msg", readString (msg));
				mInfoItemExchangeResult = (int)data ["ret"];
				mInfoItemExchangePos = (int)data ["pos"];
				mInfoItemExchangeMsg = (string)data ["msg"];
				mInfoItemExchangeTypeID = (int)data ["type_id"];
				dispatchMsg (13937, data);
		}

		/// <summary>
		/// Same first three fields as the info variant, but nothing is cached and there is no
		/// message string.
		/// </summary>
		void netResItemExchange (ByteArray msg)
		{
				Dictionary<object,object> data = new Dictionary<object, object> ();
				data.Add ("pos", msg.readInt ());
				data.Add ("type_id", msg.readInt ());
				data.Add ("ret", msg.readInt ());
				dispatchMsg (13953, data);
		}

		/// <summary>
		/// Reads type, page, row count and the caller's own rank, then count rows of seven fields
		/// each. For example, count 10 reads 20 strings and 50 ints after the header.
		/// </summary>
		void netResGetChartInfo (ByteArray msg)
		{
				int type = msg.readInt ();
				int page = msg.readInt ();
				int count = msg.readInt ();
				int myRank = msg.readInt ();
				List<Dictionary<object,object>> data = new List<Dictionary<object, object>> ();
				for (int i=0; i<count; ++i) {
						Dictionary<object,object> tmpData = new Dictionary<object, object> ();
						// Type and page are copied into every row, so a single row is enough to
						// know which chart and page it came from.
						tmpData.Add ("DDType", type);
						tmpData.Add ("DDPage", page);
						tmpData.Add ("DDName", readString (msg));
						tmpData.Add ("DDLevel", msg.readInt ());
						tmpData.Add ("DDJob", msg.readInt ());
						tmpData.Add ("DDVip", msg.readInt ());
						tmpData.Add ("DDRebornLevel", msg.readInt ());
						tmpData.Add ("DDGuildName", readString (msg));
						tmpData.Add ("DDParam", msg.readInt ());					
						data.Add (tmpData);
				}
				
				mChartType = type;
				mChartPage = page;
				mChartMyRank = myRank;
				// Assigns a new list rather than editing the old one, so a reference kept to the
				// previous page's list stays unchanged.
				mChartData = data;	
				dispatchMsg (15185, data);
		}

		/// <summary>
		/// Applies one consignment slot update keyed by position. Status 3 removes an existing
		/// slot. Other statuses overwrite it, and a new slot is stored only for status 1, 2 or 4.
		/// </summary>
		void netResConsignSellStatusChange (ByteArray msg)
		{
				Dictionary<object,object> data;
				int mPosition = msg.readInt ();
				int mRemainTime = msg.readInt ();
				int mMoneyType = msg.readInt ();
				int mMoneyNum = msg.readInt ();
				int mItemStatus = msg.readInt ();
				if (mMainCharacter.mConsignSellItemsInfo.ContainsKey (mPosition)) {
						data = (Dictionary<object,object>)mMainCharacter.mConsignSellItemsInfo [mPosition];
						// Status 3 only matters for a known position. For an unknown position it
						// falls to the else branch, where it is not stored.
						if (mItemStatus == 3) {
								mMainCharacter.mConsignSellItemsInfo.Remove (mPosition);
						} else {
								data ["mPosition"] = mPosition;
								data ["mRemainTime"] = mRemainTime;
								data ["mMoneyType"] = mMoneyType;
								data ["mMoneyNum"] = mMoneyNum;
								data ["mItemStatus"] = mItemStatus;
						}
				} else {
						data = new Dictionary<object, object> ();
						data.Add ("mPosition", mPosition);
						data.Add ("mRemainTime", mRemainTime);
						data.Add ("mMoneyType", mMoneyType);
						data.Add ("mMoneyNum", mMoneyNum);
						data.Add ("mItemStatus", mItemStatus);
						// The values were boxed from ints just above, so the int casts cannot
						// fail. Any status other than 1, 2 or 4 leaves the table unchanged.
						if ((int)data ["mItemStatus"] == 1 || (int)data ["mItemStatus"] == 2 || (int)data ["mItemStatus"] == 4) {
								mMainCharacter.mConsignSellItemsInfo [data ["mPosition"]] = data;
						}
				}
				// The event fires on every path, whether or not the table changed.
				dispatchMsg (16294);
				return;
		}

		/// <summary>
		/// Three ints are forwarded in a string-to-int dictionary; nothing is cached.
		/// </summary>
		private void netNotifyWorldLevelEffect (ByteArray mMsg)
		{
				Dictionary<string, int> mData = new Dictionary<string, int> ();
				mData.Add ("ilevel", mMsg.readInt ());
				mData.Add ("ireborn_level", mMsg.readInt ());
				mData.Add ("ipercentage", mMsg.readInt ());
				dispatchMsg (15105, mData);
		}

		/// <summary>
		/// Type and page are stored before the list is read, and the list replaces mConsignBuyData
		/// as a whole new object.
		/// </summary>
		void netResGetConsignBuyInfo (ByteArray msg)
		{
				mConsignBuyType = msg.readInt ();
				mConsignBuyPage = msg.readInt ();
				int listNum = msg.readInt ();
				List<object> mData = new List<object> (); 
				for (int i =0; i< listNum; ++i) {
						Dictionary<object, object> mConsignBuyInfo = new Dictionary<object, object> ();
						mConsignBuyInfo.Add ("DDitemid1", msg.readInt ());
						mConsignBuyInfo.Add ("DDitemid2", msg.readInt ());
						mConsignBuyInfo.Add ("DDconsigner", readString (msg));
						mConsignBuyInfo.Add ("DDremainTime", msg.readInt ());
						mConsignBuyInfo.Add ("DDpriceType", msg.readInt ());
						mConsignBuyInfo.Add ("DDpriceNum", msg.readInt ());
						mData.Add (mConsignBuyInfo);
				}
				mConsignBuyData = mData;
				dispatchMsg (16296);
				return;
		}

		/// <summary>
		/// Reads six counters and then a fixed nine pairs of hunt id and enable flag. No count is
		/// read from the stream, so the sender must always supply nine pairs.
		/// </summary>
		void netResGetHuntLifeInfo (ByteArray msg)
		{
				mCurHuntPage = msg.readInt ();
				mHuntPage = msg.readInt ();
				mFreeHuntTimes = msg.readInt (); 
				mHuntLifeTimes = msg.readInt (); 
				mHuntBuyTimes = msg.readInt ();
				mLightHuntTimes = msg.readInt ();
				List<object> mData = new List<object> ();
				for (int i = 0; i < 9; ++i) {
						Dictionary<object, object> data = new Dictionary<object, object> ();		
						data.Add ("huntid", msg.readInt ());
						data.Add ("enable", msg.readInt ());
						mData.Add (data);
				}

				mHuntData = mData;
				dispatchMsg (16285);
		}
	
		/// <summary>
		/// The ghost table is keyed by the decimal string of the id, so id 57 is looked up as "57".
		/// An unknown id is ignored and raises no event.
		/// </summary>
		private void netNotifyTeamInfo (ByteArray msg)
		{
				int id = msg.readInt ();
				int team = msg.readInt ();
				string teamName = readString (msg);

				lock (mMap.mGhosts) {
						if (mMap.mGhosts.ContainsKey (id.ToString ())) {
								InterGhost ghost = mMap.mGhosts [id.ToString ()];
								ghost.mTeamID = team;
								ghost.mTeamName = teamName;

								// 组队数据会改变 角色显示数据
								dispatchMsg (16230, id);
						}
				}
		}

		/// <summary>
		/// Stores offline experience values in wire order without raising an event, so the values
		/// only appear when something later reads these fields.
		/// </summary>
		private void netNotifyOfflineExpInfo (ByteArray msg)
		{
				mOfflineTime = msg.readInt ();
				mOfflineTimeValide = msg.readInt ();
				mOfflineTimeValideMax = msg.readInt ();
				mOfflineExp = msg.readInt ();
				mOfflinePrice1 = msg.readInt ();
				mOfflinePrice2 = msg.readInt ();
				mOfflinePrice4 = msg.readInt ();
		}
	
		/// <summary>
		/// Reads thirteen fields after the id. mBeautySrcId is always updated, while the other
		/// beauty fields are set only when effectID is positive; otherwise they keep their earlier
		/// values.
		/// </summary>
		private void netNotifyPlayerChange (ByteArray msg)
		{

				uint id = msg.readUnsignedInt ();
				mBeautySrcId = id;
				int oldCloth = msg.readInt ();
				int cloth = msg.readInt ();
				int effectID = msg.readInt ();
				int weapon = msg.readInt ();
				int wing = msg.readInt ();
				int act = msg.readInt ();
				int zhuangbeiSpecialEffect = msg.readInt ();
				int yuanshenlevel = msg.readInt ();
				int vipNum = msg.readInt ();
				int upgradeNum = msg.readInt ();
				int gemNum = msg.readInt ();
				int farbeiNum = msg.readInt ();
				int mSuitMark = msg.readInt ();

				if (effectID > 0) {
						mBeautyFlag = 1;
						mOldCloth = oldCloth;
						mWeapon = weapon;
						mClientDoAction = act;
						mEquipef = zhuangbeiSpecialEffect;
				}
				lock (mMap.mGhosts) {
						// A known ghost is updated and announced. An unknown id gets a new ghost
						// with these appearance fields set, and no event is raised for it.
						if (mMap.mGhosts.ContainsKey (id.ToString ())) {
								InterGhost ghost = mMap.mGhosts [id.ToString ()];
								ghost.mCloth = cloth;
								ghost.mWeapon = weapon;
								ghost.mWing = wing;
								ghost.mClientDoAction = act;
								ghost.mEquipEffect = zhuangbeiSpecialEffect;
								ghost.yuanshenlevel = yuanshenlevel;
								ghost.mVip = vipNum;
								ghost.mUpgradeCount = upgradeNum;
								ghost.mGemStone = gemNum;
								ghost.mInsignia = farbeiNum;
								ghost.mSuitMark = mSuitMark;

								dispatchMsg (16135, id);
						} else {
								InterGhost ghost = new InterGhost ();
						
								ghost.mID = id;
								ghost.mCloth = cloth;
								ghost.mWeapon = weapon;
								ghost.mWing = wing;
								ghost.mClientDoAction = act;
								ghost.mEquipEffect = zhuangbeiSpecialEffect;
								ghost.yuanshenlevel = yuanshenlevel;
								ghost.mVip = vipNum;
								ghost.mUpgradeCount = upgradeNum;
								ghost.mGemStone = gemNum;
								ghost.mInsignia = farbeiNum;
								ghost.mSuitMark = mSuitMark;

								// Add would throw on a duplicate key. The enclosing lock and the
								// ContainsKey check just above keep the key absent at this point.
								mMap.mGhosts.Add (ghost.mID.ToString (), ghost);

								// The nested lock is taken while still holding mGhosts, the same
								// order used by the other handlers here. Removing the id from
								// mRemoveGhosts means a re-added ghost is no longer listed there.
								lock (mMap.mRemoveGhosts) {
										mMap.mRemoveGhosts.Remove (ghost.mID.ToString ());
								}
						}

				}
		}

		/// <summary>
		/// mMiniGhosts is keyed by the uint id itself, not its string. A missing entry is created
		/// so the action and equipment effect always have a place to be stored.
		/// </summary>
		private void netNotyfyInfoAvatarChange (ByteArray msg)
		{
				uint id = msg.readUnsignedInt ();
				int act = msg.readInt ();
				int zhuangbeiSpecialEffect = msg.readInt ();

				lock (mMap.mMiniGhosts) {
						if (!mMap.mMiniGhosts.ContainsKey (id)) {
								mMap.mMiniGhosts [id] = new InterGhost ();
						}
						InterGhost ghost = mMap.mMiniGhosts [id];
						ghost.mClientDoAction = act;
						ghost.mEquipEffect = zhuangbeiSpecialEffect;
				}
		}
	
		/// <summary>
		/// Removes len items by bag position. Each entry's id is read only to keep the stream
		/// aligned and is not used.
		/// </summary>
		public void netNotifyItemChangePackage (ByteArray msg)
		{
				int flags = msg.readInt ();
				int len = msg.readInt ();
				for (int i=0; i<len; ++i) {
						int id = msg.readInt ();
						int pos = msg.readInt ();
            
						lock (mMainCharacter.mItems) {
								if (mMainCharacter.mItems.ContainsKey (pos)) {
										mMainCharacter.mItems.Remove (pos);
								}
						}
				}
				Dictionary<string,int> data = new Dictionary<string, int> ();
				// The payload uses -1 for both position and show_flags instead of a real slot.
				data ["position"] = -1;
				data ["show_flags"] = -1;
				dispatchMsg (16134, data);
		}

		/// <summary>
		/// Each entry is eleven ints. For example, Length 3 consumes 33 ints, and the whole list
		/// goes out in one event without being cached.
		/// </summary>
		public void notifyGemStonePosDefData (ByteArray msg)
		{
				List<EquipBarGemInfo> lEquipInfo = new List<EquipBarGemInfo> ();
				int Length = msg.readInt ();
				for (int i = 0; i < Length; ++i) {
						EquipBarGemInfo gemEquipBar = new EquipBarGemInfo ();
						gemEquipBar.mPosID = msg.readInt ();
						gemEquipBar.mJobType = msg.readInt ();
						gemEquipBar.mOpenLevel = msg.readInt ();
						gemEquipBar.mHoldLevel1 = msg.readInt ();
						gemEquipBar.mHoldLevel2 = msg.readInt ();
						gemEquipBar.mHoldLevel3 = msg.readInt ();
						gemEquipBar.mHoldLevel4 = msg.readInt ();
						gemEquipBar.mHoldType1 = msg.readInt ();
						gemEquipBar.mHoldType2 = msg.readInt ();
						gemEquipBar.mHoldType3 = msg.readInt ();
						gemEquipBar.mHoldType4 = msg.readInt ();
						lEquipInfo.Add (gemEquipBar);
				}
				dispatchMsg (16403, lEquipInfo);// 宝石装备栏信息
		}

		public void notifyGemStonePosChange (ByteArray msg)
		{
				int id = msg.readInt ();
				EquipGemInfo gemEquipInfo = new EquipGemInfo ();
				gemEquipInfo.mPosID = msg.readInt ();
				// The loop writes indexes 0 to 3, so mHoldItemIds must already exist on a new
				// EquipGemInfo with at least four elements.
				for (int i = 0; i < 4; ++i) {
						gemEquipInfo.mHoldItemIds[i] = msg.readInt ();
				}
				// The main character's gem table is updated directly. For other ids, only a mini
				// ghost that already exists is updated, and unknown ids are dropped.
				if (mMainCharacter.mID == id) {
						if (!mMainCharacter.mEquipGemInfoDic.ContainsKey (gemEquipInfo.mPosID)) {
								mMainCharacter.mEquipGemInfoDic.Add (gemEquipInfo.mPosID, gemEquipInfo);
						}
						// After either branch the position maps to the freshly read info,
						// replacing any earlier entry.
						mMainCharacter.mEquipGemInfoDic[gemEquipInfo.mPosID] = gemEquipInfo;
				} else {
						lock (mMap.mMiniGhosts) {
								// The int id is cast to uint for the key, so a negative value
								// wraps; for example, -1 becomes 4294967295.
								if (mMap.mMiniGhosts.ContainsKey ((uint)id)) {
										InterGhost ghost = mMap.mMiniGhosts [(uint)id];
										if (!ghost.mEquipGemInfoDic.ContainsKey (gemEquipInfo.mPosID)) {
												ghost.mEquipGemInfoDic.Add (gemEquipInfo.mPosID, gemEquipInfo);
										}
										ghost.mEquipGemInfoDic[gemEquipInfo.mPosID] = gemEquipInfo;
								}	
						}
				}
		}
		private void netNotifyMonsterChat (ByteArray msg)
		{
				Dictionary<object, object> chat = new Dictionary<object, object> ();
				// srcid is stored as a boxed uint, so consumers must unbox it as uint and not as
				// int.
				chat.Add ("srcid", msg.readUnsignedInt ());
				chat.Add ("msg", readString (msg));
				dispatchMsg (16227, chat);
		}
		
		void netNotifySignTime (ByteArray msg)
		{
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("online_time_today", msg.readInt ());
				data.Add ("continuous_sign_day", msg.readInt ());
				data.Add ("is_sign_ok", msg.readInt ());
				data.Add ("is_signed_today", msg.readInt ());
				dispatchMsg (16291, data);
		}

		/// <summary>
		/// Sets one model slot by type index. The main character's change raises an event; another
		/// player's goes to a mini ghost, created if missing, with no event.
		/// </summary>
		void netNotifySetModel (ByteArray msg)
		{
				uint srcid = msg.readUnsignedInt ();
				int mType = msg.readInt ();
				int mModelID = msg.readInt ();

				if (mMainCharacter.mID == srcid) {
						mMainCharacter.mModel [mType] = mModelID;
						dispatchMsg (16225);

				} else {
						InterGhost mG ;
						lock (mMap.mMiniGhosts) {
								if (mMap.mMiniGhosts.ContainsKey (srcid)) {
										mG = mMap.mMiniGhosts [srcid];
								} else {
										mG = new InterGhost ();
										mMap.mMiniGhosts [srcid] = mG;
								}
						}
						if (mG != null) {
								mG.mModel [mType] = mModelID;
						}
				}
		}

		void netNotifyGUIShowTag (ByteArray msg)
		{
				int tag = msg.readInt ();

				dispatchMsg (16224, tag);
		}

		/// <summary>
		/// Stored without an event; the value is only used where this field is read later.
		/// </summary>
		public void netNotifyInpositionReliveLevel (ByteArray msg)
		{
				mInpositionReliveLevel = msg.readInt ();
		}

		/// <summary>
		/// The eight strings are read in wire order and cached without an event.
		/// </summary>
		private void netNotifyURL (ByteArray msg)
		{
				mRegURL = readString (msg);
				mLoginURL = readString (msg);
				mPayURL = readString (msg);
				mWebhomeURL = readString (msg);
				mBBSURL = readString (msg);
				mDownloadURL = readString (msg);
				mKefuURL = readString (msg);
				mFangchmURL = readString(msg);
		}

		/// <summary>
		/// The result handlers below each forward one int result under their own event id and cache
		/// nothing.
		/// </summary>
		private void netResMergeSteel (ByteArray msg)
		{
				int result = msg.readInt ();
				dispatchMsg (14849, result);
		}

		private void netResUpgradeEquip (ByteArray msg)
		{
				int result = msg.readInt ();
				dispatchMsg (14865, result);
		}

		private void netResExchangeUpgrade (ByteArray msg)
		{
				int result = msg.readInt ();
				dispatchMsg (14897, result);
		}



		private void netResReRandAdd (ByteArray msg)
		{
				int result = msg.readInt ();
				dispatchMsg (14881, result);
		}

		private void netResClean (ByteArray msg)
		{
				int result = msg.readInt ();
				dispatchMsg (14945, result);
		}

		/// <summary>
		/// The fusion and inlay replies share a layout of type id, position and result, but use
		/// different position key names.
		/// </summary>
		private void netResGemStoneFusion (ByteArray msg)
		{

				Dictionary <object,object> data = new Dictionary<object, object> ();
				data.Add ("type_id", msg.readInt ());	
				data.Add ("gem_pos", msg.readInt ());
				data.Add ("res", msg.readInt ()); 
				dispatchMsg (14867, data);

		}

		private void netResGemStoneInlay (ByteArray msg)
		{

				Dictionary <object,object> data = new Dictionary<object, object> ();
				data.Add ("type_id", msg.readInt ());
				data.Add ("equip_pos", msg.readInt ());
				data.Add ("res", msg.readInt ()); 
				dispatchMsg (14869, data);
		}

		private void netNotifySlotAdd (ByteArray msg)
		{
				// Depot slots come before bag slots in the stream.
				mMainCharacter.mDepotSlotAdd = msg.readInt ();
				mMainCharacter.mBagSlotAdd = msg.readInt ();
				dispatchMsg (16214);
		}

		private void netNotifyGuildCondition (ByteArray msg)
		{
				mGuildCondition = readString (msg);
		}

		/// <summary>
		/// The four map options are single bytes widened to int. They are applied only when the
		/// message names the current map.
		/// </summary>
		private void netNotifyMapOption (ByteArray msg)
		{
				string mapID = readString (msg);
				int optionPKProhibit = msg.readByte ();
				int optionPKAllow = msg.readByte ();
				int optionAutoAlive = msg.readByte ();
				int optionNotmount = msg.readByte ();
				if (mapID == mMap.mMap_ID) {
						mMap.mOptionPKProhibit = optionPKProhibit;
						mMap.mOptionPKAllow = optionPKAllow;
						mMap.mOptionAutoAlive = optionAutoAlive;
						mMap.mNotmount = optionNotmount;
				}
				int num = msg.readInt (); // 限制使用单位
				// The restricted item list is cleared and refilled whatever the map id, unlike the
				// options above.
				mMap.mNoitems.Clear ();
				for (int i =0; i < num; ++i) {
						mMap.mNoitems.Add (msg.readInt ());//ID
				}
				dispatchMsg (16212);
		}
		
		/// <summary>
		/// State and king guild are cached before an event with no payload.
		/// </summary>
		private void netNotifyWarInfo (ByteArray msg)
		{
				int state = msg.readInt ();
				string kingfGuild = readString (msg);
				mWarState = state;
				mKingGuild = kingfGuild;

				dispatchMsg (16211);
		}
		
		private void netNotifySessionClosed (ByteArray msg)
		{
				string reason = readString (msg);
				dispatchMsg (16209, reason);
		}

		/// <summary>
		/// skill_name is built from the skill type just read; for example, skill_type 25 gives
		/// "skill25".
		/// </summary>
		private void netNotifyPlayEffect (ByteArray msg)
		{
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("srcid", msg.readUnsignedInt ());
				data.Add ("skill_type", msg.readInt ());
				data.Add ("skill_name", "skill" + data ["skill_type"]); // 伤血时的状态对应技能ID
				data.Add ("paramX", msg.readInt ());
				data.Add ("paramY", msg.readInt ());
				data.Add ("paramID", msg.readUnsignedInt ());
				data.Add ("ownerID", msg.readUnsignedInt ());
				data.Add ("resID", msg.readInt ());
				dispatchMsg (16199, data);
		}
	
		/// <summary>
		/// Key strings such as "tagetID" must match exactly what consumers look up.
		/// </summary>
		private void netNotifyUseSkillEx (ByteArray msg)
		{
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("srcid", msg.readUnsignedInt ());
				data.Add ("skill_type_id", msg.readInt ());
				data.Add ("skill_type_id2", msg.readInt ());
				data.Add ("paramX", msg.readInt ());
				data.Add ("paramY", msg.readInt ());
				uint id = msg.readUnsignedInt ();
				data.Add ("tagetID", id);
				data.Add ("turnDir", msg.readInt ());
				dispatchMsg (16336, data);
		}

		/// <summary>
		/// Keeps an adjacency list of mini-map links. Repeating the same from-to pair leaves a
		/// single entry, and links are only ever added here.
		/// </summary>
		private void netNotifyMiniMapConn (ByteArray msg)
		{
				string fromID = readString (msg);
				string toID = readString (msg);
				if (mMiniMapConn.ContainsKey (fromID)) {
						List<string> tonect = mMiniMapConn [fromID];
						if (!tonect.Contains (toID)) {
								tonect.Add (toID);
						}
				} else {
						List<string> toInfo = new List<string> ();
						toInfo.Add (toID);
						mMiniMapConn.Add (fromID, toInfo);
				}
		}
		
		private void netNotifyCountDown (ByteArray mMsg)
		{
				Dictionary<object, object> map = new Dictionary<object, object> ();
				int v1 = mMsg.readInt ();
				string v2 = readString (mMsg);
				int keyidx = mMsg.readInt ();

				map.Add ("delay", v1);
				// Ticks count units of 100 nanoseconds, so dividing by 10000000 gives whole UTC
				// seconds. This is recorded as the time the countdown was received.
				map.Add ("NowTime", System.DateTime.Now
						.ToUniversalTime ().Ticks / 10000000);
				map.Add ("msg", v2);
				map.Add ("id", keyidx);

				// One countdown is kept per key index, and a later message with the same key
				// replaces the earlier one.
				lock (mCountDownTime) {
						if (mCountDownTime.ContainsKey (keyidx)) {
								mCountDownTime [keyidx] = map;	
						} else {
								mCountDownTime.Add (keyidx, map);
						}	
				}
				dispatchMsg (16197, map);
		}

		/// <summary>
		/// Forwards flag, time limit and message text without caching them.
		/// </summary>
		private void netNotifyFBCountDown (ByteArray msg)
		{
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("flag", msg.readInt ());
				data.Add ("limittime", msg.readInt ());
				data.Add ("msg", readString (msg));

				dispatchMsg (16300, data);
		}

		// 更新玩家对象信息
		// 需要广播(有一个玩家信息变化 都会广播此消息)

		private void netNotifyPlayerAddInfo (ByteArray msg)
		{
				// Ten ints follow the id. They are read before taking the lock, so the stream is
				// consumed whether or not a ghost is updated.
				uint id = msg.readUnsignedInt ();
				int level = msg.readInt ();
				int job = msg.readInt ();
				int gender = msg.readInt ();
				int maxhp = msg.readInt ();
				int hp = msg.readInt ();
				int maxmp = msg.readInt ();
				int mp = msg.readInt ();
				int neigong = msg.readInt ();
				int maxneigong = msg.readInt ();

		
				lock (mMap.mGhosts) {
						if (mMap.mGhosts.ContainsKey (id.ToString ())) {
								InterGhost ghost = mMap.mGhosts [id.ToString ()];
								ghost.mLevel = level;
								ghost.mGhostJob = job;
								ghost.mGhostGender = gender;
								ghost.mMaxHp = maxhp;
								ghost.mHp = hp;
								ghost.mMaxMp = maxmp;
								ghost.mMp = mp;
								ghost.mMaxNeiGong = maxneigong;
								ghost.mNeiGong = neigong;
				
								// When the ghost is the main character, job and gender are also
								// copied onto mMainCharacter.
								if (ghost.mID == mMainCharacter.mID) {
										// 是自已
										mMainCharacter.mJob = job;
										mMainCharacter.mGender = gender;
								}
				
								dispatchMsg (16196, id);
						} else if (id != mMainCharacter.mID) {
								InterGhost ghost = new InterGhost ();
								ghost.mID = id;
								ghost.mLevel = level;
								ghost.mGhostJob = job;
								ghost.mGhostGender = gender;
								ghost.mMaxHp = maxhp;
								ghost.mHp = hp;
								ghost.mMaxMp = maxmp;
								ghost.mMp = mp;
								ghost.mMaxNeiGong = maxneigong;
								ghost.mNeiGong = neigong;
								mMap.mGhosts.Add (ghost.mID.ToString (), ghost);
					
								lock (mMap.mRemoveGhosts) {
										mMap.mRemoveGhosts.Remove (ghost.mID.ToString ());
								}

						}
				}
		}

		// 提示使用道具
		// 需要广播
		private void netNotifyItemTalk (ByteArray msg)
		{
				int itemID = msg.readInt ();
				int seed = msg.readInt ();
				string title = readString (msg);
				string talk = readString (msg);

				// Packs item id, seed, title and text for the event; nothing is cached.
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("item_id", itemID);
				data.Add ("seed", seed);
				data.Add ("title", title);
				data.Add ("msg", talk);
				dispatchMsg (16195, data);
		}
	
    
		// 提示信息
		// 需要广播
		private void netNotifyPlayerTalk (ByteArray msg)
		{
				int seed = msg.readInt ();
				string talk = readString (msg);

				// Seed and text are forwarded as a dictionary; nothing is cached.
				Dictionary<object, object> data = new Dictionary<object, object> ();
				data.Add ("seed", seed);
				data.Add ("msg", talk);

				dispatchMsg (16231, data);
		}
    
    
    
		// 角色状态变化
		// 
		// 需要广播
    
		private void netNotifyStatusChange (ByteArray msg)
		{
				// Applies one status to a known ghost. An unknown ghost id discards the data and
				// raises no event.
				uint id = msg.readUnsignedInt ();
				int statusid = msg.readInt ();
				int dura = msg.readInt ();
				int param = msg.readInt ();
		
				lock (mMap.mGhosts) {
						// Concatenating with an empty string gives the same decimal key as
						// ToString in the other handlers.
						string sid = id + "";
						if (mMap.mGhosts.ContainsKey (sid)) {
								InterGhost ghost = mMap.mGhosts [sid];
								InterStatus status;
								if (ghost.mStatus.ContainsKey (statusid)) {
										// The as cast yields null when the stored object is not an
										// InterStatus, and then the status is neither updated nor
										// announced.
										status = (ghost.mStatus [statusid]) as InterStatus;
								} else {
										ghost.mStatus [statusid] = new InterStatus ();
										status = (InterStatus)ghost.mStatus [statusid];
								}
		    				
								if (status != null) {
										status.id = statusid;
										status.dura = dura;
										status.param = param;

										Dictionary<string,object> dd = new Dictionary<string, object> ();
										dd.Add ("ID", id);
										// The payload holds the same status object stored on the
										// ghost, so later changes to it are visible through both.
										dd.Add ("status", status);
										dispatchMsg (16194, dd);
								}
						}
		
				}
		}
	
		// 怪物的扩展信息
		// 需要广播
    
		// 这方法有风险，可能会用到 mGhosts，但这个协议是怪物的
    
		private void netNotifyMonsterAddInfo (ByteArray msg)
		{
				// Unlike player info, a new entry is created for any unknown id, including the
				// main character's, and only updates raise an event.
				uint id = msg.readUnsignedInt ();
				int level = msg.readInt ();
				int templateid = msg.readInt ();
		
				lock (mMap.mGhosts) {
						if (mMap.mGhosts.ContainsKey (id.ToString ())) {
								InterGhost ghost = mMap.mGhosts [id.ToString ()];
								ghost.mLevel = level;
								ghost.monid = templateid;
				
								dispatchMsg (16193, id);
						} else {
								InterGhost ghost = new InterGhost ();
								ghost.mID = id;
								ghost.mLevel = level;
								ghost.monid = templateid;
								mMap.mGhosts.Add (ghost.mID.ToString (), ghost);
					
								lock (mMap.mRemoveGhosts) {
										mMap.mRemoveGhosts.Remove (ghost.mID.ToString ());
								}
						}
				}
		}
}
