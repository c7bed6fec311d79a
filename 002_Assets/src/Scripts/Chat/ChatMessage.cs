/*
 * Receives chat, system, item, experience, skill and currency events through MsgDispatch, turns
 * them into NGUI markup strings and shows them as a short on-screen chat list, floating tips and
 * item-change prompts. OnEnable registers every handler and OnDisable removes the same set.
 * Incoming chat goes through FreshRecieveMessage, which builds the line, stores it in the capped
 * history (AllRecieveMessage/AllMessageType) and the pending queue (RecieveMessage/messageType);
 * AddChatMessage then creates a ChatText, and ReedFromList trims and stacks the visible entries.
 * Update drains the pending queue, activity messages and skill tips once map data has arrived, and
 * drives voice auto-play through AutoVoiceList, VoiceTypeList, VoiceDic and lastVoiceID. Item
 * gains fill ItemList, which ShowItemChangePanel and the ShowChangItemTip coroutine work through
 * one position at a time, guarded by the static isChangItem flag.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using ZalvaNo;
using DG.Tweening;




/// <summary>
/// Implements ChatEventHandler. Each ChatText is initialised with this instance, and HadleLink,
/// GetFaceAtlas and GetPublic3Atlas are the public methods that take or serve a ChatText.
/// </summary>
public class ChatMessage : MonoBehaviour,ChatEventHandler {
    /// <summary>
    /// Pairs the inventory item with the raw item-add message so that the asynchronous
    /// EquipUtil.GetDesp callback (ShowEquipCanEquipTips) receives both. It is boxed as object on
    /// the way in and unboxed in the callback.
    /// </summary>
    public struct ItemChangeParam {
        public InterMsg.InterItem it;
        public Dictionary<string, int> imsg;
    }
    /// <summary>
    /// Voice ids seen in other players' messages. AddChatMessage adds each one with the value
    /// false, and the fallback scan in AutoPlayVoiceMsg only picks ids whose value is false. The
    /// field is static, so it is shared by every instance and survives the object; Clear empties
    /// it.
    /// </summary>
    public static Dictionary<string, bool> VoiceDic = new Dictionary<string, bool>();
    private ChatVoiceSystem ctVoiceSys;

    /// <summary>
    /// AutoPlayVoiceMsg looks up this id's index in AutoVoiceList and works on the entry after it.
    /// When the id is empty or not in the list, the fallback scan over VoiceDic runs instead.
    /// </summary>
    public string lastVoiceID;

    /// <summary>
    /// CheckNum hides this panel once it has no children, and ReduceHierarchy changes its
    /// sortingOrder depending on which window button was used.
    /// </summary>
    public UIPanel TipPanel;//用来记录 提示传入进来的值

    private float CheckMsgTime;
    private bool TipsMoveing;//tips是否在移动
    public GameObject TipsLabel;
    public GameObject ChatText;
    /// <summary>
    /// Parent of every ChatText that AddChatMessage creates. Its height bounds the layout done in
    /// ReedFromList, and ClearChatText destroys all of its children.
    /// </summary>
    public UIPanel MessPanel;
    /// <summary>
    /// Receives horn-channel messages from FreshRecieveMessage, together with a flag that is true
    /// when the sender has a VIP level.
    /// </summary>
    public Trumpet trumpet;

    public GameObject ChatButton;
    public GameObject OpenChatButton;
    /// <summary>
    /// Prefab loaded in Start. ButtonPanel is its live instance; ClickName destroys any previous
    /// instance before creating a new one, so at most one exists at a time.
    /// </summary>
    private GameObject ButtonPanelPref;
    private GameObject ButtonPanel;

    /// <summary>
    /// Player name copied from xdata when a name link is handled in Update. jwhy_Click and
    /// yqzd_Click send it, and CloseButtonPanel resets it to empty.
    /// </summary>
    private string NameStr;


    private int EquipPower = 0;
    private bool isNoneEquip = false; //身上没装备
    /// <summary>
    /// Static gate that is true while an item-change check or tip is in progress.
    /// ShowItemChangePanel starts nothing while it is set. ShowChangItemTip clears it when no tip
    /// was sent, and ClearItemPoition clears it from outside.
    /// </summary>
    public static bool isChangItem = false;
    public bool isShowChatPanel = false;
    /// <summary>
    /// Destroyed by OnMouseEvent and ClickName. Its ShowPanel component is kept in sp, and
    /// OnMouseEvent reads isClickPanel and isClosePanel from it, so sp must be set whenever this
    /// panel exists.
    /// </summary>
    public GameObject ShowItemPanel;

    private XmlDataParse xdata;
    private bool isShowItemPanel = false;
    /// <summary>
    /// Counts event-11 mouse events while a panel is shown; OnMouseEvent closes the panel on the
    /// second one.
    /// </summary>
    private int count = 0;
    /// <summary>
    /// World position of the ChatText whose link was last handled (set in HadleLink). ClickName
    /// places the button panel there before applying its local offset.
    /// </summary>
    public Vector3 ShowItemPos;


    /// <summary>
    /// Local y of ChatButton, captured in Start and restored by ShowMessageOutChatting.
    /// </summary>
    private float OriginY = 0f;

    private ShowPanel sp;

    private UIAtlas faceAtlas;
    private UIAtlas public3Atlas;

    public GameObject newFunctionPanel;//用来定位新功能开启图标的位置

    /// <summary>
    /// 现在正在显示的是不是活动提示。。。
    /// </summary>
    public bool isShowingActTip = false;
    public bool IsShowSkillTip = false;
    private static Dictionary<string, int> te;
    /// <summary>
    /// AllRecieveMessage and AllMessageType are parallel lists that form the chat history; they are
    /// trimmed together near 200 entries while the chat panel is closed.
    /// </summary>
    public List<string> AllRecieveMessage = new List<string>();
    public List<int> AllMessageType = new List<int>();
    /// <summary>
    /// RecieveMessage and messageType are parallel lists that form the pending queue.
    /// AddChatMessage reads messageType[0] with the text and removes index 0 from both, so every
    /// insert must keep the two lists in step.
    /// </summary>
    public List<string> RecieveMessage = new List<string>();
    public List<int> messageType = new List<int>();
    /// <summary>
    /// Visible chat lines, newest at index 0. ReedFromList keeps at most MAXCHATMESSAGE entries.
    /// </summary>
    private List<ChatText> ChatTextList = new List<ChatText>();
	/// <summary>
	/// A single dictionary reused for every S_C_VOICE_STATE message; its values are overwritten
	/// before each send and the same instance goes out each time.
	/// </summary>
	private Dictionary<string, string> param=new Dictionary<string, string>();
    private float CheckMsgSp = 1f;


    /// <summary>
    /// Maps an item position to its type id for items waiting for a change/auto-use check. A later
    /// gain at the same position overwrites the earlier type id.
    /// </summary>
    public Dictionary<int, int> ItemList = new Dictionary<int, int>();
    private const int MAXCHATMESSAGE = 5;
    /// <summary>
    /// ShowItemChangePanel starts no check while CheckObj.TipsObj is active.
    /// </summary>
    public CheckSystem CheckObj;
    public AfWindowMgr afWindowManger;

    /// <summary>
    /// Queue of formatted system messages. Update sends the first one per frame through
    /// UIEvent_CheckActivity while isShowingActTip is false and map data has arrived;
    /// CloseActivityTips resets that gate.
    /// </summary>
    public List<string> activityMess = new List<string>();

    /// <summary>
    /// Kill-gain tips go to m_killGainFloatingTips and every other tip type goes to
    /// m_normalFloatingTips.
    /// </summary>
    public FloatingTip m_normalFloatingTips;
    public FloatingTip m_killGainFloatingTips;

    /// <summary>
    /// When true, GetEquipMessage drops the item-add message and schedules SetCancelTrans to clear
    /// this flag 0.5 s later.
    /// </summary>
    public static bool isCancelTrans = false;

    /// <summary>
    /// 自动播放的短消息队列，以及和对应的队列，消息的uid，
    /// </summary>
    public List<string> AutoVoiceList = new List<string>();
    public List<int> VoiceTypeList=new List<int>();
 
    /// <summary>
    /// Loads the button prefab and the two atlases by resource path, resets the panel flags and the
    /// Global last-chat fields, and records ChatButton's starting y for ShowMessageOutChatting.
    /// </summary>
    void Start() {


        ctVoiceSys = ChatVoiceSystem.mInstance;


        xdata = XmlDataParse.mInstance;

        ButtonPanelPref = Resources.Load("GameController/Prefab/Chat/buttonPanel", typeof(GameObject)) as GameObject;

        faceAtlas = Resources.Load("GameController/Prefab/Face/FaceAltas", typeof(UIAtlas)) as UIAtlas;
        public3Atlas = Resources.Load("CommonAtlas/PubAtlas3/PublicAtlas3", typeof(UIAtlas)) as UIAtlas;
        isNoneEquip = false;
        isShowChatPanel = false;
        isShowItemPanel = false;
        Global.saveLastWords = string.Empty;
        Global.saveLastName = string.Empty;
        Global.lastChatType = 1;

        OriginY = ChatButton.transform.localPosition.y;
    }
    /// <summary>
    /// Subscribes all handlers. OnDisable must remove exactly the same set, or a handler would keep
    /// receiving dispatches after the object is disabled.
    /// </summary>
    void OnEnable() {
        MsgDispatch.AddListener((uint)Command.UIEvent_013, OnMouseEvent);
        MsgDispatch.AddListener((uint)Command.S_C_ITEM_ADD, HandleItemChange);
        MsgDispatch.AddListener((uint)Command.S_C_SAY_HORN, processHornChat);
        MsgDispatch.AddListener((uint)Command.S_C_SAY_WORLD, processWorldChat);
        MsgDispatch.AddListener((uint)Command.S_C_SAY_PRIVATE, processPrivateChat);
        MsgDispatch.AddListener((uint)Command.S_C_SAY_GUILD, processGuildChat);
        MsgDispatch.AddListener((uint)Command.S_C_SKILL_ACTIVE, GetSkillActive);
        MsgDispatch.AddListener((uint)Command.S_C_EXP_CHANGE, RecieveEXPMessage);
        MsgDispatch.AddListener((uint)Command.S_C_SAY_TEAM, processTeamChat);
        MsgDispatch.AddListener((uint)Command.S_C_SAY_COMMON, processNormalChat);
		MsgDispatch.AddListener((uint)Command.S_C_BAG_RELOAD, Showaa);
        MsgDispatch.AddListener((uint)Command.S_C_KUNGFU_CHANGE, GetInnerPowerMessage);
        MsgDispatch.AddListener((uint)Command.S_C_MAP_ENTER, OnMapEnter);

        MsgDispatch.AddListener((uint)Command.UIEvent_NewActivityClose, CloseActivityTips);
        MsgDispatch.AddListener((uint)Command.UIEvent_GetGPSLabel, ProcessGPSLabel);
        MsgDispatch.AddListener(LocalMsgType.SHOWALERT, OnNotceTip);
    }

    void OnDisable() {
        MsgDispatch.RemoveListener((uint)Command.UIEvent_013, OnMouseEvent);
        MsgDispatch.RemoveListener((uint)Command.S_C_ITEM_ADD, HandleItemChange);
        MsgDispatch.RemoveListener((uint)Command.S_C_SAY_HORN, processHornChat);
        MsgDispatch.RemoveListener((uint)Command.S_C_SAY_WORLD, processWorldChat);
        MsgDispatch.RemoveListener((uint)Command.S_C_SAY_PRIVATE, processPrivateChat);
        MsgDispatch.RemoveListener((uint)Command.S_C_SAY_GUILD, processGuildChat);
        MsgDispatch.RemoveListener((uint)Command.S_C_SKILL_ACTIVE, GetSkillActive);
        MsgDispatch.RemoveListener((uint)Command.S_C_EXP_CHANGE, RecieveEXPMessage);
        MsgDispatch.RemoveListener((uint)Command.S_C_SAY_TEAM, processTeamChat);
        MsgDispatch.RemoveListener((uint)Command.S_C_SAY_COMMON, processNormalChat);
		MsgDispatch.RemoveListener((uint)Command.S_C_BAG_RELOAD, Showaa);
        MsgDispatch.RemoveListener((uint)Command.S_C_KUNGFU_CHANGE, GetInnerPowerMessage);
        MsgDispatch.RemoveListener((uint)Command.S_C_MAP_ENTER, OnMapEnter);

        MsgDispatch.RemoveListener((uint)Command.UIEvent_NewActivityClose, CloseActivityTips);
        MsgDispatch.RemoveListener((uint)Command.UIEvent_GetGPSLabel, ProcessGPSLabel);
        MsgDispatch.RemoveListener(LocalMsgType.SHOWALERT, OnNotceTip);
    }
    #region handle MsgDispatch Param
    /// <summary>
    /// Clears the gate so that Update can send the next queued activity message.
    /// </summary>
    void CloseActivityTips(object param) {
        isShowingActTip = false;
    }
    /// <summary>
    /// Keeps the text from the first "[00f2e7]" tag onward, strips the "[-][/url]" closing, and
    /// asks for confirmation. For example, "[url=...][00f2e7]Town[-][/url]" becomes "[00f2e7]Town".
    /// The string must contain that tag; otherwise IndexOf returns -1 and Substring throws.
    /// </summary>
    void ProcessGPSLabel(object param) {
        string fromtempstr = (string)param;

        int index = fromtempstr.IndexOf("[00f2e7]");

        string str = fromtempstr.Substring(index);

        str = str.Replace("[-][/url]", string.Empty);

        ConfirmWindowParam confirmParam = new ConfirmWindowParam();
        confirmParam.text = "[FF6600]少侠！确定要前往[-]" + str + "[FF6600]吗？[-]";
        confirmParam.clickbutton = RechargeButton;
        confirmParam.needSelelctTipControl = false;

        confirmParam.enterTitle = "传送";
        MsgDispatch.SendMsg((uint)Command.UIEvent_ConfirmWindowShow, confirmParam);
    }

    /// <summary>
    /// Confirm-window callback: a true result starts the move through xdata.GotoGPSPos, and false
    /// cancels it through xdata.CancelGPS.
    /// </summary>
    void RechargeButton(bool result) {
        if (result) {
            xdata.GotoGPSPos();
        } else {
            xdata.CancelGPS();
        }
    }

    /// <summary>
    /// Each channel handler only tags the message with its ChatType and passes it to
    /// FreshRecieveMessage.
    /// </summary>
    void processNormalChat(object param) {
        FreshRecieveMessage((int)ChatType.Normal, param);
    }
    void processTeamChat(object param) {
        FreshRecieveMessage((int)ChatType.Team, param);
    }
    void processHornChat(object param) {
        FreshRecieveMessage((int)ChatType.Horn, param);
    }
    void processWorldChat(object param) {
        FreshRecieveMessage((int)ChatType.World, param);
    }
    void processPrivateChat(object param) {
        FreshRecieveMessage((int)ChatType.Private, param);

        // An incoming private message also clears both private-chat notice entries.
        Global.uiMsgReceive.mNoticeSystem.SetStatus((int)NoticeType.Chat, "私聊1", false);
        Global.uiMsgReceive.mNoticeSystem.SetStatus((int)NoticeType.Chat, "私聊2", false);
    }
    void processGuildChat(object param) {
        FreshRecieveMessage((int)ChatType.Guild, param);
    }
    void HandleItemChange(object param) {
        GetEquipMessage(param);
    }
    /// <summary>
    /// Runs only while isShowItemPanel is set. With an item panel open, event 11 counts only when
    /// the panel itself was not clicked: the first such event sets count to 1, and the second
    /// raises it to 2, resets it and destroys the panel. A close request from the panel destroys it
    /// at once; otherwise isClickPanel is reset so the next outside click counts. Without an item
    /// panel, two event-11 events close ButtonPanel.
    /// </summary>
    void OnMouseEvent(object param) {
        int eventID = (int)param;

        if (isShowItemPanel) {
            if (ShowItemPanel != null) {
                if (eventID == 11) {
                    if (!sp.isClickPanel) {
                        count += 1;
                        if (count > 1) {
                            count = 0;
                            if (ShowItemPanel != null) {
                                Destroy(ShowItemPanel);
                                ShowItemPanel = null;
                                sp = null;
                            }
                            isShowItemPanel = false;
                            return;
                        }
                    }
                }
                if (sp.isClosePanel) {
                    if (ShowItemPanel != null) {
                        if (count > 0) {
                            count = 0;
                        }
                        Destroy(ShowItemPanel);
                        ShowItemPanel = null;
                        sp = null;
                    }
                    isShowItemPanel = false;
                    return;
                } else {
                    if (sp.isClickPanel) {
                        sp.isClickPanel = false;
                    }
                }
            } else if (eventID == 11) {

                count += 1;
                if (count > 1) {
                    count = 0;
                    isShowItemPanel = false;
                    if (ButtonPanel != null) {
                        Destroy(ButtonPanel);
                        ButtonPanel = null;
                    }
                }
            }
        }

    }
    #endregion
    /// <summary>
    /// The order of steps is fixed: pending link flags first, then one activity message, then one
    /// queued chat line, the skill tip and voice auto-play. Each queue advances at most one entry
    /// per frame.
    /// </summary>
    void Update() {
        // A pending item-show request is discarded while the chat panel is hidden. While the panel
        // is shown, the flag is left set.
        if ((xdata != null) && xdata.isShowItem && (!isShowChatPanel)) {
            xdata.isShowItem = false;
        }
        // A name click opens the button panel only while the chat panel is hidden. Otherwise the
        // flag stays set and is handled on the first frame after the panel closes.
        if ((xdata != null) && xdata.isShowName && (!isShowChatPanel)) {
            xdata.isShowName = false;
            NameStr = xdata.NameStr;
            ClickName();
        }
        if (activityMess.Count > 0 && DisplayMap.mGround != null && DisplayMap.mGround.initflag == (int)InitDataFlag.eInitData_Data_Arive && !isShowingActTip) {
            MsgDispatch.SendMsg((uint)Command.UIEvent_CheckActivity, activityMess[0]);
            activityMess.RemoveAt(0);
        }
        // AddChatMessage removes the head of both queues, so horn and system lines appended at the
        // end are shown in order, one per frame, once map data has arrived.
        if (RecieveMessage.Count > 0 && DisplayMap.mGround != null && DisplayMap.mGround.initflag == (int)InitDataFlag.eInitData_Data_Arive) {

            AddChatMessage(RecieveMessage[0]);
        }

        HideMessage();

        // IsShowSkillTip is public. Once it is set here, no further skill tip is sent until it is
        // false again.
        if (!IsShowSkillTip && SkillTips.Count>0) {           
            MsgDispatch.SendMsg((uint)Command.UIEvent_NewSkillOpen, SkillTips[0]);
            SkillTips.RemoveAt(0);
            IsShowSkillTip = true;
        }

        AutoPlayVoiceMsg();
    }


    /// <summary>
    /// Starts a check for the first key of ItemList as the dictionary enumerates it. It does
    /// nothing while a check is running (isChangItem) or while the CheckObj tips object is active.
    /// </summary>
    public void ShowItemChangePanel() {
        if ((!isChangItem) && (ItemList.Count > 0)) {
            if (!CheckObj.TipsObj.activeSelf) {
                isChangItem = true;
                List<int> key = new List<int>(ItemList.Keys);
                StartCoroutine(ShowChangItemTip(key[0]));
            }
        }
    }

    /// <summary>
    /// Closes any open button or item panel, creates a new button panel under this object at
    /// ShowItemPos, then shifts it 200 up and 200 right in local space with z -20. Each
    /// UIButtonMessage target is pointed at this component so that the panel's buttons reach its
    /// methods, and isShowItemPanel is set so that OnMouseEvent can close the panel.
    /// </summary>
    void ClickName() {
        if (ButtonPanel != null) {
            Destroy(ButtonPanel);
            ButtonPanel = null;
        }
        if (ShowItemPanel != null) {
            DisplayMap.mShowXunzhang = false;
            Destroy(ShowItemPanel);
            ShowItemPanel = null;
            sp = null;
            count = 0;
        }
        ButtonPanel = Instantiate(ButtonPanelPref) as GameObject;
        ButtonPanel.transform.parent = gameObject.transform;
        ButtonPanel.transform.position = ShowItemPos;

        ButtonPanel.transform.localPosition = new Vector3(ButtonPanel.transform.localPosition.x + 200,
          ButtonPanel.transform.localPosition.y + 200, -20);
        ButtonPanel.transform.localScale = Vector3.one;
        UIButtonMessage[] uibutton_mess = ButtonPanel.GetComponentsInChildren<UIButtonMessage>();
        for (int i = 0; i < uibutton_mess.Length; i++) {
            uibutton_mess[i].target = gameObject;
        }
        isShowItemPanel = true;
    }
    void CloseButtonPanel() {
        Destroy(ButtonPanel);
        ButtonPanel = null;
        NameStr = "";
    }

    /// <summary>
    /// 替换AI返回的数据里的字符串。
    /// </summary>
    /// <param name="desp"></param>
    /// <returns></returns>
    string TipStringHander(string desp) {
        // Converts HTML-like tags to NGUI markup. For example, "<font
        // color='#ff0000'>Hi</font><br>" becomes "[ff0000]Hi\n". Every "'>" in the text becomes
        // "]", not only the one in a font tag. Null or empty input is returned unchanged.
        if (!string.IsNullOrEmpty(desp)) {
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
    /// Expects messageType[0] to describe this text; FreshRecieveMessage and Update keep that true.
    /// sendName is the part before the first full-width colon once markup is stripped. The channel
    /// color and label are looked up by messageType[0], so Chat.colorStr and Chat.ChanelStr need an
    /// entry for every type used, including 6.
    /// </summary>
    public void AddChatMessage(string text) {


        string formatStr = text;

        string sendName = "";

        sendName = NGUIText.StripSymbols(formatStr).Split('：')[0];

        formatStr = Chat.colorStr[messageType[0]] + Chat.ChanelStr[messageType[0]] + "[-]" + formatStr;
        GameObject go = NGUITools.AddChild(MessPanel.gameObject, this.ChatText);
        ChatText label = go.GetComponent<ChatText>();
        // A voice line holds "[%99%]" followed by "id_length_type" after the colon. For example,
        // "Bob：[%99%]abc_5_1" gives aiRes "abc" and length 5, and "abc_5_1" is removed from the
        // displayed text. If parsing throws, the displayed text becomes empty and aiRes keeps
        // whatever was read before the failure.
        if ((formatStr).Contains("[%99%]")) {
            string aiRes = string.Empty;
            int length = 0;
            try {
                string type;
                var pos_tobuild = NGUIText.StripSymbols(formatStr).Split('：')[1];
                aiRes = pos_tobuild.Replace("[%99%]", "").Split('_')[0];
                length = int.Parse(pos_tobuild.Replace("[%99%]", "").Split('_')[1]);
                type = pos_tobuild.Replace("[%99%]", "").Split('_')[2];
                formatStr = formatStr.Replace(aiRes + "_" + length + "_" + type, "");
            }
            catch {
                formatStr ="";
            }

            // Only voice messages from other players are queued for auto-play, each only once and
            // only when that channel's auto-play setting is on. VoiceDic registration below
            // happens regardless of the setting.
            if (sendName != Global.mInterClient.mMainCharacter.mName) {
                switch (messageType[0]) {
                    case (int) ChatType.Normal:
                        if (AfSettings.IsAutoPlay_NearbyVoice && (!AutoVoiceList.Contains(aiRes))) {
                            AutoVoiceList.Add(aiRes);
                            VoiceTypeList.Add((int) ChatType.Normal);
                        }
                        break;
                    case (int) ChatType.World:
                        if (AfSettings.IsAutoPlay_WorldVoice && (!AutoVoiceList.Contains(aiRes))) {
                            AutoVoiceList.Add(aiRes);
                            VoiceTypeList.Add((int) ChatType.World);
                        }
                        break;
                    case (int)ChatType.Team:
                        if (AfSettings.IsAutoPlay_GroupVoice && !AutoVoiceList.Contains(aiRes)) {
                        AutoVoiceList.Add(aiRes);
                        VoiceTypeList.Add((int) ChatType.Team);
                    }
                        break;
                    case (int) ChatType.Guild:
                        if (AfSettings.IsAutoPlay_GuildVoice&&!AutoVoiceList.Contains(aiRes))
                        {
                            AutoVoiceList.Add(aiRes);
                            VoiceTypeList.Add((int) ChatType.Guild);
                        }
                        break;
                    case (int) ChatType.Private:
                        if (AfSettings.IsAutoPlay_PrivateVoice && !AutoVoiceList.Contains(aiRes)) {
                            AutoVoiceList.Add(aiRes);
                            VoiceTypeList.Add((int) ChatType.Private);
                        }
                        break;
                    case (int) ChatType.Horn:
                        if (AfSettings.IsAutoPlay_HornVoice && !AutoVoiceList.Contains(aiRes)) {
                            AutoVoiceList.Add(aiRes);
                            VoiceTypeList.Add((int) ChatType.Horn);
                        }
                        break;
                    default:
                        break;
                }
                if (!VoiceDic.ContainsKey(aiRes)) {
                    VoiceDic.Add(aiRes, false);
                }

            }

            label.init(this, 18, (int) (360), messageType[0], formatStr, true, 11, true, aiRes, length);
        }
        else {
            label.init(this, 18, (int) (360), messageType[0], formatStr, true, 11, false, null, 0);
        }


        // The new line goes to the front of the visible list; then the queue head that this call
        // consumed is removed, and the list is trimmed and laid out again.
        ChatTextList.Insert(0,label);
        RecieveMessage.RemoveAt(0);
        messageType.RemoveAt(0);
        ReedFromList();

    }

    /// <summary>
    /// Plays the entry after lastVoiceID. If lastVoiceID is not in the list, IndexOf gives -1 and
    /// index 0 is played. The caller has already checked that the next index exists.
    /// </summary>
    void PlayVoice() {
        PlayVoiceAt(AutoVoiceList.IndexOf(lastVoiceID) + 1);
    }
    /// <summary>
    /// Only a successful start from Click_PlayRecordFile broadcasts the "play" state with the voice
    /// id.
    /// </summary>
    private void PlayVoiceAt(int index) {
        if (ctVoiceSys.Click_PlayRecordFile(AutoVoiceList[index])) {
            param["state"] = "play";
            param["id"] = AutoVoiceList[index];
            MsgDispatch.SendMsg((uint)Command.S_C_VOICE_STATE, param);
        }
    }
    /// <summary>
    /// Runs every frame while no voice is playing. When lastVoiceID is in the list and has a
    /// successor, the successor is played if its channel's auto-play is on; if not, lastVoiceID
    /// moves to it so the next frame looks one further. For example, with [a,b,c], last a and b's
    /// channel off, lastVoiceID becomes b, then c is considered. If lastVoiceID is the final entry,
    /// nothing happens until a new id is appended.
    /// </summary>
    void AutoPlayVoiceMsg ()
    {
        if (!Global.isVoicePlaying)
        {
            if (AutoVoiceList != null && AutoVoiceList.Count > 0)
            {
                //本地有这个ID，并且当前队列中播放过
                if (!String.IsNullOrEmpty(lastVoiceID) && AutoVoiceList.Contains(lastVoiceID))
                {
                    //服务器返回了语音，不是都ID，判断顺序是不是下一个。
                    if (AutoVoiceList.Count > AutoVoiceList.IndexOf(lastVoiceID) + 1)
                    {
                        switch (VoiceTypeList[AutoVoiceList.IndexOf(lastVoiceID) + 1])
                        {
                            case (int) ChatType.Normal:
                                if (AfSettings.IsAutoPlay_NearbyVoice)
                                {
                                    PlayVoice();
                                }
                                else
                                {
                                    lastVoiceID = AutoVoiceList[AutoVoiceList.IndexOf(lastVoiceID) + 1];
                                }
                                break;
                            case (int) ChatType.World:
                                if (AfSettings.IsAutoPlay_WorldVoice)
                                {
                                    PlayVoice();
                                }
                                else
                                {
                                    lastVoiceID = AutoVoiceList[AutoVoiceList.IndexOf(lastVoiceID) + 1];
                                }
                                break;
                            case (int) ChatType.Team:
                                if (AfSettings.IsAutoPlay_GroupVoice)
                                {
                                    PlayVoice();
                                }
                                else
                                {
                                    lastVoiceID = AutoVoiceList[AutoVoiceList.IndexOf(lastVoiceID) + 1];
                                }
                                break;
                            case (int) ChatType.Guild:
                                if (AfSettings.IsAutoPlay_GuildVoice)
                                {
                                    PlayVoice();
                                }
                                else
                                {
                                    lastVoiceID = AutoVoiceList[AutoVoiceList.IndexOf(lastVoiceID) + 1];
                                }
                                break;
                            case (int) ChatType.Private:
                                if (AfSettings.IsAutoPlay_PrivateVoice)
                                {
                                    PlayVoice();
                                }
                                else
                                {
                                    lastVoiceID = AutoVoiceList[AutoVoiceList.IndexOf(lastVoiceID) + 1];
                                }
                                break;
                            case (int) ChatType.Horn:
                                if (AfSettings.IsAutoPlay_HornVoice)
                                {
                                    PlayVoice();
                                }
                                else
                                {
                                    lastVoiceID = AutoVoiceList[AutoVoiceList.IndexOf(lastVoiceID) + 1];
                                }
                                break;
                            default:
                                break;
                        }
                    }
                }
                //本地没有这个ID，说明服务器返回的时候出现问题了，看VoiceDic里面有没有可以播放的，有就播放
                else
                {
                    // Fallback when lastVoiceID is empty or not in the list: plays the first id
                    // that VoiceDic still marks false and whose channel has auto-play on, then
                    // stops. Because ids are unique, the type lookup below reads VoiceTypeList[i].
                    for (int i = 0; i < AutoVoiceList.Count; i++)
                    {
                        if (VoiceDic.ContainsKey(AutoVoiceList[i]) && VoiceDic[AutoVoiceList[i]] == false)
                        {
                            switch (VoiceTypeList[AutoVoiceList.IndexOf(AutoVoiceList[i])])
                            {
                                case (int) ChatType.Normal:
                                    if (AfSettings.IsAutoPlay_NearbyVoice)
                                    {
                                        PlayVoiceAt(i);
                                        return;
                                    }
                                    break;
                                case (int) ChatType.World:
                                    if (AfSettings.IsAutoPlay_WorldVoice)
                                    {
                                        PlayVoiceAt(i);
                                        return;
                                    }
                                    break;
                                case (int) ChatType.Team:
                                    if (AfSettings.IsAutoPlay_GroupVoice)
                                    {
                                        PlayVoiceAt(i);
                                        return;
                                    }
                                    break;
                                case (int) ChatType.Guild:
                                    if (AfSettings.IsAutoPlay_GuildVoice)
                                    {
                                        PlayVoiceAt(i);
                                        return;
                                    }
                                    break;
                                case (int) ChatType.Private:
                                    if (AfSettings.IsAutoPlay_PrivateVoice)
                                    {
                                        PlayVoiceAt(i);
                                        return;
                                    }
                                    break;
                                case (int) ChatType.Horn:
                                    if (AfSettings.IsAutoPlay_HornVoice)
                                    {
                                        PlayVoiceAt(i);
                                        return;
                                    }
                                    break;
                                default:
                                    break;
                            }
                        }
                    }
                }
            }
        }
    }

    
    /// <summary>
    /// Waits five seconds, then swaps ChatButton for OpenChatButton.
    /// </summary>
    private IEnumerator DelayToCloseChatButton() {
        yield return new WaitForSeconds(5);
        ChatButton.SetActive(false);
        OpenChatButton.SetActive(true);
    }
    // 超过消息范围则清除，否则则排列
    private void ReedFromList() {
        if (ChatTextList.Count == 0) {
            return;
        }

        if (ChatTextList.Count > MAXCHATMESSAGE) {
            for (int i = ChatTextList.Count-1; i >=MAXCHATMESSAGE ; i--) {
                if (ChatTextList[i] && ChatTextList[i].gameObject) {
                    Destroy(ChatTextList[i].gameObject);
                }
                ChatTextList.RemoveAt(i);
            }
            
        }
        if (ChatTextList.Count == 0) {
            return;
        }

        float firstSpace = ChatTextList[0].RealHeight(8);
        float firsttop;
        float maxHeight = MessPanel.height;

        if (firstSpace > maxHeight) {
            firstSpace = maxHeight;
            firsttop = 0;
        } else {
            firsttop = maxHeight - firstSpace;
        }
        ChatTextList[0].LittleAttachPanel(-168, -46, firstSpace);
        float nHeight = ChatTextList[0].label.height;
        // When the text does not fit, the label height is set to 50. The second IsWrap call then
        // measures against that new height, so the child "Label" is shown only if the text still
        // does not fit in 50.
        if (!IsWrap()) {
            ChatTextList[0].label.height = 50;
        }
        if (!IsWrap()) {
            ChatTextList[0].label.transform.Find("Label").gameObject.SetActive(true);
        }
        // Each older line is attached above the one before it. Only the second entry receives
        // firsttop as its offset; the rest receive 0.
        for (int j = 1; j < ChatTextList.Count; j++) {
            if (j == 1) {
                ChatTextList[j].LittleAttachTop(ChatTextList[j - 1], firsttop);
            } else {
                ChatTextList[j].LittleAttachTop(ChatTextList[j - 1], 0);
            }
        }
    }

    /// <summary>
    /// NGUI's UILabel.Wrap reports whether the newest label's text fits within its current height.
    /// </summary>
    private bool IsWrap() {
        string txt = null;
        return ChatTextList[0].label.Wrap(ChatTextList[0].label.text, out txt, ChatTextList[0].label.height);
    }


    private void AddMessageToChatting() {

    }


    /// <summary>
    /// Moves ChatButton back to its starting y for every channel except Normal and World.
    /// </summary>
    void ShowMessageOutChatting(UILabel[] label, int chatType) {

        if (chatType != (int)ChatType.Normal && chatType != (int)ChatType.World) {
            ChatButton.transform.localPosition = new Vector3(ChatButton.transform.localPosition.x,
                OriginY, ChatButton.transform.localPosition.z);
        }
    }
    void HideMessage() {
    }

    public void CountDown(object msg) {
    }

    public void RecieveActivityFlag(object msg) {
    }
    public void RecieveActivity(object msg) {
    }
    #region chat helper
    /// <summary>
    /// Wraps plain text with lv 1 and flags 0. ShowSystemMessage reads lv 1 as a units-digit 1, so
    /// the text goes to the info ticker, the queue and the history.
    /// </summary>
    public void AddSystemMessage(string text) {
        Dictionary<object, object> chatMsg = new Dictionary<object, object>();
        chatMsg["msg"] = text;
        chatMsg["lv"] = 1;
        chatMsg["flags"] = 0;
        ShowSystemMessage(chatMsg);
    }
    /// <summary>
    /// Formats the message with the same steps as ShowSystemMessage but only queues it as an
    /// activity message.
    /// </summary>
    public void SystemMessageAdd(object msg) {
        Dictionary<object, object> chatMsg = (Dictionary<object, object>)msg;
        string mess = (string)chatMsg["msg"];

        string floatingMessage = mess;
        mess = ChatFontColor.messageColor["其他"] + mess + "[-]";
        mess = ReplaceTag(mess);
        mess = BuildVip(mess);
        mess = BuildItem(mess);
        mess = BuildPlayerName(mess);
        activityMess.Add(mess);
    }

    /// <summary>
    /// "lv" is read as decimal digits, each acting as a switch: a units digit of 1 sends the
    /// message to the ticker, the queue and the history (unless the flag's units digit is 1); a
    /// tens digit of 1 does the same, but flag 4 sends it to the ticker only; a hundreds digit of 1
    /// shows a floating tip; a ten-thousands digit of 1 queues an activity message (unless the flag
    /// is 10). For example, lv 101 with flag 0 is queued once and also shown as a floating tip.
    /// </summary>
    public void ShowSystemMessage(object msg) {
        Dictionary<object, object> chatMsg = (Dictionary<object, object>)msg;
        string mess = (string)chatMsg["msg"];

        string floatingMessage = mess;
        mess = ChatFontColor.messageColor["其他"] + mess + "[-]";
        mess = ReplaceTag(mess);
        mess = BuildVip(mess);
        mess = BuildItem(mess);
        mess = BuildPlayerName(mess);
        int nDisplay = (int)chatMsg["lv"];
        int flag = (int)chatMsg["flags"];           //当前生成系统消息有很多唯一的msg,不需要单独开一个系统消息电文，直接用flag表示系统消息内容

        if (nDisplay % 10 == 1) {
            if (flag % 10 != 1) {
                if (DisplayMap.mGround != null && DisplayMap.mGround.initflag == (int)InitDataFlag.eInitData_Data_Arive) {
                    MsgDispatch.SendMsg((uint)Command.UIEvent_InfoBate, mess);
                }
                RecieveMessage.Add(mess);
                messageType.Add(6);
                // When the history is over 200 entries and the chat panel is closed, it is cut
                // back to 200 before the add, so it settles at 201. For example, 205 entries
                // become 200, then 201 after the add. While the panel is open, nothing is trimmed.
                if (AllRecieveMessage.Count > 200 && !isShowChatPanel) {

                    AllRecieveMessage.RemoveRange(0, AllRecieveMessage.Count - 200);
                    AllMessageType.RemoveRange(0, AllMessageType.Count - 200);
                }
                AllRecieveMessage.Add(mess);
                AllMessageType.Add(6);
                Chat.AddSystemMsg(mess);
            }
        }
        if ((nDisplay % 100) / 10 == 1) {
            if (flag == 4) {
                if (DisplayMap.mGround != null && DisplayMap.mGround.initflag == (int)InitDataFlag.eInitData_Data_Arive) {
                    MsgDispatch.SendMsg((uint)Command.UIEvent_InfoBate, mess);
                }
            } else {
                RecieveMessage.Add(mess);
                messageType.Add(6);
                if (AllRecieveMessage.Count > 200 && !isShowChatPanel) {

                    AllRecieveMessage.RemoveRange(0, AllRecieveMessage.Count - 200);
                    AllMessageType.RemoveRange(0, AllMessageType.Count - 200);
                }
                AllRecieveMessage.Add(mess);
                AllMessageType.Add(6);
                Chat.AddSystemMsg(mess);
            }
        }
        if ((nDisplay % 1000) / 100 == 1) {
            if (DisplayMap.mGround != null) {
                ShowFloatingTips(floatingMessage);
            }
        }
        if ((nDisplay % 100000) / 10000 == 1 && flag != 10) {
            activityMess.Add(mess);
        }
        // lv 999 has no digit equal to 1, so only this exact check produces its floating tip, and
        // only with flag 0.
        if ((nDisplay == 999) && flag == 0) {
            if (DisplayMap.mGround != null) {
                ShowFloatingTips(floatingMessage);
            }
        }
        //flag
        //1. 我方成功
        //2. 敌方成功
        //3. 和平
        if (nDisplay == 20) {
            if (flag == 1 || flag == 2 || flag == 3) {
                if (UIMsgReceive.mLocalEmail.Count > 0 && UIMsgReceive.mLocalEmail.Count >= Global.mInterClient.mMaxWarEmailNum) {
                    UIMsgReceive.mLocalEmail.RemoveAt(0);
                    for (int i = 0; i < UIMsgReceive.mLocalEmail.Count; i++) {
                        if (i <= UIMsgReceive.mLocalEmail.Count - Global.mInterClient.mMaxWarEmailNum) {
                            UIMsgReceive.mLocalEmail.RemoveAt(i);
                        } else {
                            break;
                        }
                    }
                }
                // Each entry is stored with the "0#" prefix, and the whole list is written to the
                // character's email cache file in UTF-8 with "@" after every entry. Flags 2 and 3
                // also raise the unread email count, but flag 1 does not.
                UIMsgReceive.mLocalEmail.Add("0#" + mess);
                string texts = string.Empty;
                for (int i = 0; i < UIMsgReceive.mLocalEmail.Count; i++) {
                    texts += UIMsgReceive.mLocalEmail[i] + "@";
                }
                string messPath = InterSource.StaticData.SavePath + "/cache/data/email/" + Global.mInterClient.mMainCharacter.mName + ".txt";
                Global.WriteBytes(messPath, Encoding.UTF8.GetBytes(texts.ToCharArray(), 0, texts.Length));
                if (flag != 1)
                    EmailController.mEmailNum += 1;
            }
        }
    }
    /// <summary>
    /// 将物品文字##ABC##转换成带有点击事件的物品名
    /// </summary>
    /// <param name="mess"></param>
    /// <returns></returns>
    private string BuildItem(string mess) {
        if (!mess.Contains("##")) {
            return mess;
        }


        Regex reg = new Regex(@"##[^#\n\t\r\v]+?:\d##");
        MatchCollection match = reg.Matches(mess);
        foreach (Match m in match) {
            string iStr = m.Value;
            iStr = iStr.Substring(2, iStr.Length - 4);

            string[] args = iStr.Split(':');
            string itemName = args[0];
            int quality = 0;
            int.TryParse(args[1], out quality);

            string color = buildItemColor(quality);
            string newStr = "[url=event:local_tipitm_" + itemName + "]" + color + itemName + "[-][/url]";
            mess = mess.Replace(m.Value, newStr);
        }

        return mess;
    }

    
       
    /// <summary>
    /// When the text contains "欢迎来到" and Global.ReplaceWelcomeName is set, everything after the
    /// first four characters is replaced with the application's productName plus ".", and the flag
    /// is cleared so this happens once. Every call also rewrites "[vrl"/"[/vrl]" tags to
    /// "[url"/"[/url]".
    /// </summary>
    public string ReplaceTag(string mess) {
        StringBuilder str = new StringBuilder(mess);

        if (mess.Contains("欢迎来到") && Global.ReplaceWelcomeName) {
            string productName = mess.Substring(4, mess.Length - 4);
            str.Replace(productName, UnityEngine.Application.productName + ".");
            Global.ReplaceWelcomeName = false;
        }

        str.Replace("[/vrl]", "[/url]").Replace("[vrl", "[url");

        mess = str.ToString();
        return mess;
    }

    /// <summary>
    /// Cuts the text at the last "&lt;a" and drops the HTML VIP anchor. A player with a VIP level
    /// gets only a closing "[-]"; any other player gets an NGUI VIP link appended before it.
    /// </summary>
    private string BuildVip(string mess) {
        if (!mess.Contains("<a href='event:local_vip'>")) {
            return mess;
        }

        StringBuilder str = new StringBuilder();

        int posvip = mess.LastIndexOf("<a");
        if (posvip >= 0) {
            str.Append(mess.Remove(posvip));
        } else {
            return mess;
        }

        int vipLevel = Global.mInterClient.mMainCharacter.mVip;

        if (vipLevel > 0) {
            str.Append("[-]");
            return str.ToString();
        } else {
            str.Append("[url=event:local_vip]");
            str.Append("[我要成为VIP]");
            str.Append("[/url]");
            str.Append("[-]");
            return str.ToString();
        }

    }

    /// <summary>
    /// Delays ShowSystemMessage by 0.1 s.
    /// </summary>
    private IEnumerator GetData(object msg) {
        yield return new WaitForSeconds(0.1f);
        ShowSystemMessage(msg);
    }

    /// <summary>
    /// 处理界面显示的msg
    /// </summary>
    /// <param name="msg"></param>
    public void FreshRecieveMessage(int type, object msg) {
        if (msg == null) {
            return;
        }
        Dictionary<object, object> recieveMsg = (Dictionary<object, object>)msg;
        recieveMsg["msg"] = ItmeFilter(recieveMsg["msg"] as string);
        recieveMsg["msg"] = BuildPlayerName(recieveMsg["msg"] as string);

        string mess = recieveMsg["msg"].ToString();
        mess = ReplaceTag(mess);

        int vipLevel = 0;
        int.TryParse(recieveMsg["vipflag"].ToString(), out vipLevel);


        string target = null;
        if (recieveMsg.ContainsKey("target")) {
            target = (string)recieveMsg["target"];
        }

        StringBuilder str = new StringBuilder();
        string name = ((string)recieveMsg["name"]);
        if (type == (int)ChatType.Private && (!string.IsNullOrEmpty(target))) {
            str.Append(ChatFontColor.messageColor["其他"]);
            str.Append("你对");
            str.Append("[url=event:local_name_");
            str.Append(target);
            str.Append("]");
            str.Append(ChatFontColor.messageColor["玩家"]);
            str.Append(Global.ChangeAreaNumber(target));
            str.Append("[-][/url]");
            str.Append("说：");
            str.Append(mess);
            str.Append("[-]");
        } else {
            str.Append(ChatFontColor.messageColor["其他"]); //聊天的颜色，包括等级，称号，聊天内容
            str.Append("[url=event:local_name_" + name + "]");
            str.Append(ChatFontColor.messageColor["玩家"]);
            str.Append(Global.ChangeAreaNumber(name));
            str.Append("[-]");
            str.Append("[/url]");

            if (vipLevel > 0) {
                str.Append(ChatFontColor.messageColor["VIP"]);
                str.Append("[VIP");
                str.Append(vipLevel);
                str.Append("]");
                str.Append("[-]");
            }

            if (type == (int)ChatType.Private) {
                str.Append("对你说：");
            } else if (type == (int)ChatType.Guild) {
                if (!string.IsNullOrEmpty(name)) {
                    str.Append("：");
                }
            } else {
                str.Append("：");
            }

            str.Append(mess);
            str.Append("[-]");
        }


        if (AllRecieveMessage.Count > 200 && !isShowChatPanel) {
            AllRecieveMessage.RemoveRange(0, AllRecieveMessage.Count - 200);
            AllMessageType.RemoveRange(0, AllMessageType.Count - 200);
        }
        string tempMess = str.ToString();
        AllRecieveMessage.Add(tempMess);
        AllMessageType.Add(type);
        Chat.AddQitaMsg(type, tempMess);

        // Horn lines are appended to the end of the queue and shown through the trumpet, so Update
        // displays them later. Every other line is inserted at index 0 and displayed at once by
        // AddChatMessage, which consumes that same index 0.
        int queueIndex = type == (int)ChatType.Horn ? RecieveMessage.Count : 0;
        RecieveMessage.Insert(queueIndex, tempMess);
        messageType.Insert(queueIndex, type);
        if (type == (int)ChatType.Horn) {
            if (recieveMsg.ContainsKey("vipflag")) {
                if (vipLevel > 0) {

                    trumpet.AddMessage(ChatFontColor.messageColor["玩家"] + "[" + name + "][-]：",
                        recieveMsg["msg"] as string, true);
                }
                else {
                    trumpet.AddMessage(ChatFontColor.messageColor["玩家"] + "[" + name + "][-]：",
                        recieveMsg["msg"] as string, false);
                }
            }
        } else {
            AddChatMessage(tempMess);
        }
    }

    /// <summary>
    /// 要就过滤的时候地下连接前后完全去掉，显示的时候用##显示，出来链接内容，替换，串字符串消耗性能
    /// </summary>
    /// <param name="message"></param>
    /// <returns></returns>
    static public string ItmeFilter(string message) {
        //过滤物品PICK
        if (message != null) {
            try {

                int linkStart = message.IndexOf("[url=event:local_tipitm_");

                if (linkStart <= 0) {
                    return message;
                }

                Regex reg = new Regex(@"##\d+,\S+##");
                Match m = reg.Match(message);
                if (m.Success && (linkStart > 0)) {
                    string url= message.Substring(linkStart, message.IndexOf(']', linkStart) - linkStart);
                    string[] args = url.Split('_');
                    string type = args[2].Split(',')[0];
                    string param = args[2].Split(',')[16];

                    int level = 0;
                    if (int.TryParse(param, out level)) {
                        string color = buildItemColor(level);
                        type = color + "[" + type + "][-]";
                    }

                    StringBuilder str = new StringBuilder();
                    str.Append(message.Substring(0, m.Index));
                    str.Append(url);
                    str.Append("]");
                    str.Append(type);
                    str.Append("[/url]");
                    str.Append(
                        message.Substring(message.IndexOf(url + "]")).Replace(url + "]", "")
                        );
                    str.Append(message.Substring(m.Index, linkStart - m.Index).Replace(m.Value, ""));
                    return str.ToString();
                }
            }
            catch (Exception ex) {
                Debug.Log(ex.StackTrace);
            }
        }
        return message;
    }

    /// <summary>
    /// Qualities 1 to 5 each get their own NGUI color tag; any other value, including 0 from a
    /// failed parse, gets the default tag.
    /// </summary>
    private static string buildItemColor(int q) {
        string color = "[ffffff]";
        switch (q) {
            case 1:
                color = "[00ff00]";
                break;
            case 2:
                color = "[00b1ff]";
                break;
            case 3:
                color = "[f100ff]";
                break;
            case 4:
                color = "[ff0000]";
                break;
            case 5:
                color = "[ff8400]";
                break;
            default:
                break;
        }
        return color;
    }
    #endregion
    /// <summary>
    /// Debounces the check: calls made within 0.1 s of each other collapse into one CheckNum run.
    /// </summary>
    public void CheckTipsNum() {
        CancelInvoke("CheckNum");
        Invoke("CheckNum", 0.1f);
    }

    /// <summary>
    /// Hides TipPanel once it is active and has no child left.
    /// </summary>
    private void CheckNum() {
        if (TipPanel.gameObject.activeSelf) {
            if (TipPanel.transform.childCount == 0) {
                TipPanel.gameObject.SetActive(false);
            }
        }
    }
    void moveOver(TipsLabel li) {

    }
    void moveOver2(TipsLabel li) {

    }

    public void Showaa(object msg){
       
    }
    
    /// <summary>
    /// 转生修为的改变特殊
    /// </summary>
    /// <param name="stream"></param>
    public void GetRebornOrRoundMessage(Stream stream) {
        var resUpdate = Global.ProtoDeserialize<Common.Msg_S_C_ResUpdate>(stream);

        MessageTip tip = new MessageTip();
        var changeType = resUpdate.nType;
        var curValue = resUpdate.nCurVal;
        var changeValue = resUpdate.nChangeVal;
        var reason = resUpdate.nReason;

        switch (changeType) {
            case (int)Common.Msg_S_C_ResUpdate.Type.Reborn:
                if (changeValue > 0) {
                    tip.mMessage = "获得转生修为x" + changeValue.ToString();
                    tip.mType = MessageTip.MessageType.Get;
                }
                else {
                    tip.mMessage = "消耗转生修为x" + (-changeValue).ToString();
                    tip.mType = MessageTip.MessageType.Lose;
                }
                break;
            case (int)Common.Msg_S_C_ResUpdate.Type.Round:
                if (changeValue > 0) {
                    tip.mMessage = "获得轮回修为x" + changeValue.ToString();
                    tip.mType = MessageTip.MessageType.Get;
                } else {
                    tip.mMessage = "消耗轮回修为x" + (-changeValue).ToString();
                    tip.mType = MessageTip.MessageType.Lose;
                }
                break;
        }

        if (!string.IsNullOrEmpty(tip.mMessage)) {
            ShowFloatingTips(tip);
        }
    }


    /// <summary>
    /// "gm_change" must be a boxed long and the other three fields boxed ints, or the unboxing
    /// casts throw. Only the first non-zero change, in the order gold, bound gold, vc, bound vc, is
    /// shown; for example, gm 0, gmb 50 and vc -10 show only the bound-gold gain.
    /// </summary>
    public void GetMoneyMessage(object msg) {
        Dictionary<object, object> chatMsg = (Dictionary<object, object>)msg;
        long gmChange = (long)chatMsg["gm_change"];
        int vcChange = (int)chatMsg["vc_change"];
        int gmbChange = (int)chatMsg["gmb_change"];
        int vcbChange = (int)chatMsg["vcb_change"];

        MessageTip mess = new MessageTip();
        if (gmChange > 0) {
            mess.mMessage = "获得金币x" + gmChange.ToString();
            mess.mType = MessageTip.MessageType.Get;
        } else if (gmChange < 0) {
            mess.mMessage = "花费金币x" + (-gmChange).ToString();
            mess.mType = MessageTip.MessageType.Lose;
        } else if (gmbChange > 0) {
            mess.mMessage = "获得绑定金币x" + gmbChange.ToString();
            mess.mType = MessageTip.MessageType.Get;
        } else if (gmbChange < 0) {
            mess.mMessage = "花费绑定金币x" + (-gmbChange).ToString();
            mess.mType = MessageTip.MessageType.Lose;
        } else if (vcChange > 0) {
            mess.mMessage = "获得元宝x" + vcChange.ToString();
            mess.mType = MessageTip.MessageType.Get;
        } else if (vcChange < 0) {
            mess.mMessage = "花费元宝x" + (-vcChange).ToString();
            mess.mType = MessageTip.MessageType.Lose;
        } else if (vcbChange > 0) {
            mess.mMessage = "获得绑定元宝x" + vcbChange.ToString();
            mess.mType = MessageTip.MessageType.Get;
        } else if (vcbChange < 0) {
            mess.mMessage = "花费绑定元宝x" + (-vcbChange).ToString();
            mess.mType = MessageTip.MessageType.Lose;
        }

        if (!string.IsNullOrEmpty(mess.mMessage)) {
            ShowFloatingTips(mess);
        }
    }


    /// <summary>
    /// 获得新功能开启的物品
    /// </summary>
    /// <param name="name"></param>
    public void GetNewFunctionItemMessage(string name) {
        MessageTip mess = new MessageTip();
        mess.mType = MessageTip.MessageType.Get;

        switch (name) {
            case "翅膀":
                mess.mMessage = "获得破魔之翼";
                break;
            case "勋章":
                mess.mMessage = "获得一级荣誉勋章";
                break;
            case "坐骑":
                mess.mMessage = "获得军马";
                break;
            default:
                break;
        }
        ShowFloatingTips(mess);
    }

    /// <summary>
    /// 获得内功两种情况
    /// </summary>
    /// <param name="msg"></param>
    private void GetInnerPowerMessage(object msg) {
        Dictionary<object, object> _param = msg as Dictionary<object, object>;

        if (_param.ContainsKey("exp") && _param.ContainsKey("src"))
        {
            if (_param["src"].Equals((int) InterMsg._E_REASON_TYPE.REASON_MONSTER))
            {
                ShowFloatingTips("内功 +" + _param["exp"].ToString(), MessageTip.MessageType.KillGain);
            }
            else
            {
                ShowFloatingTips("获得内功x" + _param["exp"].ToString(), MessageTip.MessageType.Get);
            }

        }

    }

    /// <summary>
    /// 获得装备两种情况
    /// </summary>
    /// <param name="msg"></param>
    public void GetEquipMessage(object msg) {
        if (isCancelTrans)
        {
            Invoke("SetCancelTrans", 0.5f);
            return;
        }


        Dictionary<string, int> imsg = (Dictionary<string, int>)msg;
        int pos = imsg["position"];

        int show_flags = imsg["show_flags"];

        // Locks the item table and then the description table, the same order used in
        // ShowChangItemTip, so the two paths never wait on each other's lock in reverse.
        lock (Global.mInterClient.mMainCharacter.mItems) {
            lock (Global.mInterClient.mItemDesp2) {
                foreach (var itm in Global.mInterClient.mMainCharacter.mItems.Values) {
                    InterMsg.InterItem it = (InterMsg.InterItem)itm;
                    if (it.mPosition == pos && show_flags >= 1) //不知道flags是什么意思，现取大于1
                    {
                        if (!Global.mInterClient.mItemDesp2.ContainsKey(it.mTypeID)) {
                            Debug.Log(it.mTypeID.ToString());
                        }

                        ItemChangeParam param;
                        param = new ItemChangeParam();
                        param.it = it;
                        param.imsg = imsg;
                        EquipUtil.GetDesp(it.mTypeID, ShowEquipCanEquipTips, param);
                    }
                }
            }
        }
    }

    /// <summary>
    /// 显示能穿戴提示,1.获得几个x物品名称 and  get tips
    /// </summary>
    /// <param name="itemDef"></param>
    /// <param name="param"></param>
    void ShowEquipCanEquipTips(InterMsg.InterItemDef itemDef, object param) {
        ItemChangeParam p = (ItemChangeParam) param;

        InterMsg.InterItem it = p.it;

        MessageTip mess = new MessageTip();
        mess.mType = MessageTip.MessageType.Get;

        int show_flags = p.imsg["show_flags"];

        mess.mMessage = "获得" + Global.mInterClient.mItemDesp2[it.mTypeID].mName + "x" + show_flags.ToString();
        ShowFloatingTips(mess);

        Dictionary<string, object> itemChangeMsg = new Dictionary<string, object>();
        itemChangeMsg.Add("item",itemDef);
        itemChangeMsg.Add("num", show_flags);

        MsgDispatch.SendMsg((uint)Command.UIEvent_GetTipsMsg,itemChangeMsg);

        #region 自动使用装备之类
        //非装备类型||穿戴装备的职业跟该玩家不符合||非背包里的物品||耐久为0||等级已超过70
        if (!((InterMsg.InterItemDef.IsEquipment(it.mTypeID)
            || InterMsg.InterItemDef.IsWingEquip(it.mTypeID)
            || it.mTypeID / 10000 == (int)ItemType._ITEM_TYPE_MOUNT || InterMsg.InterItemDef.IsfashionCloth(it.mTypeID)
            || InterMsg.InterItemDef.IsfashionWeapon(it.mTypeID) || InterMsg.InterItemDef.IsSkillBook(it.mTypeID))
            && EquipUtil.IsEnoughLevelToEquip(Global.mInterClient.mItemDesp2[it.mTypeID])
            && (Global.mInterClient.mItemDesp2[it.mTypeID].mNeedType == Global.mInterClient.mMainCharacter.mJob
                || Global.mInterClient.mItemDesp2[it.mTypeID].mNeedType == 0)
            && it.mPosition >= 0
            && it.mPosition < 75
            && it.mDuration > 0
            && Global.mInterClient.mMainCharacter.mLevel < 70
             || InterMsg.InterItemDef.IsAutoUseGoods(it.mTypeID))
             ) {
            return;
        }

        // Clothing is recorded only when its resource id suits the player's gender: a female
        // player needs an id from 1 to 999, any other player an id above 1000, and an id of
        // exactly 1000 never qualifies. Every other item type is recorded unconditionally before
        // the check is started.
        if (InterMsg.InterItemDef.IsCloth(it.mTypeID) || InterMsg.InterItemDef.IsfashionCloth(it.mTypeID)) {
            if (Global.mInterClient.mMainCharacter.mGender == (int)GENDER._GENDER_FEMALE) {
                if (Global.mInterClient.mItemDesp2[it.mTypeID].mResourceID != 0 && (Global.mInterClient.mItemDesp2[it.mTypeID].mResourceID < 1000)) {
                    if (!ItemList.ContainsKey(it.mPosition)) {
                        ItemList.Add(it.mPosition, it.mTypeID);
                    } else {
                        ItemList[it.mPosition] = it.mTypeID;
                    }
                }
            } else {
                if ((Global.mInterClient.mItemDesp2[it.mTypeID].mResourceID > 1000)) {
                    if (!ItemList.ContainsKey(it.mPosition)) {
                        ItemList.Add(it.mPosition, it.mTypeID);
                    } else {
                        ItemList[it.mPosition] = it.mTypeID;
                    }
                }
            }
        } else {
            if (!ItemList.ContainsKey(it.mPosition)) {
                ItemList.Add(it.mPosition, it.mTypeID);
            } else {
                ItemList[it.mPosition] = it.mTypeID;
            }
        }
        ShowItemChangePanel();
        #endregion 自动使用装备之类
    }

    /// <summary>
    /// 获得经验有两种情况
    /// </summary>
    /// <param name="msg"></param>
    public void RecieveEXPMessage(object msg) {
        Dictionary<object, object> param = (Dictionary<object, object>)msg;
        int ExperienceChangeValue = (int)param["ExperienceChangeValue"];
        int Multiple = (int)param["Multiple"];
        int src=(int)param["src"];

        Multiple /= 1000;

        if ((DisplayMap.mTarget != null) && (DisplayMap.mGround != null) && DisplayMap.mGround.initflag == 2
            && (ExperienceChangeValue > 0)) {
            DisplayMap.mTarget.Add_Exp(ExperienceChangeValue, Multiple);
            if (src == (int)InterMsg._E_REASON_TYPE.REASON_MONSTER) {
                ShowFloatingTips("经验 +" + (ExperienceChangeValue * Multiple).ToString(), MessageTip.MessageType.KillGain);
            } else {
                ShowFloatingTips("获得经验x" + (ExperienceChangeValue * Multiple).ToString(), MessageTip.MessageType.Get);
            }
        }
    }

    /// <summary>
    /// Queue of skill types; Update sends them one at a time, gated by IsShowSkillTip.
    /// </summary>
    public List<int> SkillTips = new List<int>();

    /// <summary>
    /// 获得技能激活信息
    /// </summary>
    /// <param name="msg"></param>
    public void GetSkillActive(object msg) {
        Dictionary<object, object> param = (Dictionary<object, object>)msg;
        int type = (int)param["skill_type"];
        int active = (int)param["skill_isactive"];


        if (active == 0 && DisplayMap.mGround != null && DisplayMap.mGround.initflag == 2){
            
            SkillTips.Add(type);
        }

    }

    void SetCancelTrans(){
        isCancelTrans = false;
    }


    /// <summary>
    /// 开启一个协程，使得脚下的第一件物品判断穿戴
    /// </summary>
    /// <param name="Pos"></param>
    /// <returns></returns>
    private IEnumerator ShowChangItemTip(int Pos) {
        yield return new WaitForSeconds(0.1f);
        lock (Global.mInterClient.mMainCharacter.mItems) {
            lock (Global.mInterClient.mItemDesp2) {
                bool isHaveChangItem = false;
                foreach (var itm in Global.mInterClient.mMainCharacter.mItems.Values) {
                    InterMsg.InterItem it = (InterMsg.InterItem)itm;
                    if (Pos == it.mPosition && it.mPosition >= 0 && it.mPosition < 75) {
                        if (it.mDuration > 0 || InterMsg.InterItemDef.IsAutoUseGoods(it.mTypeID)) {
                            if (ItemUtil.CheckItemPower(it) == 1 || isNoneEquip) {
                                //等级判断，处理等级不够
                                if (JudgeLevel(it)) {
                                    isNoneEquip = false;
                                    ChangItemTips.ChangeItemTipMsg msg;
                                    msg = new ChangItemTips.ChangeItemTipMsg();
                                    msg.pos = Pos;
                                    msg.typeID = it.mTypeID;
                                    MsgDispatch.SendMsg((uint)Command.UIEvent_12, msg);
                                    isHaveChangItem = true;
                                }
                            } else if (InterMsg.InterItemDef.IsSkillBook(it.mTypeID)) {
                                int skillID = -1;
                                if (SkillParam.skillItem2SkillID.ContainsKey(it.mTypeID)) {
                                    skillID = SkillParam.skillItem2SkillID[it.mTypeID];
                                }
                                if (!Global.mInterClient.mMainCharacter.mSkills.ContainsKey(skillID)) {
                                    isNoneEquip = false;
                                    ChangItemTips.ChangeItemTipMsg msg;
                                    msg = new ChangItemTips.ChangeItemTipMsg();
                                    msg.pos = Pos;
                                    msg.typeID = it.mTypeID;
                                    MsgDispatch.SendMsg((uint)Command.UIEvent_12, msg);
                                    isHaveChangItem = true;
                                }
                            }
                            //物品自动使用
                            else if (InterMsg.InterItemDef.IsAutoUseGoods(it.mTypeID)) {
                                isNoneEquip = false;
                                ChangItemTips.ChangeItemTipMsg msg;
                                msg = new ChangItemTips.ChangeItemTipMsg();
                                msg.pos = Pos;
                                msg.typeID = it.mTypeID;
                                MsgDispatch.SendMsg((uint)Command.UIEvent_12, msg);
                                isHaveChangItem = true;
                            }
                        }
                    }
                }
                // When nothing qualified, this position is dropped and the next entry is started
                // at once, so the chain continues until a tip is shown or ItemList is empty.
                if (!isHaveChangItem) {
                    isChangItem = false;
                    if (ItemList.ContainsKey(Pos)) {
                        ItemList.Remove(Pos);
                    }
                    ShowItemChangePanel();
                }
            }
        }
    }

    /// <summary>
    /// 判断玩家当前的等级能不能使用这个物品
    /// </summary>
    /// <param name="it"></param>
    /// <returns></returns>
    private bool JudgeLevel(InterMsg.InterItem it) {
        foreach (var itm in Global.mInterClient.mMainCharacter.mItems.Values) {
            InterMsg.InterItem it2 = (InterMsg.InterItem)itm;
            if ((it2.mPosition >= 0) && (it2.mPosition < 75) && it.mPosition != it2.mPosition) {
                if ((Global.mInterClient.mItemDesp2[it2.mTypeID].mItemType == Global.mInterClient.mItemDesp2[it.mTypeID].mItemType)) {
                    if ((Global.mInterClient.mItemDesp2[it2.mTypeID].mNeedType == Global.mInterClient.mItemDesp2[it.mTypeID].mNeedType)
                       || (Global.mInterClient.mItemDesp2[it2.mTypeID].mNeedType == (int)InterMsg.PT_PROFESSION_TYPE.PRO_TYPE_ALL)
                        || (Global.mInterClient.mItemDesp2[it.mTypeID].mNeedType == (int)InterMsg.PT_PROFESSION_TYPE.PRO_TYPE_ALL)) {
                        if ((Global.mInterClient.mMainCharacter.mGender == JudgeGender(Global.mInterClient.mItemDesp2[it2.mTypeID].mResourceID))
                        || Global.mInterClient.mItemDesp2[it2.mTypeID].mResourceID == 0 || (Global.mInterClient.mItemDesp2[it.mTypeID].mResourceID == 0)) {
                            if ((Global.mInterClient.mItemDesp2[it.mTypeID].mNeedParam < Global.mInterClient.mItemDesp2[it2.mTypeID].mNeedParam)
                                && Global.mInterClient.mMainCharacter.mLevel >= Global.mInterClient.mItemDesp2[it2.mTypeID].mNeedParam) {
                                return false;
                            }
                        }
                    }
                }
            }
        }
        return true;
    }

    /// <summary>
    /// Resource ids 1 to 999 map to female and ids above 1000 to male; 0, 1000 and negative ids are
    /// returned unchanged and compared directly with the gender value.
    /// </summary>
    private int JudgeGender(int resourceId) {
        if (resourceId < 1000 && (resourceId != 0)) {
            return (int)GENDER._GENDER_FEMALE;
        } else if (resourceId > 1000) {
            return (int)GENDER._GENDER_MALE;
        } else {
            return resourceId;
        }
    }

    void ckzb_Click() {
        CloseButtonPanel();
    }
    /// <summary>
    /// The name is sent before CloseButtonPanel, which empties NameStr.
    /// </summary>
    void jwhy_Click() {
        MsgDispatch.SendMsg((uint)Command.UIEvent_3, NameStr);
        CloseButtonPanel();
    }
    void siliao_Click() {
        CloseButtonPanel();
    }
    /// <summary>
    /// The player's own name is refused with an alert and the panel stays open; any other name is
    /// sent as a team invite before the panel closes.
    /// </summary>
    void yqzd_Click() {
        if (NameStr == Global.mInterClient.mMainCharacter.mName)
        {
            Global.Alert("不能邀请自己组队！");
            return;
        }
        MsgDispatch.SendMsg((uint)Command.UIEvent_1, NameStr);
        CloseButtonPanel();
    }


    /// <summary>
    /// 折叠聊天按钮
    /// </summary>
    public void ChatClick() {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, null));
    }


    /// <summary>
    /// Resets the queues, history, visible lines, floating tips, activity queue and voice state,
    /// including the static VoiceDic. lastVoiceID, SkillTips and isChangItem are left as they are.
    /// </summary>
    public void Clear() {
        AllRecieveMessage.Clear();
        AllMessageType.Clear();
        RecieveMessage.Clear();
        messageType.Clear();
        ItemList.Clear();
        ClearChatText();
        m_normalFloatingTips.Clear();
        m_killGainFloatingTips.Clear();
        activityMess.Clear();
        isShowingActTip = false;
        AutoVoiceList.Clear();
        VoiceDic.Clear();
        VoiceTypeList.Clear();
        Global.saveLastChatMsg = string.Empty;
    }

    /// <summary>
    /// Destroys every child of MessPanel, not only the tracked ChatText objects, then empties the
    /// list.
    /// </summary>
    void ClearChatText() {
        NGUITools.DestroyChildren(MessPanel.transform);
        ChatTextList.Clear();
    }

    /// <summary>
    /// 地图已经进入，cache是需要重新生成提示
    /// </summary>
    /// <param name="param"></param>
    void OnMapEnter(object param) {
        // Only the kill-gain tips are cleared when a map is entered; normal tips stay.
        m_killGainFloatingTips.Clear();
    }


    /// <summary>
    /// Releases the gate so that ShowItemChangePanel can start the next ItemList entry.
    /// </summary>
    public void ClearItemPoition() {
        isChangItem = false;
    }

    void ButtonSound() {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// 为超链接添加点击事件
    /// </summary>
    /// <param name="link"></param>
    /// <param name="sender"></param>
    public void HadleLink(string link, ChatText sender) {
        ShowItemPos = sender.transform.position;
        if (link != null && xdata != null) {
            xdata.GotoTheTarget(link);
        }
    }





    public UIAtlas GetFaceAtlas() {
        return faceAtlas;
    }

    public UIAtlas GetPublic3Atlas() {
        return public3Atlas;
    }


    public void PlayVoice(string voiceID) {

    }

    public void StopVoice() {

    }

    /// <summary>
    /// Expects "type_name"; int.Parse throws when the first part is not a number. For an AFWindow
    /// button, the listed names push TipPanel behind with sortingOrder -1 and other names leave it
    /// unchanged; any other button type sets it back to 0.
    /// </summary>
    public void ReduceHierarchy(object param) {
        if (param == null) {
            return;
        }
        string[] btnStr = ((string)param).Split('_');
        if (int.Parse(btnStr[0]) == (int)UIButtonType.AFWindow) {
            if (btnStr.Length < 2) {
                return;
            }
            switch (btnStr[1]) {
                case "寻宝":
                case "神器":
				case "限时活动":
                case "BOSS":
                case "技能":
                case "战力榜":
                case "设置":
				case "公会列表":
                    TipPanel.sortingOrder = -1;
                    break;
                default:
                    break;
            }
        } else {

            TipPanel.sortingOrder = 0;
        }
    }

    private void OnNotceTip(object param) {
        ShowFloatingTips((string)param);
    }

    /// <summary>
    /// Builds a tip of the given type, System by default, and routes kill-gain tips to their own
    /// list.
    /// </summary>
    private void ShowFloatingTips(string message, MessageTip.MessageType type = MessageTip.MessageType.System) {
        MessageTip mMessage = new MessageTip();
        mMessage.mMessage = message;
        mMessage.mType = type;

        if (type == MessageTip.MessageType.KillGain) {
            m_killGainFloatingTips.Show(mMessage);
        } else {
            m_normalFloatingTips.Show(mMessage);
        }
    }

    private void ShowFloatingTips(MessageTip msg) {
        if (msg.mType == MessageTip.MessageType.KillGain) {
            m_killGainFloatingTips.Show(msg);
        } else {
            m_normalFloatingTips.Show(msg);
        }
    }

    /// <summary>
    /// Replaces the first "[name]X[/name]" with a name link and recurses until none is left. For
    /// example, "[name]Bob[/name] wins" becomes "[url=event:local_name_Bob]" plus the player color,
    /// "[Bob][-][/url] wins". The output contains no "[name]", so recursion ends. A missing or
    /// earlier "[/name]" returns the text unchanged.
    /// </summary>
    string BuildPlayerName(string mess) {
        int posStart = mess.IndexOf("[name]");
        if (posStart < 0) {
            return mess;
        }

        int posEnd = mess.IndexOf("[/name]");
        if (posEnd < posStart) {
            return mess;
        }

        string name = mess.Substring(posStart + 6, posEnd - posStart - 6);

        mess = mess.Substring(0, posStart)
                  + "[url=event:local_name_" + name + "]"
                  + ChatFontColor.messageColor["玩家"]
                  + "[" + name + "][-]"
                  + "[/url]"
                  + mess.Substring(posEnd + 7);

        return BuildPlayerName(mess);
    }
    public static int[] AutoUseGoodsID = { 11010, 11011, 11012, 11013, 11014, 11015, 11016, 11017, 
        11018, 11019, 11020, 11021, 11022, 11023, 11024, 1012, 1013, 1014, 1015, 1016, 1017, 1057, 1065, 1081, 1091, 1092,
        1061, 1062, 1063, 1064,1093 };
}
