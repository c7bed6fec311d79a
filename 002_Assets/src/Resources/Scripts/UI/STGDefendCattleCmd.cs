/// <summary>The dungeons' information: the server's lua replies (their window, talk and body), as InterClient dispatches them.</summary>
public enum STGDefendCattleCmd
{
    SEND_FB_INFORMATION = Cmd_s2c.cCommonLuaMsgRes,
}
