/// <summary>
/// What a confirm window shows and does: sent to the window (MsgDispatch 32879), which calls clickbutton
/// with true (enter) or false (close). With needSelelctTipControl, a "do not ask again" choice is kept under selectKey.
/// </summary>
public class ConfirmWindowParam
{
    public string text = string.Empty;
    public string windowTitle = string.Empty;
    public string enterTitle = string.Empty;
    public string closeTitle = string.Empty;
    public ConfirmWindow.OKorCancle clickbutton;
    public UnityEngine.GameObject attach;
    public ConfirmWindow.OKorCancle buttonevent1;
    public ConfirmWindow.OKorCancle buttonevent2;
    public bool needSelelctTipControl;
    public string selectKey = string.Empty;
    public bool oneButton;
}
