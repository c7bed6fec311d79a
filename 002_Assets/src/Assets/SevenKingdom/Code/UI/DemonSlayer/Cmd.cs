/// <summary>The server's lua window message.</summary>
public enum Cmd
{
    VMD_LUA_USER_MSG = 16406,
}
