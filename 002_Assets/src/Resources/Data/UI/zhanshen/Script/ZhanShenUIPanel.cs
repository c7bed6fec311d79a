/*
 * Runs a summon panel for "Ares" entries. Init maps the stat labels and sends an INFO request, and
 * every server reply comes back through the NPC-talk listener, which picks a handler by talk id.
 * Those handlers rebuild the left tabs, fill the detail view or store the help text. Clicking a
 * tab sends a TIPS request whose reply fills the stats, equipment slots and summon button.
 * Clicking summon runs a chain of checks (activation, then power, then remaining count), each of
 * which may show a confirm dialog before sending ACT, CALL or BUY. Update runs a countdown that
 * asks for fresh info when it expires, and a guide started in Start can route the first summon
 * click through a tutorial hook.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;
using System.IO;

public class ZhanShenUIPanel : CustomBehavior
{
    /// <summary>
    /// System name passed as the first argument of every Global.SendLuaMsg call made by this panel.
    /// </summary>
    private const string SYSTEM = "Ares";
    public GameObject m_prefab_tab;
    public GameObject m_prefab_charShow;
    public GameObject m_go_timeGo;
    public Transform m_tabRoot;
    public Transform m_showRoot;
    public UISprite m_spt_name;
    public UILabel m_lbl_summonCount;
    public UILabel m_lbl_summonTime;
    public UILabel m_lbl_power;
    public UILabel m_lbl_hp;
    public UILabel m_lbl_hp_rec;
    public UILabel m_lbl_atk;
    public UILabel m_lbl_def;
    public UILabel m_lbl_desc;
    public UILabel m_lbl_freeSummonTip;
    public UIButton m_btn_summon;
    public UISprite m_helpButton;
    /// <summary>
    /// Equipment slots indexed to match the four item ids of a detail reply; SetEquipment indexes
    /// this list directly, so it needs at least four entries.
    /// </summary>
    public List<CommonItem> m_equipments = new List<CommonItem>();
    /// <summary>
    /// Filled by InitLabel; until Init has run, SetProperty finds no keys and writes nothing.
    /// </summary>
    public Dictionary<string, UILabel> m_properties = new Dictionary<string, UILabel>();

    /// <summary>
    /// Pool of tab objects reused across base-info replies; it only grows, and entries beyond the
    /// current count stay hidden.
    /// </summary>
    private List<GameObject> m_tabGos = new List<GameObject>();
    private Dictionary<string, ZhanShenLeftTab> m_tabs = new Dictionary<string, ZhanShenLeftTab>();
    /// <summary>
    /// Button info keyed by strKey and rebuilt on each base-info reply; Dictionary.Add throws if
    /// one reply repeats a key.
    /// </summary>
    private Dictionary<string, Ares.sAresButtonInfo> m_aresInfo = new Dictionary<string, Ares.sAresButtonInfo>();
    private AresCharacterShow m_charShow;
    private Ares.Msg_S_C_Ares_Button_Info m_baseInfo;
    /// <summary>
    /// Key of the tab whose details are shown; empty until the first OnTabClick.
    /// </summary>
    private string m_currentId = string.Empty;
    /// <summary>
    /// Key of the entry whose nState is 1, set in SetTabs; if no entry has that state, it keeps its
    /// previous value.
    /// </summary>
    private string m_usingId = string.Empty;
    private string m_helpText = string.Empty;

    private int m_summon_count;
    private float m_summon_time;

    private int SummonCount
    {
        get { return m_summon_count; }
        set
        {
            m_summon_count = value;
            // The count setter also refreshes its label whenever one is assigned.
            if (m_lbl_summonCount != null)
            {
                m_lbl_summonCount.text = m_summon_count.ToString();
            }
        }
    }

    private float SummonTime
    {
        get { return m_summon_time; }
        set
        {
            m_summon_time = value;
            if (m_lbl_summonTime != null)
            {
                // The cast binds before % and /, so e.g. 125.7 becomes 125, giving minute 2 and
                // second 5, shown as "02:05"; minutes are not capped, so 3700 shows "61:40".
                int second = (int)m_summon_time % 60;
                int minute = (int)m_summon_time / 60;
                string strS = second >= 10 ? second.ToString() : "0" + second;
                string strM = minute >= 10 ? minute.ToString() : "0" + minute;
                m_lbl_summonTime.text = strM + ":" + strS;
            }
        }
    }

    void Awake()
    {
        // Every server reply for this panel arrives through this listener, and OnDestroy removes
        // it again.
        MsgDispatch.AddListener(ActionID.ACTION_NPCTALK, CommonLuaMsg);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(ActionID.ACTION_NPCTALK, CommonLuaMsg);
        CloseGuide();
    }

    void Update()
    {
        CountDown();
    }

    void CountDown()
    {
        // Decreases the timer only while it is positive, so exactly one INFO request is sent on
        // the frame it reaches zero or below; the reply then sets a new remaining time.
        if (SummonTime > 0)
        {
            SummonTime -= Time.deltaTime;
            if (SummonTime <= 0)
            {
                Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.INFO, string.Empty);
            }
        }
    }

    void CommonLuaMsg(object param)
    {
        // The casts throw if the payload lacks windowid, talkid or msg, or if a value has another
        // type.
        Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
        int windowid = (int)dictionary["windowid"];
        int talkid = (int)dictionary["talkid"];
        Stream msg = (Stream)dictionary["msg"];//消息
        // Only window 10004 is handled; talk ids 1 to 5 decide which reply type the stream is
        // deserialized as.
        if (windowid == 10004 && talkid == 1)
        {
            Ares.Msg_S_C_Ares_Button_Info info = Global.ProtoDeserialize<Ares.Msg_S_C_Ares_Button_Info>(msg);
            SetBaseInfo(info);
        }
        else if (windowid == 10004 && talkid == 2)
        {
            Ares.Msg_S_C_Ares_Info info = Global.ProtoDeserialize<Ares.Msg_S_C_Ares_Info>(msg);
            SetDetailInfo(info);
        }
        else if (windowid == 10004 && talkid == 3)
        {
            Ares.Msg_S_C_Ares_Help_Info info = Global.ProtoDeserialize<Ares.Msg_S_C_Ares_Help_Info>(msg);
            m_helpText = info.strHelp;
        }
        else if (windowid == 10004 && talkid == 4)
        {
            // Talk id 4 opens the recharge-style dialog (type 1) only when Global.HasRecharge is
            // true; otherwise it does nothing.
            if (Global.HasRecharge())
            {
                DialogHandler(1, "很抱歉，您的元宝不足", (ok) =>
                {
                    if (ok)
                    {
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
                    }
                });
            }
        }
		else if (windowid == 10004 && talkid == 5)
		{
			Ares.Msg_S_C_Ares_result info = Global.ProtoDeserialize<Ares.Msg_S_C_Ares_result>(msg);
			ResultInfoResp (info);
		}
    }

	void ResultInfoResp(Ares.Msg_S_C_Ares_result info)
	{
		// A non-zero result is used as the target id for the summon effect before "afmenu" is
		// closed; zero does nothing.
		if (info.nResult != 0) {
			PlaySummonEffect (info.nResult);
			UIManager.GetInstance ().Close ("afmenu");
		}
	}

    public override void Init(object param)
    {
        // Labels must be mapped before any reply arrives, and the INFO request sent last leads to
        // SetBaseInfo.
        InitLabel();
        InitData();
        Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.INFO, string.Empty);
    }

    void InitLabel()
    {
        m_properties["power"] = m_lbl_power;
        m_properties["hp"] = m_lbl_hp;
        m_properties["hp_rec"] = m_lbl_hp_rec;
        m_properties["atk"] = m_lbl_atk;
        m_properties["def"] = m_lbl_def;
        m_properties["desc"] = m_lbl_desc;
    }

    void InitData()
    {
        m_currentId = string.Empty;
        m_usingId = string.Empty;
    }

    void SetBaseInfo(Ares.Msg_S_C_Ares_Button_Info info)
    {
        // The remaining time and call count are copied first, and the timer object is shown only
        // when nLimit is above zero.
        m_baseInfo = info;
        SummonTime = m_baseInfo.nRemainingTime;
        SummonCount = m_baseInfo.nCallNum;
        m_go_timeGo.SetActive(m_baseInfo.nLimit > 0);
        m_aresInfo.Clear();
        for (int i = 0; i < m_baseInfo.buttonList.Count; i++)
        {
            string key = m_baseInfo.buttonList[i].strKey;
            m_aresInfo.Add(key, m_baseInfo.buttonList[i]);
        }
        SetTabs();
        // The first entry with nState 1 wins at once; otherwise the last activated entry in
        // enumeration order is kept. E.g. A and B activated and C summoned selects C, while A and
        // B activated with none summoned selects B.
        string firstTab = string.Empty;
        foreach (var kvp in m_aresInfo)
        {
            if (kvp.Value.nState == 1)
            {
                firstTab = kvp.Value.strKey;
                break;
            }
            else if (kvp.Value.bActivation == true)
            {
                firstTab = kvp.Value.strKey;
            }
        }
        // OnTabClick sends a TIPS request only when the key differs from m_currentId, so a repeat
        // reply keeping the same tab does not refresh the details.
        OnTabClick(firstTab);
    }

    void SetTabs()
    {
        // Hides the whole pool first, so tabs left over from a longer earlier list stay hidden.
        for (int i = 0; i < m_tabGos.Count; i++)
        {
            m_tabGos[i].SetActive(false);
        }
        // Grows the pool just enough to give every entry one tab object.
        int diff = m_aresInfo.Count - m_tabGos.Count;
        if (diff > 0)
        {
            for (int i = 0; i < diff; i++)
            {
                GameObject tab = Instantiate(m_prefab_tab) as GameObject;
                tab.transform.SetParent(m_tabRoot);
                tab.transform.localScale = Vector3.one;
                m_tabGos.Add(tab);
            }
        }
        m_tabs.Clear();
        int index = 0;
        int maxY = 184;
        int stepY = 89;
        foreach (var kvp in m_aresInfo)
        {
            Ares.sAresButtonInfo info = kvp.Value;
            if (!m_tabGos[index].activeSelf)
            {
                m_tabGos[index].SetActive(true);
            }
            ZhanShenLeftTab tab = m_tabGos[index].GetComponent<ZhanShenLeftTab>();
            tab.ID = info.strKey;
            tab.Name = info.strName;
            tab.SetCondition(info.bActivation, info.strActivation);
            tab.SetAction(OnTabClick);
            tab.Summoned = info.nState == 1;
            // Tabs stack downward from 184 in steps of 89: index 0 sits at y 184, index 1 at 95,
            // and index 2 at 6.
            m_tabGos[index].transform.localPosition = new Vector3(0, maxY - index * stepY);
            if (!m_tabs.ContainsKey(info.strKey))
            {
                m_tabs.Add(info.strKey, tab);
            }
            if (info.nState == 1)
            {
                // Records the summoned entry that the summon button and power check compare
                // against.
                m_usingId = info.strKey;
            }
            index++;
        }
    }

    void SetDetailInfo(Ares.Msg_S_C_Ares_Info info)
    {
        // Sets the name sprite first; the power value gets a "G " prefix.
        m_spt_name.spriteName = GetSpriteName(info.strName);
        m_spt_name.MakePixelPerfect();
        SetProperty("power", "G " + info.nCe);
        SetProperty("hp", info.nHp.ToString());
        SetProperty("hp_rec", info.nHpRecover.ToString());
        SetProperty("atk", info.ndc.ToString());
        SetProperty("def", info.nAc.ToString());
        SetProperty("desc", info.strdesp);
        // Item ids are passed in slot order 1 to 4, and SetEquipment maps them onto the slot list
        // by index.
        List<int> equips = new List<int>();
        equips.Add(info.nItem1);
        equips.Add(info.nItem2);
        equips.Add(info.nItem3);
        equips.Add(info.nItem4);
        SetEquipment(equips);
        UISprite spt = m_btn_summon.transform.Find("Bg").GetComponent<UISprite>();
        // The button is shown as "button_3" when the displayed entry is already summoned,
        // otherwise as "button_1".
        spt.spriteName = m_usingId == m_currentId ? "button_3" : "button_1";
        if (m_usingId == m_currentId)
        {
            m_lbl_freeSummonTip.text = "已召唤";
        }
        else
        {
            // Reads nFreeNum from the stored base info, so a base-info reply must have arrived
            // before a detail reply.
            m_lbl_freeSummonTip.text = m_baseInfo.nFreeNum > 0 ? "免费召唤" : "召唤神将";
        }
    }

    void SetProperty(string key, string value)
    {
        if (m_properties.ContainsKey(key))
        {
            m_properties[key].text = value;
        }
    }

    void SetEquipment(List<int> list)
    {
        // Each detail reply replaces the preview object; the old one is destroyed before the new
        // one is created.
        if (m_charShow != null)
        {
            Destroy(m_charShow.gameObject);
        }
        m_charShow = (Instantiate(m_prefab_charShow) as GameObject).GetComponent<AresCharacterShow>();
        // If the prefab lacks the component, the slots are left untouched.
        if (m_charShow == null)
        {
            Debug.LogError("Prefab has no \"AresCharacterShow\" component");
            return;
        }
        m_charShow.transform.SetParent(m_showRoot);
        m_charShow.transform.localScale = Vector3.one;
        m_charShow.transform.localPosition = Vector3.zero;
        for (int i = 0; i < list.Count; i++)
        {
            CommonItem com = m_equipments[i];
            if (com != null)
            {
                // Slot 0 passes its loaded item to SetWeapon and slot 2 to SetClothing; the
                // lambdas read the field, so they act on whichever preview is current when they
                // run.
                switch (i)
                {
                    case 0:
                        com.SetItem(list[i], false, (it) => { m_charShow.SetWeapon(it); });
                        break;
                    case 2:
                        com.SetItem(list[i], false, (it) => { m_charShow.SetClothing(it); });
                        break;
                    default:
                        com.SetItem(list[i], false, null);
                        break;
                }
            }
        }
    }

    void CheckActive()
    {
        if (m_aresInfo.ContainsKey(m_currentId))
        {
            Ares.sAresButtonInfo info = m_aresInfo[m_currentId];
            // An inactive entry with a cost asks to confirm and then sends ACT. An inactive entry
            // with no cost sends CALL directly. An activated entry goes on to the power check.
            if (!info.bActivation && info.nNeedVcoin > 0)
            {
                DialogHandler(0, string.Format("是否消耗{0}元宝激活{1}？", info.nNeedVcoin, info.strName), (ok) => 
                {
                    if (ok)
                    {
                        Ares.Msg_C_S_Ares_Act msg = new Ares.Msg_C_S_Ares_Act();
                        msg.strKey = m_currentId;
                        Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.ACT, msg);
                    }
                });
            }
            else if (!info.bActivation)
            {
                Ares.Msg_C_S_Ares_Call msg = new Ares.Msg_C_S_Ares_Call();
                msg.strKey = m_currentId;
                Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.CALL, msg);
            }
            else
            {
                CheckPower();
            }
        }
    }

    void CheckPower()
    {
        int target = 0;
        int usingValue = 0;
        // If no entry is in use, usingValue stays 0, so a non-negative target never triggers the
        // prompt.
        if (m_aresInfo.ContainsKey(m_currentId))
        {
            target = m_aresInfo[m_currentId].nCe;
            if (!string.IsNullOrEmpty(m_usingId))
            {
                if (m_aresInfo.ContainsKey(m_usingId))
                {
                    usingValue = m_aresInfo[m_usingId].nCe;
                }                
            }
            // Asks to confirm only when the new entry's nCe is lower: 800 against 1200 prompts,
            // 1200 against 800 goes straight to CheckCount.
            if (target < usingValue)
            {
                DialogHandler(0, "当前召唤战神攻击力低于使用中的战神，是否确认召唤？", (ok) => 
                {
                    if (ok)
                    {
                        CheckCount();
                    }
                });
            }
            else
            {
                CheckCount();
            }
        }
    }

    void CheckCount()
    {
        // Buying is offered only when both the paid count and the free count are zero or less;
        // e.g. count 0 with one free call still sends CALL.
        if (SummonCount <= 0 && m_baseInfo.nFreeNum <= 0)
        {
            DialogHandler(0, string.Format("召唤次数不足，是否花费{0}元宝召唤一次战神？", m_aresInfo[m_currentId].nBuy)
                , (ok) =>
                {
                    if (ok)
                    {
                        Ares.Msg_C_S_Ares_Buy msg = new Ares.Msg_C_S_Ares_Buy();
                        msg.strKey = m_currentId;
                        Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.BUY, msg);
                    }
                });
        }
        else
        {
            Ares.Msg_C_S_Ares_Call msg = new Ares.Msg_C_S_Ares_Call();
            msg.strKey = m_currentId;
            Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.CALL, msg);
        }
    }

    void OnSummonButtonClick()
    {
        // Clicking summon on the entry already in use does nothing.
        if (m_currentId == m_usingId)
        {
            return;
        }
        CheckActive();
    }

    void OnEquipmentClick(int id)
    {
        ItemTipPanel.Instance.Init(null, id, string.Empty, true, true, -1, false);
    }

    void OnTabClick(string ID)
    {
        // Re-clicking the shown tab sends nothing; the TIPS reply comes back as talk id 2 and
        // reaches SetDetailInfo.
        if (m_currentId != ID)
        {
            if (!string.IsNullOrEmpty(m_currentId) && m_tabs.ContainsKey(m_currentId))
            {
                m_tabs[m_currentId].Selected = false;
            }
            m_currentId = ID;
            // Indexing throws for a key with no tab.
            m_tabs[m_currentId].Selected = true;
            Ares.Msg_C_S_Ares_Info msg = new Ares.Msg_C_S_Ares_Info();
            msg.strKey = ID;
            Global.SendLuaMsg(SYSTEM, (int)Ares.EventType.TIPS, msg);
        }
    }

    public void OnHelpPress()
    {
        // Shows the text stored from talk id 3 and greys the button while pressed; release closes
        // the help and restores white.
        PubHelp.Instance.ShowHelp("神将说明", m_helpText, 99, "Default", 792, 412);
        m_helpButton.color = Color.gray;
        PlaySound();
    }

    public void OnHelpRelease()
    {
        PubHelp.Instance.Close();
        m_helpButton.color = Color.white;
    }
    
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    #region 战神召唤动作协议
    private void PlaySummonEffect(int targetId)
    {
        string str = targetId.ToString();
        // Looks up the target by its id string in the map; if it is absent, no effect plays.
        if (Global.mInterClient.mMap.mGhosts.ContainsKey(str))
        {
            int x = Global.mInterClient.mMap.mGhosts[str].mX;
            int y = Global.mInterClient.mMap.mGhosts[str].mY;
			
			uint casterID = Global.mInterClient.mMainCharacter.mID;

            int resId = 0;
            
            Eff eff = new Eff();
            // The effect is owned by the main character and aimed at the target's map position and
            // id.
            eff.ownerID = casterID;
            eff.skill_type = 606;
            eff.paramX = x;
            eff.paramY = y;
            eff.paramID = (uint)targetId;
            eff.resID = resId;
            eff.skill_isBuff = 0;
            DisplayEffect effBase = DisplayEffectFactory.BuildEffect(eff);
            // The factory may return null, and then nothing starts.
            if (effBase != null)
            {
                effBase.start();
            }
        }
    }

    #endregion

    private static ConfirmWindow.OKorCancle zr = null;

    /// <summary>
    /// 0左 确认 右 取消
    /// 1右 充值 左 取消
    /// </summary>
    /// <param name="what">What.</param>
    /// <param name="text">Text.</param>
    /// <param name="onClick">On click.</param>
    public void DialogHandler(int what, string text, ConfirmWindow.OKorCancle onClick)
    {
        // A what value of 0 or 1 sets the button titles, and any other value leaves them unset;
        // the callback receives the player's choice.
        ConfirmWindowParam parm;

        parm = new ConfirmWindowParam();
        parm.clickbutton = onClick;
        parm.text = text;

        switch (what)
        {
            case 0:
                parm.enterTitle = "确定";
                parm.closeTitle = "取消";
                break;
            case 1:
                parm.enterTitle = "充值";
                parm.closeTitle = "取消";
                break;
        }

        // The dialog is opened through the dispatcher rather than directly.
        MsgDispatch.SendMsg((int)ZalvaNo.ActionID.ACTION_CONFIRMWINDOW_SHOW, parm);
    }

    public static string GetSpriteName(string key)
    {
        // E.g. key "x" gives sprite name "zhanshen_name_x".
        return "zhanshen_name_" + key; 
    }

    #region 神将召唤引导函数

    /// <summary>
    /// Set only when the guide is shown with state 1; CloseGuide returns early otherwise.
    /// </summary>
    private bool ShowGuide = false;

    //脚本起始函数
    void Start()
    {
        //触发神将召唤引导
        StartGuide();
    }

    //神将召唤引导
    private void StartGuide()
    {
        //判断是否引导过
        if (GuideManager.GuideEnd)
            return;
        //获得引导id(需要引导的类型，和ID值)
        int guideID = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task671);
        // Filled by IsTriggerGuideID through ref.
        int state = 0;
        //判断是否已经触发引导，并获得引导触发的状态
        if (GuideManager.Instance().IsTriggerGuideID(guideID, ref state))
        {
            //state=1，表示可以进入引导且保存引导状态，state=0，表示可以进入引导，但不保存引导状态
            if (state == 1)
            {
                //初始化引导状态
                ShowGuide = true;
                //打开神将召唤引导提示
                GuideManager.Instance().ShowGuide(guideID, m_btn_summon.transform.position, "", 140, 60, 1
                    , this.gameObject, "OnSummonButtonClick_Guide");
            }
        }
    }

    //神将召唤按钮引导点击
    private void OnSummonButtonClick_Guide()
    {
        // The summon chain runs first, then the guide is closed.
        OnSummonButtonClick();
        CloseGuide();
    }

    //关闭神将召唤引导
    private void CloseGuide()
    {
        if (!ShowGuide)
            return;
        int guideID = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task671);
        GuideManager.Instance().CloseGuide(guideID);
    }

    #endregion
}
