/// <summary>
/// The game's named numbers, by what they name: a ghost's action, gender, job and kind as the server numbers them,
/// lua window and talk ids, friend states, guild titles, and the UI's own events (20101 on).
/// </summary>
public class AppMsgName
{
    public enum Action { AN_STAND = 0, AN_CLIENTLUA = 99 }
    public enum Char_Gender { CG_BOY = Global.GENDER_MALE, CG_GIRL = Global.GENDER_FEMALE }
    public enum Char_Job { CJ_WARRIOR = Global.JOB_WARRIOR, CJ_MASTER = Global.JOB_MAGICOR, CJ_HUNTER = Global.JOB_TAOIST }
    public enum Entity { ET_PLAYER = InterMsg.InterGhost.GHOST_TYPE_PLAYER, ET_MONSTER = InterMsg.InterGhost.GHOST_TYPE_MONSTER, ET_MONSTER_NPC = InterMsg.InterGhost.GHOST_TYPE_NEUTRAL }
    public enum CommonLuaCode { Msg_C_S_Send_BossDropList = 110 }
    public enum LuaWindowID { COMMON_WINDOW = 10007 }
    public enum LuaTalkID { BOSS_AWARD = 20 }
    public enum Friend_State_Type_Name { FST_ENEMY = InterMsg.MessageHeadNumber.FRIENDS_DEFINE_TYPE.FRIENDS_TYPE_ENEMYLIST, FST_BLACK = InterMsg.MessageHeadNumber.FRIENDS_DEFINE_TYPE.FRIENDS_TYPE_BLACKLIST }
    public enum Guild_Title_Type { GT_GROUP_MANAGER = GameConstant.GUILD_MEMBER_SENIOR }
    public enum Msg_Action { MA_LEFT_BTN_UP = MouseEventDispatch.TYPE_LEFT_UP }
    public enum EventType { ON_TARGET_BOSS_ASCRIPTION_UPDATE = 20101 }
    public enum UI { AM_MOUSE_EVENT = LocalMsgType.Mouse_Click, AM_OPEN_CONFIRMWINDOW = 32879, AM_ADD_FRIEND_BY_CONTENT = LocalMsgType.ADDFRIEND, AM_UPDATE_RANKING_PLAYERSHOW = Cmd_s2c.cInfoPlayerMax }
}
