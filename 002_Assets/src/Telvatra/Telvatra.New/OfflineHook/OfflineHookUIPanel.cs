/// <summary>
/// 离线挂机UI
/// </summary>

using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using LxgjMsg;
using InterMsg;
using VipPackageMsg;

/// <summary>
/// Drives the offline hook window. Init sends Lxgj requests 100 (view data) and 101 (help text).
/// CommonLuaMsg passes on only replies for window 10051. The view reply refreshes the buff timers,
/// dungeon list, reward slots and panel state. currentState is 0 when idle (start button), 1 while
/// hooking (stop and back-to-login buttons plus a 60-second return to login), and 2 when rewards
/// wait to be claimed.
/// </summary>
public class OfflineHookUIPanel : CustomBehavior
{
    private readonly String m_helpTitle = "挂机说明";
    private String m_helpText = String.Empty;
    /// <summary>
    /// SetRewardItems indexes m_rewardItemList from 0 to 3, so the list needs at least four
    /// entries. Rewards past the fourth are not shown.
    /// </summary>
    private const int MAX_REWARD_ITEM = 4;
    private const int CONTENT_LABEL_MAX_HEIGHT = 240;
    private const int CONTENT_LABEL_WIDTH = 264;

    /// <summary>
    /// Buff 7 is timed in buffTime0 and shown on label 0. Buff 59 is timed in buffTime1 and shown
    /// on label 1.
    /// </summary>
    private const int BUFF_ID_MULTIPLE_EXP = 7;
    private const int BUFF_ID_VIP_EXP = 59;

    public OfflineHookItem m_prefab_hookItem;
    public Transform m_hookItemRoot;
    public UIScrollBar m_scrollBar;

    public List<CommonRewardItem> m_rewardItemList = new List<CommonRewardItem>();
    private List<OfflineHookItem> m_hookItemList = new List<OfflineHookItem>();

    public UIButton m_btn_multipleExp0;
    public UIButton m_btn_multipleExp1;
    public UILabel m_lbl_multipExpGetSign0;
    public UILabel m_lbl_multipExpGetSign1;
    public GameObject m_go_vipBuffGetSign;
    public GameObject m_go_hookSign;

    public UIButton m_btn_startHook;
    public UIButton m_btn_getRewards;
    public UIButton m_btn_backToLogin;
    public UIButton m_btn_stopHook;

    public UIEventTrigger m_btn_help;

    private int shopType = -1;
    /// <summary>
    /// Starts at -1, so the first OnStateSwitch call always applies its buttons whatever state it
    /// picks.
    /// </summary>
    private int currentState = -1;

    /// <summary>
    /// Holds a zero-based index into m_hookItemList, or -1 until the player or the auto-select
    /// picks a dungeon. The server uses one-based indices.
    /// </summary>
    private int currentSelectedIndex = -1;

    private float buffTime0 = 0f;
    private float buffTime1 = 0f;

    private bool vipBuff = false;

    /// <summary>
    /// Kept so that switching to state 0 can cancel the pending automatic return to login.
    /// </summary>
    private Coroutine waitToHookCoroutine;

    void Awake()
    {
        ZalvaNo.MsgDispatch.AddListener(16406, new Action<object>(CommonLuaMsg));
        ZalvaNo.MsgDispatch.AddListener(16194, new Action<object>(this.processPlayer_BuffChange));
    }

    void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16406, new Action<object>(CommonLuaMsg));
        ZalvaNo.MsgDispatch.RemoveListener(16194, new Action<object>(this.processPlayer_BuffChange));
    }

    void Update()
    {
        // The label is written before the decrement, so it shows the time at the start of the
        // frame. When the timer crosses zero, the label switches once to the not-obtained text.
        if (buffTime0 > 0)
        {
            m_lbl_multipExpGetSign0.text = "[00ff00]" + GetTimeStr((int)buffTime0);
            buffTime0 -= UnityEngine.Time.deltaTime * UnityEngine.Time.timeScale;

            if (buffTime0 <= 0)
            {
                m_lbl_multipExpGetSign0.text = "[ff0000]未获得";
            }
        }

        if (buffTime1 > 0)
        {
            m_lbl_multipExpGetSign1.text = "[00ff00]" + GetTimeStr((int)buffTime1);
            buffTime1 -= UnityEngine.Time.deltaTime * UnityEngine.Time.timeScale;

            if (buffTime1 <= 0)
            {
                m_lbl_multipExpGetSign1.text = "[ff0000]未获得";
                // When the VIP buff expires, the view data is requested again so the VIP state and
                // buttons refresh.
                Global.SendLuaMsg<String>("Lxgj", 100, String.Empty);
            }
        }
    }

    /// <summary>
    /// Reads the remaining time from the character's current statuses. A missing buff sets the
    /// label directly, because Update skips timers at zero.
    /// </summary>
    void UpdateTime()
    {
        if (Global.mInterClient.mMainCharacter.IsStatus(BUFF_ID_MULTIPLE_EXP))
        {
            buffTime0 = BuffController.Instance.GetBuffTimeLeft(BUFF_ID_MULTIPLE_EXP);
        }
        else
        {
            buffTime0 = 0;
            m_lbl_multipExpGetSign0.text = "[ff0000]未获得";
        }

        if (Global.mInterClient.mMainCharacter.IsStatus(BUFF_ID_VIP_EXP))
        {
            buffTime1 = BuffController.Instance.GetBuffTimeLeft(BUFF_ID_VIP_EXP);
        }
        else
        {
            buffTime1 = 0;
            m_lbl_multipExpGetSign1.text = "[ff0000]未获得";
        }
    }

    public override void Init(object param)
    {
        InitButtonEvent();

        // Request 100 is answered with talk 100 and handled by OnBaseInfoResp. Request 101 is
        // answered with talk 101 and supplies the help text.
        Global.SendLuaMsg<String>("Lxgj", 100, String.Empty);
        Global.SendLuaMsg<String>("Lxgj", 101, String.Empty);

        // Empties the reward slots until the view reply fills them.
        foreach (CommonRewardItem item in m_rewardItemList)
        {
            item.Clear();
        }
    }

    private void InitButtonEvent()
    {
        // The help popup stays open only while the help button is held down and closes on release.
        m_btn_help.onPress.Add(new EventDelegate(delegate
                                                {
                                                    OnHelpButtonPress(true);
                                                }));

        m_btn_help.onRelease.Add(new EventDelegate(delegate
                                                    {
                                                        OnHelpButtonPress(false);
                                                    }));

        m_btn_startHook.onClick.Add(new EventDelegate(OnStartHookButtonClick));
        m_btn_startHook.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        m_btn_stopHook.onClick.Add(new EventDelegate(OnStopHookButtonClick));
        m_btn_stopHook.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        m_btn_backToLogin.onClick.Add(new EventDelegate(OnBackToLoginButtonClick));
        m_btn_backToLogin.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        m_btn_multipleExp0.onClick.Add(new EventDelegate(OnMultipleExpButton0Click));
        m_btn_multipleExp0.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        m_btn_multipleExp1.onClick.Add(new EventDelegate(OnMultipleExpButton1Click));
        m_btn_multipleExp1.onPress.Add(new EventDelegate(Global.OpenCloseSound));

        m_btn_getRewards.onClick.Add(new EventDelegate(OnGetRewardsButtonClick));
        m_btn_getRewards.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }

    /// <summary>
    /// Example: with two rewards, slots 0 and 1 are filled, slots 2 and 3 are cleared, and the
    /// panel moves to state 2. With no rewards, a running hook stays in state 1 and any other state
    /// becomes 0.
    /// </summary>
    private void SetRewardItems(List<sAwardItem> rewards)
    {
        int length = rewards.Count;

        for (int index = 0; index < MAX_REWARD_ITEM; index++)
        {
            if (index < length)
            {
                m_rewardItemList[index].SetItem(rewards[index].nItemId, rewards[index].nCount, true);
            }
            else
            {
                m_rewardItemList[index].Clear();
            }
        }

        if (length > 0)
        {
            OfflineHookSystem.HasRewards = true;
            OnStateSwitch(2);
        }
        else
        {
            OnStateSwitch(currentState == 1 ? currentState : 0);
        }
    }

    private void OnStateSwitch(int state)
    {
        // Switching to the current state does nothing, so a repeated state 1 does not start a
        // second coroutine.
        if (currentState != state)
        {
            currentState = state;

            switch (currentState)
            {
                case 0:
                    if (waitToHookCoroutine != null)
                    {
                        StopCoroutine(waitToHookCoroutine);
                        waitToHookCoroutine = null;
                    }
                    break;
                case 1:
                    waitToHookCoroutine = StartCoroutine(WaitToHook());
                    break;
            }

            m_go_hookSign.SetActive(state == 1);
            m_btn_backToLogin.gameObject.SetActive(state == 1);
            m_btn_stopHook.gameObject.SetActive(state == 1);
            m_btn_startHook.gameObject.SetActive(state == 0);
            m_btn_getRewards.gameObject.SetActive(state == 2);
        }
    }

    private IEnumerator WaitToHook()
    {
        // After 60 seconds in the hooking state, the client returns to the login screen on its
        // own.
        yield return new WaitForSeconds(60);
        BackToLogin();
    }

    private void BackToLogin()
    {
        Global.uiMsgReceive.HideRedPoint_TopAnchor();
        MsgDispatch.SendMsg(32857, true);
        // Hides the top red point, sends message 32857 and turns off auto-login.
        DisplayMap.mIsAutoLogin = false;
    }

    private void SetHookItemList(List<sLgfInfo> list, int server_selectedIndex)
    {
        // Converts the server's one-based index to zero-based, and 0 or less maps to the first
        // entry. Example: 3 becomes 2.
        server_selectedIndex = server_selectedIndex > 0 ? server_selectedIndex - 1 : 0;

        UIUtils.SetUIItemList<sLgfInfo, OfflineHookItem>(m_hookItemRoot, m_prefab_hookItem, list, ref m_hookItemList,
		                                                 (data, item, index) =>
		                                                 {
			item.SetName(data.strName);
			item.SetRewards(data.strAwardStr);
			item.SetCondition(data.strOpenStr);
			item.SetVisable(data.bCanIn);
			item.SetIndex(index);
			item.SetClickEvent(OnHookItemClick);
		},
		() =>
		{
			// Auto-selects only while nothing is selected yet, so a later refresh keeps the
			// player's choice.
			if (currentSelectedIndex == -1 && m_hookItemList.Count > server_selectedIndex)
			{
				OnHookItemClick(m_hookItemList[server_selectedIndex]);
			}
		},
		true);
    }

    private void CommonLuaMsg(object param)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
        int window = (int)dictionary["windowid"];
        int talk = (int)dictionary["talkid"];
        System.IO.Stream msg = (System.IO.Stream)dictionary["msg"];

        // Other windows share message 16406, so only window 10051 is handled here.
        if (window == 10051)
        {
            MsgReceive(talk, msg);
        }
    }

    private void MsgReceive(int talkid, System.IO.Stream stream)
    {
        switch (talkid)
        {
            case 100:
                Msg_S_C_Lxgj_View baseInfoMsg = Global.ProtoDeserialize<Msg_S_C_Lxgj_View>(stream);
                OnBaseInfoResp(baseInfoMsg);
                break;
            case 101:
                Msg_S_C_Lxgj_Hepl helpMsg = Global.ProtoDeserialize<Msg_S_C_Lxgj_Hepl>(stream);
                OnHelpInfoResp(helpMsg);
                break;
            case 102:
                // A talk 102 reply follows a reward claim, and the view data is requested again to
                // refresh the slots and state.
                Global.SendLuaMsg<String>("Lxgj", 100, String.Empty);
                break;
            default:
                break;
        }
    }

    private void OnBaseInfoResp(Msg_S_C_Lxgj_View info)
    {
        shopType = info.nShopType;
        vipBuff = info.bVipMultExpState;

        // The VIP sign shows while the VIP multiple-exp state is off, and the VIP button shows
        // while it is on.
        m_go_vipBuffGetSign.SetActive(!vipBuff);
        m_btn_multipleExp1.gameObject.SetActive(vipBuff);

        UpdateTime();
        SetHookItemList(info.roomInfoList, info.nIndex);
        SetRewardItems(info.awardItemList);
    }

    private void OnHelpInfoResp(Msg_S_C_Lxgj_Hepl info)
    {
        m_helpText = info.strTips;
    }

    private void processPlayer_BuffChange(object param)
    {
        if (Global.mInterClient == null || Global.mInterClient.mMap == null)
        {
            return;
        }

        var infoParam = param as Dictionary<string, object>;

        if (infoParam == null)
        {
            return;
        }

        var status = infoParam["status"] as InterStatus;

        // Only changes to the two exp buffs trigger a view refresh.
        if (status.id == BUFF_ID_VIP_EXP || status.id == BUFF_ID_MULTIPLE_EXP)
        {
            Global.SendLuaMsg<String>("Lxgj", 100, String.Empty);
        }
    }

    private void OnHelpButtonPress(bool pressed)
    {
        if (pressed)
        {
            Global.OpenCloseSound();
            m_btn_help.GetComponent<UISprite>().color = new Color(0.5f, 0.5f, 0.5f);
            // The help text is empty until the talk 101 reply arrives.
            PubHelp.Instance.ShowHelp(m_helpTitle, m_helpText, 99, "Default", 792, 412, 1f);
        }
        else
        {
            m_btn_help.GetComponent<UISprite>().color = Color.white;
            PubHelp.Instance.Close();
        }
    }

    private void OnStartHookButtonClick()
    {
        // Needs a valid selection on an enterable dungeon. Example: selection 0 is sent as index 1
        // with talk 103, and the panel enters state 1 without waiting for a reply.
        if (currentSelectedIndex >= 0 && m_hookItemList.Count > currentSelectedIndex &&
            m_hookItemList[currentSelectedIndex].visable)
        {
            Msg_C_S_Lxgj msg = new Msg_C_S_Lxgj();
            msg.nIndex = currentSelectedIndex + 1;
            Global.SendLuaMsg<Msg_C_S_Lxgj>("Lxgj", 103, msg);
            OnStateSwitch(1);
        }
        else
        {
            Global.Alert("请选择挂机副本");
        }
    }

    private void OnGetRewardsButtonClick()
    {
        OfflineHookSystem.Req_GetRewards();
    }

    private void OnStopHookButtonClick()
    {
        // Only the local state changes and no message is sent, but the automatic return to login
        // is cancelled.
        OnStateSwitch(0);
    }

    private void OnBackToLoginButtonClick()
    {
        var param = new ConfirmWindowParam();
        param.text = "是否返回登录界面？";
        param.enterTitle = "确认";
        param.closeTitle = "取消";
        param.clickbutton = (ok) =>
                            {
                                if (ok)
                                {
                                    BackToLogin();
                                }
                            };

        // Message 32879 opens a confirmation dialog, and BackToLogin runs only if the player
        // confirms.
        MsgDispatch.SendMsg(32879, param);
    }

    private void OnMultipleExpButton0Click()
    {
        QuickBuyMgr.Instance.Show_CheckItem(shopType, "OfflineHookMultipleExpItemQuickBuy", null, 96);
    }

    private void OnMultipleExpButton1Click()
    {
        Msg_C_S_Mult_Exp param = new Msg_C_S_Mult_Exp();
        // The character's VIP level is sent to Vip_System with talk 102.
        param.nVipLevel = Global.mInterClient.mMainCharacter.mVip;
        Global.SendLuaMsg<Msg_C_S_Mult_Exp>("Vip_System", 102, param);
    }

    private void OnHookItemClick(OfflineHookItem item)
    {
        // The selection is locked while hooking. Only active rows get their highlight updated.
        if (item.visable && currentState != 1)
        {
            currentSelectedIndex = item.index;

            for (int i = 0; i < m_hookItemList.Count; i++)
            {
                var it = m_hookItemList[i];

                if (it.gameObject.activeSelf)
                {
                    it.m_select.SetActive(it.index == item.index);
                }
            }
        }
    }

    /// <summary>
    /// Formats h:mm:ss with unpadded hours. Example: 3725 gives 3725 % 60 = 5 → "05", 3725 / 60 %
    /// 60 = 2 → "02" and 3725 / 3600 = 1, so the result is "1:02:05".
    /// </summary>
    private string GetTimeStr(int sec)
    {
        string ss = (sec % 60).ToString("0#");
        string mm = (sec / 60 % 60).ToString("0#");
        string hh = (sec / 3600).ToString();

        return String.Format("{0}:{1}:{2}", hh, mm, ss);
    }
}
