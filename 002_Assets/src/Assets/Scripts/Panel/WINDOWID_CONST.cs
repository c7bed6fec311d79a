/// <summary>The mall's lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum WINDOWID_CONST
{
    WINDOWID_NEW_MALL = 18108,
}
