/// <summary>
/// The forms' own events.
/// </summary>
public class FormID
{
    public const int COVER = 20067;
    public const int GAME_NAV = 20068;
}
