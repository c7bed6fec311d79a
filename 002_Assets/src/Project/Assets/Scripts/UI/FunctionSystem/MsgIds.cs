/// <summary>The server's lua window message.</summary>
public enum MsgIds
{
    NpcTalkWindow_Show = 16406,
}
