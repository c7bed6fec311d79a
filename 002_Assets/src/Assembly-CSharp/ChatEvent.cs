/// <summary>
/// The chat's channel events.
/// </summary>
public class ChatEvent
{
    public const int EVENT_NORMAL = 0;
    public const int EVENT_WORLD = 1;
    public const int EVENT_GUILD = 2;
    public const int EVENT_GROUP = 3;
    public const int EVENT_PRIVATELY = 4;
    public const int EVENT_HORN = 5;
}
