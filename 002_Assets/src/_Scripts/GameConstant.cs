/// <summary>
/// The map's pass levels (FREEPASS free to walk, PLAYERPASS a player stands there, CONNPASS a gate,
/// NOTPASS a wall), the guild titles as the server numbers them, and other shared numbers.
/// </summary>
public class GameConstant
{
    public const int FREEPASS = 0;
    public const int PLAYERPASS = 1;
    public const int CONNPASS = 2;
    public const int NOTPASS = 3;

    public const int GUILD_MEMBER_JUNIOR = 102;
    public const int GUILD_MEMBER_SENIOR = 103;
    public const int GUILD_MEMBER_PRESIDENT = 200;
    public const int GUILD_LEADER = 1000;

    public const int PLAYER_JOB_WARRIOR = Global.JOB_WARRIOR;
    public const int AT_CROSS = 105;
    public const int MAINCHAR_STATE_DEAD = 1;
}
