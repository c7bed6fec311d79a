/*
 * Shows a portrait panel for the current attack target or a selected player, and closes it when
 * that target goes away. Update polls the shared map ghost table under a lock on every frame. It
 * closes the panel when the target is missing or dead, refreshes HP and MP while an id is held,
 * and applies any pending show or hide request. CheckMonster then reloads the panel for monster
 * targets. The same panel also offers social actions, such as friend, blacklist, trade, team and
 * guild, keyed by the stored name, and it handles incoming trade requests through a confirm
 * window.
 */
using ZalvaNo;
using UnityEngine;
using InterMsg;

public class OtherPlayerStatus : MonoBehaviour
{
    public GameObject PortraitPanel;
    public GameObject OtherButtonPanel;
    public GameObject InviteJoinGuildButton;
    public OtherSelectPlayerInfo SelectPlayerInfo;
    public OtherSelectMonsterInfo SelectMonsterInfo;
    public UILabel SelectRoleName;
    public UIGrid Grid;

    /// <summary>
    /// Arms outside-click closing of the operation button panel: the first left mouse-up after the
    /// panel opens only sets it, and a later mouse-up closes the panel.
    /// </summary>
    private bool ModePanelOver = false;
    /// <summary>
    /// Id of the shown object, used both as a display-layer id and, as a string, as the key into
    /// mGhosts; 0 means no object is held, and that stops the per-frame HP refresh.
    /// </summary>
    private uint saveId = 0;
    private string objName;
    /// <summary>
    /// ShowPlayer is a pending request that Update consumes once; ShowPlayerIn tells it whether to
    /// show (true) or hide (false) the portrait.
    /// </summary>
    private bool ShowPlayer;
    private bool ShowPlayerIn;
    /// <summary>
    /// Name from the trade request being answered; it is kept after acceptance and cleared on
    /// refusal.
    /// </summary>
    private string saveName = string.Empty;
    /// <summary>
    /// Trade requester name waiting to be shown; empty means there is nothing pending.
    /// </summary>
    private string mWaitingTransaction = string.Empty;
    /// <summary>
    /// Entity type of the loaded object, which picks the sub-panel that UpdateInfo refreshes.
    /// </summary>
    private int mObjectType = 0;

    void Awake()
    {
        PortraitPanel.transform.localPosition = new Vector3(-228f, 13f, 0f);
    }

    void OnEnable()
    {
        // Mouse events are only handled while this component is enabled, which keeps them paired
        // with the OnDisable removal.
        ZalvaNo.MsgDispatch.AddListener((int)(AppMsgName.UI.AM_MOUSE_EVENT), OnMouseEvent);
    }

    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener((int)(AppMsgName.UI.AM_MOUSE_EVENT), OnMouseEvent);
    }

    void Update()
    {
        // Auto-close: while the portrait is open, a target that has left mGhosts, a cleared
        // AttackTarget, or HP at or below 0 all hide it.
        if (PortraitPanel.activeSelf == true && ShowPlayerIn == true)
        {
            if (DisplayMap.mTarget != null && Global.mInterClient != null && Global.mInterClient.mMap != null)
            {
                lock (Global.mInterClient.mMap.mGhosts)
                {
                    string tempSaveId = saveId.ToString();
                    if (Global.mInterClient.mMap.mGhosts.ContainsKey(tempSaveId) == false || DisplayMap.mTarget.AttackTarget == null)
                    {
                        OpenOtherPlayer(false);
                    }
                    else if (Global.mInterClient.mMap.mGhosts[tempSaveId].mHp <= 0)
                    {
                        OpenOtherPlayer(false);
                    }
                }
            }
        }

        //*****显示玩家的pk数据
        if (saveId != 0 && Global.mInterClient != null && Global.mInterClient.mMap != null && Global.mInterClient.mMap.mGhosts != null)
        {
            // Refreshes the bars every frame from both the display object and the network ghost;
            // if either is missing, the labels keep their last values.
            DisplayObjectPlayer ghost = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(saveId);
            lock (Global.mInterClient.mMap.mGhosts)
            {
                if (ghost != null && Global.mInterClient.mMap.mGhosts.ContainsKey(saveId.ToString()) == true)
                {
                    UpdateInfo(ghost, Global.mInterClient.mMap.mGhosts[saveId.ToString()]);
                }
            }
        }

        // Applies the pending request. Hiding also puts the minimap panel back when ShowRightTop
        // is set, and then resets ShowPlayerIn to true so the auto-close check above works again
        // on the next open.
        if (ShowPlayer == true)
        {
            if (ShowPlayerIn == true)
            {
                PortraitPanel.SetActive(true);
                ShowPlayer = false;
            }
            else
            {
                PortraitPanel.SetActive(false);
                if (UIMsgReceive.instance.littleMap.ShowRightTop)
                {
                    UIMsgReceive.instance.littleMap.PickUpMapPanel(true);
                }
                ShowPlayer = false;
                ShowPlayerIn = true;
            }
        }

        // Runs after the pending request has been applied, so a monster target can reopen the
        // panel in the same frame.
        CheckMonster();
    }
    /// <summary>
    /// Keeps the panel in step with a monster or monster-NPC attack target. Other target types
    /// return at once, and with no target nothing happens. A reload is tried only when the target
    /// id changed or the panel is hidden.
    /// </summary>
    private void CheckMonster()
    {
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null)
        {
            if (DisplayMap.mTarget.AttackTarget.mObjectType == (int)AppMsgName.Entity.ET_MONSTER
                || DisplayMap.mTarget.AttackTarget.mObjectType == (int)AppMsgName.Entity.ET_MONSTER_NPC)
            {
            }
            else
            {
                return;
            }
        }
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.AttackTarget != null)
        {
            uint tempSaveId = DisplayMap.mTarget.AttackTarget.mParam;
            if (saveId != tempSaveId || PortraitPanel.activeSelf == false)
            {
                if (Global.mInterClient != null && Global.mInterClient.mMap != null)
                {
                    lock (Global.mInterClient.mMap.mGhosts)//只针对怪物挂数据
                    {
                        if (Global.mInterClient.mMap.mGhosts.ContainsKey(tempSaveId.ToString()) == true)
                        {
                            InterGhost lGhost = Global.mInterClient.mMap.mGhosts[tempSaveId.ToString()];
                            if (lGhost != null)
                            {
                                // Loads only while the monster is standing. In any other action
                                // state an open panel is closed, so a moving or attacking monster
                                // is not shown.
                                if (lGhost.mClientDoAction == (sbyte)(AppMsgName.Action.AN_STAND))
                                {
                                    loadMsg(tempSaveId);
                                }
                                else if (PortraitPanel.activeSelf == true)
                                {
                                    OpenOtherPlayer(false);
                                    if (UIMsgReceive.instance.littleMap.ShowRightTop == false)
                                    {
                                        UIMsgReceive.instance.littleMap.PickUpMapPanel(false);
                                    }
                                }
                            }
                        }
                    }

                }
            }
        }
    }

    /// <summary>
    /// Fills the panel for object id. It needs the object both in the mid display layer and in
    /// mGhosts. Monsters must be standing; players always load; any other type returns without
    /// opening the panel. Example: asking again for the id already shown while the panel is open
    /// does nothing.
    /// </summary>
    public void loadMsg(uint id)
    {
        if (id == saveId && PortraitPanel.activeSelf == true)
        {
            return;
        }
        //取出target对应的精灵
        DisplayObjectPlayer ghost = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(id);

        lock (Global.mInterClient.mMap.mGhosts)
        {
            // Both lookups must succeed, because the sub-panels read HP from the display object
            // and MP and name from the ghost.
            if (ghost == null || Global.mInterClient.mMap.mGhosts.ContainsKey(id.ToString()) == false)
            {
                return;
            }
        }
        saveId = id;

        InterMsg.InterGhost interGhost = Global.mInterClient.mMap.mGhosts[id.ToString()];
        mObjectType = ghost.mObjectType;

        if (mObjectType == (int)(AppMsgName.Entity.ET_MONSTER))///怪物信息
        {
            if (interGhost.mClientDoAction != ((sbyte)(AppMsgName.Action.AN_STAND)))
            {
                return;
            }

            SelectPlayerInfo.gameObject.SetActive(false);
            SelectMonsterInfo.gameObject.SetActive(true);

            SelectMonsterInfo.InitInfo(ghost, interGhost);

            // Monsters keep no name, so the name-based buttons further down have nothing to act on
            // for them.
            objName = string.Empty;
        }
        else if (ghost.mObjectType == (int)(AppMsgName.Entity.ET_PLAYER))///玩家信息
        {
            SelectPlayerInfo.gameObject.SetActive(true);
            SelectMonsterInfo.gameObject.SetActive(false);

            SelectPlayerInfo.InitInfo(ghost, interGhost);

            objName = interGhost.mName;
        }
        else
        {
            return;
        }

        SelectRoleName.text = Global.ChangeAreaNumber(objName);

        // removeData is only read on the hide path.
        OpenOtherPlayer(true, true);
    }

    /// <summary>
    /// Shows the panel at once and also queues a show for Update. Hiding only queues the request
    /// and closes the button panel; with removeData it also drops saveId and objName, which stops
    /// the per-frame refresh.
    /// </summary>
    public void OpenOtherPlayer(bool status, bool removeData = true)
    {
        if (status == true)
        {
            PortraitPanel.SetActive(true);
            if (UIMsgReceive.instance.littleMap.ShowRightTop)
            {
                UIMsgReceive.instance.littleMap.PickUpMapPanel(false);
            }
            ShowPlayer = true;
            ShowPlayerIn = true;
        }
        else
        {
            SetOperationPanelActive(false);
            ShowPlayer = true;
            ShowPlayerIn = false;
            if (removeData == true)
            {
                saveId = 0;
                objName = string.Empty;
            }
        }
    }

    private void UpdateInfo(DisplayObjectPlayer player, InterGhost interGhost)
    {
        if (mObjectType == (int)(AppMsgName.Entity.ET_MONSTER))
        {
            SelectMonsterInfo.UpdateHpMp(player, interGhost);
        }
        else if (mObjectType == (int)(AppMsgName.Entity.ET_PLAYER))
        {
            SelectPlayerInfo.UpdateHpMp(player, interGhost);
        }
    }

    /// <summary>
    /// Toggles the action buttons. When opening them, the guild invite button appears only if the
    /// main character's guild title is numerically above GT_GROUP_MANAGER. repositionNow makes the
    /// grid lay out the visible buttons again after a toggle.
    /// </summary>
    private void SetOperationPanelActive(bool isActive)
    {
        OtherButtonPanel.SetActive(isActive);
        if (isActive)
        {
            if (Global.mInterClient.mMainCharacter.mGuildTitle > (int)AppMsgName.Guild_Title_Type.GT_GROUP_MANAGER)
            {
                InviteJoinGuildButton.gameObject.SetActive(true);
            }
            else
            {
                InviteJoinGuildButton.gameObject.SetActive(false);
            }
        }
        Grid.repositionNow = true;
    }

    /// <summary>
    /// 暂存下发的交易请求
    /// </summary>
    /// <param name="str_name"></param>
    public void SaveTransactionLis(string str_name)
    {
        mWaitingTransaction = str_name;
    }

    /// <summary>
    /// Opens the confirm window for the stored request only once: the name moves into saveName and
    /// the pending slot is cleared, so a second call shows nothing until SaveTransactionLis stores
    /// a new request.
    /// </summary>
    public void ShowConfirmPanel()
    {
        if (string.IsNullOrEmpty(mWaitingTransaction))
        {
            return;
        }
        ConfirmWindowParam confirmParam = new ConfirmWindowParam();

        confirmParam.text = mWaitingTransaction + "[d4c400]向你申请交易[-]";
        confirmParam.clickbutton = new ConfirmWindow.OKorCancle(RequestConfirm);
        confirmParam.windowTitle = "交易请求";

        MsgDispatch.SendMsg((int)AppMsgName.UI.AM_OPEN_CONFIRMWINDOW, confirmParam);

        saveName = mWaitingTransaction;
        mWaitingTransaction = string.Empty;
    }

    /// <summary>
    /// Called by the confirm window; the reply goes out under saveName.
    /// </summary>
    private void RequestConfirm(bool result)
    {
        if (result)
        {
            EnterRequest();
        }
        else
        {
            CancelRequest();
        }
    }

    private void EnterRequest()
    {
        Global.mInterClient.AgreeTradeInvite(saveName);
    }

    private void CancelRequest()
    {
        Global.mInterClient.RefuseTrade(saveName);
        // Only refusal clears the name; acceptance leaves it in saveName.
        saveName = string.Empty;
    }



    public void OtherButton()
    {
        // The button panel cannot be opened while Global.isInDominateTheWorld is set.
        if (Global.isInDominateTheWorld)
        {
            return;
        }
        // Clearing the flag makes the next mouse-up only arm outside-click closing, so the click
        // that toggled the panel does not close it again.
        ModePanelOver = false;
        SetOperationPanelActive(!OtherButtonPanel.activeSelf);
    }

    /// <summary>
    /// Besides hiding the panel, clears the attack target and auto-fight state. Without the cleared
    /// AttackTarget, CheckMonster would see a hidden panel with a monster target and reopen it on
    /// the next frame.
    /// </summary>
    public void CloseButton()
    {
        OpenOtherPlayer(false);

        DisplayMap.mTarget.AttackTarget = null;
        DisplayMap.mLastTarget = 0;
        DisplayMap.mStartAutoFight = false;            
        DisplayMap.mAutoFightState = 0;
    }

    public void ClickCheckEquip()
    {
        // objName is empty for monsters, so this is meaningful only for players.
        FullShieldWindowMsg msg = new FullShieldWindowMsg("角色信息", "属性", objName);
        UIManager.GetInstance().Open("afmenu", msg);
    }

    public void ClickInFriend()
    {
        // Takes the name from the display object and not from objName.
        DisplayObjectPlayer ghost = (DisplayObjectPlayer)DisplayMap.mLayerMid.find_object(saveId);
        MsgDispatch.SendMsg((int)(AppMsgName.UI.AM_ADD_FRIEND_BY_CONTENT), ghost.mName);
    }
    public void ClickMaskFriend()
    {
        Global.mInterClient.FriendChange(objName, (int)AppMsgName.Friend_State_Type_Name.FST_BLACK);
        Global.Alert("已将 " + objName + " 拉至黑名单");
    }
    public void ClickInOpponent()
    {
        Global.mInterClient.FriendChange(objName, (int)AppMsgName.Friend_State_Type_Name.FST_ENEMY);

        // config.SongShen only changes the alert wording; the same enemy state is sent in both
        // cases.
        if (config.SongShen)
        {
            Global.Alert("已将 " + objName + " 加入屏蔽列表");
        }
        else
        {
            Global.Alert(objName + " 现在是您的对手");
        }
    }

    /// <summary>
    /// 点击私聊
    /// </summary>
    public void ClickPrivateTask()
    {
        OtherCharacterOption.Whisper(objName);
    }

    public void ClickTransactionClick()
    {
        Global.mInterClient.TradeInvite(objName);
    }

    public void ClickTeam()
    {
        Global.mInterClient.FastTeam(objName);
    }

    public void ClickInviteJoinGuild()
    {
        GuildUtil.InviteRoleJoinGuild(objName);
    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// param is cast straight to int, so this listener expects the event code as a boxed int.
    /// </summary>
    private void OnMouseEvent(object param)
    {
        int lmsgCode = (int)param;//msgcode
        if (lmsgCode == (int)(AppMsgName.Msg_Action.MA_LEFT_BTN_UP))
        {
            // Second mouse-up after opening: the panel is open and armed, so it closes and the
            // flag resets.
            if (OtherButtonPanel.activeSelf == true && ModePanelOver == true)//用来判断第三方关怀按钮的开和关的情况
            {
                SetOperationPanelActive(false);
                ModePanelOver = false;
            }
            else if (ModePanelOver == false)
            {
                // Always true here, since the enclosing check already matched MA_LEFT_BTN_UP; this
                // arms the flag.
                ModePanelOver = lmsgCode == (int)(AppMsgName.Msg_Action.MA_LEFT_BTN_UP);
            }
        }
    }
}
