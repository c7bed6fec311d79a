/// <summary>
/// The guild's replies and the lua replies under the numbers InterClient dispatches them with.
/// </summary>
public class UnifiedCmd
{
    public const int LMsgS2CListGuild = Cmd_s2c.cResGuildList2Fin;
    public const int LMsgS2CGetGuildInfo = Cmd_s2c.cResGetGuildInfo;
    public const int LMsgS2CGetGuildInfo2 = Cmd_s2c.cNotifyGuildName;
    public const int LMsgS2CListGuildMember = Cmd_s2c.cResGuildMemberList;
    public const int LMsgSCommonLuaMsg = Cmd_s2c.cCommonLuaMsgRes;
}
