/// <summary>
/// The main system's events: the money change under the number InterClient dispatches it with, the ask window.
/// </summary>
public class MsgToSystem
{
    public enum EnumMsgToMainSystem { UI_RES_CHANGE = Cmd_s2c.cBasicCurrencyChange, UI_Sys_AskWindow = 20131 }
}
