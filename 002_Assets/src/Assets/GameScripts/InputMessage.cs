/// <summary>
/// The character's and the input's own events.
/// </summary>
public class InputMessage
{
    public const int AUTO_ADD_HP = 20016;
    public const int CHARACTER_DO_ATTACK = 20017;
    public const int CHARACTER_DO_DIE = 20018;
    public const int CHARACTER_DO_IDLE = 20019;
    public const int CHARACTER_DO_MAGIC = 20020;
    public const int CHARACTER_DO_RUN = 20021;
    public const int CHARACTER_DO_WALK = 20022;
    public const int CHARACTER_HPMP_CHANGE = 20023;
    public const int GET_RING_BUFF = 20024;
    public const int MAIN_PLAYER_DIE = 20025;
    public const int MAP_MEET_NPC = 20026;
    public const int MENU_FRIEND = 20027;
    public const int MSG_RELIVE_OVER = 20028;
    public const int MSG_REQUEST_OPTION = 20029;
    public const int MSG_ROLE_LEVEL = 20030;
    public const int MSG_SCENE_CHANGE_STATR = 20031;
    public const int callUI_Cross_AutoFind_RoadMap = 20032;
}
