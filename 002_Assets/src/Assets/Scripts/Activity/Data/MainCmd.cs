/// <summary>The server's NPC talk window message (its text reply to an icon talk).</summary>
public enum MainCmd
{
    MSG_NPC_WINDOW_TALK = Cmd_s2c.cResNpcTalk,
}
