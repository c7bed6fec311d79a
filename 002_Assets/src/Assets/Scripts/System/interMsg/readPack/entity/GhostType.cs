namespace InterMsg
{
    /// <summary>
    /// What a map ghost is (InterGhost.mType), as the InterGhost constants number them.
    /// </summary>
    public enum GhostType
    {
        TYPE_PLAYER = InterGhost.GHOST_TYPE_PLAYER,
        GT_MONSTER = InterGhost.GHOST_TYPE_MONSTER,
        GT_MAPITEM = InterGhost.GHOST_TYPE_MAP_ITEM,
    }
}
