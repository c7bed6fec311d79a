/*
 * Shared team checks. CheckIsLeader compares a name with mGroupLeader. The kick and transfer
 * helpers alert and stop unless the player leads the group and, for a transfer, the target is
 * online.
 */
using System;
using UnityEngine;

/// <summary>
/// 快速组队共用函数
/// </summary>
public class TeamSystemUtil
{
    public static bool CheckIsLeader(string name = "")
    {
        // An empty name means the main character's own name, so CheckIsLeader() asks whether the
        // player leads.
        if (name == string.Empty)
        {
            name = Global.mInterClient.mMainCharacter.mName;
        }

        return Global.mInterClient.mMainCharacter.mGroupLeader == name;
    }

    /// <summary>
    /// 踢出队伍
    /// </summary>
    public static void Kick_Out(string RealName)
    {
        if (!CheckIsLeader(string.Empty))
        {
            Global.Alert("您不是队长");
            return;
        }

        Global.mInterClient.GroupKickMember(RealName);
    }
    /// <summary>
    /// 移交队长
    /// </summary>
    /// <param name="state">"在线"或"离线"</param>
    public static void Transfer_Captain(string state, string RealName)
    {
        if (!state.Equals("在线"))
        {
            Global.Alert("该玩家不在线,无法移交队长");
            return;
        }

        if (!CheckIsLeader(string.Empty))
        {
            Global.Alert("您不是队长");
            return;
        }

        Global.mInterClient.GroupSetLeader(RealName);
    }
}
