/// <summary>
/// The page panels' own events.
/// </summary>
public class CommonMessage
{
    public const int PageMoveLeft = 20012;
    public const int PageMoveRight = 20013;
    public const int PageMoveUp = 20014;
    public const int PageMoveDown = 20015;
}
