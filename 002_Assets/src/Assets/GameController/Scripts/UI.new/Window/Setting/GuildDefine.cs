/// <summary>
/// The talk ids of the guild lua system's replies: the donation is the 7 the hub reads it from; the others, which
/// nothing else names, are numbered apart from the hub's invite (4), join result (5) and donation (7).
/// </summary>
public class GuildDefine
{
    public const int MSG_S_C_UPDATE_GUILD_INFO = 1;
    public const int MSG_S_C_LIST_GUILD_MEMBER = 2;
    public const int MSG_S_C_UPDATE_GUILD_DONATION = 7;
    public const int MSG_S_C_GUILD_ATTR_LIST = 8;
}
