/// <summary>
/// The red-dot notices' kinds.
/// </summary>
public class NoticeType
{
    public const int Chat = 1;
}
