/// <summary>
/// The talk ids of the guild lua system's replies.
/// </summary>
public class GuildDefine
{
    public const int MSG_S_C_UPDATE_GUILD_INFO = 1;
    public const int MSG_S_C_LIST_GUILD_MEMBER = 2;
    public const int MSG_S_C_UPDATE_GUILD_DONATION = 3;
    public const int MSG_S_C_GUILD_ATTR_LIST = 4;
}
