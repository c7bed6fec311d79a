/*
 * Hosts a four-tab boss window. It builds the tab buttons and routes each tab choice through a
 * feature check, which sends a request and swaps between the normal sub-panel and the points
 * sub-panel. Replies arriving on message 16406 go to those sub-panels by talk id. A tab choice
 * runs OnTabClick, then the CurrentIndex setter, then PanelHandler, and the highlight moves only
 * when PanelHandler accepts the index. On Start it also picks an active tutorial guide and walks
 * it step by step: each guide callback performs the click, closes the current step and asks the
 * guide for the next one.
 */
using System.Collections.Generic;
using System.IO;
using ZalvaNo;
using UnityEngine;

public class BossUIPanel : CustomBehavior
{
    public const string SYSTEM = "Boss";
    public const string BOSS_ICON_PATH = "data/boss/icon/";

    public BossButton m_prefab_topTab;
    public UIGrid m_grid_topTabs;
    public Transform m_topTabRoot;

    public BossNormalUIPanel m_normalPanel;
    public BossPointsUIPanel m_pointPanel;

    /// <summary>
    /// Set once StartGuide finds the current guide triggered; CloseGuide does nothing until then.
    /// </summary>
    private bool ShowGuide = false;
    private List<BossButton> m_bossBtnList = new List<BossButton>();
    /// <summary>
    /// Starts at -1 so the first OnTabClick, whatever its index, passes the inequality check and
    /// reaches PanelHandler.
    /// </summary>
    private int m_currentIndex = -1;
    private GuideManager.GuideIdentify CurrentGuideIdentify;
    private int CurrentGuideId = -1;
    /// <summary>
    /// Which boss entry the guide's second step points at: 0 for the Task1011 guide, 1 for
    /// Task1041.
    /// </summary>
    private int bossIndex = 0;

    private int CurrentIndex
    {
        get
        {
            return m_currentIndex;
        }
        set
        {
            // The index is committed and the highlight moved only if PanelHandler accepted it; a
            // rejected tab leaves the previous tab selected and highlighted.
            if (PanelHandler(value))
            {
                m_currentIndex = value;
                for (int i = 0, count = m_bossBtnList.Count; i < count; i++)
                {
                    m_bossBtnList[i].SetBtnBG(i == m_currentIndex);
                }
            }
        }
    }

    void Awake()
    {
        // Paired with the RemoveListener in OnDestroy so the handler stays registered only for
        // this panel's lifetime.
        MsgDispatch.AddListener(16406, CommonLuaMsg);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(16406, CommonLuaMsg);

        for (int i = 0, count = m_bossBtnList.Count; i < count; i++)
        {
            // Uses the same "BOSS/" prefix as the registration in InitTopTab, keyed here by each
            // button's name label text.
            Global.uiMsgReceive.mNoticeSystem.Cancel("BOSS/" + m_bossBtnList[i].mName.text);
        }
    }

    public override void Init(object param)
    {
        // The order of these names fixes the tab indices 0 to 3 that PanelHandler switches on.
        List<string> nameList = new List<string>();
        nameList.Add("可击败");
        nameList.Add("野外BOSS");
        nameList.Add("个人BOSS");
        nameList.Add("BOSS积分");
        InitTopTab(nameList);

        int index = 0;
        if (param != null && param is int)
        {
            index = (int)param;
            // Out-of-range requests snap to the nearest tab, so 7 opens tab 3 and -2 opens tab 0;
            // a null or non-int param opens tab 0.
            index = Mathf.Clamp(index, 0, 3);
            OnTabClick(index);
        }
        else
        {
            OnTabClick(index);
        }
        // Both sub-panels are initialised only after the first tab has already been shown through
        // PanelHandler.
        m_normalPanel.Init();
        m_pointPanel.Init();
    }

    #region 标签
    void InitTopTab(List<string> list)
    {
        for (int i = 0, count = list.Count; i < count; i++)
        {
            BossButton btn = Instantiate(m_prefab_topTab);
            btn.transform.SetParent(m_topTabRoot);
            btn.transform.localScale = Vector3.one;
            btn.Init(i, list[i], OnTabClick);
            m_bossBtnList.Add(btn);
            // Each tab's red-dot child is registered under "BOSS/" plus its label, so the button
            // prefab needs a child named RedPoint.
            Global.uiMsgReceive.mNoticeSystem.Register("BOSS/" + list[i], btn.transform.Find("RedPoint").gameObject);
        }
        // Called once after all buttons are parented so the grid lays them out together.
        m_grid_topTabs.Reposition();
    }

    /// <summary>
    /// Returns true when the tab's feature is open, after sending that tab's data request and
    /// showing one sub-panel while closing the other; an index outside 0 to 3 returns false and
    /// changes nothing.
    /// </summary>
    bool PanelHandler(int index)
    {
        switch (index)
        {
            case 0:
                if (Global.CheckFunActive("野外BOSS", true))
                {
                    Global.SendLuaMsg<string>(SYSTEM, 100, string.Empty); //BOSS_BASE_INFO
                    m_normalPanel.Clear();
                    m_normalPanel.Show(index);
                    m_pointPanel.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            // Tabs 0 and 1 share the same feature check and request, and differ only in the index
            // handed to m_normalPanel.Show.
            case 1:
                if (Global.CheckFunActive("野外BOSS", true))
                {
                    Global.SendLuaMsg<string>(SYSTEM, 100, string.Empty);
                    m_normalPanel.Clear();
                    m_normalPanel.Show(index);
                    m_pointPanel.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            case 2:
                if (Global.CheckFunActive("个人BOSS", true))
                {
                    Global.SendLuaMsg<string>(SYSTEM, 103, string.Empty); //BOSS_PERSON_BASE_INFO
                    m_normalPanel.Clear();
                    m_normalPanel.Show(index);
                    m_pointPanel.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            case 3:
                // The points tab uses its own panel, so the normal panel is closed here instead of
                // cleared.
                if (Global.CheckFunActive("BOSS积分", true))
                {
                    Global.SendLuaMsg<string>(SYSTEM, 107, string.Empty); //BOSS_POINT_INIT
                    m_pointPanel.Show();
                    m_normalPanel.Close();
                    return true;
                }
                else
                {
                    return false;
                }
            default:
                break;
        }
        return false;
    }

    void OnTabClick(int index)
    {
        // Reselecting the current tab is ignored, so no duplicate request is sent.
        if (CurrentIndex != index)
        {
            CurrentIndex = index;
        }
    }
    #endregion


    #region  Lua返回回调
    void CommonLuaMsg(object param)
    {
        // Expects a dictionary with "windowid" and "talkid" boxed as int and "msg" as a Stream; a
        // missing key or another boxed type throws here.
        Dictionary<object, object> objData = (Dictionary<object, object>)param;
        int windowID = (int)objData["windowid"];
        int talkID = (int)objData["talkid"];
        Stream mByte = (Stream)objData["msg"];
        // Only window 10021 is handled by this panel; other windows arriving on the same message
        // are ignored.
        if (windowID == 10021)
        {
            // Talk ids 1 to 4 feed the normal panel, and 7, 9 and 10 feed the points panel; any
            // other id is dropped.
            switch (talkID)
            {
                case 1:
                    //野外boss基础信息
                    Boss.Msg_S_C_Boss_List resultBoss = Global.ProtoDeserialize<Boss.Msg_S_C_Boss_List>(mByte);
                    m_normalPanel.WildBossInfoResp(resultBoss);
                    break;
                case 2:
                    //野外boss详细信息
                    Boss.Msg_S_C_Boss_Info resultDetailBoss = Global.ProtoDeserialize<Boss.Msg_S_C_Boss_Info>(mByte);
                    m_normalPanel.WildBossDetailResp(resultDetailBoss);
                    break;
                case 3:
                    //个人boss基础信息
                    Boss.Msg_S_C_Person_Boss_List resultPerBoss = Global.ProtoDeserialize<Boss.Msg_S_C_Person_Boss_List>(mByte);
                    m_normalPanel.PersonalBossInfoResp(resultPerBoss);
                    break;
                case 4:
                    //个人boss详细信息
                    Boss.Msg_S_C_Person_Boss_Info resultDetailPerBoss = Global.ProtoDeserialize<Boss.Msg_S_C_Person_Boss_Info>(mByte);
                    m_normalPanel.PersonalBossDetailResp(resultDetailPerBoss);
                    break;
                case 7:
                    //boss积分数据
                    Boss.Msg_S_C_Open_Boss_Grade resultPoint = Global.ProtoDeserialize<Boss.Msg_S_C_Open_Boss_Grade>(mByte);
                    m_pointPanel.OnBossPointInfoResp(resultPoint);
                    break;
                // Talk 8 has no payload to read; it re-sends the points init request so the points
                // data is fetched again.
                case 8:
                    Global.SendLuaMsg<string>(SYSTEM, 107, string.Empty); //BOSS_POINT_INIT
                    break;
                case 9:
                    //总属性
                    Boss.Msg_S_C_Sum_Attri resultAttribute = Global.ProtoDeserialize<Boss.Msg_S_C_Sum_Attri>(mByte);
                    m_pointPanel.OnAttributeResp(resultAttribute);
                    break;
                case 10:
                    //激活结果
                    Boss.Msg_S_C_Success resultActive = Global.ProtoDeserialize<Boss.Msg_S_C_Success>(mByte);
                    m_pointPanel.ActiveResultResp(resultActive);
                    break;
            }
        }
    }
    #endregion

    #region 新手指引

    void Start()
    {
        // The guide must be chosen before StartGuide runs, since StartGuide reads CurrentGuideId
        // and bossIndex.
        InitCurrentGuide();
        StartGuide();
    }

    void OnDisable()
    {
        // Disabling the panel closes any guide that was shown and reports it finished.
        CloseGuide(true);
    }

    /// <summary>
    /// Checks Task1011 first, then Task1041; the first one triggered with a state other than -1
    /// becomes the current guide, and if neither qualifies CurrentGuideId stays -1.
    /// </summary>
    void InitCurrentGuide()
    {
        if (GuideManager.GuideEnd) return;

        int guideId = -1;
        int state = 0;

        guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1011);
        if (GuideManager.Instance().IsTriggerGuideID(guideId, ref state))
        {
            if (state != -1)
            {
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1011;
                CurrentGuideId = guideId;
                bossIndex = 0;
                return;
            }
        }

        guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1041);
        if (GuideManager.Instance().IsTriggerGuideID(guideId, ref state))
        {
            if (state != -1)
            {
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1041;
                CurrentGuideId = guideId;
                bossIndex = 1;
                return;
            }
        }
    }

    void StartGuide()
    {
        if (GuideManager.GuideEnd) return;

        int state = 0;
        // The returned state selects the step: 1 points at the third tab, 2 at a boss entry and 3
        // at the go button. Other states show nothing but still mark the guide as shown.
        if (GuideManager.Instance().IsTriggerGuideID(CurrentGuideId, ref state))
        {
            ShowGuide = true;
            if (state == 1)
            {
                // Targets m_bossBtnList[2], so the tabs built in Init must already exist; the
                // handler name string and argument 2 lead to OnTabClick_Guide selecting that tab.
                GuideManager.Instance().ShowGuide(
                    CurrentGuideId,
                    m_bossBtnList[2].transform.position,
                    string.Empty,
                    140,
                    60,
                    3,
                    gameObject,
                    "OnTabClick_Guide",
                    2,
                    string.Empty,
                    0,
                    0,
                    false,
                    true
                );
            }
            else if (state == 2)
            {
                // bossIndex chooses the entry, so the normal panel must already hold that item.
                BossItem item = m_normalPanel.GetBossItemByIndex(bossIndex);
                GuideManager.Instance().ShowGuide(
                    CurrentGuideId,
                    item.transform.position,
                    string.Empty,
                    250,
                    110,
                    3,
                    gameObject,
                    "OnBossItem_Guide",
                    item,
                    string.Empty,
                    0,
                    0,
                    false,
                    true
                );
            }
            else if (state == 3)
            {
                GuideManager.Instance().ShowGuide(
                    CurrentGuideId,
                    m_normalPanel.m_btn_go.transform.position,
                    string.Empty,
                    140,
                    60,
                    1,
                    gameObject,
                    "OnGotoBoss_Guide",
                    null,
                    string.Empty,
                    0,
                    0,
                    false,
                    true
                );
            }
        }
    }

    /// <summary>
    /// Each guide callback performs the real action, closes the current step without finishing the
    /// guide, then calls StartGuide to show whichever step the new state calls for.
    /// </summary>
    void OnTabClick_Guide(int index)
    {
        OnTabClick(index);
        CloseGuide(false);
        StartGuide();
    }

    void OnBossItem_Guide(BossItem item)
    {
        item.GuideOnClick();
        Debug.Log("OnBossItem_Guide: " + item.m_name);
        CloseGuide(false);
        StartGuide();
    }

    void OnGotoBoss_Guide()
    {
        m_normalPanel.OnGoClick_Guide();
        CloseGuide(false);
        StartGuide();
    }

    /// <summary>
    /// finish is true only when called from OnDisable, which also reports state 999 for the guide.
    /// </summary>
    void CloseGuide(bool finish = false)
    {
        if (!ShowGuide) return;
        GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        if (finish)
        {
            GuideManager.Instance().SendGuideState(CurrentGuideId, 999);
        }
    }

    #endregion
}
