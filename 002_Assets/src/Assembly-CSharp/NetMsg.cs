/// <summary>
/// The chat replies under the numbers InterClient dispatches them with (the request's id plus one), and the disconnect.
/// </summary>
public class NetMsg
{
    public const int MSG_PRIVATELY_RES = 12561;
    public const int MSG_GUILD_CHAT_RES = 12577;
    public const int MSG_GROUP_CHAT_RES = 12593;
    public const int MSG_NORMAL_CHAT_RES = 12609;
    public const int MSG_HORN_CHAT_RES = 12625;
    public const int MSG_WORLD_CHAT_RES = 12641;
    public const int MSG_DISCONNECT = 20022;
}
