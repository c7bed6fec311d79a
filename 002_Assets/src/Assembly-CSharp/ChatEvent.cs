/// <summary>
/// The chat's channel events: the channels the chat window sends on, numbered as its pages (ChatType).
/// </summary>
public class ChatEvent
{
    public const int EVENT_NORMAL = 1;
    public const int EVENT_WORLD = 4;
    public const int EVENT_GUILD = 3;
    public const int EVENT_GROUP = 2;
    public const int EVENT_PRIVATELY = 0;
    public const int EVENT_HORN = 5;
}
