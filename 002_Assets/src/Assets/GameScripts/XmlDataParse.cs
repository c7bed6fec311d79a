using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The NPC dialogs and the links in dialogs, tasks and chat. A dialog's html arrives on Cmd_s2c.cResShowNpcTalk
/// and is opened by the UI (message 32867). A link "event:goto:map:x:y:target[:fly]" walks there
/// (DisplayMap.DoGotoCommand); any other "event:name" is said to the NPC of the dialog, or to the item that opened it.
/// </summary>
public class XmlDataParse : MonoBehaviour
{
    public const int MSG_OPEN_DIALOG = 32867;
    public const int MSG_QUIT_DIALOG = 32868;

    public static XmlDataParse mInstance;
    public static bool BeginPickUp;
    public static bool JoystickDown;
    public static bool mIsFirstOpenTask = true;

    /// <summary>A link of the dialogs and tasks: its target (1) and its text (2).</summary>
    public static readonly Regex LinkRegex = new Regex("<a[^>]*href=['\"]([^'\"]*)['\"][^>]*>(.*?)</a>");
    static readonly Regex FontRegex = new Regex("<font[^>]*color=['\"]#?([0-9a-fA-F]{6})['\"][^>]*>");

    public GameObject dialogPanel;
    /// <summary>The mark of the cell a ground skill aims at.</summary>
    public GameObject mTargetPointer;
    public GameObject dialogPanelSpecial;
    public string mDialogHtml = string.Empty;
    public string mTalkNPCName = string.Empty;
    public uint mTalkNpcID;
    public int mTalkItemID;
    public bool mIsSell;
    public bool isShowItem;
    public bool isShowName;
    public bool playFireWall;
    public string NameStr = string.Empty;
    public string ItemAttr = string.Empty;

    private string mGPSLink = string.Empty;
    private int mSeed;

    void Awake()
    {
        mInstance = this;
        MsgDispatch.AddListener(Cmd_s2c.cResShowNpcTalk, OnShowNpcTalk);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(Cmd_s2c.cResShowNpcTalk, OnShowNpcTalk);
    }

    void OnShowNpcTalk(object param)
    {
        Dictionary<object, object> msg = param as Dictionary<object, object>;
        if (msg == null)
        {
            return;
        }
        mTalkNpcID = (uint)msg["srcid"];
        mTalkNPCName = (string)msg["title"];
        mTalkItemID = 0;
        mDialogHtml = (string)msg["msg"];
        MsgDispatch.SendMsg(MSG_OPEN_DIALOG, mDialogHtml);
    }

    /// <summary>A dialog that an item opened: what the item says, and the item that its links answer.</summary>
    public void ShowItemTask(string msg, int item_id, int seed)
    {
        mTalkNpcID = 0;
        mTalkItemID = item_id;
        mSeed = seed;
        mDialogHtml = msg;
        MsgDispatch.SendMsg(MSG_OPEN_DIALOG, msg);
    }

    /// <summary>Follows a link; closeDialog takes the dialog down after it.</summary>
    public void ParseLinkText(string link, string param, bool isItem = false, int seed = 0, bool closeDialog = true)
    {
        if (string.IsNullOrEmpty(link))
        {
            return;
        }
        string[] parts = link.Split(':');
        if (parts.Length >= 6 && parts[1] == "goto")
        {
            DisplayMap.DoGotoCommand(parts);
        }
        else if (link.StartsWith("event:local_name_"))
        {
            // a player's name in a chat line: the chat window, while it shows, or the main screen's chat shows its name menu
            NameStr = link.Substring("event:local_name_".Length);
            if (Global.uiMsgReceive._ChatMessage.isShowChatPanel) MsgDispatch.SendMsg(ClientListener.UI_CHAT_SHOW_NAME_POP_MENU, NameStr);
            else isShowName = true;
        }
        else if (link.StartsWith("event:local_tipitm_"))
        {
            // an item in a chat line: the chat shows its tip
            ItemAttr = link.Substring("event:local_tipitm_".Length);
            isShowItem = true;
        }
        else if (parts[0] == "event" && parts.Length > 1 && Global.mInterClient != null)
        {
            string evt = link.Substring("event:".Length);
            if (isItem || mTalkItemID != 0)
            {
                Global.mInterClient.ItemTalk(mTalkItemID, isItem ? seed : mSeed, evt);
            }
            else
            {
                Global.mInterClient.NpcTalk((int)mTalkNpcID, evt);
            }
        }
        if (closeDialog)
        {
            MsgDispatch.SendMsg(MSG_QUIT_DIALOG, null);
        }
    }

    public void GotoTheTarget(string link)
    {
        mGPSLink = link;
        ParseLinkText(link, string.Empty, false, 0, false);
    }

    /// <summary>Goes on to the place of the last followed link.</summary>
    public void GotoGPSPos()
    {
        if (!string.IsNullOrEmpty(mGPSLink))
        {
            ParseLinkText(mGPSLink, string.Empty, false, 0, false);
        }
    }

    public void CancelGPS()
    {
        mGPSLink = string.Empty;
        ServerStopMove();
    }

    /// <summary>Does a task: follows the first link of its text.</summary>
    public void ParseAndDoTask(string desp)
    {
        Match m = LinkRegex.Match(desp ?? string.Empty);
        if (m.Success)
        {
            ParseLinkText(m.Groups[1].Value, string.Empty, false, 0, false);
        }
    }

    /// <summary>The target of a task: the text of the first link of its text.</summary>
    public string FindTaskTargetName(string desp)
    {
        Match m = LinkRegex.Match(desp ?? string.Empty);
        return m.Success ? m.Groups[2].Value : string.Empty;
    }

    /// <summary>Turns a task's html colours into the labels' colour codes; its links are kept.</summary>
    public void HtmlPaser(TaskData task)
    {
        string desp = FontRegex.Replace(task.mDesp ?? string.Empty, "[$1]");
        task.mDesp = desp.Replace("</font>", "[-]").Replace("<br>", "\n");
    }

    /// <summary>A task's name and text without the area codes of names.</summary>
    public static void GetName(ref string desp, ref string name)
    {
        desp = Global.RemoveAreaNumber(desp);
        name = Global.RemoveAreaNumber(name);
    }

    public void ServerStopMove()
    {
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.StopMove();
        }
    }

    public void ClearTargetSelect(bool keepRing)
    {
        if (DisplayMap.mTarget != null)
        {
            DisplayMap.mTarget.AttackTarget = null;
        }
    }

    /// <summary>Picks up the item that lies on a cell.</summary>
    public void TryPickupItem(int x, int y)
    {
        if (DisplayMap.mLayerMid == null)
        {
            return;
        }
        DisplayPixesObject obj = DisplayMap.mLayerMid.find_object_position(x, y);
        if (obj != null && obj.mObjectType == Global.GAMEOBJECT_MAPITEM)
        {
            Global.mInterClient.PickUp(obj.mParam);
        }
    }

    /// <summary>Whether an item lies on the map; goTo walks to the nearest.</summary>
    public bool CanPickUpItem(bool goTo)
    {
        if (DisplayMap.mLayerMid == null || DisplayMap.mTarget == null)
        {
            return false;
        }
        DisplayPixesObject nearest = null;
        int best = int.MaxValue;
        foreach (DisplayPixesObject obj in DisplayMap.mLayerMid.mObjs)
        {
            if (obj.mObjectType != Global.GAMEOBJECT_MAPITEM)
            {
                continue;
            }
            int d = Mathf.Abs(obj.mLogicPositionX - DisplayMap.mTarget.mLogicPositionX) + Mathf.Abs(obj.mLogicPositionY - DisplayMap.mTarget.mLogicPositionY);
            if (d < best)
            {
                best = d;
                nearest = obj;
            }
        }
        if (nearest != null && goTo)
        {
            DisplayMap.mTarget.Goto(nearest.mLogicPositionX, nearest.mLogicPositionY);
        }
        return nearest != null;
    }

    public void PlayNpcSound(string npcName, Vector3 pos)
    {
        if (SoundMgr.Instance != null)
        {
            SoundMgr.Instance.PlaySound(SoundLayer.Npc, npcName);
        }
    }

    /// <summary>The flying effect (skill 406) at the character, as a fly shoe or a tower's entry shows it.</summary>
    public void PlayFlyEffect()
    {
        DisplayGameObjectMain me = DisplayMap.mTarget;
        if (me != null)
        {
            MsgDispatch.SendMsg(16199, new Dictionary<object, object> { { "skill_name", "skill406" }, { "skill_type", 406 },
                { "paramID", me.mParam }, { "resID", 0 }, { "ownerID", me.mParam }, { "paramX", me.mPixelPositionX },
                { "paramY", me.mPixelPositionY }, { "local", true } }, false);
        }
    }

    public void CleanData()
    {
        mDialogHtml = string.Empty;
        mTalkNPCName = string.Empty;
        mTalkNpcID = 0;
        mTalkItemID = 0;
        mGPSLink = string.Empty;
    }
}
