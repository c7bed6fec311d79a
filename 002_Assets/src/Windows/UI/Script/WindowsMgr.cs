/// <summary>The older panels' way to open a panel by name: it hands on to the UI manager.</summary>
public class WindowsMgr
{
    public static WindowsMgr minstance = new WindowsMgr();

    public void Open(string name, object param = null)
    {
        UIManager.GetInstance().OpenCommon(name, param);
    }
}
