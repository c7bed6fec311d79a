using ZalvaNo;
using InterMsg;
using System;
using System.Collections.Generic;
using System.Security.Cryptography;
using UnityEngine;

public partial class InterClient : MonoBehaviour
{
    /// <summary>
    /// 武器 淬炼抽取
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type_id"></param>
    public void SteelEquip(int pos, int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EXTRACT_STEEL_ATTR); // 14928
        // Weapon and armour extraction share the pos, type_id layout and differ only in message
        // id.
        buff.writeInt(pos);
        buff.writeInt(type_id);
        SendMsg(buff);
    }
    /// <summary>
    /// 防具淬炼抽取
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type_id"></param>
    public void ProtectEquip(int pos, int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EXTRACT_PROTECT_ATTR); // 13984
        buff.writeInt(pos);
        buff.writeInt(type_id);
        SendMsg(buff);
    }
    /// <summary>
    /// request trade
    /// </summary>
    /// <param name="target_player_name"></param>
    public void TradeInvite(string target_player_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_INVITE);            //MSG_TRADE_INVITE = 13568,//  交易 请求交易
        writeString(buff, target_player_name);
        SendMsg(buff);
    }
    /// <summary>
    /// 百宝袋扩展接受
    /// </summary>
    /// <param name="num"></param>
    public void AddDepotSlot(int num)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_ADD_DEPOT_SLOT);            //MSG_ADD_DEPOT_SLOT = 15104,	// 为仓库缓冲区  添加空格子
        buff.writeInt(num);
        SendMsg(buff);
    }
    /// <summary>
    /// 佳节有礼 领取
    /// </summary>
    public void FreshGift()
    {
        ByteArray buff = BuildBA(15216);            // 请求特殊活动 礼包
        SendMsg(buff);
    }
    /// <summary>
    /// agree trade
    /// </summary>
    /// <param name="inviter"></param>
    public void AgreeTradeInvite(string inviter)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_AGREE);            //MSG_TRADE_AGREE = 13584,//  交易 同意交易
        writeString(buff, inviter);
        SendMsg(buff);
    }
    /// <summary>
    /// refuse trade
    /// </summary>
    /// <param name="inviter"></param>
    public void RefuseTrade(string inviter)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_REFUSE);		//MSG_TRADE_REFUSE = 13605, 	//交易 拒绝邀请
        writeString(buff, inviter);
        SendMsg(buff);
    }

    /// <summary>
    /// change team pickup mode between 'all'(平分) and 'free'(自由拾取)
    /// </summary>
    public void GroupPickMode()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GROUP_PICK_MODE);            //MSG_GROUP_PICK_MODE = 14448, //队伍 设置拾取模式
        SendMsg(buff);
    }

    /// <summary>
    /// user cancel transaction 
    /// </summary>
    public void CloseTrade()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_CLOSE);            //MSG_TRADE_CLOSE = 13600, //取消 交易
        SendMsg(buff);
    }
    /// <summary>
    /// 添加金钱
    /// </summary>
    /// <param name="val"></param>
    public void TradeAddGameMoney(long val)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_ADD_GAME_MONEY);            //MSG_TRADE_ADD_GAME_MONEY = 13632, // 交易 添加金钱
        // Money is written as a 64-bit value here, while TradeAddVcoin sends its amount as a
        // 32-bit int.
        buff.writeInt64(val);
        SendMsg(buff);
    }

    /// <summary>
    /// 添加点券
    /// </summary>
    /// <param name="val"></param>
    public void TradeAddVcoin(int val)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_ADD_VCOIN);            //MSG_TRADE_ADD_VCOIN = 13664,	// 交易 添加虚拟币
        buff.writeInt(val);
        SendMsg(buff);
    }

    /// <summary>
    /// user submit transaction
    /// </summary>
    public void TradeSubmit()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_SUBMIT);            //MSG_TRADE_SUBMIT = 13616, //交易 确认
        SendMsg(buff);
    }
    /// <summary>
    /// 交易市场
    /// </summary>
    public void TradeSubmit_JY()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_SUBMIT_JY);        // MSG_TRADE_SUBMIT_JY = 16424,	//交易 确认 交易市场
        SendMsg(buff);
    }
    /// <summary>
    /// 添加物品
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type_id"></param>
    public void TradeAddItem(int pos, int type_id)
    {
        // Same pos, type_id layout as the other item requests. The server matches both values.
        ByteArray buff = BuildBA((int)MsgID.MSG_TRADE_ADD_ITEM);        //MSG_TRADE_ADD_ITEM = 13728,	// 交易 添加物品
        buff.writeInt(pos);
        buff.writeInt(type_id);
        SendMsg(buff);
    }
    /// <summary>
    /// change main character faceing direction
    /// </summary>
    /// <param name="dir"></param>
    public void Turn(int dir)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TURN);            //MSG_TURN = 12832, //动作 转身
        buff.writeInt(dir);
        SendMsg(buff);
    }
    /// <summary>
    /// fresh main character HP&MP
    /// </summary>
    public void freshHPMP()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_FRESH_HPMP);            //MSG_FRESH_HPMP = 12928, //动作 刷新 HP MP MaxHP MaxMP
        SendMsg(buff);
    }
    /// <summary>
    /// move main character walking from current position into new position 
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="newx"></param>
    /// <param name="newy"></param>
    public void Walk(int dir, int newx, int newy)
    {
        // Every movement message carries a fresh step number. Walk, SlowWalk and Run share
        // mMoveStep, so the sequence rises across all three kinds of move.
        mMoveStep++;

        // The id is written by hand here instead of through BuildBA, which gives the same two
        // leading bytes.
        ByteArray buff = new ByteArray();
        buff.writeShort((short)MsgID.MSG_WALK);            //MSG_WALK = 12800,	//动作 行走
        // Walk sends y before x, then time, direction and step. Run uses a different order, so the
        // two layouts cannot be swapped.
        buff.writeInt(newy);
        buff.writeInt(newx);
        buff.writeUnsignedInt(getcurtime());
        buff.writeInt(dir);
        buff.writeInt(mMoveStep);
        SendMsg(buff);
    }
    /// <summary>
    /// 缓移动
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="newx"></param>
    /// <param name="newy"></param>
    public void SlowWalk(int dir, int newx, int newy)
    {
        mMoveStep++;
        // SlowWalk also copies its step into mRunTag. Walk and Run leave mRunTag unchanged.
        mRunTag = mMoveStep;
        ByteArray buff = new ByteArray();
        buff.writeShort((short)MsgID.MSG_SLOW_WALK);            //MSG_SLOW_WALK = 13509,	// 动作 缓移动
        buff.writeInt(newy);
        buff.writeInt(newx);
        buff.writeUnsignedInt(getcurtime());
        buff.writeInt(dir);
        buff.writeInt(mMoveStep);
        SendMsg(buff);
    }

    /// <summary>
    /// move main character running from current position into new position 
    /// </summary>
    /// <param name="dir"></param>
    /// <param name="newx"></param>
    /// <param name="newy"></param>
    public void Run(int dir, int newx, int newy)
    {
        mMoveStep++;
        ByteArray buff = new ByteArray();
        buff.writeShort((short)MsgID.MSG_RUN);            //MSG_RUN = 12816,	//动作 快走	
        // Run puts step and direction first and the coordinates and time after them, unlike Walk
        // and SlowWalk.
        buff.writeInt(mMoveStep);
        buff.writeInt(dir);
        buff.writeInt(newy);
        buff.writeInt(newx);
        buff.writeUnsignedInt(getcurtime());
        SendMsg(buff);
    }
    /// <summary>
    /// request teleport from current map into another map
    /// </summary>
    /// <param name="maptag"></param>
    /// <param name="newx"></param>
    /// <param name="newy"></param>
    public void Fly(string maptag, int newx, int newy, int level = 1, string npcname = "", int type = 0)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_FLY);            //MSG_FLY = 16273,			//动作 前往
        // The layout is map tag string, x, y, level, npc name string, type. Both strings carry
        // their own terminator, so level and type follow directly after them.
        writeString(buff, maptag);
        buff.writeInt(newx);
        buff.writeInt(newy);
        buff.writeInt(level);
        writeString(buff, npcname);
        buff.writeInt(type);
        SendMsg(buff);
    }
    /// <summary>
    /// use skill to do sth to someone or somewhere
    /// </summary>
    /// <param name="skill_type"></param>
    /// <param name="paramX"></param>
    /// <param name="paramY"></param>
    /// <param name="paramID"></param>
    public void UseSkill(int skill_type, int paramX, int paramY, uint paramID, int auto = 0)
    {
        // Skill id 0 is sent as 100, and the cooldown below is keyed on the remapped id, not the
        // caller's 0.
        if (skill_type == 0)
            skill_type = 100;
        // This is a per-skill throttle on the client. A repeat of the same skill is dropped with
        // no message if it comes within 600 getcurtime units of the last send for skills
        // InterSkill.IsNearSkill accepts, or within 1000 units for all others. Example: a near
        // skill last sent at 5000 is dropped at 5500 (500 < 600) and goes out at 5600.
        if (mSkillTimeRecord.ContainsKey(skill_type))
        {
            if (InterSkill.IsNearSkill(skill_type))
            {
                if (getcurtime() - mSkillTimeRecord[skill_type] < 600)
                {
                    return;
                }
            }
            else if (getcurtime() - mSkillTimeRecord[skill_type] < 1000)
            {
                return;
            }
        }
        // The time is stored only when a message is actually sent, so dropped calls never push the
        // cooldown further out.
        mSkillTimeRecord[skill_type] = getcurtime();
        // mSkillSendTag rises only for skill messages that are sent, and it goes on the wire as
        // their sequence number.
        mSkillSendTag++;
        ByteArray buff = BuildBA((int)MsgID.MSG_USE_SKILL);            //MSG_USE_SKILL = 12880,		// 动作 使用技能
        buff.writeInt(skill_type);
        buff.writeInt(paramX);
        buff.writeInt(paramY);
        buff.writeUnsignedInt(paramID);
        buff.writeInt(mSkillSendTag);
        buff.writeUnsignedInt(getcurtime());
        // auto defaults to 0 and is the last field, after the send time.
        buff.writeInt(auto);
        SendMsg(buff);
    }

    /// <summary>
    /// 采集灵气
    /// </summary>
    public void CollectPlant(uint paramID)
    {
        ByteArray buff = BuildBA(12976);
        buff.writeUnsignedInt(paramID);
        SendMsg(buff);
    }

    /// <summary>
    /// attack target by id
    /// </summary>
    /// <param name="param"></param>
    public void Attack(int param)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_ATTACK);        //MSG_ATTACK = 12848, //动作 攻击
        buff.writeInt(param);
        SendMsg(buff);
    }
    /// <summary>
    /// 与npc对话
    /// </summary>
    public void NpcTalk(int npcid, string param)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_NPC_TALK);        //MSG_NPC_TALK = 13312, //npc 对话
        // The id is reinterpreted as unsigned with the same bit pattern, so -1 goes out as
        // 4294967295.
        buff.writeUnsignedInt((uint)npcid);
        writeString(buff, param);
        SendMsg(buff);
    }

    /// <summary>
    /// 通过名字对话
    /// </summary>
    /// <param name="npcname"></param>
    /// <param name="param"></param>
    public void IconTalk(string npcname, string map, string param)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_ICON_TALK);    //MSG_ICON_TALK = 13316, //npc 对话
        writeString(buff, npcname);
        writeString(buff, map);
        writeString(buff, param);
        SendMsg(buff);
    }
    /// <summary>
    /// 离开家族
    /// </summary>
    public void LeaveGuild()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LEAVE_GUILD);    //MSG_LEAVE_GUILD = 14256, //certify person leave a guild
        SendMsg(buff);
    }

    public void ItemTalk(int item_id, int seed, string param)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_ITEM_TALK);     //MSG_ITEM_TALK = 13920,//物品给予进行对话
        buff.writeInt(item_id);
        buff.writeInt(seed);
        writeString(buff, param);
        SendMsg(buff);
    }
    /// <summary>
    /// 坐骑 乘骑
    /// </summary>
    /// <param name="Operator"></param>
    /// <param name="TypeId"></param>
    public void OperatorMount(int Operator, int TypeId)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_MOUNT_OPERATOR);    //MSG_MOUNT_OPERATOR = 16375,		//坐骑 只在坐的动作 坐骑动作
        buff.writeInt(Operator);
        buff.writeInt(TypeId);
        SendMsg(buff);
    }
    /// <summary>
    /// 坐骑 信息
    /// </summary>
    /// <param name="TypeId"></param>
    public void GetMountDesp(int TypeId)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_MOUNTDESC);        //MSG_GET_MOUNTDESC = 16378,	//坐骑 查询坐骑信息
        buff.writeInt(TypeId);
        SendMsg(buff);
    }
    /// <summary>
    /// 读取npc shop
    /// </summary>
    /// <param name="npcid"></param>
    public void NpcShop(uint npcid, int page)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_NPC_SHOP);        //MSG_NPC_SHOP = 13328, //读取npc cang ku
        buff.writeUnsignedInt(npcid);
        buff.writeInt(page);
        SendMsg(buff);
    }

    /// <summary>
    /// npc 商店购买
    /// </summary>
    /// <param name="npcid"></param>
    /// <param name="page"></param>
    /// <param name="pos"></param>
    /// <param name="good_id"></param>
    public void NpcBuy(uint npcid, int page, int pos, int good_id, int type_id, int num)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_NPC_BUY);        //MSG_NPC_BUY = 13360, //npc 买
        buff.writeUnsignedInt(npcid);
        buff.writeInt(page);
        buff.writeInt(pos);
        buff.writeInt(good_id);
        buff.writeInt(type_id);
        buff.writeInt(num);
        SendMsg(buff);
    }
    /// <summary>
    /// npc 修理
    /// </summary>
    /// <param name="npcid"></param>
    /// <param name="pos"></param>
    /// <param name="type_id"></param>
    /// <param name="flags">// if flags & 1, 修理身上的装备。 if flags&2, 修理身上的法宝, if flags&4 修理仓库
    /// 	// if flags&8 修理自己和宠物身上的,if flags&16 修理仓库&法宝&&身上全部
    ///        // if flags&32 修理队友（跟随）	
    ///</param>
    public void NpcRepair(uint npcid, int pos, int type_id, int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_NPC_REPAIR);    //MSG_NPC_REPAIR = 13344, // npc 修理
        buff.writeUnsignedInt(npcid);
        buff.writeInt(pos);
        buff.writeInt(type_id);
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    /// main character PickUp item
    /// </summary>
    /// <param name="itemid"></param>
    public void PickUp(uint itemid)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_PICK_ITEM);        //MSG_PICK_ITEM = 12864,	//动作 拾取物品
        buff.writeUnsignedInt(itemid);
        SendMsg(buff);
    }
    /// <summary>
    /// 更新健康信息
    /// </summary>
    /// <param name="id"></param>
    /// <param name="name"></param>
    /// <param name="type"></param>
    public void UpdateChinaLimit(string id, string name, int type)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_UPDATE_CHINA_LIMIT);    // MSG_UPDATE_CHINA_LIMIT = 15152,
        writeString(buff, id);
        writeString(buff, name);
        buff.writeInt(type);
        SendMsg(buff);
    }
    /// <summary>
    /// 洗练
    /// </summary>
    /// <param name="posEquip"></param>
    /// <param name="posAdd"></param>
    public void EquipReRandAdd(int posEquip, int posAdd)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EQUIP_RERAND_ADD);    // MSG_EQUIP_RERAND_ADD = 14880,	// 装备 重随 附加进行洗练 
        buff.writeInt(posEquip);
        buff.writeInt(posAdd);
        SendMsg(buff);
    }

    /// <summary>
    /// 装备生成
    /// </summary>
    public void ReqEquipData(int pos, int level)
    {
        ByteArray buff = BuildBA(13507);    // 装备生成
        buff.writeInt(pos);
        buff.writeInt(level);
        SendMsg(buff);
    }
    /// <summary>
    /// 清除洗炼
    /// </summary>
    /// <param name="posEquip"></param>
    public void EquipClean(int posEquip)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EUQIP_CLEAN);    //MSG_EUQIP_CLEAN = 14944,	// 装备 洗练 清除        
        buff.writeInt(posEquip);
        SendMsg(buff);
    }
    /// <summary>
    /// 装备升级转换
    /// </summary>
    /// <param name="posEquipFrom"></param>
    /// <param name="posEquipTo"></param>
    /// <param name="posAdd"></param>
    /// <param name="payType"></param>
    public void EquipExchangeUpgrade(int posEquipFrom, int posEquipTo, int posAdd, int payType)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EQUIP_EXCHANGE_UPGRADE);    //MSG_EQUIP_EXCHANGE_UPGRADE = 14896,	// 装备 传承 升级
        buff.writeInt(posEquipFrom);
        buff.writeInt(posEquipTo);
        buff.writeInt(posAdd);
        buff.writeInt(payType);
        SendMsg(buff);
    }
    /// <summary>
    /// 祝福
    /// </summary>
    /// <param name="posEquip"></param>
    /// <param name="type">0 高 1 中 2 低</param>
    public void EquipPrayerUpgrade(int posEquip, int type)
    {
        ByteArray buff = BuildBA(13497);    // 装备 祝福
        buff.writeInt(posEquip);
        buff.writeInt(type);
        SendMsg(buff);
    }
    /// <summary>
    /// 切换组队模式
    /// </summary>
    public void SwithSlaveAIMode()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CHANGE_SLAVE_MODE);        //MSG_CHANGE_SLAVE_MODE = 13184,	// 宠物 更换跟随方式
        SendMsg(buff);
    }
    /// <summary>
    /// sent chat message by current channel
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="pos"></param>
    public void GroupChat(string msg, int pos)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GROUP_CHAT);        //MSG_GROUP_CHAT = 12592,	//聊天系统 频道聊天
        // The text is cut to 511 UTF-16 chars before encoding, not to 511 bytes. For example, 511
        // CJK characters take 1533 UTF-8 bytes plus the terminator. A null msg throws on Length
        // before anything is sent.
        if (msg.Length > 511)
        {
            msg = msg.Substring(0, 511);
        }
        writeString(buff, msg);

        buff.writeInt(pos);
        SendMsg(buff);
    }

    /// <summary>
    /// send params when task processed by player 
    /// </summary>
    /// <param name="task_id"></param>
    /// <param name="param"></param>
    public void TaskClick(int task_id, string param)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TASK_DONE);        //MSG_TASK_DONE = 13152,	// 任务 处理任务		
        buff.writeInt(task_id);
        writeString(buff, param);
        SendMsg(buff);
    }

    /// <summary>
    /// 拆分物品
    /// </summary>
    /// <param name="position"></param>
    /// <param name="type_id"></param>
    /// <param name="num"></param>
    public void SplitItem(int position, int type_id, int num)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_BAG_SPLIT_ITEM);        //MSG_BAG_SPLIT_ITEM = 13511,	//物品 拆分
        buff.writeInt(position);
        buff.writeInt(type_id);
        buff.writeInt(num);
        SendMsg(buff);
    }
    /// <summary>
    /// in the bag, click an item to use
    /// </summary>
    /// <param name="position"></param>
    /// <param name="type_id"></param>
    public void BagUseItem(int position, int type_id, int use_count = 1)
    {
        // The same position, type and count are first handed to MsgDispatch under id 33059, in a
        // dictionary keyed "pos", "type_id" and "count", before the server message is built.
        Dictionary<string, int> kv = new Dictionary<string, int>();
        kv.Add("pos", position);
        kv.Add("type_id", type_id);
        kv.Add("count", use_count);

        MsgDispatch.SendMsg(33059, kv, false);

        ByteArray buff = BuildBA((int)MsgID.MSG_BAG_USE_ITEM);        //MSG_BAG_USE_ITEM = 13824,	// 物品栏 使用物品
        buff.writeInt(position);
        buff.writeInt(type_id);
        buff.writeInt(use_count);
        // The tag is incremented before it is written, so each use request carries a new number.
        // It is never reset here.
        mUseItemSendTag++;
        buff.writeInt(mUseItemSendTag);
        SendMsg(buff);
    }
    /// <summary>
    /// 整理
    /// </summary>
    public void SortItem(int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_BAG_SORT);    //MSG_BAG_SORT = 13904, 	//物品栏 整理 请求
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    ///  镶女娲石
    /// </summary>
    /// <param name="pos1"></param>
    /// <param name="pos2"></param>
    /// <param name="pos3"></param>
    /// <param name="posadd"></param>
    /// <param name="pay_type"></param>
    public void MergeSteel(int pos1, int pos2, int pos3, int posadd, int pay_type)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EQUIP_MERGE_ADD);    //MSG_EQUIP_MERGE_ADD = 14848,		//装备 镶女娲石
        buff.writeInt(pos1);
        buff.writeInt(pos2);
        buff.writeInt(pos3);
        buff.writeInt(posadd);
        buff.writeInt(pay_type);
        SendMsg(buff);
    }
    // 强化
    public void UpgradeEquip(int posEquip, int fupos, int typeid)
    {
        ByteArray buff = BuildBA(14864);    // 装备 强化
        buff.writeInt(posEquip);
        buff.writeInt(fupos);
        buff.writeInt(typeid);
        SendMsg(buff);
    }
    /// <summary>
    /// 融合宝石
    /// </summary>
    /// <param name="gemPosOne"></param>
    /// <param name="gemPosTwo"></param>
    /// <param name="gemPosThree"></param>
    /// <param name="gemPosFour"></param>
    /// <param name="gemPosCenter"></param>
    /// <param name="gemPosProbItem"></param>
    /// <param name="autoBuyProb">是否自动购买道具  0: 不自动  1: 自动</param>
    /// <param name="num"></param>
    public void DoGemStoneFusion(int gemPosOne, int gemPosTwo, int gemPosThree, int gemPosFour, int gemPosCenter, int gemPosProbItem,
        int autoBuyProb, int num = 1)
    {
        // num defaults to 1 and is always sent as the eighth int, after autoBuyProb.
        ByteArray buff = BuildBA((int)MsgID.MSG_GEM_STOEN_FUSION);    //MSG_GEM_STOEN_FUSION = 14866,		//宝石融合
        buff.writeInt(gemPosOne);
        buff.writeInt(gemPosTwo);
        buff.writeInt(gemPosThree);
        buff.writeInt(gemPosFour);
        buff.writeInt(gemPosCenter);
        buff.writeInt(gemPosProbItem);
        buff.writeInt(autoBuyProb);
        buff.writeInt(num);
        SendMsg(buff);
    }

    /// <summary>
    /// 镶嵌
    /// </summary>
    /// <param name="stone1pos"></param>
    /// <param name="stone2pos"></param>
    /// <param name="stone3pos"></param>
    /// <param name="stone4pos"></param>
    /// <param name="equipBarPos"></param>
    public void DoGemStoneInlay(int stone1pos, int stone2pos, int stone3pos, int stone4pos, int equipBarPos)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GEM_STOEN_INLAY);             //MSG_GEM_STOEN_INLAY = 14868,		//宝石镶嵌
        buff.writeInt(stone1pos);
        buff.writeInt(stone2pos);
        buff.writeInt(stone3pos);
        buff.writeInt(stone4pos);
        buff.writeInt(equipBarPos);
        SendMsg(buff);
    }
    // 删除 道具
    public void DestoryItem(int position, int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_DESTROY_ITEM);        //MSG_DESTROY_ITEM = 13888,	// 物品栏 删除物品
        buff.writeInt(position);
        buff.writeInt(type_id);
        SendMsg(buff);
    }
    /// <summary>
    /// 物品交换
    /// </summary>
    /// <param name="_from"></param>
    /// <param name="to"></param>
    public void ItemPositionExchange(int _from, int to)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_BAG_POSITION_EXCHANGE);    //MSG_BAG_POSITION_EXCHANGE = 13856, // 物品栏 坐标 交换请求
        buff.writeInt(_from);
        buff.writeInt(to);
        SendMsg(buff);
    }
    /// <summary>
    /// list guild information
    /// </summary>
    /// <param name="flags"></param>
    public void ListGuild(int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LIST_GUILD);        //MSG_LIST_GUILD = 14080,	// 公会 获取公会列表
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    /// set guild info by name
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="desp"></param>
    /// <param name="notice"></param>
    public void SetGuildInfo(string guild_name, string desp, string notice)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SET_GUILD_INFO);        // MSG_SET_GUILD_INFO = 14144,	// 公会 更改公会简介
        writeString(buff, guild_name);
        writeString(buff, desp);
        writeString(buff, notice);
        SendMsg(buff);
    }
    /// <summary>
    /// 更改公会设定
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="opera"></param>
    public void ChangeGuildSet(string guild_name, uint opera)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CHANGE_GUILD_SET);        //MSG_CHANGE_GUILD_SET = 16399, 	//更改 公会设定
        writeString(buff, guild_name);
        buff.writeUnsignedInt((uint)opera);
        SendMsg(buff);
    }
    /// <summary>
    /// 请求行会记录
    /// </summary>
    public void ReqGuildRecord()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REQ_GUILD_RECORD);    // MSG_REQ_GUILD_RECORD =14259,	// 请求行会记录
        SendMsg(buff);
    }
    /// <summary>
    /// 批量分解装备
    /// </summary>
    /// <param name="bigPosFlag"></param>
    /// <param name="posFlag"></param>
    public void OneKeyDecomposeEquip(int bigPosFlag, string posFlag)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_ONEKEY_DECOMPOSE_EQUIP);    // One Key Decompose Equip=16400,		//	一键 分解 装备
        buff.writeInt(bigPosFlag);
        writeString(buff, posFlag);
        SendMsg(buff);
    }
    /// <summary>
    /// 分解装备
    /// </summary>
    /// <param name="position"></param>
    /// <param name="itemTypeID"></param>
    public void DecomposeEquip(int position, int itemTypeID)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_DECOMPOSE_EQUIP);    // Decompose Equip=16401,					//	分解 装备
        buff.writeInt(position);
        buff.writeInt(itemTypeID);
        SendMsg(buff);
    }
    /// <summary>
    /// get guild info by name
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="flags"></param>
    public void GetGuildInfo(string guild_name, int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_GUILD_INFO);        //MSG_GET_GUILD_INFO = 14096,	// 公会 获取公会信息
        writeString(buff, guild_name);
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    /// 更改好友
    /// </summary>
    /// <param name="name"></param>
    /// <param name="title"></param>
    public void FriendChange(string name, int title)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_FRIEND_CHANGE);        //MSG_FRIEND_CHANGE = 14592,	// 好友 (增 删 改)
        writeString(buff, name);
        buff.writeInt(title);
        SendMsg(buff);
    }
    /// <summary>
    /// 好友  刷新
    /// </summary>
    public void FriendFresh()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_FRIEND_FRESH);     //MSG_FRIEND_FRESH = 14608,	// 刷新好友 
        SendMsg(buff);
    }
    /// <summary>
    /// withdraw an application to join a guild
    /// </summary>
    /// <param name="guildName"></param>
    public void UnapplyGuild(string guildName)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GUILD_UNAPPLY);        //MSG_GUILD_UNAPPLY = 14258,	// 行会 退出申请
        writeString(buff, guildName);
        SendMsg(buff);
    }
    /// <summary>
    /// apply for joint a guild
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="flags"></param>
    public void JoinGuild(string guild_name, int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_JOIN_GUILD);        //MSG_JOIN_GUILD = 14128,	// 公会 加入公会 请求
        writeString(buff, guild_name);
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    /// Create Guild
    /// </summary>
    /// <param name="guild_name"></param> 
    /// <param name="flags"></param>
    public void CreateGuild(string guild_name, int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CREATE_GUILD);        //MSG_CREATE_GUILD = 14112,	//  创建公会请求
        writeString(buff, guild_name);
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    /// 服务器脚本处理
    /// </summary>
    /// <param name="param"></param>
    public void ServerScript(string param)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SERVER_SCRIPT);        //MSG_SERVER_SCRIPT = 15200,	// 服务器脚本处理
        writeString(buff, param);
        SendMsg(buff);
    }

    /// <summary>
    /// list guild members
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="list_type"></param>
    public void ListGuildMember(string guild_name, int list_type)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LIST_GUILD_MEMBER);		//MSG_LIST_GUILD_MEMBER = 14160,	// 公会 获取对等成员列表
        writeString(buff, guild_name);
        buff.writeInt(list_type);
        SendMsg(buff);
    }
    /// <summary>
    /// list guild enemy
    /// </summary>
    /// <param name="guild_name"></param>
    public void ListGuildEnemy(string guild_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LIST_GUILD_ENEMY);        //MSG_LIST_GUILD_ENEMY = 14176,	// 公会 获得敌对列表
        writeString(buff, guild_name);
        SendMsg(buff);
    }
    /// <summary>
    /// list guild friend
    /// </summary>
    /// <param name="guild_name"></param>
    public void ListGuildFriend(string guild_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LIST_GUILD_FRIEND);    //MSG_LIST_GUILD_FRIEND = 14192,	// 公会 获得友会列表
        writeString(buff, guild_name);
        SendMsg(buff);
    }
    /// <summary>
    /// change guild member title
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="nick_name"></param>
    /// <param name="dir"></param>
    public void ChangeGuildMemberTitle(string guild_name, string nick_name, int dir)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CHANGE_GUILD_MEMBER_TITLE);
        writeString(buff, guild_name);		//MSG_CHANGE_GUILD_MEMBER_TITLE = 14208,	// 公会 更改成员级别
        writeString(buff, nick_name);
        buff.writeInt(dir);
        SendMsg(buff);
    }
    /// <summary>
    /// handle guild enemy
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="enemy_guild_name"></param>
    /// <param name="action"></param>
    public void ChangeEnemyGuild(string guild_name, string enemy_guild_name, int action)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CHANGE_ENEMY_GUILD);		//MSG_CHANGE_ENEMY_GUILD = 14224,	// 公会 (增删改)敌对
        writeString(buff, guild_name);
        writeString(buff, enemy_guild_name);
        buff.writeInt(action);
        SendMsg(buff);
    }
    /// <summary>
    /// handle guild friend
    /// </summary>
    /// <param name="guild_name"></param>
    /// <param name="friend_guild_name"></param>
    /// <param name="action"></param>
    public void ChangeFriendGuild(string guild_name, string friend_guild_name, int action)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CHANGE_FRIEND_GUILD);			//MSG_CHANGE_FRIEND_GUILD = 14240,	// 公会 (增删改)友会
        writeString(buff, guild_name);
        writeString(buff, friend_guild_name);
        buff.writeInt(action);
        SendMsg(buff);
    }
    /// <summary>
    /// undress an equipment on my body
    /// </summary>
    /// <param name="position"></param>
    public void UndressItem(int position)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_UNDRESS_ITEM);        //MSG_UNDRESS_ITEM = 13840,	// 物品栏 卸下装备
        buff.writeInt(position);
        SendMsg(buff);
    }
    /// <summary>
    /// cancel task which doesn't care about success or failure
    /// </summary>
    /// <param name="task_id"></param>
    public void CancelTask(int task_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TASK_CANCEL);        //MSG_TASK_CANCEL = 13168,	// 任务 取消任务
        buff.writeInt(task_id);
        SendMsg(buff);
    }

    /// <summary>
    /// sell to npc
    /// </summary>
    /// <param name="npc_id"></param>
    /// <param name="pos"></param>
    /// <param name="type_id"></param>
    public void NPCSell(uint npc_id, int pos, int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_NPC_SELL);                    //MSG_NPC_SELL = 13376, 	//npc 卖东西
        buff.writeUnsignedInt(npc_id);
        buff.writeInt(pos);
        buff.writeInt(type_id);
        SendMsg(buff);
    }

    /// <summary>
    /// 批量出售
    /// </summary>
    /// <param name="npc_id"></param>
    /// <param name="sellPos"></param>
    public void BatchNpcSell(uint npc_id, int[] sellPos)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_NPC_BATCH_SELL);                    //MSG_NPC_BATCH_SELL = 16383, 	//npc 批量 卖东西
        buff.writeUnsignedInt(npc_id);
        // No count comes before the positions. The message holds the npc id and then one 4-byte
        // int per entry, so the number of entries is given only by the message length. An empty
        // array sends the npc id alone. A null array throws before anything is sent.
        for (int i = 0; i < sellPos.Length; ++i)
        {
            buff.writeInt(sellPos[i]);
        }
        SendMsg(buff);
    }

    /// <summary>
    /// 提取装备升级石
    /// </summary>
    /// <param name="posEquipt"></param>
    /// <param name="posProbItem"></param>
    /// <param name="autoBuyItemTypeId"></param>
    public void ExtractUpgradeStone(int posEquipt, int posProbItem, int autoBuyItemTypeId)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_EXTRACT_UPGRADE_STONE);        //MSG_EXTRACT_UPGRADE_STONE = 16384, 
        buff.writeInt(posEquipt);
        buff.writeInt(posProbItem);
        buff.writeInt(autoBuyItemTypeId);
        SendMsg(buff);
    }

    /// <summary>
    /// 获取技能描述
    /// </summary>
    /// <param name="iSkillID"></param>
    /// <param name="iLevel"></param>
    public void GetSkillDesp(int iSkillID, int iLevel)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_SKILL_DESP);        //MSG_GET_SKILL_DESP = 16385,
        buff.writeInt(iSkillID);
        buff.writeInt(iLevel);
        SendMsg(buff);
    }
    /// <summary>
    /// 超频幻石
    /// </summary>
    /// <param name="item1_pos"></param>
    /// <param name="item2_pos"></param>
    /// <param name="item3_pos"></param>
    /// <param name="item4_pos"></param>
    /// <param name="item5_pos"></param>
    /// <param name="protector_pos"></param>
    /// <param name="req_type"></param>
    public void SuperEquipComposite(int item1_pos, int item2_pos, int item3_pos,
        int item4_pos, int item5_pos, int protector_pos, int req_type)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SUPER_EQUIP_COMPOSITE);        //MSG_COMPOSITE_SUPEREQUIP = 16387,
        buff.writeInt(item1_pos);
        buff.writeInt(item2_pos);
        buff.writeInt(item3_pos);
        buff.writeInt(item4_pos);
        buff.writeInt(item5_pos);
        buff.writeInt(protector_pos);
        buff.writeInt(req_type);
        SendMsg(buff);
    }

    /// <summary>
    /// 获取排行榜玩家外观
    /// </summary>
    /// <param name="_name"></param>
    public void GetChartPlayerFacade(string _name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_CHART_PLAYER_FACADE);        //MSG_GET_CHART_PLAYER_FACADE = 16396,
        writeString(buff, _name);
        SendMsg(buff);
    }

    /// <summary>
    /// 从背包丢弃 道具
    /// </summary>
    /// <param name="pos"></param>
    /// <param name="type_id"></param>
    public void DropItem(int pos, int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_DROP_ITEM);        //MSG_DROP_ITEM = 13872, // 物品栏 丢弃物品
        buff.writeInt(pos);
        buff.writeInt(type_id);
        SendMsg(buff);
    }
    /// <summary>
    /// 放置摆摊
    /// </summary>
    public void OpenRong()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_TASK_LIST);        //MSG_GET_TASK_LIST = 13072,	// 任务 获得本地任务列表
        SendMsg(buff);
    }

    /// <summary>
    /// send shortcut list to server
    /// </summary>
    /// <param name="shortcuts"></param>
    public void SaveShortcut(List<object> shortcuts)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SAVE_SHORTCUT);        //MSG_SAVE_SHORTCUT = 13120,	// 聊天系统 保存快捷列表
        // The count comes first, then three ints per shortcut, so the count always equals the
        // number of triples that follow.
        buff.writeInt(shortcuts.Count);

        // Each element must be a Dictionary<object, object> whose "shortcut_id", "type" and
        // "param" values are boxed ints. Another element type, a missing key or a boxed long
        // throws, and nothing is sent.
        foreach (Dictionary<object, object> o in shortcuts)
        {
            buff.writeInt((int)o["shortcut_id"]);
            buff.writeInt((int)o["type"]);
            buff.writeInt((int)o["param"]);
        }
        SendMsg(buff);
    }

    /// <summary>
    /// 保存设置
    /// </summary>
    /// <param name="size"></param>
    /// <param name="obj"></param>
    public void SavePlayerSetting(int size, object[] obj)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SAVE_SETTING);        //MSG_SAVE_SETTING = 13216,	// 更改 游戏中设定
        buff.writeInt(size);
        // obj must hold at least size entries, each a boxed int. Otherwise the loop throws and
        // nothing is sent. Entries past size are ignored. size itself goes on the wire, so it must
        // match the number of ints that follow.
        for (int i = 0; i < size; i++)
        {
            buff.writeInt((int)obj[i]);
        }
        SendMsg(buff);
    }

    /// <summary>
    /// request task desp by task id
    /// </summary>
    /// <param name="task_id"></param>
    public void TaskDesp(int task_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_TASK_DESP);        //MSG_TASK_DESP = 13136,	// 任务 描述
        buff.writeInt(task_id);
        SendMsg(buff);
    }
    /// <summary>
    /// change main character attack mode: attack_mode == 0 peace mode, 1 attack mode
    /// </summary>
    /// <param name="attack_mode"></param>
    public void ChangeAttackMode(int attack_mode)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CHANGE_ATTACK_MODE);        //MSG_CHANGE_ATTACK_MODE = 13056,	// 聊天系统 改变攻击模式
        buff.writeInt(attack_mode);
        SendMsg(buff);
    }
    /// <summary>
    /// main character relive
    /// </summary>
    /// <param name="type"></param>
    /// <param name="cost"></param>
    public void Relive(int type, int cost = 100)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_RELIVE);            //MSG_RELIVE = 12912, //动作 复活
        // The reading of type values beyond 2 is not covered by the note on this line.
        buff.writeInt(type); //0--current-points respawn (tid==0); 1--town respawn (tid==0). 2--原地复活
        // cost defaults to 100 and is always sent after type.
        buff.writeInt(cost);
        SendMsg(buff);
    }
    /// <summary>
    /// create team
    /// </summary>
    /// <param name="flags"></param>
    public void CreateGroup(int flags)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CREATE_GROUP);        //MSG_CREATE_GROUP = 14336,	// 队伍 建立队伍
        buff.writeInt(flags);
        SendMsg(buff);
    }
    /// <summary>
    /// 佛珠合并
    /// </summary>
    public void MergeEquip(int target_id, int param1, int param2,
        int param3, int param4, int param5, int param6)
    {
        ByteArray buff = BuildBA(14912);        // 佛珠合并
        // The payload is always seven ints in this order, with no count.
        buff.writeInt(target_id);
        buff.writeInt(param1);
        buff.writeInt(param2);
        buff.writeInt(param3);
        buff.writeInt(param4);
        buff.writeInt(param5);
        buff.writeInt(param6);
        SendMsg(buff);
    }
    /// <summary>
    /// 离开队伍
    /// </summary>
    public void LeaveGroup()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LEAVE_GROUP);        //MSG_LEAVE_GROUP = 14352,	// 队伍 离开队伍
        SendMsg(buff);
    }

    public void OneWorldGroup(string srcid, int newx, int newy, int dir)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CREATE_ONEWORLDGROUP);      //MSG_CREATE_ONEWORLD_GROUP = 16260
        
        // srcid travels as a null-terminated string here, while OneWorldDirectFly writes its srcid
        // as a 4-byte int.
        writeString(buff, srcid);
 
        buff.writeInt(newx);
        buff.writeInt(newy);
        buff.writeInt(dir);

        SendMsg(buff);
    }

    /// <summary>
    /// 加入队伍
    /// </summary>
    /// <param name="group_id"></param>
    public void JoinGroup(int group_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_JOIN_GROUP);        //MSG_JOIN_GROUP = 14368,	// 队伍 加入队伍
        buff.writeInt(group_id);
        SendMsg(buff);
    }
    /// <summary>
    /// 邀请入队
    /// </summary>
    /// <param name="player_name"></param>
    public void InviteGroup(string player_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_INVITE_GROUP);        //MSG_INVITE_GROUP = 14400,	// 队伍 邀请其他人

        writeString(buff, player_name);
        SendMsg(buff);
    }
    /// <summary>
    /// 刷新耳饰（佳节有礼）
    /// </summary>
    public void FreshVcoin()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REQ_UPDATE_GOD);        //MSG_REQ_UPDATE_GOD = 13680,	// 请求 更新 神兵点
        SendMsg(buff);
    }
    /// <summary>
    /// 同意入队
    /// </summary>
    /// <param name="player_name"></param>
    public void AgreeJoinGroup(string player_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_AGREE_JOIN_GROUP);        //MSG_AGREE_JOIN_GROUP = 14384,	// 队伍 队长允许加入	

        writeString(buff, player_name);
        SendMsg(buff);
    }
    /// <summary>
    /// 同意组队邀请
    /// </summary>
    /// <param name="player_name"></param>
    /// <param name="group_id"></param>
    public void AgreeInviteGroup(string player_name, int group_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_AGREE_INVITE_GROUP);        //MSG_AGREE_INVITE_GROUP = 14416,	// -队伍 被邀请者允许加入
        writeString(buff, player_name);
        buff.writeInt(group_id);
        SendMsg(buff);
    }
    /// <summary>
    /// 拒绝入队
    /// </summary>
    /// <param name="player_name"></param>
    public void Refuse_Group(string player_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REFUSE_GROUP);        //MSG_REFUSE_GROUP = 14466,	// 队伍 拒绝邀请

        writeString(buff, player_name);
        SendMsg(buff);
    }
    /// <summary>
    /// 队长更换
    /// </summary>
    /// <param name="player_name"></param>
    public void GroupSetLeader(string player_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GROUP_SET_LEADER);        //MSG_GROUP_SET_LEADER = 14432,	// 队伍 队长更换

        writeString(buff, player_name);
        SendMsg(buff);
    }

    /// <summary>
    /// 变化 转生属性
    /// </summary>
    /// <param name="type"></param>
    public void RebornAttributeChange(int type, int mDCReb = 0, int mMCReb = 0, int mSCReb = 0, int mACReb = 0,
        int mMACReb = 0, int mAccuracyReb = 0, int mDodgeReb = 0, int mHPReb = 0, int mMPReb = 0)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REBORN_ATTRIBUTE_CHANGE);       //MSG_REBORN_ATTRIBUTE_CHANGE =16265,
        // All nine attribute values follow type in a fixed order. The optional ones default to 0
        // and are still sent, so the payload is always ten ints.
        buff.writeInt(type);
        buff.writeInt(mDCReb);
        buff.writeInt(mMCReb);
        buff.writeInt(mSCReb);
        buff.writeInt(mACReb);
        buff.writeInt(mMACReb);
        buff.writeInt(mAccuracyReb);
        buff.writeInt(mDodgeReb);
        buff.writeInt(mHPReb);
        buff.writeInt(mMPReb);
        SendMsg(buff);
    }

    public void RebornUpdate(int type, int times)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REBORN_UPDATE);       //MSG_REBORN_UPDATE = 16272;
        buff.writeInt(type);
        buff.writeInt(times);
        SendMsg(buff);
    }

    public void FindTreasure(int findnum)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_FIND_TREASURES);        //MSG_FIND_TREASURE = 13440,	// 打开 探宝对话框
        buff.writeInt(findnum);
        SendMsg(buff);
    }

    public void SortTreasureDepot(int flags)
    {
        // The message id and layout are the same as SortItem. Only the flags value tells the two
        // requests apart on the wire.
        ByteArray buff = BuildBA((int)MsgID.MSG_BAG_SORT);    //MSG_BAG_SORT = 13904, 	//物品栏 整理 请求
        buff.writeInt(flags);
        SendMsg(buff);
    }

    public void GetFromTreasuresDepot(int getNum = 0, int posFlag = 2)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_FROM_TREASURES_DEPOT);      //MSG_GET_FROM_TREASURES_DEPOT =13456,	// 从百宝袋取
        // Both fields are always sent. When omitted, getNum is 0 and posFlag is 2.
        buff.writeInt(getNum);
        buff.writeInt(posFlag);
        SendMsg(buff);
    }

    /// <summary>
    /// 从百宝袋领回装备
    /// </summary>
    public void RecoverEquipmentFromTreasuresDepot(int posFlag = 2)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_RECOVER_EQUIP_FROM_TREASURES_DEPOT);      //MSG_RECOVER_EQUIP_FROM_TREASURES_DEPOT =13461,	// 百宝袋领回装备
        // posFlag is 2 when the caller omits it.
        buff.writeInt(posFlag);
        SendMsg(buff);
    }

    public void RearmReqest(int type, int num, string fubenName)
    {
        ByteArray buff = BuildBA(13472);
        buff.writeInt(type);
        buff.writeInt(num);
        writeString(buff, fubenName);
        SendMsg(buff);
    }

    /// <summary>
    /// 成为vip
    /// </summary>
    /// <param name="type"></param>
    public void ReqToBeVip(int type)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_VIP_TOBEVIP);       //MSG_VIP_TOBEVIP = 16267,
        buff.writeInt(type);
        SendMsg(buff);
    }

    public void ReqToDraw(int type1, int type2, int type3)
    { 
        ByteArray buff =  BuildBA(16271);       
        buff.writeInt(type1);
        buff.writeInt(type2);
        buff.writeInt(type3);
        SendMsg(buff);
    }


    /// <summary>
    /// 购买vip
    /// </summary>
    /// <param name="type"></param>
    public void ReqToBuyVip(int type)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_VIP_TOPAY);     //MSG_VIP_TOPAY = 16269,
        buff.writeInt(type);
        SendMsg(buff);
    }

    public void BeautyOverReqest(int type)
    {
        ByteArray buff = BuildBA(16302);
        buff.writeInt(type);
        SendMsg(buff);
    }

    // 获取道具描述
    public void GetItemDesp(int item_id, string item_name, int force)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_ITEM_DESP);        //MSG_GET_ITEM_DESP = 13968,
        buff.writeInt(item_id);
        writeString(buff, item_name);
        buff.writeInt(force);
        SendMsg(buff);
    }

    public void GetItemDesp(int item_id, string item_name = "")
    {
        // Shorthand that always sends force as 0, with an empty name unless one is given.
        GetItemDesp(item_id, item_name, 0);
    }

    // 打开邮箱
    public void OpenMail()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_OPEN_MAILBOX);        //MSG_OPEN_MAILBOX =16363,
        SendMsg(buff);
    }

    //获取邮件标题
    public void GetMailTitle(int index)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_MAILTITLE);        //MSG_GET_MAILTITLE =16365,
        buff.writeInt(index);
        SendMsg(buff);
    }

    //获取邮件标文
    public void GetMailData(int index)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_MAILDATA);        //MSG_GET_MAILDATA =16367,
        buff.writeInt(index);
        SendMsg(buff);
    }

    //获取邮件物品
    public void GetMailItem(int index)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_MAILITEMS);        //MSG_GET_MAILITEMS =16369,
        buff.writeInt(index);
        SendMsg(buff);
    }

    public void DivideItem(int Pos, int divide_num)
    {
        // Position first, then the amount to split off, both as 4-byte ints.
        ByteArray Buff = BuildBA((int)MsgID.MSG_DIV_PART_ITEM);    //MSG_DIV_PART_ITEM = 16360,
        Buff.writeInt(Pos);
        Buff.writeInt(divide_num);
        SendMsg(Buff);
    }

    //v2.2
    //军团权限规定
    public void ActGuildMasterAuth(int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_CTRL_GUILD_AUTHORITY);        //MSG_CTRL_GUILD_AUTHORITY = 14194	// 公会 军团权限控制
        buff.writeInt(type_id);
        SendMsg(buff);
    }
    //捐献军团资金
    public void Donate(int type_id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_DONATE);        //MSG_DONATE =16259,
        buff.writeInt(type_id);
        SendMsg(buff);
    }

    //获得VIP信息
    public void GetVipinfo(int level)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_VIP_INFO); //MSG_GET_VIP_INFO = 16262,
        buff.writeInt(level);
        SendMsg(buff);
    }

    //获得VIP奖励
    public void GetVipGift()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_VIP_GIFT);  //MSG_GET_VIP_GIFT = 16264,
        SendMsg(buff);
    }

    //请求使用的道具绑定
    public void ReqUseItemGetBind()
    {
        ByteArray buff = BuildBA(14871);  // 请求使用的道具绑定
        SendMsg(buff);
    }

    //Key Words Operator设置称号处理

    /// <summary>
    /// 设置称号处理请求
    /// </summary>
    /// <param name="titleID"></param>
    /// <param name="flag">1:设置当前称号   0:摘除当前称号的佩戴</param>
    public void ReqOperatorTitle(int titleID, short flag)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SETTITLE_OPERATE);        //MSG_SETTITLE_OPERATE = 13499,
        buff.writeInt(titleID);
        // flag is written as a 2-byte short, not a 4-byte int like titleID. Changing its width
        // would shift where the server finds the end of the message.
        buff.writeShort(flag);
        SendMsg(buff);
    }

    /// <summary>
    /// 请求打开的面板
    /// </summary>
    /// <param name="id">id为-1是为关闭默认打开</param>
    public void ReqOpenPanel(int id)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_OPEN_PANEL);        //MSG_OPEN_PANEL = 16234,
        buff.writeInt(id);
        SendMsg(buff);
    }

    /// <summary>
    /// 请求领取每日签到礼包
    /// </summary>
    public void GetDailySignGift()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REQ_GET_GIFT);        //MSG_REQ_GET_GIFT = 16292,
        SendMsg(buff);
    }

    #region 寄售

    /// <summary>
    /// 修改装备寄售状态
    /// </summary>
    /// <param name="type">0:随身 1:装备栏 2:百宝袋</param>
    /// <param name="pos"></param>
    /// <param name="priceType">0:游戏币 1:点卷</param>
    public void ChangeConsignSellStatus(int type, int pos, int priceType, int priceNum)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_SELLING_CONSIGN);     //MSG_SELLING_CONSIGN = 16293,
        // type, pos, priceType and priceNum are each 4-byte ints, so priceNum is limited to int
        // range.
        buff.writeInt(type);
        buff.writeInt(pos);
        buff.writeInt(priceType);
        buff.writeInt(priceNum);
        SendMsg(buff);
    }


    /// <summary>
    /// 请求购买寄售道具
    /// </summary>
    /// <param name="itemid1"></param>
    /// <param name="itemid2"></param>
    public void ReqConsignBuyItem(int itemid1, int itemid2)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REQ_BUY_ITEM);       //MSG_REQ_BUY_ITEM = 16297,
        buff.writeInt(itemid1);
        buff.writeInt(itemid2);
        SendMsg(buff);
    }

    /// <summary>
    /// 请求获得寄售金额
    /// </summary>
    public void ReqGetConsignMoney()
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GET_SELLING_MONEY);       //MSG_GET_SELLING_MONEY = 16299,
        SendMsg(buff);
    }

    /// <summary>
    /// 请求寄售购买列表
    /// </summary>
    /// <param name="search_type">0:好友 1:寄售人 2:名字搜索</param>
    /// <param name="moneyType">0:GameMoney 1:VCoin</param>
    /// <param name="sortType">排序方式（过滤价格区间）:0:All1:0-50000 2:50001-100000 3:>100001</param>
    public void ReqGetConsignBuyInfo(int search_type, int page, string itemName, string consignerName, int moneyType, int sortType)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_LIST_SELL_ITEM);      //MSG_LIST_SELL_ITEM = 16295,
        // Both strings are written for every search type, so the fields that follow keep a fixed
        // position.
        buff.writeInt(search_type);
        buff.writeInt(page);
        writeString(buff, itemName);
        writeString(buff, consignerName);
        buff.writeInt(moneyType);
        buff.writeInt(sortType);
        SendMsg(buff);
    }
    #endregion

    //大天使祝福
    public void OneWorldDirectFly(int srcid,int x, int y, int dir)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_ONEWORLD_DIRECT_FLY);      //MSG_ONEWORLD_DIRECT_FLY = 16260
        buff.writeInt(srcid);
        buff.writeInt(x);
        buff.writeInt(y);
        buff.writeInt(dir);
        SendMsg(buff);
    }

    /// <summary>
    /// 请求公会成长商店列表
    /// </summary>
    /// <param name="page"> 0.购买成功开启寄售 1:购买成功绑定</param>
    public void ReqGuildShop(int page = 0)
    {
        // The cached goods are emptied before the request goes out, so no entries from an earlier
        // request remain when the reply arrives. The lock is taken on the list object itself, so
        // other code that touches mGuildGoods must lock that same object to be excluded.
        lock (mMainCharacter.mGuildGoods)
        {
            mMainCharacter.mGuildGoods.Clear();
        }

        ByteArray buff = BuildBA((int)MsgID.MSG_REQ_GUILD_SHOP);      //MSG_REQ_GUILD_SHOP = 16337,
        buff.writeInt(page);
        SendMsg(buff);
    }

    /// <summary>
    /// 极速锻造请求
    /// </summary>
    /// <param name="postion">位于装备栏的位置</param>
    /// <param name="autoUseProtectionProb">自动使用保护符 0:不自动 1:自动</param>
    /// <param name="autoBuyProtectionProb">自动购买保护符 0:不自动 1:自动</param>
    /// <param name="UpgradeTime">极速锻造时长</param>
    /// <param name="limitUseGold">限制使用金币</param>
    /// <param name="limitUseVcoin">限制使用点券</param>
    /// <param name="limitUseUpgradeItem">限制使用升级石</param>
    /// <param name="limitUseProtectionItem">限制使用保护符</param>
    public void ReqFast(int postion, int autoUseProtectionProb, int autoBuyProtectionProb,
        int UpgradeTime, int limitUseGold, int limitUseVcoin,
        int limitUseUpgradeItem, int limitUseProtectionItem)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_REQ_FAST);      //MSG_REQ_FAST = 16342,
        buff.writeInt(postion);
        buff.writeInt(autoUseProtectionProb);
        buff.writeInt(autoBuyProtectionProb);
        buff.writeInt(UpgradeTime);
        buff.writeInt(limitUseGold);
        buff.writeInt(limitUseVcoin);
        buff.writeInt(limitUseUpgradeItem);
        buff.writeInt(limitUseProtectionItem);
        SendMsg(buff);
    }

    /// <summary>
    /// 请求购买公会成长商店里的商品
    /// </summary>
    /// <param name="page">卡片商店：4格子 道具商店 16格子</param>
    /// <param name="index">位置索引</param>
    /// <param name="num">公会购买的数量</param>
    public void GuildBuy(int page, int index, int num)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GUILD_BUY);      //MSG_GUILD_BUY = 16341,
        buff.writeInt(page);
        buff.writeInt(index);
        buff.writeInt(num);
        SendMsg(buff);
    }

    /// <summary>
    /// 服务器记录玩家的位置信息
    /// </summary>
    /// <param name="pos_x"></param>
    /// <param name="pos_y"></param>
    public void MainPlayerLocalPosition(int pos_x, int pos_y, int dir)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GAUDTE_SYNC_PLAYERPOS);      //MSG_GAUDTE_SYNC_PLAYERPOS = 16358,
        buff.writeInt(pos_x);
        buff.writeInt(pos_y);
        buff.writeInt(dir);
        SendMsg(buff);
    }

    /// <summary>
    /// 快速组队
    /// </summary>
    /// <param name="target_name"></param>
    public void FastTeam(string target_name)
    {
        ByteArray buff = BuildBA((int)MsgID.MSG_GROUP_FAST_REQUEST);      //MSG_GROUP_FAST_REQUEST = 16371,
        writeString(buff, target_name);
        SendMsg(buff);
    }

    /// <summary>
    /// Every outgoing message starts with its id as a 16-bit value, and the fields follow in the
    /// order they are written. Nothing in the payload names the fields, so the order and width of
    /// each write must match what the server reads for that id. The cast keeps only the low 16
    /// bits, so an id above 32767 would come out negative. Every id passed here fits.
    /// </summary>
    private ByteArray BuildBA(int msgtype)
    {
        ByteArray body = new ByteArray();
        body.writeShort((short)msgtype);
        return body;
    }

    /// <summary>
    /// Strings go on the wire as UTF-8 bytes followed by one zero byte, with no length prefix. A
    /// string that contains U+0000 would therefore end early for any reader using this layout.
    /// Example: "ab" becomes 61 62 00, three bytes.
    /// </summary>
    private void writeString(ByteArray ba, string str)
    {
        ba.writeMultiByte(str, "utf-8");
        ba.writeByte(0);
    }

    /// <summary>
    /// Reads back the layout that writeString produces: UTF-8 bytes up to a single zero byte.
    /// </summary>
    private string readString(ByteArray ba)
    {
        int m_BYTE;
        int len = 0;
        int old_rpos = ba.rpos;
        // This first pass only counts bytes, so the UTF-8 decode below can run once with a known
        // length. len counts bytes, not characters, so "é" counts as 2. The scan stops after 65536
        // bytes even if no zero byte was found, and those 65536 bytes are then decoded as the
        // string.
        for (int i = 0; i < 65536; ++i)
        {
            m_BYTE = ba.readByte();
            if (0x0 == m_BYTE)
                break;
            ++len;
        }
        // An empty string, where the terminator comes first, returns here without the rewind.
        if (0 >= len)
            return string.Empty;
        // Rewind to where the string began, because the counting pass used up its bytes.
        ba.rpos = old_rpos;
        return ba.readMultiByte(len, "utf-8");
    }
}
