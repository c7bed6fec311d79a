/// <summary>
/// The game's own events (in the one range of the game's own events, 20001 to 20074): the function states, red points, the confirm window (32879), the NPC window.
/// </summary>
public class GameMsg
{
    public const int MSG_REFRESH_FUN_STATE = 20073;
    public const int MSG_UPDATE_REDPOINT = 20074;
    public const int MSG_SHOW_CONFIRM_WINOD = 32879;

    public enum MsgType { MSG_NPCTalkWindow = Cmd_s2c.cResNpcTalk, MSG_FunctionUpdated = 20123, MSG_SubmitFunctionUseSucceed = 20124, CloseNPCTask = 20125 }
}
