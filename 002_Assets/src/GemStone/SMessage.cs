namespace GemStoneMsg
{
    /// <summary>The gem panel's talk ids in its lua window.</summary>
    public class SMessage
    {
        public enum MessageID
        {
            MSG_S_C_GEM_STONE_SHOP_TYPE = 1,
            MSG_S_C_GEM_STONE_POS_EXP = 2,
            MSG_S_C_GEM_STONE_RESULT = 3,
        }
    }
}
