/// <summary>The royal city rewards' lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum E_NPCWINDOWID
{
    E_NPCWIN_MISC = 18106,
}
