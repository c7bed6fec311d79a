/*
 * Runs the chat window. It chooses the channel the player types into, filters the typed text and
 * sends it to the game server, then formats the server's chat responses into the shared
 * ChatMessage lists and the ChatScrollPanel. OnEnable subscribes to the MsgDispatch chat,
 * item-tip, name-menu and add-message events, and OnDisable removes them. Code that reads
 * chatMessage relies on Start having fetched it from Global.uiMsgReceive. Each received message is
 * also posted to a chat server over HTTP in a signed form. Static timers pace world, nearby and
 * horn sending across window instances, and Global keeps the channel and unsent text between
 * openings.
 */
using UnityEngine;
using DG.Tweening;
using System;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using System.Security.Cryptography;
using System.Text.RegularExpressions;
using ZalvaNo;

/// <summary>
/// Two page values drive most of the class: currentSelectPage is the channel a send goes to, and
/// curShowingPage is the channel whose history is listed. They can differ; for example, the history
/// can show every channel while sends go to templastChatType.
/// </summary>
public class Chat : CustomBehavior, ChatEventHandler
{
    public GameObject mFacePanel = null;
    public GameObject Panel;
    public GameObject changePref;

    public UILabel SelectButtonFont = null;
    public UILabel Warning = null;
    public UIInput input = null;
    public UILabel inputLabel;
    public UIScrollBar FaceScroll = null;
    public UIPanel uiMessagePanel = null;

    public GameObject btnTopAll = null;
    public GameObject btnTopCommon = null;
    public GameObject btnTopGuild = null;
    public GameObject btnTopPrivate = null;
    public GameObject btnTopTeam = null;
    public GameObject btnTopWorld = null;
    public GameObject btnTopSystem = null;

    public ChatScrollPanel chatScrollPanel = null;
    public UISprite[] mFaceSprites = null;
    public GameObject[] LowButton = null;
    public TweenRotation arrowRotation;
    public TweenHeight bgHeight;
    public TweenPosition bgPosition;
    public TweenAlpha bgAlpha;
    public GameObject ShelterObj;

    private ChatVoiceSystem ctVoiceSys = null;

    /// <summary>
    /// Counts touch-end events while a popup is open; OnMouseEvent closes the popup when this
    /// passes 1, which is on the second touch-end.
    /// </summary>
    private int showItemCount = 0;
    private string NameStr = "";
    private bool isLoading = false;
    private bool isShowItemPanel = false;
    private bool isShowChatChanel = false;
    private GameObject ButtonPanelPref;
    private GameObject SHowItemPanel;
    public GameObject HighSpeedPanel;
    private GameObject ButtonPanel;
    private ShowPanel sp;
    private Vector3 ShowItemPos;
    private ChatMessage chatMessage;
    private XmlDataParse _xmlDataParse;
    private UIAtlas faceAtlas;
    private UIAtlas public3Atlas;
    private ChatText last;
    /// <summary>
    /// Set by SelectTalkChanel (private mode) or ShowItem, so that Start does not overwrite a
    /// channel or input already chosen through Init.
    /// </summary>
    private bool inited = false;
    private Recieve m_Recieve = null;
    public GameObject VoiceButton;
    public GameObject PERSON_Redpoint;

    // 语音按钮事件
    private Vector2 DragStartPos;
    private Vector3 InputVec;

    private bool isRecord;
    private bool isPress;
    /// <summary>
    /// Message objects created by AddChatMessage, newest first when inserted; CloseButton_Click
    /// destroys them all and empties the list.
    /// </summary>
    List<MessObj> messObj = new List<MessObj>();
    int fontSize = 24;
    /// <summary>
    /// Insertion stops once messObj holds more than this many entries; because the check is Count
    /// &lt;= 32, the list can reach 33.
    /// </summary>
    int maxMessageCount = 32;
    /// <summary>
    /// -1 until a channel is chosen; 8 and 6 are view-only pages (all channels, and the type
    /// AddSystemMsg posts), which SendMesButtonClick swaps for a sendable channel before sending.
    /// </summary>
    int currentSelectPage = -1;
    /// <summary>
    /// Item position parsed from a "##n,...##" marker in the outgoing text and passed to every send
    /// call; int.MaxValue when no marker is found.
    /// </summary>
    volatile int NewShowItemPos = int.MaxValue;
    string TargetName = string.Empty;
	string warn = "请输入任意文字！！";
    List<GameObject> showingObjs = new List<GameObject>();
    /// <summary>
    /// Page whose history is currently listed; RealFirstShow returns early when asked for the same
    /// page again.
    /// </summary>
    int curShowingPage = -1;
    /// <summary>
    /// The "/Name " prefix written for the last private target, used to strip that prefix when a
    /// new target is chosen.
    /// </summary>
    string tempTalk = string.Empty;
    /// <summary>
    /// Last sendable channel chosen before switching to the all or system view; -1 until then.
    /// </summary>
    int templastChatType = -1;
    /// <summary>
    /// Indexed by chat type 0..6 to label a line, so any type used with these arrays must stay in
    /// that range.
    /// </summary>
    public static string[] ChanelStr = new string[] { "【私聊】", "【附近】", "【队伍】", "【公会】", "【世界】", "【喇叭】", "【系统】"};
    /// <summary>
    /// NGUI colour tags, indexed by chat type in step with ChanelStr.
    /// </summary>
    public static string[] colorStr = new string[] { "[ff00c8]", "[c8c8c8]", "[00ffff]", "[00ff00]", "[ffc800]", "[fa6104]", "[ff0000]" };
	/// <summary>
	/// How many times in a row the same text was sent on the world channel; reset to 1 when the
	/// text changes.
	/// </summary>
	static int LastWorldChatIndex = 0;
	static string LastWorldChatMessage = string.Empty;
	/// <summary>
	/// Starts at -30 so that the first world message passes the 6-second gap check: at Time.time 0
	/// the elapsed time is 30.
	/// </summary>
	static volatile float LastWorldChatTime = -30f;
    /// <summary>
    /// Shared by every channel that is not world, group, guild or private, so nearby and horn
    /// messages pace each other.
    /// </summary>
    static volatile float LastComChatTime = -30f;

    void OnEnable()
    {
        // Every AddListener here has a matching RemoveListener in OnDisable; both use the same
        // method groups, so adding a listener without its removal would leave it attached after
        // the window closes.
        MsgDispatch.AddListener((int)ClientListener.UI_CLICK_MOUSE, OnMouseEvent);

        MsgDispatch.AddListener((int)NetMsg.MSG_PRIVATELY_RES, GetResPrivate);
        MsgDispatch.AddListener((int)NetMsg.MSG_GROUP_CHAT_RES, GetResGroup);
        MsgDispatch.AddListener((int)NetMsg.MSG_GUILD_CHAT_RES, GetResGuild);
        MsgDispatch.AddListener((int)NetMsg.MSG_WORLD_CHAT_RES, GetResWorld);
        MsgDispatch.AddListener((int)NetMsg.MSG_HORN_CHAT_RES, GetResTrumpet);
        MsgDispatch.AddListener((int)NetMsg.MSG_NORMAL_CHAT_RES, GetResNormal);

        MsgDispatch.AddListener((int)ClientListener.UI_CHAT_SHOW_ITEMTIP_NOTICE, OnShowItemTip);
        MsgDispatch.AddListener((int)ClientListener.UI_CHAT_SHOW_NAME_POP_MENU, OnShowName);
        MsgDispatch.AddListener((int)ClientListener.UI_CHAT_ADD_MESSAGE, GetMsgFromServer);
        MsgDispatch.AddListener((int)ClientListener.CLOSEALLWINDOW, CloseButton_Click);

        // Music and sound effects that are on are muted while the window is open; OnDisable
        // switches them back on using the same settings.
        if (AfSettings.IsMusicOn)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.Music, false);
        }
        if (AfSettings.IsSoundEffectOn)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.SoundEffect, false);
        }

        // The handlers are assigned with =, so enabling the window again replaces them instead of
        // adding a second copy.
        UIEventListener.Get(VoiceButton.gameObject).onPress = this.onPressVoiceButton;
        UIEventListener.Get(VoiceButton.gameObject).onDragStart = this.onDragStartVoiceButton;
        UIEventListener.Get(VoiceButton.gameObject).onDrag = this.onDragVoiceButton;
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)ClientListener.UI_CLICK_MOUSE, OnMouseEvent);

        MsgDispatch.RemoveListener((int)NetMsg.MSG_PRIVATELY_RES, GetResPrivate);
        MsgDispatch.RemoveListener((int)NetMsg.MSG_GROUP_CHAT_RES, GetResGroup);
        MsgDispatch.RemoveListener((int)NetMsg.MSG_GUILD_CHAT_RES, GetResGuild);
        MsgDispatch.RemoveListener((int)NetMsg.MSG_WORLD_CHAT_RES, GetResWorld);
        MsgDispatch.RemoveListener((int)NetMsg.MSG_HORN_CHAT_RES, GetResTrumpet);
        MsgDispatch.RemoveListener((int)NetMsg.MSG_NORMAL_CHAT_RES, GetResNormal);

        MsgDispatch.RemoveListener((int)ClientListener.UI_CHAT_SHOW_ITEMTIP_NOTICE, OnShowItemTip);
        MsgDispatch.RemoveListener((int)ClientListener.UI_CHAT_SHOW_NAME_POP_MENU, OnShowName);
        MsgDispatch.RemoveListener((int)ClientListener.UI_CHAT_ADD_MESSAGE, GetMsgFromServer);
        MsgDispatch.RemoveListener((int)ClientListener.CLOSEALLWINDOW, CloseButton_Click);

        // A recording still running when the window closes is dropped: clearing isRecord first
        // makes ReleaseCurrentVoiceButton call Click_StopRecord(false), which stops without
        // sending.
        if (isRecord) // 取消发送
        {
            Global.Alert("取消录制！");
            Debug.Log("取消录制！");
            isRecord = false;
            ReleaseCurrentVoiceButton();
        }
        StopVoice(); // 关闭正在播放的语音
        if (chatMessage != null)
        {
            chatMessage.isShowChatPanel = false;
        }

        // Unsent text is kept unless the page is private (0); Start appends Global.saveLastChatMsg
        // back into the input the next time the window opens.
        if (currentSelectPage != 0)
        {
            Global.saveLastChatMsg = input.value;
        }

        Global.currenChatStyle = Global.curMainChatStyle;

        if (AfSettings.IsMusicOn)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.Music, AfSettings.IsMusicOn);
        }
        if (AfSettings.IsSoundEffectOn)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.SoundEffect, AfSettings.IsSoundEffectOn);
        }
    }

    void OnShowItemTip(object param)
    {
        ShowItemTip((string)param);
    }

    void OnShowName(object param)
    {
        ShowName((string)param);
    }

    /// <summary>
    /// Takes a Dictionary&lt;string,string&gt;: "way" equal to 私聊 opens private chat with "name" as
    /// target, and 展示 puts "name" into the input as item text. Other values do nothing, and a null
    /// param returns at once.
    /// </summary>
    public override void Init(object param)
    {//初始化
        if (param == null)
        {
            return;
        }

		Dictionary<string, string> param2 = param as Dictionary<string, string>;
		if(param2["way"]=="私聊")
        {
			string name = param2["name"];
			// Cleared so that Start does not append the old unsent text after the new "/Name "
			// prefix.
			Global.saveLastChatMsg = string.Empty;
			this.SelectTalkChanel(false, name);
		}
        else if(param2["way"]=="展示")
        {
			string item = param2["name"];
			this.ShowItem(item);	
		}
	}

    void Awake()
    {
        m_Recieve = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
        input.selectAllTextOnFocus = false;
        chatScrollPanel.Init();
        // barSize 0.125 makes the face scrollbar thumb one eighth of its track.
        FaceScroll.Karl_IsChange = true;
        FaceScroll.barSize = 0.125f;

        // Registers the private-message red dot under the key 私聊2; OnDestroy cancels the same key,
        // and SelectPerChatButton_Click clears its status.
        Global.uiMsgReceive.mNoticeSystem.Register("私聊2", PERSON_Redpoint);
    }

    void OnDestroy()
    {
        Global.uiMsgReceive.mNoticeSystem.Cancel("私聊2");
    }

    void Start()
    {
        // Restores the last channel only when Init has not already chosen one.
        if (!inited)
            SelectTalkChanel(true, "");

        _xmlDataParse = XmlDataParse.mInstance;
        ctVoiceSys = ChatVoiceSystem.mInstance;

        // Loads both atlases once; GetFaceAtlas and GetPublic3Atlas hand them out later. If the
        // face atlas fails to load, the face sprites keep their existing atlas.
        UIAtlas altas = Resources.Load("GameController/Prefab/Face/FaceAltas", typeof(UIAtlas)) as UIAtlas;
        UIAtlas altas2 = Resources.Load("CommonAtlas/PubAtlas3/PublicAtlas3", typeof(UIAtlas)) as UIAtlas;
        faceAtlas = altas;
        public3Atlas = altas2;

        if (altas != null)
        {
            for (int i = 0; i < mFaceSprites.Length; i++)
            {
                mFaceSprites[i].atlas = altas;
            }
        }
        isLoading = false;

        // chatMessage must be set before FirstShow below, because RealFirstShow reads its message
        // lists.
        chatMessage = Global.uiMsgReceive._ChatMessage;
        chatMessage.isShowChatPanel = true;

        ButtonPanelPref = Resources.Load("GameController/Prefab/Chat/buttonPanel", typeof(GameObject)) as GameObject;
        mFacePanel.SetActive(false);
        HighSpeedPanel.SetActive(false);
        changePref.SetActive(false);
        ShelterObj.SetActive(false);
        isShowItemPanel = false;
        SetSelectButtonFont();
        isShowChatChanel = false;

        if (!String.IsNullOrEmpty(Global.saveLastChatMsg))
        {
            // Appends instead of assigning, so a "/Name " prefix written earlier by
            // SelectTalkChanel stays in front of the restored text.
            input.value += Global.saveLastChatMsg;
        }

        input.label.keepCrispWhenShrunk = UILabel.Crispness.Never;

        btnTopAll.GetComponent<UISprite>().spriteName = "button on";

        // An unset page (-1) opens the all-channel history, page 8. After the history is shown, a
        // view-only page (-1, 8 or 6) is replaced by Global.currenChatStyle, so that sending goes
        // to a real channel.
        FirstShow(currentSelectPage == -1 ? 8 : currentSelectPage , true);

        if (currentSelectPage == -1 || currentSelectPage == 8 || currentSelectPage == 6)
        {
            currentSelectPage = Global.currenChatStyle;

        }
        SetSelectButtonFont();

    }

    /// <summary>
    /// Forwards to RealFirstShow; IsFistOpen only matters when the chosen channel has no messages.
    /// </summary>
    void FirstShow(int type, bool IsFistOpen = false)
    {
        RealFirstShow(type, IsFistOpen);
    }

    /// <summary>
    /// AllRecieveMessage and AllMessageType are parallel lists: entry i of one is the type of entry
    /// i of the other. Filtering walks both with the same index, so they must always grow together,
    /// as GetResMsg does.
    /// </summary>
    void RealFirstShow(int type, bool IsFistOpen)
    {
        if (curShowingPage == type)
        {
            return;
        }
        curShowingPage = type;
        UpdateLeftButtonState();

        List<string> list = new List<string>();
        if (type != 8)
        {
            for (int i = 0; i < chatMessage.AllRecieveMessage.Count; i++)
            {
                if (chatMessage.AllMessageType[i] == type)
                {
                    list.Add(chatMessage.AllRecieveMessage[i]);
                }
            }
            if (list.Count > 0)
            {
                chatScrollPanel.Show(type, list.ToArray());
            }
            else
            {
                // On first opening, an empty channel falls back to the all-channel view and marks
                // the all button. On a later click, the empty channel is shown as it is.
                if (IsFistOpen)
                {
                    chatScrollPanel.Show(8, null);
                    ShowAllButton_Click();
                }
                else
                {
                    chatScrollPanel.Show(type, null);
                }
            }
        }
        else
        {
            chatScrollPanel.ShowAll(chatMessage.AllRecieveMessage.ToArray(), chatMessage.AllMessageType.ToArray());
        }
    }

    /// <summary>
    /// Default covers the view-only pages and any unknown value by showing the world label. Only
    /// the horn page (5) hides the voice button.
    /// </summary>
    void SetSelectButtonFont()
    {
        switch (currentSelectPage)
        {
            case 0:
                SelectButtonFont.text = "私  聊";
                VoiceButton.SetActive(true);
                break;
            case 1:
                SelectButtonFont.text = "附  近";
                VoiceButton.SetActive(true);
                break;
            case 2:
                SelectButtonFont.text = "队  伍";
                VoiceButton.SetActive(true);
                break;
            case 3:
                SelectButtonFont.text = "公  会";
                VoiceButton.SetActive(true);
                break;
            case 4:
                SelectButtonFont.text = "世  界";
                VoiceButton.SetActive(true);
                break;
            case 5:
                SelectButtonFont.text = "喇  叭";
                VoiceButton.SetActive(false);
                break;        
            default:
                SelectButtonFont.text = "世  界";
                VoiceButton.SetActive(true);
                break;
        }
    }

    /// <summary>
    /// With isNormal true, restores Global.lastChatType, mapping the horn channel (5) to the
    /// all-channel page 8. Otherwise it switches to private chat with Name, rewrites the input to
    /// start with "/Name " and returns early when Name is the local player.
    /// </summary>
    public void SelectTalkChanel(bool isNormal, string Name)
    {
        if (isNormal)//normal
        {
            if(Global.lastChatType==5)
            {
                currentSelectPage = 8;
            }else{
                currentSelectPage = Global.lastChatType;
            }
        }
        else//私聊
        {
            if (Name == Global.mInterClient.mMainCharacter.mName)//与自己聊天
            {
                return;
            }
            TargetName = Name;
            currentSelectPage = 0;
            Global.currenChatStyle = 0;

            string savelastString = string.Empty;

            // Strips the previous target's prefix. For example, with tempTalk "/Amy " and input
            // "/Amy hello", the first 5 characters are removed, leaving "hello", which becomes
            // "/Bob hello" for target Bob. While tempTalk is empty it matches any input, so the
            // whole input is kept.
            if (!String.IsNullOrEmpty(input.value) && input.value.Contains(tempTalk))
            {
                int length = tempTalk.Length;
                savelastString = input.value.Substring(length, input.value.Length - length);
                input.value = "/" + Global.ChangeAreaNumber(TargetName) + " " + savelastString;
            }
            else
            {
                string temp = input.value;
                input.value = "/" + Global.ChangeAreaNumber(TargetName) + " " + temp;
            }

            // tempTalk stores the raw TargetName, whereas the input prefix uses
            // Global.ChangeAreaNumber(TargetName); the two strings match only when that call
            // leaves the name unchanged.
            if (!String.IsNullOrEmpty(TargetName))
                tempTalk = "/" + TargetName + " ";

            inited = true;
        }

        SetSelectButtonFont();
    }

    /// <summary>
    /// Replaces the whole input with the item text and sets inited so that Start keeps it.
    /// </summary>
    void ShowItem(string name)
    {
        inited = true;
        input.value = name;
        SetSelectButtonFont();
    }

    void ShowItemTip(string text)
    {
        StartCoroutine(TransformItemTip(text));
    }

    /// <summary>
    /// Handles touch-end events while a popup is open. With an item panel, the second touch-end
    /// outside it (sp.isClickPanel false), or a close request from the panel, destroys it. With
    /// only the name ButtonPanel, the second touch-end destroys that panel.
    /// </summary>
    void OnMouseEvent(object param)
    {
        int mouseCode = (int)param;
        if (isShowItemPanel)
        {
            if (SHowItemPanel != null && sp != null)
            {
                if (mouseCode == (int)MouseUIEventListener.EVENT_ID.UI_TOUCH_END && !sp.isClickPanel)
                {
                    showItemCount++;
                    if (showItemCount > 1)
                    {
                        showItemCount = 0;
                        if (SHowItemPanel != null)
                        {
                            Destroy(SHowItemPanel);
                            SHowItemPanel = null;
                            sp = null;
                        }
                        isShowItemPanel = false;
                        return;
                    }
                }

                if (sp.isClosePanel)
                {
                    if (SHowItemPanel != null)
                    {
                        if (showItemCount > 0)
                        {
                            showItemCount = 0;
                        }
                        Destroy(SHowItemPanel);
                        SHowItemPanel = null;
                        sp = null;
                    }
                    isShowItemPanel = false;
                    return;
                }
                else
                {
                    // A click inside the panel is consumed here so that the next outside touch is
                    // counted again.
                    if (sp.isClickPanel)
                    {
                        sp.isClickPanel = false;
                    }
                }
            }
            else
            {
                if (mouseCode == (int)MouseUIEventListener.EVENT_ID.UI_TOUCH_END)
                {
                    showItemCount++;
                    if (showItemCount > 1)
                    {
                        showItemCount = 0;
                        if (ButtonPanel != null)
                        {
                            Destroy(ButtonPanel);
                            ButtonPanel = null;
                        }
                        isShowItemPanel = false;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Polls XmlDataParse flags: a pending item tip starts TransformItemTip, and a pending name
    /// opens the name menu. Each flag is cleared so that it triggers once. It also hides the
    /// loading indicator once the message panel's z is above -9.
    /// </summary>
    void Update2()
    {
        if (!isLoading)
        {
            if (uiMessagePanel.transform.localPosition.z > -9.0f)
            {
                isLoading = true;
                UnLoading();
            }
        }
        if (_xmlDataParse != null && _xmlDataParse.isShowItem)
        {
            StartCoroutine(TransformItemTip(_xmlDataParse.ItemAttr));
            _xmlDataParse.isShowItem = false;
        }

        if (_xmlDataParse != null && _xmlDataParse.isShowName)
        {
            _xmlDataParse.isShowName = false;
            NameStr = _xmlDataParse.NameStr;
            ClickName();
        }
    }

    /// <summary>
    /// Scrolls so the newest line shows. The clip offset and the panel position are moved by
    /// opposite amounts to keep the content in place. For example, a last line at y -600 gives
    /// offsetY -350, so the clip offset y is -350 and the panel y is 360.
    /// </summary>
    void SetScrollViewToBottom()
    {
        if (showingObjs.Count > 0)
        {
            float offsetY = 250;
            offsetY += showingObjs[showingObjs.Count - 1].transform.localPosition.y;
            uiMessagePanel.GetComponent<UIPanel>().clipOffset = new Vector3(0, offsetY, 0);

            Vector3 pos = uiMessagePanel.transform.localPosition;
            pos.y = 10 - offsetY;
            uiMessagePanel.transform.localPosition = pos;
        }
    }

    /// <summary>
    /// Posts a type-6 line through UI_CHAT_ADD_MESSAGE; GetMsgFromServer receives it and adds it to
    /// chatScrollPanel.
    /// </summary>
    public static void AddSystemMsg(string msg)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["type"] = 6;
        dic["msg"] = msg;
        MsgDispatch.SendMsg((int)ClientListener.UI_CHAT_ADD_MESSAGE, dic);
    }

    public static void AddQitaMsg(int type, string msg)
    {
        Dictionary<string, object> dic = new Dictionary<string, object>();
        dic["type"] = type;
        dic["msg"] = msg;
        MsgDispatch.SendMsg((int)ClientListener.UI_CHAT_ADD_MESSAGE, dic);
    }

    /// <summary>
    /// Expects the dictionary built by AddSystemMsg or AddQitaMsg, holding an int "type" and a
    /// string "msg".
    /// </summary>
    void GetMsgFromServer(object pp)
    {
        Dictionary<string, object> dic = (Dictionary<string, object>)pp;
        int type = (int)dic["type"];
        string msg = (string)dic["msg"];
        chatScrollPanel.Add(type, msg);
    }

    /// <summary>
    /// Stacks the lines downward at x -531: the first at y 0, and each next one below the previous
    /// by its RealHeight(8). For example, heights 30 and 50 put the second line at -30 and the
    /// third at -80. It then scrolls to the bottom.
    /// </summary>
    void RefreshLoc()
    {
        for (int i = 0; i < showingObjs.Count; i++)
        {
            GameObject go = showingObjs[i];
            ChatText comp = go.GetComponent<ChatText>();
            if (i == 0)
            {
                go.transform.localPosition = new Vector3(-531, 0, 0);
            }
            else
            {
                go.transform.localPosition = new Vector3(-531, showingObjs[i - 1].transform.localPosition.y - comp.RealHeight(8), 0);
            }
            go.SetActive(true);
            comp.UpdateCollider2();
        }
        SetScrollViewToBottom();
    }

    void ShowName(string name)
    {
        NameStr = name;
        ClickName();
    }

    /// <summary>
    /// Opens the player popup (view info, add friend, private chat, invite, block, rival) for
    /// NameStr. Any open name or item popup is closed first, so only one exists at a time.
    /// </summary>
    void ClickName()
    {
        if (NameStr == Global.mInterClient.mMainCharacter.mName)
        {
            Global.Alert("无法对自己进行操作！");
            return;
        }

        if (ButtonPanel != null)
        {
            Destroy(ButtonPanel);
            ButtonPanel = null;
        }

        if (SHowItemPanel != null)
        {
            Destroy(SHowItemPanel);
            SHowItemPanel = null;
            sp = null;
            showItemCount = 0;
        }

        ButtonPanel = GameObject.Instantiate(ButtonPanelPref) as GameObject;
        ButtonPanel.transform.parent = this.gameObject.transform;
        ButtonPanel.transform.position = ShowItemPos;
        ButtonPanel.transform.localPosition = new Vector3(31f, 21f, 0);

        // Keeps the popup at least 40 units below the top-right anchor so that it stays on screen.
        if (ButtonPanel.transform.localPosition.y > Global.mRTAnchor.transform.localPosition.y - 40)
        {
            ButtonPanel.transform.localPosition = new Vector3(ButtonPanel.transform.localPosition.x, Global.mRTAnchor.transform.localPosition.y - 40, ButtonPanel.transform.localPosition.z);
        }

        ButtonPanel.transform.localScale = Vector3.one;

        // Points every UIButtonMessage in the popup at this object, so the popup's button messages
        // reach this component's click handlers.
        UIButtonMessage[] temp = ButtonPanel.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < temp.Length; i++)
        {
            temp[i].target = this.gameObject;
        }
        UILabel tempLabel = Global.FindChildGameObject(ButtonPanel, "0.name").GetComponent<UILabel>();
        tempLabel.text = Global.ChangeAreaNumber(NameStr);
        isShowItemPanel = true;
    }

    /// <summary>
    /// Also clears NameStr, so the target name must be read before this call, as each click handler
    /// does.
    /// </summary>
    void CloseButtonPanel()//关闭personalpanel
    {
        Destroy(ButtonPanel);
        ButtonPanel = null;
        NameStr = "";
    }

    /// <summary>
    /// item_param is "code,id,..." in comma-separated form. The id falls back to a name lookup when
    /// it is missing or 0. If the item description is not cached, the first call requests it and
    /// the coroutine restarts itself 1 s later; restarts at waitCount 1 and 2 try again, and
    /// waitCount 3 gives up.
    /// </summary>
    IEnumerator TransformItemTip(string item_param, int waitCount = 0)
    {
        if (waitCount > 0)
            yield return new WaitForSeconds(1f);

        InterMsg.InterItem item = new InterMsg.InterItem();

        string[] param = item_param.Split(',');
        // Split always returns at least one element, so this branch runs for any input, including
        // an empty string.
        if (param.Length > 0)
        {
            string name = param[0];//指物品代码
            int itemid = 0;
            if (param.Length > 1)
                int.TryParse(param[1], out itemid);//物品系统ID

            if (itemid == 0)
            {
                itemid = FindItemID(name);
            }

            if (!Global.mInterClient.mItemDesp2.ContainsKey(itemid))
            {
                if (0 == waitCount)
                {
                    Global.mInterClient.GetItemDesp(itemid, name);
                    StartCoroutine(TransformItemTip(item_param, 1));
                }
                else if (waitCount < 3)
                {
                    StartCoroutine(TransformItemTip(item_param, waitCount + 1));
                }

                yield break;
            }
            item.mName = name;
            item.mTypeID = itemid;
           
        }

        // Only a full record of 70 or more fields fills every stat from fields 2 to 69; shorter
        // input shows the tip by type id alone. A non-numeric field here makes int.Parse throw and
        // ends the coroutine.
        if (param.Length >= 70)
        {
            item.mLevel = int.Parse(param[2]);
            item.mItemlevel = int.Parse(param[2]);
            item.mLuck = int.Parse(param[3]);       // 幸运
            item.mDuraMax = int.Parse(param[4]);//最大持久
            item.mDuration = int.Parse(param[5]);//持久
            item.mItemFlags = int.Parse(param[6]);
            item.mAddAC = int.Parse(param[7]);      // 增加物抗
            item.mAddMAC = int.Parse(param[8]);     // 增加魔抗
            item.mAddDC = int.Parse(param[9]);      // 增加物攻
            item.mAddMC = int.Parse(param[10]);      // 增加魔功
            item.mAddSC = int.Parse(param[11]);      // 增加道术
            item.mProtect = int.Parse(param[12]);    // 强度（防御）
            item.mAddHp = int.Parse(param[13]);      // 增加生命值
            item.mAddMp = int.Parse(param[14]);      // 增加魔法值
            item.mComat_effectiveness = int.Parse(param[15]);    //战斗力加成
            item.mQuality = int.Parse(param[16]);	//品质等级

            item.mUpgradeCount = int.Parse(param[17]);	 //强化次数
            item.mMaxUpgradeCount = int.Parse(param[18]);	//强化次数最大值
            item.mCurUpgradCount = int.Parse(param[19]);	//当前还可强化次数
            item.mStrongHp = int.Parse(param[20]);		//当前强化的hp值
            item.mStrongMp = int.Parse(param[21]);		//当前强化的mp值
            item.mStrongAc = int.Parse(param[22]);		//当前强化的ac值
            item.mStrongAcMax = int.Parse(param[23]);	//当前强化的ac值上限
            item.mStrongMac = int.Parse(param[24]);		//当前强化的mac值
            item.mStrongMacMax = int.Parse(param[25]);	//当前强化的mac值上限
            item.mStrongDc = int.Parse(param[26]);		//当前强化的dc值
            item.mStrongDcMax = int.Parse(param[27]);	//当前强化的dc值上限
            item.mStrongMc = int.Parse(param[28]);		//当前强化的mc值
            item.mStrongMcMax = int.Parse(param[29]);	//当前强化的mc值上限
            item.mStrongSc = int.Parse(param[30]);		//当前强化的sc值
            item.mStrongScMax = int.Parse(param[31]);	//当前强化的sc值上限
            item.mNextStrongHp = int.Parse(param[32]);	//下一级强化的hp值
            item.mNextStrongMp = int.Parse(param[33]);	//下一级强化的mp值
            item.mNextStrongAc = int.Parse(param[34]);	//下一级强化的ac值
            item.mNextStrongAcMax = int.Parse(param[35]); 	//当前强化的ac值上限
            item.mNextStrongMac = int.Parse(param[36]);	 	//下一级强化的mac值
            item.mNextStrongMacMax = int.Parse(param[37]);	//当前强化的mac值上限
            item.mNextStrongDc = int.Parse(param[38]);	 	//下一级强化的dc值
            item.mNextStrongDcMax = int.Parse(param[39]);	//当前强化的dc值上限
            item.mNextStrongMc = int.Parse(param[40]);	 	//下一级强化的mc值
            item.mNextStrongMcMax = int.Parse(param[41]);	//当前强化的mc值上限
            item.mNextStrongSc = int.Parse(param[42]);	 	//下一级强化的sc值
            item.mNextStrongScMax = int.Parse(param[43]);	//当前强化的sc值上限

            item.mSpiritLevel = int.Parse(param[44]);        //灵气等级
            item.mMaxSpiritLevel = int.Parse(param[45]);     //灵气等级

            item.mRefineHp = int.Parse(param[46]);		//当前强化的hp值
            item.mRefineMp = int.Parse(param[47]);//当前强化的mp值
            item.mRefineAc = int.Parse(param[48]);//当前强化的ac值
            item.mRefineAcMax = int.Parse(param[49]);//当前强化的ac值上限
            item.mRefineMac = int.Parse(param[50]);//当前强化的mac值
            item.mRefineMacMax = int.Parse(param[51]);//当前强化的mac值上限
            item.mRefineDc = int.Parse(param[52]);//当前强化的dc值
            item.mRefineDcMax = int.Parse(param[53]);//当前强化的dc值上限
            item.mRefineMc = int.Parse(param[54]);//当前强化的mc值
            item.mRefineMcMax = int.Parse(param[55]);//当前强化的mc值上限
            item.mRefineSc = int.Parse(param[56]);//当前强化的sc值
            item.mRefineScMax = int.Parse(param[57]);//当前强化的sc值上限
            item.mNextRefineHp = int.Parse(param[58]);//下一级强化的hp值
            item.mNextRefineMp = int.Parse(param[59]);//下一级强化的mp值
            item.mNextRefineAc = int.Parse(param[60]);//下一级强化的ac值
            item.mNextRefineAcMax = int.Parse(param[61]); //当前强化的ac值上限
            item.mNextRefineMac = int.Parse(param[62]);//下一级强化的mac值
            item.mNextRefineMacMax = int.Parse(param[63]);//当前强化的mac值上限
            item.mNextRefineDc = int.Parse(param[64]);//下一级强化的dc值
            item.mNextRefineDcMax = int.Parse(param[65]);//当前强化的dc值上限
            item.mNextRefineMc = int.Parse(param[66]);//下一级强化的mc值
            item.mNextRefineMcMax = int.Parse(param[67]);//当前强化的mc值上限
            item.mNextRefineSc = int.Parse(param[68]);//下一级强化的sc值
            item.mNextRefineScMax = int.Parse(param[69]);//当前强化的sc值上限
            ItemTipPanel.Instance.Init(item, 0, "", true, true);
        }
        else
        { 
           ItemTipPanel.Instance.Init(null, item.mTypeID, "", true, true);
        }
    }

    /// <summary>
    /// Linear scan of the cached descriptions that returns the first name match; 0 means the name
    /// was not found.
    /// </summary>
    int FindItemID(string name)
    {
        Dictionary<int, InterMsg.InterItemDef> temp = Global.mInterClient.mItemDesp2;
        foreach (KeyValuePair<int, InterMsg.InterItemDef> item in temp)
        {
            if (item.Value.mName == name)
            {
                return item.Value.mTypeID;
            }
        }
        return 0;
    }

    /// <summary>
    /// Converts HTML-style markup to NGUI tags. For example, "&lt;font
    /// color='#ff0000'&gt;A&lt;/font&gt;&lt;br&gt;" becomes "[ff0000]A\n". Every "'&gt;" is
    /// replaced, not only those that close a font tag.
    /// </summary>
    string TipStringHander(string desp)
    {
        if (!string.IsNullOrEmpty(desp))
        {
            desp = desp.Replace("<br>", "\n");
            desp = desp.Replace("<br/>", "\n");
            desp = desp.Replace("</br>", "");

            desp = desp.Replace("<font color='#", "[");
            desp = desp.Replace("'>", "]");
            desp = desp.Replace("</font>", "");
        }
        return desp;
    }

    /// <summary>
    /// Builds a line as colour tag, channel label, space, "[-]" and then the text, using the type
    /// at index count. It creates a ChatText from the changePref template and records it in
    /// showingObjs and messObj.
    /// </summary>
    void AddChatMessage(string text, int count, bool isInserst)
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append(colorStr[chatMessage.AllMessageType[count]]);
        strBuilder.Append(ChanelStr[chatMessage.AllMessageType[count]]);
        strBuilder.Append(" ");
        if (chatMessage.AllMessageType[count] == (int)ChatType.CT_SYSTEM)
        {
            strBuilder.Append("[-]");
            strBuilder.Append(text);
        }
        else
        {
            strBuilder.Append("[-]");
            strBuilder.Append(text);
        }
        GameObject newMessage = NGUITools.AddChild(uiMessagePanel.gameObject, changePref);
        newMessage.SetActive(true);
        ChatText chatText = newMessage.GetComponent<ChatText>();
        string textMessage = strBuilder.ToString();
        // An item-face line carries "name,level" after the full-width colon. For example,
        // "...：[%99%]Sword,5" gives info "Sword" and level 5, and removes "Sword,5" from the shown
        // text. If the text has a different shape, the line becomes a single space.
        if (textMessage.Contains("[%99%]"))
        {
            string info = "";
            int level = 0;
            try
            {
                string s = NGUIText.StripSymbols(textMessage).Split('：')[1];
                info = s.Replace("[%99%]", "").Split(',')[0];
                level = int.Parse(s.Replace("[%99%]", "").Split(',')[1]);
                textMessage = textMessage.Replace(info + "," + level, "");
            }
            catch
            {
                textMessage = " ";
            }
            (chatText).init(this, fontSize, (int)uiMessagePanel.baseClipRegion.z - 35,
                chatMessage.AllMessageType[count], textMessage, true, 4f, true, info , level);
        }
        else
        {
            (chatText).init(this, fontSize, (int)uiMessagePanel.baseClipRegion.z - 35,
                chatMessage.AllMessageType[count], textMessage, true, 4f);
        }
        showingObjs.Add(newMessage);

        MessObj item;
        item = new MessObj();
        item.chatText = chatText;
        item.oj = newMessage;
        item.type = chatMessage.AllMessageType[count];

        // While isInserst is true and the list is not over the cap, the new line goes to the front
        // and is parked off-screen at z -10000 until it attaches above the previous top line. Past
        // the cap, inserted lines are destroyed right away.
        if (isInserst && messObj.Count <= maxMessageCount)
        {
            if (messObj.Count > 0)
            {
                chatText.transform.localPosition = new Vector3(0, 0, -10000);
                chatText.StartCoroutine(chatText.AppendAttachChatTextTop(messObj[0].chatText));
            }
            messObj.Insert(0, item);
        }
        else
        {
            if (!isInserst)
            {
                messObj.Add(item);
            }
            else
            {
                item.chatText.StopAllCoroutines();
                Destroy(item.oj);
            }
        }
    }

    void Loading()
    {
        isLoading = true;
        Global.uiMsgReceive.JiaZai.SetActive(true);
    }

    void UnLoading()
    {
        if (isLoading)
        {
            isLoading = false;
            Global.uiMsgReceive.JiaZai.SetActive(false);
        }
    }

    /// <summary>
    /// Opens or collapses the channel menu by playing the arrow, alpha, position and height tweens
    /// forward or backward.
    /// </summary>
    void ShowChatChanel()
    {
        if (isShowChatChanel)
        {
            ShelterObj.SetActive(true);
            arrowRotation.PlayForward();
            bgAlpha.delay = 0f;
            bgHeight.duration = 0.36f;//为了在弹开时背景颜色能恢复
            bgAlpha.PlayForward();
            bgPosition.PlayForward();
            bgHeight.PlayForward();

            for (int i = 0; i < LowButton.Length; i++)
            {
                // Opening raises each button still low to y 55*(i+1) over 0.05*(i+1) s; for
                // example, the third button (i 2) reaches y 165 in 0.15 s. Collapsing sends each
                // button to the origin with the same timing.
                if (LowButton[i].transform.localPosition.y <= 37 * (i + 1))
                {
                    Tweener t = LowButton[i].transform.DOLocalMove(new Vector3(LowButton[i].transform.localPosition.x, 55 * (i + 1), LowButton[i].transform.localPosition.z), 0.05f * (i + 1));
                    t.SetEase(Ease.Linear);
                }
            }
        }
        else
        {
            ShelterObj.SetActive(false);
            arrowRotation.PlayReverse();
            bgHeight.duration = 0.5f;//为了在收起彩虹条时背景颜色能及时显示
            bgAlpha.delay = 0.3f;
            bgAlpha.PlayReverse();
            bgPosition.PlayReverse();
            bgHeight.PlayReverse();
            for (int i = 0; i < LowButton.Length; i++)
            {
                if (LowButton[i].transform.localPosition.y >= 0)
                {
                    Tweener t = LowButton[i].transform.DOLocalMove(Vector3.zero, 0.05f * (i + 1));
                    t.SetEase(Ease.Linear);
                }
            }
        }
    }

    /// <summary>
    /// Filters the text, appends GPS and calls the client method for the event type. The filters
    /// run in order: "url" and "vrl" become "***", square brackets become full-width ones, and then
    /// "【%" and "%】" are changed back so that "[%3%]" face tokens survive.
    /// </summary>
    void SendMessageToServer(int type, string text, string target,string GPS)
    {
        StringBuilder strBuilder = new StringBuilder();
        strBuilder.Append(text)
            .Replace("url", "***")
            .Replace("vrl", "***")
            .Replace("URL", "***")
            .Replace("VRL", "***")
            .Replace('[', '【')
            .Replace(']','】')
            .Replace("【%","[%")
            .Replace("%】", "%]")
            .Append(GPS)
            .Replace("[url=", "[vrl=")
            .Replace("[/url]", "[/vrl]");

        text = strBuilder.ToString();

        switch (type)
        {
            case (int)ChatEvent.EVENT_PRIVATELY:
                string sendMessage = string.Empty;
                // Private text comes from SendMesButtonClick with the space after "/Name" still in
                // front, so one leading space is removed here.
                if ((text.Substring(0, 1)).Equals(" "))//如果选择表情发送会出现空格，需要去掉
                {
                    sendMessage = text.Substring(1);
                }
                else
                {
                    sendMessage = text.Substring(0);
                }
                Global.mInterClient.PrivateChat(target, sendMessage, NewShowItemPos);
                break;
            case (int)ChatEvent.EVENT_NORMAL:
                Global.mInterClient.NormalChat(text, NewShowItemPos);
                break;
            case (int)ChatEvent.EVENT_GROUP:
                Global.mInterClient.GroupChat(text, NewShowItemPos);
                break;
            case (int)ChatEvent.EVENT_GUILD:
                Global.mInterClient.GuildChat(text, NewShowItemPos);
                break;
            case (int)ChatEvent.EVENT_WORLD:
                Global.mInterClient.WorldChat(text, NewShowItemPos);
                break;
            case (int)ChatEvent.EVENT_HORN:
                Global.mInterClient.HornChat(text, NewShowItemPos);
                break;
        }
    }

    #region
    /// <summary>
    /// Appends a quick phrase chosen in the HighSpeed panel to the input.
    /// </summary>
    public void HighSpeedTalk(string text)
    {
        input.value += text;
    }

    public void CloseHighSpeed()
    {
        HighSpeedPanel.SetActive(false);
    }
    #endregion
    #region 点击聊天窗口出现的按钮
    void ckzb_Click()
    {
        CloseButton_Click();
		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("角色信息", null, NameStr));
        CloseButtonPanel();
    }

    void jwhy_Click()//加为好友
    {
        MsgDispatch.SendMsg((int)NCEventID.FRIENDLIST_OPERATE_FRIENDITORE, NameStr);
        CloseButtonPanel();
    }

    void siliao_Click()
    {
        SelectTalkChanel(false, NameStr);
        CloseButtonPanel();
    }

    void yqzd_Click()//邀请组队
    {
        if (NameStr == Global.mInterClient.mMainCharacter.mName)
        {
            Global.Alert("不能邀请自己组队！");
            return;
        }
        MsgDispatch.SendMsg((int)AFGroupEventID.HEROLIST_INVITE_GROUP, NameStr);
        CloseButtonPanel();
    }

    void pbcr_Click()//屏蔽此人
    {
        Global.mInterClient.FriendChange(NameStr, (int)InterMsg.MessageHeadNumber.FRIENDS_DEFINE_TYPE.FRIENDS_TYPE_BLACKLIST);
        Global.Alert("已将 " + NameStr + " 拉至黑名单");
        CloseButtonPanel();
    }

    void tjds_Click()//加入对手
    {
        Global.mInterClient.FriendChange(NameStr, (int)InterMsg.MessageHeadNumber.FRIENDS_DEFINE_TYPE.FRIENDS_TYPE_ENEMYLIST);
		if(config.SongShen)
        {
			Global.Alert ("已将 " + NameStr + " 加入屏蔽列表");
		}
        else
        {
			Global.Alert (NameStr + " 现在是您的对手");
		}
    }

    void zd_Click()
    {
        CloseButtonPanel();
    }
    #endregion

    /// <summary>
    /// Face names are numbers. Faces 1 to 20 are added for everyone as "[%n%]", faces above 20 only
    /// for VIP players, and a non-VIP player instead gets an alert and the level-up canvas. Names
    /// that do not parse count as 0 and add nothing.
    /// </summary>
    void SelectFace(GameObject sender)
    {
        mFacePanel.SetActive(false);
        if (sender != null)
        {
            int faceNumber = 0;
            int.TryParse(sender.name, out faceNumber);
            if (faceNumber > 0 && faceNumber <= 20)
            {
                input.value += "[%" + sender.name + "%]";
            }
            else if (faceNumber > 20)
            {
                if (Global.mInterClient.mMainCharacter.mVip > 0)
                {
                    input.value += "[%" + sender.name + "%]";
                }
                else
                {
                    Global.Alert("您不是VIP用户，不能使用VIP专属表情!!");

                    MsgDispatch.SendMsg((int)ClientListener.UI_CHAT_ACTIVE_LEVEL_UP_CANVAS, 1);
                }
            }
        }
    }

    #region Buttons
    public void HighSpeedButton_click()
    {
        mFacePanel.SetActive(false);
        if (!HighSpeedPanel.activeSelf)
        {
            HighSpeedPanel.SetActive(true);
            HighSpeed temp = HighSpeedPanel.GetComponent<HighSpeed>();
            temp.Init(this);
        }
        else
        {
            HighSpeedPanel.SetActive(false);
        }
    }

    /// <summary>
    /// Bound to CLOSEALLWINDOW as well as the close button, so it takes an unused parameter. The
    /// page is saved to Global.lastChatType, which SelectTalkChanel(true) restores on the next
    /// Start.
    /// </summary>
    void CloseButton_Click(object obj = null)
    {
        chatMessage.isShowChatPanel = false;
        for (int i = 0; i < messObj.Count; i++)
        {
            messObj[i].chatText.StopAllCoroutines();
            Destroy(messObj[i].oj);
        }
        messObj.RemoveRange(0, messObj.Count);
        Global.lastChatType = currentSelectPage;
    }

    public void CurrentChatButton_Click()
    {
        isShowChatChanel = !isShowChatChanel;
        ShowChatChanel();
    }

    public void SendMesButton_Click()
    {
        SendMesButtonClick(string.Empty);
    }

    /// <summary>
    /// Looks for "[%n%]" tokens, and at the first one whose number is 99 replaces "99" with "98".
    /// Replace works on the whole input, so every "99" in it changes, and the method returns after
    /// that first token.
    /// </summary>
    private void ShieldSpecialStr()
    {
        Regex reg = new Regex(@"\[%\d+?%]");
        MatchCollection col = reg.Matches(input.value);
        if (col.Count > 0)
        {
            string resStr = string.Empty;
            int resInt = 0;
            foreach (Match mh in col)
            {
                resStr = mh.Value.Substring(2, mh.Value.Length - 4);
                if (int.TryParse(resStr, out resInt))
                {
                    if (resInt == 99)
                    {
                        input.value = input.value.Replace(resStr, "98");//道具表情不让显示
                        return;
                    }
                }
            }
        }
    }

    /// <summary>
    /// GPS is empty for a normal send, or a coordinate link from SendGPSPos. A view-only page (8 or
    /// 6) is first swapped for the last sendable channel, or nearby (1) when none was chosen. The
    /// text then passes the item-marker, VIP-face, length and per-channel checks before it is sent.
    /// </summary>
    void SendMesButtonClick(string GPS)
    {
        if (currentSelectPage == 8 || currentSelectPage == 6)
        {
            if (templastChatType != -1)
                currentSelectPage = templastChatType;
            else
                currentSelectPage = 1; 
        }
        mFacePanel.SetActive(false);

        ShieldSpecialStr();

        string text = input.value;
        NewShowItemPos = int.MaxValue;
        // For example, "##12,sword##" sets NewShowItemPos to 12. A marker whose number does not
        // parse leaves it at int.MaxValue.
        Regex reg = new Regex(@"##\d+,\S+?##");
        Match mat = reg.Match(text);
        if (mat.Success)
        {
            string value = mat.Value;
            int index;

            if (value.Contains(",") && int.TryParse(value.Substring(2, value.IndexOf(",") - 2), out index))
            {
                NewShowItemPos = index;
            }
            else
            {
                NewShowItemPos = int.MaxValue;
            }
        }

        // Non-VIP players may not send faces above 20. Face 99 is exempt from this check, and
        // ShieldSpecialStr has already turned any "[%99%]" into "[%98%]" in the input. A rejected
        // send clears the input.
        if (Global.mInterClient.mMainCharacter.mVip <= 0)//是否为VIP
        {
            reg = new Regex(@"\[%\d+?%]");
            MatchCollection col = reg.Matches(text);
            if (col.Count > 0)
            {
                string resStr = string.Empty;
                int resInt = 0;
                foreach (Match mh in col)
                {
                    resStr = mh.Value.Substring(2, mh.Value.Length - 4);
                    if (int.TryParse(resStr, out resInt))
                    {
                        if (resInt > 20 && resInt != 99)
                        {
                            Global.Alert("不能发送VIP表情，请重新输入！");
                            input.value = string.Empty;
                            return;
                        }
                    }
                }
            }
        }

        Encoding enc = Encoding.GetEncoding("UTF-8");
        int length = 0;
        if (enc != null)
        {
            length = enc.GetByteCount(text);
        }

        // The limit is counted in UTF-8 bytes, not characters: CJK characters take 3 bytes each,
        // so 165 of them (495 bytes) pass and 166 do not.
        if (length > 496)
        {
            Global.Alert("发送字数超过限制，请重新输入！");
            return;
        }

        if (currentSelectPage != 0)
        {
            Global.saveLastWords = input.value;
        }

        // With empty text and no GPS, nothing happens and nothing is reported.
        if (text.Length >= 1 || GPS != string.Empty)
        {
            if (currentSelectPage == (int)ChatType.CT_PRIVATE)
            {
                if ((TargetName == string.Empty) || (TargetName == null))
                {
                    Global.Alert("缺少私聊对象!!");
                    return;
                }
                string str;
                string targetName = Global.ChangeAreaNumber(TargetName);
                try
                {
                    // The text must be "/" + target, a separator, then the message. For "/Bob hi",
                    // targetName "Bob" gives str " hi", and the prefix check compares "/Bob". Text
                    // shorter than the prefix makes Substring throw, which is reported as a
                    // missing target.
                    str = text.Substring(targetName.Length + 1, text.Length - targetName.Length - 1);
                    if (text.Substring(0, targetName.Length + 1) != "/" + targetName)
                    {
                        Global.Alert("私聊对象不正确，请重新选择私聊对象!!");
                        return;
                    }
                }
                catch
                {
                    Global.Alert("缺少私聊对象!!");
                    return;
                }
                if (str != null)
                {
                    var str1 = str.Trim();
                    if ((str1 == string.Empty)
                        &&
                        (string.IsNullOrEmpty(GPS))
                        )
                    {
                        Global.Alert("请在名字后输入私聊内容!!");
                        return;
                    }
                }
                SendMessageToServer((int)ChatEvent.EVENT_PRIVATELY, str, TargetName,GPS);
                Global.saveLastWords = str;
                Global.saveLastName = TargetName;
                input.value = "/" + targetName + " ";

            }
            else
            {
                if (currentSelectPage == (int)ChatType.CT_WORLD)//世界聊天
                {
                    // The gap scales with Time.timeScale. With timeScale 1 and the last send at t
                    // 10, a send at t 13 is refused and the alert shows (int)(6 - 3) = 3 seconds.
                    if ((Time.time - LastWorldChatTime) > 6.0f * Time.timeScale)//发言间隔6秒
                    {
                        // The same text may go out 4 times in a row: the first send sets the count
                        // to 1, repeats raise it to 2, 3 and 4, and the fifth attempt reaches 5
                        // and is refused. Each later attempt keeps counting up, so it stays
                        // refused until the text changes.
                        if (input.value == LastWorldChatMessage)
                        {
                            ++LastWorldChatIndex;
                            if (LastWorldChatIndex >= 5)
                            {
                                Global.Alert("您已经重复说过同一句话了，换一句吧？");
                            }
                            else
                            {
                                LastWorldChatTime = Time.time;
                                LastWorldChatMessage = text;
                                input.value = "";
                                SendMessageToServer(currentSelectPage, text, "",GPS);
                            }
                        }
                        else
                        {
                            LastWorldChatIndex = 1;
                            LastWorldChatTime = Time.time;
                            LastWorldChatMessage = text;
                            input.value = "";
                            SendMessageToServer(currentSelectPage, text, "",GPS);
                        }
                    }
                    else
                    {
                        // A refused world message keeps the typed text in the input.
                        int itime = (int)(6.0f - ((Time.time - LastWorldChatTime) / Time.timeScale));
                        Global.Alert("世界频道发言还需间隔" + itime + "秒！");
                    }
                }
                else if (currentSelectPage == (int)ChatType.CT_GROUP)
                {
                    if (Global.mInterClient.mMainCharacter.mGroupMembers.Count < 1)
                    {
                        Global.Alert("您未加入任何队伍，不能发言");
                        return;
                    }
                    input.value = "";
                    SendMessageToServer(currentSelectPage, text, "",GPS);
                }
                else if (currentSelectPage == (int)ChatType.CT_GUILD)
                {
                    if (!checkInReqGuild())//检测是否在公会中
                    {
                        Global.Alert("您还未加入任何公会");
                        return;
                    }
                    input.value = "";
                    SendMessageToServer(currentSelectPage, text, "",GPS);
                }
                else
                {
                    // Nearby, horn and any other channel share LastComChatTime. The alert counts
                    // down from 5, so an elapsed time of 2 s at timeScale 1 shows 3.
                    if ((Time.time - LastComChatTime) > 6.0f * Time.timeScale)
                    {
                        LastComChatTime = Time.time;
                        input.value = "";
                        SendMessageToServer(currentSelectPage, text, "",GPS);
                    }
                    else
                    {
                        int itime = (int)(5.0f - ((Time.time - LastComChatTime) / Time.timeScale));
						if( Global.currenChatStyle == (int)ChatType.CT_HORN)
						{
							Global.Alert("喇叭频道发言还需间隔" + itime + "秒！");
						}
						else
						{
							Global.Alert("附近频道发言还需间隔" + itime + "秒！");
						}
                        return;
                    }
                }
            }
        }
    }

    private bool checkInReqGuild()
    {
        return GuildUtil.IsInGuild();
    }

    void GetResNormal(object param)
    {
        GetResMsg((int)ChatType.CT_COMMON, (string)param);
    }

    void GetResWorld(object param)
    {
        GetResMsg((int)ChatType.CT_WORLD, (string)param);
    }

    void GetResGroup(object param)
    {
        GetResMsg((int)ChatType.CT_GROUP, (string)param);
    }

    void GetResGuild(object param)
    {
        GetResMsg((int)ChatType.CT_GUILD, (string)param);
    }

    void GetResTrumpet(object param)
    {
        GetResMsg((int)ChatType.CT_HORN, (string)param);
    }

    /// <summary>
    /// The response dictionary must hold "msg" and "targetname"; "uid" is optional and defaults to
    /// "demo" for the chat-server post.
    /// </summary>
    void GetResPrivate(object param)
    {
        Dictionary<object, object> donemsg = (Dictionary<object, object>)param;

        string uid = "demo";

        if (donemsg.ContainsKey("uid"))
        {
            uid = (string)donemsg["uid"];
        }

        GetResMsg((int)ChatType.CT_PRIVATE, (string)donemsg["msg"], (string)donemsg["targetname"],uid);
    }

    /// <summary>
    /// Messages holding "[%99%]" are dropped before anything is posted or shown. Otherwise the raw
    /// text goes to SendPHP, and the filtered text is formatted, stored in both ChatMessage list
    /// pairs, posted to the scroll panel and passed to the horn ticker or the main chat line.
    /// </summary>
    void GetResMsg(int state, string msg, string target_name = "",string touid = "")
    {
        if (msg.Contains("[%99%]"))
        {
            return;
        }
		
        StartCoroutine(SendPHP(state, msg, target_name, touid));

        if (!String.IsNullOrEmpty(msg) )
        {
            msg = ChatMessage.ItmeFilter(msg);
            msg = chatMessage.ReplaceTag(msg);
            int vip = Global.mInterClient.mMainCharacter.mVip;
            string showStr = null;
            StringBuilder strBuilder = new StringBuilder();
            // A private line reads "你对<name link>说：msg". Other lines start with the local player's
            // name link, then a "[VIPn]" tag for VIP players, then "：msg". The name links use the
            // "event:local_name_" form.
            if (state == (int)ChatType.CT_PRIVATE)
            {
                strBuilder.Append(ChatFontColor.messageColor["其他"]);
                strBuilder.Append("你对");

                strBuilder.Append("[url=event:local_name_");
                strBuilder.Append(target_name);
                strBuilder.Append("]");
                strBuilder.Append(ChatFontColor.messageColor["玩家"]);
                strBuilder.Append(Global.ChangeAreaNumber(target_name));
                strBuilder.Append("[-][/url]");

                strBuilder.Append("说：");
                strBuilder.Append(msg);
                strBuilder.Append("[-]");
            }
            else
            {
                strBuilder.Append(ChatFontColor.messageColor["其他"]);
                strBuilder.Append("[url=event:local_name_");
                strBuilder.Append(Global.mInterClient.mMainCharacter.mName);
                strBuilder.Append("]");
                strBuilder.Append(ChatFontColor.messageColor["玩家"]);
                strBuilder.Append(Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mName));
                strBuilder.Append("[-][/url]");
                if (vip > 0)
                {
                    strBuilder.Append(ChatFontColor.messageColor["VIP"]);
                    strBuilder.Append("[VIP");
                    strBuilder.Append(vip);
                    strBuilder.Append("]");
                    strBuilder.Append("[-]");
                }

                strBuilder.Append("：");
                strBuilder.Append(msg);
                strBuilder.Append("[-]");
            }
            showStr = strBuilder.ToString();
            // Both pairs must stay in step (message i with type i), because RealFirstShow filters
            // by index.
            chatMessage.AllRecieveMessage.Add(showStr);
            chatMessage.AllMessageType.Add(state);
            AddQitaMsg(state, showStr);

            chatMessage.RecieveMessage.Add(showStr);
            chatMessage.messageType.Add(state);

            // A horn message goes to the trumpet ticker instead of the main chat line, with a flag
            // set from VIP.VIPTIME being above 0.
            if (state == (int)ChatType.CT_HORN)
            {
                if (VIP.VIPTIME > 0)
                {
                    chatMessage.trumpet.AddMessage(ChatFontColor.messageColor["玩家"] + "[" + Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mName) + "][-]：", msg, true);
                }
                else
                {
                    chatMessage.trumpet.AddMessage(ChatFontColor.messageColor["玩家"] + "[" + Global.ChangeAreaNumber(Global.mInterClient.mMainCharacter.mName) + "][-]：", msg, false);
                }
            }
            else
            {
                chatMessage.AddChatMessage(showStr);
            }
        }
    }

    /// <summary>
    /// Posts one message to the chat server. The chat state maps to the server type: 4 and 5 become
    /// "1", 3 "2", 2 "3", 1 "4", 0 "5", and any other state "-1". Private messages (state 0) also
    /// send the receiver's uid and name, which are added to the signed string too.
    /// </summary>
    IEnumerator SendPHP(int State, string Msg, string TargetName = "", string TOUID = "")
    {
        string UID = string.Empty;
        UID = m_Recieve.uid;

        string mName = string.Empty;
        if(Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
        {
            mName = Global.mInterClient.mMainCharacter.mName;
        }

        string Type = string.Empty;
        switch (State)
        {
            case 4:
            case 5:
                Type = ( 1).ToString();
                break;
            case 3:
                Type = ( 2).ToString();
                break;
            case 2:
                Type = ( 3).ToString();
                break;
            case 1:
                Type = ( 4).ToString();
                break;
            case 0:
                Type = ( 5).ToString();
                break;
            default:
                Type = (-1).ToString();
                break;
        }

        string Demo = string.Empty;
        Demo = (0).ToString();

        string KeyString = UID + mName + Type + DisplayMap.mServerId + Msg + Demo;
        if (State == 0)
        {
            KeyString = KeyString + TOUID + TargetName;
        }

        
        string Key1 = GetRandomString();
        string Key2 = GetRandomString();

        // The hash covers Key2 + fields + Key1, and the "r" field carries Key1 + hash + Key2. Each
        // key is 8 characters and the hash 32, so "r" is 48 characters, and the receiver can split
        // it by position.
        string MD5 = GetMD5HashHex(Key2 + KeyString + Key1);

        WWWForm form = new WWWForm();
        form.AddField("uid", UID);
        form.AddField("uname", mName);
        form.AddField("type", Type);
        form.AddField("zoneid", DisplayMap.mServerId);
        form.AddField("content", Msg);
        form.AddField("is_demo", Demo);
        if (State == 0)
        {
            form.AddField("to_uid", TOUID);
            form.AddField("to_uname", TargetName);
        }
        
        form.AddField("r", (Key1 + MD5 + Key2));
        WWW www = new WWW("http://" + config.chatServer + "/chat/chat.php", form);
        yield return www;
        if (!www.HasNoError())
        {
            Debug.Log(www.error);
        }
    }

    /// <summary>
    /// Each character is picked by a fresh 4-byte random number modulo the alphabet length. The
    /// default alphabet has 62 letters and digits, so a value of 100 selects index 38, the letter
    /// 'C'.
    /// </summary>
    string GetRandomString(int length = 8, bool useNum = true, bool useLow = true, bool useUpp = true, bool useSpe = false, string custom = "")
    {
        byte[] b = new byte[4];
        RNGCryptoServiceProvider rng = new RNGCryptoServiceProvider();
        string s = null, str = custom;
        if (useNum == true) { str += "0123456789"; }
        if (useLow == true) { str += "abcdefghijklmnopqrstuvwxyz"; }
        if (useUpp == true) { str += "ABCDEFGHIJKLMNOPQRSTUVWXYZ"; }
        if (useSpe == true) { str += "!\"#$%&'()*+,-./:;<=>?@[\\]^_`{|}~"; }
        for (int i = 0; i < length; i++)
        {
            rng.GetBytes(b);
            s += str.Substring((int)(BitConverter.ToUInt32(b, 0) % (uint)str.Length), 1);
        }
        return s;
    }

    /// <summary>
    /// Uri.HexEscape turns each hash byte into "%XX". Removing the percent signs and lowercasing
    /// gives plain lowercase hex, so byte 0x3F becomes "3f" and the 16-byte MD5 yields 32
    /// characters.
    /// </summary>
    string GetMD5HashHex(string input)
    {
        string output = string.Empty;
        MD5 md5 = new MD5CryptoServiceProvider();
        byte[] newByte = md5.ComputeHash(Encoding.UTF8.GetBytes(input.ToCharArray(), 0, input.Length));
        for (int i = 0; i < newByte.Length; i++)
        {
            output += Uri.HexEscape((char)newByte[i]);
        }
        if (!string.IsNullOrEmpty(output))
        {
            output = output.Replace("%", "");
        }
        output = output.ToLower();
        return output;
    }

    /// <summary>
    /// Each byte becomes "%" plus its hex digits without padding, so byte 0x0A gives "%a" and 0xE4
    /// gives "%e4".
    /// </summary>
    private string EncodingUTF8(string str)
    {
        StringBuilder result = new StringBuilder();
        byte[] bs = Encoding.UTF8.GetBytes(str);
        for (int j = 0; j < bs.Length; j++)
        {
            result.Append("%" + Convert.ToString(bs[j], 16));
        }
        return result.ToString();
    }
    #endregion
    /// <summary>
    /// Hides the warning label and moves the first one or two children of the input label back to
    /// its origin.
    /// </summary>
    public void Input_Click()//鼠标点击长度
    {
        Warning.gameObject.SetActive(false);
        if (inputLabel.transform.childCount != 0)
        {
            inputLabel.transform.GetChild(0).localPosition = Vector3.zero;
            if (inputLabel.transform.childCount == 2)
            {
                inputLabel.transform.GetChild(1).localPosition = Vector3.zero;
            }
        }
    }
    /// <summary>
    /// Opening the face panel closes the quick-phrase panel first, so at most one of the two is
    /// shown.
    /// </summary>
    public void FaceButtonClick()
    {
        if (HighSpeedPanel.activeSelf)
        {
            CloseHighSpeed();
        }
        if (mFacePanel.activeSelf)
        {
            mFacePanel.SetActive(false);
        }
        else
        {
            mFacePanel.SetActive(true);
            mFacePanel.transform.localPosition = new Vector3(180f, 95f);
        }
    }

    void CloseOtherPanel()
    {
        if (HighSpeedPanel.activeSelf)
        {
            CloseHighSpeed();
        }
        if (mFacePanel.activeSelf)
        {
            mFacePanel.SetActive(false);
        }
        isShowChatChanel = false;
        ShowChatChanel();
    }

    /// <summary>
    /// Builds a clickable coordinate link from the current map id, map name and the player's logic
    /// position, then sends it with whatever text is in the input on the current channel.
    /// </summary>
    public void SendGPSPos()
    {
        string GPS =
            "[url=event:local_GPS_" + Global.mInterClient.mMap.mMap_ID + "_"
            + DisplayMap.mTarget.mLogicPositionX + "_"
            + DisplayMap.mTarget.mLogicPositionY + "][00f2e7] 坐标 | " + Global.mInterClient.mMap.mName + "【" + DisplayMap.mTarget.mLogicPositionX+ "." + DisplayMap.mTarget.mLogicPositionY  +"】[-][/url]";


        SendMesButtonClick(GPS);
    }
    #region Buttons
    public void SelectPerChatButton_Click()
    {
        if (string.IsNullOrEmpty(input.value))
        {
            inputLabel.text = "请选择私聊对象...";
        }
        isShowChatChanel = false;
        ShowChatChanel();
        // The send channel, the saved last channel and the style used by voice and alerts are all
        // set together, so they agree after a channel change. Both private red-dot keys are then
        // cleared.
        Global.currenChatStyle = Global.lastChatType = currentSelectPage = (int)ChatType.CT_PRIVATE;
        SetSelectButtonFont();
        Global.uiMsgReceive.mNoticeSystem.SetStatus(0, "私聊2", false);
        Global.uiMsgReceive.mNoticeSystem.SetStatus(0, "私聊1", false);
    }

    public void SelectCommonButton_Click()
    {
        // Removes the "/Target" prefix a private chat left in the input, so the text is not sent
        // to another channel with it.
        input.value = input.value.Replace("/" + TargetName, "");
        if (string.IsNullOrEmpty(input.value))
        {
            inputLabel.text = "附近喊话...";
        }
        isShowChatChanel = false;
        ShowChatChanel();
        Global.currenChatStyle = Global.lastChatType = currentSelectPage = (int)ChatType.CT_COMMON;
        SetSelectButtonFont();
    }

    public void SelectTeamButton_Click()
    {
        input.value = input.value.Replace("/" + TargetName, "");
        if (string.IsNullOrEmpty(input.value))
        {
            inputLabel.text = "队伍喊话...";
        }
        isShowChatChanel = false;
        ShowChatChanel();
        Global.currenChatStyle = Global.lastChatType = currentSelectPage = (int)ChatType.CT_GROUP;
        SetSelectButtonFont();
    }

    public void SelectGuildButton_Click()
    {
        input.value = input.value.Replace("/" + TargetName, "");
        if (string.IsNullOrEmpty(input.value))
        {
            inputLabel.text = "公会喊话...";
        }
        isShowChatChanel = false;
        ShowChatChanel();
        Global.currenChatStyle = Global.lastChatType = currentSelectPage = (int)ChatType.CT_GUILD;
        SetSelectButtonFont();
    }

    public void SelectWorldButton_Click()
    {
        input.value = input.value.Replace("/" + TargetName, "");
        if (string.IsNullOrEmpty(input.value))
        {
            inputLabel.text = "世界喊话...";
        }
        isShowChatChanel = false;
        ShowChatChanel();
        Global.currenChatStyle = Global.lastChatType = currentSelectPage = (int)ChatType.CT_WORLD;
        SetSelectButtonFont();
    }

    public void SelectTrumpetButton_Click()
    {
        input.value = input.value.Replace("/" + TargetName, "");
        if (string.IsNullOrEmpty(input.value))
        {
            inputLabel.text = "喇叭喊话...";
        }
        isShowChatChanel = false;
        ShowChatChanel();
        Global.currenChatStyle = Global.lastChatType = currentSelectPage = (int)ChatType.CT_HORN;
        SetSelectButtonFont();
    }

    /// <summary>
    /// Before switching to the all-channel view, remembers the current sendable channel so that
    /// SendMesButtonClick can still send there.
    /// </summary>
    public void ShowAllButton_Click()
    {
        FirstShow((int)ChatType.CT_ALL);
        if (currentSelectPage != 8 && currentSelectPage != 6)
        {
            templastChatType = currentSelectPage;
        }

        Global.lastChatType = currentSelectPage = (int)ChatType.CT_ALL;
    }

    public void ShowSystemButton_Click()
    {
        FirstShow((int)ChatType.CT_SYSTEM);
        if (currentSelectPage != 8 && currentSelectPage != 6)
        {
            templastChatType = currentSelectPage;
        }

        Global.lastChatType = currentSelectPage =  (int)ChatType.CT_SYSTEM;
    }

    /// <summary>
    /// The Show* handlers change the listed history first and then pick the same channel for
    /// sending.
    /// </summary>
    public void ShowWorldButton_Click()
    {
        FirstShow((int)ChatType.CT_WORLD);
        SelectWorldButton_Click();
    }

    public void ShowGuildButton_Click()
    {
        FirstShow((int)ChatType.CT_GUILD);
        SelectGuildButton_Click();
    }

    public void ShowTeamButton_Click()
    {
        FirstShow((int)ChatType.CT_GROUP);
        SelectTeamButton_Click();
    }

    public void ShowCommonButton_Click()
    {
        FirstShow((int)ChatType.CT_COMMON);
        SelectCommonButton_Click();
    }
    #endregion

    // 语音按钮事件集-------------------------------
    private void onPressVoiceButton(GameObject g, bool State)
    {
        if (State) // 按下
        {
            PressCurrentVoiceButton();
        }
        else // 释放
        {
            ReleaseCurrentVoiceButton();
        }
    }
    /// <summary>
    /// Cancelling a recording takes a drag 120 units above the point where the drag started.
    /// </summary>
    private void onDragStartVoiceButton(GameObject g)
    {
        DragStartPos = UnityEngine.Input.GetTouch(0).position;
        DragStartPos.y += 120;
    }
    private void onDragVoiceButton(GameObject g, Vector2 delta)
    {
        InputVec = Input.GetTouch(0).position;
        if (!isPress)
            return;
        if (!isRecord)
            return;
        // Moving the finger above that line cancels the recording. Clearing isRecord before the
        // release makes the recording stop without sending.
        if (InputVec.y > DragStartPos.y)
        {
            Global.Alert("取消录制！");
            Debug.Log("取消录制！");
            isRecord = false;

            ReleaseCurrentVoiceButton();
        }
    }
    /// <summary>
    /// Does nothing when the voice system refuses or a press is already active. A private recording
    /// needs a target name; every other channel records with a null target.
    /// </summary>
    public void PressCurrentVoiceButton()
    {
        ChatVoiceSystem.mInstance.SetTargetName(TargetName);
        if (!ChatVoiceSystem.mInstance.CheckCanSendVoideMsg())
            return;

        if (isPress)
            return;
        if (Global.currenChatStyle == (int)ChatType.CT_PRIVATE) // 私聊
        {
            if ((TargetName == string.Empty) || (TargetName == null))
            {
                Global.Alert("缺少私聊对象!!");
                return;
            }
            isPress = true;
            isRecord = true;
            ctVoiceSys.Click_StartRecord(TargetName);
        }
        else // 非私聊
        {
            isPress = true;
            isRecord = true;
            ctVoiceSys.Click_StartRecord(null);
        }
    }
    /// <summary>
    /// The isPress guard makes extra release calls, such as from OnDisable after a drag cancel, do
    /// nothing. isRecord decides whether the recording is sent.
    /// </summary>
    public void ReleaseCurrentVoiceButton()
    {
        if (!isPress) // 避免收尾调用多次
            return;
        isPress = false;
        if (!isRecord)
        {
            // 停止录音，不发送语音
            Debug.Log("停止录音，不发送语音");
            ctVoiceSys.Click_StopRecord(false);
        }
        else
        {
            //停止录音，发送语音
            Debug.Log("停止录音，发送语音");
            ctVoiceSys.Click_StopRecord(true);
        }
        isRecord = false;
    }
    public void PlayVoice(string voiceID)
    {
        if (ctVoiceSys.Click_PlayRecordFile(voiceID))
        {
            //播放语音FileID:voiceID
        }
        else
        {
            //播放语音FileID:voiceID 失败
        }
    }
    public void StopVoice()
    {
        ctVoiceSys.Click_StopPlayRecordFile();
    }

    /// <summary>
    /// Turns every top button off, then lights only the one matching curShowingPage; a page with no
    /// button leaves all of them off.
    /// </summary>
    void UpdateLeftButtonState()
    {
        btnTopAll.GetComponent<UISprite>().spriteName = "button off";
        btnTopPrivate.GetComponent<UISprite>().spriteName = "button off";
        btnTopTeam.GetComponent<UISprite>().spriteName = "button off";
        btnTopWorld.GetComponent<UISprite>().spriteName = "button off";
        btnTopSystem.GetComponent<UISprite>().spriteName = "button off";
        btnTopCommon.GetComponent<UISprite>().spriteName = "button off";
        btnTopGuild.GetComponent<UISprite>().spriteName = "button off";
        if (curShowingPage == (int)ChatType.CT_ALL)
        {
            btnTopAll.GetComponent<UISprite>().spriteName = "button on";
        }
        else if (curShowingPage == (int)ChatType.CT_PRIVATE)
        {
            btnTopPrivate.GetComponent<UISprite>().spriteName = "button on";
        }
        else if (curShowingPage == (int)ChatType.CT_GROUP)
        {
            btnTopTeam.GetComponent<UISprite>().spriteName = "button on";
        }
        else if (curShowingPage == (int)ChatType.CT_WORLD)
        {
            btnTopWorld.GetComponent<UISprite>().spriteName = "button on";
        }
        else if (curShowingPage == (int)ChatType.CT_SYSTEM)
        {
            btnTopSystem.GetComponent<UISprite>().spriteName = "button on";
        }
        else if (curShowingPage == (int)ChatType.CT_COMMON)
        {
            btnTopCommon.GetComponent<UISprite>().spriteName = "button on";
        }
        else if (curShowingPage == (int)ChatType.CT_GUILD)
        {
            btnTopGuild.GetComponent<UISprite>().spriteName = "button on";
        }
    }

    public void ShowPerChatButton_Click()
    {
        FirstShow((int)ChatType.CT_PRIVATE);
        SelectPerChatButton_Click();
    }

    public void BugleSound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Saves the clicked line's position, which ClickName uses to place the name popup, then hands
    /// the link to XmlDataParse to act on.
    /// </summary>
    public void HadleLink(string link, ChatText sender)
    {
        ShowItemPos = sender.transform.position;
        if (link != null && _xmlDataParse != null)
        {
            _xmlDataParse.GotoTheTarget((string)link);
        }
    }

    public UIAtlas GetFaceAtlas()
    {
        return faceAtlas;
    }

    public UIAtlas GetPublic3Atlas()
    {
        return public3Atlas;
    }


    void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
