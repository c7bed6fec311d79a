/*
 * Drives the player's own guild panel. It reads the guild record cached in
 * Global.mInterClient.mGuildList and fills the info, wealth and notice labels. It also shows or
 * hides the leave, dissolve, level-up and level-down buttons according to the main character's
 * guild title. init must run first, because it supplies the loading mask and the notice-button
 * collider that later calls use. MyGuildSetData stores the record in interGuild, which the button
 * logic, attribute view, wealth refresh and level prompts all read. Guild-changing actions only
 * open a confirm window through MsgDispatch. The real request is sent in the callback, which first
 * rechecks guild membership and title.
 */
using UnityEngine;
using ZalvaNo;

public class MyGuild : MonoBehaviour 
{
    public GameObject  LevalGuildButton;
    public GameObject DissolveGuildGutton;
    public GameObject UpLevelGuildGutton;
    public GameObject DownLevelGuildGutton;
	// 公会说明板
	public UISprite    GuildNoteButtonSprite;
	public UIButton    GuildNoteButton;
	/// <summary>
	/// Fetched from GuildNoteButton in init. It is toggled together with the sprite, so the save
	/// button is clickable only while it shows button_1.
	/// </summary>
	private BoxCollider GuildNoteButtonCollider;
	public UILabel     mGuildDonateInput;
	public UILabel     mGuildName;
	public UILabel     mGuildLevel;
	public UILabel     mGuildJob;
	public UILabel	   mGuildNoticeInput;
	public UIInput     mGuildNoticeUIInput;
	public BoxCollider mGuildNoticeBox;

	public UILabel GuildTreasureLable;//公会财富
	public UILabel GuildUpLvMomeyLable;//公会升级需要财富
	public UILabel CurrentPhyicAtt; //当前公会物攻
	public UILabel CurrentMagicAtt; //当前公会魔攻
	public UILabel CurrentTaoistAtt;//当前公会道攻
	public UILabel NextPhyicAtt;    //下级公会物攻
	public UILabel NextMagicAtt;    //下级公会魔攻
	public UILabel NextTaoistAtt;  //下级公会道攻
	public UIWidget NextAttWidget;//公会属性页
	public UIWidget FullLevelWidget;//升级公会提示页 显示公会已满级
	
	/// <summary>
	/// Stays null until MyGuildSetData finds the guild in mGuildList. While it is null, the level
	/// buttons and both attribute widgets stay hidden.
	/// </summary>
	private InterMsg.InterGuild interGuild;//公会数据类


	// 公会信息面板
	public UILabel		mGuildCommander;
	public UILabel		mGuildNumb;
	public UILabel		mMap;
	public UILabel		mGuildProsperity;
	public UILabel		mGuildContribution;

    //捐赠界面
    public GameObject JuanPanel;
    //遮罩
    private GameObject loading;
    //捐赠界面开关0关闭1打开
    private int JuanPanelState;

    /// <summary>
    /// NGUI colour markup wrapped around the member counts by NumDecate and NumMaxDecate, which use
    /// the first and third constants.
    /// </summary>
    private const string NUM_COLOR = "[ffffff]";
    private const string NUM_MAX_COLOR = "[fcf476]";
    private const string COLOR_END = "[-]";

    private Guild mGuild;

    /// <summary>
    /// Notice text last taken from the server or saved here. NoticeInputChange compares the input
    /// with it to enable or disable the save button, and SaveNote restores it when a save is
    /// refused.
    /// </summary>
    private string mNote = string.Empty;

    /// <summary>
    /// Hides the donation panel so that it matches JuanPanelState's starting value of 0. It also
    /// hooks both press and release of the help button.
    /// </summary>
    private void Start()
    {
        JuanPanel.SetActive(false);
        UIEventListener.Get(HelpButton).onPress = Btn_InfoPress;
    }
    /// <summary>
    /// Must be called before MyGuildSetData or MyGuildResetData, because both hide the mask through
    /// the stored target. Calling UpdateButtonState here, before any record is loaded, keeps the
    /// level buttons hidden for every title.
    /// </summary>
    public void init(GameObject target, Guild guild)
    {
        loading = target;
        this.mGuild = guild;

        GuildNoteButtonCollider = GuildNoteButton.GetComponent<BoxCollider>();

        UpdateButtonState();
    }

    private void UpdateButtonState()
    {
        // The leader (1000) gets dissolve instead of leave, and the vice leader (200) gets leave;
        // both also get level buttons chosen from the record. Level 1 shows only level-up. A zero
        // upgrade cost counts as max level and shows only level-down. Any other level shows both:
        // for example, level 3 with a cost of 5000 shows both. The elder (103) and all other
        // titles see leave and no level buttons.
        switch (Global.mInterClient.mMainCharacter.mGuildTitle)
        {
            case 1000://会长
                LevalGuildButton.gameObject.SetActive(false);
                DissolveGuildGutton.gameObject.SetActive(true);

                    if (interGuild == null)
                    {
                        UpLevelGuildGutton.gameObject.SetActive(false);
                        DownLevelGuildGutton.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (interGuild.mLevel == 1)//公会初始等级显示升级按钮
                        {
                            UpLevelGuildGutton.gameObject.SetActive(true);
                            DownLevelGuildGutton.gameObject.SetActive(false);
                        }
                        else if (interGuild.guildLvUpMomey == 0)//满级后显示降级按钮
                        {
                            UpLevelGuildGutton.gameObject.SetActive(false);
                            DownLevelGuildGutton.gameObject.SetActive(true);
                        }
                        else//中间等级显示升降级按钮
                        {
                            UpLevelGuildGutton.gameObject.SetActive(true);
                            DownLevelGuildGutton.gameObject.SetActive(true);
                        }
                    }
                break;
            case 200://副会长
                LevalGuildButton.gameObject.SetActive(true);
                DissolveGuildGutton.gameObject.SetActive(false);

                    if (interGuild == null)
                    {
                        UpLevelGuildGutton.gameObject.SetActive(false);
                        DownLevelGuildGutton.gameObject.SetActive(false);
                    }
                    else
                    {
                        if (interGuild.mLevel == 1)//公会初始等级显示升级按钮
                        {
                            UpLevelGuildGutton.gameObject.SetActive(true);
                            DownLevelGuildGutton.gameObject.SetActive(false);
                        }
                        else if (interGuild.guildLvUpMomey == 0)//满级后显示降级按钮
                        {
                            UpLevelGuildGutton.gameObject.SetActive(false);
                            DownLevelGuildGutton.gameObject.SetActive(true);
                        }
                        else//中间等级显示升降级按钮
                        {
                            UpLevelGuildGutton.gameObject.SetActive(true);
                            DownLevelGuildGutton.gameObject.SetActive(true);
                        }    
                    }
                break;
            case 103://长老
                LevalGuildButton.gameObject.SetActive(true);
                DissolveGuildGutton.gameObject.SetActive(false);

                    if (interGuild == null)
                    {
                        UpLevelGuildGutton.gameObject.SetActive(false);
                        DownLevelGuildGutton.gameObject.SetActive(false);
                    }
                    else
                    {
                        UpLevelGuildGutton.gameObject.SetActive(false);
                        DownLevelGuildGutton.gameObject.SetActive(false);
                    }
                break;
            default: 
                LevalGuildButton.gameObject.SetActive(true);
                DissolveGuildGutton.gameObject.SetActive(false);
                UpLevelGuildGutton.gameObject.SetActive(false);
                DownLevelGuildGutton.gameObject.SetActive(false);
                break;
        }
    }

    /// <summary>
    /// An unknown name returns at once, leaving the mask and labels as they were. The notice input
    /// is overwritten only when the server notice differs from mNote, so text the player is typing
    /// survives refreshes that carry an unchanged notice.
    /// </summary>
    public void MyGuildSetData(string guildname)
    {
        if (!Global.mInterClient.mGuildList.ContainsKey(guildname))
        {
            return;
        }
        interGuild = Global.mInterClient.mGuildList[guildname];
        mGuildName.text = Global.RemoveAreaNumber(interGuild.mName);
        mGuildLevel.text = interGuild.mLevel.ToString();
        // Produces e.g. [ffffff]12[-]/[ffffff]40[-], which NGUI renders as 12/40.
        mGuildNumb.text = NumDecate(interGuild) + "/" + NumMaxDecate(interGuild);
        mGuildCommander.text = Global.ChangeAreaNumber(interGuild.mMasterName);
        mGuildProsperity.text = interGuild.mDonation.ToString();

        // Titles other than the four codes handled here leave the job label unchanged.
        if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)//会长
        {
            mGuildJob.text = "会长";
            mGuildJob.color = new Color(255f/255f,150f/255f,000f/255f);
        }
        else if (Global.mInterClient.mMainCharacter.mGuildTitle == 200)//副会长
        {
            mGuildJob.text = "副会长";
            mGuildJob.color = new Color(255f / 255f, 228f / 255f, 000f / 255f);
        }
        else if (Global.mInterClient.mMainCharacter.mGuildTitle == 103)//长老
        {
            mGuildJob.text = "长老";
            mGuildJob.color = new Color(255f / 255f, 228f / 255f, 000f / 255f);
        }
        else if (Global.mInterClient.mMainCharacter.mGuildTitle == 102)//会员
        {
            mGuildJob.text = "会员";
            mGuildJob.color = new Color(255f / 255f, 255f / 255f, 255f / 255f);
        }
        mGuildContribution.text = interGuild.mMydonation.ToString();

        GuildTreasureLable.text = interGuild.guildMomey.ToString();//公会财富
        GuildUpLvMomeyLable.text = interGuild.guildLvUpMomey.ToString();//公会升级所需财富

        // For plain members (102) the notice box collider is disabled, so the notice cannot be
        // focused for editing.
        if (Global.mInterClient.mMainCharacter.mGuildTitle == 102)
        {
            mGuildNoticeBox.enabled = false;
        }
        else
            mGuildNoticeBox.enabled = true;

        loading.SetActive(false);

        UpdateButtonState();

        if (!mNote.Equals(interGuild.mNotice))
        {
            mNote = interGuild.mNotice;
            mGuildNoticeInput.text = interGuild.mNotice;
            mGuildNoticeUIInput.value = interGuild.mNotice;
        }
        // Re-evaluates the save button against mNote, which may just have been updated above.
        NoticeInputChange();
    }

    /// <summary>
    /// Does nothing while GuildUtil reports a guild request in progress. The donation labels are
    /// read from the main character rather than the cached record. When the character has no guild
    /// name, every label falls back to a placeholder and the mask is hidden.
    /// </summary>
    public void MyGuildResetData(string guildname)
    {
        if (GuildUtil.IsInReqGuild())
            return;

        if (Global.mInterClient.mGuildList.ContainsKey(guildname))
        {
            mGuildProsperity.text = Global.mInterClient.mMainCharacter.GuildDonation.ToString();
            mGuildContribution.text = Global.mInterClient.mMainCharacter.MemberDonation.ToString();
        }
        if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
        {
            mGuildName.text = "未加入公会";
            mGuildLevel.text = "无";
            mGuildCommander.text = "无";
            mGuildNumb.text = "0/40";
            mGuildProsperity.text = "0";
            mGuildJob.text = "无";
            mGuildContribution.text = "0";
            mGuildNoticeUIInput.value = string.Empty;
            mGuildNoticeInput.text = string.Empty;
            loading.SetActive(false);
        }
        UpdateButtonState();
    }

    /// <summary>
    /// Reads only element 0 of curAttrInfo and nextAttrInfo and formats each pair as min-max; for
    /// example, mDC 10 and mDCMax 20 give 10-20. A null message changes nothing. When the cached
    /// upgrade cost is 0, the max-level notice replaces the next-level widget.
    /// </summary>
    public void UpdateGuildAttr(GuildMsg.Msg_S_C_Guild_Send_Attr dataAtt)
    {
        if (dataAtt != null)
        {
            CurrentPhyicAtt.text = dataAtt.curAttrInfo[0].mDC + "-" + dataAtt.curAttrInfo[0].mDCMax;
            CurrentMagicAtt.text = dataAtt.curAttrInfo[0].mMC + "-" + dataAtt.curAttrInfo[0].mMCMax;
            CurrentTaoistAtt.text = dataAtt.curAttrInfo[0].mSC + "-" + dataAtt.curAttrInfo[0].mSCMax;

            NextPhyicAtt.text = dataAtt.nextAttrInfo[0].mDC + "-" + dataAtt.nextAttrInfo[0].mDCMax;
            NextMagicAtt.text = dataAtt.nextAttrInfo[0].mMC + "-" + dataAtt.nextAttrInfo[0].mMCMax;
            NextTaoistAtt.text = dataAtt.nextAttrInfo[0].mSC + "-" + dataAtt.nextAttrInfo[0].mSCMax;
            if (interGuild == null)
            {
                NextAttWidget.gameObject.SetActive(false);
                FullLevelWidget.gameObject.SetActive(false);
            }
            else
            {
                if (interGuild.guildLvUpMomey == 0)
                {
                    NextAttWidget.gameObject.SetActive(false);
                    FullLevelWidget.gameObject.SetActive(true);
                }
                else
                {
                    NextAttWidget.gameObject.SetActive(true);
                    FullLevelWidget.gameObject.SetActive(false);
                }
            }
        }
    }

    /// <summary>
    /// Shows whatever guildMomey the cached record holds at the moment. It does nothing before
    /// MyGuildSetData has cached a record.
    /// </summary>
    public void UpdateMyGuildMemoy()
    {
        if (interGuild != null)
        {
            GuildTreasureLable.text = interGuild.guildMomey.ToString();
        }
    }

    public void GuildShop()
    {
        PlaySound();
        Global.mInterClient.ReqGuildShop(0);
    }


    /// <summary>
    /// 帮会捐卷界面
    /// </summary>
    public void Juan()
    {
        PlaySound();

        // JuanPanelState mirrors the panel's visibility, so each call flips it: 0 opens the panel
        // and stores 1, and any other value closes it and stores 0.
        if (JuanPanelState == 0)
        {
            JuanPanel.SetActive(true);
            JuanPanelState = 1;
        }
        else
        {
            JuanPanel.SetActive(false);
            JuanPanelState = 0;
        }
    }

    /// <summary>
    /// Notices over 126 characters are refused, and so is a save by a plain member (102). In both
    /// cases mNote is put back into the label and the input. Otherwise the notice is sent with an
    /// empty second argument.
    /// </summary>
    public void SaveNote()
    {
        PlaySound();

        if (mGuildNoticeInput.text.Length > 126)
        {
            Global.Alert("公告内容限63字以内,请重新输入");
            mGuildNoticeInput.text = mNote;
            mGuildNoticeUIInput.value = mNote;
            return;
        }

        if (Global.mInterClient.mMainCharacter.mGuildTitle == 102)
        {
            Global.Alert("权限不够,无法修改公会公告");
            mGuildNoticeInput.text = mNote;
            mGuildNoticeUIInput.value = mNote;
            return;
        }

            Global.mInterClient.SetGuildInfo(Global.mInterClient.mMainCharacter.mGuildName.ToString(), string.Empty,
                                             mGuildNoticeInput.text);
            

            // mNote takes the saved text only when the button was not already greyed.
            // NoticeInputChange keeps the button active while the text differs from mNote.
            if (GuildNoteButtonSprite.spriteName != "button_3")
            {
                GuildNoteButtonSprite.spriteName = "button_3";
                GuildNoteButtonCollider.enabled = false;
                mNote = mGuildNoticeInput.text;
            }
    }

    /// <summary>
    /// 退出公会
    /// </summary>
    public void QuiteGuild()
    {
        // Nothing is sent here; the confirm window later calls onConfirmQuiteGuild with the
        // player's answer.
        PlaySound();
        ConfirmWindowParam mParam = new ConfirmWindowParam();
        mParam.text = "[beb3a7]是否退出该公会？[-]";
        mParam.clickbutton = onConfirmQuiteGuild;
        MsgDispatch.SendMsg(MSG.MSG_CONFIRM_WINDOW, mParam);
    }

    /// <summary>
    /// 解散公会
    /// </summary>
    public void DissolveGuild()
    {
        PlaySound();

        ConfirmWindowParam mParam = new ConfirmWindowParam();
        mParam.text = "[beb3a7]是否解散该公会？[-]";
        mParam.clickbutton = onConfirmDissolveGuild;
        MsgDispatch.SendMsg(MSG.MSG_CONFIRM_WINDOW, mParam);
    }
    /// <summary>
    /// Acts only on a positive answer while the character still has a guild name, and refuses the
    /// leader (1000). The local guild name is cleared and the guild list opened only when init
    /// received a Guild; the departure alert shows either way.
    /// </summary>
    public void onConfirmQuiteGuild(bool result)
    {
        PlaySound();
        if (result)
        {
            if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
            {
                return ;
            }
            if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)//会长
            {
                Global.Alert("会长无法退出公会");
            }
            else
            {
                GuildUtil.LeaveGuild();
                if(mGuild != null)
                {
                    Global.mInterClient.mMainCharacter.mGuildName = string.Empty;
                    Global.OpenAFMenuWindow("公会列表");
                }
                Global.Alert("您已退出公会");
            }
        }
    }
    /// <summary>
    /// Only the leader (1000) may dissolve. After GuildUtil.DissolveGuild, the local guild name is
    /// cleared and the guild list window opened straight away, without waiting for any reply in
    /// this code.
    /// </summary>
    public void onConfirmDissolveGuild(bool result)
    {
        PlaySound();
        if (result)
        {
            if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
            {
                return;
            }
            if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)//会长
            {
                GuildUtil.DissolveGuild();
                Global.Alert("您已解散公会");
                Global.mInterClient.mMainCharacter.mGuildName = string.Empty;
                Global.OpenAFMenuWindow("公会列表");

            }
            else
            {
                Global.Alert("会长才能解散公会");
            }
        }
    }

    /// <summary>
    /// 捐钱
    /// </summary>
    public void DonateCoin()
    {
        PlaySound();
        int donateCoin = 0;
        // Text that does not parse as an int, including empty text, only raises an alert, and no
        // request is sent.
        if (int.TryParse(mGuildDonateInput.text, out donateCoin))
        {
            GuildUtil.ReqGuildDonate(donateCoin);
        }
        else
        {
            Global.Alert("请输入有效数字！");
        }
    }
    /// <summary>
    /// Keeps the save button in one of two states: button_3 with the collider off, or button_1 with
    /// the collider on. Unchanged text, or any edit by a plain member (102), gives the disabled
    /// state. Each branch checks the sprite name first, so repeated calls don't reassign it.
    /// </summary>
    public void NoticeInputChange()
    {
        if (mNote.Equals(mGuildNoticeInput.text))
        {
            if (GuildNoteButtonSprite.spriteName != "button_3")
            {
                GuildNoteButtonSprite.spriteName = "button_3";
                GuildNoteButtonCollider.enabled = false;
            }
        }
        else
        {
            if (Global.mInterClient.mMainCharacter.mGuildTitle == 102)
            {
                if (GuildNoteButtonSprite.spriteName != "button_3")
                {
                    GuildNoteButtonSprite.spriteName = "button_3";
                    GuildNoteButtonCollider.enabled = false;
                }
            }
            else
            {
                if (GuildNoteButtonSprite.spriteName != "button_1")
                {
                    GuildNoteButtonSprite.spriteName = "button_1";
                    GuildNoteButtonCollider.enabled = true;
                }
            }
        }
    }

    /// <summary>
    /// 升级公会
    /// </summary>
    public void UpLevelGuild()
    {
        PlaySound();

        ConfirmWindowParam mParam = new ConfirmWindowParam();
        // Builds the prompt from the cached record; for example, a cost of 5000 at level 2 asks
        // whether to spend 5000 to reach level 3.
        mParam.text = string.Format("是否消耗[ffff00]{0}[-]公会财富将公会提升至[00ff00]{1}级[-]？", interGuild.guildLvUpMomey, interGuild.mLevel + 1);
        mParam.clickbutton = onConfirmUpLevelGuild;
        MsgDispatch.SendMsg(MSG.MSG_CONFIRM_WINDOW, mParam);
    }
    public void DownLevelGuild()
    {
        PlaySound();

        ConfirmWindowParam mParam = new ConfirmWindowParam();
        // For example, level 4 asks about dropping to level 3. No wealth is shown, matching the
        // help text, which says lowering the level costs nothing.
        mParam.text = string.Format("是否该公会降至[00ff00]{0}级[-]？", interGuild.mLevel - 1);
        mParam.clickbutton = onConfirmDownLevelGuild;
        MsgDispatch.SendMsg(MSG.MSG_CONFIRM_WINDOW, mParam);
    }

    /// <summary>
    /// Sends the request only for the leader or vice leader (1000 or 200); everyone else gets an
    /// alert instead.
    /// </summary>
    void onConfirmUpLevelGuild(bool result)
    {
        PlaySound();
        if (result)
        {
            if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
            {
                return;
            }
            if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000 || Global.mInterClient.mMainCharacter.mGuildTitle == 200)
            {
                GuildUtil.UpLevelGuild();
            }
            else
            {
                Global.Alert("会长或副会长才能升级公会");
            }
        }
    }
    void onConfirmDownLevelGuild(bool result)
    {
        PlaySound();
        if (result)
        {
            if (string.IsNullOrEmpty(Global.mInterClient.mMainCharacter.mGuildName))
            {
                return;
            }
            if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000 || Global.mInterClient.mMainCharacter.mGuildTitle == 200)
            {
                GuildUtil.DownLevelGuild();
            }
            else
            {
                Global.Alert("会长或副会长才能降级公会");
            }
        }
    }

	public GameObject HelpButton;

    /// <summary>
    /// A press shows the help popup and a release closes it, so the text stays visible only while
    /// the button is held.
    /// </summary>
    public void Btn_InfoPress(GameObject g, bool State)
    {
        if (State)
        {
            PubHelp.Instance.ShowHelp("公会说明", "1.公会升级后公会属性效果增强；\n2.公会升级后容纳人数减少；\n3.公会升级需消耗公会财富，降级不需要消耗公会财富；\n4.连续14天无公会成员在线，公会自动解散；\n5.会长可提拔会员职位，[00ff00]副会长[-]和[00ff00]长老[-]都可以收人和拒绝收人，[00ff00]副会长可以踢人[-]。", 150, "Default", 792, 412, 1.0f);
           Global.OpenCloseSound();
        }
        else
            PubHelp.Instance.Close();
    }


    public void Cancel()
    {
        PlaySound();
    }

    /// <summary>
    /// Most of the panel's click handlers call this first, so they share one open/close sound.
    /// </summary>
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
	
	string NumDecate( InterMsg.InterGuild iguild )
	{
		return (NUM_COLOR + iguild.mMemberNumber.ToString() + COLOR_END);
	}

    string NumMaxDecate(InterMsg.InterGuild iguild)
    {
        return (NUM_COLOR + iguild.Member_Max.ToString() + COLOR_END);
    }

    /// <summary>
    /// 捐赠金币
    /// </summary>
    public void GiveGold()
    {
        // The three donation buttons differ only in the code passed to Donate: 2 here, and 0 and 1
        // in the two methods below.
        PlaySound();

        Global.mInterClient.Donate(2);
    }
    public void GiveVcion1()
    {
        PlaySound();

        Global.mInterClient.Donate(0);
    }

    public void GiveVcion2()
    {
        PlaySound();

        Global.mInterClient.Donate(1);
    }
}
