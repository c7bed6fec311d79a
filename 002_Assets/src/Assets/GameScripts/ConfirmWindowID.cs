/// <summary>
/// The crime confirm window's own event.
/// </summary>
public class ConfirmWindowID
{
    public const int CRIME = 20035;
}
