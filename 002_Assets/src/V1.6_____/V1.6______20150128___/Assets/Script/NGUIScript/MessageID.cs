/// <summary>
/// Ids some panels listen on: the NPC window and the lua replies.
/// </summary>
public class MessageID
{
    public const int NpcTlak = Cmd_s2c.cResNpcTalk;
    public const int ActDataUpate = Cmd_s2c.cCommonLuaMsgRes;
}
