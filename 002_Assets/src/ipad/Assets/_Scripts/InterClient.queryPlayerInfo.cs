/*
 * Decodes server messages read field by field from an InterMsg.ByteArray, and builds tip text for
 * skills and items. Some handlers write the decoded values straight into client state: the main
 * character's items, the map's mMiniGhosts, mStrongData or mSuitSetDesp. Others pack them into
 * dictionaries and hand them to dispatchMsg under a numeric id. Each handler must read fields in
 * exactly the order the server writes them, because every read advances the shared read position.
 * The tip helpers join PromptString texts and wrap parts in bracketed color markup, mostly through
 * makespan, whose color comes from PromptString.GetTipsColor.
 */
using UnityEngine;
using System.Text.RegularExpressions;
using System.Collections.Generic;
using System.IO;
using System;

public partial class InterClient:MonoBehaviour
{
	/// <summary>
	/// Reads the owner id, the slot index, twelve stat bonuses, then name, icon id and quality. All
	/// reads finish before the branch, so the message is fully consumed whoever the owner is. If
	/// the id is the main character's, the item in that slot of mMainCharacter.mItems is updated.
	/// Otherwise the matching item in that ghost's mInfoItems is updated. The existing item object
	/// is overwritten field by field, so any other holder of the same reference sees the new
	/// values.
	/// </summary>
	private void netNotifyMountEquipChange(InterMsg.ByteArray mMsg)
	{
	    // Field order here must match the server layout exactly; reading one field too few or too
	    // many shifts every later value.
	    int _InUniId = mMsg.readInt ();
	    int _slotIndex = mMsg.readInt ();
		int _iAddHp = mMsg.readInt ();
		int _iAddAc = mMsg.readInt ();
		int _iAddAcMax = mMsg.readInt ();
		int _iAddMac = mMsg.readInt ();
		int _iAddMacMax = mMsg.readInt ();
		int _iAddDc = mMsg.readInt ();
		int _iAddDcMax = mMsg.readInt ();
		int _iAddMc = mMsg.readInt ();
		int _iAddMcMax = mMsg.readInt ();
		int _iAddSc = mMsg.readInt ();
		int _iAddScMax = mMsg.readInt ();
		string _name = readString(mMsg); 
		int _iconId = mMsg.readInt (); 
		int _quality = mMsg.readInt (); 
		if (this.mMainCharacter.mID == _InUniId) {
			// Locking the item collection keeps other code that locks the same object from seeing
			// a half-updated item.
			lock (this.mMainCharacter.mItems) {
				InterMsg.InterItem _ii = (InterMsg.InterItem)mMainCharacter.mItems [_slotIndex];
				_ii.mAddHp = _iAddHp;
				_ii.mAddAC = _iAddAc;
				_ii.mAddACMax = _iAddAcMax;
				_ii.mAddMAC = _iAddMac;
				_ii.mAddMACMax = _iAddMacMax;
				_ii.mAddDC = _iAddDc;
				_ii.mAddDCMax = _iAddDcMax;
				_ii.mAddMC = _iAddMc;
				_ii.mAddMCMax = _iAddMcMax;
				_ii.mAddSC = _iAddSc;
				_ii.mAddSCMax = _iAddScMax;
				_ii.mName = _name;
				_ii.mIconID = _iconId;
				_ii.mQuality = _quality;
			}
		} else {
			// Other players' items live on their ghost entry, which is looked up by the id cast to
			// uint, the key type mMiniGhosts uses elsewhere in this class.
			lock (mMap.mMiniGhosts) {
				InterMsg.InterItem _ii = (InterMsg.InterItem)mMap.mMiniGhosts [(uint)_InUniId].mInfoItems [_slotIndex];
				_ii.mAddHp = _iAddHp;
				_ii.mAddAC = _iAddAc;
				_ii.mAddACMax = _iAddAcMax;
				_ii.mAddMAC = _iAddMac;
				_ii.mAddMACMax = _iAddMacMax;
				_ii.mAddDC = _iAddDc;
				_ii.mAddDCMax = _iAddDcMax;
				_ii.mAddMC = _iAddMc;
				_ii.mAddMCMax = _iAddMcMax;
				_ii.mAddSC = _iAddSc;
				_ii.mAddSCMax = _iAddScMax;
				_ii.mName = _name;
				_ii.mIconID = _iconId;
				_ii.mQuality = _quality;
			}
		}
	}
	
	/// <summary>
	/// Replaces mStrongData with a count-prefixed list of ints, for example a payload of 3,10,20,30
	/// gives [10,20,30]. Clearing first keeps the previous message's values from piling up. A count
	/// of zero or less leaves the list empty.
	/// </summary>
	private void netNotifyUpGradeLevelAddRate(InterMsg.ByteArray mMsg)
	{
		mStrongData.Clear ();
		int _size = mMsg.readInt ();
		int _vaLue = 0;
		for(int i=0;i<_size;i++){
			_vaLue = mMsg.readInt();
			mStrongData.Add(_vaLue);
		}
	}
	/// <summary>
	/// Decodes one suit set: id, name, total piece count, a count-prefixed list of equipment ids,
	/// then a count-prefixed list of bonus records. The result is stored as a string-keyed
	/// dictionary in mSuitSetDesp under the suit set id.
	/// </summary>
	private void netNotifySuitSetDesp(InterMsg.ByteArray mMsg)
	{
		Dictionary<string,object> _item = new Dictionary<string, object>();
		Dictionary<string,object> _record;
		List<Dictionary<string,object>> _paramlist = new List<Dictionary<string, object>>();
		int _iSuitSetId = mMsg.readInt();

		string _name = readString(mMsg);
		int _iAllSetNum = mMsg.readInt();
		int _equipSize = mMsg.readInt();
		List<int> _equipIDList = new List<int>();
		for (int i = 0; i < _equipSize; i++) {
			int _equipid = mMsg.readInt();
			_equipIDList.Add(_equipid);
		}
		int _iSize = mMsg.readInt();
		int _suitNum = 0;
		string _strAttribs = string.Empty;
		int _aSize = 0;
		// Each record is a piece count, an attribute string and its own count-prefixed int list;
		// the inner count is also kept as "size" beside the list.
		for (int i = 0; i < _iSize; i++) {
			_record = new Dictionary<string, object>();
			_suitNum = mMsg.readInt();
			_strAttribs = readString(mMsg);
			_aSize = mMsg.readInt();
			List<int> _values = new List<int>();
			for (int j = 0; j < _aSize; j++) {
				_values.Add(mMsg.readInt());
			}
			_record.Add("suitNum", _suitNum);
			_record.Add("strAttribs", _strAttribs);
			_record.Add("size", _aSize);
			_record.Add("iValue", _values);
			_paramlist.Add(_record);
		}

		_item.Add("iSuitSetId",_iSuitSetId);
		_item.Add("name",_name);
		_item.Add("iAllSetNum",_iAllSetNum);
		_item.Add("equipSize",_equipSize);
		_item.Add("equipIDList",_equipIDList);
		_item.Add("iSize",_iSize);
		_item.Add("paramlist",_paramlist);
		// A repeated suit set id replaces the earlier description instead of making Add throw on a
		// duplicate key.
		if (this.mSuitSetDesp.ContainsKey (_iSuitSetId)) {
						mSuitSetDesp [_iSuitSetId] = _item;
				} else {
						mSuitSetDesp.Add (_iSuitSetId, _item);
				}
	}
	/// <summary>
	/// 广播有玩家变身
	/// </summary>
	/// <param name="mMsg">M message.</param>
	private void netNotifyChartPlayerFacade(InterMsg.ByteArray mMsg)
	{
		// Eight ints in fixed wire order go under named keys, so listeners read them by name and
		// not by position.
		Dictionary<string,int> _value = new Dictionary<string, int>();
		_value.Add ("cloth",mMsg.readInt());
		_value.Add ("weapon",mMsg.readInt());
		_value.Add ("mount",mMsg.readInt());
		_value.Add ("wing",mMsg.readInt());
		_value.Add ("helmet",mMsg.readInt());
		_value.Add ("auratype",mMsg.readInt());
		_value.Add ("addparam1",mMsg.readInt());
		_value.Add ("addparam2",mMsg.readInt());
		this.dispatchMsg(16397,_value);
	}
	/// <summary>
    /// 角色中奖广播
    /// </summary>
    /// <param name="mMsg"></param>
	private void netNotifyRearmResutl(InterMsg.ByteArray mMsg)
	{
		// Reads three header ints, a count-prefixed list of goods (type id, name, one int), then
		// remaining time and exp bonus. The last two sit after the list on the wire, so they must
		// be read after the loop; only the read order matters, not the order keys enter the
		// dictionary.
		int arraysize = 0;
		Dictionary<object, object> _values = new Dictionary<object, object>();
		Dictionary<object, object> _record;
		List<object> _paramlist = new List<object>();

		_values.Add("type",mMsg.readInt());
		_values.Add("totalNum",mMsg.readInt());
		_values.Add("num",mMsg.readInt());
		arraysize = mMsg.readInt();
		for (int i = 0; i < arraysize; i++) {
				_record = new Dictionary<object, object>();
				_record.Add("type_id", mMsg.readInt());
				_record.Add("good_name", readString(mMsg));
				_record.Add("others", mMsg.readInt());

				_paramlist.Add(_record);
		}
		_values.Add("remain_time", mMsg.readInt());
		_values.Add("exp_add", mMsg.readInt());
		_values.Add("good_array",_paramlist);

		this.dispatchMsg (13473, _values);
	}
    /// <summary>
    /// 查看(其他)角色的信息
    /// </summary>
    /// <param name="mMsg"></param>
    private void netResInfoPlayer(InterMsg.ByteArray mMsg)
    {
	        
	        // Decodes another player's full profile into a dictionary, copies most of it onto that
	        // player's InterGhost in mMiniGhosts, and dispatches the same dictionary. mTempSrcId
	        // keeps the id of the profile last received.
	        Dictionary<object,object> _values = new Dictionary<object,object>();
	        // The id is boxed as uint here, and the later (uint) unboxing casts depend on that;
	        // unboxing to any other type throws InvalidCastException.
	        _values.Add("player_id",mMsg.readUnsignedInt());
	        mTempSrcId= (uint)_values["player_id"];
	        _values.Add("name", readString(mMsg));
			_values.Add("guild", readString(mMsg));
			_values.Add("guildTitle", mMsg.readInt());
	        _values.Add("coutry", readString(mMsg));
	        _values.Add("gender", mMsg.readInt());
	        // Game money is read as a 64-bit value and boxed as long, which matches the (long)
	        // cast when it is copied onto the ghost.
	        _values.Add("gamemoney", mMsg.readInt64());
	        _values.Add("rebornlevel", mMsg.readInt());
	        _values.Add("viplevel", mMsg.readInt());
	        _values.Add("job", mMsg.readInt());
	        _values.Add("lucky", mMsg.readInt());
	        _values.Add("max_hp", mMsg.readInt());
	        _values.Add("max_mp", mMsg.readInt());
	        _values.Add("ac", mMsg.readInt());
	        _values.Add("maxac", mMsg.readInt());
	        _values.Add("mac", mMsg.readInt());
	        _values.Add("maxmac", mMsg.readInt());
	        _values.Add("dc", mMsg.readInt());
	        _values.Add("maxdc", mMsg.readInt());
	        _values.Add("mc", mMsg.readInt());
	        _values.Add("maxmc", mMsg.readInt());
	        _values.Add("sc", mMsg.readInt());
	        _values.Add("maxsc", mMsg.readInt());
	        _values.Add("accuracy", mMsg.readInt());
	        _values.Add("dodge", mMsg.readInt());
	        _values.Add("timelevel", mMsg.readInt());
			_values.Add("yuanshenlevel", mMsg.readInt());
			_values.Add("yuanshenhplevel", mMsg.readInt());
			_values.Add("yuanshenmaclevel", mMsg.readInt());
			_values.Add("yuanshenmacmaxlevel", mMsg.readInt());
			_values.Add("yuanshenaclevel", mMsg.readInt());
			_values.Add("yuanshenacmaxlevel", mMsg.readInt());
			_values.Add("yuanshenpower1level", mMsg.readInt());
			_values.Add("yuanshenpower2level", mMsg.readInt());
			
			// These fields follow the yuanshen levels on the wire; reordering the reads would
			// shift every value after this point.
			_values.Add("mRemainTimeTipEquipt", mMsg.readInt());
		_values.Add("level",mMsg.readInt());
		_values.Add("allce",mMsg.readInt());
		
		_values.Add("gemstone",mMsg.readInt());
		_values.Add("upstone",mMsg.readInt());
		_values.Add("max_NG",mMsg.readInt());
		_values.Add("critical",mMsg.readInt());
		_values.Add("suitmark",mMsg.readInt());
		_values.Add("pkValue",mMsg.readInt());
		_values.Add("critRate",mMsg.readInt());

	        InterMsg.InterGhost _ghost;
	        // A ghost is created when the id is not yet known, so the copy below always has a
	        // target. The lock covers only lookup and creation; the field writes after it run
	        // outside the lock.
	        lock (this.mMap.mMiniGhosts)
	        {
	            if (!this.mMap.mMiniGhosts.ContainsKey((uint)_values["player_id"]))
	            {

	                this.mMap.mMiniGhosts[(uint)_values["player_id"]] = new InterMsg.InterGhost();
	                
	            }
	            _ghost = this.mMap.mMiniGhosts[(uint)_values["player_id"]];
	        }
	        // Everything except the country string is copied onto the ghost; the country stays
	        // only in the dispatched dictionary.
	        _ghost.mID = (uint)_values["player_id"];
	        _ghost.mName = (string)_values["name"];
			_ghost.mGuildName = (string)_values["guild"]; 
			_ghost.mGuildTitle = (int)_values["guildTitle"];
	        _ghost.mGhostGender = (int)_values["gender"];
	        _ghost.mGameMoney = (long)_values["gamemoney"];
	        _ghost.mRebornLevel = (int)_values["rebornlevel"];
	        _ghost.mVip = (int)_values["viplevel"];
	        _ghost.mGhostJob = (int)_values["job"];
	        _ghost.mLuckyValue = (int)_values["lucky"];
	        _ghost.mMaxHp = (int)_values["max_hp"];
	        _ghost.mMaxMp = (int)_values["max_mp"];
			_ghost.mMaxNeiGong = (int)_values["max_NG"];
	        _ghost.mMaxAC = (int)_values["maxac"];
	        _ghost.mAC = (int)_values["ac"];
	        _ghost.mMaxMAC = (int)_values["maxmac"];
	        _ghost.mMAC = (int)_values["mac"];
	        _ghost.mMaxDC = (int)_values["maxdc"];
	        _ghost.mDC = (int)_values["dc"];
	        _ghost.mMaxMC = (int)_values["maxmc"];
	        _ghost.mMC = (int)_values["mc"];
	        _ghost.mMaxSC = (int)_values["maxsc"];
	        _ghost.mSC = (int)_values["sc"];
	        _ghost.mAccuracy = (int)_values["accuracy"];
	        _ghost.mDodge = (int)_values["dodge"];
	        _ghost.timelevel = (int)_values["timelevel"];
			_ghost.yuanshenlevel = (int)_values["yuanshenlevel"];
			_ghost.yuanshenhplevel = (int)_values["yuanshenhplevel"];
			_ghost.yuanshenmaclevel = (int)_values["yuanshenmaclevel"];
			_ghost.yuanshenmacmaxlevel = (int)_values["yuanshenmacmaxlevel"];
			_ghost.yuanshenaclevel = (int)_values["yuanshenaclevel"];
			_ghost.yuanshenacmaxlevel = (int)_values["yuanshenacmaxlevel"];
			_ghost.yuanshenpower1level = (int)_values["yuanshenpower1level"];
			_ghost.yuanshenpower2level = (int)_values["yuanshenpower2level"];
			_ghost.mRemainTimeTipEquipt = (int)_values["mRemainTimeTipEquipt"];
		_ghost.mLevel = (int)_values["level"];
		_ghost.mAllce = (int)_values["allce"];
		_ghost.mGemStone = (int)_values["gemstone"];
		_ghost.mUpgradeCount = (int)_values["upstone"];
		_ghost.mMaxNeiGong = (int)_values["max_NG"];
		_ghost.mCritical = (int)_values["critical"];
		_ghost.mSuitMark = (int)_values["suitmark"];
		_ghost.mPKValue = (int)_values["pkValue"];
		_ghost.mCritRate = (int)_values["critRate"];
	        this.dispatchMsg(12945, _values);
    }
	/// <summary>
	/// Reads a window id, a talk id and a length-prefixed raw block, and passes the block on as a
	/// Stream under "msg".
	/// </summary>
	private void netResCommonLuaMsg(InterMsg.ByteArray mMsg)
	{
		int windowid = mMsg.readInt();
		int talkid = mMsg.readInt();
		int size = mMsg.readInt();
		
		Stream stream = null;
		// With a size of zero or less no stream is made and "msg" is null, so listeners must
		// handle a null stream.
		if (size > 0)
		{
			stream = InterMsg.ByteArray.BytesToStream(mMsg.bytes, mMsg.rpos, size);
			// rpos is moved past the block here, so any later read on mMsg starts after it.
			mMsg.rpos += size;
		}
		
		Dictionary<object, object> data = new Dictionary<object, object>();
		
		data.Add("windowid", windowid);
		data.Add("talkid", talkid);
		data.Add("msg", stream);
		this.dispatchMsg(16406, data);
	}
	
	private void processIOError()
    {
    }
    private void processSecurityError()
    {
    }
    #region skilltips
    /// <summary>
    /// Returns the tip text for a skill type id. Ids are grouped in hundreds per role, with 107 and
    /// 800 added at the end. Some cases join two PromptString parts, and 105 also adds a
    /// "&lt;br&gt;" break. Ids 403, 413 and any unlisted id give an empty string, so callers can
    /// test for "" to skip the tip.
    /// </summary>
    public string get_skill_tip(int skill_type, int lv)
    {
        switch (skill_type)
        {
            // 角色1
            case 101: // 基本剑术
                    return InterMsg.PromptString.cSkillTipAI;
            case 102: // 攻杀剑术
                    return InterMsg.PromptString.cSkillTipAJ;
            case 103: // 半月
                    return InterMsg.PromptString.cSkillTipAK + InterMsg.PromptString.cSkillTipAL;
            case 104: // 烈火
                    return InterMsg.PromptString.cSkillTipAM + InterMsg.PromptString.cSkillTipAN;
            case 105: // 魔法盾
                    return InterMsg.PromptString.cSkillTipAO + InterMsg.PromptString.cSkillTipAP + "<br>";
            case 106: // 冰月
                    return InterMsg.PromptString.cSkillTipAQ + InterMsg.PromptString.cSkillTipAR;
            // 角色2
            case 401: // 精神力战法
                    return InterMsg.PromptString.cSkillTipAS;
            case 402: // 诱惑火咒
                    return InterMsg.PromptString.cSkillTipAT;
            case 403: // 爆裂火焰
                    return "";
            case 404: // 地狱火
                    return InterMsg.PromptString.cSkillTipAU;
            case 405: // 雷电术
                    return InterMsg.PromptString.cSkillTipAV;
            case 406: // 疾光火影
                    return InterMsg.PromptString.cSkillTipAW;
            case 407: // 圆月弯刀
                    return InterMsg.PromptString.cSkillTipAX;
            case 408: // 灭天火
                    return InterMsg.PromptString.cSkillTipAY;
            case 409: // 流星火雨
                    return InterMsg.PromptString.cSkillTipAZ;
            case 410: // 冰圈
                    return InterMsg.PromptString.cSkillTipBA;
            case 411: // 寒冰掌
                    return InterMsg.PromptString.cSkillTipBB;
            case 412: // 噬魂沙
                    return InterMsg.PromptString.cSkillTipBC;
            case 413: // 冰咆哮
                    return "";
            case 414: // 大雪崩
                    return InterMsg.PromptString.cSkillTipBD;
            // 角色3
            case 501: // 基本刀法
                    return InterMsg.PromptString.cSkillTipBE;
            case 502: // 攻杀刀法
                    return InterMsg.PromptString.cSkillTipBF;
            case 503: // 基本道术
                    return InterMsg.PromptString.cSkillTipBG;
            case 504: // 施毒术
                    return InterMsg.PromptString.cSkillTipBH;
            case 505: // 召唤神兽
                    return InterMsg.PromptString.cSkillTipBI;
            case 506: // 群体治疗术
                    return InterMsg.PromptString.cSkillTipBJ;
            case 507: // 强效施毒术
                    return InterMsg.PromptString.cSkillTipBK;
            case 508: // 逐日剑法
                    return InterMsg.PromptString.cSkillTipBM;
            case 509: // 劈星斩
                    return InterMsg.PromptString.cSkillTipBL;
            case 512: // 召唤月灵
                    return InterMsg.PromptString.cSkillTipBN;
            case 513: // 火玲珑
                    return InterMsg.PromptString.cSkillTipBO;
            case 514: // 幽冥火
                    return InterMsg.PromptString.cSkillTipBP;
            case 107://精神剑气
            	return "向指定的目标施放一道剑气，对指定目标照成大量伤害。";
            	
            	case 800://自动拾取
            	return "自动拾取掉落的物品。";
            	
            default:
                return "";
        }
    }
    #endregion
    #region newitemtip

    /// <summary>
    /// Wraps value in the color registered for cls, for example "[" + color + "]" + value + "[-]".
    /// When GetTipsColor returns an empty string the value comes back unchanged, so an unknown
    /// class never breaks the text.
    /// </summary>
    public string makespan(string cls, string value)
    {
        string tipcolor = InterMsg.PromptString.GetTipsColor(cls);
        if (tipcolor != string.Empty)
            return "[" + tipcolor + "]" + value + "[-]";
        return value;
    } 
    /// <summary>
    /// Builds an item's display name from its definition. The pattern replacement runs only when
    /// the name has no "(" or "[". When IT_BIND is set a bind suffix is added, and an upgrade count
    /// above 0 adds a colored " +N". The whole string is then wrapped in a color chosen by
    /// definition quality 1 to 5; quality 0 or any other value leaves it unwrapped. For example, a
    /// bound quality-3 item upgraded twice becomes "[fffa00]" + name + "(绑)" + makespan(" +2") +
    /// "[-]".
    /// </summary>
    private string tip_make_name(InterMsg.InterItem item, InterMsg.InterItemDef item_define)
    {
        string name = item_define.mName;
        int level = item.mLevel;//升级次数
        if (name.IndexOf("(") < 0 && name.IndexOf("[") < 0)
        {
            string strPattern = "/[0-9]/g";
            name = Regex.Replace(name, strPattern, "");
        }
        string result = "";
        if ((item.mItemFlags & ((int)InterMsg.InterItem.ItemFlags.IT_BIND)) != 0)
        {
            if ((item.mItemFlags & ((int)InterMsg.InterItem.ItemFlags.IT_BIND)) != 0)
            {
                result = result + name + "(绑)";
            }
            else if ((item.mItemFlags & ((int)InterMsg.InterItem.ItemFlags.IT_USE_BIND)) != 0)
            {
                result = result + name + "(使用绑定)";
            }
            else
            {
                result = result + name;
            }
        }
        else
        {
            result = result + name;
        }
        if (level > 0)
        {
            result += makespan("i_name_upgrade_lv", " +" + level);
        }
        // The quality color wraps the upgrade span too, so the "+N" part keeps its own inner color
        // tag.
        switch (item_define.mQuality)
        {
            case 1:
                result = "[00b1ff]" + result + "[-]";
                break;
            case 2:
                result = "[f100ff]" + result + "[-]";
                break;
            case 3:
                result = "[fffa00]" + result + "[-]";
                break;
            case 4:
                result = "[ff8400]" + result + "[-]";
                break;
            case 5:
                result = "[ff0000]" + result + "[-]";
                break;
        }
        return result;

    }
    /// <summary>
    /// A weight of zero or less gives an empty string, so no weight line is shown.
    /// </summary>
    private string tip_make_weight(int w)
    {
        if (w > 0)
        {
            return makespan("i_weight", InterMsg.PromptString.cItemTipWeight + w);
        }
        return "";
    }
    /// <summary>
    /// Collects flag labels: the bind label whenever IT_BIND is set, and the use-bind label only
    /// for items that IsDissipative rejects. Labels are joined by a space and the whole is colored
    /// as "i_flag"; with no flag set the result is an empty string.
    /// </summary>
    private string tip_make_flag(int typeid, int flag)
    {
        string result = "";

        if ((flag & ((int)InterMsg.InterItem.ItemFlags.IT_BIND)) != 0)
        {
            if (result.Length > 0)
            {
                result += " ";
            }
            result += InterMsg.PromptString.cItemTipBind;
        }
        if (!InterMsg.InterItemDef.IsDissipative(typeid))
        {
            if ((flag & ((int)InterMsg.InterItem.ItemFlags.IT_USE_BIND)) != 0)
            {
                if (result.Length > 0)
                {
                    result += " ";
                }
                result += InterMsg.PromptString.cItemTipUseBind;
            }
        }
        if (result.Length > 0)
        {
            result = makespan("i_flag", result);
        }
        return result;
    }
    /// <summary>
    /// The base sell price is a third of the definition price, using integer division. Equipment is
    /// further scaled by current over maximum duration, for example price 900 at 5000 of 10000
    /// durability gives 300 × 0.5 = 150. Anything that truncates to 0 or below is raised to 1.
    /// Bound items show the bound-money suffix instead of the normal one.
    /// </summary>
    private string tip_make_sell_price(InterMsg.InterItem item, InterMsg.InterItemDef item_define)
    {
        string result = "";

        int sell_price = item_define.mPrice / 3;
        if (InterMsg.InterItemDef.IsEquipment(item.mTypeID))
        {
            sell_price = (int)((double)item_define.mPrice / 3.0 * item.mDuration / item.mDuraMax);
        }
        if (sell_price <= 0)
        {
            sell_price = 1;
        }
        if ((item.mItemFlags & ((int)InterMsg.InterItem.ItemFlags.IT_BIND)) != 0)
        {
            result = makespan("i_sell_price", InterMsg.PromptString.cItemTipShopSell + sell_price + InterMsg.PromptString.cItemTipBindGM);
        }
        else
        {
            result = makespan("i_sell_price", InterMsg.PromptString.cItemTipShopSell + sell_price + InterMsg.PromptString.cItemTipGM);
        }
        return result;
    }
    /// <summary>
    /// Builds a shop price line and records in dds["DDcanbuy"] whether the main character can pay
    /// it. price_type picks the balance checked: 0 game money, 1 vcoin, 2 bound vcoin, 3 bound game
    /// money. For example, type 0 with price 100 and 80 game money gives the "limitfail" span and
    /// false. Any other price_type returns "" and leaves dds untouched. Both o["price_type"] and
    /// o["price"] must be boxed ints, or the casts throw.
    /// </summary>
    private string tip_make_sell_price1(InterMsg.InterItem item, InterMsg.InterItemDef item_define, Dictionary<object, object> o,Dictionary<object,object>dds)
    {
        string result = "";
        int sell_price = item_define.mPrice / 3;
        if ((int)o["price_type"] == 3)
        {
            if (mMainCharacter.mGameMoneyBind >= (int)o["price"])
            {
                // This line uses HTML-style <br> and <span class> markup, not the bracket colors
                // from makespan.
                result = "<br><span class='limitok'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipBindGM + "</span>";
                dds["DDcanbuy"] = true;
            }
            else
            {
                result = "<br><span class='limitfail'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipBindGM + "</span>";
                dds["DDcanbuy"] = false;
            }
        }
        if ((int)o["price_type"] == 2)
        {
            if (mMainCharacter.mVCoinBind >= (int)o["price"])
            {
                result = "<br><span class='limitok'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipVcoinBind + "</span>";
                dds["DDcanbuy"] = true;
            }
            else
            {
                result = "<br><span class='limitfail'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipVcoinBind + "</span>";
                dds["DDcanbuy"] = false;
            }
        }
        if ((int)o["price_type"] == 1)
        {
            if (mMainCharacter.mVCoin >= (int)o["price"])
            {
                result = "<br><span class='limitok'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipVcoin + "</span>";
                dds["DDcanbuy"] = true;
            }
            else
            {
                result = "<br><span class='limitfail'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipVcoin + "</span>";
                dds["DDcanbuy"] = false;
            }
        }
        if ((int)o["price_type"] == 0)
        {
            if (mMainCharacter.mGameMoney >= (int)o["price"])
            {
                result = "<br><span class='limitok'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipGM + "</span>";
                dds["DDcanbuy"] = true;
            }
            else
            {
                result = "<br><span class='limitfail'>" + InterMsg.PromptString.cShopPrice + ":" + o["price"] + InterMsg.PromptString.cItemTipGM + "</span>";
                dds["DDcanbuy"] = false;
            }
        }
        return result;
    }
    /// <summary>
    /// An empty description gives an empty string, so no description line is shown.
    /// </summary>
    private string tip_make_desp(InterMsg.InterItemDef item_define)
    {
        string result = "";
        if (item_define.mDesp.Length > 0)
        {
            result += (makespan("i_desp", item_define.mDesp));
        }
        return result;
    }
    /// <summary>
    /// Gathers up to four requirement lines into list: quality, a level or yuanshen-level
    /// requirement, durability, and job. It then joins them by putting "_" before each one, so a
    /// result with two lines reads "_A_B", and with none it is "". Each part is added to list only
    /// when it is non-empty, and result is reset after each so the parts never run together.
    /// </summary>
    private string tip_make_need(InterMsg.InterItem interItem, InterMsg.InterItemDef item_define, bool addDuration)
    {
         string result = "";
         List<string> list = new List<string>();
        switch (item_define.mQuality)
        {
            case 0:
                result += InterMsg.PromptString.cItemQuality + "[ffffff]普通[-]";
                break;
            case 1:
                result += InterMsg.PromptString.cItemQuality + "[00B1FF]优秀[-]";
                break;
            case 2:
                result += InterMsg.PromptString.cItemQuality + "[F100FF]卓越[-]";
                break;
            case 3:
            result += InterMsg.PromptString.cItemQuality + "[FFFA00]完美[-]";
                break;
            case 4:
            result += InterMsg.PromptString.cItemQuality + "[FF8400]史诗[-]";
                break;
            case 5:
            result += InterMsg.PromptString.cItemQuality + "[ff0000]传说[-]";
                break;
        }
        if (result != "")
        {
            list.Add(result);
            result = "";
        }
    // Both bounds are exclusive here, so type ids 150000 and 310000 themselves fall into the
    // yuanshen branch.
    if (item_define.mTypeID < 150000 || item_define.mTypeID > 310000)
    {
        //是翅膀、灵石，灵骑则不需要此判断
        if (mMainCharacter.mRebornLevel > item_define.mNeedParam2)
        {
            if (item_define.mNeedParam2 != 0)
            {
                result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_ok", "[" + item_define.mNeedParam2 + "转]" + item_define.mNeedParam);
            }
            else
            {
                result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_ok", item_define.mNeedParam.ToString());
            }
        }
        else if (mMainCharacter.mRebornLevel == item_define.mNeedParam2)
        {
            // With the same reborn level, the plain level decides; for example, needing reborn 1
            // and level 50 at level 45 gives the fail color around "[1转]50".
            if (mMainCharacter.mLevel >= item_define.mNeedParam)
            {
                if (item_define.mNeedParam2 != 0)
                {
                    result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_ok", "[" + item_define.mNeedParam2 + "转]" + item_define.mNeedParam);
                }
                else
                {
                    result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_ok", item_define.mNeedParam.ToString());
                }
            }
            else
            {
                if (item_define.mNeedParam2 != 0)
                {
                    result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_fail", "[" + item_define.mNeedParam2 + "转]" + item_define.mNeedParam);
                }
                else
                {
                    result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_fail", item_define.mNeedParam.ToString());
                }
            }
        }
        else
        {
                // Reached only when the character's reborn level is below the requirement, so the
                // line is always in the fail color and always carries the reborn prefix.
                result += InterMsg.PromptString.cItemNeedLevel + makespan("i_need_fail", "[" + item_define.mNeedParam2 + "转]" + item_define.mNeedParam);
        }
        if (item_define.mNeedParam == 0)//等级为0则不显示要求等级
        {
            result = "";
        }

        if (result!="")
        {
            list.Add(result); result = "";
        }

    }
else{
    // In this branch a met requirement is shown only when it is nonzero. An unmet one always
    // shows, because it is then above the character's yuanshen level.
    if (item_define.mNeedParam <= mMainCharacter.yuanshenlevel)
    {
        if (item_define.mNeedParam != 0)//等级为0则不显示要求等级
        {
            result += InterMsg.PromptString.cItemNeedYuanshenLevel + makespan("i_need_ok", item_define.mNeedParam.ToString());
            if (result != "")
            {
                list.Add(result); result = "";
            }
        }

    }
        else
    {
        result += InterMsg.PromptString.cItemNeedYuanshenLevel + makespan("i_need_fail", item_define.mNeedParam.ToString());
        if (result!="")
        {
            list.Add(result);result="";
        }
        
    }
}
        if (addDuration)
        {
            // A real item shows its own durability; with only a definition, gem stones get no line
            // and everything else shows its full durability.
            if (interItem != null)
            {
                result = tip_make_duration(interItem);
            }
            else if (!InterMsg.InterItemDef.IsGemStone(item_define.mTypeID))
            {
                // The same integer math as tip_make_duration: mDurationMax 15000 gives 15000/1000
                // + 1 = 16, shown as "16/16".
                result = InterMsg.PromptString.cItemDura + (item_define.mDurationMax / 1000 + 1) + "/" + (item_define.mDurationMax / 1000 + 1);
            }
            if (result != "")
            {
                list.Add(result);result="";
            }
        }


        // Need types 100, 101 and 102 pick the DC, MC and SC job labels; any other type adds no
        // job line.
        switch (item_define.mNeedType)
	    {
            case 100:
                result += InterMsg.PromptString.cItemNeedJob + "[ff0000]" + InterMsg.PromptString.cItemNeedDC + "[-]";
		    	break;
	    	case 101:
                result += InterMsg.PromptString.cItemNeedJob + "[00ffff]" + InterMsg.PromptString.cItemNeedMC + "[-]";
                break;
            case 102:
                result += InterMsg.PromptString.cItemNeedJob + "[00ff00]" + InterMsg.PromptString.cItemNeedSC + "[-]";
		    	break;
	    }
    	
        if (result != "")
        {
            list.Add(result);result="";
        }


        for(int i=0;i<list.Count;i++){
            result+="_"+list[i];

        }
        
        return result;
    }
    /// <summary>
    /// Shows durability in thousandths plus one. The division runs before the value is stored in a
    /// float, so with integer fields 4500 gives 4 + 1 = 5. With zero current durability,
    /// dissipative items show max/max and all others show the broken label in the fail color.
    /// </summary>
    private string tip_make_duration(InterMsg.InterItem item)
    {
        float mdu = item.mDuration / 1000 + 1;
        float mduma = item.mDuraMax / 1000 + 1;
        if (item.mDuration > 0)
        {
            return makespan("i_duration", InterMsg.PromptString.cItemDura + mdu.ToString("0") + "/" + mduma.ToString("0"));
        }
        else if (InterMsg.InterItemDef.IsDissipative(item.mTypeID))
        {
            return makespan("i_duration", InterMsg.PromptString.cItemDura + mduma.ToString("0") + "/" + mduma.ToString("0"));
        }
        return makespan("i_need_fail", InterMsg.PromptString.cItemBreak);

    }
    /// <summary>
    /// mValidation 0 marks the item as invalid; otherwise a positive remaining time is formatted,
    /// and zero or negative time gives an empty string.
    /// </summary>
    private string tip_make_validation(InterMsg.InterItem item)
    {
        if (item.mValidation == 0)
        {
            return makespan("i_invalidate", InterMsg.PromptString.cItemInvidation);
        }
        else if (item.mRemainTime > 0)
        {
            return makespan("i_validate", GetRemainTime(item.mRemainTime));
        }
        else
        {
            return "";
        }
    }
    /// <summary>
    /// Splits a count of seconds into days, hours, minutes and seconds using 86400, 3600 and 60.
    /// For example, 90061 gives 1 day, 1 hour, 1 minute and 1 second. Day, hour and minute parts
    /// are left out when zero. Seconds are always shown, with a "0" pad when 9 or less, so 0
    /// becomes "00".
    /// </summary>
    private string GetRemainTime(int remainTime)
    {
        int num = remainTime;
        string str;
        int day = (int)(num / 86400);

        num = (int)(num % 86400);
        int hour = (int)(num / 3600);

        num = (int)(num % 3600);
        int min = (int)(num / 60);
        num = (int)(num % 60);
        int sec = (int)num;

        // Remainders in C# keep the sign of the dividend, so most negative inputs leave num
        // negative and return "". For example, -5 stays -5 through every step.
        if (num >= 0)
        {
            string time = InterMsg.PromptString.cMSCRemainTime;
            if (day >= 1)
            {
                time += day + InterMsg.PromptString.cMSCDay;
            }
            if (hour >= 1)
            {
                time += hour + InterMsg.PromptString.cMSCHour; ;
            }
            if (min >= 1)
            {
                time += min + InterMsg.PromptString.cMSCMinite;
            }
            if (sec >= 0)
            {
                str = sec + InterMsg.PromptString.cMSCSecond;;
                if (sec <= 9)
                {
                    time += "0" + str;
                }
                else
                {
                    time += str;
                }
            }
            return time;
        }
        else
        {
            return "";
        }

    }
    #endregion
}
