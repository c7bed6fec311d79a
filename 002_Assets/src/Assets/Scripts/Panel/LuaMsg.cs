/// <summary>The server's lua window message.</summary>
public enum LuaMsg
{
    COMMON_LUA_MESSAGE = 16406,
}
