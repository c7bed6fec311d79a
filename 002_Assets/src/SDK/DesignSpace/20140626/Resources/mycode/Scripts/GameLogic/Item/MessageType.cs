/// <summary>
/// The window opener's own event.
/// </summary>
public class MessageType
{
    public const int OPEN_WINDOW = 20033;
}
