/// <summary>The discount shop's lua window id (of the 16406 message; numbered past the known ones).</summary>
public enum eDialogueWindowID
{
    eDialogueWindowID_XinFuLiBaoXiaoGou = 18103,
}
