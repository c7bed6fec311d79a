/// <summary>
/// The confirm window (32879), the guild's replies, and the tower's talk ids.
/// </summary>
public class MSG
{
    public const int MSG_CONFIRM_WINDOW = 32879;
    public const int MSG_INTER_GUILD_INFO = Cmd_s2c.cResGetGuildInfo;
    public const int MSG_NOTIFY_APPLY_GUILD = Cmd_s2c.cResGetGuildApplyList;
    public const int MSG_TONGTIANTA_VIEW = 1;
    public const int MSG_TONGTIANTA_RANK = 2;
}
