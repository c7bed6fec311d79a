/*
 * Drives a mount upgrade panel: at start it copies the client's mount definitions into a list
 * sorted by type id, wires the buttons and sends three Lua requests whose replies arrive through
 * CommonLuaMsg. The info reply fixes the current mount's position in that list, the number of
 * browsable pages, the stat texts and the material cost, and the buff reply builds the skill icons
 * from a template. Clicking grow, or the repeating coroutine behind auto grow, checks materials or
 * the auto-buy option before sending an upgrade request. Experience and mount-change notifications
 * update the progress bar, queue floating gain tips and re-request the info. MountSkillDialog
 * renders one skill tooltip, and MountUtil is a set of static helpers that read the main
 * character's state.
 */
using ZalvaNo;
using Common;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;
using InterMsg;
using MonthMsg;
using UnityEngine;

/// <summary>
/// A mount's list position is its level minus one, so index i is shown as level i+1 and compared
/// with skill activation levels on that basis.
/// </summary>
public class MountPanel : MonoBehaviour
{
    [HideInInspector]
    public List<GameObject> m_skills = new List<GameObject>();//所有技能HUD;

    public GameObject m_leftPane;
    public GameObject m_bottomPanel;
    public InnerAnimation m_innerAnimation;

    public UILabel m_lbl_name;

    public UISprite m_spt_level;
    public UISprite m_spt_get;
    public UISprite m_spt_ride;

    public UISprite m_spt_progress;
    public UILabel m_lbl_consume;
    public UILabel m_lbl_progress;

    public UILabel m_lbl_curProps;
    public UILabel m_lbl_nextProps;

    public GameObject m_go_maxSign;
    public GameObject m_go_bottom;

    public UIToggle m_tog_autoBuyMate;

    public UIEventTrigger m_btn_help;
    public UIButton m_btn_last;
    public UIButton m_btn_next;

    public UIButton m_btn_grow;
    public UIButton m_btn_autoGrow;
    public UIButton m_btn_ride;
    public UIButton m_btn_autoBuyMate;
    public UIButton m_btn_gotoCopy;
    public UIButton m_btn_gotoMall;

    public Transform m_skillsRoot;
    public MountSkillDialog m_skillTips;

    public GameObject tipsPre;
    public Transform tipsRoot;

    private float time = 0;
    private const string SYSTEM = "MonthMsg";
    private const int WINDOWID = 10050;

    /// <summary>
    /// Filled and sorted by InitMountDesp in Start; MountInfoResp and the page logic depend on this
    /// ascending type-id order.
    /// </summary>
    private List<InterMountDef> m_MountList = new List<InterMountDef>();
    /// <summary>
    /// Stays -1 until an info reply matches a mount, so before that no page counts as obtained and
    /// every skill with an activation level of 1 or more shows as locked.
    /// </summary>
    private int m_currentMountIndex = -1;

    private List<sMonthSkillInfo> m_mountSkills = new List<sMonthSkillInfo>();

    /// <summary>
    /// Pending experience gains, drained one entry every timeSpace seconds by Update.
    /// </summary>
    private List<int> expPlus = new List<int>();
    private float timeSpace = .4f;
    /// <summary>
    /// Last seen experience value, so each notification can compute the gain since the previous
    /// one.
    /// </summary>
    private int lastExp = 0;

    private string m_helpText = string.Empty;

    private Vector3 fxPosition;

    /// <summary>
    /// Listeners are registered here rather than in Start so replies cannot be missed; the panes
    /// stay hidden until the first info reply (talkid 100) shows them.
    /// </summary>
    private void Awake()
    {
        MsgDispatch.AddListener((int)MSGID.MSGID_NPC_TALKWINDOWID, OnNpcTalkWindow);
        MsgDispatch.AddListener((int)LuaMsg.COMMON_LUA_MESSAGE, CommonLuaMsg);
        MsgDispatch.AddListener((int)MSGID.MSGID_MOUNT_EXPCHANGED, NotifyMountExpChange);
        MsgDispatch.AddListener((int)MSGID.MSGID_ENTERZONE_NEWITEMINBAG, NotifyItemChange);
        MsgDispatch.AddListener((int)MSGID.MSGID_MOUNT_CHANGED, NotifyMountChange);

        m_leftPane.SetActive(false);
        m_bottomPanel.SetActive(false);
    }

    /// <summary>
    /// Removes the same five handlers added in Awake so a destroyed panel stops receiving
    /// dispatched messages.
    /// </summary>
    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)MSGID.MSGID_NPC_TALKWINDOWID, OnNpcTalkWindow);
        MsgDispatch.RemoveListener((int)LuaMsg.COMMON_LUA_MESSAGE, CommonLuaMsg);
        MsgDispatch.RemoveListener((int)MSGID.MSGID_MOUNT_EXPCHANGED, NotifyMountExpChange);
        MsgDispatch.RemoveListener((int)MSGID.MSGID_ENTERZONE_NEWITEMINBAG, NotifyItemChange);
        MsgDispatch.RemoveListener((int)MSGID.MSGID_MOUNT_CHANGED, NotifyMountChange);
    }

    void OnEnable() {
        m_innerAnimation.TryAgain();
    }

    private void InitButtonEvent()
    {
        m_btn_help.onPress.Add(new EventDelegate(() => { OnHelpButtonPress(true); }));
        m_btn_help.onRelease.Add(new EventDelegate(() => { OnHelpButtonPress(false); }));

        m_btn_ride.onClick.Add(new EventDelegate(OnRideClick));
        m_btn_ride.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_next.onClick.Add(new EventDelegate(OnNextClick));
        m_btn_next.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_last.onClick.Add(new EventDelegate(OnLastClick));
        m_btn_last.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_grow.onClick.Add(new EventDelegate(OnGrowClick));
        m_btn_grow.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_autoGrow.onClick.Add(new EventDelegate(OnAutoGrowClick));
        m_btn_autoGrow.onClick.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_autoBuyMate.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_gotoMall.onClick.Add(new EventDelegate(OnGotoMallClick));
        m_btn_gotoMall.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_gotoCopy.onClick.Add(new EventDelegate(OnGotoCopyClick));
        m_btn_gotoCopy.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }
    /// <summary>
    /// If the client is not ready, nothing is wired or requested and the panel stays inert with its
    /// panes hidden. The mount list must be filled before the requests go out, because the replies
    /// look mounts up in it.
    /// </summary>
    void Start()
    {
        if (Global.mInterClient == null) return;

        InitButtonEvent();
        InitMountDesp();

        // Screen-space position for the level-up effect, scaled by the UI camera size and UI
        // factor so it lands at the same spot at any resolution.
        fxPosition = new Vector3(-153 * DisplayMap.UICameraSize * Global.uiFactor, 82 * DisplayMap.UICameraSize * Global.uiFactor);

        Global.SendLuaMsg(SYSTEM, 100, string.Empty);
        Global.SendLuaMsg(SYSTEM, 101, string.Empty);
        Global.SendLuaMsg(SYSTEM, 103, string.Empty);

        // The cached mount system is read once here; later experience changes are read through
        // Global directly.
        m_mountSystem = Global.mInterClient.mMainCharacter.mMountSystem;

        if (m_mountSystem != null) {
            lastExp = m_mountSystem.mNowExp;
            SetProgress(m_mountSystem.mNowExp, m_mountSystem.mNextExp);
        }
    }

    /// <summary>
    /// The ride button sprite is re-read every frame from the shared mount-close flag, so it
    /// follows changes made by OnRideClick or elsewhere.
    /// </summary>
    void Update()
    {
        m_spt_ride.spriteName = DisplayMap.mTarget.mMountClose ? "btn_qicheng" : "btn_xiuxi";

        // At most one tip is spawned per 0.4 s interval: three gains queued at once appear at
        // about 0.4, 0.8 and 1.2 s, and each tip is destroyed 3 s after it spawns.
        if (expPlus.Count > 0)
        {
            time += Time.deltaTime;
            if (time >= timeSpace)
            {
                time = 0;
                GameObject go = GameObject.Instantiate(tipsPre) as GameObject;
                go.transform.parent = tipsRoot;
                go.transform.localScale = Vector3.one;
                go.GetComponent<WingTips>().SetData(expPlus[0], "经验值");
                expPlus.RemoveAt(0);
                Destroy(go, 3);
            }
        }
    }

    #region notify

    void OnNpcTalkWindow(System.Object param)
    {
    }

    #endregion

    #region ui

    /// <summary>
    /// Tooltip offsets from the pressed icon: icons 0–3 use the nearer offset, and any later icon
    /// uses the one 344 units further left.
    /// </summary>
    private Vector3 SKILLTIP_OFFSET0 = new Vector3(-357, -53);
    private Vector3 SKILLTIP_OFFSET1 = new Vector3(-701, -53);

    /// <summary>
    /// Page being viewed, which can differ from the owned mount; -1 until the first MoveTo.
    /// </summary>
    private int m_currentPageIndex = -1;
    /// <summary>
    /// Out-of-range indices are ignored, so Move past either end does nothing. The next arrow hides
    /// on the last page and the previous arrow on page 0; with showCount 7, page 6 shows only the
    /// previous arrow.
    /// </summary>
    private void MoveTo(int index)
    {
        if (index >= 0 && index < showCount)
        {
            SetData(index);
            m_currentPageIndex = index;
            m_btn_next.gameObject.SetActive(index < showCount - 1);
            m_btn_last.gameObject.SetActive(index > 0);
        }
    }

    private void Move(int ope)
    {
        int index = m_currentPageIndex + ope;
        MoveTo(index);
    }

    /// <summary>
    /// Animation, level and name change only when the index has a definition; the obtained sprite
    /// is always set, using the first sprite for pages at or below the current mount's index.
    /// </summary>
    private void SetData(int index)
    {
        InterMountDef data = null;
        if (index < m_MountList.Count)
        {
            data = m_MountList[index];
        }
        if (data != null)
        {
            m_innerAnimation.StartDraw((index + 1).ToString());
            SetLevel(index + 1);
            SetName(data.mName);
        }
        m_spt_get.spriteName = index <= m_currentMountIndex ? "yinzhang_1" : "yinzhang_2";
    }

    /// <summary>
    /// The "0#" format pads to two digits, so level 3 gives "jie_03" and level 12 gives "jie_12".
    /// </summary>
    void SetLevel(int level)
    {
        m_spt_level.spriteName = "jie_" + level.ToString("0#");
    }

    /// <summary>
    /// Cost fields filled by MountInfoResp. GrowupReq does nothing until m_isConsumeInfoInit is
    /// set.
    /// </summary>
    private int m_consumeItemId = 0;
    private int m_consumeItemRequired = 0;
    private int m_consumeDiamondRequired = 0;
    private bool m_isConsumeInfoInit = false;

    /// <summary>
    /// Item id 0 means no cost is known yet, and the label is left alone. Otherwise, with 3 owned
    /// and 5 required, the text is "[ff0000]3[-]/5", and it turns green once the count reaches 5.
    /// </summary>
    private void RefreshConsume()
    {
        if (m_consumeItemId != 0)
        {
            int haveCount = ItemUtil.CountItemNumber(m_consumeItemId);
            string color = m_consumeItemRequired <= haveCount ? "[00ff00]" : "[ff0000]";
            m_lbl_consume.text = string.Format("{0}{1}[-]/{2}", color, haveCount, m_consumeItemRequired);
        }
    }

    void SetName(string name)
    {
        m_lbl_name.text = name;
    }

    /// <summary>
    /// The fill is the cur/max ratio, for example 30 of 120 gives 0.25, and the label shows
    /// "30/120".
    /// </summary>
    void SetProgress(int cur, int max)
    {
        m_spt_progress.fillAmount = (float)cur / max;
        m_lbl_progress.text = cur + "/" + max;
    }

    void OnGrowClick()
    {
        GrowupReq();
    }

    /// <summary>
    /// True while auto grow runs; DoGrowup loops on it, and StopGrow or a second click clears it.
    /// </summary>
    private bool m_growingup = false;

    /// <summary>
    /// Each click flips the state. Turning it on swaps the label and sprite and starts the
    /// coroutine; turning it off only resets the visuals, and the coroutine ends at its next loop
    /// check.
    /// </summary>
    void OnAutoGrowClick()
    {
        m_growingup = !m_growingup;
        if (m_growingup)
        {
            m_btn_autoGrow.GetComponentInChildren<UILabel>().text = "停止培养";
            m_btn_autoGrow.GetComponent<UISprite>().spriteName = "button_2";
            StartCoroutine(DoGrowup());
        }
        else
        {
            m_btn_autoGrow.GetComponentInChildren<UILabel>().text = "自动培养";
            m_btn_autoGrow.GetComponent<UISprite>().spriteName = "button_1";
        }
    }

    void OnNextClick()
    {
        Move(1);
    }

    void OnLastClick()
    {
        Move(-1);
    }

    /// <summary>
    /// Sends a fly-to request through the Common Lua system with the named destination.
    /// </summary>
    void OnGotoCopyClick()
    {
        Msg_C_S_Fly_To msg = new Msg_C_S_Fly_To();
        msg.strFlyName = "羽毛副本";
        Global.SendLuaMsg("Common", 104, msg);
    }

    void OnGotoMallClick()
    {
        Global.mInterClient.VcoinShopList(1, 0);
    }

    /// <summary>
    /// The help popup is held open only while the button is pressed and closes on release; its text
    /// is whatever the talkid 103 reply stored, empty before that.
    /// </summary>
    void OnHelpButtonPress(bool press)
    {
        if (press)
        {
            Global.OpenCloseSound();
            m_btn_help.GetComponent<UISprite>().color = Color.gray;
            PubHelp.Instance.ShowHelp("坐骑说明", m_helpText, 99, "Default", 792, 412);
        }
        else
        {
            m_btn_help.GetComponent<UISprite>().color = Color.white;
            PubHelp.Instance.Close();
        }
    }

    void OnRideClick()
    {
        DisplayMap.mTarget.mMountClose = !DisplayMap.mTarget.mMountClose;
    }

    /// <summary>
    /// The index comes from the closure built in MountSkillInfoResp and must be valid for both
    /// m_skills and m_mountSkills. The tooltip marks the skill active when the current level
    /// (index+1) has reached its activation level, and releasing hides it.
    /// </summary>
    void OnSkillButtonPress(bool press, int index)
    {
        if (press)
        {
            switch (index)
            {
                case 0:
                case 1:
                case 2:
                case 3:
                    m_skillTips.transform.localPosition = m_skills[index].transform.localPosition + SKILLTIP_OFFSET0;
                    break;
                default:
                    m_skillTips.transform.localPosition = m_skills[index].transform.localPosition + SKILLTIP_OFFSET1;
                    break;
            }

            sMonthSkillInfo skillData = m_mountSkills[index];
            m_skillTips.Set("skill_" + skillData.nBuffID, skillData.strSkillName, skillData.nSkillActLevel, skillData.nSkillDesp, (m_currentMountIndex + 1) >= skillData.nSkillActLevel);
        }

        m_skillTips.gameObject.SetActive(press);
    }

    #endregion

    #region msg
    //这个方法处理中心消息
    protected void CommonLuaMsg(System.Object param)
    {
        Dictionary<System.Object, System.Object> dic = (Dictionary<System.Object, System.Object>)param;
        int windowid = (int)dic["windowid"];        // 窗口ID    
        int talkid = (int)dic["talkid"];            // 消息ID
        Stream stream = (Stream)dic["msg"];   // 消息数据
        if (windowid == WINDOWID)
        {
            switch (talkid)
            {
                case 100:
                    Msg_S_C_Month_Info info1 = Global.ProtoDeserialize<Msg_S_C_Month_Info>(stream);
                    m_leftPane.SetActive(true);
                    m_bottomPanel.SetActive(true);
                    MountInfoResp(info1);
                    break;
                case 101:
                    Msg_S_C_Month_Buff info2 = Global.ProtoDeserialize<Msg_S_C_Month_Buff>(stream);
                    MountSkillInfoResp(info2);
                    break;
                case 103:
                    Msg_S_C_Month_Explain info3 = Global.ProtoDeserialize<Msg_S_C_Month_Explain>(stream);
                    m_helpText = info3.strExplain;
                    break;
            }
        }
        // A mall refresh reply closes all secondary windows, including this one, once the mall
        // opened by the mall button answers.
        if (windowid == (int)WINDOWID_CONST.WINDOWID_NEW_MALL && talkid == 5/*mall talkid, refresh*/)
        {
            UIManager.GetInstance().CloseAllAfwindow();
        }
    }

    /// <summary>
    /// Finds the definition whose type id equals the reply's level, and takes the one after it as
    /// the next mount.
    /// </summary>
    private void MountInfoResp(Msg_S_C_Month_Info info)
    {
        InterMountDef mount = null;
        InterMountDef nextMount = null;
        int index = 0;
        for (int i = 0, n = m_MountList.Count; i < n; i++)
        {
            if (m_MountList[i].mType_id == info.nLevel)
            {
                mount = m_MountList[i];
                if (i + 1 < m_MountList.Count)
                {
                    nextMount = m_MountList[i + 1];
                }
                index = i;
                break;
            }
        }
        if (mount != null)
        {
            m_currentMountIndex = index;
            RefreshSkills();

            m_lbl_curProps.text = GetMountPropStr(mount);

            if (nextMount != null)
            {
                m_lbl_nextProps.text = GetMountPropStr(nextMount, true);
                m_go_maxSign.SetActive(false);
                m_go_bottom.SetActive(true);
            }
            else
            {
                m_go_maxSign.SetActive(true);
                m_go_bottom.SetActive(false);
                m_lbl_nextProps.text = string.Empty;
            }

            // Up to index 5, seven pages are browsable. From index 6 on, pages run to the current
            // mount plus one preview: index 8 with a next mount gives showCount 10 (pages 0–9),
            // and at the last mount it gives 9.
            if (index >= 6)
            {
                if (nextMount == null)
                {
                    showCount = index + 1;
                }
                else
                {
                    showCount = index + 2;
                }
            }
            else
            {
                showCount = 7;
            }
            MoveTo(index);
        }
        else if(info.nLevel == 0 && m_MountList.Count > 0)
        {
            showCount = 7;
            MoveTo(0);
        }
        else
        {
            Debug.LogError("没有该坐骑信息！ " + info.nLevel);
        }
        // Cost data is stored even when the level lookup fails, so growing stays possible.
        m_consumeItemId = info.nItemID;
        m_consumeItemRequired = info.nCount;
        m_consumeDiamondRequired = info.nPrice;
        m_isConsumeInfoInit = true;
        RefreshConsume();
    }

    /// <summary>
    /// The list is rebuilt from the first HUD item as a template, so m_skills must hold at least
    /// one item. Press and release handlers are cleared before being added, so reused items do not
    /// fire twice. Each closure captures its own index.
    /// </summary>
    private void MountSkillInfoResp(Msg_S_C_Month_Buff info)
    {
        m_mountSkills = info.monthSkilllist;
        UIUtils.SetUIObjectList(m_skillsRoot, m_skills[0], m_mountSkills, ref m_skills, (data, item, index) =>
        {
            UIEventTrigger evt = item.GetComponent<UIEventTrigger>() as UIEventTrigger;
            evt.onPress.Clear();
            evt.onRelease.Clear();
            evt.onPress.Add(new EventDelegate(() => { OnSkillButtonPress(true, index); }));
            evt.onRelease.Add(new EventDelegate(() => { OnSkillButtonPress(false, index); }));
        });
        RefreshSkills();
    }

    /// <summary>
    /// Only increases are queued as tips; a drop, such as a reset after a level-up, just updates
    /// the baseline and the bar.
    /// </summary>
    void NotifyMountExpChange(System.Object param)
    {
        int cur = Global.mInterClient.mMainCharacter.mMountSystem.mNowExp;
        if (cur > lastExp)
        {
            expPlus.Add(cur - lastExp);
        }
        lastExp = cur;
        SetProgress(cur, Global.mInterClient.mMainCharacter.mMountSystem.mNextExp);
    }

    void NotifyItemChange(System.Object param)
    {
        RefreshConsume();
    }

    /// <summary>
    /// A mount change ends auto grow and clears the auto-buy toggle before requesting fresh info.
    /// </summary>
    void NotifyMountChange(System.Object param)
    {
        StopGrow();
        m_tog_autoBuyMate.Set(false);
        UIMsgReceive.instance.PlayLevelUPEffect(fxPosition);
        Global.SendLuaMsg(SYSTEM, 100, string.Empty);

        if (m_MountList.Count > 0)
        {
            // A predicate that always matches returns the last element, which after the sort is
            // the definition with the highest type id; owning it means the top level has been
            // reached.
            InterMountDef maxLevel = m_MountList.FindLast(m =>
            {
                return true;
            });
            if (Global.mInterClient.mMainCharacter.mMountDic.ContainsKey(maxLevel.mType_id))
            {
                ConfirmWindowParam confirm = new ConfirmWindowParam();
                confirm.text = "恭喜，坐骑已进阶到满级";
                confirm.oneButton = true;
                MsgDispatch.SendMsg((int)MSGID.MSGID_SHOW_CONFIRMWINDOW, confirm);
            }
        }
    }
    #endregion

    #region util

    /// <summary>
    /// Sorts ascending by type id through subtraction, so list order matches level order.
    /// </summary>
    private void InitMountDesp()
    {
        m_MountList.Clear();
        m_MountList.AddRange(Global.mInterClient.mMountDesp.Values);
        m_MountList.Sort((a, b) =>
        {
            return a.mType_id - b.mType_id;
        });
    }

    /// <summary>
    /// Lists only the attack stat for the character's job, then physical and magic defense. Each
    /// line appears only when its min or max is positive, and a newline goes before every line
    /// after the first. For a warrior with dc 5–10, no ac and mac 2–3, the result has two lines.
    /// Next-level values are coloured green, current ones white.
    /// </summary>
    private string GetMountPropStr(InterMountDef mount, bool next = false)
    {
        string numColor = next ? "[00FF00]" : "[FFFFFF]";
        StringBuilder sb = new StringBuilder();
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case (int)ROLEJOB.ZHANSHI:
                if (mount.mAdd_dc > 0 || mount.mAdd_dcmax > 0)
                {
                    if (sb.Length > 0) sb.AppendLine();
                    sb.AppendFormat("[9A8C7D]物理攻击：{0}{1}-{2}", numColor, mount.mAdd_dc, mount.mAdd_dcmax);
                }
                break;
            case (int)ROLEJOB.FASHI:
                if (mount.mAdd_mc > 0 || mount.mAdd_mcmax > 0)
                {
                    if (sb.Length > 0) sb.AppendLine();
                    sb.AppendFormat("[9A8C7D]魔法攻击：{0}{1}-{2}", numColor, mount.mAdd_mc, mount.mAdd_mcmax);
                }
                break;
            case (int)ROLEJOB.DAOSHI:
                if (mount.mAdd_sc > 0 || mount.mAdd_sc_max > 0)
                {
                    if (sb.Length > 0) sb.AppendLine();
                    sb.AppendFormat("[9A8C7D]道术攻击：{0}{1}-{2}", numColor, mount.mAdd_sc, mount.mAdd_sc_max);
                }
                break;
        }
        if (mount.mAdd_ac > 0 || mount.mAdd_acmax > 0)
        {
            if (sb.Length > 0) sb.AppendLine();
            sb.AppendFormat("[9A8C7D]物理防御：{0}{1}-{2}", numColor, mount.mAdd_ac, mount.mAdd_acmax);
        }
        if (mount.mAdd_mac > 0 || mount.mAdd_macmax > 0)
        {
            if (sb.Length > 0) sb.AppendLine();
            sb.AppendFormat("[9A8C7D]魔法防御：{0}{1}-{2}", numColor, mount.mAdd_mac, mount.mAdd_macmax);
        }
        return sb.ToString();
    }

    /// <summary>
    /// The accumulator starts at MaxValue so the first request goes out on the first frame. After
    /// that a request goes out once 0.4 s of scaled time has passed. The coroutine ends when the
    /// loop sees the flag cleared.
    /// </summary>
    IEnumerator DoGrowup()
    {
        float interval = .4f;
        float timeacc = float.MaxValue;
        while (m_growingup)
        {
            timeacc += Time.deltaTime * Time.timeScale;
            if (timeacc >= interval)
            {
                GrowupReq();
                timeacc = 0;
            }
            yield return null;
        }
    }

    /// <summary>
    /// Sends upgrade request 102 when enough material is held, or when auto-buy is on and the
    /// currency check passes. bBuy carries the toggle state. Any failed check stops auto grow, so
    /// the coroutine does not repeat an impossible request.
    /// </summary>
    void GrowupReq()
    {
        if (m_isConsumeInfoInit)
        {
            int haveCount = ItemUtil.CountItemNumber(m_consumeItemId);
            bool con = false;
            if (haveCount >= m_consumeItemRequired)
            {
                con = true;
            }
            else
            {
                if (m_tog_autoBuyMate.value)
                {
                    if (Global.CheckMoneyEnough(19008, m_consumeDiamondRequired, true))
                    {
                        con = true;
                    }
                }
                else
                {
                    Global.Alert("材料不足");
                }
            }
            if (con)
            {
                Msg_C_S_Month_Upgrade req = new Msg_C_S_Month_Upgrade();
                req.bBuy = m_tog_autoBuyMate.value;

                Global.SendLuaMsg(SYSTEM, 102, req);
            }
            else
            {
                StopGrow();
            }
        }
    }

    /// <summary>
    /// Only HUD items that have matching skill data are updated. A skill whose activation level is
    /// above the current level (index+1) gets the gray sprite and its unlock condition as the
    /// label.
    /// </summary>
    void RefreshSkills()
    {
        for (int i = 0; i < m_skills.Count; i++)
        {
            if (m_mountSkills.Count > i)
            {
                sMonthSkillInfo skillData = m_mountSkills[i];
                if ((m_currentMountIndex + 1) < skillData.nSkillActLevel)
                {
                    m_skills[i].GetComponentInChildren<UILabel>().text = MountSkillDialog.GetCondition(skillData.nSkillActLevel);
                    m_skills[i].GetComponent<UISprite>().spriteName = "skill_" + skillData.nBuffID + "_gray";
                }
                else
                {
                    m_skills[i].GetComponentInChildren<UILabel>().text = string.Empty;
                    m_skills[i].GetComponent<UISprite>().spriteName = "skill_" + skillData.nBuffID;
                }
            }
        }
    }

    /// <summary>
    /// Resets the flag and the button visuals only if auto grow was running; the coroutine exits on
    /// its next loop check.
    /// </summary>
    void StopGrow()
    {
        if (m_growingup)
        {
            m_growingup = false;
            m_btn_autoGrow.GetComponentInChildren<UILabel>().text = "自动培养";
            m_btn_autoGrow.GetComponent<UISprite>().spriteName = "button_1";
        }
    }

    #endregion

    #region data

    /// <summary>
    /// Number of browsable pages, set by MountInfoResp; 0 until then, so MoveTo rejects every
    /// index.
    /// </summary>
    private int showCount = 0;
    private bool m_currentState = false;
    private InterMsg.MountSystem m_mountSystem;

    #endregion
}

/// <summary>
/// Fills the tooltip shown while a skill icon is pressed; the type label is always the
/// passive-skill text.
/// </summary>
public class MountSkillDialog : MonoBehaviour
{
    public UISprite m_spt_icon;
    public UILabel m_lbl_name;
    public UILabel m_lbl_type;
    public UILabel m_lbl_curDesc;
    public UILabel m_lbl_condition;

    /// <param name="condition">坐骑等级</param>
    public void Set(string icon, string name, int condition, string desc, bool active)
    {
        m_lbl_name.text = name;
        m_lbl_type.text = "[被动技能]";
        m_spt_icon.spriteName = icon;

        m_lbl_condition.text = GetCondition(condition) + " " + (active ? "[00ff00][已激活]" : "[ff0000][未激活]");
        m_lbl_curDesc.text = desc;
    }

    /// <summary>
    /// Builds a Chinese numeral digit by digit from the units and tens tables. For 12: the first
    /// digit 1 in the tens place drops its numeral to give "十", then 2 adds "二", giving "十二". 20
    /// gives "二十", 5 gives "五" and 0 gives an empty string. The place table covers only units and
    /// tens, so levels are expected to be 0–99.
    /// </summary>
    static string GetChars(int level)
    {
        string[] n = new string[] { string.Empty, "一", "二", "三", "四", "五", "六", "七", "八", "九" };
        string[] s = new string[] { string.Empty, "十" };
        string str = level.ToString();
        string result = string.Empty;
        for (int i = 0, n2 = str.Length; i < n2; i++)
        {
            int d = int.Parse(str[i].ToString());
            int k = n2 - i - 1;
            string nu = n[d];
            string se = s[k];
            if (k == 1 && i == 0 && d == 1)
            {
                nu = string.Empty;
            }
            result += (nu + se);
        }
        return result;
    }

    public static string GetCondition(int level)
    {
        return string.Format("{0}阶开启", GetChars(level));
    }
}

public class MountUtil
{
    public static Texture2D LoadMountTexture(int ID)
    {
        return Resources.Load("Mount/Appearance/" + ID, typeof(Texture2D)) as Texture2D;
    }

    public static void TalkLua(string eventStr)
    {
        Global.mInterClient.IconTalk("MountSystem", string.Empty, eventStr);
    }

    /// <summary>
    /// Sums stack sizes (mZipNum) of items with the type id whose position lies from the bag start
    /// up to, but not including, the equip range. Equipped items are not counted. The item
    /// dictionary is locked while it is enumerated.
    /// </summary>
    public static int CountItemNumber(int typeId)
    {
        int typeCount = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            Dictionary<System.Object, System.Object> dicItems = Global.mInterClient.mMainCharacter.mItems;
            foreach (System.Object o in dicItems.Values)
            {
                InterItem item = (InterItem)o;
                if (item.mTypeID == typeId && item.mPosition >= ItemPos.ITEMPOS_BAG && item.mPosition < ItemPos.ITEMPOS_EQUIP)
                {
                    typeCount += item.mZipNum;
                }
            }
        }

        return typeCount;
    }

    /// <summary>
    /// Owned count in white when it meets the need and red otherwise, followed by the needed count
    /// in white; for example, 2 of 4 shows red 2 and white 4.
    /// </summary>
    public static void ShowItemNum(int haveNumber, int needNumber, UILabel label)
    {
        string color = haveNumber >= needNumber ? "ffffff" : "ff0000";
        label.text = "[" + color + "]" + haveNumber + "[-]/[ffffff]" + needNumber + "[-]";
    }

    /// <summary>
    /// True as soon as one shop good is not yet activated, needs a level, and the mount system's
    /// level has reached its first parameter. Goods of other need types never make this true.
    /// </summary>
    public static bool CanGradeup(MountShopInfo info)
    {
        foreach (MountShopGood good in info.goodList)
        {
            if (Global.mInterClient.mMainCharacter.IsMountActivated(good.mMountDefID))
            {
                continue;
            }
            if (good.mNeedType == MountShopNeedType.LEVEL)
            {
                MountSystem system = Global.mInterClient.mMainCharacter.mMountSystem;
                if (system.mLevel >= good.mParam1)
                {
                    return true;
                }
            }
        }
        return false;
    }

    /// <summary>
    /// A character with no guild is never treated as in the king guild; otherwise the guild name
    /// must match exactly.
    /// </summary>
    public static bool IsMainCharacterInKingGuild()
    {
        string guildName = Global.mInterClient.mMainCharacter.mGuildName;
        string kingGuildName = Global.mInterClient.mKingGuild;
        if (string.IsNullOrEmpty(guildName))
        {
            return false;
        }

        if (guildName.Equals(kingGuildName))
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Compares the client's war state with 1.
    /// </summary>
    public static bool IsInKingWar()
    {
        return Global.mInterClient.mWarState == 1;
    }

    /// <summary>
    /// 是否正在装备这个坐骑？
    /// </summary>
    public static bool IsEquipingMount(int mountDefID)
    {
        return Global.mInterClient.mMainCharacter.mMountSystem.mActivatedMount == mountDefID;
    }


}
