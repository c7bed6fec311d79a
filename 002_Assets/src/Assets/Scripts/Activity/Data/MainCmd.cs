/// <summary>The server's lua window message.</summary>
public enum MainCmd
{
    MSG_NPC_WINDOW_TALK = 16406,
}
