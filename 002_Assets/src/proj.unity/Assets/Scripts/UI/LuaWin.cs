/// <summary>The lua windows (window ids of the 16406 message) that the shop panels answer: only the server and they share
/// it, so numbered past the known ids (10010 is the daily dungeons').</summary>
public enum LuaWin
{
    eLuaWindow_WNDShop = 18113,
}
