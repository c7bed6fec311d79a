/// <summary>The lua windows (window ids of the 16406 message) that the shop panels answer.</summary>
public enum LuaWin
{
    eLuaWindow_WNDShop = 10010,
}
