/// <summary>
/// The confirm window (32879), the NPC window and the lua replies.
/// </summary>
public class MsgId
{
    public const int ConfirmWindow = 32879;
    public const int IconChatWindow = Cmd_s2c.cResNpcTalk;
    public const int ProcessMsg = Cmd_s2c.cCommonLuaMsgRes;
}
