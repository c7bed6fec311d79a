/*
 * Team invite dialog. AFUIInit receives a dictionary with leader_name and group_id and shows the
 * leader in the message. On agree, it sends both values through AgreeInviteGroup before closing
 * teaminvitepanel.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;

/// <summary>
/// 邀请进队界面
/// </summary>
public class TeamInvite : AFUI
{
    public UILabel NAME;
    private int InviteId;
    private string charname = string.Empty;

    public override void AFUIInit(object param)
    {
        setData(param);
    }

    public void setData(object data)
    {
        // Both keys must be present, with leader_name a string and group_id an int, or the casts
        // throw.
        Dictionary<object, object> temdic = (Dictionary<object, object>)data;

        charname = (string)temdic["leader_name"];
        NAME.text = "[ff9600]玩家[-] [00ff00]" + charname + "[-] \n[ff9600]邀请你加入队伍[-]";
        InviteId = (int)temdic["group_id"];
    }

    public void AgreeJoinGroup()
    {
        Global.mInterClient.AgreeInviteGroup(charname, InviteId);
        UIManager.GetInstance().Close("teaminvitepanel");
    }

    public void CancelJoinGroup()
    {
        UIManager.GetInstance().Close("teaminvitepanel");
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
