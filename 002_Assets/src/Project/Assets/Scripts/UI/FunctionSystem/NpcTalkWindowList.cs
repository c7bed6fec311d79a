/// <summary>The refining panel's lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum NpcTalkWindowList
{
    JingLian = 18110,
}
