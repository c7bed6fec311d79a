public partial class Item
{
    /// <summary>The item messages the panels hear: an item changed (16134, as Command.S_C_ITEM_ADD).</summary>
    public class SMessage
    {
        public enum MessageID
        {
            MSG_ITEMCHANGE = 16134,
        }
    }
}
