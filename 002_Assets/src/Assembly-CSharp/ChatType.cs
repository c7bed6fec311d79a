/// <summary>
/// The chat's pages (CT_*) and channels.
/// </summary>
public class ChatType
{
    public const int CT_ALL = 0;
    public const int CT_WORLD = 1;
    public const int CT_GUILD = 2;
    public const int CT_GROUP = 3;
    public const int CT_PRIVATE = 4;
    public const int CT_HORN = 5;
    public const int CT_SYSTEM = 6;
    public const int CT_COMMON = 7;
    public const int Normal = 10;
    public const int World = 11;
    public const int Guild = 12;
    public const int Team = 13;
    public const int Private = 14;
    public const int Horn = 15;
}
