/*
 * Runs a guild window that shows one sub-panel at a time: members, information, warehouse, log,
 * red packets, the guild list or applications. Each sub-panel is a prefab loaded from Resources
 * when it is needed. ShowStat records which panel is open. A click handler checks its guards,
 * destroys the current panel with ClosePanel, sets ShowStat, and then ChangeTopBg builds the new
 * panel under MyPanel and sends the request that fills it. Server replies arrive through
 * MsgDispatch listeners that Awake adds and OnDestroy removes, and they reach a panel's script
 * only while that panel exists. Two comparers at the end order GuildType values by a chosen field,
 * one descending and one ascending.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
using System.Media;
using System.Xml.Serialization;
using System.IO;
using GRedPacketMsg;
using GuildMsg;
using InterMsg;



using ProtoBuf;


    /// <summary>
    /// Each override and handler reads guild state straight from Global.mInterClient.mMainCharacter
    /// (mGuildName, mGuildTitle, mGuildSet) at call time, so what it decides follows the client's
    /// latest copy rather than anything cached here, except for currentGuildName.
    /// </summary>
    public class Guild : CustomBehavior
    {
        /// <summary>
        /// These seven values are the only ones ShowStat takes. ClosePanel and ChangeTopBg both
        /// switch on them, so a new panel needs a constant plus a case in both methods, or it will
        /// never be built or destroyed.
        /// </summary>
        public const int GUILDMEMBER = 0;
	    public const int GUILDINFORMATION=1;
	    public const int GUILDWAREHOUSE=2;
	    public const int GUILDLOG=3;
        public const int GUILDREDPACKET = 4;
	    public const int GUILDLIST=5;
	    public const int APPLYFORGUILD=6;
        

	    /// <summary>
	    /// ChangeTopBg shows or hides these three bottom-bar objects for each panel. Only the
	    /// GUILDLIST case turns yijingshenqing on, and there chuangjiangonghui is shown only when
	    /// GuildUtil.IsInGuild is false.
	    /// </summary>
	    public UnityEngine.GameObject yijingshenqing;
	    public UnityEngine.GameObject chuangjiangonghui;
	    public UnityEngine.GameObject zidongpizhun;
    	
	    /// <summary>
	    /// MyPanel is the parent of every instantiated panel and of the create form. DUQUZHONG is
	    /// the object that FixedUpdate rotates while it is active; every click handler activates
	    /// it, and it is passed to the Init of the member, info, list and application scripts.
	    /// </summary>
	    public UnityEngine.GameObject MyPanel;
	    public UnityEngine.GameObject BottomPanel;
	    public UnityEngine.GameObject DUQUZHONG;
    	
	    public UISprite CreatGuildButtonBG;

	    public UILabel SearchLabel;

	    /// <summary>
	    /// These two show the guild's mGuildSet value: 0 gives sprite "zuoan_hei" with gray text,
	    /// and 1 gives "zuoan_hong" with white text. Both ChangeTopBg and GuildSet_Click write the
	    /// same pairs.
	    /// </summary>
	    public UISprite zidongshengqingbg;
	    public UILabel zidongshengqingfont;

	    /// <summary>
	    /// The field starts at 5 (GUILDLIST), so the ChangeTopBg call in Start builds the guild
	    /// list first. For the same reason GuildList_Click returns early until another panel has
	    /// been shown.
	    /// </summary>
	    int ShowStat=5;

	    /// <summary>
	    /// Each field holds the live instance of one panel and is null while that panel is closed.
	    /// ClosePanel destroys the instance and nulls the field, and ChangeTopBg rebuilds the panel
	    /// only when its field is null.
	    /// </summary>
	    UnityEngine.GameObject MyGuild;
	    UnityEngine.GameObject GuildMember;
	    UnityEngine.GameObject ReqGuildList;
	    UnityEngine.GameObject GuildList;
	    /// <summary>
	    /// Unlike the panel fields, CreatGuild is an overlay placed on top of whatever panel is
	    /// open. CancelCreatGuild removes it, and every tab switch calls CancelCreatGuild.
	    /// </summary>
	    UnityEngine.GameObject CreatGuild;
        UnityEngine.GameObject GuildDepot;//公会金库
        UnityEngine.GameObject GuildRedPacket;//公会红包
        UnityEngine.GameObject GuildRecord;//公会记录

	    /// <summary>
	    /// Accumulates time between rotation steps of DUQUZHONG in FixedUpdate.
	    /// </summary>
	    float LoadingTime = 0F;
	    /// <summary>
	    /// These script references are cached when their panels are built and cleared in
	    /// ClosePanel. The message handlers null-check them, so replies that arrive while a panel
	    /// is closed are dropped.
	    /// </summary>
	    MyGuild mguildFun;//MyGuildScript
        GuildDepotPanel GuildDepotFun;
        GuildRedPacket GuildRedPacketFun;
        GuildRecord GuildRecordFun;
        /// <summary>
        /// Holds the guild name seen when the window woke up. Process_GUILD_INFO compares it with
        /// the current name to detect joining, leaving or creating a guild.
        /// </summary>
        string currentGuildName = string.Empty;

        /// <summary>
        /// Set only from the return value of ChangeCurWindowPanel when the guild list is built.
        /// CreatGuild_Click places the create form at lastDepth + 1, so if the list was never built
        /// the form gets depth 1.
        /// </summary>
        private int lastDepth;
        private static Dictionary<string, int> abd;
	    /// <summary>
	    /// Each AddListener here has a matching RemoveListener in OnDestroy with the same method
	    /// group. A listener added without that pairing would keep calling into a destroyed window.
	    /// </summary>
	    void Awake () 
	    {
            currentGuildName = Global.mInterClient.mMainCharacter.mGuildName;
            MsgDispatch.AddListener((int)UnifiedCmd.LMsgS2CListGuildMember, Process_LIST_GUILD_MEMBER);
            MsgDispatch.AddListener((int)UnifiedCmd.LMsgS2CGetGuildInfo, Process_GET_GUILD_INFO);
            MsgDispatch.AddListener((int)UnifiedCmd.LMsgS2CListGuild, Process_LIST_GUILD);
            MsgDispatch.AddListener((int)UnifiedCmd.LMsgS2CGetGuildInfo2, Process_GUILD_INFO);
            MsgDispatch.AddListener((int)UnifiedCmd.LMsgSCommonLuaMsg, CommonLuaMsg);
        }
        void OnDestroy()
        {         
            MsgDispatch.RemoveListener((int)UnifiedCmd.LMsgS2CListGuildMember, Process_LIST_GUILD_MEMBER);
            MsgDispatch.RemoveListener((int)UnifiedCmd.LMsgS2CGetGuildInfo, Process_GET_GUILD_INFO);
            MsgDispatch.RemoveListener((int)UnifiedCmd.LMsgS2CListGuild, Process_LIST_GUILD);
            MsgDispatch.RemoveListener((int)UnifiedCmd.LMsgS2CGetGuildInfo2, Process_GUILD_INFO);
            MsgDispatch.RemoveListener((int)UnifiedCmd.LMsgSCommonLuaMsg, CommonLuaMsg);
        }

        /// <summary>
        /// BottomPanel is hidden before ChangeTopBg runs. With the starting ShowStat of GUILDLIST,
        /// the list case turns it back on.
        /// </summary>
        void Start()
	    {
		    BottomPanel.SetActive(false);
		    ChangeTopBg();
	    }

        /// <summary>
        /// Refreshes both the member panel and the application panel, because ChangeTopBg loads
        /// both through ListGuildMember, only with a different second argument.
        /// </summary>
        void Process_LIST_GUILD_MEMBER(object param)
        {
            GuildMemeberAndReqList();
        }

        void Process_GET_GUILD_INFO(object param)
        {
            SetMyGuild();
        }

        void Process_LIST_GUILD(object param)
        {
            SetGuildList();
        }

        /// <summary>
        /// The param is cast to a dictionary and must carry "windowid", "talkid" and "msg". A
        /// window id other than the two handled here, or a talk id with no case, falls through and
        /// nothing happens.
        /// </summary>
        void CommonLuaMsg(object param)
        {
            Dictionary<object, object> p = (Dictionary<object, object>)param;
            int windid = (int)p["windowid"];
            int talkid = (int)p["talkid"];
            Stream ms = (Stream)p["msg"];

            switch (windid)
            {
                case (int)SpecialWindows.WINGUILD:
                    // A null payload ends the handler before any deserialization is tried.
                    if (ms == null)
                    {
                        return;
                    }
                    // A payload that fails to deserialize, or a handler that throws, is logged by
                    // message only, and the window keeps running.
                    try
                    {
                        switch (talkid)
                        {
                            case (int)GuildDefine.MSG_S_C_GUILD_ATTR_LIST:
                                Msg_S_C_Guild_Send_Attr msgs1 = Global.ProtoDeserialize<Msg_S_C_Guild_Send_Attr>(ms);
                                UpdateMyGuildAttr(msgs1);
                                break;
                            // Sends the same two requests the information panel sends when it is
                            // first built, so the refreshed info and attributes come back through
                            // the usual listeners.
                            case (int)GuildDefine.MSG_S_C_UPDATE_GUILD_INFO:
                                Global.mInterClient.GetGuildInfo(Global.mInterClient.mMainCharacter.mGuildName, 0);
                                GuildUtil.ReqGuildAttInfo();
                                break;
                            case (int)GuildDefine.MSG_S_C_LIST_GUILD_MEMBER:
                                Global.mInterClient.GetGuildInfo(Global.mInterClient.mMainCharacter.mGuildName, 0);
                                break;
                            case (int)GuildDefine.MSG_S_C_UPDATE_GUILD_DONATION:
                                Msg_S_C_Guild_Update_Donation msgs3 = Global.ProtoDeserialize<Msg_S_C_Guild_Update_Donation>(ms);
                                UpdateMyGuildDonation(msgs3);//更新公会资产信息
                                break;
                        }

                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                    break;
                // Each red-packet reply is still deserialized while the red-packet panel is
                // closed, but it is forwarded only when GuildRedPacketFun is set.
                case (int)SpecialWindows.WINGUILDREDPACKET:
                    if (ms == null)
                    {
                        return;
                    }
                    try
                    {
                        switch (talkid)
                        {
                            case (int)GuildRedPacketDefine.MINFO:
                                Msg_S2C_GRedPacket_Update_Info msgs1 = Global.ProtoDeserialize<Msg_S2C_GRedPacket_Update_Info>(ms);
                                if (GuildRedPacketFun != null)
                                {
                                    GuildRedPacketFun.UpdateMainInfo(msgs1);
                                }
                                break;
                            case (int)GuildRedPacketDefine.MANSWERLOG:
                                Msg_S2C_RedPacket_Answer_Log msgs2 = Global.ProtoDeserialize<Msg_S2C_RedPacket_Answer_Log>(ms);
                                if (GuildRedPacketFun != null)
                                {
                                    GuildRedPacketFun.UpdateAnswerLog(msgs2);
                                }
                                break;
                            case (int)GuildRedPacketDefine.MADDLOG:
                                Msg_S2C_RedPacket_Add_Log msgs3 = Global.ProtoDeserialize<Msg_S2C_RedPacket_Add_Log>(ms);
                                if (GuildRedPacketFun != null)
                                {
                                    GuildRedPacketFun.UpdateAddLog(msgs3);
                                }
                                break;
                        }

                    }
                    catch (Exception e)
                    {
                        Debug.LogError(e.Message);
                    }
                    break;
            }
        }




        /// <summary>
        /// A player with no guild is sent to the guild-list window for every menu, including "公会列表"
        /// itself, and the switch is never reached. A menu string with no case does nothing.
        /// </summary>
        public override void Requestor(FullShieldWindowMsg menu)
        {
            if (!GuildUtil.IsInGuild())
            {
                Global.OpenAFMenuWindow("公会列表");
                return;
            }
            switch (menu.menu)
            {
                case "公会成员":
                    if (GuildUtil.IsInGuild())
                    {
                        GuildMember_Click();
                    }
                    break;
                case "公会信息":
                    if (GuildUtil.IsInGuild())
                    {
                        GuildInformation_Click();
                    }
                    break;
                case "公会仓库":
                    if (GuildUtil.IsInGuild())
                    {
                        GuildWarehouse_Click();
                    }
                    break;
                case "公会日志":
                    if (GuildUtil.IsInGuild())
                    {
                        GuildLog_Click();
                    }
                    break;
                case "公会红包":
                    if (GuildUtil.IsInGuild())
                    {
                        GuildRedpacket_Click();
                        //点击打开面板，就默认消除红点hide_id
                        RedPoint.Msg_C_S_Notify_Hide_Red_Point msg = new RedPoint.Msg_C_S_Notify_Hide_Red_Point();
                        msg.nID = 63;
                        Global.SendLuaMsg<RedPoint.Msg_C_S_Notify_Hide_Red_Point>("RedPoint", 100, msg);
                    }
                    break;
                case "公会列表":
                    GuildList_Click();
                    break;
                case "申请列表":
                    if (GuildUtil.IsInGuild())
                    {
                        ApplyForGuild_Click();
                    }
                    break;
            }
        }


        /// <summary>
        /// When the guild name has changed since it was last seen, the new name is stored first so
        /// that the afmenu reopen happens once per change. The information panel is then refreshed,
        /// and the ghost name is reapplied only when DisplayMap.mTarget is set.
        /// </summary>
        void Process_GUILD_INFO(object param)
        {
            if (Global.mInterClient.mMainCharacter.mGuildName != currentGuildName)
            {
                currentGuildName = Global.mInterClient.mMainCharacter.mGuildName;
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会信息"));
            }
            UpdateMyGuild();
            if (DisplayMap.mTarget != null)
            {
                DisplayMap.SetGhostName(Global.mInterClient.mMainCharacter, DisplayMap.mTarget);
            }
        }

        /// <summary>
        /// Only the exact string "FromIH" has an effect: it schedules GuildMember_Click after 0.2
        /// s. A null param or any other value leaves the window as Start built it.
        /// </summary>
        public override void Init(object param)
        {
            if(param != null)
            {
                string s = param as string;
                if (s != null && s.Equals( "FromIH"))
                    this.DelayMemberList_Click(0.2f);
            }
        }
        /// <summary>
        /// Dividing by Time.timeScale removes game-speed scaling from the step. With a fixed step
        /// of 0.02 s and a timeScale of 1, each call adds 0.02, which passes 0.01 at once, so
        /// DUQUZHONG turns by -8 degrees on every FixedUpdate.
        /// </summary>
        void FixedUpdate()//进度条部分
        {
		    if(DUQUZHONG.activeSelf == true)
		    {
			    LoadingTime += Time.deltaTime / Time.timeScale;
			    if(LoadingTime >= 0.01F)
			    {
				    LoadingTime = 0F;
				    DUQUZHONG.transform.Rotate(new Vector3(0,0,-8));
			    }
		    }
	    }

	

	    void HideButtomBG()
	    {
	    }
	
	    void ShowBottomBG()
	    {
	    }

        /// <summary>
        /// 公会成员
        /// </summary>
        public void GuildMember_Click()
        {
            // The guards run in this order: a pending guild application, the panel already being
            // shown, and no guild name. Any of them leaves the current panel untouched.
            if (GuildUtil.IsInReqGuild())
            {
                return;
            }

            if (ShowStat == GUILDMEMBER)
            {
                return;
            }

            if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
            {
                return;
            }


            HideButtomBG();
            // The order matters here. ClosePanel switches on the old ShowStat, so it must run
            // before ShowStat changes, and ChangeTopBg builds from the new ShowStat, so it must
            // run after.
            ClosePanel();
            CancelCreatGuild();
            ShowStat = GUILDMEMBER;
            ChangeTopBg();
            DUQUZHONG.SetActive(true);
        }

        /// <summary>
        /// 公会信息
        /// </summary>
	    public void GuildInformation_Click()
        {
            ShowBottomBG();
            if (GuildUtil.IsInReqGuild())
            {
                return;
            }
            if (ShowStat == GUILDINFORMATION)
            {
                return;
            }
            if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
            {
                return;
            }

            // Titles below 100 are refused with an alert and sent to the guild list. ShowStat is
            // still unchanged at that point, so the current panel stays open underneath.
            if (Global.mInterClient.mMainCharacter.mGuildTitle < 100)
            {
                Global.Alert("权限不够,无法查看此项");
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会列表"));
                return;
            }

            ClosePanel();
            CancelCreatGuild();
            ShowStat = GUILDINFORMATION;
            ChangeTopBg();
            DUQUZHONG.SetActive(true);
        }

	    /// <summary>
	    /// 公会仓库
	    /// </summary>
	    public void GuildWarehouse_Click()
	    {
		    ShowBottomBG();
		    if(GuildUtil.IsInReqGuild()){
			    return;
		    }
		    if(ShowStat == GUILDWAREHOUSE)
		    {
			    return ;
		    }
		    // Same guard chain and switch order as GuildMember_Click, without the title check.
		    if(string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
		    {
			    return ;
		    }
		    ClosePanel();
		    CancelCreatGuild();
		    ShowStat = GUILDWAREHOUSE;
		    ChangeTopBg();
		    DUQUZHONG.SetActive(true);
	    }

	    /// <summary>
	    /// Invoke finds the method by its string name, so renaming GuildMember_Click would make
	    /// this call fail at run time rather than at compile time.
	    /// </summary>
	    public void DelayMemberList_Click(float sec)
	    {
		    Invoke("GuildMember_Click",sec);
	    }

	    /// <summary>
	    /// 公会日志
	    /// </summary>
	    public void GuildLog_Click()
	    {
		    ShowBottomBG();
		    // Unlike the member, info and warehouse handlers, this one and the three after it skip
		    // the pending-application and guild-name checks. Requestor checks for a guild before
		    // calling the log, red-packet and application handlers, while the guild list is opened
		    // without one.
		    if(ShowStat == GUILDLOG)
		    {
			    return ;
		    }
		    ClosePanel();
		    CancelCreatGuild();
		    ShowStat = GUILDLOG;
		    ChangeTopBg();
		    DUQUZHONG.SetActive(true);
	    }

	    /// <summary>
	    /// 公会红包
	    /// </summary>
	    public void GuildRedpacket_Click()
	    {
		    ShowBottomBG();
		    if(ShowStat == GUILDREDPACKET)
		    {
			    return ;
		    }
		    ClosePanel();
		    CancelCreatGuild();
		    ShowStat = GUILDREDPACKET;
		    ChangeTopBg();
		    DUQUZHONG.SetActive(true);
	    }

	    /// <summary>
	    /// 公会列表
	    /// </summary>
	    public void GuildList_Click()
	    {
		    ShowBottomBG();
		    if(ShowStat == GUILDLIST)
		    {
			    return ;
		    }
		    ClosePanel();
		    CancelCreatGuild();
		    ShowStat = GUILDLIST;
		    ChangeTopBg();
		    DUQUZHONG.SetActive(true);
	    }

	    /// <summary>
	    /// 申请列表
	    /// </summary>
	    public void ApplyForGuild_Click()
	    {
		    ShowBottomBG();
		    if(ShowStat == APPLYFORGUILD)
		    {
			    return ;
		    }
		    ClosePanel();
		    CancelCreatGuild();
		    ShowStat = APPLYFORGUILD;
		    ChangeTopBg();
		    DUQUZHONG.SetActive(true);
	    }


	    /// <summary>
	    /// Shows the cancellation alert right after sending, without waiting for any reply.
	    /// </summary>
	    public void Unapply(string guildName)
	    {
		    Global.mInterClient.UnapplyGuild(guildName);
		    Global.Alert("申请已取消");
	    }

	    /// <summary>
	    /// Joining is refused while mGuildName is set. The cached mGuildList is then scanned for
	    /// entries whose mName matches the name passed in.
	    /// </summary>
	    public void CheckReq(string name)
	    {
		    if(!string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
		    {
			    Global.Alert("请先退出公会后再申请加入其它公会");
			    return ;
		    }
		    Dictionary<string, InterGuild> list = Global.mInterClient.mGuildList;
		    foreach(var _key in list)
		    {
			    if(!_key.Value.mName.Equals(name))
			    {
				    continue;
			    }
			    // A full guild gets an alert and the scan continues, so a later entry with the
			    // same name would still be tried.
			    if(_key.Value.mMemberNumber >= _key.Value.Member_Max)
			    {
				    Global.Alert("公会成员达到上限");
				    continue;
			    }
			    Global.mInterClient.JoinGuild(name, 0);//申请加入
			    Global.Alert("申请已发送");
			    // For guild_set 0 the request waits for approval and nothing more happens here.
			    // For guild_set 1 a polling coroutine watches for the join. Any other value sends
			    // the request without polling.
			    if(_key.Value.guild_set == 0)
			    {//需要申请
				    break;
			    }
			    else if(_key.Value.guild_set == 1)
			    {//不需要申请
				    StartCoroutine("CheckisInGuild");
			    }
			    break;
		    }
	    }

	    /// <summary>
	    /// Re-arms itself every 0.1 s until mGuildName becomes non-empty, then opens the member
	    /// panel. Unity stops it when this component's object is destroyed or deactivated.
	    /// </summary>
	    IEnumerator CheckisInGuild()
	    {
		    yield return new WaitForSeconds(0.1f);
		    if(!string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
		    {//成功
			    GuildMember_Click();
		    }
		    else
		    {
			    StartCoroutine("CheckisInGuild");
		    }
	    }

	    public void queding()//修改按钮
	    {
		    PlaySound();

            
	    }

	    public void quxiao()//退出公会的函数
	    {
            PlaySound();
		    // LeaveGuild is sent only when the player has no guild name or IsInReqGuild is true. A
		    // player with a guild and no pending application gets the alert instead.
		    if(hasGuild() && !GuildUtil.IsInReqGuild())
		    {
			    Global.Alert("您已加入此公会");
		    }
		    else
		    {
			    Global.mInterClient.LeaveGuild();
		    }
	    }

	    /// <summary>
	    /// Guards, in order: a pending application, a create form already open, and an existing
	    /// guild. The form is parented under MyPanel at local z -5 and given the depth just above
	    /// the guild list. co.init receives this window's GameObject, and DUQUZHONG is switched
	    /// off.
	    /// </summary>
	    public void CreatGuild_Click()//创建公会函数
	    {
		    if(GuildUtil.IsInReqGuild())
		    {
			    Global.Alert("您已申请加入其它公会,无法创建");
			    return ;
		    }
		    if (CreatGuild != null)
		    {
			    return;
		    }

		    if (!string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
		    {
			    Global.Alert("请先退出公会再创建");
			    return;
		    }
		    if(CreatGuild==null)
		    {
			    UnityEngine.GameObject CreatGuild_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/5_creatguild", typeof(UnityEngine.GameObject));
			    CreatGuild=(UnityEngine.GameObject)GameObject.Instantiate(CreatGuild_1);
			    CreatGuild.transform.parent=MyPanel.transform;
			    CreatGuild.transform.localScale=Vector3.one;
			    CreatGuild.transform.localPosition = new Vector3(0,0,-5);

			    CreatGuild co=CreatGuild.GetComponent<CreatGuild>();
			    AfWindowMgr.Instance.ChangeCurWindowPanel(CreatGuild, lastDepth+1);
			    co.init(gameObject);
			    DUQUZHONG.SetActive(false);
            }
	    }

	    /// <summary>
	    /// Expects list[0] to be the name and list[1] to be qianming, and ignores lists shorter
	    /// than 2. A non-empty name gets the area prefix: area 12 with "Wolf" becomes "S12-Wolf".
	    /// An empty name is sent unchanged. The form is removed before both requests go out, and
	    /// SetGuildInfo uses the same prefixed name.
	    /// </summary>
	    void CompleteCreat(List<string> list)
	    {
		    if(list.Count < 2)
		    {
			    return ;
		    }
		    string name = list[0];
		    string qianming = list[1];
		    CancelCreatGuild();
		    if(!string.IsNullOrEmpty(name))
		    {
			    name = "S" + DisplayMap.mGameArea + "-" + name;
		    }
		    Global.mInterClient.CreateGuild(name, 0);
		    Global.mInterClient.SetGuildInfo(name, string.Empty, qianming);
	    }

	    void isinguild()
	    {
		    // Compares against string.Empty instead of using IsNullOrEmpty as the click handlers
		    // do, so a null name takes the information branch.
		    if (Global.mInterClient.mMainCharacter.mGuildName != string.Empty)
		    {
			    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会信息"));
		    }
		    else
		    {
			    GuildList_Click();
		    }
	    }

	    /// <summary>
	    /// Uses the same string.Empty comparison, so a null guild name counts as having a guild.
	    /// </summary>
	    public bool hasGuild()
	    {
		    return Global.mInterClient.mMainCharacter.mGuildName != string.Empty;
	    }
	    void CancelCreat()//取消创建公会
	    {
		    CancelCreatGuild();
	    }
	
	    /// <summary>
	    /// Safe to call repeatedly. Nulling the field after Destroy is what lets CreatGuild_Click
	    /// open a new form later, because Destroy only takes effect at the end of the frame.
	    /// </summary>
	    void CancelCreatGuild()
	    {
		    if(CreatGuild != null)
		    {
			    GameObject.Destroy(CreatGuild);
			    CreatGuild = null;
		    }
	    }

	    public void SetGuildList()
	    {
		    if(GuildList != null)
		    {
			    GuildList co=GuildList.GetComponent <GuildList>()as GuildList;
			    co.SetGuildListData();
		    }
	    }
	
	    /// <summary>
	    /// The GET_GUILD_INFO listener uses MyGuildSetData through this method, while
	    /// Process_GUILD_INFO uses MyGuildResetData through UpdateMyGuild. The two listeners drive
	    /// different refreshes of the same panel.
	    /// </summary>
	    public void SetMyGuild()
	    {
		    if(mguildFun != null)
		    {
			    mguildFun.MyGuildSetData(Global.mInterClient.mMainCharacter.mGuildName);
		    }
	    }

	    public void UpdateMyGuildAttr(Msg_S_C_Guild_Send_Attr data)
	    {
		    if(mguildFun != null)
		    {
			    mguildFun.UpdateGuildAttr(data);
			    mguildFun.UpdateMyGuildMemoy();
		    }
	    }
	
	    /// <summary>
	    /// Only nDonation is forwarded, and only while the warehouse panel exists.
	    /// </summary>
	    public void UpdateMyGuildDonation(Msg_S_C_Guild_Update_Donation data)
	    {
		    if(GuildDepotFun != null)
		    {
			    GuildDepotFun.UpdateInfo(data.nDonation);
		    }
	    }
	
	    public void UpdateMyGuild()
	    {
		    if(mguildFun != null)
		    {
			    mguildFun.MyGuildResetData(Global.mInterClient.mMainCharacter.mGuildName);
		    }
	    }

	    //会员列表加载
	    public void GuildMemeberAndReqList()
	    {
		    // The member, application and guild-list panels keep no cached script, so their
		    // component is looked up on every refresh.
		    if(GuildMember != null)
		    {
			    GuildMember co=GuildMember.GetComponent <GuildMember>()as GuildMember;
			    co.SetMemberData(Global.mInterClient.mMainCharacter.mGuildName);
		    }

		    if(ReqGuildList != null)
		    {
			    ReqGuildList co=ReqGuildList.GetComponent <ReqGuildList>()as ReqGuildList;
			    co.ReqSetData(Global.mInterClient.mMainCharacter.mGuildName);
		    }
	    }

	


	    void PlaySound()
	    {
		    Global.OpenCloseSound();
	    }

        /// <summary>
        /// 打开时先关闭已经打开的窗口
        /// </summary>
	    void ClosePanel()
	    {
		    // Acts on the value ShowStat holds before the caller changes it. Clearing the cached
		    // scripts as well as the objects is what stops the message handlers from forwarding
		    // into destroyed panels.
		    switch(ShowStat)
		    {
		    case GUILDMEMBER:
			    GameObject.Destroy(GuildMember);
			    GuildMember = null;
			    break;
		    case GUILDINFORMATION:
			    GameObject.Destroy(MyGuild);
			    MyGuild = null;
			    mguildFun=null;
			    break;
		    case GUILDWAREHOUSE:
                GameObject.Destroy(GuildDepot);
                GuildDepot = null;
                GuildDepotFun = null;
			    break;
		    case GUILDLOG:
                GameObject.Destroy(GuildRecord);
                GuildRecord = null;
                GuildRecordFun = null;
			    break;
            case GUILDREDPACKET:
                GameObject.Destroy(GuildRedPacket);
                GuildRedPacket = null;
                GuildRedPacketFun = null;
                break;
            case APPLYFORGUILD:
                GameObject.Destroy(ReqGuildList);
                ReqGuildList = null;
                break;
            case GUILDLIST:
                GameObject.Destroy(GuildList);
                GuildList = null;
                break;
            default:
                break;
		    }
	    }

	    /// <summary>
	    /// Each case first sets the bottom bar and search label for the new panel. Only when the
	    /// panel's field is null does it load the prefab, instantiate it, set it up, register it
	    /// with AfWindowMgr and send its loading request. Because the request sits inside that null
	    /// check, entering a state whose panel still exists sends nothing.
	    /// </summary>
	    void ChangeTopBg()
	    {
		    switch(ShowStat)
		    {
            case GUILDMEMBER:
                BottomPanel.SetActive(true);


                yijingshenqing.SetActive(false);
                chuangjiangonghui.SetActive(false);
                zidongpizhun.SetActive(false);
                SearchLabel.text = "请输入";
                if (GuildMember == null)
                {
                    UnityEngine.GameObject GuildMember_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/2_member", typeof(UnityEngine.GameObject));
                    GuildMember = (UnityEngine.GameObject)GameObject.Instantiate(GuildMember_1);
                    GuildMember co = GuildMember.GetComponent<GuildMember>() as GuildMember;
                    co.Init(DUQUZHONG);
                    // The scale and position are reset after reparenting because setting
                    // transform.parent keeps the object's world transform.
                    GuildMember.transform.parent = MyPanel.transform;
                    GuildMember.transform.localScale = Vector3.one;
                    GuildMember.transform.localPosition = Vector3.zero;

                    AfWindowMgr.Instance.ChangeCurWindowPanel(GuildMember, 0);

                    // The member list is requested with 101, and the application list below with
                    // 100. Both replies return through Process_LIST_GUILD_MEMBER, which refreshes
                    // whichever of the two panels exists.
                    Global.mInterClient.ListGuildMember(Global.mInterClient.mMainCharacter.mGuildName, 101);
                }
                break;
            case GUILDINFORMATION:
                BottomPanel.SetActive(false);

                SearchLabel.text = string.Empty;
                if (MyGuild == null)
                {
                    UnityEngine.GameObject MyGuild_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/1_myguild", typeof(UnityEngine.GameObject));
                    MyGuild = (UnityEngine.GameObject)GameObject.Instantiate(MyGuild_1);
                    MyGuild co = MyGuild.GetComponent<MyGuild>() as MyGuild;
                    // MyGuild receives this window as well as DUQUZHONG. Its script is cached in
                    // mguildFun so that the info, attribute and member-count messages can reach
                    // it.
                    co.init(DUQUZHONG, this);
                    MyGuild.transform.parent = MyPanel.transform;
                    MyGuild.transform.localScale = Vector3.one;
                    MyGuild.transform.localPosition = Vector3.zero;

                    mguildFun = MyGuild.GetComponent<MyGuild>() as MyGuild;
                    AfWindowMgr.Instance.ChangeCurWindowPanel(MyGuild, 0);

                    Global.mInterClient.GetGuildInfo(Global.mInterClient.mMainCharacter.mGuildName, 0);
                    GuildUtil.ReqGuildAttInfo();
                }
                break;
            case GUILDWAREHOUSE:
                BottomPanel.SetActive(true);


                yijingshenqing.SetActive(false);
                chuangjiangonghui.SetActive(false);

                SearchLabel.text = string.Empty;

                if (GuildDepot == null)
                {
                    UnityEngine.GameObject GuildDepot_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/GuildWarehousePanel", typeof(UnityEngine.GameObject));
                    GuildDepot = (UnityEngine.GameObject)GameObject.Instantiate(GuildDepot_1);
                    GuildDepotFun = GuildDepot.GetComponent<GuildDepotPanel>() as GuildDepotPanel;
                    GuildDepot.transform.parent = MyPanel.transform;
                    GuildDepot.transform.localScale = Vector3.one;
                    GuildDepot.transform.localPosition = Vector3.zero;

                    AfWindowMgr.Instance.ChangeCurWindowPanel(GuildDepot, 0);

                    GuildUtil.ReqGuildDonation();
                }
                break;
            case GUILDLOG:
                BottomPanel.SetActive(true);

                yijingshenqing.SetActive(false);
                chuangjiangonghui.SetActive(false);

                SearchLabel.text = string.Empty;

                if (GuildRecord == null)
                {
                    UnityEngine.GameObject GuildRecord_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/GuildRecordPanel", typeof(UnityEngine.GameObject));
                    GuildRecord = (UnityEngine.GameObject)GameObject.Instantiate(GuildRecord_1);
                    GuildRecordFun = GuildRecord.GetComponent<GuildRecord>() as GuildRecord; ;
                    GuildRecord.transform.parent = MyPanel.transform;
                    GuildRecord.transform.localScale = Vector3.one;
                    GuildRecord.transform.localPosition = Vector3.zero;

                    AfWindowMgr.Instance.ChangeCurWindowPanel(GuildRecord, 0);

                    GuildUtil.ReqGuildRecordLog();
                }
                break;
            case GUILDREDPACKET:
                BottomPanel.SetActive(true);

                yijingshenqing.SetActive(false);
                chuangjiangonghui.SetActive(false);

                SearchLabel.text = string.Empty;

                if (GuildRedPacket == null)
                {
                    UnityEngine.GameObject GuildRedPacket_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/GuildRedPacketPanel", typeof(UnityEngine.GameObject));
                    GuildRedPacket = (UnityEngine.GameObject)GameObject.Instantiate(GuildRedPacket_1);
                    GuildRedPacketFun = GuildRedPacket.GetComponent<GuildRedPacket>() as GuildRedPacket;
                    GuildRedPacket.transform.parent = MyPanel.transform;
                    GuildRedPacket.transform.localScale = Vector3.one;
                    GuildRedPacket.transform.localPosition = Vector3.zero;

                    AfWindowMgr.Instance.ChangeCurWindowPanel(GuildRedPacket, 0);

                    // Two requests are sent, and their replies feed separate parts of the panel
                    // through the MINFO, MANSWERLOG and MADDLOG cases.
                    GuildUtil.ReqGuildRedPackage();
                    GuildUtil.ReqGuildRobRedPackageRecord();
                }
                break;
            case GUILDLIST:
                chuangjiangonghui.SetActive(true);
                BottomPanel.SetActive(true);

                yijingshenqing.SetActive(true);
                chuangjiangonghui.SetActive(!GuildUtil.IsInGuild());
                zidongpizhun.SetActive(false);
                SearchLabel.text = "请输入";
                if (GuildList == null)
                {
                    UnityEngine.GameObject GuildList_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/4_guildlist", typeof(UnityEngine.GameObject));
                    GuildList = (UnityEngine.GameObject)GameObject.Instantiate(GuildList_1);
                    GuildList co = GuildList.GetComponent<GuildList>() as GuildList;
                    co.Init(DUQUZHONG, this);
                    co.isLastPage = true;
                    GuildList.transform.parent = MyPanel.transform;
                    GuildList.transform.localScale = Vector3.one;
                    GuildList.transform.localPosition = Vector3.zero;

                    // Stores the depth returned for the list so that a create form opened from it
                    // sits one level above.
                    lastDepth = AfWindowMgr.Instance.ChangeCurWindowPanel(GuildList, 0);

                    Global.mInterClient.ListGuild(0);//公会列表
                }
                break;
            case APPLYFORGUILD:
                BottomPanel.SetActive(true);
                yijingshenqing.SetActive(false);
                chuangjiangonghui.SetActive(false);
			    // Only mGuildSet values 0 and 1 change the sprite. Any other value leaves it as it
			    // was.
			    switch(Global.mInterClient.mMainCharacter.mGuildSet)
			    {
			    case 0:
				    zidongshengqingbg.spriteName="zuoan_hei";
				    zidongshengqingfont.color=Color.gray;
				    zidongshengqingbg.MakePixelPerfect();
				    break;
			    case 1:
				    zidongshengqingbg.spriteName="zuoan_hong";
				    zidongshengqingfont.color=Color.white;
				    zidongshengqingbg.MakePixelPerfect();
				    break;
			    }

			    SearchLabel.text = "请输入";
			    if(ReqGuildList == null)
			    {
				    UnityEngine.GameObject ReqGuildList_1 = (UnityEngine.GameObject)Resources.Load("GameController/Prefab/Guild/3_reqlist", typeof(UnityEngine.GameObject));
				    ReqGuildList=(UnityEngine.GameObject)GameObject.Instantiate(ReqGuildList_1);
				    ReqGuildList co=ReqGuildList.GetComponent <ReqGuildList>()as ReqGuildList;
				    co.Init(DUQUZHONG);
				    ReqGuildList.transform.parent=MyPanel.transform;
				    ReqGuildList.transform.localScale=Vector3.one;
				    ReqGuildList.transform.localPosition=Vector3.zero;
                    AfWindowMgr.Instance.ChangeCurWindowPanel(ReqGuildList, 0);
				    Global.mInterClient.ListGuildMember(Global.mInterClient.mMainCharacter.mGuildName, 100);//公会申请列表
			    }
			    break;
		    }
       }

	    /// <summary>
	    /// Titles below 200 are refused. Otherwise the request flips mGuildSet between 0 and 1, and
	    /// the sprite is updated at once without waiting for a reply. mGuildSet itself is not
	    /// changed here, so a second press reads whatever the client holds by then.
	    /// </summary>
	    public void GuildSet_Click()
	    {
		    PlaySound();
		    if(Global.mInterClient.mMainCharacter.mGuildTitle < 200)
		    {//权限
			    Global.Alert("权限不够,无法更改此设置");
		    }
		    else
		    {
			    switch(Global.mInterClient.mMainCharacter.mGuildSet)
			    {
			    case 0:
				    Global.mInterClient.ChangeGuildSet(Global.mInterClient.mMainCharacter.mGuildName, 1);
				    zidongshengqingbg.spriteName="zuoan_hong";
				    zidongshengqingfont.color=Color.white;
				    zidongshengqingbg.MakePixelPerfect();
				    break;
			    case 1:
				    Global.mInterClient.ChangeGuildSet(Global.mInterClient.mMainCharacter.mGuildName, 0);
				    zidongshengqingbg.spriteName="zuoan_hei";
				    zidongshengqingfont.color=Color.gray;
				    zidongshengqingbg.MakePixelPerfect();
				    break;
			    }
		    }
	    }

	    /// <summary>
	    /// Sets the unselected sprite at height 46. SelectButtonSprite below is its counterpart at
	    /// height 94; both only change the sprite passed in.
	    /// </summary>
	    public static void UnSelectButtonSprite(UISprite sprite)
	    {
		    sprite.spriteName = "shangan_hei";
		    sprite.height = 46;
	    }

	    public static void SelectButtonSprite(UISprite sprite)
	    {
		    sprite.spriteName = "shangan_hong";
		    sprite.height = 94;
	    }

	    public void ReqCheck()
	    {
	    }

	    public void Search()
	    {
	    }

    }


/// <summary>
/// Sorts in descending order by comparing y to x. For Level 3 and 5, Compare(x=3, y=5) returns
/// 5.CompareTo(3) = 1, so 3 sorts after 5. An unmatched type falls back to descending by Name.
/// </summary>
public class GuildComparerDown : IComparer<GuildType>
{
	
	/// <summary>
	/// This enum is nested, so GuildComparerDown.ComparerType and GuildComparerUp.ComparerType are
	/// distinct types, even though their members match.
	/// </summary>
	public enum ComparerType
	{
		Name,
		Level,
		Fanrong,
		Renshu,
		Mastername
	}
	
	private ComparerType type;
	
	public GuildComparerDown(ComparerType type)
	{
		this.type = type;
	}
	
	#region IComparer<GuildType> Members
	
	public int Compare (GuildType x, GuildType y)
	{
		switch(type)
		{
		case ComparerType.Name:
			return y.Name.CompareTo (x.Name);
		case ComparerType.Level:
			return y.Level.CompareTo (x.Level);
		case ComparerType.Fanrong:
			return y.Fanrong.CompareTo (x.Fanrong);
		case ComparerType.Renshu:
			return y.Renshu.CompareTo (x.Renshu);
		case ComparerType.Mastername:
			return y.Mastername.CompareTo (x.Mastername);
		}
		return y.Name.CompareTo (x.Name);
	}
	#endregion
}

/// <summary>
/// Mirror of GuildComparerDown that compares x to y, so the same Level 3 and 5 give -1 and 3 sorts
/// first. An unmatched type falls back to ascending by Name.
/// </summary>
public class GuildComparerUp : IComparer<GuildType>
{
	
	public enum ComparerType
	{
		Name,
		Level,
		Fanrong,
		Renshu,
		Mastername
	}
	
	private ComparerType type;
	
	public GuildComparerUp(ComparerType type)
	{
		this.type = type;
	}
	
	#region IComparer<GuildType> Members
	
	public int Compare (GuildType x, GuildType y)
	{
		switch(type)
		{
		case ComparerType.Name:
			return x.Name.CompareTo (y.Name);
		case ComparerType.Level:
			return x.Level.CompareTo (y.Level);
		case ComparerType.Fanrong:
			return x.Fanrong.CompareTo (y.Fanrong);
		case ComparerType.Renshu:
			return x.Renshu.CompareTo (y.Renshu);
		case ComparerType.Mastername:
			return x.Mastername.CompareTo (y.Mastername);
		}
		return x.Name.CompareTo (y.Name);
	}
	#endregion
}
