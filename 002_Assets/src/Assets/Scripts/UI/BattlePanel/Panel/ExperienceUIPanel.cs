/*
 * Shows an NPC dialog with name, description, remaining-count line, reward icons and action
 * buttons, built from either of two message shapes. A dictionary, passed straight to Init or
 * forwarded by a matching talk-window message, carries '#'-separated text that Parser_Exp splits.
 * A gold-task view message is read field by field by Parser_Dig. Both fill the same five outputs,
 * which Init writes to the labels and lists, and each parser wires its own click handler into the
 * buttons it builds.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class ExperienceUIPanel : CustomBehavior
{
    private const int MSG_NPC_TALK_WINDOW = 13314;
    private const int NPC_TALK_WINDOW_ID = 165;
    private const int NPC_TALK_SHOW_ALL = 1;
    private const int EXP_EXCHANGE_TASK = 154;
    private const string SYSTEM_GOLD_TASK = "Gold_Task";
    private const int REQ_GOLD_TASK_ACCEPT = 101;
    private const int REQ_GOLD_TASK_AWARD = 102;
    private const int MISSION_TYPE_GOLD = 405;
    private const int TASK_STATE_ACCEPT = 2;
    private const int TASK_STATE_DOING = 3;
    private const int TASK_STATE_FINISH = 4;

    public CommonRewardItem m_prefab_reward;
    public GameObject m_prefab_button;

    public UILabel m_lbl_npcName;
    public UILabel m_lbl_residue;
    public UILabel m_lbl_content;
    public Transform m_rewardsRoot;
    public Transform m_buttonsRoot;

    /// <summary>
    /// Both lists persist across Init calls and are handed by ref to the UIUtils list builders, so
    /// each refresh works on the same spawned objects.
    /// </summary>
    private List<CommonRewardItem> m_rewardObjs = new List<CommonRewardItem>();
    private List<GameObject> m_buttonObjs = new List<GameObject>();
    /// <summary>
    /// Only the dictionary path sets this, so it keeps its last value while a gold-task view is
    /// shown; OnButtonClick_Exp sends it as the NPC id.
    /// </summary>
    private uint m_npc_id = 0;

    public override void Init(object param)
    {
        base.Init(param);

        // With any other param, null included, these defaults blank the labels and give empty
        // reward and button lists.
        string content = string.Empty;
        string npc = string.Empty;
        string residue = string.Empty;
        List<RewardParam> rewards = new List<RewardParam>();
        List<ButtonParam> buttons = new List<ButtonParam>();

        if (param is Dictionary<object, object>)
        {
            Dictionary<object, object> dic = param as Dictionary<object, object>;
            // The unboxing cast needs a boxed uint exactly; any other boxed type throws
            // InvalidCastException.
            m_npc_id = (uint)dic["srcid"];
            // Only text before the first '?' is parsed, so "A#B#3#...?extra" becomes "A#B#3#...".
            string msg = ((string)dic["msg"]).Split(new char[] { '?' })[0];
            Parser_Exp(msg, out npc, out content, out residue, out buttons, out rewards);
        }
        else if (param is GoldTask.Msg_S_C_Send_View_Info)
        {
            Parser_Dig((GoldTask.Msg_S_C_Send_View_Info)param, out npc, out content, out residue, out buttons, out rewards);
        }

        m_lbl_residue.text = residue.ToString();
        m_lbl_content.text = content;
        SetReward(rewards);
        SetButton(buttons);
        m_lbl_npcName.text = npc;
    }

    private void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(MSG_NPC_TALK_WINDOW, NpcTalkWindow);
    }

    private void OnButtonClick_Exp(int index, string msg)
    {
        // The button's message string goes back as an NPC talk for this NPC, then the exchange
        // task is marked current.
        Global.mInterClient.NpcTalk((int)m_npc_id, msg);
        TaskManager.Instance.SetCurrentTask(EXP_EXCHANGE_TASK);
    }

    private void Parser_Exp(string msg, out string npc, out string content, out string residue, out List<ButtonParam> buttons, out List<RewardParam> rewards)
    {
        // Expects five '#' fields: name, content, count, '|'-separated buttons as text_msg_left,
        // and '|'-separated rewards as typeId_count. Example:
        // "Elder#Hi#3#Go_t1_Free#1001_5|1002_2" gives one button (text "Go", message "t1", left
        // "Free") and rewards (1001, 5) and (1002, 2). Missing fields or parts throw
        // IndexOutOfRangeException, non-numeric reward parts throw FormatException, and extra '_'
        // parts are ignored.
        string[] split = msg.Split(new char[] { '#' });

        rewards = new List<RewardParam>();
        buttons = new List<ButtonParam>();

        npc = split[0];
        content = split[1];
        residue = "[D5AB7D]剩余兑换次数：[-][00FF00]" + split[2] + "[-]";

        string[] tempButtons = split[3].Split(new char[] { '|' });
        foreach (string tempButton in tempButtons)
        {
            string[] parser = tempButton.Split(new char[] { '_' });
            buttons.Add(new ButtonParam(parser[0], parser[1], parser[2], OnButtonClick_Exp));
        }
        string[] tempRewards = split[4].Split(new char[] { '|' });
        foreach (string reward in tempRewards)
        {
            string[] parser = reward.Split(new char[] { '_' });
            rewards.Add(new RewardParam(int.Parse(parser[0]), int.Parse(parser[1])));
        }
    }

    private void OnButtonClick_Dig(int index, string msg)
    {
        // Cases match the message strings Parser_Dig gives its buttons; any other string does
        // nothing, and index is unused.
        switch (msg)
        {
            case "accept":
            {
                Global.SendLuaMsg(SYSTEM_GOLD_TASK, REQ_GOLD_TASK_ACCEPT, string.Empty);
                break;
            }
            case "continue":
            {
                TaskManager.Instance.DoTaskImmediately(MISSION_TYPE_GOLD);
                break;
            }
            case "reward":
            {
                Global.SendLuaMsg(SYSTEM_GOLD_TASK, REQ_GOLD_TASK_AWARD, string.Empty);
                UIManager.GetInstance().Close("enterpanel");
                // After claiming, the entry panel closes, then whichever panel WindowsMgr reports
                // as current unless that name is empty.
                if (WindowsMgr.minstance.curPanel != string.Empty)
                {
                    UIManager.GetInstance().Close(WindowsMgr.minstance.curPanel);
                }
                break;
            }
        }
    }

    private void Parser_Dig(GoldTask.Msg_S_C_Send_View_Info msg, out string npc, out string content, out string residue, out List<ButtonParam> buttons, out List<RewardParam> rewards)
    {
        rewards = new List<RewardParam>();
        buttons = new List<ButtonParam>();

        npc = msg.strNpcName;
        content = msg.strDesc;
        residue = "[D5AB7D]剩余任务次数：[-][00FF00]" + msg.nLeftCount + "[-]";

        foreach (GoldTask.sRewardList reward in msg.AwardList)
        {
            rewards.Add(new RewardParam(reward.nItemID, reward.nNum));
        }

        // Any other state leaves the button list empty, so no action is offered.
        switch (msg.nTaskState)
        {
            case TASK_STATE_ACCEPT:
            {
                buttons.Add(new ButtonParam("接受任务", "accept", string.Empty, OnButtonClick_Dig));
                break;
            }
            case TASK_STATE_DOING:
            {
                buttons.Add(new ButtonParam("继续任务", "continue", string.Empty, OnButtonClick_Dig));
                break;
            }
            case TASK_STATE_FINISH:
            {
                buttons.Add(new ButtonParam("领取奖励", "reward", string.Empty, OnButtonClick_Dig));
                break;
            }
        }
    }

    private void SetReward(List<RewardParam> rewards)
    {
        UIUtils.SetUIItemList(m_rewardsRoot, m_prefab_reward, rewards, ref m_rewardObjs, (RewardParam data, CommonRewardItem item, int index) =>
        {
            item.SetItem(data.type_id, data.num, true);
        }, null, true);
    }

    private void SetButton(List<ButtonParam> buttons)
    {
        UIUtils.SetUIObjectList(m_buttonsRoot, m_prefab_button, buttons, ref m_buttonObjs, (ButtonParam data, GameObject obj, int index) =>
        {
            // Each button prefab needs a child named "Button" with an AfButton, otherwise Find
            // returns null and this throws.
            AfButton button = obj.transform.Find("Button").GetComponent<AfButton>();
            // The press sound is set only once, while click handler, message and text are
            // overwritten so a reused object takes the new data.
            if (button.onPress == null)
            {
                button.onPress = OnButtonPress;
            }
            button.onClick = data.onClick;
            button.Msg = data.msg;
            button.Text = data.text;
            SetLeftLabel(button.gameObject, data.left);
        });
    }

    private void SetLeftLabel(GameObject go, string text)
    {
        // The left label is looked up as a sibling of the button; a missing child or component
        // only logs an error.
        Transform child = go.transform.parent.Find("LeftLabel");
        if (child != null)
        {
            UILabel label = child.GetComponent<UILabel>();
            if (label != null)
            {
                label.text = text;
            }
            else
            {
                Debug.LogError("Can not find UILabel component");
            }
        }
        else
        {
            Debug.LogError("Can not find child named \"LeftLabel\"");
        }
    }

    private void OnButtonPress(int index, string msg)
    {
        Global.OpenCloseSound(); // part of audio
    }

    private void NpcTalkWindow(object param)
    {
        // Needs boxed ints under "windowid" and "talkid"; only the show-all talk reinitialises,
        // reusing this dictionary, which then also needs "srcid" and "msg".
        Dictionary<object, object> dic = (Dictionary<object, object>)param;
        int windowid = (int)dic["windowid"];
        if (windowid != NPC_TALK_WINDOW_ID)
        {
            return;
        }

        int talkid = (int)dic["talkid"];
        if (talkid == NPC_TALK_SHOW_ALL)
        {
            Init(param);
        }
    }

    class ButtonParam
    {
        /// <summary>
        /// text is the caption, msg is passed to onClick, and left fills the LeftLabel beside the
        /// button.
        /// </summary>
        public ButtonParam(string text, string msg, string left, Action<int, string> onClick)
        {
            this.text = text;
            this.msg = msg;
            this.left = left;
            this.onClick = onClick;
        }

        public string text;
        public string msg;
        public string left;
        public Action<int, string> onClick;
    }

    class RewardParam
    {
        public RewardParam(int type_id, int num)
        {
            this.type_id = type_id;
            this.num = num;
        }
        public int type_id;
        public int num;
    }
}
