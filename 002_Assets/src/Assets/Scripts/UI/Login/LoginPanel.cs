using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The "login" panel: the server to enter (from the server list: the last one, or the one the server list panel chose) and the enter
/// button, which connects to it (LoginMessage.CONNECT_TO_SERVER). Its view ships as this script (the panel
/// table names it). AutoEnter presses the button once the server list has answered (the start's --enter: no input device here).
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
        StartCoroutine(LoginController.FindServerInfo("getServerList", null, OnServerList, OnServerListDone));
    }

    /// <summary>The server list: the last server entered, else the recommended one, else the first.</summary>
    bool OnServerList(bool response, byte[] bytes)
    {
        List<ServerArea> areas = LoginController.ParseServerArea(bytes);
        if (areas == null)
        {
            return false;
        }
        ServerData chosen = null;
        foreach (ServerArea area in areas)
        {
            foreach (ServerData server in area.servers)
            {
                if (server.id == PlayerPrefs.GetString("server_id") || (chosen == null && server.recommend == "1"))
                {
                    chosen = server;
                }
            }
        }
        if (chosen == null && areas.Count > 0 && areas[0].servers.Length > 0)
        {
            chosen = areas[0].servers[0];
        }
        if (chosen != null)
        {
            Global.server = chosen.server;
            Global.serverIP = chosen.ip;
            int.TryParse(chosen.port, out Global.serverPort);
            InterSource.StaticData.MAINURL = Global.serverRes = chosen.res;
            DisplayMap.mServerId = chosen.id;
            DisplayMap.mGameArea = chosen.gamearea;
            OnServerSelected(chosen);
        }
        return true;
    }

    /// <summary>The list's end (0, or -1 when no server answered, -2 when it could not be read): the enter
    /// button is pressed now under --enter.</summary>
    void OnServerListDone(int retCode)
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

    /// <summary>The server list panel chose a server (or the list answered): the list closes, the name shows.</summary>
    void OnServerSelected(object param)
    {
        UIManager.GetInstance().Close("selectserver");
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
