/// <summary>
/// The request for the game's parameters, sent once the connection is made.
/// </summary>
public class Cmd_sGameConfig
{
    public const int cGetGameParam = 17901;
}
