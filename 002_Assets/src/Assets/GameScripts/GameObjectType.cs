/// <summary>
/// What a map object is (its ghost type), as the InterGhost constants number them.
/// </summary>
public class GameObjectType
{
    public const int GO_NPC = InterMsg.InterGhost.GHOST_TYPE_NPC;
    public const int GO_PLAYER = InterMsg.InterGhost.GHOST_TYPE_PLAYER;
    public const int GO_MONSTER = InterMsg.InterGhost.GHOST_TYPE_MONSTER;
    public const int GO_ITEM = InterMsg.InterGhost.GHOST_TYPE_MAP_ITEM;
    public const int GO_SLAVE = InterMsg.InterGhost.GHOST_TYPE_SLAVE;
    public const int GO_TRAP = 506;
    public const int GO_PLANT = InterMsg.InterGhost.GHOST_TYPE_PLANT;
    public const int GO_EVENT_EFFECT = 508;
    public const int GO_MAIN_PLAYER = InterMsg.InterGhost.GHOST_TYPE_THIS;
}
