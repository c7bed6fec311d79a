/// <summary>The shortcut bar: what a shortcut holds (the kinds the skill wheel saves: LocalMsgType.SKILLPANEL, EQUIPPANEL).</summary>
public class ShortCutBar
{
    public enum ShortCutType
    {
        NONE = 0,
        SKILL = LocalMsgType.SKILLPANEL,
        ITEM = LocalMsgType.EQUIPPANEL,
    }
}
