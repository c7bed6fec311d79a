/// <summary>The map enter (16128).</summary>
public enum STGMapCmd
{
    SEND_MAP_ENTER = 16128,
}
