/*
 * In-game HUD controller. Each frame it decides whether to flash a red low-health border, fades
 * that border at a speed that rises as HP falls, and refreshes a 12-hour clock. Notification icons
 * open confirm windows through MsgDispatch: trade, lottery, mail, guild invite, team, king war,
 * red packet and timed activities. Icons in otherGrid are laid out through its repositionNow flag.
 * Icons in otherGridDown are counted and repositioned at once. Activity icons are rebuilt from a
 * dictionary filled by server start and close signals.
 */
using ZalvaNo;
using DG.Tweening;
using GuildMsg;
using QMRedPacketMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;

public class GamePanelController : MonoBehaviour
{
    public bool mIsShowTask;

    /// <summary>
    /// Global gate for the red border: RedShine does nothing while this is false, and CloseRedShine
    /// clears it.
    /// </summary>
    public static bool couldShow = false;
    public GameObject Joystick;
    public AFAnchor rotaryAnchor;
    public AFAnchor leftTopAnchor;
    public Transform expPanel;
    public RotaryContrillers _rotaryContrillers;
    public UIPanel mLessLifeWarnUIPanel;
    public UITexture mLessLifeWarnBgL;
    public UITexture mLessLifeWarnBgR;
    public UITexture mLessLifeWarnBgT;
    public UITexture mLessLifeWarnBgB;
    public ExpController experiencePanel;       //经验条控制脚本
    public UILabel LocalTime;
    public UISprite batteryFull;
    public UISlider batteryBar;
    public GameObject mTransactionIcon;
    public GameObject mJYLIcon;
    public GameObject mEmailIcon;
    public UILabel mEmailCount;
    public GameObject BeInviteJoinGuild;
    public GameObject mTeamIco;
    public GameObject mKingWarIco;
    public GameObject PowerBg_right;
    public PowerBg_right_SubBtnPanel PowerBg_right_SubButtonPanel; //右侧按钮列表
    public GameObject HongBaoIco;
    public ChangItemTips mChangeEquipPanel;
    public UIGrid otherGrid;
    public UIGrid otherGridDown;
    private int otherGridDown_Count;
    bool mChangeFlag = false;
    /// <summary>
    /// Fade rate of the border alpha in units per second, chosen in RedShine from the HP ratio.
    /// </summary>
    private float mSpeed = 0;
    private float timeTick = 0;
    /// <summary>
    /// Health seen at the previous JudgeIfCouldShine call; the difference to the current value
    /// gives the HP just lost.
    /// </summary>
    [HideInInspector]
    public int lastHp = 0; //上次角色血量
    bool shine = false; //抖动
    /// <summary>
    /// Seconds a flash lasts before Update re-checks whether it may continue.
    /// </summary>
    float shineTimeTotal=2f;
    float shineTime = 0;//当前抖动时间
    private bool isGetHurt; //是否受到攻击
    public  bool PowerBg_rightShow =true;
    List<string> PowerBg_right_BtnsNames = new List<string>();
    /// <summary>
    /// Maps keys given to PowerBg_rightShowJuge to the labels listed in the right-side sub-button
    /// panel; keys not listed here are ignored.
    /// </summary>
    Dictionary<string, string> PowerBg_Name2Label = new Dictionary<string, string>()
        {
            {"头像/神器/神符","神符升级"},
            {"头像/神器/神盾","神盾升级"},
            {"头像/神器/神剑","神剑升级"},
            {"头像/神器/神珠","神珠升级"},
            {"头像/角色/转生","人物转生"},
            {"头像/角色/轮回","人物轮回"},
            {"头像/角色/内功","内功升级"},
            {"头像/角色/魂石","魂石升级"},
            {"头像/成就/成就","成就奖励"},
            {"头像/成就/勋章","升级勋章"},
            {"头像/坐骑","坐骑升阶"},
            {"头像/翅膀","翅膀升阶"},
            {"BOSS/BOSS积分","BOSS积分"},
            {"特戒","特戒升级"},
        };

    /// <summary>
    /// Red packet id, stored boxed and unboxed to int on click.
    /// </summary>
    object HongBaoParam;

    public void TellGetHurt()
    {
        // While a hurt window is open, further calls are ignored, so only one StopHurtState is
        // pending at a time.
        if (isGetHurt)
            return;
        isGetHurt = true;
        // Marks the character as recently hit for 0.2 s, the window JudgeIfCouldShine uses to tie
        // HP loss to an attack.
        Invoke("StopHurtState", 0.2f);
    }

    private void StopHurtState()
    {
        isGetHurt = false;
    }

    public void CloseRedShine()
    {
        GamePanelController.couldShow = false;
        shineTime = 0;
        shine = false;
        mLessLifeWarnUIPanel.alpha = 0;
        mChangeFlag = false;
    }

    void Awake()
    {
        // Both logout kinds close a pending lottery icon so its cancel message goes out.
        MsgDispatch.AddListener((object)MsgID.LoginOut_Quick, new Action<object>(OnBackLogin));
        MsgDispatch.AddListener((object)MsgID.LoginOut, new Action<object>(OnBackLogin));
        // The mail icon is registered with the notice system under a key that OnDestroy cancels
        // with the same string.
        Global.uiMsgReceive.mNoticeSystem.Register("邮件提示", mEmailIcon);
    }

    void OnDestroy()
    {
        Global.uiMsgReceive.mNoticeSystem.Cancel("邮件提示");
    }

    void OnEnable()
    {
        // Re-enabling restores the power flag and lays out the top grid again.
        PowerBg_rightShow = true;
        GridReposition();
    }

    void OnBackLogin(object param)
    {
        CloseJYLIcon();
    }
    void RedShine()
    {
        // Alpha ping-pong between 0 and 1 at mSpeed per second. At 10% HP or less the speed is 2,
        // at 20% or less it is 1.5, otherwise 1. At speed 2 a fade from 0 to 1 takes about 0.5 s.
        if (!GamePanelController.couldShow)
            return;
        if (shine)
        {
            shineTime += Time.deltaTime;
            if ((float)Global.mInterClient.mMainCharacter.mHp / (float)Global.mInterClient.mMainCharacter.mMaxHp <= 0.1f)
            {
                mSpeed = 2;
            }
            else if ((float)Global.mInterClient.mMainCharacter.mHp / (float)Global.mInterClient.mMainCharacter.mMaxHp <= 0.2f)
            {
                mSpeed = 1.5f;
            }
            else
            {
                mSpeed = 1;
            }
            // Edges sit at plus and minus the right-top anchor's x and y, so the four strips frame
            // the screen.
            mLessLifeWarnBgL.transform.localPosition = new Vector3(-Global.mRTAnchor.transform.localPosition.x, 0, 0);
            mLessLifeWarnBgR.transform.localPosition = new Vector3(Global.mRTAnchor.transform.localPosition.x, 0, 0);
            mLessLifeWarnBgT.transform.localPosition = new Vector3(0, Global.mRTAnchor.transform.localPosition.y, 0);
            mLessLifeWarnBgB.transform.localPosition = new Vector3(0, -Global.mRTAnchor.transform.localPosition.y, 0);

            // Side strips span twice the anchor's y and top/bottom strips twice its x, each plus
            // 10 so the corners overlap.
            mLessLifeWarnBgL.width = mLessLifeWarnBgR.width = (int)(Global.mRTAnchor.transform.localPosition.y * 2) + 10;
            mLessLifeWarnBgT.width = mLessLifeWarnBgB.width = (int)(Global.mRTAnchor.transform.localPosition.x * 2) + 10;

            // Strip thickness scales with the UI camera's orthographic size, 125 units per unit of
            // size.
            var size = 125 * UICamera.mainCamera.orthographicSize;
            mLessLifeWarnBgB.height = mLessLifeWarnBgT.height = mLessLifeWarnBgR.height = mLessLifeWarnBgL.height = (int)size;

            if (!mChangeFlag && mLessLifeWarnUIPanel.alpha < 1)
            {
                mLessLifeWarnUIPanel.alpha += Time.deltaTime * mSpeed;
                if (mLessLifeWarnUIPanel.alpha >= 1)
                    mChangeFlag = true;
            }
            else if (mChangeFlag && mLessLifeWarnUIPanel.alpha > 0)
            {
                mLessLifeWarnUIPanel.alpha -= Time.deltaTime * mSpeed;
                if (mLessLifeWarnUIPanel.alpha <= 0)
                    mChangeFlag = false;
            }
        }
        else
        {
            // Not shining keeps the border fully transparent and the fade direction reset to
            // rising.
            mChangeFlag = false;
            mLessLifeWarnUIPanel.alpha = 0;
        }
    }

    void OnDisable()
    {
        // Depth is raised to 200 while flashing; disabling puts it back to 40.
        mLessLifeWarnUIPanel.depth = 40;
        otherGridDown_Count = 0;
        HongBaoIco.SetActive(false);
        PowerBg_right.SetActive(false);
    }

    void JudgeIfCouldShine()
    {
        // First case: alive with HP at 30% or less, e.g. 290/1000 = 0.29 flashes.
        if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && Global.mInterClient.mMainCharacter.mHp > 0 && ((float)Global.mInterClient.mMainCharacter.mHp / (float)Global.mInterClient.mMainCharacter.mMaxHp) <= 0.3f)//判断是否血量小于30%
        {
            shineTime = 0;
            mLessLifeWarnUIPanel.depth = 200;
            shine = true;
        }

        else if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
        {
            // Otherwise the border flashes only for a fresh hit: HP dropped since the last call, a
            // full-shield window is showing, and TellGetHurt fired within the last 0.2 s.
            int hpLost = lastHp - Global.mInterClient.mMainCharacter.mHp;    //获得这次减少的血量
            if (AfWindowMgr.Instance.FullshieldShowing() && hpLost > 0 && isGetHurt)//如果大于0说明人物收到生命损失
            {
                shineTime = 0;
                mLessLifeWarnUIPanel.depth = 200;
                mLessLifeWarnUIPanel.alpha = 0;
                shine = true;
            }
            else
            {
                shine = false;
            }
        }
        else
        {
            shine = false;
        }

        // Updated on every call, so the next hpLost measures only the loss since this check.
        if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
            lastHp = Global.mInterClient.mMainCharacter.mHp;//记录下这次血量

        // The panel GameObject is shown only while shining.
        if (shine)
            mLessLifeWarnUIPanel.gameObject.SetActive(true);
        else
            mLessLifeWarnUIPanel.gameObject.SetActive(false);
    }
    void Update()
    {
        if (shine)
        {
            // JudgeIfCouldShine resets shineTime to 0 when the flash continues, so a flashing
            // border is re-checked every 2 s. A dark border is re-checked every frame.
            if (shineTime > shineTimeTotal)//UI闪烁，2s后判断能否继续闪烁，加入这个判断是为了防止玩家残血时无限闪烁而界面其他UI（如弹窗、其他按钮）无法点击，进而影响游戏
            {
                JudgeIfCouldShine();
            }
        }
        else
        {
            JudgeIfCouldShine();
        }

        RedShine();

        timeTick += Time.deltaTime;
        // The clock refreshes about once a second, 12-hour with zero-padded minutes and no padding
        // on the hour: 13:05 gives "PM 1:05", 12:30 gives "PM 0:30", 0:07 gives "AM 0:07".
        if (timeTick > 1)
        {
            DateTime nowTime = DateTime.Now;
            string min = nowTime.Minute > 9 ? (nowTime.Minute.ToString()) : ("0" + nowTime.Minute);
            if (nowTime.Hour >= 12)
            {
                LocalTime.text = "PM " + (nowTime.Hour - 12) + ":" + min;
            }
            else
            {
                LocalTime.text = "AM " + (nowTime.Hour) + ":" + min;
            }
            timeTick = 0;
        }

        OnScaling();
    }
    /// <summary>
    /// 更新电源
    /// </summary>
    public void UpdateBattery(float battery)
    {
        batteryFull.spriteName = "dianliang";
        // The given value is used directly as the slider value.
        batteryBar.value = battery;
    }
    public void ChangJoystaic(bool isJoyLeft)
    {
        // Returns at once if the stick is already on the requested side.
        if ((isJoyLeft && RotaryContrillers.JoyDir == RotaryContrillers.Dir.Left) || (!isJoyLeft && RotaryContrillers.JoyDir == RotaryContrillers.Dir.Right))
            return;
        _rotaryContrillers.ChangeJoyDir();
        // Makes UIJoystick take its new rest position after the side swap.
        Joystick.GetComponent<UIJoystick>().isAnchorTran = false;
    }

    #region FirstMeeting
    public void KingWaring(string content)
    {
        mKingWarIco.SetActive(true);
        // This path leaves mIsStartKingWar true, so the later click shows the text with no button
        // callback, only as a notice.
        mKingWarContent = content;
        mIsStartKingWar = true;
        GridReposition();
    }
    #endregion

    #region 皇城战开始
    public void IsKingWaring(bool isStart)
    {
        mKingWarIco.SetActive(isStart);
        // The started-war path sets fixed text and clears the flag so the click offers travel
        // through onConfirmWar.
        mKingWarContent = "[beb3a7]皇城战已开始，是否前往皇宫？[-]";
        mIsStartKingWar = false;
        GridReposition();
    }
    string mKingWarContent = string.Empty;
    bool mIsStartKingWar = false;
    public void OnClickWarIco()
    {
        Global.OpenCloseSound();
        mKingWarIco.gameObject.SetActive(false);
        ConfirmWindowParam confi = new ConfirmWindowParam();
        if (!mIsStartKingWar)
        {
            confi.clickbutton = new ConfirmWindow.OKorCancle(onConfirmWar);
        }
        confi.text = mKingWarContent;
        MsgDispatch.SendMsg((object)MsgID.ConfirmWindow, (object)confi);

        GridReposition();
    }
    public void onConfirmWar(bool result)//OnOKorCancle
    {
        if (result)
        {
            // Travel is refused while the current map is either palace map; otherwise the request
            // goes to the server as a Lua message.
            if (Global.mInterClient.mMap.mName == "皇城" || Global.mInterClient.mMap.mName == "皇城宫殿")
            {
                Global.Alert("你当前已在皇城！");
                return;
            }
            Global.SendLuaMsg("KingWarMsg", 100, string.Empty);
        }
    }
    #endregion

    #region 交易提示
    public void ShowTransactionIcon()
    {
        // This icon lives in otherGridDown, so that grid is recounted and repositioned right away
        // instead of through GridReposition.
        mTransactionIcon.SetActive(true);
        CalculateotherGridDownCount();
        otherGridDown.Reposition();
        // Stopping by name before starting restarts the 15 s timer, so a new invite keeps the icon
        // for a full 15 s.
        StopCoroutine("DelayCloseTransactionIcon");
        StartCoroutine("DelayCloseTransactionIcon");
    }
    IEnumerator DelayCloseTransactionIcon()
    {
        yield return new WaitForSeconds(15);
        mTransactionIcon.SetActive(false);
        CalculateotherGridDownCount();
        otherGridDown.Reposition();
    }
    public void OnTransactionClick()
    {
        Global.OpenCloseSound();
        Global.uiMsgReceive.OtherPlayerTradeInvite();
        mTransactionIcon.SetActive(false);
        GridReposition();
    }
    #endregion

    #region 奖券
    public void ShowJYLIcon()
    {
        mJYLIcon.SetActive(true);
        GridReposition();
        StopCoroutine("DelayCloseJYLIcon");
        StartCoroutine("DelayCloseJYLIcon");
    }
    IEnumerator DelayCloseJYLIcon()
    {
        yield return new WaitForSeconds(15);
        // On timeout the offer is cancelled through the link text and the panel parameters are
        // cleared before the icon hides.
        XmlDataParse.mInstance.ParseLinkText("event:clienttalk_cancel10112", string.Empty);
        JYLPanel.ClearParam();
        mJYLIcon.SetActive(false);
        GridReposition();
    }
    private void CloseJYLIcon()
    {
        // Skipped when the icon is not shown, so logout sends the cancel only for an open offer.
        if (!mJYLIcon.activeSelf)
            return;
        XmlDataParse.mInstance.ParseLinkText("event:clienttalk_cancel10112", string.Empty);
        JYLPanel.ClearParam();
        mJYLIcon.SetActive(false);
    }
    public void OnJYLIconClick()
    {
        Global.OpenCloseSound();
        // Opening the panel hides the icon without sending the cancel link.
        UIManager.GetInstance().OpenCommon("jylpanel");
        mJYLIcon.SetActive(false);
        GridReposition();
    }
    #endregion

    #region 邮件
    /// <summary>
    /// 更新邮件图标
    /// </summary>
    public void UpdateEmailTips(int unreadEmailCount)
    {
        // The icon shows only for a positive count, while the label is set to the count either
        // way.
        if (unreadEmailCount > 0)
        {
            mEmailIcon.SetActive(true);
        }
        else
        {
            mEmailIcon.SetActive(false);
        }
        mEmailCount.text = unreadEmailCount.ToString();
        CalculateotherGridDownCount();
        otherGridDown.Reposition();
    }
    public void OpenEmail()
    {
        Global.OpenCloseSound();
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("Email"));
    }
    #endregion

    #region 公会邀请加入
    public void ShowBeInviteJoinGuildTip()
    {
        // The icon appears only while invites are queued. UseJoiningGuild stops it from being
        // shown again until a dialog answer resets the flag.
        if (UIMsgReceive.instance.GuildBeInviteEnterQueue.Count > 0)
        {
            if (!UseJoiningGuild)//个别情况下，该按钮可能出现在屏幕之外，当不进行响应后 UseJoiningGuild 会一直是true，出现按钮不能简单再次点击，这里进行修改
            {
                UseJoiningGuild = true;
                BeInviteJoinGuild.gameObject.SetActive(true);
                CalculateotherGridDownCount();
                otherGridDown.Reposition();
            }
        }
        else
        {
            UseJoiningGuild = false;
            BeInviteJoinGuild.gameObject.SetActive(false);
            CalculateotherGridDownCount();
            otherGridDown.Reposition();
        }
    }

    bool UseJoiningGuild = false;
    private Msg_S_C_Guild_BeInvite_Enter GuildBeInviteEnterData = null;
    public void onConfirmDialog(bool result)
    {
        // After an accept with data only the agree call is made. A refusal or missing data
        // re-checks the queue so the next invite's icon can show.
        UseJoiningGuild = false;    //不管是确定还是取消都算是响应了一次
        if (result)
        {
            if (GuildBeInviteEnterData != null)
                GuildUtil.AgreeInviteoinGuild(GuildBeInviteEnterData.strGuildName);
            else
            {
                Debug.LogWarning("GuildBeInviteEnterData is null!");
                ShowBeInviteJoinGuildTip();
            }
        }
        else
        {
            ShowBeInviteJoinGuildTip();
        }
    }

    public void OnBeInviteJoinGuild()
    {
        Global.OpenCloseSound();
        BeInviteJoinGuild.gameObject.SetActive(false);
        // Takes one invite from the queue; Queue.Dequeue throws when it is empty, so this click
        // relies on the icon showing only for a non-empty queue.
        GuildBeInviteEnterData = UIMsgReceive.instance.GuildBeInviteEnterQueue.Dequeue();
        ConfirmWindowParam confi = new ConfirmWindowParam();
        confi.text = string.Format("[beb3a7]{0}邀请您加入{1}公会，是否要加入？[-]", GuildBeInviteEnterData.strPlayerName, GuildBeInviteEnterData.strGuildName);
        confi.clickbutton = new ConfirmWindow.OKorCancle(onConfirmDialog);
        MsgDispatch.SendMsg((object)MsgID.ConfirmWindow, (object)confi);
    }
    #endregion

    #region 

    /// <summary>
    /// Payloads and their types are enqueued in pairs, so both queues stay in step and each Dequeue
    /// below takes a matching pair.
    /// </summary>
    Queue<object> TeamDatatemp = new Queue<object>();
    Queue<int> TeamDataTypes = new Queue<int>();
    /// <summary>
    /// Type 1 is an invite whose payload is a dictionary with leader_name and group_id; any other
    /// type is a join request whose payload is the player name string.
    /// </summary>
    int TeamDataType;

    string CharName_Team;
    int InviteId;
    bool ISShowTeamTip;

    public void ShowTeamTip(int type, object param)
    {
        // Each call queues a request and refreshes the icon's visibility.
        TeamDataTypes.Enqueue(type);

        TeamDatatemp.Enqueue(param);

        ShowTeamTip();
    }

    void ShowTeamTip()
    {
        // The icon stays visible while any team request is still queued.
        if (TeamDatatemp.Count > 0)
        {
            mTeamIco.SetActive(true);

        }
        else
        {
            mTeamIco.SetActive(false);
        }
        CalculateotherGridDownCount();
        otherGridDown.Reposition();
    }

    private void TeamResult(bool result)
    {
        if (result)
        {
            // Accepting drops all other queued team requests, while refusing answers only this one
            // and leaves the rest queued.
            TeamDatatemp.Clear();
            TeamDataTypes.Clear();
            if (TeamDataType == 1)
            {
                Global.mInterClient.AgreeInviteGroup(CharName_Team, InviteId);
            }
            else
            {
                Global.mInterClient.AgreeJoinGroup(CharName_Team);
            }
        }
        else
        {
            Global.mInterClient.Refuse_Group(CharName_Team);
        }
        ShowTeamTip();

        // Cleared last so the next click can open the dialog for the next queued request.
        ISShowTeamTip = false;
    }

    public void TeamTipShowClick()
    {
        Global.OpenCloseSound();

        // Only one team dialog opens at a time. The flag stays set until TeamResult runs.
        if (!ISShowTeamTip)
        {
            ISShowTeamTip = true;
            ConfirmWindowParam confi = new ConfirmWindowParam();
            TeamDataType = TeamDataTypes.Dequeue();

            if (TeamDataType == 1)
            {
                setData_Invite(TeamDatatemp.Dequeue());
                confi.text = "[ff9600]玩家[-] [00ff00]" + CharName_Team + "[-] \n[ff9600]邀请你加入队伍[-]";
            }
            else
            {
                setData_Req(TeamDatatemp.Dequeue());
                confi.text = "[ff9600]玩家[-] [00ff00]" + CharName_Team + "[-] \n[ff9600]申请加入你的队伍[-]";
            }
            confi.clickbutton = new ConfirmWindow.OKorCancle(TeamResult);
            MsgDispatch.SendMsg((object)MsgID.ConfirmWindow, (object)confi);

            // Refreshes the icon after the dequeue, hiding it if this was the last request.
            ShowTeamTip();
        }
    }

    public void setData_Invite(object data)
    {
        // The cast and key lookups expect an invite payload with leader_name as string and
        // group_id as int.
        System.Collections.Generic.Dictionary<object, object> Data = (System.Collections.Generic.Dictionary<object, object>)data;
        CharName_Team = (string)Data["leader_name"];
        InviteId = (int)Data["group_id"];
    }

    public void setData_Req(object data)
    {
        CharName_Team = (string)data;
    }
    #endregion

    #region 新装备
    public void ShowNewEquipTip(object param)
    {
        mChangeEquipPanel.Init(param);
    }
    public void CloseNewEquipTip()
    {
        mChangeEquipPanel.Close();
    }
    #endregion
    public void PowerBg_rightShowJuge(string name, bool status)
    {
        // Names without a label are ignored. For example "特戒" with status true adds "特戒升级" once,
        // and false removes it.
        if (PowerBg_Name2Label.ContainsKey(name))
        {
            string btnName = PowerBg_Name2Label[name];
            if (status)
            {
                if (!PowerBg_right_BtnsNames.Contains(btnName))
                {
                    PowerBg_right_BtnsNames.Add(btnName);
                }
            }
            else
            {
                if (PowerBg_right_BtnsNames.Contains(btnName))
                {
                    PowerBg_right_BtnsNames.Remove(btnName);
                }
            }
            var oldAType = PowerBg_right.activeInHierarchy;

            // The button shows only while at least one label is listed, and the grid is laid out
            // again only when that visibility changed.
            PowerBg_right.SetActive(!(PowerBg_right_BtnsNames.Count == 0));
            if (oldAType != PowerBg_right.activeInHierarchy)
                GridReposition();
        }
    }
    #region 
    public void PowerBg_rightClick()
    {
        Global.OpenCloseSound();
        PowerBg_right_SubButtonPanel.Show(PowerBg_right_BtnsNames);
    }
    #endregion

    public AfButton m_prefab_activityIcon;
    public TweenScale m_iconScaleReference;
    /// <summary>
    /// Gathers each activity button's GameObject once; OnScaling resizes them by position in this
    /// list.
    /// </summary>
    public List<GameObject> m_iconObjs = new List<GameObject>();

    private List<AfButton> m_activityIcons = new List<AfButton>();
    /// <summary>
    /// Activity data keyed by the server's activity number; the icons are rebuilt from its values
    /// on every add or remove.
    /// </summary>
    private Dictionary<int, ActivityIcon> m_activityIconDatas = new Dictionary<int, ActivityIcon>();

    /// <summary>
    /// 添加
    /// </summary>
    public void ActStart(ActMsg.Msg_S_C_Act_Start_Signal info)
    {
        // Ids already shown or unknown to GetInfo add nothing.
        if (!m_activityIconDatas.ContainsKey(info.nActOpenNum))
        {
            int key = info.nActOpenNum;
            string icon, name;
            if (GetInfo(key, out icon, out name))
            {
                // The button message is "name|position", later split apart by OnActivityIconClick.
                var msg = name + "|" + info.strNpcPostion;
                m_activityIconDatas.Add(key, new ActivityIcon(key, icon, name, msg));
                List<ActivityIcon> _icons = new List<ActivityIcon>(m_activityIconDatas.Values);
                SetActivity(_icons);
            }
        }
    }

    /// <summary>
    /// 删除
    /// </summary>
    public void ActEnd(ActMsg.Msg_S_C_Act_Close_Signal info)
    {
        RemoveAct(info.nActCloseNum);
    }

    /// <summary>
    /// 删除
    /// </summary>
    private void RemoveAct(int id)
    {
        if (m_activityIconDatas.ContainsKey(id))
        {
            m_activityIconDatas.Remove(id);
            List<ActivityIcon> _icons = new List<ActivityIcon>(m_activityIconDatas.Values);
            SetActivity(_icons);
        }
    }

    /// <summary>
    /// 重设
    /// </summary>
    private void SetActivity(List<ActivityIcon> datas)
    {
        UIUtils.SetUIItemList<ActivityIcon, AfButton>(otherGrid.transform, m_prefab_activityIcon, datas, ref m_activityIcons,
            (GamePanelController.ActivityIcon data, AfButton item, int index) =>
            {
                // Fills one button from its data; click and press handlers are set only when
                // unset, so refreshing the same button does not replace them.
                item.GetComponent<UISprite>().spriteName = data.icon;
                item.Text = data.name;
                item.Msg = data.msg;
                item.ID = data.id;
                if(item.onClick == null)
                {
                    item.onClick = OnActivityIconClick;
                }
                if(item.onPress == null)
                {
                    item.onPress = (int id, string msg) =>
                    {
                        Global.OpenCloseSound();
                    };
                }
                if (!m_iconObjs.Contains(item.gameObject))
                {
                    m_iconObjs.Add(item.gameObject);
                }
            },
            () =>
            {
            }, false);
        // The activity grid lays itself out again on its next update.
        otherGrid.repositionNow = true;
    }

    /// <summary>
    /// 取的图标信息
    /// </summary>
    private bool GetInfo(int key, out string icon, out string text)
    {
        // Outputs start empty so unknown keys return false with empty strings.
        icon = string.Empty;
        text = string.Empty;
        switch (key)
        {
            case 1:
                {
                    text = "洪荒炼狱";
                }; break;
            case 2:
                {
                    text = "深渊洞窟";
                }; break;
            case 3:
                {
                    text = "沙场争夺";
                }; break;
            case 4:
                {
                    text = "夺宝奇兵";
                }; break;
            case 5:
                {
                    text = "幻影神殿";
                }; break;
            case 6:
                {
                    text = "夜战无双城";
                }; break;
            case 7:
                {
                    text = "武林争霸";
                }; break;
            case 8:
                {
                    text = "怪物攻城";
                }; break;
            case 9:
                {
                    text = "魔族入侵";
                }; break;
            case 10:
                {
                    text = "天降元宝";
                }; break;
        }

        // Only keys 1 to 10 have names; the sprite name is built from the key, e.g. 3 gives
        // "timeact_icon_3".
        if (!string.IsNullOrEmpty(text))
        {
            icon = "timeact_icon_" + key;
            return true;
        }

        return false;
    }

    private void OnActivityIconClick(int key, string data)
    {
        // The icon is removed as soon as it is clicked, whether or not travel is confirmed.
        RemoveAct(key);
        string _actname = data.Split('|')[0];
        string pos = data.Split('|')[1];
        ConfirmWindowParam confi = new ConfirmWindowParam();
        confi.clickbutton = (bool ok) =>
        {
            if (ok)
            {
                // Two parts are a map id and an NPC name for a fly-to-NPC request. Three parts are
                // map, x and y, e.g. "m01_10_20" flies to x 10, y 20 on "m01". Any other count
                // does nothing.
                string[] posParts = pos.Split('_');
                if (posParts.Length == 2)
                {
                    Common.Msg_C_S_Common_Fly_To_Npc flyMsg = new Common.Msg_C_S_Common_Fly_To_Npc();
                    flyMsg.strNpcName = posParts[1];
                    flyMsg.strMapID = posParts[0];
                    Global.SendLuaMsg("Common", 103, flyMsg);
                }
                else if (posParts.Length == 3)
                {
                    int x = 0;
                    int y = 0;
                    // Coordinates that fail to parse stay 0.
                    int.TryParse(posParts[1], out x);
                    int.TryParse(posParts[2], out y);
                    Global.mInterClient.Fly(posParts[0], x, y, 1, string.Empty, 0);
                }
            }
        };
        confi.text = string.Format("[beb3a7]{0}已开始，是否立即前往？[-]", _actname);
        MsgDispatch.SendMsg((object)MsgID.ConfirmWindow, (object)confi);
    }

    /// <summary>
    /// 控制图标缩放
    /// </summary>
    private void OnScaling()
    {
        // Runs every frame. The first four list entries get 80% of the reference tween's current
        // scale and later ones the full scale, e.g. (1,1,1) gives (0.8,0.8,0.8) for the first
        // four. Inactive entries still count toward the first four.
        for (int i = 0, length = m_iconObjs.Count; i < length; i++)
        {
            if (m_iconObjs[i].activeSelf)
            {
                if (i < 4)
                {
                    var value = m_iconScaleReference.value;
                    value.x = value.x * 0.8f;
                    value.y = value.y * 0.8f;
                    value.z = value.z * 0.8f;
                    m_iconObjs[i].transform.localScale = value;
                }
                else
                {
                    m_iconObjs[i].transform.localScale = m_iconScaleReference.value;
                }
            }
        }
    }

    /// <summary>
    /// 重拍icon
    /// </summary>
    private void GridReposition()
    {
        // Only sets the flag; NGUI lays the grid out on its next update.
        otherGrid.repositionNow = true;
    }

    public void HongBaoIcoShow(object param)
    {
        HongBaoIco.SetActive(true);
        GridReposition();
        HongBaoParam = param;
    }

    public void Btn_HongBaoIcoClick()
    {
        Global.OpenCloseSound();
        // The stored param must be a boxed int or the unboxing cast throws.
        int nHuntingUID = (int)HongBaoParam;
        // Ids below the system's highest known id count as expired, and a non-zero state means
        // this packet was already taken. The icon hides on every path.
        if (Global.uiMsgReceive.MaxHongBaoID_System > nHuntingUID)
        {
            Global.Alert("该红包已经过期");
            HongBaoIcoHide();
            return;
        }

        if (Global.uiMsgReceive.HongBaoStateGet(nHuntingUID) != 0)
        {
            Global.Alert("已抢过该红包");
            HongBaoIcoHide();
            return;
        }

        Msg_C2S_RedPacket_Owner_Info tmp = new Msg_C2S_RedPacket_Owner_Info();
        tmp.nType = nHuntingUID;
        Global.SendLuaMsg("qm_red_packet", 105, tmp);
        HongBaoIcoHide();
    }

    public void HongBaoIcoHide()
    {
        HongBaoIco.SetActive(false);
        GridReposition();
    }

    public void Clear()
    {
        // Clears the activity data and hides the built buttons, so later ActStart calls add ids
        // afresh.
        m_activityIconDatas.Clear();
        foreach (AfButton _ab in m_activityIcons)
        {
            _ab.gameObject.SetActive(false);
        }
    }

    private void CalculateotherGridDownCount()
    {
        // Counts visible lower-grid icons. Above five the grid is centred at (-17,33), otherwise
        // anchored top-right at (-182,33).
        otherGridDown_Count = 0;
        if (mTransactionIcon.activeInHierarchy)
            otherGridDown_Count++;
        if (mEmailIcon.activeInHierarchy)
            otherGridDown_Count++;
        if (BeInviteJoinGuild.activeInHierarchy)
            otherGridDown_Count++;
        if (mTeamIco.activeInHierarchy)
            otherGridDown_Count++;
        if (otherGridDown_Count > 5)
        {
            otherGridDown.pivot = UIWidget.Pivot.Center;
            otherGridDown.transform.localPosition = new Vector3(-17, 33, 0);
        }
        else
        {
            otherGridDown.pivot = UIWidget.Pivot.TopRight;
            otherGridDown.transform.localPosition = new Vector3(-182, 33, 0);
        }
    }

    /// <summary>
    /// 单元类
    /// </summary>
    private class ActivityIcon
    {
        public int id;
        public string icon;
        public string name;
        /// <summary>
        /// Holds "name|position" as built in ActStart.
        /// </summary>
        public string msg;    //data
        public ActivityIcon(int id, string icon, string name, string msg)
        {
            this.id = id;
            this.name = name;
            this.msg = msg;
            this.icon = icon;
        }
    }
}
