/// <summary>
/// The character's and the input's own events.
/// </summary>
public class InputMessage
{
    public const int AUTO_ADD_HP = 20044;
    public const int CHARACTER_DO_ATTACK = 20045;
    public const int CHARACTER_DO_DIE = 20046;
    public const int CHARACTER_DO_IDLE = 20047;
    public const int CHARACTER_DO_MAGIC = 20048;
    public const int CHARACTER_DO_RUN = 20049;
    public const int CHARACTER_DO_WALK = 20050;
    public const int CHARACTER_HPMP_CHANGE = 20051;
    public const int GET_RING_BUFF = 20052;
    /// <summary>The main player died (its free relives): the UI hub shows the revive panel (LocalMsgType.SHOWRELIVEPANEL).</summary>
    public const int MAIN_PLAYER_DIE = LocalMsgType.SHOWRELIVEPANEL;
    public const int MAP_MEET_NPC = 20053;
    public const int MENU_FRIEND = 20054;
    /// <summary>The main player is alive again: the UI hub closes the revive panel (LocalMsgType.QUITRELIVEPANEL).</summary>
    public const int MSG_RELIVE_OVER = LocalMsgType.QUITRELIVEPANEL;
    public const int MSG_REQUEST_OPTION = 20056;
    public const int MSG_ROLE_LEVEL = 20057;
    public const int MSG_SCENE_CHANGE_STATR = 20058;
    public const int callUI_Cross_AutoFind_RoadMap = 20059;
}
