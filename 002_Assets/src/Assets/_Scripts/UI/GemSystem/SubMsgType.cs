/// <summary>
/// The talk ids of the gem-stone lua system's requests.
/// </summary>
public class SubMsgType
{
    public const int C_S_Gem_Stone = 100;
    public const int C_S_Gem_Stone_Set = 101;
    public const int C_S_Gem_Stone_Exp = 102;
    public const int C_S_Devour_Gem_Stone = 103;
}
