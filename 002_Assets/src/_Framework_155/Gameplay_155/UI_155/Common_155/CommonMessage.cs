/// <summary>
/// The page panels' own events.
/// </summary>
public class CommonMessage
{
    public const int PageMoveLeft = 20001;
    public const int PageMoveRight = 20002;
    public const int PageMoveUp = 20003;
    public const int PageMoveDown = 20004;
}
