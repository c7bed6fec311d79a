/*
 * Hosts the team window's five tabs. Tab 0 shows the player's own team through myteam, while tabs
 * 1 to 4 ask the server for a list that normalmoudle draws. Messages 16163 and 16164 each copy
 * mGroupMembers into listdata_MyTeam. List replies arrive as message 16406 for window 10018 and
 * are drawn only if their talk id matches the current tab. Tab clicks send the request first and
 * then call BtnsInit, which swaps the highlighted button, runs and clears HideDel, and shows a
 * loading tip.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;

/// <summary>
/// 组队系统主界面
/// </summary>
public class TeamSystemPanel : CustomBehavior
{

    /// <summary>
    /// Channel name used for every list request sent by NetMessageSend.
    /// </summary>
    private static string SYTEM = "GroupMsg";

    public UIButton[] BtnsSprite;

    /// <summary>
    /// 当前页签，0为我的队伍，1为附近队伍，2为附近玩家，3为我的好友，4为我的公会
    /// </summary>
    public int CurBtnSelectIndex;

    public TeamSystem_MyTeam myteam;
    public TeamSystem_NomalMould normalmoudle;

    /// <summary>
    /// While this is true, BtnsInit redraws the tab even when the index does not change.
    /// </summary>
    private bool ISFrist = true;

    #region UI响应
    private void Awake()
    {
        // Listeners are added in Awake and removed in OnDestroy, so they stay registered even
        // while the panel is hidden.
        MsgDispatch.AddListener(16163, Process_GROUP_INFO_CHANGE);
        MsgDispatch.AddListener(16164, Process_GROUP_STATE);
        MsgDispatch.AddListener(16406, MsgRecive);
        MsgDispatch.AddListener(14337, CreatGroupResult);
    }

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener(16163, Process_GROUP_INFO_CHANGE);
        MsgDispatch.RemoveListener(16164, Process_GROUP_STATE);
        MsgDispatch.RemoveListener(16406, MsgRecive);
        MsgDispatch.RemoveListener(14337, CreatGroupResult);
    }
    private void Start()
    {
        // Shows a loading tip and hides the team view, then loads the current team snapshot, which
        // shows the view again when tab 0 is selected.
        Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
        myteam.Close();
        setrealInfoData();
    }

    private void NetMessageSend(int type)
    {
        ShenQi.Msg_C_S_Open_View _msg = new ShenQi.Msg_C_S_Open_View();
        // The payload is the same for every tab; the type argument (100 to 103 from the click
        // handlers) is what tells the requests apart.
        _msg.strType = 1000;
        Global.SendLuaMsg(TeamSystemPanel.SYTEM, type, _msg);
    }

    /// <summary>
    /// 消息接收
    /// </summary>
    /// <param name="msg"></param>
    private void MsgRecive(object msg)
    {
        Dictionary<object, object> param = (Dictionary<object, object>)msg;
        int windowid = (int)param["windowid"];
        int talkid = (int)param["talkid"];
        System.IO.Stream stream = (System.IO.Stream)param["msg"];
        switch (windowid)
        {
            case 10018:
                try
                {
                    switch (talkid)
                    {
                        case 1:
                            // A reply is drawn only when its talk id equals the current tab, so a
                            // list for a tab the player has already left is dropped.
                            if (CurBtnSelectIndex == 1)
                            {
                                normalmoudle.Show(this, CurBtnSelectIndex, stream);
                            }
                            break;
                        case 2:
                            if (CurBtnSelectIndex == 2)
                            {
                                normalmoudle.Show(this, CurBtnSelectIndex, stream);
                            }
                            break;
                        case 3:
                            if (CurBtnSelectIndex == 3)
                            {
                                normalmoudle.Show(this, CurBtnSelectIndex, stream);
                            }
                            break;
                        case 4:
                            if (CurBtnSelectIndex == 4)
                            {
                                normalmoudle.Show(this, CurBtnSelectIndex, stream);
                            }
                            break;
                    }
                }
                catch (System.Exception ex)
                {
                    Debug.LogError(ex.Message);
                }
                break;

        }
    }

    private void CreatGroupResult(object param)
    {
        // Any 14337 message switches to tab 0, whatever its content.
        Btn_MyTeamClick();
    }


    /// <summary>
    /// 组状态变化信息
    /// </summary>
    private void Process_GROUP_STATE(object param)
    {
        setrealStaData();
    }
    /// <summary>
    /// 组信息变化信息
    /// </summary>
    private void Process_GROUP_INFO_CHANGE(object param)
    {
        setrealInfoData();
    }

    private void setrealStaData()
    {
        // Copies the members into a fresh array, so the array held in listdata_MyTeam does not
        // grow or shrink with mGroupMembers.
        listdata_MyTeam = new Dictionary<object, object>[Global.mInterClient.mMainCharacter.mGroupMembers.Count];
        Global.mInterClient.mMainCharacter.mGroupMembers.CopyTo(listdata_MyTeam);
        // On tab 0 the team view is redrawn. On other tabs myteam only receives the data, so it is
        // current when the player switches back.
        if (CurBtnSelectIndex == 0)
        {
            myteam.Show(this, listdata_MyTeam);
        }
        else
        {
            myteam.Init(listdata_MyTeam);
        }
    }
    private void setrealInfoData()
    {
        // Same refresh as setrealStaData, but triggered by 16163 instead of 16164.
        listdata_MyTeam = new Dictionary<object, object>[Global.mInterClient.mMainCharacter.mGroupMembers.Count];
        Global.mInterClient.mMainCharacter.mGroupMembers.CopyTo(listdata_MyTeam);
        if (CurBtnSelectIndex == 0)
        {
            myteam.Show(this, listdata_MyTeam);
        }
        else
        {
            myteam.Init(listdata_MyTeam);
        }
    }
    /// <summary>
    /// Snapshot of the group members passed to myteam. It is null until setrealStaData or
    /// setrealInfoData runs.
    /// </summary>
    private Dictionary<object, object>[] listdata_MyTeam;

    #endregion


    public override void Init(System.Object param)
    {
        // Highlights the tab stored in CurBtnSelectIndex before any switch. A string param then
        // selects a tab by its caption, and an unknown caption leaves the current tab.
        for (int i = 0; i < BtnsSprite.Length; i++)
        {
            if (i != CurBtnSelectIndex)
            {
                BtnsSprite[i].normalSprite = "button off";
            }
        }
        BtnsSprite[CurBtnSelectIndex].normalSprite = "button on";
        if (param != null)
        {
            // A non-null param must be a string, or the cast throws.
            switch ((string)param)
            {
                case "我的队伍":
                    Btn_MyTeamClick();
                    break;
                case "附近队伍":
                    Btn_NerabyTeamClick();
                    break;
                case "附近玩家":
                    Btn_NearbyPlayers();
                    break;
                case "我的好友":
                    Btn_MyFriendsClcik();
                    break;
                case "我的公会":
                    Btn_MyGuildClick();
                    break;
            }
        }
    }

    /// <summary>
    /// 页签按钮初始化
    /// </summary>
    public void BtnsInit(int index)
    {
        // HideDel is a one-shot hook: it runs at most once and is cleared before the next tab is
        // drawn.
        if (CurBtnSelectIndex != index || ISFrist)
        {
            if (HideDel != null)
            {
                HideDel();
                HideDel = null;
            }
            // The old button is turned off before the index changes, so only one tab shows the on
            // sprite.
            BtnsSprite[CurBtnSelectIndex].normalSprite = "button off";
            CurBtnSelectIndex = index;
            BtnsSprite[CurBtnSelectIndex].normalSprite = "button on";
            switch (CurBtnSelectIndex)
            {
                case 0:
                    Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                    normalmoudle.HideTitle();
                    myteam.Show(this, listdata_MyTeam);
                    break;
                // Tabs 1 to 4 show only the waiting state and title here; MsgRecive draws their
                // list later when the reply arrives.
                case 1:
                    Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                    normalmoudle.WaitInit();
                    normalmoudle.TitleInit(index);
                    break;
                case 2:
                    Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                    normalmoudle.WaitInit();
                    normalmoudle.TitleInit(index);
                    break;
                case 3:
                    Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                    normalmoudle.WaitInit();
                    normalmoudle.TitleInit(index);
                    break;
                case 4:
                    Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                    normalmoudle.WaitInit();
                    normalmoudle.TitleInit(index);
                    break;
            }
        }
    }

    /// <summary>
    /// 我的队伍 按钮 点击
    /// </summary>
    public void Btn_MyTeamClick()
    {
        Global.OpenCloseSound();
        BtnsInit(0);
    }

    /// <summary>
    /// 附近队伍 按钮 点击
    /// </summary>
    public void Btn_NerabyTeamClick()
    {
        Global.OpenCloseSound();
        // The request is sent first. BtnsInit then sets CurBtnSelectIndex to 1, which MsgRecive
        // checks before drawing the reply.
        NetMessageSend(100);
        BtnsInit(1);
    }

    /// <summary>
    /// 附近玩家
    /// </summary>
    public void Btn_NearbyPlayers()
    {
        Global.OpenCloseSound();
        NetMessageSend(101);
        BtnsInit(2);
    }

    /// <summary>
    /// 我的好友
    /// </summary>
    public void Btn_MyFriendsClcik()
    {
        Global.OpenCloseSound();
        NetMessageSend(102);
        BtnsInit(3);

    }

    /// <summary>
    /// 我的公会
    /// </summary>
    public void Btn_MyGuildClick()
    {
        Global.OpenCloseSound();
        NetMessageSend(103);
        BtnsInit(4);
    }

    /// <summary>
    /// 刷新列表
    /// </summary>
    public void Btn_ListUpdateClick()
    {
        Global.OpenCloseSound();
        // Tab 0 has no request because its data arrives through the group messages.
        switch (CurBtnSelectIndex)
        {
            case 1:
                Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                NetMessageSend(100);
                break;
            case 2:
                Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                NetMessageSend(101);
                break;
            case 3:
                Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                NetMessageSend(102);
                break;
            case 4:
                Global.uiMsgReceive.ShowLoadingTip(100, Vector3.zero);
                NetMessageSend(103);
                break;
        }
    }

    /// <summary>
    /// 创建队伍
    /// </summary>
    public void Btn_CreateTeamClick()
    {
        Global.OpenCloseSound();
        // A group id of 0 is treated as having no group; otherwise the player is told they already
        // have one.
        if(Global.mInterClient.mMainCharacter.mGroupID == 0)
        {
            Global.mInterClient.CreateGroup(0);
        }
        else
        {
            Global.Alert("您已有队伍");
        }
    }

    public void Btn_JoinTeam()
    {
        Global.OpenCloseSound();
        // Joining goes through the nearby-teams tab, which itself plays the sound and sends
        // request 100.
        Btn_NerabyTeamClick();
    }

    public delegate void voiddel();

    /// <summary>
    /// Called and cleared by BtnsInit on a tab change; null means there is nothing to run.
    /// </summary>
    public voiddel HideDel;
}
