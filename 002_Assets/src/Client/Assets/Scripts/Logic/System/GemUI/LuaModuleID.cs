/// <summary>Lua window ids (of the 16406 message): the shop's is the 10006 its replies come in; the gem panel's is
/// numbered past the known ones.</summary>
public enum LuaModuleID
{
    LUA_MODULE_SHOP_ID = 10006,
    LUA_MOUDLE_GEM_UI_PANEL_ID = 18111,
}
