/// <summary>The function buttons: the pages a menu opens on (the skill menu's shortcut page).</summary>
public class FuncButton
{
    public enum DefaultEnum
    {
        TYPE_DEFAULT = 0,
        TYPE_SHORTCUT = 1,
    }
}
