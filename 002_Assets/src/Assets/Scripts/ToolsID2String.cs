/// <summary>
/// An icon id as the name of its sprite or texture.
/// </summary>
public static class ToolsID2String
{
    public static string tran(this int iconID)
    {
        return iconID.ToString();
    }
}
