/// <summary>
/// The chat's pages (CT_*) and channels, numbered as Chat.ChanelStr names them (0 private, 1 nearby, 2 team,
/// 3 guild, 4 world, 5 horn, 6 system; the all page 8), the numbers the chat window sends and the bottom menu sets.
/// </summary>
public class ChatType
{
    public const int CT_ALL = 8;
    public const int CT_WORLD = 4;
    public const int CT_GUILD = 3;
    public const int CT_GROUP = 2;
    public const int CT_PRIVATE = 0;
    public const int CT_HORN = 5;
    public const int CT_SYSTEM = 6;
    public const int CT_COMMON = 1;
    public const int Normal = 1;
    public const int World = 4;
    public const int Guild = 3;
    public const int Team = 2;
    public const int Private = 0;
    public const int Horn = 5;
}
