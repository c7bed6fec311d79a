/*
 * Runs the login screen: it shows a background, fetches notices over HTTP, and walks the
 * game-server sequence of connect, authenticate, list characters and enter game. The message
 * handlers registered in OnEnable drive that sequence. Most stages send a request and arm an
 * 8-second connectTimeout, and the handler for the next message cancels it before going on. The
 * order is connectServer, Process_CONNECT, Connect, checkloadCompleted, checkLogin, ListCharacter,
 * Process_LIST_CHARACTER, userEntergame, processEnterOK, Process_ENTER_GAME. State is shared
 * through Global and DisplayMap (server address, login name, role id, client). Static helpers
 * fetch and parse the server list into ServerArea/ServerData, and BullentinData holds one notice.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text;
using System.Security.Cryptography;
using UnityEngine;
using ZalvaNo;
using LitJson;
using ZalvaNo.InterSource;

public class LoginController : MonoBehaviour
{
	/// <summary>
	/// Notice cache; openBullentin prunes it by time window and clears it when it is empty, and a
	/// successful game entry also clears it.
	/// </summary>
	public List<BullentinData> mBullentinDataList = new List<BullentinData>();

	/// <summary>
	/// Notice types handed to the panel as "type"; a notice is only shown from cache when both this
	/// and mBullentinDataList are non-empty.
	/// </summary>
	private Dictionary<string, string> mBullentinString = new Dictionary<string, string>();
	/// <summary>
	/// ggid to title pairs from the last notice fetch; it is cleared before each parse.
	/// </summary>
	private Dictionary<string, string> dataGgIDDic = new Dictionary<string, string>();

	public GameObject QQButton;
	public GameObject WeiChatButton;

	public GameObject mBg;
	public UITexture StaticBG;

	public GameObject NetworkObj;

	/// <summary>
	/// Last login name used by Connect, so that a change of account turns auto-login off.
	/// </summary>
	private string CurrentLoginName = string.Empty;

	//查询服务器列表返回消息处理函数
	public delegate bool ProcessOneServerResponse(bool response,byte[] bytes);

	//出错时消息处理函数
	public delegate void FindErrorProcess(int retCode);

	private Recieve m_Recieve;

	/// <summary>
	/// Character chosen in userEntergame; processEnterOK matches it against the character list, and
	/// auto-login reuses it.
	/// </summary>
	private string mCharacterName;

	private Int64 mRollID;

	/// <summary>
	/// Set while the notice panel is wanted; PostBullentinData only opens the panel if this is
	/// still true when the download ends.
	/// </summary>
	private bool ShowBullentin = false;

	/// <summary>
	/// Each subscription here is mirrored in OnDisable so a disabled controller stops receiving
	/// login messages.
	/// </summary>
	private void OnEnable()
	{
		MsgDispatch.AddListener (LoginMessage.LOGIN, checkLogin);
		MsgDispatch.AddListener (LoginMessage.LIST_CHARACTER, Process_LIST_CHARACTER);
		MsgDispatch.AddListener (LoginMessage.CONNECT, Process_CONNECT);
		MsgDispatch.AddListener (LoginMessage.ENTER_GAME, Process_ENTER_GAME);
		MsgDispatch.AddListener (LoginMessage.LOGIN_ENTER, userEntergame);
		MsgDispatch.AddListener (LoginMessage.LOGIN_BEGIN, processEnterOK);
		MsgDispatch.AddListener (LoginMessage.OPENBULLENTIN, openBullentin);
		MsgDispatch.AddListener (LoginMessage.CLOSEBULLENTIN, closeBullentin);
		MsgDispatch.AddListener (LoginMessage.CONNECT_TO_SERVER, connectServer);
		MsgDispatch.AddListener (LoginMessage.SHOWSTATICBG, ShowStaticBG);
		MsgDispatch.AddListener (LoginMessage.HIDESTATICBG, HideStaticBG);
		MsgDispatch.AddListener (LoginMessage.SDK_BULLENTIN_DATA, SDKBullentin);
	}

	private void OnDisable()
	{
		MsgDispatch.RemoveListener (LoginMessage.LOGIN, checkLogin);
		MsgDispatch.RemoveListener (LoginMessage.LIST_CHARACTER, Process_LIST_CHARACTER);
		MsgDispatch.RemoveListener (LoginMessage.CONNECT, Process_CONNECT);
		MsgDispatch.RemoveListener (LoginMessage.ENTER_GAME, Process_ENTER_GAME);
		MsgDispatch.RemoveListener (LoginMessage.LOGIN_ENTER, userEntergame);
		MsgDispatch.RemoveListener (LoginMessage.LOGIN_BEGIN, processEnterOK);
		MsgDispatch.RemoveListener (LoginMessage.OPENBULLENTIN, openBullentin);
		MsgDispatch.RemoveListener (LoginMessage.CLOSEBULLENTIN, closeBullentin);
		MsgDispatch.RemoveListener (LoginMessage.CONNECT_TO_SERVER, connectServer);
		MsgDispatch.RemoveListener (LoginMessage.SHOWSTATICBG, ShowStaticBG);
		MsgDispatch.RemoveListener (LoginMessage.HIDESTATICBG, HideStaticBG);
		MsgDispatch.RemoveListener (LoginMessage.SDK_BULLENTIN_DATA, SDKBullentin);
	}

	private void Awake()
	{
		// Runs before Start so the background is visible on the first frame.
		ShowStaticBG(null);
	}

	// Use this for initialization
	void Start ()
	{
		QQButton.SetActive (false);
		WeiChatButton.SetActive (false);
		m_Recieve   = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
	}

	/// <summary>
	/// Treated the same as a user request to open the notices.
	/// </summary>
	private void SDKBullentin(object param)
	{
		openBullentin	(null);
	}

	public void openBullentin(object param)
	{
		ShowBullentin = true;

		// Cached data is shown directly; otherwise both caches are reset and refetched, and the
		// fetch opens the panel itself.
		if (mBullentinDataList.Count > 0 && mBullentinString.Count > 0)
		{
			// 删除已过期的公告
			for(int i=mBullentinDataList.Count-1;i>=0;i--)
			{
				BullentinData bd = mBullentinDataList[i];
				
				DateTime startTime	= Convert.ToDateTime(bd.startTime);
				DateTime endTime	= Convert.ToDateTime(bd.endTime);
				DateTime dtNow		= DateTime.Now;  
				
				if((DateTime.Compare(startTime,dtNow)>0) || (DateTime.Compare(endTime,dtNow)<0))
				{
					mBullentinDataList.Remove(bd);
				}
			}

			Dictionary<string,object> parms = new Dictionary<string, object>();
			parms.Add("type",mBullentinString);
			parms.Add("content",mBullentinDataList);
						
			UIManager.GetInstance().OpenCommon("bullentinpanel",parms,null,null,false);
	
		}else
		{
			mBullentinDataList.Clear();
			mBullentinString.Clear();
			StartCoroutine(PostBullentinData());
		}
	}
	
	public void closeBullentin(object param)
	{
		// Clearing the flag also stops a fetch that is still running from opening the panel when
		// it finishes.
		StopCoroutine( PostBullentinData() );
		ShowBullentin = false;
		UIManager.GetInstance().Close("bullentinpanel");
	}

	private IEnumerator PostBullentinData ()
	{
		string channel = m_Recieve.getChannel();
		string operating = string.Empty;
		string platform  = string.Empty;
		string uid = m_Recieve.uid;
		
		string extra    = Recieve.GetSDKValue("SDK_LOGIN_EXTRA");
		
		// A channel such as "a_b" gives operating "a" and platform "b"; with no underscore both
		// stay empty.
		if(!string.IsNullOrEmpty(channel))
		{
			string [] aa = channel.Split('_');
			
			if (aa.Length > 1)
			{
				operating = aa[0];
				platform  = aa[1];
			}
		}
		
		WWWForm form = new WWWForm();
		
		form.AddField("operating",		operating);
		form.AddField("platform",		platform);
		form.AddField("uid",			uid);
		form.AddField("version",		SDKApi.getVersion());
		
		string choosedIp = Global.GetBestIP();
		
		WWW getData = null;
		
		bool findIP = false;
		
		getData = new WWW("http://"+choosedIp+"/client/notice/getList", form);

		yield return getData;
		
		// On a request error, or on a body that contains "null" anywhere, nothing is parsed and no
		// panel opens.
		if ( getData.error != null )
		{
			Debug.Log(getData.error +"\turl=="+"http://"+choosedIp+"/client/notice/getList");
			
		}else if(!string.IsNullOrEmpty(getData.text) && !getData.text.Contains("null"))
		{
			dataGgIDDic.Clear();
			
			try
			{
				JsonData jd			= JsonMapper.ToObject(getData.text);
				for (int i = 0; i < jd.Count; i++) 
				{
					JsonData item	= jd[i];
					string type		= string.Empty;
					
					// Items without a "type" key are skipped. A missing ggid becomes the empty
					// key, and a repeated ggid throws on Add, which the catch below logs, ending
					// the parse.
					if (JsonDataContainsKey(item, "type") )
					{
						type = (string)item["type"];
	
						string ggid		= string.Empty;
						string starttime= string.Empty;
						string endtime	= string.Empty;
						string title	= string.Empty;
						string url		= string.Empty;
						
						if (JsonDataContainsKey(item, "ggid") )
							ggid			= (string)item["ggid"];
						if (JsonDataContainsKey(item, "starttime") )
							starttime		= (string)item["starttime"];
						if (JsonDataContainsKey(item, "endtime") )
							endtime			= (string)item["endtime"];
						if (JsonDataContainsKey(item, "title") )
							title			= (string)item["title"];
						if (JsonDataContainsKey(item, "url") )
							url				= (string)item["url"];

						dataGgIDDic.Add(ggid,title);
					}
				}


				if(ShowBullentin) //  数据加载了还需 弹出
				{
					UIManager.GetInstance().OpenCommon("bullentinpanel",dataGgIDDic,null,null,false);
				}
				
			}catch(Exception e)
			{
				Debug.Log(e.Message);
			}
		}
	}
	
	private string TipStringHander(string desp)
	{
		if(!string.IsNullOrEmpty(desp))
		{
			// Turns the "[br]" marker into a newline for display; null or empty input is returned
			// unchanged.
			desp=desp.Replace("[br]","\n");
		}
		return desp;
	}

	public void connectServer(object param)
	{
		// With no server address the attempt ends at once with failure type 107.
		if(string.IsNullOrEmpty(Global.serverIP))
		{
			UnusualTipParam par = new UnusualTipParam();
			par.Type	= 107;
			par.Tips	= "网络异常！";
			MsgDispatch.SendMsg(LoginMessage.CONNECT_FAILED, par);
			MsgDispatch.SendMsg(QueueMessage.FIND_SERVER_FAILED);
			return;
		}
		
		if(Application.internetReachability == NetworkReachability.NotReachable)
		{
			UIManager.GetInstance().Close("loading");
			MsgDispatch.SendMsg(QueueMessage.FIND_SERVER_FAILED);
			return;
		}
		
		// Tears down the previous client and unhooks its dispatcher first, so messages are not
		// delivered twice after a reconnect.
		if(Global.mInterClient != null)
		{
			Global.mInterClient.DestroyTheEnd();
			Global.mInterClient.fdispatchmsg -= MsgDispatch.SendMsg;
			Global.mInterClient = null;
		}
		
		AFSocket socket = NetworkObj.AddComponent<AFSocket>();
		
		InterClient mIC = NetworkObj.AddComponent<InterClient>();
		if(mIC != null)
		{
			mIC.socket = socket;
		}
		
		// A configured test address replaces the chosen server address.
		if(!string.IsNullOrEmpty(config.TestserverIP) && config.TestserverIP != Global.serverIP)
		{
			Global.serverIP = config.TestserverIP;
		}
		
		Global.AFDebug(string.Format("ip: {0}   port: {1}", Global.serverIP, Global.serverPort));
		
		socket.OnStartConnect_Click(Global.serverIP, Global.serverPort);
		
		// The old client was cleared above, so the new one is normally installed here. Its
		// fdispatchmsg is then routed into MsgDispatch.SendMsg.
		if(Global.mInterClient == null)
			Global.mInterClient = mIC;
		
		Global.mInterClient.fdispatchmsg += MsgDispatch.SendMsg;
		
		// Fires connectTimeout if no CONNECT result arrives within 8 seconds.
		Invoke("connectTimeout", 8f);
	}

	// 连接游戏服务器 
	private void Process_CONNECT(object param)
	{
		CancelInvoke("connectTimeout");
		
		int errorCode = (int)param;
		
		// Any non-zero socket result aborts with DISCONNECT instead of starting verification.
		if( errorCode != 0) 
		{
			MsgDispatch.SendMsg(LoginMessage.DISCONNECT);
			return;
		}
		
		Connect();
	}
	
	// 连接成功 开始验证
	private void Connect()
	{
		// In test mode the HTTP verification is skipped and a fixed token is passed on. It is
		// longer than 3 characters, so it passes checkloadCompleted's length check.
		if(!string.IsNullOrEmpty(config.TestserverIP))
		{
			checkloadCompleted("123456789", string.Empty);
		}else
		{
			WWWForm form = new WWWForm();
			form.AddField("username",			DisplayMap.mLoginName);
			form.AddField("unionid",			"melvero");
			form.AddField("servernum",			DisplayMap.mServerId);
			// The signature is the MD5 hex of login name, the fixed union id, server id and server
			// key joined with no separators, as described above GetMD5HashHex.
			form.AddField("sign",				GetMD5HashHex(DisplayMap.mLoginName+"melvero"+DisplayMap.mServerId+Global.serverkey));
			form.AddField("device",				GetDeviceData());
			form.AddField("channel",			Recieve.GetSDKValue("SDK_MAIN_CHANNEL"));
			
			form.AddField("qdcode1",			Recieve.GetSDKValue("qdcode1"));
			form.AddField("qdcode2",			Recieve.GetSDKValue("qdcode2"));
			
			Global.AFDebug("username=="+DisplayMap.mLoginName+"\tservernum=="+DisplayMap.mServerId+"\t channel=="+
			               Recieve.GetSDKValue("SDK_MAIN_CHANNEL"));
			
			// Switching to another account disables auto-login, so the character list is shown
			// instead of entering with the previous account's character.
			if(CurrentLoginName != DisplayMap.mLoginName)
			{
				DisplayMap.mIsAutoLogin		= false;
				CurrentLoginName			= DisplayMap.mLoginName;
			}
			
			LoadInfo li = new LoadInfo (Global.server, WWWEnum.SHOW_POST_INFO, 1);
			li.Callback = checkloadCompleted;
			li.Form = form;
			// Combined with the 8-second timer below, a slow or failed request ends in
			// connectTimeout unless this callback arrives first.
			li.ClearStillCallback = true;

			Loader.Instance.Load(li);
			
			Invoke("connectTimeout", 8f);
		}
	}
	
	// 接收返回验证
	private void checkloadCompleted (object retValue, object param)
	{
		CancelInvoke("connectTimeout");
		
		// A null response, no client, or a response shorter than 4 characters fails with type 108
		// and a platform disconnect.
		if(retValue == null || Global.mInterClient == null || ((string)retValue).Length < 4 )
		{
			UnusualTipParam par = new UnusualTipParam();
			par.Type	= 108;
			par.Tips	= "验证失败！";
			MsgDispatch.SendMsg(LoginMessage.CONNECT_FAILED, par);
			MsgDispatch.SendMsg(LoginMessage.PLATFORM_DISCONNECT);
			return;
		}
		
		string wwwResponse = (string)retValue;
		
		
		
		// When the test address differs from the configured server address, the login name is sent
		// as the token in place of the response.
		if(!string.IsNullOrEmpty(config.TestserverIP) && config.TestserverIP != config.serverIP)
		{
			wwwResponse = DisplayMap.mLoginName;
		}
		
		
		Global.mInterClient.Authenticate (101, wwwResponse, 1999, 0);
		// Clearing the test address after one use means later Connect calls take the HTTP
		// verification path.
		config.TestserverIP = string.Empty;
		
		Invoke("connectTimeout", 8f);
	}
	
	// 登录返回
	private void checkLogin(object param)
	{
		CancelInvoke("connectTimeout");
		
		UnusualTipParam tipParam = new UnusualTipParam();
		
		// Result codes not listed fall through with no message; the timer has already been
		// cancelled.
		switch( (int)param )
		{
		case LoginMessage.SUCCESS:			ListCharacter();	break;
		case LoginMessage.ACCOUNT_IS_LOCK:	
		case LoginMessage.ARGUMENT_ERROR:	
		case LoginMessage.VERSION_ERROR:	
		case LoginMessage.LOGIN_ERROR:		
		case LoginMessage.USER_NO_FOUND:	
			tipParam.Type	= 101;
			tipParam.Tips	= "登录失败，请稍后再试！";
			MsgDispatch.SendMsg(LoginMessage.CONNECT_FAILED, tipParam);			
			break;
			
		case LoginMessage.SERVER_FULL: 
			tipParam.Type	= 106;
			tipParam.Tips	= "服务器人数已满\n正在排队中...";
			MsgDispatch.SendMsg(LoginMessage.CONNECT_FAILED, tipParam);
			break;
		}
	}
	
	
	//服务器列表
	private void ListCharacter()
	{
		int tm_gamearea = 0;
		// A game area that does not parse as an integer leaves 0, which is sent as is.
		int.TryParse(DisplayMap.mGameArea,out tm_gamearea);
		Global.mInterClient.ListCharacter(tm_gamearea);
		
		Invoke("connectTimeout", 8f);
	}

	private void Process_LIST_CHARACTER(object param)
	{
		CancelInvoke("connectTimeout");
		
		// Auto-login reuses the character name from an earlier userEntergame; otherwise the list
		// size is sent so the UI can offer creation or selection.
		if(DisplayMap.mIsAutoLogin)
		{
			userEntergame (mCharacterName);
		}else
		{
			MsgDispatch.SendMsg(LoginMessage.CREATE_CHARACTER, Global.mInterClient.mCharList.Count);
		}
	}
	
	private void userEntergame (object param)
	{
		// This handler only stores the name and starts the net loader; the actual enter request is
		// sent later from processEnterOK.
		mCharacterName		= (string)param;
		
		DisplayMap.netloaderM = new NetLoaderMaster();
		DisplayMap.netloaderM.TheInit ();
		
	}
	
	public void processEnterOK (object param)
	{
		DisplayMap.mMapconnVDD	= DisplayMap.netloaderM.mMapconnVDD;	
		
		// 记录userID
		mRollID = Global.CurrentRoleID;
		foreach (InterMsg.InterChar IC in Global.mInterClient.mCharList) 
		{
			if(IC.mName == mCharacterName)
			{
				mRollID = IC.mRoleID;
				Global.CurrentRoleID = mRollID;
				Debug.Log("processEnterOK---> "+Global.CurrentRoleID);
				break;
			}
		}
		
		try
		{
			Global.mInterClient.EnterGame(mRollID,mCharacterName);
		}catch (Exception e)
		{
			Debug.LogError(e.Message + "\n" + mCharacterName);
			// A failed enter call is routed through the normal failure path with code 999.
			Process_ENTER_GAME(999);
		}
		
		Invoke("connectTimeout", 8f);
	}
	
	
	//enter game
	private void Process_ENTER_GAME(object param)
	{
		// Entering or failing to enter both stop any pending notice panel from opening.
		ShowBullentin = false;
		CancelInvoke("connectTimeout");
		int r = (int)param; 
		
		if (r != LoginMessage.SUCCESS)
		{
			Debug.Log("ENTER_GAME_ERROR : "+(int)param );
			UIManager.GetInstance().Close("loading");
			UIManager.GetInstance().Close("nonetworktips");
			MsgDispatch.SendMsg(LoginMessage.PLATFORM_DISCONNECT);
			return;	
		}
		
		// Only runs on success: sends the limit and icon settings, closes login panels and empties
		// the notice caches so the next open refetches.
		Global.mInterClient.UpdateChinaLimit (string.Empty, string.Empty, Global.isChild);
		
		Global.mInterClient.IconTalk("FunctionLevel",string.Empty,"100");	// 充值开放等级
		
		UIManager.GetInstance().Close("login");
		UIManager.GetInstance().Close("bgpanel");
		
		mBullentinDataList.Clear();
		mBullentinString.Clear();
		
		// Entry work is staggered: the offline check runs after 4 seconds and the SDK entry call
		// after 5.
		Invoke("OnEnterGame", 5f);
		Invoke("CheckOffLine", 4f);

		MsgDispatch.SendMsg (32917, param);
	}
	
	// 进入游戏
	private void OnEnterGame()
	{		
		m_Recieve.OnEnterGame();
	}
	
	// 检查离线收益
	private void CheckOffLine()
	{
		OfflineHookSystem.Req_CheckRewards();
	}
	
	// 连接默认游戏的超时处理 
	private void connectTimeout()
	{
		MsgDispatch.SendMsg(QueueMessage.FIND_SERVER_FAILED);
		MsgDispatch.SendMsg(LoginMessage.CONNECT_TIMEOUT);
	}
	
	// MD5密钥校验机制：MD5（用户账号+合作渠道+区服id+密钥）
	// 加密后转为小写字母
	private string GetMD5HashHex(string input)
	{
		string str="";
		MD5CryptoServiceProvider MD5=new MD5CryptoServiceProvider();
		
		// Every character of input is encoded as UTF-8 before hashing.
		byte[] md5Char=MD5.ComputeHash(Encoding.UTF8.GetBytes(input.ToCharArray(),0,input.Length));
		for (int i=0;i<md5Char.Length;i++)
		{
			// Uri.HexEscape gives "%XY" with uppercase hex, so after "%" is removed and the text
			// lowercased each byte becomes two digits. For example 0x0A gives "%0A", then "0A",
			// then "0a", and 16 bytes give 32 characters.
			str+=Uri.HexEscape((char)md5Char[i]);
		}
		
		if(!string.IsNullOrEmpty(str))
		{
			str=str.Replace("%","");
		}
		
		str=str.ToLower();
		return str;
	}
	
	private string GetDeviceData()
	{
		DeviceData data	= new DeviceData();
		data.uid		= m_Recieve.uid;
		data.u3d_id		= SystemInfo.deviceUniqueIdentifier;
		
		data.mac		= SDKApi.U3D_GetFromLibrary<string>("A_GetMac");
		data.device_id	= SDKApi.U3D_GetFromLibrary<string>("A_GetDeviceId");
		data.serial		= SDKApi.U3D_GetFromLibrary<string>("A_GetSerialNumber");
		data.android_id	= SDKApi.U3D_GetFromLibrary<string>("A_GetAndroidId");
		data.imsi		= SDKApi.U3D_GetFromLibrary<string>("A_GetImsi");
		
		// The JSON text is assembled by string formatting. os and aid are not set in this method,
		// so they carry whatever DeviceData holds by default.
		string fixedFormat = 
			"\"uid\":\"{0}\"," +
				"\"os\":\"{1}\"," +
				"\"u3d_id\":\"{2}\"," +
				"\"mac\":\"{3}\"," +
				"\"device_id\":\"{4}\"," +
				"\"serial\":\"{5}\"," +
				"\"android_id\":\"{6}\"," +
				"\"imsi\":\"{7}\"," +
				"\"aid\":\"{8}\"";
		
		string format = string.Format(fixedFormat, data.uid, data.os, data.u3d_id, data.mac, 
		                              data.device_id, data.serial, data.android_id, data.imsi, data.aid);
		
		format = "{" + format + "}";
		
		return format;
	}
	
	////////////////////////////////////////////////////////////////////////////////////////////
	
	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
	
	public void ShowStaticBG(object param)
	{
		// The texture is loaded and sized only once. HideStaticBG drops it, so the next show loads
		// it again.
		if(StaticBG.mainTexture == null)
		{
			StaticBG.mainTexture = Global.TextAssetToTexture("login/login_bj");
			Global.AdjustBGSize(StaticBG,720);
		}
		
		StaticBG.transform.localPosition = Vector3.zero;
		
		mBg.SetActive (true);
	}
	
	public void HideStaticBG(object param)
	{
		mBg.SetActive (false);
		StaticBG.mainTexture	= null;
	}
	
	// 查询服务器列表j接口
	public static IEnumerator FindServerInfo(string postFun, Dictionary<string, string> postFields, ProcessOneServerResponse response, FindErrorProcess errorProcess)
	{
		// Waits one frame before finding the receiver object and building the request.
		yield return null;
		
		WWW getData = null;
		
		Recieve AF_Recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
		
		string channel = AF_Recieve.getChannel();
		string operating = string.Empty;
		string platform = string.Empty;
		string uid = AF_Recieve.uid;
		
		string extra    = Recieve.GetSDKValue("SDK_LOGIN_EXTRA");
		
		if(!string.IsNullOrEmpty(channel))
		{
			string [] aa = channel.Split('_');
			
			if (aa.Length > 1)
			{
				operating = aa[0];
				platform  = aa[1];
			}
		}
		
		WWWForm form = new WWWForm();
		
		form.AddField("operating",		operating);
		form.AddField("platform",		platform);
		form.AddField("uid",			uid);
		form.AddField("version",		SDKApi.getVersion());
		
		if(postFields != null)
		{
			foreach(string key in postFields.Keys)
			{
				// Extra fields are added after the four common ones.
				form.AddField(key, postFields[key]);
			}
		}
		
		bool noServerReturn = true;
		
		// Starts true so the single request below always runs; it becomes false only when response
		// accepts the data.
		bool allParseWrong = true;
		
		if(allParseWrong)
		{
			string ipA = string.Empty;
			string choosedIp = Global.GetBestIP();
			if(postFun == "getServerList")
			{
				ipA = "http://"+choosedIp+"/client/server/getList";
			}else if(postFun == "getServerInfo")
			{
				ipA = "http://"+choosedIp+"/client/server/getInfo";
			}else
			{
				Debug.LogError("can not find postFunName ==  " + postFun);
				yield break;
			}
			
			getData = new WWW(ipA, form);
			
			yield return getData;
			
			if ( getData.error == null )
			{
				noServerReturn = false;
				// The callback's return value decides success. For example, a 200 reply whose
				// parse fails gives -2 below, while a request error gives -1.
				bool isSuc = response(true, getData.bytes);
				if(isSuc)
				{
					allParseWrong = false;
				}
			}else 
			{
				Debug.Log("ip : "+choosedIp+" doesn't work!");
			}  
		}
		
		// errorProcess is always given the outcome, if set: -1 for no reply, -2 for a rejected
		// reply, 0 for success.
		if(noServerReturn == true)
		{
			if(errorProcess != null)
			{
				errorProcess(-1);
			}
		}else if(allParseWrong == true)
		{
			if(errorProcess != null)
			{
				errorProcess(-2);
			}
			
		}else
		{
			if(errorProcess != null)
			{
				errorProcess(0);
			}
		}
		
		yield return null;
	}
	
	public static List<ServerArea> ParseServerArea(byte[] bytes)
	{
		string serverAreaStr = null;
		try
		{
			// A null array throws at bytes.Length inside this try, so it also ends in null.
			serverAreaStr = InterMsg.ByteArray.ZOutput(bytes, 0, bytes.Length);
		}
		catch (Exception e)
		{
			Debug.Log("get server list failed:"+e.Message);
			return null;
		}
		
		if (string.IsNullOrEmpty(serverAreaStr))
		{
			return null;
		}
		
		return ParseServerArea(serverAreaStr);
	}
	
	/// <summary>
	/// Expects "nav" as an array of tab names and "list" holding "sublist0", "sublist1", and so on.
	/// Nav entry i is paired with list entry "sublist"+i, so two nav names read sublist0 and
	/// sublist1. A missing sublist or a bad value throws, and the whole result becomes null.
	/// </summary>
	public static List<ServerArea> ParseServerArea(string json)
	{
		try
		{
			List<ServerArea> areas	= new List<ServerArea>();
			JsonData jd				= JsonMapper.ToObject(json);
			JsonData navData		= jd["nav"];
			JsonData listData		= jd["list"];
			
			for (int index = 0; index < navData.Count; index++)
			{
				string key			= "sublist" + index;
				JsonData subListData = listData[key];
				ServerArea area = new ServerArea();
				area.servers = new ServerData[subListData.Count];
				area.navName = navData[index].ToString();
				
				areas.Add(area);
				for(int i = 0; i<subListData.Count; i++)
				{
					ServerData ad		= new ServerData();
					
					JsonData data		= subListData[i];
					ad.id				= JsonDataGetString(data, "zoneid");
					ad.name				= JsonDataGetString(data, "name");
					ad.recommend		= JsonDataGetString(data, "tj");
					ad.state			= JsonDataGetString(data, "state");
					ad.gamearea			= JsonDataGetString(data, "area");
					ad.server			= JsonDataGetString(data, "server");
					ad.ip				= JsonDataGetString(data, "ip");
					ad.res				= JsonDataGetString(data, "res");
					ad.area_id			= JsonDataGetString(data, "areaid");
					ad.playerstate		= JsonDataGetString(data, "player_state");
					ad.port				= JsonDataGetString(data, "port");
					ad.serverhost		= JsonDataGetString(data, "host");
					ad.errormsg			= JsonDataGetString(data, "errormsg");
					ad.role				= JsonDataGetString(data, "role");
					// The tab index is stored as text so each server knows its area.
					ad.nav				= index.ToString();
					area.servers[i]		= ad;
				}
			}
			
			return areas;
		}
		catch(Exception e)
		{
			Debug.Log("parse server list failed:"+e.Message);
			return null;
		}
	}
	
	/// <summary>
	/// Returns "" for a missing key. A present value that is not a string throws on the cast, which
	/// ParseServerArea catches.
	/// </summary>
	private static string JsonDataGetString(JsonData data, string key)
	{
		string ret = string.Empty;
		System.Collections.IDictionary _data = data;
		if (_data.Contains(key))
		{
			ret = (string)data[key];
		}
		
		return ret;  
	}
	
	public static bool JsonDataContainsKey(JsonData data, string key)
	{
		System.Collections.IDictionary _data = data;
		// Non-object data such as arrays or plain values returns false before any key lookup.
		if ( null == data || !data.IsObject || null == _data || !_data.Contains(key))
		{
			return false;
		}
		
		return true;  
	}
}

public class ServerArea
{
	public ServerData[] servers;
	public string navName;
}

/// <summary>
/// Every field starts as "" so keys absent from the JSON leave empty strings rather than null.
/// </summary>
public class ServerData
{
	public string id = string.Empty;
	public string gamearea = string.Empty;
	public string area_id= string.Empty;
	public string name = string.Empty;
	public string state = string.Empty;
	public string server = string.Empty;
	public string ip = string.Empty;
	public string port = string.Empty;
	public string res = string.Empty;
	public string serverhost = string.Empty;
	public string playerstate = string.Empty;
	public string recommend = string.Empty;
	public string errormsg=string.Empty;
	public string nav = string.Empty;
	public string role = string.Empty;
}

public class BullentinData : IComparable
{
	private int _ggID = -1;
	private string _type = string.Empty;
	private string _textureUrl = string.Empty;
	private string _startTime = string.Empty;
	private string _endTime = string.Empty;
	private string _title = string.Empty;
	private string _content = string.Empty;
	
	public int ggID
	{
		get {return this._ggID;}
		set {this._ggID = value;}
	}

	public string Type
	{
		get {return this._type;}
		set {this._type = value;}
	}

	public string textureUrl
	{
		get {return this._textureUrl;}
		set {this._textureUrl = value;}
	}
	
	public string startTime
	{
		get {return this._startTime;}
		set {this._startTime = value;}
	}

	public string endTime
	{
		get {return this._endTime;}
		set {this._endTime = value;}
	}

	public string title
	{
		get {return this._title;}
		set {this._title = value;}
	}
	
	public string content
	{
		get {return this._content;}
		set {this._content = value;}
	}

	public int CompareTo(object right)
	{
		if(right is BullentinData == false)
			throw new ArgumentException("参数必须为BullentinData类型");
		
		// The operands are reversed, so sorting gives descending ggID. For example, with this at 3
		// and right at 5, 5.CompareTo(3) is 1 and this is placed after right.
		return ((BullentinData)right).ggID.CompareTo(this.ggID);
	}
}
