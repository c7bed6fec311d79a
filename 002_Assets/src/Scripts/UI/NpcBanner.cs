/// <summary>The fund panel's lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum NpcBanner
{
    jiJinPingTaiGuanLi = 18105,
}
