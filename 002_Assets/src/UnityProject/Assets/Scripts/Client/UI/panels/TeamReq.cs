/*
 * Join-request dialog whose param is the applicant's name. The name is shown in the message and
 * passed to AgreeJoinGroup on accept, and either button closes teamreqpanel.
 */
using UnityEngine;
using ZalvaNo;

/// <summary>
/// 申请加入 界面
/// </summary>
public class TeamReq : AFUI
{
    public UILabel NAME;
    private string charname = string.Empty;
    public override void AFUIInit(object param)
    {
        setData(param);
    }
    public void setData(object data)
    {
        // param must be a string; it is kept for the agree call.
        charname = (string)data;
        NAME.text = "[ff9600]玩家[-] [00ff00]" + charname + "[-] \n[ff9600]申请加入你的队伍[-]";
    }

    public void AgreeJoinGroup()
    {
        Global.mInterClient.AgreeJoinGroup(charname);
        UIManager.GetInstance().Close("teamreqpanel");
    }

    public void CancelJoinGroup()
    {
        UIManager.GetInstance().Close("teamreqpanel");
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
