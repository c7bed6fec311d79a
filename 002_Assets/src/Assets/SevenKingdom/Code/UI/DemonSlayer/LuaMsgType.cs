/// <summary>
/// The talk ids of the slayer-title lua system's requests.
/// </summary>
public class LuaMsgType
{
    public const int ZJ_VIEW = 101;
    public const int ZJLQ_REQUEST = 102;
    public const int ZJSX_REQUEST = 103;
    public const int ZJJX_REQUEST = 104;
    public const int ZJJZ_REQUEST = 105;
    public const int GMRW_REQUEST = 106;
    public const int ZC_SLAYERTITLE_VIEW = 107;
    public const int ZC_SLAYERTITLE_UPGRADE = 108;
}
