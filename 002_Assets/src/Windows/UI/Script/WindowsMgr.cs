/// <summary>The older panels' way to open a panel by name: it hands on to the UI manager.</summary>
public class WindowsMgr
{
    public static WindowsMgr minstance = new WindowsMgr();

    /// <summary>The panel it opened last.</summary>
    public string curPanel = string.Empty;

    public void Open(string name, object param = null)
    {
        curPanel = name;
        UIManager.GetInstance().OpenCommon(name, param);
    }
}
