/*
 * Guild request ids numbered 1 to 12 in declaration order, with no gaps or repeats; each entry is
 * a distinct integer, so a new entry needs an unused number such as 13.
 */
namespace GuildMsg
{
    /// <summary>The guild system's lua message ids (Global.SendLuaMsg("GuildMsg", id, ...)).</summary>
    public enum Progress
    {
        Msg_C2S_Guild_Add_Depot_Item = 1,
        Msg_C2S_Guild_Take_Depot_Item = 2,
        Msg_C2S_Guild_Open_Depot = 3,
        Msg_C2S_Guild_Close_Depocom = 4,
        Msg_C2S_Guild_Pop_Depot_Log = 5,
        Msg_C2S_Guild_Destroy = 6,
        Msg_C2S_Guild_Donate_Money = 7,
        Msg_C2S_Guild_Force_Enter = 8,
        Msg_C2S_Guild_Invite_Enter = 9,
        Msg_C2S_Guild_Level_Down = 10,
        Msg_C2S_Guild_Level_Up = 11,
        Msg_C2S_Guild_RequestGuildAttr = 12,
    }
}
