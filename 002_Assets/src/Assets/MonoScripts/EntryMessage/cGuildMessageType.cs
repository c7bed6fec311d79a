/// <summary>
/// The kind of a guild chat line: 0 a member's line, a system notice, or both.
/// </summary>
public class cGuildMessageType
{
    public const int cGMT_System = 1;
    public const int cGMT_GroupAndSys = 2;
}
