namespace Ares
{
    /// <summary>The "Ares" (war god) lua system's requests, numbered from 100 as the other systems' are.</summary>
    public enum EventType
    {
        INFO = 100,
        TIPS = 101,
        ACT = 102,
        CALL = 103,
        BUY = 104,
    }
}
