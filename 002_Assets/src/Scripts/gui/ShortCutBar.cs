/// <summary>The shortcut bar: what a shortcut holds.</summary>
public class ShortCutBar
{
    public enum ShortCutType
    {
        NONE = 0,
        SKILL = 1,
        ITEM = 2,
    }
}
