/*
 * Drives a two-page panel for a repeatable task: a mission page with a star rating, remaining
 * count, rewards and action buttons, and a title page with the current title, its attribute
 * bonuses and upgrade progress. Init wires the buttons and sends view requests. Replies arrive
 * through CommonLuaMsg, which deserializes them by talk id and hands them to the *Resp methods
 * that fill the widgets. MissionInfoResp derives CurrentState from the reply and the locally held
 * task state. That value decides which buttons are visible, and SetLevel reads it too. A
 * tutorial-guide layer picks one guide id at init and points the player at buttons as the panel
 * state changes.
 */
using UnityEngine;
using System.Collections.Generic;
using XycmPackageMsg;
using GoldTask;
using System.Text;
using System.IO;

public class DemonSlayerUIPanel : CustomBehavior
{
    /// <summary>
    /// System name passed with every outgoing SendLuaMsg from this panel.
    /// </summary>
    private const string SYSTEM = "Xycm";
    /// <summary>
    /// Key of this panel's task in the main character's task dictionary; read by m_task and by
    /// OnContinueMissionClick.
    /// </summary>
    private const int TASK_ID = 153;
    /// <summary>
    /// Number of stars drawn by SetLevel, whatever level the server reports.
    /// </summary>
    private const int MAX_LEVEL = 10;

    public CommonRewardItem m_prefab_reward;
    public GameObject m_page_title;
    public GameObject m_page_missionInfo;
    public GameObject m_page_reward;
    public UILabel m_lbl_residueNum;
    public UILabel m_lbl_missionDesc;
    public UILabel m_lbl_missionTitle;
    public UILabel m_lbl_doubleRequire;
    public UILabel m_lbl_trebleRequire;
    public UILabel m_lbl_buyMissionRequire;
    public UIGrid m_rewardGrid;
    public UIGrid m_starGrid;
    public Transform m_rewardRoot;
    public Transform m_starRoot;
    public GameObject m_fullStarSign;
    public GameObject m_upgradeGuide;
    public GameObject m_upgradeGuide_sub;

    public UIButton m_btn_closeButton;
    public UIButton m_btn_refreshStar;
    public UIButton m_btn_upgradeTitlePage;
    public UIButton m_btn_buyMission;
    public UIButton m_btn_acceptMission;
    public UIButton m_btn_continueMission;
    public UIButton m_btn_getReward;
    public UIButton m_btn_getDouble;
    public UIButton m_btn_getTreble;
    public UILabel m_lbl_slayerTitle;
    public UILabel m_lbl_slayerDesc;
    public UILabel m_lbl_slayerProps;
    public UILabel m_lbl_slayerUpgradeRequire;
    public UIButton m_btn_backToMissionPage;
    public UIButton m_btn_upgradeTitle;

    /// <summary>
    /// The first entry is the template that CreateStar copies, so at least one star sprite must be
    /// assigned here before a view reply needs more stars.
    /// </summary>
    public List<UISprite> m_starList = new List<UISprite>();
    /// <summary>
    /// Pool of reward widgets; SetRewards grows it but never removes entries, only hides the
    /// surplus.
    /// </summary>
    private List<CommonRewardItem> m_rewardList = new List<CommonRewardItem>();
    /// <summary>
    /// Set when a star refresh is requested and cleared only in MissionInfoResp, so further refresh
    /// clicks are ignored until the next view reply arrives.
    /// </summary>
    private bool m_lock_freshTask = false;
    private int m_freshStarRequire = 0;
    /// <summary>
    /// Panel state code: 0 shows the three claim buttons, 1 continue, 2 accept, 3 buy.
    /// MissionInfoResp and GetRewardRequireResp set it.
    /// </summary>
    private int CurrentState;
    private int monoey1;
    /// <summary>
    /// Costs for the double and treble claims, copied from the last claim reply (talk id 2). They
    /// stay 0 until such a reply arrives, and CloseGuideGetReward compares them with bound money.
    /// </summary>
    private int monoey2;
    private int monoey3;

    /// <summary>
    /// Returns this panel's task from the main character's task dictionary, or null when the key is
    /// absent or the stored object is not an InterMsg.InterTask (the "as" cast yields null).
    /// </summary>
    private InterMsg.InterTask m_task
    {
        get{
            if (Global.mInterClient.mMainCharacter.mTasks.ContainsKey(TASK_ID)) {
                return Global.mInterClient.mMainCharacter.mTasks[TASK_ID] as InterMsg.InterTask;
            }
            return null;
        }
    }

    void Awake()
    {
        // Registered here and removed in OnDestroy so the handler lives exactly as long as the
        // panel object; replies arriving while no panel exists are not handled here.
        ZalvaNo.MsgDispatch.AddListener((int)Cmd.VMD_LUA_USER_MSG, CommonLuaMsg);
    }

    void OnDestroy(){
        ZalvaNo.MsgDispatch.RemoveListener((int)Cmd.VMD_LUA_USER_MSG, CommonLuaMsg);
        // Also hides any guide still pointing at this panel's buttons.
        CloseGuide();
    }

    /// <summary>
    /// Order matters: buttons are wired before any reply can toggle them, the view requests go out
    /// next, then the guide id is chosen, which StartGuide needs from SetInfoViewButton onward.
    /// </summary>
    public override void Init(object param)
    {
        base.Init(param);
        InitButtonEvent();
        MissionInfoReq();
        m_lbl_slayerDesc.text = "完成功勋除魔任务可获得功勋，达到指定功勋值可获得【神武功勋称号】，并获得强大属性加成！";

        InitCurrentGuide();
    }

    #region Widget

    private void InitWidgets(){
     
    }

    /// <summary>
    /// Each button gets its click handler plus a press handler that plays the shared open/close
    /// sound. The close button is assigned in the inspector but not wired here.
    /// </summary>
    private void InitButtonEvent(){
        m_btn_refreshStar.onClick.Add(new EventDelegate (OnRefreshStarClick));
        m_btn_upgradeTitlePage.onClick.Add(new EventDelegate (OnUpgradePageClick));
        m_btn_acceptMission.onClick.Add(new EventDelegate (OnAcceptMissionClick));
        m_btn_continueMission.onClick.Add(new EventDelegate (OnContinueMissionClick));
        m_btn_getReward.onClick.Add(new EventDelegate (OnGetRewardClick));
        m_btn_getDouble.onClick.Add(new EventDelegate (OnGetDoubleClick));
        m_btn_getTreble.onClick.Add(new EventDelegate (OnGetTrebleClick));
        m_btn_buyMission.onClick.Add(new EventDelegate (OnBuyMissionClick));
        m_btn_backToMissionPage.onClick.Add(new EventDelegate (OnBackToMissionPageClick));
        m_btn_upgradeTitle.onClick.Add(new EventDelegate (OnUpgradeClick));

        m_btn_refreshStar.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_upgradeTitlePage.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_acceptMission.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_getReward.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_getDouble.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_getTreble.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_continueMission.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_buyMission.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_backToMissionPage.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_btn_upgradeTitle.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }

    #endregion
        

    /// <summary>
    /// 请求任务信息
    /// </summary>
    private void MissionInfoReq(){
        // Three requests: the mission view, a second request with code 103 only when the local
        // task is in state 4, and the title view. Their replies come back as talk ids 1 and 3 in
        // CommonLuaMsg.
        Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.ZJ_VIEW, string.Empty);

        if(m_task != null && m_task.mState == 4){
            Global.SendLuaMsg<string>(SYSTEM, 103, string.Empty);
        }

        Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.ZC_SLAYERTITLE_VIEW, string.Empty);
    }


    private void ClearInfo(){
    }

    private void SetResidueNum(int num){
        m_lbl_residueNum.text = num.ToString();
    }

    /// <summary>
    /// Grows the pool to at least items.Count, then fills the first items.Count widgets and hides
    /// the rest. Example: 5 pooled widgets and 3 rewards gives 3 shown and 2 hidden. With 7
    /// rewards, 2 new widgets are created first.
    /// </summary>
    private void SetRewards(List<sRewardList> items){
        int sLen = m_rewardList.Count;
        int tLen = items.Count;
        int disLen;

        //create new item
        disLen = tLen - sLen;
        for(int i = 0; i < disLen; ++i){
            var item = CreateItem();
            // CreateItem never returns null in the shown code, so every missing slot gets a
            // widget.
            if(item != null){
                m_rewardList.Add(item);
            }
        }

        //set item to template
        sLen = m_rewardList.Count;
        m_rewardGrid.Reposition();
        for (int i = 0; i < sLen; ++i){
            CommonRewardItem item = m_rewardList[i];
            if(i < tLen){
                if(!item.gameObject.activeSelf){
                    item.gameObject.SetActive(true);
                }
                item.SetItem(items[i].nItemID, items[i].nNum, true);
            }else{
                if(item.gameObject.activeSelf){
                    item.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Ensures max star sprites exist by cloning the template, then shows the first max and hides
    /// any extra. The first lv stars get the lit sprite. Example: lv = 4, max = 10 lights stars 0
    /// to 3 and dims 4 to 9.
    /// </summary>
    private void SetLevel(int lv, int max){
        //create new item
        int sLen = m_starList.Count;
        int disLen = max - sLen;
        for(int i = 0; i < disLen; ++i){
            UISprite item = CreateStar();
            if(item != null){
                m_starList.Add(item);
            }
        }

        //set item to template
        sLen = m_starList.Count;
        m_starGrid.Reposition();
        for (int i = 0; i < sLen; ++i){
            UISprite item = m_starList[i];
            if(i < max){
                if(!item.gameObject.activeSelf){
                    item.gameObject.SetActive(true);
                }
                if(i < lv){
                    item.spriteName = "star_on";
                }else{
                    item.spriteName = "star_off";
                }
            }else{
                if(item.gameObject.activeSelf){
                    item.gameObject.SetActive(false);
                }
            }
        }

        // Both checks read CurrentState, so MissionInfoResp must set it before calling here. The
        // full-star sign needs state 1 or higher. The refresh button needs state 2 or 3 and is
        // hidden once all stars are lit.
        m_fullStarSign.gameObject.SetActive(lv >= max && CurrentState >= 1);
        m_btn_refreshStar.gameObject.SetActive(lv < max && CurrentState > 1);
    }

    private void SetSlayerTitle(string title){
        m_lbl_slayerTitle.text = title;
    }

    /// <summary>
    /// Only the first attribute entry is shown; an empty list leaves the label blank. The two
    /// damage-reduction values are divided by 100 with integer division before the percent sign, so
    /// 1550 shows as 15%.
    /// </summary>
    private void SetProps(List<sTitleList> props){
        StringBuilder sb = new StringBuilder();
        if(props.Count >= 1){
            sb.Append("物理攻击：");
            // The [rrggbb]…[-] pairs are color tags for the label, so each value is drawn green.
            sb.AppendFormat("[00ff00]{0}-{1}[-]\n", props[0].nMinDC, props[0].nMaxDC);

            sb.Append("魔法攻击：");
            sb.AppendFormat("[00ff00]{0}-{1}[-]\n", props[0].nMinMC, props[0].nMaxMC);

            sb.Append("道术攻击：");
            sb.AppendFormat("[00ff00]{0}-{1}[-]\n", props[0].nminSC, props[0].nMaxSC);

            sb.Append("物理免伤：");
            sb.AppendFormat("[00ff00]{0}%[-]\n", props[0].nDCMS / 100);

            sb.Append("魔法免伤：");
            sb.AppendFormat("[00ff00]{0}%[-]\n", props[0].nMCMS / 100);
        }
        m_lbl_slayerProps.text = sb.ToString();
    }

    /// <summary>
    /// Shows progress as "cur/require", green once cur reaches require and red before that.
    /// Example: 1200 and 1500 gives a red "1200/1500".
    /// </summary>
    private void SetUpgradeRequire(int cur, int require){
        StringBuilder sb = new StringBuilder();
        sb.Append(cur >= require ? "[00ff00]" : "[ff0000]");
        sb.Append(cur);
        sb.Append("[-]/");
        sb.Append(require);

        m_lbl_slayerUpgradeRequire.text = sb.ToString();

        // A requirement of 0 is treated as the top title: the upgrade guides are hidden and the
        // button switches to the "button_3" sprite with the max-level text.
        if(require == 0){
            if(m_upgradeGuide.activeSelf){
                m_upgradeGuide.SetActive(false);
            }
            if(m_upgradeGuide_sub.activeSelf){
                m_upgradeGuide_sub.SetActive(false);
            }
            m_btn_upgradeTitle.GetComponent<UISprite>().spriteName = "button_3";
            m_btn_upgradeTitle.transform.Find("Lable").GetComponent<UILabel>().text = "已满级";
        }else{
            // The guides are shown exactly when the requirement is met, and SetActive is called
            // only when the current state differs.
            if(m_upgradeGuide.activeSelf != cur >= require){
                m_upgradeGuide.SetActive(cur >= require);
            }
            if(m_upgradeGuide_sub.activeSelf != cur >= require){
                m_upgradeGuide_sub.SetActive(cur >= require);
            }
            m_btn_upgradeTitle.GetComponent<UISprite>().spriteName = "button_1";
            m_btn_upgradeTitle.transform.Find("Lable").GetComponent<UILabel>().text = "升级称号";
        }
    }

    /// <summary>
    /// Clones the reward prefab under the reward root. The scale is reset to one after reparenting
    /// so the copy matches the grid.
    /// </summary>
    private CommonRewardItem CreateItem(){
        var obj = Instantiate<CommonRewardItem>(m_prefab_reward);
        obj.transform.SetParent(m_rewardRoot);
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    /// <summary>
    /// Clones the first star in m_starList, so an empty list fails here.
    /// </summary>
    private UISprite CreateStar(){
        var obj = Instantiate<UISprite>(m_starList[0]);
        obj.transform.SetParent(m_starRoot);
        obj.transform.localScale = Vector3.one;
        return obj;
    }

    /// <summary>
    /// The text is green when Global.CheckMoneyEnough reports enough of the currency and red
    /// otherwise. It names the currency and the amount needed to buy another attempt.
    /// </summary>
    private void SetBuyCountRequire(int currencyId, int num){
        bool flag = Global.CheckMoneyEnough(currencyId, num);
        StringBuilder sb = new StringBuilder();
        sb.Append(flag ? "[00FF00]" : "[FF0000]");
        sb.Append("消耗");
        sb.Append(Global.GetCurrencyName(currencyId));
        sb.Append("：");
        sb.Append(num.ToString());

        m_lbl_buyMissionRequire.text = sb.ToString();
    }

    private void SetMissionDesc(string text){
        m_lbl_missionDesc.text = text;
    }

    /// <summary>
    /// State -1 leaves the button visibility unchanged. Any other value shows exactly one action
    /// group: claim buttons for 0, continue for 1, accept for 2, buy for 3. The title-page button
    /// is shown except in state 0. The guide is always closed and restarted so it follows the newly
    /// visible button.
    /// </summary>
    private void SetInfoViewButton(int state){
        if(state != -1){
            m_btn_acceptMission.gameObject.SetActive(state == 2);
            m_btn_buyMission.gameObject.SetActive(state == 3);
            m_btn_continueMission.gameObject.SetActive(state == 1);
            m_btn_getDouble.gameObject.SetActive(state == 0);
            m_btn_getReward.gameObject.SetActive(state == 0);
            m_btn_getTreble.gameObject.SetActive(state == 0);
            m_btn_upgradeTitlePage.gameObject.SetActive(state != 0);
        }
        CloseGuide();
        StartGuide();
    }

    void OnUpgradePageClick(){
        m_page_missionInfo.SetActive(false);
        m_page_title.SetActive(true);
        // Closes the guide without starting the next step, since the mission-page buttons are now
        // hidden.
        CloseGuide1(false);
    }

    void OnAcceptMissionClick(){
        Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.ZJJZ_REQUEST, string.Empty);
        CloseGuide1(false);
        // Moves the guide to step 3, the step at which StartGuide points at the treble-claim
        // button.
        SetGuideState(3);
    }

    void OnBuyMissionClick(){
        Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.GMRW_REQUEST, string.Empty);
    }

    void OnContinueMissionClick(){
        // Runs the task locally first, then tells the server to continue.
        TaskManager.Instance.DoTaskImmediately(TASK_ID);
        Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.ZJJX_REQUEST, string.Empty);
    }

    /// <summary>
    /// Sends at most one refresh request per view reply; see m_lock_freshTask.
    /// </summary>
    void OnRefreshStarClick(){
        if(!m_lock_freshTask){
            m_lock_freshTask = true;
            Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.ZJSX_REQUEST, string.Empty);
            CloseGuide1();
        }
    }

    /// <summary>
    /// The three claim handlers differ only in nMultiple (1, 2 or 3), which is sent to the server
    /// and passed to CloseGuideGetReward to choose the cost it checks.
    /// </summary>
    void OnGetRewardClick(){
        var param = new Msg_C_S_Cycm_LingQu();
        param.nMultiple = 1;
        Global.SendLuaMsg<Msg_C_S_Cycm_LingQu>(SYSTEM, (int)LuaMsgType.ZJLQ_REQUEST, param);
        CloseGuideGetReward(1);
    }

    void OnGetDoubleClick(){
        var param = new Msg_C_S_Cycm_LingQu();
        param.nMultiple = 2;
        Global.SendLuaMsg<Msg_C_S_Cycm_LingQu>(SYSTEM, (int)LuaMsgType.ZJLQ_REQUEST, param);
        CloseGuideGetReward(2);
    }

    void OnGetTrebleClick(){
        var param = new Msg_C_S_Cycm_LingQu();
        param.nMultiple = 3;
        Global.SendLuaMsg<Msg_C_S_Cycm_LingQu>(SYSTEM, (int)LuaMsgType.ZJLQ_REQUEST, param);
        CloseGuideGetReward(3);
    }

    void OnUpgradeClick(){
        Global.SendLuaMsg<string>(SYSTEM, (int)LuaMsgType.ZC_SLAYERTITLE_UPGRADE, string.Empty);
    }

    void OnBackToMissionPageClick(){
        m_page_missionInfo.SetActive(true);
        m_page_title.SetActive(false);
    }

    /// <summary>
    /// 消息处理
    /// </summary>
    /// <param name="param"></param>
    protected void CommonLuaMsg(object param){
        // Expects a dictionary with "windowid" and "talkid" as boxed ints and "msg" as a Stream. A
        // missing key throws KeyNotFoundException, and a value of another type throws
        // InvalidCastException.
        Dictionary<object, object> dic = (Dictionary<object, object>)param;
        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        Stream stream = (Stream)dic["msg"];

        // Only replies for the function window are handled; other windows and talk ids outside 1
        // to 4 are ignored.
        if(windowid == (int)WindowID.WINDOW_ID_FUNCTION){
            switch (talkid) {
                case 1:
                    //恶魔猎人任务视图
                    Msg_S_C_Cycm_View result01 = Global.ProtoDeserialize<Msg_S_C_Cycm_View>(stream);
                    monoey1=result01.nMoney;

                    MissionInfoResp(result01);
                    break;
                case 2:
                    //领取恶魔猎人任务奖励
                    Msg_S_C_Cycm_LingQu result02 = Global.ProtoDeserialize<Msg_S_C_Cycm_LingQu>(stream);
                    // Kept for CloseGuideGetReward, which checks bound money against the chosen
                    // multiple's cost.
                    monoey2=result02.nMoney2;
                    monoey3=result02.nMoney3;

                    GetRewardRequireResp(result02);
                    break;
                case 3:
                    //视图称号信息
                    Msg_S_C_Cycm_Title result03 = Global.ProtoDeserialize<Msg_S_C_Cycm_Title>(stream);

                    TitleInfoResp(result03);
                    break;
                case 4:
                    //请求接取任务
                    Msg_S_C_Cycm_State result04 = Global.ProtoDeserialize<Msg_S_C_Cycm_State>(stream);
                    
                    OnAcceptMissionResult(result04);
                    break;
                default:
                    break;
            }
        }
    }

    /// <summary>
    /// 任务信息返回
    /// </summary>
    private void MissionInfoResp(Msg_S_C_Cycm_View info){
        if(m_task != null){
            int missionState = m_task.mState;

            if(info.nSubCount <= 0 && missionState == 2)
                CurrentState=3;
            if(info.nSubCount > 0  && missionState == 2)
                CurrentState=2;
            if((missionState == 3 || missionState == 5))
               CurrentState=1;
            if(missionState == 4)
                CurrentState=0;
            if(info.nSubCount == 0 && missionState == 1)
                CurrentState=2;   
        }
        else{
            if(info.nSubCount <= 0)
                CurrentState=3;
            if(info.nSubCount > 0)
                CurrentState=2;
        }

        // Every view reply switches back to the mission page, even if the title page was open.
        m_page_missionInfo.SetActive(true);
        m_page_title.SetActive(false);
        SetLevel(info.nTaskStar, MAX_LEVEL);
        SetResidueNum(info.nSubCount);
        SetBuyCountRequire(19008, info.nVcoin);
        m_freshStarRequire = info.nMoney;
        SetMissionDesc(info.stTastDesp);
        SetRewards(info.listReward);

        SetInfoViewButton(CurrentState);

        //unlock
        m_lock_freshTask = false;
    }

    /// <summary>
    /// Forces the claim state so the three claim buttons show. It then fills the double and treble
    /// cost labels, e.g. nMoney2 = 50000 shows as 5万 followed by the currency name.
    /// </summary>
    private void GetRewardRequireResp(Msg_S_C_Cycm_LingQu info){
        CurrentState = 0;
        SetInfoViewButton(CurrentState);

        StringBuilder sb = new StringBuilder();
        sb.AppendFormat("花费{0}{1}", GetShortNum(info.nMoney2), Global.GetCurrencyName(19000));
        m_lbl_doubleRequire.text = sb.ToString();
        m_lbl_doubleRequire.gameObject.SetActive(true);

        // Clears the builder so the treble text does not append to the double text.
        sb.Remove(0, sb.Length);
        sb.AppendFormat("花费{0}{1}", GetShortNum(info.nMoney3), Global.GetCurrencyName(19000));
        m_lbl_trebleRequire.text = sb.ToString();
        m_lbl_trebleRequire.gameObject.SetActive(true);
    }

    private void TitleInfoResp(Msg_S_C_Cycm_Title info){
        SetSlayerTitle(info.nTitleName);
        SetProps(info.listAttr);
        SetUpgradeRequire(info.nCurPos, info.nNeedPos);
    }


    private void OnAcceptMissionResult(Msg_S_C_Cycm_State result){
    }

    /// <summary>
    /// Amounts of 10000 or more are shown in units of 10000 with the 万 suffix, truncating. For
    /// example, 25000 gives 2万 and 9999 stays "9999".
    /// </summary>
    private string GetShortNum(int num){
        StringBuilder sb = new StringBuilder();
        if(num >= 10000){
            num /= 10000;
            sb.Append(num);
            sb.Append("万");
            return sb.ToString();
        }
        return num.ToString();
        
    }

    #region Guide
    private int CurrentGuideId = -1;
    private GuideManager.GuideIdentify CurrentGuideIdentify;

    /// <summary>
    /// 初始化新手引导的id
    /// </summary>
    private void InitCurrentGuide(){
        if (GuideManager.GuideEnd){
            return;
        }
        int gid = -1;
        int guideState = 0;
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task521);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task511;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task791);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task791;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1021);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1021;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1071);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1071;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1101);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1101;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1131);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1131;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1161);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1161;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1191);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1191;
                CurrentGuideId = gid;
                return;
            }
        }
        gid = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task1221);
        if(GuideManager.Instance().IsTriggerGuideID(gid, ref guideState))
        {
            if(guideState != -1){
                CurrentGuideIdentify = GuideManager.GuideIdentify.Task1221;
                CurrentGuideId = gid;
                return;
            }
        }
    }

    /// <summary>
    /// Maps the guide's current step to a button: step 1 to refresh-star, step 2 to accept, step 3
    /// to treble claim. The guide is shown only if that button is active in the hierarchy. The
    /// panel object and the handler name are passed with the target.
    /// </summary>
    public void StartGuide(){
        if (GuideManager.GuideEnd || CurrentGuideId == -1) {
			return;
		}
        int currentState = 0;
        if (GuideManager.Instance().IsTriggerGuideID(CurrentGuideId, ref currentState))
        {
            if (currentState == 1)
            {
                if (m_btn_refreshStar.gameObject.activeInHierarchy)
                {
                    GuideManager.Instance().ShowGuide(CurrentGuideId, m_btn_refreshStar.transform, "", 140, 60, 2,
                                gameObject, "OnRefreshStarClick");
                }
            }
            else if (currentState == 2)
            {
                if (m_btn_acceptMission.gameObject.activeInHierarchy)
                {
                    GuideManager.Instance().ShowGuide(CurrentGuideId, m_btn_acceptMission.transform, "", 140, 60, 2,
                                gameObject, "OnAcceptMissionClick");
                }
            }
            else if (currentState == 3)
            {
                if (m_btn_getTreble.gameObject.activeInHierarchy)
                {
                    GuideManager.Instance().ShowGuide(CurrentGuideId, m_btn_getTreble.transform, "", 140, 60, 2,
                                gameObject, "OnGetTrebleClick");
                }
            }
        }
    }

    /// <summary>
    /// 执行引导
    /// </summary>
    private void CloseGuide1(bool nextguide = true)
    {
        if (GuideManager.GuideEnd || CurrentGuideId == -1)
        {
            return;
        }
        int currentState = GuideManager.Instance().CheckGuideState(CurrentGuideId);
        if (currentState == 1 || currentState==2)
        {
            GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        }
        else
        {
            GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        }
        if(nextguide)
        StartGuide();
    }
    /// <summary>
    /// Closes the guide (with true only at step 3), then picks the cost for the multiple: 0 for
    /// single, monoey2 for double, monoey3 for treble, and 0 for any other value. Example: multiple
    /// 2 with monoey2 = 50000 and 60000 bound money passes. It then closes "enterpanel" and the
    /// current window panel and runs task 150 at once.
    /// </summary>
    private void CloseGuideGetReward(int multiple)
    {
        if (GuideManager.GuideEnd || CurrentGuideId == -1)
        {
            return;
        }
        int currentState = GuideManager.Instance().CheckGuideState(CurrentGuideId);
        if (currentState == 3)
        {
            GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        }
        else
        {
            GuideManager.Instance().CloseGuide(CurrentGuideId, false);
        }
        int num = 0;
        switch (multiple)
        {
            case 1:
                num = 0;
                break;
            case 2:
                num = monoey2;
                break;
            case 3:
                num = monoey3;
                break;
        }
        if(Global.mInterClient.mMainCharacter.mGameMoneyBind>=num)
        {
            UIManager.GetInstance().Close("enterpanel");
            if (WindowsMgr.minstance.curPanel != string.Empty)
            {
                UIManager.GetInstance().Close(WindowsMgr.minstance.curPanel);
            }
            TaskManager.Instance.DoTaskImmediately(150);
        }
    }

    /// <summary>
    /// Hides the guide without advancing it; used when buttons change and on destroy.
    /// </summary>
    private void CloseGuide()
    {
        if (GuideManager.GuideEnd || CurrentGuideId == -1)
        {
            return;
        }
        GuideManager.Instance().CloseGuide(CurrentGuideId, false);
    }

    /// <summary>
    /// 设置到指定步数
    /// </summary>
    /// <param name="state"></param>
    private void SetGuideState(int state)
    {
        if (GuideManager.GuideEnd || CurrentGuideId == -1)
        {
            return;
        }
        int currentState = GuideManager.Instance().CheckGuideState(CurrentGuideId);
        if (currentState != 999)
        {
            GuideManager.Instance().SendGuideState(CurrentGuideId, state);
        }
    }
    #endregion

    #region class

    private class Prop
    {
        public string name;
        public string value;

        private Prop(string name, string value)
        {
            this.name = name;
            this.value = value;
        }
    }

    private class DSTestParam
    {
        public int id;
        public int num;
    }

    #endregion
}
