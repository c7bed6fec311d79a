/// <summary>
/// The confirm window (32879).
/// </summary>
public class EventID
{
    public const int OPEN_CONFIRM_WINDOW = 32879;
}
