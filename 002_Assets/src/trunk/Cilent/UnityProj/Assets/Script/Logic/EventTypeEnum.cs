/// <summary>
/// The level panel's own event.
/// </summary>
public class EventTypeEnum
{
    public const int InterResReady = 20020;
}
