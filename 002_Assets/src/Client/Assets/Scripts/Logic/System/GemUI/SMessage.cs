namespace Scenario
{
    /// <summary>The server's messages that the scenario's panels hear.</summary>
    public class SMessage
    {
        /// <summary>
        /// Values must match the ids the server sends; only the NPC shop id is listed.
        /// </summary>
        public enum MessageID
        {
            MSG_NPC_SHOP = 16406,
        }
    }
}
