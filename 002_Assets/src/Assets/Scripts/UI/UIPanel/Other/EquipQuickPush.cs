/*
 * Shows one of five promotional push panels, picked by InitParam.panelName in AFUIInit. For the
 * four reward panels, AFUIInit turns on that panel's header and layout and then sends an IconTalk
 * request. The reply comes back either as an NPC talk window (message 13314) or as message 16279.
 * The matching parser turns the reply into parallel item-ID and count lists, and the Show methods
 * lay these out as RewardItem copies at fixed slot positions. The task panel instead takes its
 * text directly from param1. Start adds the listeners and OnDestroy removes them; OnGetEquip sends
 * the panel's action and closes it.
 */
using System;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

public class EquipQuickPush:AFUI
{
	/// <summary>
	/// Argument that AFUIInit expects: panelName picks the panel variant, and only the "快速任务"
	/// variant reads param1, which it casts to string.
	/// </summary>
	public class InitParam
	{
		public string panelName;
		public object param1;
	}

	public GameObject loadingObj;
	public GameObject objNan;
	public GameObject objNv;
	public UILabel labelZhuFuYouUp;
	public UILabel labelZhuFuYouDown;
	public UILabel labelZhuFuYouYuanbao;
	public GameObject objZhuFuYouYuanbao;
	
	public Transform weaponTran;
	public List<UISprite> spriteList;
	public RewardItem itemPrefab;
	public Transform itemPanel;

	public UILabel labelContent;
	public GameObject buttonGet;
	public UILabel labelButton;
	
	public UITexture mLogo;
	
	public BoxCollider mBgBoxCollider;
	public Transform mHeiDi;
	public Transform mContent;
	
	private string panelForName;//神器神甲   8元神兵
	
	/// <summary>
	/// Reward type taken from the 16279 reply and passed back to GetGift when the button is
	/// pressed.
	/// </summary>
	private int type;
	/// <summary>
	/// First '_' field after the '?' in the window-36 reply; the value "1" makes OnGetEquip close
	/// the panel itself and then check flag 149.
	/// </summary>
	private string shenqishenjiaState;
	private string zhufuyouTalkEvent;
	private string taskQuickPushEvent;
	
	//神器神甲
	public UITexture LeftSQ;
	public UITexture RightSJ;
	/// <summary>
	/// Frame textures keyed "&lt;innerID&gt;_&lt;frame&gt;" with frames 0 to 3, filled by
	/// AddAnimTexture and read by ShowAnim1 and ShowAnim2.
	/// </summary>
	private Dictionary<string,Texture> AnimTexture = new Dictionary<string,Texture>();
	/// <summary>
	/// Current frame of each animation, cycled 1, 2, 3, 0 by ShowAnim1 and ShowAnim2.
	/// </summary>
	private int Anim1State = 0;
	private int Anim2State = 0;
	
	private float MoveTime = 0.7f;//模型跳动时间
	private float MoveDistance = 10;
	
	/// <summary>
	/// Text before '#' in the window-36 reply, sent back as the IconTalk argument when the button
	/// is pressed.
	/// </summary>
	private string BTMsg;
	
	private string LeftICONID;
	private string RightICONID;
	
	private float itemScaleForSQSJ = 0.65f;
	/// <summary>
	/// Six slots in two rows of three; ShowSQSJ places item i at slot i, so a reply may carry at
	/// most six items.
	/// </summary>
	private List<Vector2> itemPosForSQSJ = new List<Vector2>()
	{
		new Vector2(40,119),
		new Vector2(114,119),
		new Vector2(187,119),
		new Vector2(40,45),
		new Vector2(114,45),
		new Vector2(187,45),
	};
	
	/// <summary>
	/// Z rotation for weaponTran for each main-character job; a job not listed keeps the prefab's
	/// rotation.
	/// </summary>
	private Dictionary<int, float> jobShenQiAngleDic = new Dictionary<int, float>()
	{
		{100, 337},
		{101, 320},
		{102, 322},
	};
	
	//八元神兵
	private float itemScaleFor8Yuan = 0.75f;
	/// <summary>
	/// Ten slots in two rows of five, so at most ten items per reply.
	/// </summary>
	private List<Vector2> itemPosFor8Yuan = new List<Vector2>()
	{
		new Vector2(-56,139),
		new Vector2(36,139),
		new Vector2(128,139),
		new Vector2(220,139),
		new Vector2(312,139),
		new Vector2(-81,45),
		new Vector2(11,45),
		new Vector2(103,45),
		new Vector2(195,45),
		new Vector2(287,45),
	};
	
	//终极技能
	private float itemScaleForSkill = 0.75f;
	/// <summary>
	/// Two slots, so the skill reply may carry at most two items.
	/// </summary>
	private List<Vector2> itemPosForSkill = new List<Vector2>()
	{
		new Vector2(55,91),
		new Vector2(147,91),
	};
	
	//祝福油
	private float itemScaleForZhuFuYou = 0.75f;
	/// <summary>
	/// Same two slots as the skill panel.
	/// </summary>
	private List<Vector2> itemPosForZhuFuYou = new List<Vector2>()
	{
		new Vector2(55,91),
		new Vector2(147,91),
	};

	/// <summary>
	/// Casts param to InitParam, so any other argument type throws. The loading indicator stays on
	/// until a reply parser hides it. The four reward variants send IconTalk with "100", and the
	/// reply arrives through the listeners added in Start. An unknown panel name sets nothing up
	/// and sends nothing.
	/// </summary>
	public override void AFUIInit (object param) 
	{
		InitParam initParam = (InitParam)param;
		loadingObj.SetActive(true);
		
		panelForName = initParam.panelName;
		
		switch(panelForName)
		{
		case "神器神甲":
			InitForSQSJ();
			
			Global.mInterClient.IconTalk("czhl",string.Empty,"100");
			break;
		case"8元神兵":
			InitFor8Yuan();
			
			Global.mInterClient.IconTalk("LowPriceGift",string.Empty,"100");
			break;
		case "终极技能":
			InitForSkill();
			
			Global.mInterClient.IconTalk("zjjn",string.Empty,"100");
			break;
		case "祝福油":
			InitForZhuFuYou();
			
			Global.mInterClient.IconTalk("goods",string.Empty,"100");
			break;
		case "快速任务":
			InitForTaskQuickPush((string)initParam.param1);
			break;
		}
	}

    /// <summary>
    /// Sizes the collider and backdrop from the Screen dimensions so they cover the whole screen at
    /// any resolution, then fixes the content offset.
    /// </summary>
    private void Awake()
    {
		//配合外面的黑底
		mBgBoxCollider.size = new Vector3(Screen.width * 4, Screen.height * 4, 1);
        mHeiDi.localScale = new Vector3(Screen.width * 2, Screen.height * 2, 1);
        mContent.localPosition = new Vector3(-57.58f, -46f, 0);
    }
    
    /// <summary>
    /// ShowNanOrNv reads panelForName, so AFUIInit must have run first. The reply listeners are
    /// added here, after AFUIInit has already sent its request.
    /// </summary>
    void Start()
	{
		ShowNanOrNv();
		
		mLogo.MakePixelPerfect();
        mLogo.transform.localScale = new Vector3(0.65f, 0.65f, 1);
        mLogo.transform.localPosition = new Vector3(169, 203, 0);
		
		MsgDispatch.AddListener(13314,OnNpcTalkWindow);
		MsgDispatch.AddListener(16279,RecieveMessage);
	}
	
	/// <summary>
	/// The male figure shows whenever config.SongShen is set, and otherwise only for "神器神甲"; every
	/// other panel shows the female figure.
	/// </summary>
	private void ShowNanOrNv()
	{
		if(config.SongShen)
		{
			objNan.SetActive(true);
			objNv.SetActive(false);
		}
		else
		{
			if(panelForName.Equals("神器神甲"))
			{
				objNan.SetActive(true);
				objNv.SetActive(false);
			}
			else
			{
				objNan.SetActive(false);
				objNv.SetActive(true);
			}
		}
	}
	
	/// <summary>
	/// Stops the looping ping-pong tweens that the OnGetDesp callbacks started on the two textures.
	/// </summary>
	void OnDestroy()
	{
		MsgDispatch.RemoveListener(13314,OnNpcTalkWindow);
		MsgDispatch.RemoveListener(16279,RecieveMessage);
		
		if(LeftSQ != null && LeftSQ.gameObject != null)
		{
			iTween.Stop(LeftSQ.gameObject);
		}
		
		if(RightSJ != null && RightSJ.gameObject != null)
		{
			iTween.Stop(RightSJ.gameObject);
		}
	}
	
	/// <summary>
	/// Window 36 with talk 0 feeds the "神器神甲" parser and window 80 with talk 0 feeds the "祝福油"
	/// parser; any other window or talk id is ignored. The windowid and talkid values must be boxed
	/// ints, or the casts throw.
	/// </summary>
	private void OnNpcTalkWindow(object param)
	{
		Dictionary<object,object> dict = (Dictionary<object,object>)param;
		int windowId = (int)dict["windowid"];
		int talkId = (int)dict["talkid"];
		string msg = (string)dict["msg"];
		
		if(windowId == 36)
		{
			if(talkId == 0)
			{
				InitShenQiShenJia(msg);
			}
		}
		else if(windowId == 80)
		{
			if(talkId == 0)
			{
				InitZhuFuYou(msg);
			}
		}
	}
	
	/// <summary>
	/// Message 16279 is routed by panelForName; only the "8元神兵" and "终极技能" panels react to it.
	/// </summary>
	private void RecieveMessage(object msg)
	{
		switch(panelForName)
		{
		case "8元神兵":
			Handle8Yuan(msg);
			break;
		case "终极技能":
			HandleSkill(msg);
			break;
		}	
	}
	
	/// <summary>
	/// Reads itemname as "&lt;head&gt;#&lt;id&gt;x&lt;count&gt;,..." and drops an optional
	/// ":&lt;tail&gt;" after the list. Example: "a#1001x2,1002x5:b" gives IDs 1001 and 1002 with
	/// counts "2" and "5". An entry without 'x' becomes ID 0 with count "0". An empty entry, such
	/// as one left by a trailing comma, ends the method before anything is shown.
	/// </summary>
	private void Handle8Yuan(object msg)
	{
		loadingObj.SetActive(false);
		Dictionary<object,object> dict = (Dictionary<object,object>)msg;
		type = (int)dict["type"];
		string itemNames = (string)dict["itemname"];
		
		string[] itemArray;
		if(itemNames.Split('#')[1].Contains(":"))
		{
			itemArray = itemNames.Split('#')[1].Split(':')[0].Split(',');
		}
		else
		{
			itemArray = itemNames.Split('#')[1].Split(',');
		}
		
		List<int> itemIDList = new List<int>();
		List<string> numberList = new List<string>();
		
		for(int i=0;i<itemArray.Length;i++)
		{
			if(string.IsNullOrEmpty(itemArray[i]))
			{
				return;
			}
			
			int itemID = 0;
			string number = "0";
			
			if(itemArray[i].Contains("x"))
			{
				int.TryParse(itemArray[i].Split('x')[0], out itemID);
				number = itemArray[i].Split('x')[1];
			}
			
			itemIDList.Add(itemID);
			numberList.Add(number);
		}
		
		Show8Yuan(itemIDList,numberList);
	}
	
	/// <summary>
	/// Reads itemname as "&lt;price&gt;#&lt;id&gt;x&lt;n&gt;,...", and the part before '#' fills
	/// the price label. Example: "300#2001x3" shows price "300" and item 2001 with "3". An entry
	/// without 'x' gives ID 0 with "1". An empty entry ends the method before ShowSkill runs.
	/// </summary>
	private void HandleSkill(object msg)
	{
		loadingObj.SetActive(false);
		List<int> itemIDList = new List<int>();
		List<string> numberList = new List<string>();
		
		Dictionary<object,object> dict = (Dictionary<object,object>)msg;
		
		type = (int)dict["type"];
		string itemNames = (string)dict["itemname"];
		
		string shengXuanNum = itemNames.Split('#')[0];
		
		string[] itemStrs = itemNames.Split('#')[1].Split(',');
		
		for (int i = 0; i < itemStrs.Length; i++)
        {
            if (string.IsNullOrEmpty(itemStrs[i]))
            {
                return;
            }
            
            string number = "0";
            string powerNumber = "1";
            
            if (itemStrs[i].Contains("x"))
            {
                number = itemStrs[i].Split('x')[0];
                powerNumber = itemStrs[i].Split('x')[1];
            }
            
            int itemID = 0;
            
            int.TryParse(number, out itemID);
            
            itemIDList.Add(itemID);
            numberList.Add(powerNumber);

        }
		
		ShowSkill(itemIDList,numberList,shengXuanNum);
	}
	/// <summary>
	/// Uses only the part before '?' and returns if it has fewer than six characters, which leaves
	/// only the loading indicator hidden. The rest must be
	/// "&lt;event&gt;_&lt;price&gt;_&lt;id1&gt;_&lt;n1&gt;_&lt;id2&gt;_&lt;n2&gt;". For
	/// "e_50_1001_2_1002_3", the button event is "e", the price is "50" and the items are 1001 with
	/// "2" and 1002 with "3". A non-numeric ID makes int.Parse throw.
	/// </summary>
	private void InitZhuFuYou(string msg)
	{
		loadingObj.SetActive(false);
		msg = Global.SplitString(msg,'?')[0];
		if(msg.Length < 6)
			return;
		string[] msgArray = Global.SplitString(msg,'_');
		zhufuyouTalkEvent = msgArray[0];
		string buyPrice = msgArray[1];
		List<int> itemIDList = new List<int>();
		List<string> numberList = new List<string>();

		itemIDList.Add(int.Parse(msgArray[2]));
		numberList.Add(msgArray[3]);
		
		itemIDList.Add(int.Parse(msgArray[4]));
		numberList.Add(msgArray[5]);
		ShowZhuFuYou(itemIDList,numberList,buyPrice);
	}
	
	//神器神甲
	
	private void InitShenQiShenJia(object msg)
	{
		// Expects "<btmsg>#<id>x<n>_<id>x<n>...?<state>_...". The textures are loaded first so
		// that the description callbacks can find their frames. Fields without 'x', or with
		// nothing after it, are skipped, but i still counts them: field 1 drives the left
		// animation and field 0 drives the right one.
		loadingObj.SetActive(false);
		AddAnimTexture();
		BTMsg = ((string)msg).Split('?')[0].Split('#')[0];
		shenqishenjiaState = ((string)msg).Split('?')[1].Split('_')[0];
		
		string[] msgArray = ((string)msg).Split('?')[0].Split('#')[1].Split('_');
		
		List<int> itemIDList = new List<int>();
		List<string> numberList = new List<string>();
		
		for(int i=0;i<msgArray.Length;i++)
		{
			if(string.IsNullOrEmpty(msgArray[i]))
				continue;
			
			if(msgArray[i].Contains("x") && msgArray[i].Split('x').Length > 1)
			{
				int itemID = 0;
				string number = string.Empty;
				int.TryParse(msgArray[i].Split('x')[0],out itemID);
				number = msgArray[i].Split('x')[1];
				
				itemIDList.Add(itemID);
				numberList.Add(number);
				
				if(i == 1)
				{
					EquipUtil.GetDesp(itemID,OnGetDespLeft);
				}
				else if(i == 0)
				{
					EquipUtil.GetDesp(itemID,OnGetDespRight);
				}
			}	
		}
		
		ShowSQSJ(itemIDList,numberList);
	}
	
	/// <summary>
	/// Runs when the description for field 1 arrives. Its inner ID selects the frame set, the
	/// frames switch every 0.1 s, and the texture bobs MoveDistance up and back over MoveTime in a
	/// ping-pong loop.
	/// </summary>
	void OnGetDespLeft(InterMsg.InterItemDef itemDef,object param)
	{
		LeftICONID = itemDef.mInnerID.ToString();
		
		InvokeRepeating("ShowAnim1",0f,0.1f);
		Vector3 pos = LeftSQ.transform.localPosition;
		pos.y += MoveDistance;
		iTween.MoveTo(LeftSQ.gameObject,iTween.Hash("position",pos,"islocal",true,"time",MoveTime,"loopType",iTween.LoopType.pingPong));
	}
	
	/// <summary>
	/// Same as OnGetDespLeft, but for field 0, and drives RightSJ.
	/// </summary>
	void OnGetDespRight(InterMsg.InterItemDef itemDef,object param)
	{
		RightICONID = itemDef.mInnerID.ToString();
		
		InvokeRepeating("ShowAnim2",0f,0.1f);
		Vector3 pos = RightSJ.transform.localPosition;
		pos.y += MoveDistance;
		iTween.MoveTo(RightSJ.gameObject,iTween.Hash("position",pos,"islocal",true,"time",MoveTime,"loopType",iTween.LoopType.pingPong));
	}

	private void ShowSQSJ(List<int> itemIDList,List<string> numberList)
	{
		for(int i = 0,imax = itemIDList.Count;i < imax;i++)
		{
			MakeItem(itemIDList[i],numberList[i],itemScaleForSQSJ,itemPosForSQSJ[i]);
		}
	}
	
	private void Show8Yuan(List<int> itemIDList,List<string> numberList)
	{
		for(int i = 0,imax = itemIDList.Count;i < imax;i++)
		{
			MakeItem(itemIDList[i],numberList[i],itemScaleFor8Yuan,itemPosFor8Yuan[i]);
		}
	}
	
	private void ShowSkill(List<int> itemIDList,List<string> numberList,string buyPrice)
	{
		labelZhuFuYouYuanbao.gameObject.SetActive(true);
		labelZhuFuYouYuanbao.text = buyPrice;
		
		for(int i = 0,imax = itemIDList.Count;i < imax;i++)
		{
			MakeItem(itemIDList[i],numberList[i],itemScaleForSkill,itemPosForSkill[i]);
		}
	}
	
	private void ShowZhuFuYou(List<int> itemIDList,List<string> numberList,string buyPrice)
	{
		labelZhuFuYouYuanbao.gameObject.SetActive(true);
		labelZhuFuYouYuanbao.text = buyPrice;
		for(int i = 0,imax = itemIDList.Count;i < imax;i++)
		{
			MakeItem(itemIDList[i],numberList[i],itemScaleForZhuFuYou,itemPosForZhuFuYou[i]);
		}
	}
	
	/// <summary>
	/// Clones the prefab under itemPanel, fills it, then scales it and sets its local position
	/// inside itemPanel.
	/// </summary>
	private RewardItem MakeItem(int itemID,string number,float scale,Vector2 position)
	{
		RewardItem item = (RewardItem)Instantiate(itemPrefab);
		item.transform.parent = itemPanel;
		item.AutoSetData(itemID,number,false);
		TransformUtil.SetScale(item.transform,scale);
		item.transform.localPosition = position;
		return item;
	}
	
	/// <summary>
	/// Each InitFor method turns on its own spriteList entry, 0 to 3 in the order 神器神甲, 8元神兵, 终极技能,
	/// 祝福油, so the list needs at least four entries.
	/// </summary>
	private void InitForSQSJ()
	{
		spriteList[0].gameObject.SetActive(true);
		AdjustShenQiAngle();
	}
	
	//神器微调
	private void AdjustShenQiAngle()
	{
		int job = Global.mInterClient.mMainCharacter.mJob;
		
		if(!jobShenQiAngleDic.ContainsKey(job))
		{
			return;
		}
		
		float angle = jobShenQiAngleDic[job];
		TransformUtil.SetEulerAnglesZ(weaponTran,angle);
		
	}
	
	private void InitFor8Yuan()
	{
		spriteList[1].gameObject.SetActive(true);
	}
	
	/// <summary>
	/// Moves the price icon, price label and button into the skill layout; ShowSkill fills the
	/// price label later.
	/// </summary>
	private void InitForSkill()
	{
		spriteList[2].gameObject.SetActive(true);
		
		objZhuFuYouYuanbao .SetActive (true);
		objZhuFuYouYuanbao.transform.localPosition = new Vector3(233,-121,0);
		
		labelZhuFuYouYuanbao.transform.localPosition = new Vector3(262,-112,0);
		buttonGet.transform.localPosition = new Vector3(269,-68,0);
	}
	
	private void InitForZhuFuYou()
	{
		spriteList[3].gameObject.SetActive(true);
		labelZhuFuYouUp.gameObject.SetActive(true);
		labelZhuFuYouDown.gameObject.SetActive(true);
		labelButton.text = "购买";
		buttonGet.transform.localPosition = new Vector3(175,-52,0);
		objZhuFuYouYuanbao.SetActive(true);
	}
	
	/// <summary>
	/// param1 must split on '#' into at least three fields: label text, button text, and the event
	/// that OnGetEquip sends. With fewer fields, only the loading indicator is hidden.
	/// </summary>
	private void InitForTaskQuickPush(string msg)
	{
		loadingObj.SetActive(false);
		string[] msgArray = Global.SplitString(msg,'#');
		if(msgArray.Length < 3)
		{
			return;
		}
		
		labelContent.text = msgArray[0];
		labelContent.gameObject.SetActive(true);
		
		labelButton.text = msgArray[1];
		
		taskQuickPushEvent = msgArray[2];
	}

	/// <summary>
	/// Button handler: sends the action for the current panel, then closes the panel.
	/// </summary>
	public void OnGetEquip()
	{
		switch(panelForName)
		{
		case "神器神甲":
			Global.mInterClient.IconTalk("czhl",string.Empty,BTMsg);
			
			// State "1" closes the panel here; if flag 149 is set, the method logs and returns and
			// skips the final Close.
			if(shenqishenjiaState == "1")
			{
				UIManager.GetInstance().Close("equipquickpush");
				if(Global.uiMsgReceive.mDisposeFlag.ContainsKey(149))
				{
					Debug.LogError("8元神兵");
					return;
				}
			}
			break;
		case"8元神兵":
			Global.mInterClient.GetGift(type);
			break;
		case "终极技能":
			Global.mInterClient.GetGift(type);
			break;
		case "祝福油":
			Global.mInterClient.IconTalk("goods",string.Empty,zhufuyouTalkEvent);
			break;
		case "快速任务":
			// An event containing "url" is split on '=' and its second field is opened as link
			// text, so "url=abc" opens "abc". Any other event is sent as a guide event.
			if(taskQuickPushEvent.Contains("url"))
			{
				string[] targetArray = Global.SplitString(taskQuickPushEvent,'=');
				Global.uiMsgReceive._xmlDataParse.ParseLinkText(targetArray[1],string.Empty,false);
			}
			else
			{
				Global.mInterClient.IconTalk("guideevent",string.Empty,taskQuickPushEvent);
			}
			
			break;
		}
		UIManager.GetInstance().Close("equipquickpush");
	}
	
	/// <summary>
	/// Closes first; for "神器神甲", the only further effect is a log line when flag 149 is set.
	/// </summary>
	public void OnClose()
	{
		UIManager.GetInstance().Close("equipquickpush");
		switch(panelForName)
		{
		case "神器神甲":
			if(Global.uiMsgReceive.mDisposeFlag.ContainsKey(149))
			{
				Debug.LogError("8元神兵");
				return;
			}
			break;
		}
		

	}
	
	#region 神器技能指示动态效果

	/// <summary>
	/// InvokeRepeating calls this every 0.1 s. It advances the frame 0→1→2→3→0 and swaps the
	/// texture only when "&lt;LeftICONID&gt;_&lt;frame&gt;" exists, so an ID not in the table keeps
	/// its current image.
	/// </summary>
	private void ShowAnim1()
	{
		Anim1State ++;
		if(Anim1State > 3)
			Anim1State = 0;
		if(AnimTexture.ContainsKey(LeftICONID + "_" + Anim1State.ToString()))
		{
			Texture t = AnimTexture[LeftICONID + "_" + Anim1State.ToString()];
			LeftSQ.mainTexture = t;
			LeftSQ.MakePixelPerfect();
		}
	}
	
	/// <summary>
	/// Same frame cycle, for the right texture.
	/// </summary>
	private void ShowAnim2()
	{
		Anim2State ++;
		if(Anim2State > 3)
		{
			Anim2State = 0;
		}
		
		if(AnimTexture.ContainsKey(RightICONID + "_" + Anim2State.ToString()))
		{
			Texture t = AnimTexture[RightICONID + "_" + Anim2State.ToString()];
			RightSJ.mainTexture = t;
			RightSJ.MakePixelPerfect();
		}
	}
	
	
	/// <summary>
	/// Clearing first lets the window-36 reply arrive again without Add throwing on duplicate keys.
	/// The table holds four frames for each of five IDs.
	/// </summary>
	private void AddAnimTexture()
	{
		AnimTexture.Clear();
		AnimTexture.Add("20020_0",Global.TextAssetToTexture("SQSJ/20020_0"));
		AnimTexture.Add("20020_1",Global.TextAssetToTexture("SQSJ/20020_1"));
		AnimTexture.Add("20020_2",Global.TextAssetToTexture("SQSJ/20020_2"));
		AnimTexture.Add("20020_3",Global.TextAssetToTexture("SQSJ/20020_3"));
		
		AnimTexture.Add("20021_0",Global.TextAssetToTexture("SQSJ/20021_0"));
		AnimTexture.Add("20021_1",Global.TextAssetToTexture("SQSJ/20021_1"));
		AnimTexture.Add("20021_2",Global.TextAssetToTexture("SQSJ/20021_2"));
		AnimTexture.Add("20021_3",Global.TextAssetToTexture("SQSJ/20021_3"));
		
		AnimTexture.Add("20022_0",Global.TextAssetToTexture("SQSJ/20022_0"));
		AnimTexture.Add("20022_1",Global.TextAssetToTexture("SQSJ/20022_1"));
		AnimTexture.Add("20022_2",Global.TextAssetToTexture("SQSJ/20022_2"));
		AnimTexture.Add("20022_3",Global.TextAssetToTexture("SQSJ/20022_3"));
		
		AnimTexture.Add("30010_0",Global.TextAssetToTexture("SQSJ/30010_0"));
		AnimTexture.Add("30010_1",Global.TextAssetToTexture("SQSJ/30010_1"));
		AnimTexture.Add("30010_2",Global.TextAssetToTexture("SQSJ/30010_2"));
		AnimTexture.Add("30010_3",Global.TextAssetToTexture("SQSJ/30010_3"));
		
		AnimTexture.Add("35010_0",Global.TextAssetToTexture("SQSJ/35010_0"));
		AnimTexture.Add("35010_1",Global.TextAssetToTexture("SQSJ/35010_1"));
		AnimTexture.Add("35010_2",Global.TextAssetToTexture("SQSJ/35010_2"));
		AnimTexture.Add("35010_3",Global.TextAssetToTexture("SQSJ/35010_3"));
	}
	
	/// <summary>
	/// Adds a downloaded texture under the key given in param. Null data is ignored, and a key that
	/// is already present makes Add throw.
	/// </summary>
	void LoadPicDown(object retValue,object param)
	{
		byte[] btArr = (byte[]) retValue;
		string str = Convert.ToString(param);
		if(btArr != null)
		{
			Texture2D tex = Global.byte2texture(btArr);
			AnimTexture.Add(str,tex);
		}
	}
	
	#endregion
	
}
