/// <summary>
/// An icon id as the name of its sprite or texture.
/// </summary>
public class ToolsID2String
{
    public static string tran(int iconID)
    {
        return iconID.ToString();
    }
}
