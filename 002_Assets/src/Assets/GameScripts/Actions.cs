/// <summary>
/// The display actions of a character.
/// </summary>
public class Actions
{
    public const int ACT_STAND = 0;
    public const int ACT_STAND_MOUNT = 1;
    public const int ACT_STAND_GRAY = 2;
    public const int ACT_RUN = 3;
    public const int ACT_RUN_MOUNT = 4;
    public const int ACT_DIE = 7;
}
