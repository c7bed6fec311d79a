/// <summary>
/// What opens the full-screen "afmenu" window: the menu, its sub-menu, a parameter for the panel, and how
/// the window shows it (the menu file, by default "menu").
/// </summary>
public class FullShieldWindowMsg
{
    public string menu;
    public string submenu;
    public object param;
    public FullShieldOption option = new FullShieldOption();
    public System.Action closeCallack;

    public FullShieldWindowMsg(string menu, string submenu = null, object param = null, string jsonFileName = null)
    {
        this.menu = menu;
        this.submenu = submenu;
        this.param = param;
        if (jsonFileName != null)
        {
            option.jsonFileName = jsonFileName;
        }
    }
}
