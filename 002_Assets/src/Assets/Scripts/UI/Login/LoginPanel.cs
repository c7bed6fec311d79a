using UnityEngine;
using ZalvaNo;

/// <summary>
/// The "login" panel: the server to enter (the last one, or the one the server list chose) and the enter
/// button, which connects to it (LoginMessage.CONNECT_TO_SERVER). Its view ships as this script (the panel
/// table names it). AutoEnter presses the button when the panel opens (the start's --enter: no input device here).
/// </summary>
public class LoginPanel : AFUI
{
    public static bool AutoEnter;

    public UILabel mServerName;

    public override void AFUIInit(object param)
    {
        MsgDispatch.AddListener(InterMsg.MsgID.CLOSE_SELECTSERVER, OnServerSelected);
        if (mServerName != null)
        {
            mServerName.text = Global.server;
        }
    }

    void Start()
    {
        if (AutoEnter)
        {
            OnEnterClick();
        }
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(InterMsg.MsgID.CLOSE_SELECTSERVER, OnServerSelected);
    }

    void OnServerSelected(object param)
    {
        if (mServerName != null)
        {
            mServerName.text = Global.server;
        }
    }

    /// <summary>The enter button.</summary>
    public void OnEnterClick()
    {
        Global.OpenCloseSound();
        MsgDispatch.SendMsg(LoginMessage.CONNECT_TO_SERVER, null);
    }
}
