/*
 * Server-selection panel. Start wires the click handlers, shows the recommended server passed to
 * Init and requests the server list. A good response fills serverListInfo, builds one left tab per
 * area and fills up to eight fixed right slots for the selected area. Picking a slot writes the
 * server's address, port and resource URL into Global and PlayerPrefs, then closes the menu and
 * sends CLOSE_SELECTSERVER. The recommended and last-server shortcuts send that message without
 * changing Global. curServerArea links tabs to slots and stays -1 until tabs are built.
 */
using UnityEngine;
using System.Collections.Generic;
using InterMsg;

public class SelectListPanel : CustomBehavior
{
	public GameObject leftItemPref;
	public UIGrid Grid;

	public GameObject left;

	public GameObject recWhole;
	public UILabel recLabel;

	public GameObject lastWhole;
	public UILabel lastLabel;

	public UITexture mLogo;

	private List<ServerArea> serverListInfo;

	private ServerData lastData;
	private ServerData recData;

	/// <summary>
	/// The right-hand lists are parallel: index i in each list belongs to the same slot.
	/// </summary>
	public List<GameObject> rightItems = new List<GameObject>(); //8个

	public List<UISprite> rightItemSprites = new List<UISprite>();
	public List<UILabel> rightStates = new List<UILabel>();
	public List<UISprite> rightStateSprites = new List<UISprite>();
	public List<UILabel> rightNames = new List<UILabel>();
	public List<UILabel> rightRoles = new List<UILabel>();
	public List<GameObject> rightNewTips = new List<GameObject>();

	public List<UILabel> rightTip2 = new List<UILabel>();

	/// <summary>
	/// Index of the selected area in serverListInfo. At -1, RefreshRightArea only hides every slot.
	/// </summary>
	private int curServerArea = -1;

	private List<GameObject> leftItems = new List<GameObject>();


	public override void Init (object param)
	{
		base.Init (param);

		TransformUtil.SetScale(transform,Global.uiFactor * UICamera.mainCamera.orthographicSize);
		ServerData ret = param as ServerData;
		// A param that is not ServerData leaves recData null, so Start hides the recommended
		// entry.
		if(ret != null) this.recData = ret;
	}

	// Use this for initialization
	void Start ()
	{
		foreach(GameObject rightItem in rightItems)
		{
			UIEventListener.Get(rightItem).onClick = OnRightItemClick;
		}

		UIEventListener.Get(recWhole).onClick = OnRecClick;
		UIEventListener.Get(lastWhole).onClick = OnLastClick;

		if(recData != null){
			recLabel.text = recData.name;
			recWhole.SetActive(true);
		}else{
			recWhole.SetActive(false);
		}

		// Within this class, this loading tip is hidden only in ServerListErrorProcess.
		Global.uiMsgReceive.ShowLoadingTip(100);
		FindServerList();
		mLogo.MakePixelPerfect();
		mLogo.transform.localScale = new Vector3(0.5f,0.5f,1);
		mLogo.transform.localPosition = new Vector3(-5f,284f,0);
	}

	void OnLastClick(GameObject obj)
	{
		closeThis(lastData);
	}

	void OnRecClick(GameObject obj)
	{
		closeThis(recData);
	}


	/// <summary>
	/// If the port text does not parse, TryParse sets Global.serverPort to 0. TestserverIP is
	/// cleared only after the close message has been sent.
	/// </summary>
	public void ChangeServer(ServerData serverData){
		Global.OpenCloseSound();
		Global.server = serverData.server;
		Global.serverIP = serverData.ip;
		int.TryParse(serverData.port, out Global.serverPort);
		InterSource.StaticData.MAINURL = Global.serverRes = serverData.res;
		Global.AFDebug("ChangeServer---> " + Global.serverRes);
		PlayerPrefs.SetString("server_id", serverData.id);
		PlayerPrefs.SetString("area_id", serverData.area_id);
		closeThis(serverData);
		config.TestserverIP = string.Empty;
	}

	void closeThis(ServerData serverData){
		UIManager.GetInstance().Close("afmenu");
		MsgDispatch.SendMsg(MsgID.CLOSE_SELECTSERVER, serverData);
	}

	/// <summary>
	/// Only the clicked tab is highlighted. Its position in leftItems equals its area index,
	/// because GenerateLeftArea adds tabs in area order.
	/// </summary>
	void OnLeftItemClick(GameObject obj)
	{
		foreach(GameObject go in leftItems){
			go.GetComponent<UISprite>().spriteName = "button off";
		}

		obj.GetComponent<UISprite>().spriteName = "button on";

		int idx = 0;
		for(idx = 0; idx < leftItems.Count; idx++){
			if(obj == leftItems[idx])break;
		}

		if(idx != leftItems.Count) {
			curServerArea = idx;
			RefreshRightArea();
		}


	}

	/// <summary>
	/// Slot position equals server index in the current area, so the third slot selects servers[2].
	/// On no match, idx equals the slot count and every sprite gets the unselected name.
	/// </summary>
	void OnRightItemClick(GameObject obj)
	{
		int idx = 0;
		for(idx = 0; idx < rightItems.Count; idx++){
			if(obj == rightItems[idx])break;
		}

		if(idx != rightItems.Count) {
			ServerData data = serverListInfo[curServerArea].servers[idx];
			ChangeServer(data);

		}

		for(int a=0;a<rightItemSprites.Count;a++)
		{
			if(idx==a)
			{
				rightItemSprites[a].spriteName = "button_4";
			}else{
				rightItemSprites[a].spriteName = "button_5";
			}
		}
	}

	void FindServerList()
	{
		//url,uid,completeProcess,errorProcess
		StartCoroutine( LoginController.FindServerInfo("getServerList", null,
		                                               DealServerListResponse,ServerListErrorProcess));
	}

	/// <summary>
	/// Runs after a good list response. The last-server shortcut is filled only when a saved
	/// lastserver_id matches a server in the new list. With no saved id, the shortcut keeps its
	/// scene state. Then the tabs and slots are built.
	/// </summary>
	void GenerateServers()
	{
		//current
		if(PlayerPrefs.HasKey("lastserver_id"))
		{
			string lastserID = PlayerPrefs.GetString("lastserver_id");
			ServerData lastserver = FindServer(lastserID);
			if(lastserver != null){

				lastLabel.text = lastserver.name;
				lastWhole.SetActive(true);
				this.lastData = lastserver;
			}else{
				lastWhole.SetActive(false);
				this.lastData = null;
			}
		}


		//left
		GenerateLeftArea();

		//right
		RefreshRightArea();

	}

	/// <summary>
	/// Searches every area in order and returns the first server with a matching id, or null.
	/// </summary>
	ServerData FindServer(string serverid)
	{
		for(int i = 0; i < serverListInfo.Count; i++){
			for(int j = 0; j < serverListInfo[i].servers.Length; j++){
				if(serverListInfo[i].servers[j].id == serverid){
					return serverListInfo[i].servers[j];
				}
			}
		}

		return null;
	}

	void GenerateLeftArea()
	{
		// An empty list builds no tabs and leaves curServerArea at -1.
		if(serverListInfo.Count > 0){
			curServerArea = 0;

			for(int i = 0; i < serverListInfo.Count; i++){
				GameObject item = GameObject.Instantiate(leftItemPref) as GameObject;
				leftItems.Add(item);

				item.SetActive(true);
				item.GetComponentInChildren<UILabel>().text = serverListInfo[i].navName;
				item.transform.parent = Grid.transform;
				item.transform.localScale = Vector3.one;
				item.GetComponent<UISprite>().spriteName = "button off";

				UIEventListener.Get(item).onClick = OnLeftItemClick;
			}

			// The first tab is highlighted to match curServerArea 0.
			leftItems[0].GetComponent<UISprite>().spriteName = "button on";
			Grid.repositionNow = true;
		}
	}

	void RefreshRightArea()
	{
		for(int i = 0; i < rightItems.Count; i++){
			rightItems[i].SetActive(false);
		}

		if(curServerArea>-1)
		{
			ServerData[] servers = serverListInfo[curServerArea].servers;
			// Shows at most eight slots. An area with 11 servers shows the first 8. An area with 3
			// shows three, and the other five stay hidden from the loop above.
			for(int i = 0; i < servers.Length && i < 8; i++){
				if(i < serverListInfo[curServerArea].servers.Length)
				{
					rightItems[i].SetActive(true);
					rightNames[i].text = servers[i].name;

					rightStates[i].text  = servers[i].state;
					int val = 0;
					// The role label shows only when the text parses to a number above zero. "0",
					// an empty string or non-numeric text hides it.
					if(int.TryParse(servers[i].role, out val)){   //角色等级(+(暂无角色))
						if(val > 0){
							rightRoles[i].gameObject.SetActive(true);
							rightRoles[i].text = servers[i].role;
						}else{
							rightRoles[i].gameObject.SetActive(false);
							rightRoles[i].text = string.Empty;
						}
					}else{
						rightRoles[i].gameObject.SetActive(false);
						rightRoles[i].text = string.Empty;
					}

					// Each of the four recognised state texts gets its own sprite and a two-line
					// vertical caption. Any other text is shown as a white label, with the sprite
					// and caption hidden.
					rightStates[i].gameObject.SetActive(false);
					rightStateSprites[i].gameObject.SetActive(true);
					if (rightStates[i].text == "爆满") {
						rightStateSprites[i].spriteName="select_3";
						rightTip2[i].text= "爆\n满";
					}else if (rightStates[i].text == "正常") {
						rightStateSprites[i].spriteName="select_5";
						rightTip2[i].text= "正\n常";
					}else if (rightStates[i].text == "拥挤") {
						rightStateSprites[i].spriteName="select_1";
						rightTip2[i].text= "拥\n挤";
					}else if (rightStates[i].text == "维护") {
						rightStateSprites[i].spriteName="select_4";
						rightTip2[i].text= "维\n护";
					}else{
						rightStates[i].color = Color.white;
						rightStates[i].gameObject.SetActive(true);
						rightStateSprites[i].gameObject.SetActive(false);
						rightTip2[i].gameObject.SetActive(false);
					}

					// The tip object shows only when recommend is exactly "1".
					if(servers[i].recommend == "1"){
						rightNewTips[i].SetActive(true);
					}else{
						rightNewTips[i].SetActive(false);
					}

				}else{
					rightItems[i].SetActive(false);
				}
			}
		}
	}

	/// <summary>
	/// Returns true only when the request succeeded and parsing gave a non-null list. Otherwise the
	/// panel is left untouched.
	/// </summary>
	bool DealServerListResponse(bool response, byte[] bytes)
	{
		if(response)
		{
			List<ServerArea> infor = LoginController.ParseServerArea(bytes);
			if(infor!=null)
			{
				serverListInfo = infor;
				GenerateServers();
				return true;
			}
			else{
				return false;
			}
		}
		return false;
	}

	/// <summary>
	/// Code 0 only hides the loading tip. Code -1 also raises a Type 102 tip popup. Code -2 closes
	/// selectserver and sends CONNECT_RESPONSE with null. Any other code just hides the loading
	/// tip.
	/// </summary>
	void ServerListErrorProcess(int retCode)
	{
		if(retCode==0)
		{
			;
		}
		else if(retCode==-1)
		{
			UnusualTipParam param;
			param = new UnusualTipParam();
			param.Type=102;
			param.Tips="读取服务器失败，请检查网络！";
			MsgDispatch.SendMsg(MsgID.UNUSUALTIP_SHOW, param);

		}
		else if(retCode==-2)
		{
			SendConnectFailed();
		}
		Global.uiMsgReceive.HideLoadingTip();
	}

	void SendConnectFailed()
	{
		UIManager.GetInstance().Close("selectserver");
		MsgDispatch.SendMsg(MsgID.CONNECT_RESPONSE, null);
	}
}
