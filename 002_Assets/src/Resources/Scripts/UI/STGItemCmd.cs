/// <summary>An item changed (16134, as Command.S_C_ITEM_ADD).</summary>
public enum STGItemCmd
{
    ITEM_CHANGE_RES = 16134,
}
