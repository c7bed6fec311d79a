/*
 * Draws one slot of the my-team view: a placeholder when data is null, otherwise a member with
 * class icon, name, leader mark and online state. Depending on type, clicking the slot creates a
 * group, opens a member menu through TeamSystem_MenuPanel, or opens the team window on nearby
 * players. The menu reports the chosen label back through Requestor, which runs the team action
 * and closes the menu.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 子条目UI显示 主要
/// </summary>
public class TeamSystem_Item_MainUI : CustomBehavior
{
    /// <summary>
    /// 没有队员
    /// </summary>
    public GameObject NoTeam;
    /// <summary>
    /// 换行标签
    /// </summary>
    public UILabel TipLabel;

    /// <summary>
    /// 有队员
    /// </summary>
    public GameObject HaveTeam;
    /// <summary>
    /// 职业ico
    /// </summary>
    public UISprite IcoSprite;
    public UILabel NameLabel;
    /// <summary>
    /// 队长标志
    /// </summary>
    public GameObject LeaderMark;
    /// <summary>
    /// 玩家名
    /// </summary>
    private string RealName;
    /// <summary>
    /// 条目类型，1为创建队伍项，2为有队员的项，3为邀请组队项
    /// </summary>
    private int type;

    /// <summary>
    /// Member dictionary from which Init reads genders, jobs and name; OnDestroy clears it.
    /// </summary>
    public Dictionary<object, object> data;
    /// <summary>
    /// "在线"或"离线"
    /// </summary>
    private string state;

    private TeamSystem_MenuPanel menupanel;

    public void ItemmClick()
    {
        Global.OpenCloseSound();
        switch (type)
        {
            case 1:
                if (Global.mInterClient.mMainCharacter.mGroupID == 0)
                {
                    Global.mInterClient.CreateGroup(0);
                }
                else
                {
                    Global.Alert("您已有队伍");
                }
                break;
            case 2:
                // On the player's own slot, the leader may disband or leave and other members may
                // only leave. On another member's slot, only the leader gets transfer and kick.
                if (RealName == Global.mInterClient.mMainCharacter.mName)
                {
                    if (TeamSystemUtil.CheckIsLeader(string.Empty))
                    {
                        menupanel.Show(this, "解散队伍", "离开队伍");
                    }
                    else
                    {
                        menupanel.Show(this, "离开队伍");
                    }
                }
                else
                {
                    if (TeamSystemUtil.CheckIsLeader(string.Empty))
                    {
                        menupanel.Show(this, "移交队长", "踢出队伍");
                    }
                    else
                    {
                        Global.Alert("您不是队长");
                    }
                }
                break;
            case 3:
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("组队", null, "附近玩家"));
                break;
        }
    }

    public void Init(Dictionary<object, object> data, TeamSystem_MenuPanel menupanel, int type = 2)
    {
        this.data = data;
        this.menupanel = menupanel;
        this.type = type;
        if (data == null)
        {
            // With no data, types 1 and 3 show a placeholder caption, and any other type hides the
            // slot.
            if (type == 1)
            {
                TipLabel.text = "创建队伍";
                this.gameObject.SetActive(true);
            }
            else if (type == 3)
            {
                TipLabel.text = "邀请组队";
                this.gameObject.SetActive(true);
            }
            else
            {
                this.gameObject.SetActive(false);
            }
            NoTeam.SetActive(true);
            HaveTeam.SetActive(false);
        }
        else
        {
            this.gameObject.SetActive(true);
            Init();
        }
    }

    private void Init()
    {
        int gender = (int)data["genders"];

        int jobid = (int)data["jobs"];

        int tempjobid = jobid;

        // A job id above 99999 marks an offline member, and only its low three digits are used for
        // the icon. For example, 100101 gives off 100 and tempjobid 101, drawn as cha_fa in black,
        // while 101 itself is drawn in white.
        int off = jobid / 1000;
        if (jobid > 99999)
        {
            tempjobid = jobid - off * 1000;
        }

        // Job ids other than 100, 101 and 102 leave the icon sprite unchanged.
        switch (tempjobid)
        {
            case 100:
                IcoSprite.spriteName = "cha_zhan";
                break;
            case 101:
                IcoSprite.spriteName = "cha_fa";
                break;
            case 102:
                IcoSprite.spriteName = "cha_dao";
                break;
        }

        RealName = (string)data["name"];

        // The state string feeds Transfer_Captain, which refuses offline members.
        if (jobid > 99999)
        {
            IcoSprite.color = Color.black;
            state = "离线";
        }
        else
        {
            IcoSprite.color = Color.white;
            state = "在线";
        }

        NameLabel.text = Global.GetNameNOAreaCode(RealName);

        if (TeamSystemUtil.CheckIsLeader(RealName))
        {
            LeaderMark.SetActive(true);
        }
        else
        {
            LeaderMark.SetActive(false);
        }

        NoTeam.SetActive(false);
        HaveTeam.SetActive(true);
    }

    public override void Requestor(FullShieldWindowMsg menu)
    {
        switch (menu.submenu)
        {
            case "移交队长":
                TeamSystemUtil.Transfer_Captain(state,RealName);
                menupanel.Close();
                break;
            case "踢出队伍":
                TeamSystemUtil.Kick_Out(RealName);
                menupanel.Close();
                break;
            case "解散队伍":
                // Disbanding is sent as LeaveGroup, and only when the player leads.
                if (TeamSystemUtil.CheckIsLeader(string.Empty))
                {
                    Global.mInterClient.LeaveGroup();
                }
                else
                {
                    Global.Alert("队长才能解散队伍");
                }
                menupanel.Close();
                break;
            case "离开队伍":
                Global.mInterClient.LeaveGroup();
                menupanel.Close();
                break;
        }
    }

    void OnDestroy()
    {
        // Empties the dictionary itself, not just this field, so any other holder of the same
        // dictionary also sees it empty.
        if (data != null)
        {
            data.Clear();
        }
        data = null;
        menupanel = null;
    }
}
