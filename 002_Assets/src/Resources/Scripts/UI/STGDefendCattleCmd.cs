/// <summary>The dungeons' information (only the server and the panel share it: numbered past the known ids).</summary>
public enum STGDefendCattleCmd
{
    SEND_FB_INFORMATION = 18301,
}
