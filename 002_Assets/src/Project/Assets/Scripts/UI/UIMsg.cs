/// <summary>The server's lua window message.</summary>
public class UIMsg
{
    public enum E_MSG
    {
        openLuaWnd = 16406,
    }
}
