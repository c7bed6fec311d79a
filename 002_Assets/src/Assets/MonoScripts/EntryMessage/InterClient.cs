/*
 * Decodes each message the server sends to this client and applies it to the client's shared
 * state. ParseMsg reads a short header, then reads that message's fields in order from the
 * ByteArray. It updates the main character, the map and its ghosts, the guild list, the group, the
 * chat history or the delayed-message queue, and then usually passes a result value or a
 * Dictionary payload to dispatchMsg. Many headers are handed whole to net* handler methods of the
 * same partial class, which read the rest of the message themselves. The code takes a lock on
 * mMap.mGhosts, mDelayMsg and the per-map lists whenever it changes them. Hp and death notices are
 * queued with a due time instead of being dispatched.
 */
using System;
using System.Net.Sockets;
using System.IO.Compression;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;
using ZalvaNo;
using InterMsg;


public partial class InterClient : MonoBehaviour
{
	/// <summary>
	/// Takes one message whose body starts with the header. Every read after that uses up the next
	/// field, so each case must read exactly the types and the order that its header carries; one
	/// missing or extra read shifts every later field in that case. No case rewinds or checks how
	/// much of the message is left. Cases share the locals declared in the switch scope, which is
	/// why many of them are wrapped in braces.
	/// </summary>
	void ParseMsg(ByteArray mMsg)
	{
		// The header is read as a short and then compared against Cmd_s2c constants and bare
		// numeric headers. A header that matches no case reads nothing more and only reaches the
		// mLastCommand assignment at the end.
		int hdr = mMsg.readShort();

		switch (hdr)
		{
            // Only the result int is read and passed on. The local character list is not touched
            // here; it changes only when a cResCharacterList reply arrives.
            case Cmd_s2c.cResCreateCharacter:
                {
                    int result = mMsg.readInt();
                    this.dispatchMsg(hdr, result);
				}
				break;
            case Cmd_s2c.cResDeleteCharacter:
                {
                    int result = mMsg.readInt();
                    this.dispatchMsg(hdr, result);
                }
                break;
            case Cmd_s2c.cResEmptySession:
                {
                    // The session string is stored before it is dispatched, so listeners that read
                    // mSessionID already see the new value.
                    mSessionID = readString(mMsg);
                    this.dispatchMsg(hdr, mSessionID);
                    break;
                }
			case Cmd_s2c.cNotifyConnect:
                {
                    int result = mMsg.readInt();
                    // On result 100 it records the connect time and ping tick, increments
                    // mPingWatchDog and sends the game-param request at once. cResPingEcho below
                    // sets the watchdog back to 0. Every result, 100 or not, is still dispatched
                    // afterwards.
                    if (result == 100)
                    {
                        startdt = DateTime.Now.ToLocalTime();
                        mPingTick = getcurtime();
                        mPingWatchDog++;
                        ByteArray BA2 = BuildBA(Cmd_sGameConfig.cGetGameParam);
                        this.SendMsg(BA2);
                    }
                    this.dispatchMsg(hdr, result);
                }
				break;
			case Cmd_s2c.cResCharacterList:
				{
                    // The limit value and the time it arrived are saved before the size field,
                    // because the message carries them ahead of the list.
                    mCharListChinaLimit = mMsg.readInt();
                    mCharListChinaLimitTick = getcurtime();

					int size = mMsg.readInt();
					// The old entries are dropped before filling, so the list holds only this
					// reply. A size of 0 leaves it empty, and the count rather than the list is
					// what gets dispatched.
					mCharList.RemoveRange(0, mCharList.Count);
					int i;
					for (i = 0; i < size; i++)
					{
                        // Per entry the fields are role id (64-bit), level, job, gender, online
                        // and then name. Reordering these reads would mix up every following
                        // entry.
                        InterChar item = new InterChar();
                        item.mRoleID = mMsg.readInt64();
						item.mLevel = mMsg.readInt();
						item.mJob = mMsg.readInt();
						item.mGender = mMsg.readInt();
						item.mOnline = mMsg.readInt();
						item.mName = readString(mMsg);

						mCharList.Add(item);
					}
					this.dispatchMsg(hdr, size);
				}
				break;
			case Cmd_s2c.cResEnterGame:
				{
                    long lroleid = mMsg.readInt64();
                    int result = mMsg.readInt();
                    // The role id is stored globally before the result is looked at, so it is set
                    // whatever result holds.
                    Global.CurrentRoleID = lroleid;

                    Debug.Log("cResCreateCharacter---> " + Global.CurrentRoleID.ToString());

                    string resname = readString(mMsg);
                    mMainCharacter.mCreatTime = mMsg.readUnsignedInt();

                    // The payload is a Dictionary<string, object> keyed "result" and "resname",
                    // unlike the object-keyed dictionaries most other cases build.
                    Dictionary<string, object> temp = new Dictionary<string, object>();
                    temp.Add("result", result);
                    temp.Add("resname", resname);

                    this.dispatchMsg(hdr, temp);
				}
				break;

			case Cmd_s2c.cResEnterMap:
				{
				    int result = mMsg.readInt();
				    this.dispatchMsg(hdr, result);
				}
				break;

			case Cmd_s2c.cBasicInfoChange:
				{
					// This overwrites the whole main-character snapshot. mTempSrcId is set to the
					// same id right after the id is read.
					mMainCharacter.mName = readString(mMsg);
					mMainCharacter.mID = mMsg.readUnsignedInt();
                    mTempSrcId = mMainCharacter.mID;
					mMainCharacter.mX = mMsg.readInt();
					mMainCharacter.mY = mMsg.readInt();
					mMainCharacter.mDir = mMsg.readInt();
					mMainCharacter.mCloth = mMsg.readInt();
					mMainCharacter.mWeapon= mMsg.readInt();
					mMainCharacter.mHair = mMsg.readInt();
					mMainCharacter.mWing = mMsg.readInt();
					mMainCharacter.mExperience = mMsg.readInt64();
					mMainCharacter.mLevel = mMsg.readInt();
					mMainCharacter.mHp = mMsg.readInt();
					mMainCharacter.mMaxHp = mMsg.readInt();
					mMainCharacter.mMp = mMsg.readInt();
					mMainCharacter.mMaxMp = mMsg.readInt();
					mMainCharacter.mBurden = mMsg.readInt();
					mMainCharacter.mJob = mMsg.readInt();
					mMainCharacter.mGender = mMsg.readInt();
					mMainCharacter.mClientDoAction = mMsg.readInt();
                    mMainCharacter.mEquipEffect = mMsg.readInt();
                    mMainCharacter.mVcoinAccu = mMsg.readInt();
                    mMainCharacter.mVip = mMsg.readInt();
                    mMainCharacter.mVipDraw = mMsg.readInt();
					mMainCharacter.timelevel = mMsg.readInt();
					mMainCharacter.yuanshenlevel = mMsg.readInt();
					mMainCharacter.mRemainTimeTipEquipt = mMsg.readInt();
					// Ghost gender and job are copied from the values just read, and the type is
					// forced to the ghost main-character type every time this message arrives.
					mMainCharacter.mGhostGender = mMainCharacter.mGender;
					mMainCharacter.mGhostJob = mMainCharacter.mJob;
                    mMainCharacter.mType = objectType.cGhostMainCharacter;
					mMainCharacterName = mMainCharacter.mName;
					// Load time, creation time and the two NeiGong fields come after the name and
					// type assignments, which read nothing, so the wire order is still the order
					// of the reads.
					mMainCharacter.mLoadtime = mMsg.readInt();
                    mMainCharacter.mCreatTime = mMsg.readUnsignedInt();

                    mMainCharacter.mNeiGong = mMsg.readInt();
                    mMainCharacter.mMaxNeiGong = mMsg.readInt();
										
					// The main character is registered in mGhosts under its id string, so cases
					// that look up ghosts by srcid, such as the hp and NeiGong updates, reach the
					// same object. If an entry already exists under that id, it is kept and not
					// replaced.
					lock(mMap.mGhosts)
					{
						if (!mMap.mGhosts.ContainsKey(mMainCharacter.mID.ToString()))
						{
							mMap.mGhosts[mMainCharacter.mID.ToString()] = mMainCharacter;
						}
					}

					this.dispatchMsg(hdr, mMainCharacter);
				}
				break;

			case Cmd_s2c.cExtendedInfoChange:
				{
					// This overwrites the extended stat block of the main character in wire order:
					// the max/current pairs come first, then accuracy, dodge, crit, luck, vip,
					// anger and the rest.
					mMainCharacter.mMaxHp = mMsg.readInt();
					mMainCharacter.mMaxMp = mMsg.readInt();
					mMainCharacter.mMaxBurden = mMsg.readInt();
					mMainCharacter.mBurden = mMsg.readInt();
					mMainCharacter.mMaxLoad = mMsg.readInt();
					mMainCharacter.mLoad = mMsg.readInt();

					mMainCharacter.mMaxBrawn= mMsg.readInt();
					mMainCharacter.mBrawn = mMsg.readInt();
					mMainCharacter.mMaxAC = mMsg.readInt();
					mMainCharacter.mAC = mMsg.readInt();
					mMainCharacter.mMaxMAC = mMsg.readInt();
					mMainCharacter.mMAC = mMsg.readInt();
					mMainCharacter.mMaxDC = mMsg.readInt();
					mMainCharacter.mDC = mMsg.readInt();
					mMainCharacter.mMaxMC = mMsg.readInt();
					mMainCharacter.mMC = mMsg.readInt();
					mMainCharacter.mMaxSC = mMsg.readInt();
					mMainCharacter.mSC = mMsg.readInt();
					mMainCharacter.mAccuracy = mMsg.readInt();
					mMainCharacter.mDodge = mMsg.readInt();
					mMainCharacter.mCritRate = mMsg.readInt();
					mMainCharacter.mLuckyValue = mMsg.readInt();
					mMainCharacter.mVip = mMsg.readInt();
					mMainCharacter.mAngerMax =mMsg.readInt();
                    mMainCharacter.mShenshi = mMsg.readInt();
                    mMainCharacter.mZhenqi = mMsg.readInt();

                    // The old mAllce is saved before the new value is read, so the payload carries
                    // both. For example, with 10 stored and 12 received, the payload holds
                    // oldAllce 10 and newAllce 12.
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    temp.Add("oldAllce", mMainCharacter.mAllce);
                    mMainCharacter.mAllce = mMsg.readInt();

                    mMainCharacter.mNeiGong = mMsg.readInt();
                    mMainCharacter.mMaxNeiGong = mMsg.readInt();

                    // mCritical is read last, after the NeiGong pair, even though "newAllce" is
                    // added to the payload only after it.
                    mMainCharacter.mCritical = mMsg.readInt();
                    temp.Add("newAllce", mMainCharacter.mAllce);
					this.dispatchMsg(hdr, temp);
				}
				break;

            case Cmd_s2c.cNotifyRefreshLevel:
                {
                    int levelid = mMsg.readInt();
                    // A level id below 100000 carries the full reborn and attribute-point block
                    // for the main character. A larger id carries only a target id, and the level
                    // is the id minus 100000.
                    if (levelid < 100000)
                    {
                        // for main player
                        mMainCharacter.mRebornLevel = levelid;
                        // attrpoint infos...
                        mMainCharacter.mRebornPropsPoint = mMsg.readInt();
                        mMainCharacter.mDCReb = mMsg.readInt();
                        mMainCharacter.mMCReb = mMsg.readInt();
                        mMainCharacter.mSCReb = mMsg.readInt();
                        mMainCharacter.mACReb = mMsg.readInt();
                        mMainCharacter.mMACReb = mMsg.readInt();
                        mMainCharacter.mAccuracyReb = mMsg.readInt();
                        mMainCharacter.mDodgeReb = mMsg.readInt();
                        mMainCharacter.mHPMAXReb = mMsg.readInt();
                        mMainCharacter.mMPMAXReb = mMsg.readInt();
                        mMainCharacter.mRebornSuccessProb = mMsg.readInt();
                        mMainCharacter.mGiftRebornTimes = mMsg.readInt();
                        mMainCharacter.mRemainRebornTimes = mMsg.readInt();
                        mMainCharacter.mRebornNeedGameMoney = mMsg.readInt();
                        mMainCharacter.mRebornNeedVCoin = mMsg.readInt();
                        mMainCharacter.mNeedLevel = mMsg.readInt();
                        mMainCharacter.mDownLevel = mMsg.readInt();

                        mMainCharacter.mAddAttrPoint = mMsg.readInt();
                        mMainCharacter.IncrDCPoint = mMsg.readInt();
                        mMainCharacter.IncrMCPoint = mMsg.readInt();
                        mMainCharacter.IncrSCPoint = mMsg.readInt();
                        mMainCharacter.IncrACPoint = mMsg.readInt();
                        mMainCharacter.IncrMACPoint = mMsg.readInt();
                        mMainCharacter.IncrHPMAXPoint = mMsg.readInt();
                        mMainCharacter.IncrMPMAXPoint = mMsg.readInt();
                        mMainCharacter.IncrAccuracyPoint = mMsg.readInt();
                        mMainCharacter.IncrDodgePoint = mMsg.readInt();
                        // Only the main-character form is dispatched here, with a null payload, so
                        // listeners must read the values from mMainCharacter.
                        this.dispatchMsg(hdr, null);
                    }
                    else
                    {
                        uint id = mMsg.readUnsignedInt();
                        // For example, levelid 100003 with id 0 sets the main character's
                        // mRebornLevel to 3 without dispatching. A non-zero id updates that ghost
                        // only if it is known, and only then dispatches the id.
                        if (id == 0)
                        {
                            if (mMainCharacter != null)
                            {
                                mMainCharacter.mRebornLevel = levelid - 100000;
                            }
                        }
                        else
                        {
                            lock (mMap.mGhosts)
                            {
                                if (mMap.mGhosts != null && mMap.mGhosts.ContainsKey(id.ToString()))
                                {
                                    mMap.mGhosts[id.ToString()].mRebornLevel = levelid - 100000;
                                    this.dispatchMsg(hdr, id);
                                }
                            }
                        }

                    }
                    break;
                }

            case Cmd_s2c.cTimelevelInfo:
				{
					// The time level, yuanshen level and remaining tip fields are overwritten with
					// no dispatch.
					mMainCharacter.timelevel = mMsg.readInt();
					mMainCharacter.yuanshenlevel = mMsg.readInt();
					mMainCharacter.mRemainTimeTipEquipt = mMsg.readInt();
					break;
				}

			case Cmd_s2c.cNotifyEnterMap:
				{
					// Pending delayed hp and death entries are dropped before the new map is
					// applied, so nothing queued for the previous map is handled afterwards.
					lock(mDelayMsg)
					{
						mDelayMsg.RemoveRange(0, mDelayMsg.Count);
					}

					mMap.mMap_ID = readString(mMsg);
					mMainCharacter.mX = mMsg.readInt();
					mMainCharacter.mY = mMsg.readInt();
					mMainCharacter.mDir = mMsg.readInt();
					mMap.mMiniMapID = mMsg.readInt();
					mMap.mMapFile = readString(mMsg);
					mMap.mName = readString(mMsg);
					int flag = mMsg.readInt();
					mMap.mMaskType = mMsg.readInt();
					mMap.mWeather = mMsg.readInt();
					// The flag bits map to two booleans. For example, flag 3 sets both mRunMonster
					// and mRunPlayer, flag 2 sets only mRunPlayer, and flag 0 clears both.
					// mMaskType and mWeather are read between flag and this test.
					if ((flag & 1) != 0)
					{
						mMap.mRunMonster = true;
					}
					else
					{
						mMap.mRunMonster = false;
					}
					if ((flag & 2) != 0)
					{
						mMap.mRunPlayer = true;
					}
					else
					{
						mMap.mRunPlayer = false;
					}
					// The per-map lists are replaced with empty ones. The connection, safe-area
					// and mini NPC/monster messages later in the switch add to them, but only when
					// their map id equals the mMap_ID set here.
					mMap.mConn = new List<object>();
					mMap.mSafeArea = new List<InterMapSafeArea>();
					mMap.mMiniNpc = new List<InterMapMiniNpc>();
					mMap.mMiniMonster = new List<InterMapMiniMonster>();
					mMap.mMiniGhosts = new Dictionary<object, InterGhost>();
					this.dispatchMsg(hdr, mMap);
				}
				break;
			case Cmd_s2c.cVisNotifyAppear:
				netNotifyMapMeet(mMsg);
				break;
			case Cmd_s2c.cNotifyLeaveMap:
				{
					// The current id is moved to mLastMap_ID and then set to empty, so any
					// map-info messages that still arrive for the old map fail the map-id check
					// and are dropped.
					mMap.mLastMap_ID = mMap.mMap_ID;
					mMap.mMap_ID = String.Empty;
					mMainCharacter.mX = 0;
					mMainCharacter.mY = 0;
					this.dispatchMsg(hdr);
				}
				break;
			case Cmd_s2c.cVisNotifyDisappear:
				{
                    uint srcid = mMsg.readUnsignedInt();
					// The disappearance is dispatched before the ghost is removed, so listeners
					// can still find it in mGhosts. It is then moved into mRemoveGhosts unless
					// that id is already there. The mRemoveGhosts lock is always taken while the
					// mGhosts lock is held.
					this.dispatchMsg(hdr, srcid);
					lock(mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(srcid.ToString()))
						{
							var _ghost = mMap.mGhosts[srcid.ToString()];
							mMap.mGhosts.Remove(srcid.ToString());
							lock(mMap.mRemoveGhosts)
							{
								if (mMap.mRemoveGhosts != null && !mMap.mRemoveGhosts.ContainsKey(srcid.ToString()))
								{
									mMap.mRemoveGhosts.Add(srcid.ToString(), _ghost);
								}
							}
						}
					}
				}
				break;
			case Cmd_s2c.cResChat:
				{
					// Chat payloads keep the sender id, name, text and a PromptString chat type.
					// The entry is added to mChatHistroy before it is dispatched.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("name", readString(mMsg));
					temp.Add("msg", readString(mMsg));
					temp.Add("type", PromptString.cChatMap);
					mChatHistroy.Add(temp);
					this.dispatchMsg(hdr, temp);
					// The history is trimmed by one entry from the front once it passes 300. For
					// example, at 300 entries the add makes 301 and the oldest is removed, leaving
					// 300. Listeners run before the trim, so they may briefly see 301.
					if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
				}
				break;
			case Cmd_s2c.cResBuglet:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("vipflag", mMsg.readInt());
					temp.Add("name", readString(mMsg));
					temp.Add("msg", readString(mMsg));
					temp.Add("type", PromptString.cChatHorn);
					mChatHistroy.Add(temp);
					this.dispatchMsg(hdr, temp);
					if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
				}
				break;
			// This numeric header builds a world-chat entry. It has the same layout as the horn
			// message plus a trailing "check" int, which is read last.
			case 16208:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("vipflag", mMsg.readInt());
					temp.Add("name", readString(mMsg));
					temp.Add("msg", readString(mMsg));
					temp.Add("type", PromptString.cChatWorld);
					temp.Add("check", mMsg.readInt());			// is system world message
					mChatHistroy.Add(temp);
					this.dispatchMsg(hdr, temp);
					if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
				}
				break;

			// Private chat reads name before vipflag, the reverse of the horn and world messages,
			// so these reads cannot be shared with those cases.
			case Cmd_s2c.cResChatPrivate:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("name", readString(mMsg));
					temp.Add("vipflag", mMsg.readInt());
					temp.Add("msg", readString(mMsg));
					temp.Add("type", PromptString.cChatPrivate);
					mChatHistroy.Add(temp);
					this.dispatchMsg(hdr, temp);
					if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
				}
				break;
			// Guild chat has no sender id. The routing type is read only after the name, vipflag
			// and msg fields have been read into the payload.
			case Cmd_s2c.cReqGuildChat:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("name", readString(mMsg));
					temp.Add("vipflag", mMsg.readInt());
					temp.Add("msg", readString(mMsg));
					temp.Add("type", PromptString.cChatGuild);
					int type = mMsg.readInt();
					// Type 0 goes to chat history and dispatch only. cGMT_System goes only to the
					// system message panel. cGMT_GroupAndSys goes to both. Any other type is read
					// and then dropped.
					if (type == 0)
					{
						mChatHistroy.Add(temp);
						this.dispatchMsg(hdr, temp);
						if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
					}
					else if (type == cGuildMessageType.cGMT_System)
					{
						Global.uiMsgReceive._ChatMessage.SystemMessageAdd(temp);
					}
					else if (type == cGuildMessageType.cGMT_GroupAndSys)
					{
						mChatHistroy.Add(temp);
						this.dispatchMsg(hdr, temp);
						if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);

						Global.uiMsgReceive._ChatMessage.SystemMessageAdd(temp);
					}
				}
				break;

			case Cmd_s2c.cResChangeDir:
				{
					// The direction is written into the ghost only if its id is known, but the
					// payload is dispatched either way.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("dir", mMsg.readInt());
					lock(mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(temp["srcid"].ToString()))
						{
							mMap.mGhosts[temp["srcid"].ToString()].mDir = (int)temp["dir"];
						}
					}
					this.dispatchMsg(hdr, temp);
				}
				break;

			case Cmd_s2c.cResStep:
				{
					// Step fields arrive as newx, dir, srcid, newy and then a step int, an order
					// unlike the cVisNotifyMove and jump layouts. The ghost's position and
					// direction are updated before the dispatch.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("newx", mMsg.readInt());
					temp.Add("dir", mMsg.readInt());
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("newy", mMsg.readInt());
					int moveStep = mMsg.readInt();
					lock(mMap.mGhosts)
					{
						string key = temp["srcid"].ToString();

						if (mMap.mGhosts.ContainsKey(key))
						{
							mMap.mGhosts[key].mDir = (int)temp["dir"];
							mMap.mGhosts[key].mX = (int)temp["newx"];
							mMap.mGhosts[key].mY = (int)temp["newy"];
						}
					}
					this.dispatchMsg(hdr, temp);
				}
				break;

			case Cmd_s2c.cVisNotifyMove:
					// logic move ============================================================
				{
					// Visible movement uses the order srcid, newx, newy, dir. The known ghost is
					// updated under lock, and the payload is dispatched whether or not the ghost
					// was found.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("newx", mMsg.readInt());
					temp.Add("newy", mMsg.readInt());
					temp.Add("dir", mMsg.readInt());
					lock(mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(temp["srcid"].ToString()))
						{
							mMap.mGhosts[temp["srcid"].ToString()].mDir = (int)temp["dir"];
							mMap.mGhosts[temp["srcid"].ToString()].mX = (int)temp["newx"];
							mMap.mGhosts[temp["srcid"].ToString()].mY = (int)temp["newy"];
						}
					}

					this.dispatchMsg(hdr, temp);
				
				}
				break;

			// This numeric header moves the main character directly, whatever the step check
			// finds. A non-negative step number updates mMoveStepRes. The reply is dispatched only
			// when mMoveStep equals mMoveStepRes, and then under header 12817 instead of the
			// header received.
			case 12801:
				{
					int moveStep = mMsg.readInt();
					if (moveStep >= 0)
					{
						mMoveStepRes = moveStep;
					}
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("dir", mMsg.readInt());
					temp.Add("newy", mMsg.readInt());
					temp.Add("newx", mMsg.readInt());
					mMainCharacter.mDir = (int)temp["dir"];
					mMainCharacter.mX = (int)temp["newx"];
					mMainCharacter.mY = (int)temp["newy"];
					// For example, with mMoveStep 5 and a step of 5, mMoveStepRes becomes 5, the
					// values match, and the payload gets "moveStep" 5. A step of -1 leaves
					// mMoveStepRes unchanged, and if it already equals mMoveStep the payload gets
					// "srcid" instead.
					if (mMoveStep == mMoveStepRes)
					{
						if (moveStep < 0)
						{
							temp.Add("srcid", mMainCharacter.mID);
						}
						else
						{
							temp.Add("moveStep", moveStep);
						}
						this.dispatchMsg(12817, temp);
					}
				}
				break;

			case 12817:
				{
					// This case reads newx before the step number, then dir and newy. It always
					// writes the main character's position and always dispatches, with "moveStep"
					// included. "srcid" is added only when the steps match and the received step
					// is negative.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("newx", mMsg.readInt());
					int moveStep = mMsg.readInt();
					if (moveStep >= 0)
					{
						mMoveStepRes = moveStep;
					}
					temp.Add("dir", mMsg.readInt());
					temp.Add("newy", mMsg.readInt());
					mMainCharacter.mDir = (int)temp["dir"];
					mMainCharacter.mX = (int)temp["newx"];
					mMainCharacter.mY = (int)temp["newy"];
					temp.Add("moveStep", moveStep);
					if (mMoveStep == mMoveStepRes && moveStep < 0)
					{
						temp.Add("srcid", mMainCharacter.mID);
					}
					this.dispatchMsg(hdr, temp);
				}
				break;

			case Cmd_s2c.cResJump:
				{
					// The jump layout is newx, srcid, newy, dir. A known ghost takes the new
					// direction and position before the dispatch.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("newx", mMsg.readInt());
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("newy", mMsg.readInt());
					temp.Add("dir", mMsg.readInt());
					lock(mMap.mGhosts)
					{
						string key = temp["srcid"].ToString();

						if (mMap.mGhosts.ContainsKey(key))
						{
							mMap.mGhosts[key].mDir = (int)temp["dir"];
							mMap.mGhosts[key].mX = (int)temp["newx"];
							mMap.mGhosts[key].mY = (int)temp["newy"];
						}
					}
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cResNotifyEmote:
				{
					// Emote, NPC talk, dialog, NPC speech bubble and action notices only read
					// their fields into a payload and dispatch it, with no change to local state.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("flags", mMsg.readInt());
					temp.Add("param", mMsg.readInt());
					temp.Add("title", readString(mMsg));
					temp.Add("msg", readString(mMsg));
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cResNpcTalk:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("windowid", mMsg.readInt());
					temp.Add("talkid", mMsg.readInt());
					temp.Add("msg", readString(mMsg));
					this.dispatchMsg(hdr, temp);
				}
				break;
            case Cmd_s2c.cResOpenDialog:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("name", readString(mMsg));
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cResShowNpcTalk:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("time", mMsg.readInt());
					temp.Add("title", readString(mMsg));
					temp.Add("msg", readString(mMsg));
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cResNotifyAction:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("param", mMsg.readInt());
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cVisNotifyHp:
				{
					// Hp notices are queued and not dispatched. "msgid" stores the header inside
					// the entry because the same queue also holds death entries.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("msgid", hdr);
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("newhp", mMsg.readInt());
					temp.Add("change", mMsg.readInt());
					temp.Add("ttdelay", mMsg.readInt());
					temp.Add("attacker", mMsg.readInt());
					// The due time is the current tick plus the delay sent with the message. For
					// example, a tick of 5000 with ttdelay 300 gives tttime 5300. The flags field
					// comes after attacker on the wire.
					temp.Add("tttime", (int)(getcurtime() + (int)temp["ttdelay"]));
					temp.Add("flags", mMsg.readInt());
					lock(mDelayMsg)
					{
						mDelayMsg.Add(temp);
					}
				}
				break;
			case Cmd_s2c.cVisNotifyDeath:
				{
					// Death notices are queued the same way, with their own due time computed from
					// ttdelay. They also carry remaining revives, the special-death flag, attacker
					// and the free-relive flag.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("msgid", hdr);
					temp.Add("srcid", mMsg.readUnsignedInt());
					temp.Add("ttdelay", mMsg.readInt());
					temp.Add("tttime", (int)(getcurtime() + (int)temp["ttdelay"]));
					temp.Add("remainAliveTimes", mMsg.readInt());
					temp.Add("specialDead", mMsg.readInt());
					temp.Add("attacker", mMsg.readInt());
					temp.Add("freerelive", mMsg.readInt());
					DateTime offTime = DateTime.Now;
					lock(mDelayMsg)
					{
						mDelayMsg.Add(temp);
					}
				}
				break;
            case Cmd_s2c.cResBattleReborn:
                {
                    int result = mMsg.readInt();
                    this.dispatchMsg(hdr, result);
                    break;
                }
			case Cmd_s2c.cResNotifyObjectChange:
				// From here on, many headers are handed to net* handlers that read their own
				// fields from mMsg. This method reads nothing more for those headers.
				netNotifyItemChange(mMsg);
				break;
            case Cmd_s2c.cConsignbuyInfoChange:
                netNotifyConsignItemChange(mMsg);
                break;
            case Cmd_s2c.cGoodsInfoChange:
                netNotifyGoodsChange(mMsg);
                break;
            // This numeric header is handed to netItemExtraChangeNtfy together with the message.
            case 16416:
                netItemExtraChangeNtfy(mMsg);
                break;
			case Cmd_s2c.cVisNotifyBaggageChange:
				netNotifyPlayerChange(mMsg);
				break;
            case Cmd_s2c.cInfoAvatarChange:
                netNotyfyInfoAvatarChange(mMsg);
                break;

            case Cmd_s2c.cInfoItemsChange:
				netNotifyItemChangePackage(mMsg); 
				break;
			case Cmd_s2c.cResGemStonePosDefData:
				notifyGemStonePosDefData(mMsg);
				break;
			case Cmd_s2c.cResRefreshGemStonePos:
				notifyGemStonePosChange(mMsg);
				break;
			case Cmd_s2c.cVisNotifyDisable:
			{
				// The name prefix and suffix are applied to the ghost with this id. A missing
				// ghost is created first, so the second check always finds it and the id is always
				// dispatched.
				InterGhost tempGhost = null;
				uint srcid = mMsg.readUnsignedInt();
				string s1 = readString(mMsg);
				string s2 = readString(mMsg);
				lock(mMap.mGhosts)
				{
					if (!mMap.mGhosts.ContainsKey(srcid.ToString()))
					{
						mMap.mGhosts[srcid.ToString()] = new InterGhost();
					}
					if (mMap.mGhosts.ContainsKey(srcid.ToString()))
					{
						tempGhost = mMap.mGhosts[srcid.ToString()];
						tempGhost.mNamePre = s1;
        
						// A prefix that holds the "##icon##" marker sets mIconAdd to 1 and has the
						// marker removed. For example, "##icon##Guard" becomes "Guard" with
						// mIconAdd 1. Without the marker, mIconAdd keeps its old value.
						if(tempGhost.mNamePre.IndexOf("##icon##")>=0)
						{
							tempGhost.mIconAdd =1;
							tempGhost.mNamePre = tempGhost.mNamePre.Replace("##icon##",string.Empty);
						}
						tempGhost.mNamePro = s2;
						this.dispatchMsg(hdr, srcid);
					}
				}
			}
				break;
			case Cmd_s2c.cResNotifySkill:
				{
					// A known skill is updated in place and an unknown one is added under its id.
					// Both are done while mMainCharacter.mSkills is locked.
					int skill_id = -1;
					skill_id= mMsg.readInt();
					int skill_level = mMsg.readInt();
					int skill_exp = mMsg.readInt();
					int skill_param1 = mMsg.readInt();
					int skill_isactive = mMsg.readInt();
                    int power_add = mMsg.readInt();

					lock(mMainCharacter.mSkills)
					{
						if (mMainCharacter.mSkills.ContainsKey(skill_id))
						{
							InterSkill item = (InterSkill)mMainCharacter.mSkills[skill_id];
							item.mLevel = skill_level;
							item.mExp = skill_exp;
							item.mParam1 = skill_param1;
							item.misactive = skill_isactive;
                            item.power_add = power_add;
						}
						else
						{
							InterSkill item = new InterSkill();
							item.mTypeID = skill_id;
							item.mLevel = skill_level;
							item.mExp = skill_exp;
							item.mParam1 = skill_param1;
							item.misactive = skill_isactive;
                            item.power_add = power_add;
							mMainCharacter.mSkills[skill_id] = item;
						}
						// Skill id 0 ends with mSkills replaced by a new empty dictionary, so the
						// entry just written for 0 and every other skill are gone. The lock is
						// still held on the old dictionary object.
						if (skill_id == 0)
						{
							mMainCharacter.mSkills = new Dictionary<object, object>();
						}
					}
					// Only the active flag and the skill id are dispatched; level and exp must be
					// read from mSkills.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("skill_isactive",skill_isactive); 
					temp.Add("skill_type",skill_id);
					this.dispatchMsg(hdr, temp);
				}
				break;

			case Cmd_s2c.cInfoDoSkill:
			{
				// The skill cast payload is dispatched without touching local state.
				Dictionary<object, object> temp = new Dictionary<object, object>();
				temp.Add("srcid", mMsg.readUnsignedInt());
				temp.Add("skill_type", mMsg.readInt());
				// The name is built from the type just read. For example, type 12 gives "skill12".
				temp.Add("skill_name", "skill"+temp["skill_type"]);
				temp.Add("paramX", mMsg.readInt());
				temp.Add("paramY", mMsg.readInt());
				temp.Add("paramID", mMsg.readUnsignedInt());
				temp.Add("resID", mMsg.readInt());
                temp.Add("skill_isBuff", mMsg.readInt());
				this.dispatchMsg(hdr, temp);
			}
				break;
            case Cmd_s2c.cResNpcGoodInfo:
                {
                    // Goods are read "num" times into a new list. The page and the list are then
                    // attached to the matching ghost, if there is one.
                    List<InterGoods> listdata = new List<InterGoods>();
				
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("srcid", mMsg.readUnsignedInt());
                    temp.Add("msg", readString(mMsg));
                    temp.Add("page", mMsg.readInt());
					temp.Add("num", mMsg.readInt());
					int nums =(int)temp["num"];
					for(int i =0;i<nums;i++)
					{
						InterGoods goods = new InterGoods();
						goods.pos = mMsg.readInt();
						goods.good_id = mMsg.readInt();
						goods.type_id = mMsg.readInt();
						goods.number= mMsg.readInt();
						goods.price_type= mMsg.readInt();
						goods.price= mMsg.readInt();
						goods.oldprice = mMsg.readInt();
						
						listdata.Add(goods);
					}
					temp.Add("data", listdata);
					
					// 加入 npc物品表
					lock(mMap.mGhosts)
					{
						if(mMap.mGhosts.ContainsKey(temp["srcid"].ToString()))
						{
							mMap.mGhosts[temp["srcid"].ToString()].mNpcGoodPage = (int)temp["page"];
							mMap.mGhosts[temp["srcid"].ToString()].mNpcGoods = (List<InterGoods>)temp["data"];
						}
					}
              
                    // The same list object is also given to the vcoin shop NPC when the sender id
                    // equals mVcoinShopNpcID, which is set by cResNpcVcoinFunction. Both holders
                    // then share one list.
                    if (mVcoinShopNpcID == (uint)temp["srcid"])
                    {
                        mVcoinShopNpc.mNpcGoodPage = (int)temp["page"];
                        mVcoinShopNpc.mNpcGoods = (List<InterGoods>)temp["data"];
                    }

					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cBasicCurrencyChange:
				{
					// Game money and bound game money are 64-bit, while the coin and consign
					// values are 32-bit. The order must match exactly.
					mMainCharacter.mGameMoney = mMsg.readInt64();
					mMainCharacter.mGameMoneyBind = mMsg.readInt64();
					mMainCharacter.mVCoin = mMsg.readInt();
					mMainCharacter.mVCoinBind = mMsg.readInt();
					mMainCharacter.mConsignGameMoney = mMsg.readInt();
                    mMainCharacter.mConsignVcoin = mMsg.readInt();

					// The change payload follows the balances. Only "gm_change" is 64-bit, and its
					// order differs from the balances: vcoin change comes before bound game money
					// change.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("gm_change", mMsg.readInt64());
					temp.Add("vc_change", mMsg.readInt());
					temp.Add("gmb_change", mMsg.readInt());
					temp.Add("vcb_change", mMsg.readInt());
					temp.Add("consign_gm_change", mMsg.readInt());
                    temp.Add("consign_vc_change", mMsg.readInt());
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cResCanpProcess:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("npcid", mMsg.readUnsignedInt());
					temp.Add("result", mMsg.readInt());
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cVisNotifyNpcHp:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("id", mMsg.readUnsignedInt());
					temp.Add("hp", mMsg.readInt());
					temp.Add("mp", mMsg.readInt());
					temp.Add("flag", mMsg.readInt());
					// Negative hp and mp are clamped to 0 before anything is stored or dispatched.
					if ((int)temp["hp"] < 0)
					{
						temp["hp"] = (int)0;
					}
					if ((int)temp["mp"] < 0)
					{
						temp["mp"] = (int)0;
					}
					lock(mMap.mGhosts)
					{
						string key = temp["id"].ToString();
						if (mMap.mGhosts.ContainsKey(key))
						{
							// "hp_change" is worked out before the ghost entry is overwritten,
							// because for the main character that entry can be mMainCharacter
							// itself. For example, a stored hp of 80 and a new hp of 50 give -30.
							// The value is only added when the id is found in mGhosts.
							if (mMainCharacter.mID == (uint)temp["id"])
							{
								int hpchange = ((int)temp["hp"] - mMainCharacter.mHp);
								temp.Add("hp_change", hpchange);
							}
							mMap.mGhosts[key].mHp = (int)temp["hp"];
							mMap.mGhosts[key].mMp = (int)temp["mp"];
						}
					}
					this.dispatchMsg(hdr, temp);
				}
				break;

            case Cmd_s2c.cVisNotifyNGValue:
                {
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    temp.Add("id", mMsg.readUnsignedInt());
                    temp.Add("ng", mMsg.readInt());
                    if ((int)temp["ng"] < 0)
                    {
                        temp["ng"] = (int)0;
                    }
                    lock (mMap.mGhosts)
                    {
                        string key = temp["id"].ToString();
                        if (mMap.mGhosts.ContainsKey(key))
                        {
                            // NeiGong follows the same pattern: a negative value is clamped to 0,
                            // and "ng_change" is computed against the old value before the ghost's
                            // mNeiGong is overwritten.
                            if (mMainCharacter.mID == (uint)temp["id"])
                            {
                                int ngchange = ((int)temp["ng"] - mMainCharacter.mNeiGong);
                                temp.Add("ng_change", ngchange);
                            }
                            mMap.mGhosts[key].mNeiGong = (int)temp["ng"];
                        }
                    }
                    this.dispatchMsg(hdr, temp);
                }
                break;
			case Cmd_s2c.cNotifyTaskInfo:
				// A task record is rebuilt from the message and stored under its boxed id,
				// replacing any earlier record. Its long description is filled in later by
				// cNotifyTaskDesp.
				InterTask tempTask = new InterTask();
				tempTask.mTaskID = mMsg.readInt();
				tempTask.mFlags = mMsg.readInt();
				tempTask.mState = mMsg.readShort();
				tempTask.mParam_1 = mMsg.readShort();
				tempTask.mParam_2 = mMsg.readShort();
				tempTask.mParam_3 = mMsg.readShort();
				tempTask.mParam_4 = mMsg.readInt();
				tempTask.mName = readString(mMsg);
				tempTask.mShortDesp = readString(mMsg);
				mMainCharacter.mTasks[(object)tempTask.mTaskID] = tempTask;
				this.dispatchMsg(hdr, tempTask);
				break;

			case Cmd_s2c.cNotifyExperience:
				{
					// Current and next experience are 64-bit. The three change values after them
					// are 32-bit and are only dispatched.
					mMainCharacter.mExperience = mMsg.readInt64();
					mMainCharacter.mExperienceNext = mMsg.readInt64();
					Dictionary<object, object> temp = new Dictionary<object,object>();
					temp.Add("ExperienceChangeValue" ,mMsg.readInt());
					temp.Add("Multiple", mMsg.readInt());
                    temp.Add("src", mMsg.readInt());
					this.dispatchMsg(hdr, temp);
				}
				break;

			case Cmd_s2c.cNotifyLevel://notifyLevel更新政策：凡在UI中直接表现出来的升级，都要自己计算，不要使用客户端自身原有的值
				{
					// Level and level-up time are stored and dispatched with no payload.
					mMainCharacter.mLevel = mMsg.readInt();
					mMainCharacter.mLevelUpTime = mMsg.readUnsignedInt();
					this.dispatchMsg(hdr);
				}
				break;
			case Cmd_s2c.cNotifyItemDesp://通知完整的物品信息
				netNotifyItemDesp(mMsg);
				break;
			case Cmd_s2c.cResSkillDesp:
				InterSkillDef tempSkillDef = new InterSkillDef();
				tempSkillDef.skill_id = mMsg.readInt();
				// Range, cast time, cooldown, state, target type and cost type are read only to
				// move past them. Just the id and the two spell fields are stored in mSkillDesp.
				int range =mMsg.readInt();
				int casttime= mMsg.readInt();
				int cooldown= mMsg.readInt();
				int state= mMsg.readInt();
				int target_type = mMsg.readInt();
				int cost_type = mMsg.readInt();
				tempSkillDef.spell_def = mMsg.readInt();
				tempSkillDef.spell = mMsg.readInt();
				mSkillDesp[tempSkillDef.skill_id] = tempSkillDef;
				break;
			case Cmd_s2c.cHuntLifeDateBase:
				// Each random-attribute definition is stored in mHuntLifeDesp under its id,
				// replacing any earlier one with the same id. There is no dispatch.
				InterHuntLifeDef tempRandAttri = new InterHuntLifeDef();
				tempRandAttri.huntlifeid= mMsg.readInt();
				tempRandAttri.huntname = readString(mMsg);
				tempRandAttri.prob = mMsg.readInt();
				tempRandAttri.dc = mMsg.readInt();
				tempRandAttri.dcmax = mMsg.readInt();
				tempRandAttri.mc = mMsg.readInt();
				tempRandAttri.mcmax = mMsg.readInt();
				tempRandAttri.sc = mMsg.readInt();
				tempRandAttri.scmax = mMsg.readInt();
				tempRandAttri.ac = mMsg.readInt();
				tempRandAttri.acmax = mMsg.readInt();
				tempRandAttri.mac = mMsg.readInt();
				tempRandAttri.macmax = mMsg.readInt();
				tempRandAttri.hp = mMsg.readInt();
				tempRandAttri.mp = mMsg.readInt();
				tempRandAttri.accuracy = mMsg.readInt();
				tempRandAttri.dodge = mMsg.readInt();
				tempRandAttri.luck = mMsg.readInt();
				tempRandAttri.critrate = mMsg.readInt();
				tempRandAttri.antimagic = mMsg.readInt();
				mHuntLifeDesp[tempRandAttri.huntlifeid] = tempRandAttri;
				break;
			case Cmd_s2c.cInfoHuntLifeValue:
				// The main character's hunt-life values are overwritten in wire order and
				// dispatched with a null payload.
				mMainCharacter.mHuntLifeDC = mMsg.readInt();
				mMainCharacter.mHuntLifeDCMAX = mMsg.readInt();
				mMainCharacter.mHuntLifeMC = mMsg.readInt();
				mMainCharacter.mHuntLifeMCMAX = mMsg.readInt();
				mMainCharacter.mHuntLifeSC = mMsg.readInt();
				mMainCharacter.mHuntLifeSCMAX = mMsg.readInt();
				mMainCharacter.mHuntLifeAC = mMsg.readInt();
				mMainCharacter.mHuntLifeACMAX = mMsg.readInt();
				mMainCharacter.mHuntLifeMAC = mMsg.readInt();
				mMainCharacter.mHuntLifeMACMAX = mMsg.readInt();
				mMainCharacter.mHuntLifeHP = mMsg.readInt();
				mMainCharacter.mHuntLifeMP = mMsg.readInt();
				mMainCharacter.mHuntLifeAccuracy = mMsg.readInt();
				mMainCharacter.mHuntLifeDodge = mMsg.readInt();
				mMainCharacter.mHuntLifeLuck = mMsg.readInt();
				mMainCharacter.mHuntLifeCritRate = mMsg.readInt();
				mMainCharacter.mHuntLifeAntiMagic = mMsg.readInt();
				this.dispatchMsg(hdr, null);
				break;
            case Cmd_s2c.cTargetEquipPowerResult:
                int power = mMsg.readInt();
                this.dispatchMsg(hdr, power);
                break;

			case Cmd_s2c.cResQuickItemData:
				{
					// Quick-slot entries are keyed by their index as a string ("0", "1", ...), so
					// listeners read them in order. The shortcut id is the first field of each
					// entry.
					int id;
					Dictionary<object, object> temp = new Dictionary<object,object>();
					int result = mMsg.readInt();
					int i=0;
					for (i = 0; i < result; i++)
					{
						id = mMsg.readInt();
						Dictionary<object, object> item = new Dictionary<object, object>();
						item.Add("shortcut_id",  id);
						item.Add("type",  mMsg.readInt());
						item.Add("param",  mMsg.readInt());
						temp.Add(i.ToString(),item);
					}
					this.dispatchMsg(hdr, (object)temp);
				}
				break;


			case Cmd_s2c.cShortCutInfoChange:
				{
					// The count is followed by that many ints, collected into a list that is
					// dispatched as an object.
					List<int> tempList = new List<int>();
                    int result = mMsg.readInt();
					int i;
					for (i = 0; i < result; i++)
					{
						tempList.Add((int)(mMsg.readInt()));
					}
					this.dispatchMsg(hdr, (object)tempList);
				}
                
				break;

			case Cmd_s2c.cResGetGuildApplyList:
				// All names are read first. listtype then decides how they are merged into
				// applyGuildNameList.
				List<string> tempGuildNameList = new List<string>();
				int listtype = mMsg.readInt();
				int listsize = mMsg.readInt();
				for (int i = 0; i < listsize;i++ )
				{
					tempGuildNameList.Add(readString(mMsg));
				}

                // Type 0 removes the given names, type 1 adds those not already present, and type
                // 2 makes the received list the new list. Other types leave it unchanged but still
                // dispatch.
                switch (listtype)
                {
                    case 0: // 0--申请列表中清除……
                        
                        foreach (string s in tempGuildNameList)
                        {
                            if (applyGuildNameList.Contains(s))
                            {
                                applyGuildNameList.Remove(s);
                            }
                        }
                        break;
                    case 1:
                        foreach (string s in tempGuildNameList) // 1--申请列表中添加……
                        {
                            if (!applyGuildNameList.Contains(s))
                            {
                                applyGuildNameList.Add(s);
                            }
                        }
                        break;
                    case 2:
                        applyGuildNameList = tempGuildNameList;// 2--以收到的列表替换……
                        break;
                    default:
                        break;
                }
                this.dispatchMsg(hdr, null);
				break;

			case Cmd_s2c.cNotifyGuildName:
                // Despite the variable name, this holds the guild name just received. If it
                // differs from the stored one, the item-type list under key 1 is cleared before
                // the new name is saved.
                String oldGuildName = readString(mMsg);
                if (mMainCharacter.mGuildName != oldGuildName)
                {
                    Global.mInterClient.mMainCharacter.mItemsTypeDic[1].Clear();
                }
                mMainCharacter.mGuildName = oldGuildName;
				mMainCharacter.mGuildTitle = mMsg.readInt();
                mMainCharacter.GuildDonation = mMsg.readInt();
                mMainCharacter.MemberDonation = mMsg.readInt();
                mMainCharacter.mGuildSet = mMsg.readUnsignedInt();						
                // The target's shown name is refreshed only when a target exists.
                if (DisplayMap.mTarget != null)
				{
					DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
				}
                this.dispatchMsg(hdr, null);
				break;
			case Cmd_s2c.cResGuildList2SizeInit:
				// Guild lists arrive as a size-init that clears mGuildList, then one page per
				// guild, then a fin message that only dispatches.
				mGuildList.Clear();
				break;
			case Cmd_s2c.cResGuildList2Fin:
				this.dispatchMsg(hdr);
				break;
			case Cmd_s2c.cResGuildList2Page:
				InterGuild interGuild = new InterGuild();
				interGuild.mName = readString(mMsg);
				interGuild.mMemberNumber = mMsg.readInt();
                interGuild.mMasterLevel = mMsg.readInt();
                interGuild.mMasterName = readString(mMsg);
				interGuild.mDonation = mMsg.readInt();
				interGuild.mLevel = mMsg.readInt();
                interGuild.IsKingGuild = mMsg.readInt();
                interGuild.Member_Max = mMsg.readInt();
                interGuild.guild_set = mMsg.readUnsignedInt();
				// Dictionary.Add throws if a guild of that name is already listed, so each name
				// may appear only once between size-init messages.
				mGuildList.Add(interGuild.mName, interGuild);
				break;
			case Cmd_s2c.cResGuildSearchResult:
				int guildNums = mMsg.readInt();
				// A search result replaces mGuildList with a new dictionary, so guilds from an
				// earlier list are gone. Repeated names overwrite one another.
				mGuildList = new Dictionary<string, InterGuild>();
                for (int i = 0; i < guildNums; i++)
                {
                    InterGuild tempGuild = new InterGuild();
                    tempGuild.mName = readString(mMsg);
                    tempGuild.mMemberNumber = mMsg.readInt();
                    tempGuild.mDesp = readString(mMsg);
                    tempGuild.mMasterLevel = mMsg.readInt();
                    mGuildList[tempGuild.mName] = tempGuild;
                }
				this.dispatchMsg(hdr);
				break;

			case Cmd_s2c.cResPingEcho:
                // This echo only resets the watchdog that the connect notice increments. Nothing
                // is dispatched.
                mPingWatchDog = 0;
                break;

			case Cmd_s2c.cResGetGuildInfo:
				// The full guild record replaces the entry under its name. The last two money
				// fields are 64-bit.
				InterGuild interGuild2 = new InterGuild();
                interGuild2.mName = readString(mMsg);
                interGuild2.mMemberNumber = mMsg.readInt();
                interGuild2.mDesp = readString(mMsg);
                interGuild2.mNotice = readString(mMsg);
                interGuild2.mDonation = mMsg.readInt();
				interGuild2.mMasterName = readString(mMsg);
				interGuild2.mMydonation = mMsg.readInt();
                interGuild2.mMasterLevel = mMsg.readInt();
                interGuild2.mLevel = mMsg.readInt();
                interGuild2.IsKingGuild = mMsg.readInt();
                interGuild2.Member_Max = mMsg.readInt();
				interGuild2.mGuildPower = mMsg.readInt();
				interGuild2.mNextLevelDonation = mMsg.readInt();
                interGuild2.guild_set = mMsg.readUnsignedInt();

                interGuild2.guildMomey = mMsg.readInt64();
                interGuild2.guildLvUpMomey = mMsg.readInt64();
				mGuildList[interGuild2.mName] = interGuild2;
				this.dispatchMsg(hdr);
				break;

			case Cmd_s2c.cResGuildMemberList:
				// Members are keyed by nick name, so a repeated name keeps only its last entry.
				// The result is applied only if the guild is already in mGuildList.
				string guildname4 = readString(mMsg);
				int listtype3 = mMsg.readInt();
				Dictionary<object, object> tempMemberDic = new Dictionary<object, object>();
				int size2 = mMsg.readInt();
				for (int i = 0; i < size2; i++)
				{
					Dictionary<object, object> jsonpage = new Dictionary<object, object>();
					jsonpage.Add("nick_name", readString(mMsg));
					jsonpage.Add("title", mMsg.readShort());
					jsonpage.Add("online", mMsg.readShort());
					jsonpage.Add("gender", mMsg.readShort());
					jsonpage.Add("job", mMsg.readShort());
					jsonpage.Add("level", mMsg.readShort());
					jsonpage.Add("lasttime", mMsg.readInt());
					jsonpage.Add("vip", mMsg.readInt());
					jsonpage.Add("donation", mMsg.readInt());
                    jsonpage.Add("rebornlevel", mMsg.readInt());
                    jsonpage.Add("power", mMsg.readInt());
					tempMemberDic[jsonpage["nick_name"]] = jsonpage;
				}
				if (mGuildList.ContainsKey(guildname4))
				{
					InterGuild interGuild3 = mGuildList[guildname4];
					// A list type of 101 replaces the real member list and 100 replaces the
					// entering list. Any other type is read and discarded but still dispatched.
					if (listtype3 == 101)
					{
						interGuild3.mRealMembers = tempMemberDic;
					}
					if (listtype3 == 100)
					{
						interGuild3.mEnteringMembers = tempMemberDic;
					}
				}
				this.dispatchMsg(hdr);
				break;

			case Cmd_s2c.cResGuildEnemyList:
				string guildname5 = readString(mMsg);
				Dictionary<object, object> tempEnemyDic = new Dictionary<object, object>();
				int size3 = mMsg.readInt();
				for (int i = 0; i < size3; i++)
				{
					Dictionary<object, object> jsonpage = new Dictionary<object, object>();
					jsonpage.Add("guild_name", readString(mMsg));
					tempEnemyDic[jsonpage["guild_name"]] = jsonpage;
				}
				if (mGuildList.ContainsKey(guildname5))
				{
					InterGuild interGuild4 = mGuildList[guildname5];
					// An empty enemy list is stored as null rather than as an empty dictionary.
					if (size3 == 0)
					{
						interGuild4.mEnemys = null;
					}
					else
					{
						interGuild4.mEnemys = tempEnemyDic;
					}
				}
				this.dispatchMsg(hdr);
				break;
			case Cmd_s2c.cResGuildFriendList:
				string guildname6 = readString(mMsg);
				Dictionary<object, object> tempFriendDic = new Dictionary<object, object>();
				int size4 = mMsg.readInt();
				for (int i = 0; i < size4; i++)
				{
					Dictionary<object, object> jsonpage = new Dictionary<object, object>();
					jsonpage.Add("guild_name", readString(mMsg));
					tempFriendDic[jsonpage["guild_name"]] = jsonpage;
				}
				if (mGuildList.ContainsKey(guildname6))
				{
					InterGuild interGuild5 = mGuildList[guildname6];
					// The friend list is replaced even when it is empty, unlike the enemy list, so
					// an empty dictionary is stored.
					interGuild5.mFriends = tempFriendDic;
				}
				this.dispatchMsg(hdr);
				break;
            case Cmd_s2c.cInfoGuildChange:
				{
					Dictionary<object, object> temp = new Dictionary<object,object>();
					temp.Add("id",mMsg.readUnsignedInt());
					temp.Add("guild_name", readString(mMsg));
					temp.Add("guild_title", mMsg.readInt());
					// An unknown id gets a new ghost that holds only its id and guild fields, so
					// later messages for that id find an entry.
					lock (mMap.mGhosts)
					{
						if (mMap.mGhosts.ContainsKey(temp["id"].ToString()))
						{
							mMap.mGhosts[temp["id"].ToString()].mGuildName = (string)temp["guild_name"];
							mMap.mGhosts[temp["id"].ToString()].mGuildTitle = (int)temp["guild_title"];
						}
						else
						{
							InterGhost item1 = new InterGhost();
							item1.mID = (uint)temp["id"];
							item1.mGuildName = (string)temp["guild_name"];
							item1.mGuildTitle = (int)temp["guild_title"];
							mMap.mGhosts[item1.mID.ToString()] = item1;
						}
					}
					this.dispatchMsg(hdr, temp);
				}
				break;
            case Cmd_s2c.cInfoGroupChange:
                {
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    temp.Add("id", mMsg.readUnsignedInt());
                    temp.Add("group_id", mMsg.readInt());
                    temp.Add("group_name", readString(mMsg));
                    temp.Add("group_leader", readString(mMsg));
                    // Group data is applied only to known ghosts; unknown ids are dispatched but
                    // not created.
                    lock (mMap.mGhosts)
                    {
                        if (mMap.mGhosts.ContainsKey(temp["id"].ToString()))
                        {
                            mMap.mGhosts[temp["id"].ToString()].mGroupID = (int)temp["group_id"];
                            mMap.mGhosts[temp["id"].ToString()].mGroupName = (string)temp["group_name"];
                            mMap.mGhosts[temp["id"].ToString()].mGroupLeader = (string)temp["group_leader"];
                        }
                    }
                    this.dispatchMsg(hdr, temp);
                }
                break;
			case Cmd_s2c.cNotifyGhostMode:
                // A ghost-mode change replaces the main character's skill and item tables with
                // empty dictionaries, each under a lock on the old table.
                mMainCharacter.mGhostMode = mMsg.readInt();
                lock (mMainCharacter.mSkills)
                {
                    mMainCharacter.mSkills = new Dictionary<object, object>();
                }
                lock (mMainCharacter.mItems)
                {
                    mMainCharacter.mItems = new Dictionary<object, object>();
                }
                this.dispatchMsg(hdr);
				break;
			case Cmd_s2c.CResNotifyLevelUpParam:
				Dictionary<object, object> temp17 = new Dictionary<object, object>();
				temp17.Add("lv", mMsg.readInt());
				temp17.Add("flags", mMsg.readInt());
				temp17.Add("msg", readString(mMsg));
				this.dispatchMsg(hdr, temp17);
				break;

            case Cmd_s2c.cNotifyRelive:
				Dictionary<object, object> temp18 = new Dictionary<object, object>();
				temp18.Add("srcid", mMsg.readUnsignedInt());
				temp18.Add("type", mMsg.readInt());
				// Every queued hp or death entry for this id is removed, so none of them fire
				// after the relive. The index does not advance after a removal. For example, [A,
				// B, A] relived for A drops index 0, keeps B, and then drops the last A, leaving
				// [B].
				lock(mDelayMsg)
				{
					int i = 0;
					while (i < mDelayMsg.Count)
					{
                        Dictionary<object, object> _msg = (Dictionary<object, object>)mDelayMsg[i];
                        if (_msg != null && (uint)_msg["srcid"] == (uint)temp18["srcid"])
						{
							mDelayMsg.RemoveAt(i);
							continue;
						}
						i++;
					}
				}
				lock(mMap.mGhosts)
				{
					if (mMap.mGhosts.ContainsKey(temp18["srcid"].ToString()))
					{
						// A known ghost is marked alive by setting mDead to 0 before the relive is
						// dispatched.
						mMap.mGhosts[temp18["srcid"].ToString()].mDead = 0;
					}
				}
				this.dispatchMsg(hdr, temp18);
				break;
			case Cmd_s2c.cNotifyGroup:
				// The group header is stored, then the member list is rebuilt from the message.
				mMainCharacter.mGroupID = mMsg.readInt();
				mMainCharacter.mGroupPickMode = mMsg.readInt();
				mMainCharacter.mGroupName = readString(mMsg);
				mMainCharacter.mGroupLeader = readString(mMsg);
				mMainCharacter.mGroupMemberNum = mMsg.readInt();
				int size5 = mMsg.readInt();
				// The old members are copied out before clearing, so the live fields of each
				// member can be carried over by name.
				Dictionary<object, object>[] tempMins = new Dictionary<object, object>[mMainCharacter.mGroupMembers.Count];
				mMainCharacter.mGroupMembers.CopyTo(tempMins);
				mMainCharacter.mGroupMembers.Clear();
				for (int j = 0; j < size5; j++)
				{
					Dictionary<object, object> temp6 = new Dictionary<object, object>();
					temp6.Add("name", readString(mMsg));
					temp6.Add("levels", mMsg.readInt());
					temp6.Add("jobs", mMsg.readInt());
					temp6.Add("genders", mMsg.readInt());
                    temp6.Add("vips", mMsg.readInt());
                    temp6.Add("rebornlevel", mMsg.readInt());
                    temp6.Add("comat_effectiveness", mMsg.readInt());
                    temp6.Add("join_time", mMsg.readInt());
					// A member whose name matches an old entry keeps that entry's state, hp and
					// mp. A new member gets no such keys until cNotifyGroupMembersInfo fills them.
					for (int i2 = 0; i2 < tempMins.Length; i2++)
					{
						if (object.Equals(tempMins[i2]["name"], temp6["name"]))
						{
							temp6["state"] = tempMins[i2]["state"];
							temp6["hp"] = tempMins[i2]["hp"];
							temp6["mp"] = tempMins[i2]["mp"];
						}
					}
					mMainCharacter.mGroupMembers.Add(temp6);
				}
				this.dispatchMsg(hdr);
				tempMins = null;
				break;
			case Cmd_s2c.cNotifyGroupMembersInfo:
				mMainCharacter.mGroupID = (int)mMsg.readInt();
				int size6 = (int)mMsg.readInt();
				// Live member data is matched by position, not by name, so it relies on the order
				// built by the last cNotifyGroup. Indexes at or beyond the local member count are
				// skipped.
				for (int i = 0; i < size6; i++)
				{
					if (i < mMainCharacter.mGroupMembers.Count)
					{
						Dictionary<object, object> temp2 = mMainCharacter.mGroupMembers[i];
						temp2["state"] = (int)mMsg.readInt();
						temp2["hp"] = (int)mMsg.readInt();
						temp2["mp"] = (int)mMsg.readInt();
						temp2["mhp"] = (int)mMsg.readInt();
						temp2["mmp"] = (int)mMsg.readInt();
						temp2["level"] = (int)mMsg.readInt();
                        temp2["rebornlevel"] = (int)mMsg.readInt();
						temp2["comat_effectiveness"] = (int)mMsg.readInt();
					}
				}
				this.dispatchMsg(hdr);
				break;
			case Cmd_s2c.cGetAccount:
				// The whole message is dispatched unread, so the listener reads the account fields
				// from it itself.
				this.dispatchMsg(hdr, mMsg);
				break;

			case Cmd_s2c.cNotifyShowAttackMode:
				mMainCharacter.mAttackMode = mMsg.readInt();
				this.dispatchMsg(hdr);
				break;
			case Cmd_s2c.cResNpcVcoinFunction:
				// The id saved here is what cResNpcGoodInfo compares against to also fill the
				// vcoin shop NPC.
				mVcoinShopNpcID = mMsg.readUnsignedInt();
                mVcoinShopNpc.mName = PromptString.cVcoinShop;
				this.dispatchMsg(hdr);
				break;
			case Cmd_s2c.cResMapConnInfo:
				InterMapConn map_conn_desc = new InterMapConn();
				map_conn_desc.mMapID = readString(mMsg);
				map_conn_desc.mDesMapID = readString(mMsg);
				map_conn_desc.mDesMapName = readString(mMsg);
				map_conn_desc.mFromX = mMsg.readInt();
				map_conn_desc.mFromY = mMsg.readInt();
				map_conn_desc.mDesX = mMsg.readInt();
				map_conn_desc.mDesY = mMsg.readInt();
				map_conn_desc.mSize = mMsg.readInt();
				// Connections and safe areas are kept and dispatched only for the current map.
				// Those for any other map id are read and dropped.
				if (mMap.mMap_ID == map_conn_desc.mMapID)
				{
					lock(mMap.mConn)
					{
						mMap.mConn.Add(map_conn_desc);
					}
					this.dispatchMsg(hdr, map_conn_desc);
				}
				break;
			case Cmd_s2c.cResMapSafeAreaInfo:
				InterMapSafeArea map_safearea_desc = new InterMapSafeArea();
				map_safearea_desc.mMapID = readString(mMsg);
				map_safearea_desc.mX = mMsg.readInt();
				map_safearea_desc.mY = mMsg.readInt();
				map_safearea_desc.mSize = mMsg.readInt();
				if (mMap.mMap_ID == map_safearea_desc.mMapID)
				{
					lock(mMap.mSafeArea)
					{
						mMap.mSafeArea.Add(map_safearea_desc);
					}
					this.dispatchMsg(hdr, map_safearea_desc);
				}
				break;
			case Cmd_s2c.cResMapMiniNpcInfo:
				InterMapMiniNpc map_minnpc_desc = new InterMapMiniNpc();
				map_minnpc_desc.mMapID = readString(mMsg);
				map_minnpc_desc.mNpcName = readString(mMsg);
				map_minnpc_desc.mAliasName = readString(mMsg);
				map_minnpc_desc.mX = mMsg.readInt();
				map_minnpc_desc.mY = mMsg.readInt();
				// Mini-map NPC and monster markers are stored for the current map only and are not
				// dispatched.
				if (mMap.mMap_ID == map_minnpc_desc.mMapID)
				{
					lock(mMap.mMiniNpc)
					{
						mMap.mMiniNpc.Add(map_minnpc_desc);
					}
				}
				break;
			case Cmd_s2c.cSetMapGuyInfo:
				InterMapMiniMonster monsterMini = new InterMapMiniMonster();
				monsterMini.mMapID = readString(mMsg);
				monsterMini.mMonsterName = readString(mMsg);
				monsterMini.mAliasName = readString(mMsg);
				monsterMini.mX = mMsg.readInt();
				monsterMini.mY = mMsg.readInt();
				if (mMap.mMap_ID == monsterMini.mMapID)
				{
					lock(mMap.mMiniMonster)
					{
						mMap.mMiniMonster.Add(monsterMini);
					}
				}
				break;
			case Cmd_s2c.cNotifyTaskDesp:
                int taskid = mMsg.readInt();
                int taskstate = mMsg.readShort();
                string taskdesp = readString(mMsg);
				// The description is applied only to a task already stored by cNotifyTaskInfo. An
				// unknown task id is read and dropped without dispatch.
				if (mMainCharacter.mTasks.ContainsKey(taskid))
				{
                    InterTask interTask = mMainCharacter.mTasks[taskid] as InterTask;
                    interTask.mDespState = taskstate;
                    interTask.mDesp = taskdesp;
					this.dispatchMsg(hdr, taskid);
				}
				break;
            case Cmd_s2c.cNotifySetNpcState:
                {
                    uint srcid = mMsg.readUnsignedInt();
                    int show_flags = mMsg.readInt();
                    lock (mMap.mGhosts)
                    {
                        // The show flags are set on a known ghost, and that ghost object is the
                        // payload. An unknown id dispatches nothing.
                        if (mMap.mGhosts.ContainsKey(srcid.ToString()))
                        {
                            InterGhost _ghost = mMap.mGhosts[srcid.ToString()];
                            _ghost.mNpcShowFlags = show_flags;                         
                            dispatchMsg(hdr, _ghost);
                        }
                    }
                    break;
                }
            case Cmd_s2c.cNotifyGuildShopUpdate:
                dispatchMsg(hdr);
                break;
            case Cmd_s2c.cResGuildShopUpdate:
                netNotifyGuildShop_Update(mMsg);
                break;
            case Cmd_s2c.cResGuildLog:
                netNotifyGuildRecord(mMsg);
                break;
            case Cmd_s2c.cInfoPlayerMax:
                netResInfoPlayer(mMsg);
                break;
            case Cmd_s2c.cResNotifyCenterNotice:
                string config = readString(mMsg);
                dispatchMsg(hdr, config);
                break;
            case Cmd_s2c.cInfoTeammatePosition:
                {
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    // Here srcid is read as a string, not as the unsigned int the other position
                    // messages use.
                    temp.Add("srcid", readString(mMsg));
                    temp.Add("newx", (int)mMsg.readInt());
                    temp.Add("newy", (int)mMsg.readInt());
                    temp.Add("dir", (int)mMsg.readInt());
                    this.dispatchMsg(hdr, temp);
                }
                break;
            case Cmd_s2c.cNotifyJoinGroupToLeader:
            // Both headers carry a single string and share this handling.
            case Cmd_s2c.cNotifyTradeInvite:
                this.dispatchMsg(hdr, readString(mMsg));
                break;
            case Cmd_s2c.cResTeamInfo:
                {
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    temp.Add("leader_name", readString(mMsg));
                    temp.Add("group_id", (int)mMsg.readInt());
                    this.dispatchMsg(hdr, temp);
                }
                break;

            case Cmd_s2c.cNotifyAllMailList:
                {
                    Dictionary<object, object> temp = new Dictionary<object, object>();

                    temp.Add("map", readString(mMsg));
                    temp.Add("x", (int)mMsg.readInt());
                    temp.Add("y", (int)mMsg.readInt());
                    temp.Add("target", readString(mMsg));
                    temp.Add("walk", (int)mMsg.readInt());

                    this.dispatchMsg(hdr, temp);
                }
                    break;
            case Cmd_s2c.cResAnimal:
                {
                    Dictionary<object, object> temp = new Dictionary<object, object>();

                    // The fields are read with the types the message uses, including "x" as a
                    // string.
                    temp.Add("id", (int)mMsg.readInt());
                    temp.Add("time", (int)mMsg.readInt());
                    temp.Add("x", readString(mMsg));
                    temp.Add("y", (int)mMsg.readInt());
                    temp.Add("path", readString(mMsg));
					temp.Add("talkid", readString(mMsg));
                    temp.Add("str", readString(mMsg));

                    this.dispatchMsg(hdr, temp);
                }
                break;
            case Cmd_s2c.cResPKCheck:
                {
                    // The PK check payload is a Dictionary<string, int> with the window id and
                    // flag.
                    Dictionary<string, int> temp = new Dictionary<string, int>();
                    int commanid = mMsg.readInt();
                    int flag = mMsg.readInt();
                    temp.Add("windowid", commanid);
                    temp.Add("flag", flag);
                    this.dispatchMsg(hdr, temp);
                }
                break;
				//teamchat
			case Cmd_s2c.cResTeamChat:
				{
					// Team and normal chat are appended to history and trimmed at 300 entries,
					// like the other chat cases. Normal chat reads vipflag before name.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("name", readString(mMsg));
					temp.Add("vipflag", mMsg.readInt());
					temp.Add("msg", readString(mMsg));
					temp.Add("type",PromptString.cChatGroup);
					mChatHistroy.Add(temp);
					this.dispatchMsg(hdr, temp);
					if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
				}
				break;
			case Cmd_s2c.cResTeamChatNormalChat:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("vipflag", mMsg.readInt());
					temp.Add("name", readString(mMsg));
					temp.Add("msg", readString(mMsg));
					temp.Add("type", PromptString.cChatNormal);
					mChatHistroy.Add(temp);
					this.dispatchMsg(hdr, temp);
					if (mChatHistroy.Count > 300) mChatHistroy.RemoveRange(0, 1);
				}
				break;
            case Cmd_s2c.cNotifyBufState:
            {
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    // Buff state carries param and then type, and is only dispatched.
                    temp.Add("skill_param", mMsg.readInt());
                    temp.Add("skill_type", mMsg.readInt());
                    this.dispatchMsg(hdr, temp);
            }
            break;
            case Cmd_s2c.cNotifyServerMenu:
                string menu = readString(mMsg);
                this.dispatchMsg(hdr, menu);
                break;
            case Cmd_s2c.cBourseConsignment:
                netNotifyTradeInfo(mMsg);
                break;
            case Cmd_s2c.cMoreBourseConsignment:
                netNotifyTradeItemChange(mMsg);
                break;


            case Cmd_s2c.cMapItemOwnerNotify:
                netNotifyMapItemOwner(mMsg);
                break;

            case Cmd_s2c.cNotifyPkState:
                netNotifyPKStateChange(mMsg);
                break;

            case Cmd_s2c.cCallMasterInfoNotify:
                netNotifyMonsterAddInfo(mMsg);
                break;

            case Cmd_s2c.cMasterInfoNotify:
                netNotifySlaveAddInfo(mMsg);
                break;

            case Cmd_s2c.cNotifyStatus:
                netNotifyStatusChange(mMsg);
                break;

            case Cmd_s2c.cMapItemInfoNotify:
                netNotifyItemTalk(mMsg);
                break;

            case Cmd_s2c.cBulletinBrows:
                netNotifyPlayerTalk(mMsg);
                break;

            case Cmd_s2c.cLookaround:
                netNotifyPlayerAddInfo(mMsg);
                break;

            case Cmd_s2c.cCountdownLoop:
                netNotifyCountDown(mMsg);
                break;
            case Cmd_s2c.cNotifyCountBonus:
                netNotifyFBCountDown(mMsg);
                break;

            case Cmd_s2c.cNotifyEnableWindow:
                netNotifyEnableWindow(mMsg);
                break;

            case Cmd_s2c.cNotifyMiniMapConn:
                netNotifyMiniMapConn(mMsg);
                break;

            case Cmd_s2c.cPlayChantEffectNotify:
                netNotifyPlayEffect(mMsg);
                break;
            case Cmd_s2c.cSpellControlNotify:
                netNotifyUseSkillEx(mMsg);
                break;

            case Cmd_s2c.cNotifyGameParam:
                netNotifyGameParam(mMsg);
                break;

            case Cmd_s2c.cInfoItemChange:
                netNotifyInfoItemChange(mMsg);
                break;
            case Cmd_s2c.cInfoItemChangeEx:
                netNotifyInfoItemChange(mMsg);
                break;
            case Cmd_s2c.cNotifySessionClosed:
                netNotifySessionClosed(mMsg);
                break;

            case Cmd_s2c.cStrikeMeritoriousNotify:
                netNotifyWarInfo(mMsg);
                break;

            case Cmd_s2c.cMapCtrlNotify:
                netNotifyMapOption(mMsg);
                break;

            case Cmd_s2c.cNotifyGuildCondition:
                netNotifyGuildCondition(mMsg);
                break;

            case Cmd_s2c.cSlotAddNotify:
                netNotifySlotAdd(mMsg);
                break;

            case Cmd_s2c.cMergeSteelRes:
                netResMergeSteel(mMsg);
                break;

            case Cmd_s2c.cStrengthMSG:
                netResUpgradeEquip(mMsg);
                break;

            case Cmd_s2c.cExchangeStrengthMSG:
                netResExchangeUpgrade(mMsg);
                break;

            case Cmd_s2c.cReRandMSG:
                netResReRandAdd(mMsg);
                break;
			// 清洗属性结果
			case Cmd_s2c.cCleanMaterialResult:
				netResClean(mMsg);
				break;
			// 宝石合成结果
			case Cmd_s2c.cGemstoneFusionResult:
				netResGemStoneFusion(mMsg);
				break;
			// 宝石镶嵌结果
			case Cmd_s2c.cGemstoneInlayResult:
				netResGemStoneInlay(mMsg);
				break;

			case Cmd_s2c.cNotifyURL:
				netNotifyURL(mMsg);
				break;
			case Cmd_s2c.cSetInpositionReliveLevel:
				netNotifyInpositionReliveLevel(mMsg);
				break;

			case Cmd_s2c.cNotifyGUIShowTag:
				netNotifyGUIShowTag(mMsg);
				break;
            case Cmd_s2c.cSetModel:
                netNotifySetModel(mMsg);
                break;
            case Cmd_s2c.cNotifyChinaLimitLv:
                netNotifyChinaLimitLv(mMsg);
                break;
                // 通知离线签到时间和金钱
            case Cmd_s2c.cNotifyOfflineSignTime:
                netNotifySignTime(mMsg);
                break;
            case Cmd_s2c.cMonsterChat:
                netNotifyMonsterChat(mMsg);
                break;
            case Cmd_s2c.cNotifySuperSP:
                this.dispatchMsg(hdr);
                break;
            case Cmd_s2c.cInfoOffExp:
                netNotifyOfflineExpInfo(mMsg);
                break;
            case Cmd_s2c.cCanShowTeam:
                netNotifyTeamInfo(mMsg);
                break;
			case Cmd_s2c.cResUICheckData:
				netResGetChartInfo(mMsg);
				break;
			case Cmd_s2c.cResGoodsItemFrameInfo:
				netResGetConsignBuyInfo(mMsg);
				break;
            case Cmd_s2c.cBourseConsignmentState:
                netResConsignSellStatusChange(mMsg);
                break;
            case Cmd_s2c.cResGetHuntLifeInfo:
                netResGetHuntLifeInfo(mMsg);
                break;
			case Cmd_s2c.cResInfoItemExchange:
				netResInfoItemExchange(mMsg);
				break;
			case Cmd_s2c.cResItemExchange:
				netResItemExchange(mMsg);
				break;
            case Cmd_s2c.cProsperityChange:
                netNotifyProsperityChange(mMsg);
                break;

            case Cmd_s2c.cResMapChat:
                netResMapChat(mMsg);
                break;
            case Cmd_s2c.cResPrivateChat:
                netResPrivateChat(mMsg);
                break;
            case Cmd_s2c.cResGroupChat:
                netResGroupChat(mMsg);
                break;
            case Cmd_s2c.cResGuildChat:
                netResGuildChat(mMsg);
                break;
            case Cmd_s2c.cResWorldChat:
                netResWorldChat(mMsg);
                break;
			case Cmd_s2c.cResUpgrade:
				netResUpgradeNoGold(mMsg);
				break;
            case Cmd_s2c.cResHornChat:
                netResHornChat(mMsg);
                break;
            case Cmd_s2c.cResNormalChat:
                netResNormalChat(mMsg);
                break;
            case Cmd_s2c.cNotifyGuiOpenPanel:
                netNotifyGuiOpenPanel(mMsg);
                break;
            case Cmd_s2c.cGetFriendsState:
                netNotifyFriendChange(mMsg);
                dispatchMsg(hdr);
                break;
            case Cmd_s2c.cSendFriendInvitation:
                dispatchMsg(hdr, readString(mMsg));
                break;
            case Cmd_s2c.cResNotifyBlackBoard:
                netNotifyBlackBoard(mMsg);
                break;

            case Cmd_s2c.cItemPlusMatch:
                netNotifyItemPlusDesp(mMsg);
                break;
			case Cmd_s2c.cResItemSecurity:
				netResProtectItem(mMsg);
				break;
			case Cmd_s2c.cVisMarkFly:
				netNotifyHighFocus(mMsg);
				break;
			case Cmd_s2c.cNotifyGuiShowMergeEquip:
				netNotifyGuiShowMergeEquip(mMsg);
				break;
			case Cmd_s2c.cResListTalkList:
				netNotifyListTalkList(mMsg);
				break;
			case Cmd_s2c.cResListTalkContent:
				netNotifyListTalkContent(mMsg);
				break;
			case Cmd_s2c.cResListTalkTitle:
				netNotifyListTalkTitle(mMsg);
				break;

			case Cmd_s2c.cNotifyFilterEffect:
				netNotifyFreeDirectFly(mMsg);
				break;
				
			case Cmd_s2c.cNotifyNpcHyperjump:
				netNotifyGotoEnd(mMsg);
				break;

            case Cmd_s2c.cNotifyVipInfo:
                netNotifyVipInfo(mMsg);
                break;



			case Cmd_s2c.cNotifyVipLevel:
				netNotifyIfVip(mMsg);
				break;

			case Cmd_s2c.cVIPDrawStatus:
				netNotifyVipDrawStatus(mMsg);
				break;

			case Cmd_s2c.cNotifyNoVipProps:
				netNotifyHaveNoVipProps(mMsg);
				break;

			case Cmd_s2c.cNotifyTreasuresList:
				netNotifyTreasuresList(mMsg);
				break;

			case Cmd_s2c.cNotifyItemStrongInfo:
				netNotifyItemStrongInfo(mMsg);
				break;


			case Cmd_s2c.cNotifyGemEquipInfo:
				netNotifyGemFusionInfo(mMsg);
				break;

			case Cmd_s2c.cShowGiftList:
				netNotifyShowGiftList(mMsg);
				break;
			
			case Cmd_s2c.cPlayerFirstOpenUI:
				{
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("type", mMsg.readInt());
					temp.Add("stat", mMsg.readInt());
					this.dispatchMsg(hdr, temp);
				}
				break;
			case Cmd_s2c.cNotifyAutoHangState:
				netNotifyAutoFight(mMsg);
				break;

			case Cmd_s2c.cNotifyEquipCustomData:
				netNotifyEquipWindow(mMsg);
				break;

			case Cmd_s2c.cNotifySetEmailLockFlag:
				netNotifyEmailChangePack(mMsg);
				break;

			case Cmd_s2c.cNotifyTargetEquipCustomData:
				netNotifyTargetEquipWindow(mMsg);
				break;

			case Cmd_s2c.cNotifyEquipData:
				netNotifyEquipData(mMsg);
				break;

            case Cmd_s2c.cNotifyVipChange:
                netNotifyVipChange(mMsg);
                break;
			// ##点卡帮会商店
            case Cmd_s2c.cNotifyUpdateStore:
                netNotifyGuildShop(mMsg);
				break;

			// 1.23 强化id和道具类型
			case Cmd_s2c.cResStrengthConfig:
				{
					
					// Strength config entries are added to InterItemDef.shenqi only if their good
					// id is absent, so the first entry for an id is kept and later ones are
					// ignored.
					int nums = mMsg.readInt();
					for(int i = 0; i < nums; ++i)
					{
						int goodid = mMsg.readInt();
						int type = mMsg.readInt();
						int level = mMsg.readInt();
						if(!InterItemDef.shenqi.ContainsKey(goodid))
						{
							Dictionary<string, int> temp = new Dictionary<string, int>();
							temp.Add("id", (int)goodid);
							temp.Add("type", (int)type);
							temp.Add("level", (int)level);
							InterItemDef.shenqi.Add(goodid, temp);
						}
					}
				}
				break;

			// ##1.23 一键强化
			case Cmd_s2c.cNotifyFastStrengthenItemsInfo:
				netNotifyStrengthenParam(mMsg);
				break;

			// ##1.23 神欺自动强化信息
			case Cmd_s2c.cResShenQiAutoSub:
				netNotifyFastStrengthen(mMsg);
				break;
			// ##1.23 新功能通知
			case Cmd_s2c.cNotifyNewFunction:
				netNotifyNewFunction(mMsg);
				break;

			// These numeric headers are each passed straight to their handler with the message.
			case 16352:
				netNotifyActivityLevel(mMsg);
				break;
			case 16353:
				netNotifySecretParam(mMsg);
				break;
			case 16354:
				netNotifySecretResult(mMsg);
				break;
			case 16355:
				netNotifySecretType(mMsg);
				break;
			case 16356:
				netNotifyGuildLevel(mMsg);
				break;
			case 16357:
				cNotifyEveryDayWindowid(mMsg);
				break;
			case 16359:
				netNotifyMainPlayerLocalPosition(mMsg);
				break;
			case 16361:
				netNotifyNewMail(mMsg);
				break;
			case 16362:
				netNotifyDeleteMessages(mMsg);
				break;
			case 16364:
				netNotifyMail(mMsg);
				break;
			case 16366:
				netNotifyMailTitle(mMsg);
				break;
			case 16368:
				netNotifyMailData(mMsg);
				break;
			case 16370:
				netNotifyMailItem(mMsg);
				break;
			case 16372:
				netNotifyMountDesp(mMsg);
				break;
			case 16373:
				netNotifyMountChange(mMsg);
				break;
			case 16374:
				netNotifyActivatedMount(mMsg);
				break;
			case 16349:
				netNotifyMountTrainAttributeInfo(mMsg);
				break;
			case 16377:
				netNotifyInfoMountChange(mMsg);
				break;
			case 16376:
				netNotifyOperatorMount(mMsg);
				break;
			case 16379:
				netNotifyMountExpChange(mMsg);
				break;
			case 16346:
				netNotifyMountSystemAttributeChange(mMsg);
				break;
			case 16347:
				netNotifyMountShopData(mMsg);
				break;
			case 16348:
				netNotifyInfoMountTLevelinfo(mMsg);
				break;
			case 16382:
				netNotifyNPCNameChange(mMsg);
				break;
			case 16386:
				netNotifySkillDesp(mMsg);
				break;
			case 16425:
				netNotifyItemPrayChange(mMsg);
				break;
			case 16388:
				netNotifyItemStrongChange(mMsg);
				break;
			case 16389:
				netNotifyItemTalismanChange(mMsg);
				break;
			case 16390:
				netNotifyInfoItemStrongChange(mMsg);
				break;
			case 16417:
				netNotifyInfoItemExtraChange(mMsg);
				break;
			case 16418:
				netNotifyTradeItemExtraChange(mMsg);
				break;
			case 16391:
				netNotifyInfoItemTalismanChange(mMsg);
				break;
			case 16392:
				netNotifyTradeItemStrongChange(mMsg);
				break;
			case 16393:
				netNotifyTradeItemTalismanChange(mMsg);
				break;
			case 16394:
				netNotifyMountEquipChange(mMsg);
				break;
			case 16380:
				netNotifySuitSetDesp(mMsg);
				break;
			case 16395:
				netNotifyUpGradeLevelAddRate(mMsg);
				break;
			case 16397:
				netNotifyChartPlayerFacade(mMsg);
				break;
			case 13473:
				netNotifyRearmResutl(mMsg);
				break;
			case 13474:
				{
					// This header's one int is wrapped under "type" and dispatched.
					Dictionary<object, object> temp = new Dictionary<object, object>();
					temp.Add("type", mMsg.readInt());
					this.dispatchMsg(hdr, temp);
				}
				break;

            //1.2.4成就系统
            case Cmd_s2c.cNotifyAchSysAttrib:
                netNotifyAchSysAttrib(mMsg);
                break;
            case Cmd_s2c.cNotifyAchieveChange:
                netNotifyAchieveChange(mMsg);
                break;
			case Cmd_s2c.cNotifyTitleSysAttribChange:
				netNotifyTitleSysAttributeChange(mMsg);
				break;
			case Cmd_s2c.cNotifyTitleChange:
				netNotifyTitleChange(mMsg);
				break;
			case Cmd_s2c.cNotifyTitleUsed:
				netNotifyTitleUsed(mMsg);
				break;

			case Cmd_s2c.cNotifyWorldLevelEffect:
				netNotifyWorldLevelEffect(mMsg);
				break;
            case Cmd_s2c.cCommonLuaMsgRes:
                netResCommonLuaMsg(mMsg);
                break;

			case Cmd_s2c.cNotifyGemRunesReactive:
				{
					// The current gem count is dispatched under the header constant itself.
					int curGemNum = mMsg.readInt();
					dispatchMsg(Cmd_s2c.cNotifyGemRunesReactive, curGemNum);
				}
				break;

            case Cmd_s2c.cNotifySuitSetSign:
                {
                    // The suit mark is stored on the main character, then dispatched with no
                    // payload.
                    mMainCharacter.mSuitMark = mMsg.readInt();
                    this.dispatchMsg(Cmd_s2c.cNotifySuitSetSign);
                }
                break;

            case Cmd_s2c.cNotifyMonsterIntimacy:
                {
                    // The exp and src ints are dispatched; no local state changes.
                    Dictionary<object, object> temp = new Dictionary<object, object>();
                    temp.Add("exp", mMsg.readInt());
                    temp.Add("src", mMsg.readInt());
                    this.dispatchMsg(Cmd_s2c.cNotifyMonsterIntimacy, temp);
                }
                break;

            
            case Cmd_s2c.cInfoMemberTarget:
                {
                    // The member id is read as a signed int and used as the ghost key. A missing
                    // key makes the indexer throw, and the empty catch swallows that, so the
                    // target name is set only for known ghosts.
                    int memberid=mMsg.readInt();
                    string targetName=readString(mMsg);
                   try
                    {
                        lock(mMap.mGhosts)
						{
                        mMap.mGhosts[memberid.ToString()].TargetName = targetName;
						}
						}catch{}
                    // This case signals through ZalvaNo.MsgDispatch.SendMsg with no payload, not
                    // through dispatchMsg, and it does so even when the lookup failed.
                    ZalvaNo.MsgDispatch.SendMsg(Cmd_s2c.cInfoMemberTarget);
                }
                break;

		}

        // Every call that returns normally records its header here, including headers that matched
        // no case.
        mLastCommand = hdr;
	}
}
