/// <summary>
/// The ids the team, bag and NPC panels listen on: the server's under the numbers InterClient dispatches them with;
/// the panels' own events in the one range of the game's own events (20001 to 20074).
/// </summary>
public class Agent
{
    public const int MSG_NPC_TALK = Cmd_s2c.cResNpcTalk;
    public const int MSG_ITEM_CHANG = 16134;
    public const int MSG_GROUP_INFO_CHANGE = 16163;
    public const int MSG_GROUP_STATE = 16164;
    public const int MSG_SEND_STRING = 20018;
    public const int MSG_REQUEST_DROPITEM_ICON_IMAGE = 20019;
}
