/*
 * Drives the main screen's bottom-right button group: a switch slides several panels between a
 * shown and a hidden layout with DOTween, the menu buttons open "afmenu" windows after a
 * function-unlock check, and a hold-to-talk sprite records voice chat. Dispatcher messages hide
 * the buttons on the messages handled by OnBackLogin and OnBackSelectChar, update button states
 * through FunctionHandler, and restart an idle timer through OnMouseEvent. Shown/hidden state
 * lives in nowShowButton, with isSwitching locking out new switches while a slide plays. Voice
 * recording state is shared by isPress and isRecord across the press, drag and release callbacks.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using ZalvaNo;

/// <summary>
/// 主界面右下角的按钮
/// </summary>
public class DownController : MonoBehaviour
{
    /// <summary>
    /// Points at the first instance whose Awake ran; later instances do not overwrite it.
    /// </summary>
    public static DownController Instance;

    public GameObject joystickOffset;

    public GameObject newFunctionPanel;

    public GameObject littleChatPanel;

    public GameObject objHook;

    //除切换按钮外所有按钮
    public GameObject buttons;

    public GameObject rightDownPanel;

    //某些界面没有加载的时候隐藏相关按钮
    public List<DownCenterButton> buttonList;

    /// <summary>
    /// Needs at least eight entries, because Awake binds indices 0 to 7 to notice keys.
    /// </summary>
    public List<GameObject> RedPoints;

    /// <summary>
    /// True while the panels are at, or sliding toward, their shown positions; ShowButtons updates
    /// it before the tweens finish.
    /// </summary>
    [HideInInspector]
    public bool nowShowButton = false;

    /// <summary>
    /// Set by ShowButtons and cleared 0.6 s later, matching the tween length, so a switch cannot
    /// start mid-slide.
    /// </summary>
    bool isSwitching = false;

    #region 语音变换按钮
    //语音模式按钮
    public GameObject ChatingModePanel;
    //语音模式Sprite 
    public UISprite CurrentVoiceSprite;
    //语音模式Lable
    public UILabel CurrentVoiceLable;

    private ChatVoiceSystem ctVoiceSys;
    #endregion

    public GameObject ChatRedpoint;

    void Awake()
    {
        // Only the first instance claims the static slot.
        if (Instance == null)
        {
            Instance = this;
        }

        MsgDispatch.AddListener((object)32857, OnBackLogin);
        MsgDispatch.AddListener((object)32858, OnBackSelectChar);
        MsgDispatch.AddListener((object)33063, FunctionHandler);
        MsgDispatch.AddListener((object)32897, OnMouseEvent);

        UIMsgReceive.instance.mNoticeSystem.Register("头像/角色", RedPoints[0]);
        UIMsgReceive.instance.mNoticeSystem.Register("头像/神器", RedPoints[1]);
        UIMsgReceive.instance.mNoticeSystem.Register("头像/公会", RedPoints[2]);
        UIMsgReceive.instance.mNoticeSystem.Register("头像/成就", RedPoints[3]);
        UIMsgReceive.instance.mNoticeSystem.Register("头像/邮件", RedPoints[4]);
        UIMsgReceive.instance.mNoticeSystem.Register("背包", RedPoints[5]);
        UIMsgReceive.instance.mNoticeSystem.Register("头像/翅膀", RedPoints[6]);
        UIMsgReceive.instance.mNoticeSystem.Register("头像/坐骑", RedPoints[7]);

        // The voice sprite uses press and drag callbacks rather than a click, so one touch can
        // start recording, be dragged to cancel, and be released to send.
        UIEventListener.Get(CurrentVoiceSprite.gameObject).onPress = onPressVoiceButton;
        UIEventListener.Get(CurrentVoiceSprite.gameObject).onDragStart = onDragStartVoiceButton;
        UIEventListener.Get(CurrentVoiceSprite.gameObject).onDrag = onDragVoiceButton;
        Global.uiMsgReceive.mNoticeSystem.Register("私聊1", ChatRedpoint);
    }

    void OnDestroy()
    {
        // Cancels the same notice keys Awake registered, including "私聊1".
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/角色");
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/神器");
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/公会");
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/成就");
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/邮件");
        Global.uiMsgReceive.mNoticeSystem.Cancel("背包");
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/翅膀");
        Global.uiMsgReceive.mNoticeSystem.Cancel("头像/坐骑");
        Global.uiMsgReceive.mNoticeSystem.Cancel("私聊1");

        // Removes the dispatcher handlers so no message reaches this component after it is
        // destroyed.
        MsgDispatch.RemoveListener((object)32857, OnBackLogin);
        MsgDispatch.RemoveListener((object)32858, OnBackSelectChar);
        MsgDispatch.RemoveListener((object)33063, FunctionHandler);
        MsgDispatch.RemoveListener((object)32897, OnMouseEvent);
    }

    void OnDisable()
    {
        // Disabling the object stops its coroutines, so DelayToResetSwitching would never clear
        // the flag; without this reset, ShowButtons would stay locked after re-enabling.
        isSwitching = false;
    }

    void Start()
    {
        this.InitButton();
        // Must run before the first voice press, as PressCurrentVoiceButton and
        // ReleaseCurrentVoiceButton call through this field.
        this.ctVoiceSys = ChatVoiceSystem.mInstance;

    }

    private void OnBackLogin(object param)
    {
        ShowButtons(false);
    }

    private void OnBackSelectChar(object param)
    {
        ShowButtons(false);
    }

    void InitButton()
    {
        // buttonList needs at least 15 entries; index 12 is not initialised here, and
        // FunctionHandler uses index 13 for "邮件".
        buttonList[0].Init("角色");
        buttonList[1].Init("技能");
        buttonList[2].Init("翅膀");
        buttonList[3].Init("坐骑");
        buttonList[4].Init("锻造");
        buttonList[5].Init("社交");
        buttonList[6].Init("公会");
        buttonList[7].Init("排行榜");
        buttonList[8].Init("背包");
        buttonList[9].Init("设置");
        buttonList[10].Init("神器");
        buttonList[11].Init("成就");
        buttonList[14].Init("拍卖行");
    }

    public void SwitchButtons()
    {
        ShowButtons(!nowShowButton);
    }
    public void ShowButtons(bool isShow)
    {
        // StartCoroutine cannot run on an inactive object, so a hide request snaps the panels to
        // their hidden positions instead; a show request is ignored, and nowShowButton is left
        // unchanged either way.
        if (!this.gameObject.activeInHierarchy)
        {
            if (isShow == false)
                QuickReset();
            return;
        }
        //设置目标状态一样就不切换了
        if (isShow == nowShowButton)
        {
            return;
        }

        if (isSwitching)
        {
            return;
        }

        isSwitching = true;

        StartCoroutine(DelayToResetSwitching());
        nowShowButton = isShow;

        // Example: with nowShowButton false, SwitchButtons calls ShowButtons(true) and
        // joystickOffset slides to local (0, 50, 0) over 0.6 s with an OutBack overshoot.
        if (isShow)
        {
            PlayiTweenOutBack(joystickOffset, new Vector3(0, 50, 0));
            PlayiTweenOutBack(newFunctionPanel, new Vector3(3, -42, 0));
            PlayiTweenOutBack(buttons, new Vector3(0, 0, 0));
            PlayiTweenOutBack(rightDownPanel, new Vector3(400, -40, 0));
            PlayiTweenOutBack(littleChatPanel, new Vector3(24, 204, 0));
        }
        else
        {
            PlayiTweenInBack(joystickOffset, new Vector3(0, 0, 0));
            PlayiTweenInBack(newFunctionPanel, new Vector3(3, -129, 0));
            PlayiTweenInBack(buttons, new Vector3(0, -110, 0));
            PlayiTweenInBack(rightDownPanel, new Vector3(-13, -40, 0));
            PlayiTweenInBack(littleChatPanel, new Vector3(24, 116, 0));
        }
    }
    private void QuickReset()
    {
        TransformUtil.SetXY(joystickOffset.transform, 0, 0);
        TransformUtil.SetXY(newFunctionPanel.transform, 3, -129);
        TransformUtil.SetXY(buttons.transform, 0, -110);
        TransformUtil.SetXY(rightDownPanel.transform, -13, -40);
        TransformUtil.SetXY(littleChatPanel.transform, 24, 116);
        // Also forces the small chat panel active, which the animated hide does not do.
        littleChatPanel.SetActive(true);
    }
    void PlayiTweenOutBack(GameObject obj, Vector3 position)
    {
        // Moves in local space, so targets are relative to each panel's parent; OutBack overshoots
        // the target and then settles back.
        Tweener tweener = obj.transform.DOLocalMove(position, 0.6f);
        tweener.SetEase(Ease.OutBack);
    }

    void PlayiTweenInBack(GameObject obj, Vector3 position)
    {
        // InBack pulls slightly backward before accelerating to the target.
        Tweener tweener = obj.transform.DOLocalMove(position, 0.6f);
        tweener.SetEase(Ease.InBack);
    }



    IEnumerator DelayToResetSwitching()
    {
        // Same 0.6 s as both tween helpers; changing one without the other lets a switch start
        // mid-slide or locks it longer than needed.
        yield return new WaitForSeconds(0.6f);
        isSwitching = false;
    }

    public void OnJueSe()
    {
        // The sound plays whether or not the check passes; with the default alert argument, a
        // failed check lets FunctionManager show its own notice.
        if (this.CheckLevel("角色", true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("属性", null, null));
        }
        Global.OpenCloseSound();
    }
    public void OnJiNeng()
    {
        // Opens with no unlock check, as OnBeiBao does.
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("技能", null, null));
        Global.OpenCloseSound();
    }
    public void OnBeiBao()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("背包", null, null));
        SoundMgr.Instance.PlaySound(SoundLayer.UI, "InventoryOpen", 1, 0.2f, false);
    }
    public void OnChiBang()
    {
        if (this.CheckLevel("翅膀",true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("翅膀升阶", null, null));
        }
        SoundMgr.Instance.PlaySound(SoundLayer.UI, "interface", 1, 0.2f, false);
    }
    public void OnZuoQi()
    {
        if (this.CheckLevel("坐骑",true))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("坐骑", null, null));
        }
        Global.OpenCloseSound();
    }
    public void OnDuanZao()
    {
        if (this.CheckLevel("锻造"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("强化", null, null));
        }
        SoundMgr.Instance.PlaySound(SoundLayer.UI, "hammer", 1, 0.2f, false);
    }
    public void OnShenLu()
    {
        if (this.CheckLevel("神器"))
        {
            // Unlike the other buttons, this passes two extra values into the window message.
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("神器", null, "神符", "menu_shenqisystem"));
        }
        Global.OpenCloseSound();
    }
    public void OnLiaoTian()
    {
        if (this.CheckLevel("社交"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("好友", null, null));
        }
        Global.OpenCloseSound();
    }
    public void OnGongHui()
    {
        if (this.CheckLevel("公会"))
        {
            // The same button leads to a different window depending on guild membership.
            if (GuildUtil.IsInGuild())
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会信息", null, null));
            else
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会列表", null, null));
        }
        Global.OpenCloseSound();
    }
    public void OnPaiHang()
    {
        // The only menu handler here that plays no sound.
        if (this.CheckLevel("排行榜"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("等级榜", null, null));
        }

    }
    public void OnChengJiu()
    {
        if (this.CheckLevel("成就"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("成就", null, null));
        }
        Global.OpenCloseSound();
    }

    public void OpenSetting()
    {
        if (this.CheckLevel("设置"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("设置", null, null));
        }
        Global.OpenCloseSound();
    }
    public void OpenMail()
    {
        if (this.CheckLevel("邮件"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("Email", null, null));
        }
        Global.OpenCloseSound();
    }

    #region 聊天按钮

    public void OpenChat()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, null));
        Global.OpenCloseSound();
    }

    public void OpenChatingModePanel()
    {
        bool a = this.ChatingModePanel.activeSelf;

        this.ChatingModePanel.SetActive(!a);
    }

    public void SelectGuildVoice()
    {
        this.CurrentVoiceLable.text = "公会";
        // Both chat-style globals get the same value: 3 here, 2 for team and 4 for world.
        Global.curMainChatStyle = Global.currenChatStyle = 3;
        this.ChatingModePanel.SetActive(false);
    }
    public void SelectTeamVoice()
    {
        this.CurrentVoiceLable.text = "组队";
        Global.curMainChatStyle = Global.currenChatStyle = 2;
        this.ChatingModePanel.SetActive(false);
    }
    public void SelectWorldVoice()
    {
        this.CurrentVoiceLable.text = "世界";
        Global.curMainChatStyle = Global.currenChatStyle = 4;
        this.ChatingModePanel.SetActive(false);
    }
    #endregion

    #region 拍卖行
    public void ClickAuctionHouseButton()
    {
        if ( this.CheckLevel("拍卖行"))
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("购买", null, null));
        }
    }
    #endregion

    #region 语音系统

    void onPressVoiceButton(GameObject g, bool State)
    {
        if (State)
        {
            this.PressCurrentVoiceButton();
        }
        else
        {
            this.ReleaseCurrentVoiceButton();
        }
    }

    Vector2 DragStartPos;
    void onDragStartVoiceButton(GameObject g)
    {
        // Adds 120 pixels to the starting touch height; this raised line is the cancel threshold.
        this.DragStartPos = UnityEngine.Input.GetTouch(0).position;
        DragStartPos.y += 120;
    }

    Vector3 InputVec;
    void onDragVoiceButton(GameObject g, Vector2 delta)
    {
        this.InputVec = UnityEngine.Input.GetTouch(0).position;

        // The position is recorded before these checks, so InputVec stays current even when no
        // cancel can happen.
        if (this.isPress == false)
        {
            //按键松开了，直接取消
            return;
        }

        if (this.isRecord == false)
        {
            //正在倒数或者倒数结束，取消无效
            return;
        }
        // Example: a drag that starts at y = 300 sets the threshold to 420; moving the touch to y
        // = 430 cancels the recording.
        if (this.InputVec.y > DragStartPos.y)
        {
            Global.Alert("取消录制！");
            Debug.Log("取消录制！");
            // Cleared before the release call so ReleaseCurrentVoiceButton stops the recording
            // without sending it; isPress is then false, so the later finger-up release does
            // nothing.
            this.isRecord = false;
            ReleaseCurrentVoiceButton();
        }
    }

    bool isRecord = false;
    bool isPress = false;
    public void PressCurrentVoiceButton()
    {
        // Bails out before any state changes, so a refused press leaves isPress false and the
        // matching release is ignored.
        if (ChatVoiceSystem.mInstance.CheckCanSendVoideMsg() == false)
        {
            return;
        }
        // Guards against starting a second recording while one is held.
        if (this.isPress == true)
        {
            return;
        }
        this.isPress = true;
        this.isRecord = true;
        if (AfSettings.IsMusicOn == true)
        {
            // Music and effects are muted during recording only if the settings have them on; the
            // settings flags themselves are not changed.
            SoundMgr.Instance.SetSoundStatus(SoundType.Music, false);
        }
        if (AfSettings.IsSoundEffectOn == true)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.SoundEffect, false);
        }

        this.ctVoiceSys.Click_StartRecord(null);
    }
    public void ReleaseCurrentVoiceButton()
    {
        // Handles both the finger-up callback and a drag cancel, and the guard makes the second of
        // the two a no-op.
        if (this.isPress == false)
        {
            return;
        }
        this.isPress = false;
        if (this.isRecord == false)
        {
            Debug.Log("停止录音，不发送语音");
            this.ctVoiceSys.Click_StopRecord(false);
        }
        else
        {
            Debug.Log("停止录音，发送语音");
            this.ctVoiceSys.Click_StopRecord(true);
        }

        // Only the sounds that the settings have on are turned back on, restoring what
        // PressCurrentVoiceButton muted.
        if (AfSettings.IsMusicOn == true)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.Music, AfSettings.IsMusicOn);
        }
        if (AfSettings.IsSoundEffectOn == true)
        {
            SoundMgr.Instance.SetSoundStatus(SoundType.SoundEffect, AfSettings.IsSoundEffectOn);
        }
    }

    #endregion
    private bool CheckLevel(string typeName, bool alert = true)
    {
        // Returns false with no alert when there is no client or main character yet.
        if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null)
        {
            return false;
        }

        return FunctionManager.Instance.CheckActive(typeName, alert);
    }
    private void FunctionHandler(object param)
    {
        // The payload must be a FunctionManager.Fun.
        FunctionManager.Fun fun = (FunctionManager.Fun)param;

        // Maps a function name to its buttonList slot; names with no case, such as "背包" or "技能",
        // keep -1 and change no button. Example: "邮件" maps to slot 13.
        int index = -1;
        switch (fun.name)
        {
            case "角色":
                index = 0;
                break;
            case "公会":
                index = 6;
                break;
            case "锻造":
                index = 4;
                break;
            case "翅膀":
                index = 2;
                break;
            case "坐骑":
                index = 3;
                break;
            case "设置":
                index = 9;
                break;
            case "神器":
                index = 10;
                break;
            case "邮件":
                index = 13;
                break;
            case "社交":
                index = 5;
                break;
            case "排行榜":
                index = 7;
                break;
            case "成就":
                index = 11;
                break;
            case "拍卖行":
                index = 14;
                break;
        }
        if (index != -1)
        {
            buttonList[index].SetState(fun.active, fun.openLevel);
        }
    }

    private void OnMouseEvent(object param)
    {
        // Restarts a 10 s countdown on each such message, so ResetShowButtonsState only fires
        // after 10 s with none.
        if (base.IsInvoking("ResetShowButtonsState"))
        {
            CancelInvoke("ResetShowButtonsState");
        }

        // The target method is invoked by its string name, so renaming ResetShowButtonsState stops
        // this timer from reaching it.
        base.Invoke("ResetShowButtonsState", 10.0f);
    }

    private void ResetShowButtonsState()
    {
        // A hide through ShowButtons, which is skipped if a switch is still in progress or the
        // buttons are already hidden.
        ShowButtons(false);
    }
}//Class_End
