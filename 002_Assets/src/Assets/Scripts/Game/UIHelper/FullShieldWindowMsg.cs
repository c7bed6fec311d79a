/// <summary>
/// What opens the full-screen "afmenu" window: the menu, its sub-menu and a parameter for the panel.
/// </summary>
public class FullShieldWindowMsg
{
    public string menu;
    public string submenu;
    public object param;

    public FullShieldWindowMsg(string menu, string submenu = null, object param = null)
    {
        this.menu = menu;
        this.submenu = submenu;
        this.param = param;
    }
}
