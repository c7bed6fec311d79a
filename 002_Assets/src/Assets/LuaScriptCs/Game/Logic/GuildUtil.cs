/*
 * Static helpers for the local player's guild. The query methods read the guild name, the title
 * and the list of applied guild names from Global.mInterClient. The request methods build a
 * message body where one is needed and send it through Global.SendLuaMsg with a module name, a
 * progress id, and the body or an empty string. Guild requests go to GuildMsg and red-packet
 * requests to g_red_packet, while leaving the guild and fetching the record log are handed to
 * mInterClient itself.
 */
using UnityEngine;

public class GuildUtil
{
    //是否已经加入公会
    public static bool IsInGuild()
    {
        // A null or empty guild name counts as not being in a guild.
        if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
        {
            return false;
        }
        else
        {
            return true;
        }
    }

    //是否是加入公会申请
    public static bool IsInReqGuild()
    {
        // True only when the title value equals EPostType.Apply.
        return Global.mInterClient.mMainCharacter.mGuildTitle == (int)EPostType.Apply;
    }

    //是否已经申请了公会
    public static bool IsApplyingGuild(string guildName)
    {
        return Global.mInterClient.applyGuildNameList.Contains(guildName);
    }

    //是否已经申请了最大数的公会了
    public static bool IsMaxApplyingGuild()
    {
        // Three applications is the limit: with 3 or more names listed, this returns true.
        return Global.mInterClient.applyGuildNameList.Count >= 3 ? true : false;
    }

    //邀请玩家加入公会
    public static void InviteRoleJoinGuild(string name)
    {
        GuildMsg.Msg_C_S_Guild_Invite_Enter req_doc = new GuildMsg.Msg_C_S_Guild_Invite_Enter();
        req_doc.strTargetName = name;
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Invite_Enter, req_doc);
    }

    //同意加入公会
    public static void AgreeInviteoinGuild(string name)
    {
        GuildMsg.Msg_C_S_Guild_Force_Enter req_doc = new GuildMsg.Msg_C_S_Guild_Force_Enter();
        req_doc.strGuildName = name;
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Force_Enter, req_doc);
    }

    //解散公会
    public static void DissolveGuild()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Destroy, string.Empty);
    }

    //离开公会
    public static void LeaveGuild()
    {
        Global.mInterClient.LeaveGuild();
    }

    //降低公会等级
    public static void DownLevelGuild()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Level_Down, string.Empty);
    }

    //升级公会请求
    public static void UpLevelGuild()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Level_Up, string.Empty);
    }

    //公会数值请求
    public static void ReqGuildAttInfo()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_RequestGuildAttr, string.Empty);
    }

    //捐赠金钱
    public static void ReqGuildDonate(int momey)
    {
        GuildMsg.Msg_C_S_Guild_Notify_Donate req_doc = new GuildMsg.Msg_C_S_Guild_Notify_Donate();
        req_doc.nMoney = momey;

        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Donate_Money, req_doc);
    }

    //请求捐赠装备
    public static void ReqDonateGoods(int nPos)
    {
        GuildMsg.Msg_C_S_Guild_Add_Depot_Item req_doc = new GuildMsg.Msg_C_S_Guild_Add_Depot_Item();
        req_doc.nPos = nPos;

        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Add_Depot_Item, req_doc);
    }

    //请求兑换装备
    public static void ReqExchangeGoods(long nIdentID)
    {
        GuildMsg.Msg_C_S_Guild_Take_Depot_Item req_doc = new GuildMsg.Msg_C_S_Guild_Take_Depot_Item();
        // The id is sent as its decimal text, so the full long value travels as a string.
        req_doc.nIdentID = nIdentID.ToString();

        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Take_Depot_Item, req_doc); ;
    }
    
    //打开公会仓库
    public static void ReqOpenGuildDepot()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Open_Depot, string.Empty); ;
    }

    //关闭公会仓库
    public static void ReqCloseGuildDepot()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Close_Depocom, string.Empty);
    }

    //请求公会捐赠记录
    public static void ReqGuildDonation()
    {
        Global.SendLuaMsg("GuildMsg", (int)GuildMsg.Progress.Msg_C2S_Guild_Pop_Depot_Log, string.Empty);
    }


    //request the redpackage infomation
    public static void ReqGuildRedPackage()
    {
        Global.SendLuaMsg("g_red_packet" , (int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_GRedPacketInfo, string.Empty);
    }

    //send the redpacket
    public static void ReqGuildSendRedPackage(int momey , int count)
    {
        // Called by GuildRedPacket.SendRedPackage after its limit and balance checks; momey is the
        // total amount and count is the number of packets.
        GRedPacketMsg.Msg_C2S_RedPacket_Notify_Add req_doc = new GRedPacketMsg.Msg_C2S_RedPacket_Notify_Add();
        req_doc.nTotalMoney = momey;
        req_doc.nCount = count;

        Global.SendLuaMsg("g_red_packet" , (int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_Notify_Add, req_doc);
    }

    //rob redpackage
    public static void ReqGuildRobRedPackage()
    {
        // Sent by GuildRedPacket.RodRedPackage only when packets remain.
        Global.SendLuaMsg("g_red_packet", (int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_NotifyAnswer, string.Empty);
    }

    //   get the redpackage record
    public static void ReqGuildRobRedPackageRecord()
    {
        Global.SendLuaMsg("g_red_packet", (int)GRedPacketMsg.Progress.Msg_C2S_GRedPacket_PopAnswerLog, string.Empty);
    }

    //getthe guild record
    public static void ReqGuildRecordLog()
    {
        Global.mInterClient.ReqGuildRecord();
    }
}
