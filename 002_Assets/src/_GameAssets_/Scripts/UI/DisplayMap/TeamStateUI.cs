/// <summary>
/// The team button's states.
/// </summary>
public class TeamStateUI
{
    public const int EISS_HaveNone = 0;
    public const int EISS_HaveInvite = 1;
    public const int EISS_Leader = 2;
}
