/// <summary>
/// The chat's, trade's and main screen's ids: the server's under the numbers InterClient dispatches them with (the
/// chat lines said on each channel: the name, VIP level and text that the main screen's chat reads);
/// the confirm window 32879; the panels' own events in the one range of the game's own events (20001 to 20074).
/// </summary>
public class Command
{
    public const int ReceiveTreadeMsg_Res = 16183;
    public const int S_C_MAP_ENTER = Cmd_s2c.cNotifyEnterMap;
    public const int S_C_ITEM_ADD = 16134;
    public const int S_C_BAG_RELOAD = Cmd_s2c.cInfoItemsChange;
    public const int S_C_EXP_CHANGE = Cmd_s2c.cNotifyExperience;
    public const int S_C_SKILL_ACTIVE = Cmd_s2c.cResNotifySkill;
    public const int S_C_KUNGFU_CHANGE = Cmd_s2c.cVisNotifyNGValue;
    public const int S_C_SAY_PRIVATE = Cmd_s2c.cResChatPrivate;
    public const int S_C_SAY_GUILD = Cmd_s2c.cReqGuildChat;
    public const int S_C_SAY_TEAM = Cmd_s2c.cResTeamChat;
    public const int S_C_SAY_COMMON = Cmd_s2c.cResTeamChatNormalChat;
    public const int S_C_SAY_HORN = Cmd_s2c.cResBuglet;
    public const int S_C_SAY_WORLD = 16208;
    public const int S_C_VOICE_STATE = 20001;
    public const int UIEvent_1 = LocalMsgType.INVITEJOINTEAM;
    public const int UIEvent_3 = LocalMsgType.ADDFRIEND;
    public const int UIEvent_12 = LocalMsgType.ADDCHANGITEMTIPS;
    public const int UIEvent_013 = LocalMsgType.Mouse_Click;
    public const int UIEvent_CheckActivity = LocalMsgType.ADDACTIVITYTIPS;
    public const int UIEvent_ConfirmWindowShow = 32879;
    public const int UIEvent_GetGPSLabel = 20007;
    public const int UIEvent_GetTipsMsg = 20008;
    public const int UIEvent_InfoBate = 20009;
    public const int UIEvent_NewActivityClose = LocalMsgType.CLOSEACTIVITYTIPS;
    public const int UIEvent_NewSkillOpen = 20011;
}
