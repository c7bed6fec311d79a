/// <summary>
/// The game's settings: the servers (the start sets them; 127.0.0.1 unless told otherwise), the asset paths,
/// the sign key, and the version switches.
/// </summary>
public class config
{
    public static string serverIP = "127.0.0.1";
    public static string TestserverIP = string.Empty;
    public static string defaultIP = "127.0.0.1";
    /// <summary>Where the chat lines are posted (the game named a fixed address; here this machine).</summary>
    public static string chatServer = "127.0.0.1";
    public static string serverkey = string.Empty;

    public static string APP_Path = string.Empty;
    public static string ASSERT_PATH = string.Empty;
    public static string AF_PATH = string.Empty;
    public static string INTER_ASSET_PATH = string.Empty;
    public static string DATA_PATH = string.Empty;
    public static string ICON_PATH = string.Empty;
    public static string PlatAsset = string.Empty;
    public static string TextureFormatMode = string.Empty;

    public static bool SongShen;
}
