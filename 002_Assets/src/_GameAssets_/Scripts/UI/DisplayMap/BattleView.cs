/*
 * These MonoBehaviours drive parts of the in-map HUD: a target row, an auto-action indicator, a
 * teleport ("fly") button, a collapsible task/team side panel with its guides, and a short task
 * pop-up animation. Most of them read the static DisplayMap fields each frame or on click, and
 * talk to the rest of the game through MsgDispatch message ids and Global.mInterClient.
 * MiniTaskController is the hub. It is reached through its static Instance. FreshTask receives
 * integer command codes or a MiniTaskParam, the team rows are rebuilt on team-change messages, and
 * the panel slides between shown and hidden positions with DOTween.
 */
using System;
using System.Collections.Generic;
using ZalvaNo;
using DG.Tweening;
using UnityEngine;

/// <summary>
/// One row of target information. SetData copies the given strings into its labels and keeps the id
/// and type so a caller can read back which entity the row stands for.
/// </summary>
public class PlayerTargetItem : MonoBehaviour
{
    public UILabel mLevelLab;
    public UILabel mHPLab;
    public UILabel mNameLab;
    public uint mID;
    public int mType;

    public void SetData(string level, string hp, string name, uint id, int type)
    {
        // Only a type of 502 changes the name colour here. For that type the name is also passed
        // through Global.RemoveLastNum, while every other type goes through
        // Global.ChangeAreaNumber.
        if (type == 502)
        mNameLab.color = new Color(0.003921569f, 0.6f, 0.13333334f);
        mLevelLab.text = level;
        mHPLab.text = hp;
        if (type == 502)
            mNameLab.text = Global.RemoveLastNum(name);
        else
            mNameLab.text = Global.ChangeAreaNumber(name);
        mID = id;
        mType = type;
    }
}

/// <summary>
/// Shows or hides an auto-action hint once per frame, based on static DisplayMap state. Two sprite
/// variants are used, prefixed "hg" and "lg", and each has a TipsEffectUV that supplies the frame
/// suffix.
/// </summary>
public class AutoActTip : MonoBehaviour
{
    public GameObject Content;
    public UISprite mAutoActTipsSprite_LG;
    public UISprite mAutoActTipsSprite_HG;
    public TipsEffectUV mAutoActTipsEffectUv_LG;
    public TipsEffectUV mAutoActTipsEffectUv_HG;

    void Awake()
    {
        // Starts hidden, and sends the same message as any other hide if Content happens to be
        // active in the scene.
        this.HideAutoTips();
    }

    void Update()
    {
        // With no DisplayMap target the method does nothing at all, so Content keeps whatever
        // state it last had.
        if (DisplayMap.mTarget != null)
        {
            // A stop request has priority over every auto state below. The branches are checked in
            // a fixed order: stop, auto state 2, auto state 1, collecting, cross-map auto, then
            // the fallback hide.
            if (DisplayMap.mIsStopDoingSth)
            {
                if (Content.activeSelf)
                {
                    MsgDispatch.SendMsg(32806, 0, false);
                    Content.SetActive(false);
                }
                return;
            }
            if (DisplayMap.mAutoFightState == 2)
            {
                // The sprite is set up only on the frame it becomes visible, which avoids
                // resetting the animation head every frame. The name is the head plus the current
                // frame; if mEffectFrame is 3, it becomes "hg3".
                if (!mAutoActTipsSprite_HG.gameObject.activeInHierarchy)
                {
                    mAutoActTipsEffectUv_HG.mHead = "hg";
                    mAutoActTipsSprite_LG.gameObject.SetActive(false);
                    mAutoActTipsSprite_HG.gameObject.SetActive(true);
                    mAutoActTipsSprite_HG.spriteName = mAutoActTipsEffectUv_HG.mHead + mAutoActTipsEffectUv_HG.mEffectFrame;
                }
                // The message is sent on every frame this branch runs, not only when the state
                // changes.
                MsgDispatch.SendMsg(32806, 0, false);
                if (!Content.activeSelf)
                {
                    Content.SetActive(true);
                }
            }
            else if (DisplayMap.mAutoFightState == 1)
            {
                if (!mAutoActTipsSprite_HG.gameObject.activeInHierarchy)
                {
                    mAutoActTipsEffectUv_HG.mHead = "hg";
                    mAutoActTipsSprite_LG.gameObject.SetActive(false);
                    mAutoActTipsSprite_HG.gameObject.SetActive(true);
                    mAutoActTipsSprite_HG.spriteName = mAutoActTipsEffectUv_HG.mHead + mAutoActTipsEffectUv_HG.mEffectFrame;
                    // Unlike state 2, this branch also enables the UV effect component, so the
                    // sprite animates.
                    mAutoActTipsEffectUv_HG.enabled = true;
                }
                MsgDispatch.SendMsg(32806, 0, false);
                if (!Content.activeSelf)
                {
                    Content.SetActive(true);
                }
            }
            else if (DisplayMap.mIsCollecting)
            {
                // While collecting, Content is shown with both sprite variants turned off.
                if (mAutoActTipsSprite_HG.gameObject.activeInHierarchy || mAutoActTipsSprite_LG.gameObject.activeInHierarchy)
                {
                    mAutoActTipsSprite_LG.gameObject.SetActive(false);
                    mAutoActTipsSprite_HG.gameObject.SetActive(false);
                }
                MsgDispatch.SendMsg(32806, 0, false);
                if (!Content.activeSelf)
                {
                    Content.SetActive(true);
                }
            }
            else if (DisplayMap.mIsCrossAuto)
            {
                // Cross-map auto uses the "lg" variant. It is the only branch that shows Content
                // without sending message 32806.
                if (!mAutoActTipsSprite_LG.gameObject.activeInHierarchy)
                {
                    mAutoActTipsEffectUv_LG.mHead = "lg";
                    mAutoActTipsSprite_LG.gameObject.SetActive(true);
                    mAutoActTipsSprite_HG.gameObject.SetActive(false);
                    mAutoActTipsSprite_LG.spriteName = mAutoActTipsEffectUv_LG.mHead + mAutoActTipsEffectUv_LG.mEffectFrame;
                    mAutoActTipsEffectUv_LG.enabled = true;
                }
                if (!Content.activeSelf)
                {
                    Content.SetActive(true);
                }
            }
            else if (Content.activeSelf)
            {
                MsgDispatch.SendMsg(32806, 0, false);
                Content.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Hides Content and sends message 32806, but only when Content is active. Repeated calls
    /// therefore send nothing.
    /// </summary>
    public void HideAutoTips()
    {
        if (Content.activeSelf)
        {
            MsgDispatch.SendMsg(32806, 0, false);
            Content.SetActive(false);
        }
    }
}

public class FlyShoeButton : MonoBehaviour
{
    /// <summary>
    /// Set in Awake, so it points at the most recently awakened button.
    /// </summary>
    public static FlyShoeButton Instance;
    public GameObject FirstThreeTips;
    public UILabel mFlyShoeNum;

    void Awake()
    {
        Instance = this;
        FirstThreeTips.SetActive(false);
    }

    /// <summary>
    /// Shows the button only when a client exists, a target exists and DisplayMap.CouldUseFeiXie
    /// allows it. Otherwise the call is a no-op and the active state is left unchanged.
    /// </summary>
    public void ShowFlyButton()
    {
        if (Global.mInterClient == null || DisplayMap.mTarget == null || DisplayMap.CouldUseFeiXie == false)
            return;
        mFlyShoeNum.text = "[00ff16]免费使用[-]";
        gameObject.SetActive(true);
    }

    public void HideFlyButton()
    {
        // Clears DisplayMap.mFlyToFight whenever the button is hidden, including after a click.
        DisplayMap.mFlyToFight = false;
        gameObject.SetActive(false);
    }

    /// <summary>
    /// Refuses to fly when the target is marked mIrremovable. Otherwise it stops the current
    /// path-following, plays the effect, and calls Fly by name after 0.5 seconds.
    /// </summary>
    public void Click_FlyButton()
    {
        if (DisplayMap.mTarget != null && DisplayMap.mTarget.mIrremovable == true)
        {
            return;
        }
        DisplayMap.mTarget.StopGoto();
        PlayFlyEffect();
        Invoke("Fly", 0.5f);
        HideFlyButton();
    }

    /// <summary>
    /// Teleports to the last searched map, coordinates and target name stored in DisplayMap. It
    /// then destroys the button object, so any later show call needs a new instance.
    /// </summary>
    private void Fly()
    {
        if (Global.mInterClient != null)
        {
            Global.mInterClient.Fly(DisplayMap.mLastFindMap, DisplayMap.mLastFindMapX, DisplayMap.mLastFindMapY, 1, DisplayMap.mLastFindTargetName, 0);
            Destroy(gameObject);
        }    
    }

    /// <summary>
    /// Builds the parameter dictionary for message 16199 with skill 406. The target's mParam is
    /// used as both paramID and ownerID, and its pixel position as the origin. "local" is set to
    /// true.
    /// </summary>
    private void PlayFlyEffect()
    {
        if (DisplayMap.mTarget == null)
        {
            return;
        }
        Dictionary<object, object> param = new Dictionary<object, object>();
        param["skill_name"] = "skill406";
        param["skill_type"] = 406;
        param["paramID"] = DisplayMap.mTarget.mParam;
        param["resID"] = 0;
        param["ownerID"] = DisplayMap.mTarget.mParam;
        param["paramX"] = DisplayMap.mTarget.mPixelPositionX;
        param["paramY"] = DisplayMap.mTarget.mPixelPositionY;
        param["local"] = true;
        MsgDispatch.SendMsg(16199, param, false);
    }

    /// <summary>
    /// Sums stack sizes of item type 19067 across item slots 0 to 48. A lock is held on the item
    /// collection while it is read. For example, stacks of 3 and 5 give 8.
    /// </summary>
    private int CountShoeNum()
    {
        int shoeCount = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int i = 0; i < 49; ++i)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                {
                    InterMsg.InterItem itemInfo =
                        (InterMsg.InterItem) Global.mInterClient.mMainCharacter.mItems[i];
                    if (itemInfo.mTypeID == 19067)
                    {
                        shoeCount += itemInfo.mZipNum;
                    }
                }
            }
        }
        return shoeCount;
    }
}

/// <summary>
/// Left-side task and team panel. It owns the slide-in/slide-out state (mHideTaskButton), the
/// current page, the team row objects, the pop-up sub-button list and the touch-task guide object.
/// </summary>
public class MiniTaskController : MonoBehaviour
{
    public static MiniTaskController Instance;
    public GameObject mTaskTrace;
    public GameObject mLeftTaskPanel;
    public GameObject mTaskShoufangButton;
    public UISprite ArrowSprite;
    public GameObject mTeamButton;
    public Transform mButtonMore;
    public XmlDataParse _XmlDataParse;
    public TaskLabelData _TaskLabelData;
    /// <summary>
    /// True while the panel is slid out to the left. Right and Left flip it before their tweens
    /// start, so a second call during a tween is ignored.
    /// </summary>
    private bool mHideTaskButton;
    /// <summary>
    /// Starts at -1 so the first assignment of 0 in Awake actually switches the panels.
    /// </summary>
    int mCurrentPage = -1;
    public GameObject TaskPanel;
    public GameObject TeamPanel;
    public UIScrollView mScrollView;
    public UIDragScrollView dragscrollview;
    public GameObject m_subButtonsPanel;
    public AfButton m_prefab_button;
    public Transform m_subButtonRoot;
    public UISprite m_subButtonBg;
    /// <summary>
    /// Pooled sub-button items reused by UIUtils.SetUIItemList across calls.
    /// </summary>
    private List<AfButton> m_subButtons = new List<AfButton>();
    public TeamSystem_MenuPanel mMenupanel;
    public GameObject mTeamItemprefab;
    /// <summary>
    /// Team row components, created on demand and never removed before OnDestroy. Rows beyond the
    /// current member count are reused as empty or invite slots.
    /// </summary>
    List<TeamSystem_Item_MainUI> mteamitems = new List<TeamSystem_Item_MainUI>();
    Dictionary<object, object>[] listdata_MyTeam;
    public UIGrid TeamPanelGrid;
    /// <summary>
    /// Set when the object is disabled, so that the team rows are rebuilt when it is enabled again.
    /// </summary>
    bool ISNeedUpdate = false;
    /// <summary>
    /// Assigning a new value swaps which of the task or team panel is active: 0 shows tasks and 1
    /// shows the team. Other values are stored but change no panel, and assigning the current value
    /// does nothing.
    /// </summary>
    int CurrentPage
    {
        set
        {
            if (mCurrentPage != value)
            {
                mCurrentPage = value;
                switch (value)
                {
                    case 0:
                        TaskPanel.gameObject.SetActive(true);
                        TeamPanel.gameObject.SetActive(false);
                        break;
                    case 1:
                        TaskPanel.gameObject.SetActive(false);
                        TeamPanel.gameObject.SetActive(true);
                        break;
                    default:
                        break;
                }
            }
        }
    }

    void Awake()
    {
        Instance = this;
        ShowTaskTrace();
        CurrentPage = 0;
        MsgDispatch.AddListener(16163, TeamsDataUpdate);
        MsgDispatch.AddListener(16128, OnEnterMap);
        MsgDispatch.AddListener(36865, OnDoTask);
        mScrollView.onDragStarted += CloseGuide;
        // The grid is disabled because TeamItemCreate positions rows by hand.
        TeamPanelGrid.enabled = false;
        // TeamsInit reads Global.mInterClient.mMainCharacter directly, so the client and main
        // character must already exist when this panel awakes.
        TeamsInit();
    }
    void OnEnable()
    {
        if (ISNeedUpdate)
        {
            ISNeedUpdate = false;
            TeamsInit();
        }
        // Re-shows the touch guide object, which OnDisable hid along with the panel.
        ShowChumoGuide();
    }
    void OnDisable()
    {
        ISNeedUpdate = true;
        HideChumoGuide();
    }
    void OnDestroy()
    {
        // Removes the same three message ids registered in Awake.
        MsgDispatch.RemoveListener(16163, TeamsDataUpdate);
        MsgDispatch.RemoveListener(16128, OnEnterMap);
        MsgDispatch.RemoveListener(36865, OnDoTask);
        mteamitems.Clear();
        mteamitems = null;
    }

    /// <summary>
    /// Toggles between the shown and hidden positions, then closes the touch guide if it is open.
    /// </summary>
    public void Arrow_Click()
    {
        if (mHideTaskButton)
        {
            Right();
        }
        else
        {
            Left();
        }
        CloseGuide();
    }

    public void More_Click()
    {
        MsgDispatch.SendMsg(32863, null, false);
    }

    private void ShowTaskTrace()
    {
        if (mHideTaskButton) return;
        mTaskTrace.SetActive(true);
    }

    /// <summary>
    /// Integer commands are dispatched through the switch below. Codes 7 and unknown codes are
    /// ignored, and null is ignored. Any other object is treated as a MiniTaskParam, and a failed
    /// cast only logs.
    /// </summary>
    public void FreshTask(object param)
    {
        if (param != null)
        {
            if (param.GetType() == typeof(int))
            {
                switch ((int)param)
                {
                    case 0:
                        HideTask();
                        break;
                    case 1:
                        ShowTask();
                        break;
                    case 2:
                        GuideTask();
                        break;
                    case 3:
                        GuideTaskOver();
                        break;
                    case 4:
                        _TaskLabelData.RefreshTasks();
                        break;
                    case 5:
                        _TaskLabelData.currentIndex = 0;
                        break;
                    case 6:
                        if (mTaskTrace.activeSelf)
                        {
                            mTaskTrace.SetActive(false);
                        }
                        break;
                    case 7:
                        break;
                    case 8:
                        TaskClick();
                        break;
                    case 9:
                        _TaskLabelData.Clear();
                        break;
                    default:
                        break;
                }
            }
            else
            {
                try
                {
                    MiniTaskParam param2 = (MiniTaskParam)param;
                    _TaskLabelData.RefreshTaskLabel(param2.TaskID, param2.TaskDesp);
                }
                catch
                {
                    Debug.Log("Fresh_MiniTask_Error");
                }
            }
        }
    }

    /// <summary>
    /// Each entry is "label|message": the part before the bar becomes the button text and the part
    /// after is the link text parsed on click. An entry without a bar makes split[1] throw.
    /// </summary>
    public void ShowSubButtonList(List<string> buttons)
    {
        int activeCount = 0;
        UIUtils.SetUIItemList<string, AfButton>(m_subButtonRoot, m_prefab_button, buttons, ref m_subButtons,
         (data, item, index) =>
     {
         var split = data.Split('|');
         item.m_label.text = split[0];
         item.Msg = split[1];
         // Handlers are attached only once because items are pooled and reused between calls.
         if (item.onClick == null)
         {
             item.onClick = OnSubButtonClick;
         }
         if (item.onPress == null)
         {
             item.onPress = OnSubButtonPress;
         }
         var effect = item.transform.Find("Effect").gameObject;
         if (split[0].Equals("未知暗殿"))
         {
             effect.SetActive(true);
         }
         else
         {
             effect.SetActive(false);
         }
         // Buttons whose function is not active are hidden and left out of the count used for the
         // background height.
         if (!Global.CheckFunActive(split[0], false))
         {
             item.gameObject.SetActive(false);
         }
         else
         {
             ++activeCount;
         }

     });
        // The background is sized at 46 units per visible button plus 9. With three visible
        // buttons the height is 147.
        m_subButtonBg.height = 46 * activeCount + 9;
        m_subButtonsPanel.SetActive(true);
    }

    public void HideSubButtons()
    {
        m_subButtonsPanel.SetActive(false);
    }

    /// <summary>
    /// Scrolls the list so the task label with this id is visible. The label counts as visible only
    /// if points 25 units above and below its centre both lie inside the panel. If not, the
    /// scrollbar jumps to the position that CalculateTaskLabelPositon returns.
    /// </summary>
    public void FocusAtTask(int id)
    {
        float position;
        var newOne = _TaskLabelData.CalculateTaskLabelPositon(id, out position);
        if (newOne != null)
        {
            var panel = mScrollView.GetComponent<UIPanel>();
            var transform = newOne.transform;
            var point1 = transform.TransformPoint(new Vector3(0, 25));
            var point2 = transform.TransformPoint(new Vector3(0, -25));
            // Releases any press in progress on the scroll view before the scroll position is
            // changed.
            mScrollView.Press(false);
            if (!panel.IsVisible(point1) || !panel.IsVisible(point2))
            {
                mScrollView.verticalScrollBar.value = position;
            }
        }
    }

    private void OnSubButtonClick(int id, string msg)
    {
        XmlDataParse.mInstance.ParseLinkText(msg, string.Empty, false, 0);
        HideSubButtons();
    }

    private void OnSubButtonPress(int id, string msg)
    {
        Global.OpenCloseSound();
    }

    private void TeamsDataUpdate(object param)
    {
        TeamsInit();
    }
    /// <summary>
    /// A click while the team page is already visible opens the full team menu window. Otherwise
    /// the scroll view is reset, and in both cases the team page is selected.
    /// </summary>
    public void TeamClick()
    {
        if (TeamPanel.activeInHierarchy)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("组队"));
        }
        else
        {
            TeamRecover();
        }
        CurrentPage = 1;
        CloseGuide();
    }

    /// <summary>
    /// A press and release on the drag component, followed by a reset of the scroll position to the
    /// top.
    /// </summary>
    void TeamRecover()
    {
        dragscrollview.OnPress(true);
        dragscrollview.OnPress(false);
        ResetScrollView();
    }
    /// <summary>
    /// Rebuilds the team rows from a copy of the main character's group members. The rows are laid
    /// out as sorted members first, then one row in the state s, then invite rows.
    /// </summary>
    void TeamsInit()
    {
        listdata_MyTeam = new Dictionary<object, object>[Global.mInterClient.mMainCharacter.mGroupMembers.Count];
        Global.mInterClient.mMainCharacter.mGroupMembers.CopyTo(listdata_MyTeam);
        int listdatalen = listdata_MyTeam.Length;
        // One extra row is added when the team has fewer members than mGroupMemberNum or has no
        // members. That row becomes the empty or invite slot.
        if (listdatalen < Global.mInterClient.mMainCharacter.mGroupMemberNum || listdatalen == 0)
        {
            listdatalen += 1;
        }
        TeamItemCreate(listdatalen);
        TeamDatasSort();
        for (int i = 0; i < listdata_MyTeam.Length; i++)
        {
            mteamitems[i].Init(listdata_MyTeam[i], mMenupanel);
        }
        // With no members the first spare row is in the "none" state; otherwise it is in the
        // "leader" state.
        int s = (int)TeamStateUI.EISS_HaveInvite;
        if (listdata_MyTeam.Length == 0)
        {
            s = (int)TeamStateUI.EISS_HaveNone;
        }
        else
        {
            s = (int)TeamStateUI.EISS_Leader;
        }
        int dd = listdata_MyTeam.Length;
        // The break makes this loop touch only the first row after the members, if that row
        // exists.
        for (int i = dd; i < mteamitems.Count; i++)
        {
            mteamitems[i].Init(null, mMenupanel, s);
            break;
        }
        for (int i = dd + 1; i < mteamitems.Count; i++)
        {
            mteamitems[i].Init(null, mMenupanel, (int)TeamStateUI.EISS_HaveInvite);
        }
        listdata_MyTeam = null;
    }
    /// <summary>
    /// Creates rows until there are MaxCount of them; it never shrinks the list. Rows are parented
    /// to TeamPanel and stacked 55 units apart downward, so row 2 sits at y = -110.
    /// </summary>
    void TeamItemCreate(int MaxCount)
    {
        if (MaxCount > mteamitems.Count)
        {

            for (int i = mteamitems.Count; i < MaxCount; i++)
            {
                var _text = GameObject.Instantiate(mTeamItemprefab) as GameObject;
                _text.transform.SetParent(TeamPanel.transform);
                _text.transform.localScale = Vector3.one;
                mteamitems.Add(_text.GetComponent<TeamSystem_Item_MainUI>());
                _text.name = i.ToString();
                _text.transform.localPosition = new Vector3(0, -55 * i, 0);
            }
        }
    }
    /// <summary>
    /// Reorders listdata_MyTeam in place: the leader goes to slot 0, then players, then NPCs. An
    /// entry counts as an NPC when its "jobs" value is above 99999.
    /// </summary>
    void TeamDatasSort()
    {
        if (listdata_MyTeam == null || listdata_MyTeam.Length == 0)
            return;
        List<Dictionary<object, object>> teamPlayerList = new List<Dictionary<object, object>>();
        List<Dictionary<object, object>> teamNPCList = new List<Dictionary<object, object>>();
        Dictionary<object, object> temp = new Dictionary<object, object>();
        //按加入时间排序后 队长依旧在首位
        for (int i = 0; i < listdata_MyTeam.Length; i++)
        {
            int t = (int)listdata_MyTeam[i]["join_time"];
            int t1 = 0;


            for (int j = 0; j < listdata_MyTeam.Length; j++)
            {
                t1 = (int)listdata_MyTeam[j]["join_time"];
                // Whenever a later or earlier entry has a smaller join_time than the one now held
                // in slot i, the two entries are swapped and the comparison continues with the
                // smaller time.
                if (t1 < t)
                {
                    temp = listdata_MyTeam[i];
                    listdata_MyTeam[i] = listdata_MyTeam[j];
                    listdata_MyTeam[j] = temp;
                    t = t1;
                }
            }
        }

        int index = -1;
        string name = string.Empty;
        int jobs = -1;
        //排序玩家与NPC
        for (int i = listdata_MyTeam.Length - 1; i >= 0; i--)
        {
            // Only the first entry found while walking backward whose name CheckIsLeader accepts
            // is taken as the leader. Once index is set, every remaining entry goes into the
            // player or NPC list.
            if (index < 0)//判断队长
            {
                name = listdata_MyTeam[i]["name"] as string;
                if (TeamSystemUtil.CheckIsLeader(name))
                {
                    index = i;
                }
                else
                {

                    jobs = (int)listdata_MyTeam[i]["jobs"];
                    if (jobs > 99999)
                    {
                        teamNPCList.Add(listdata_MyTeam[i]);
                    }
                    else
                    {
                        teamPlayerList.Add(listdata_MyTeam[i]);
                    }
                }
            }
            else
            {
                jobs = (int)listdata_MyTeam[i]["jobs"];
                if (jobs > 99999)
                {
                    teamNPCList.Add(listdata_MyTeam[i]);
                }
                else
                {
                    teamPlayerList.Add(listdata_MyTeam[i]);
                }
            }
        }

        //特殊处理队长
        listdata_MyTeam[0] = listdata_MyTeam[index];
        //把玩家重新向数组更新
        for (var i = 0; i < teamPlayerList.Count; i++)
        {
            listdata_MyTeam[i + 1] = teamPlayerList[i];
        }

        int indexNPC = teamPlayerList.Count + 1;
        //字NPC重新向数组更新
        for (var i = 0; i < teamNPCList.Count; i++)
        {
            listdata_MyTeam[indexNPC] = teamNPCList[i];
            indexNPC++;
        }
        teamPlayerList.Clear();
        teamNPCList.Clear();
        teamPlayerList = null;
        teamNPCList = null;
    }
    /// <summary>
    /// Switches to the task page, releases the drag, resets the list to the top, and closes the
    /// touch guide.
    /// </summary>
    public void TaskClick()
    {
        CurrentPage = 0;
        dragscrollview.OnPress(true);
        dragscrollview.OnPress(false);
        ResetScrollView();
        CloseGuide();
    }
    /// <summary>
    /// Springs are disabled first so the reset is not animated back. The transform y and the clip
    /// offset y are zeroed together so the content shows from the top.
    /// </summary>
    void ResetScrollView()
    {
        mScrollView.DisableSpring();
        if (mScrollView.panel != null)
        {
            mScrollView.transform.localPosition =
                new Vector3(mScrollView.transform.localPosition.x, 0);
            mScrollView.panel.clipOffset = new Vector2(mScrollView.panel.clipOffset.x, 0);
        }

    }
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    private void HideTask()
    {
        if (!mHideTaskButton)
        {
            Left();
        }
    }

    private void ShowTask()
    {
        if (mHideTaskButton)
        {
            Right();
        }
    }

    /// <summary>
    /// Slides the panel into view. The panel starts at x = -220 and moves to 0 over 0.2 seconds,
    /// while the arrow button moves to x = 262. With immediate, both positions are set at once and
    /// the done callback runs directly.
    /// </summary>
    void Right(bool immediate = false)
    {
        if (mHideTaskButton)
        {
            StopiTween();
            mHideTaskButton = false;
            if (immediate)
            {
                mLeftTaskPanel.transform.localPosition = new Vector3(0f, 50f, 0f);
                mTaskShoufangButton.transform.localPosition = new Vector3(262f, -208f, 0f);
                MoveRightDone();
            }
            else
            {
                mLeftTaskPanel.transform.localPosition = new Vector3(-220f, 50f, 0f);
                var tsp = mLeftTaskPanel.transform.DOLocalMove(new Vector3(0f, 50f, 0f), 0.2f);
                tsp.SetEase(Ease.Linear);
                tsp.SetAutoKill();
                var tsp2 = mTaskShoufangButton.transform.DOLocalMove(new Vector3(262f, -208f, 0f), 0.2f);
                tsp2.SetEase(Ease.Linear);
                // The arrow flip is applied only when the button tween completes.
                tsp2.OnComplete(MoveRightDone);
                tsp2.SetAutoKill();
            }
        }
    }
    void Update()
    {
        // Input.GetKey is true on every frame the key is held, so Arrow_Click runs once per such
        // frame.
        if (Input.GetKey(KeyCode.F8))
        {
            Arrow_Click();
        }
    }
    /// <summary>
    /// Slides the panel out to x = -220 and the arrow button to x = 42 over 0.2 seconds. With
    /// immediate, only the button is placed at once, and MoveLeftDone then sets the panel position.
    /// </summary>
    void Left(bool immediate = false)
    {
        if (!mHideTaskButton)
        {
            StopiTween();
            mHideTaskButton = true;
            if (immediate)
            {
                mTaskShoufangButton.transform.localPosition = new Vector3(42f, -208f, 0f);
                MoveLeftDone();
            }
            else
            {
                var tsp = mLeftTaskPanel.transform.DOLocalMove(new Vector3(-220f, 50f, 0f), 0.2f);
                tsp.SetEase(Ease.Linear);
                tsp.SetAutoKill();
                var tsp2 = mTaskShoufangButton.transform.DOLocalMove(new Vector3(42f, -208f, 0f), 0.2f);
                tsp2.SetEase(Ease.Linear);
                tsp2.OnComplete(MoveLeftDone);
                tsp2.SetAutoKill();
            }
        }
    }
    void MoveLeftDone()
    {
        ArrowSprite.flip = UIBasicSprite.Flip.Horizontally;
        // After hiding, the panel is placed at x = -255, further left than the tween target of
        // -220. Right's animated path starts from -220.
        mLeftTaskPanel.transform.localPosition = new Vector3(-255, 50f, 0f);
    }

    void MoveRightDone()
    {
        ArrowSprite.flip = UIBasicSprite.Flip.Nothing;
    }

    void StopiTween()
    {
    }
    /// <summary>
    /// Makes sure the panel is shown. If the guide for task 1 is triggered, the guide points at the
    /// first task label, and this object plus the name "GuideTaskOver" are passed to the guide.
    /// </summary>
    private void GuideTask()
    {
        ShowTask();
        int guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType,1);//指定任务数据
        int step = 0;
        if (GuideManager.Instance().IsTriggerGuideID(guideId, ref step))
        {
            GuideManager.Instance().ShowGuide(guideId, _TaskLabelData.tasklabels[0].transform, string.Empty, 280, 90, 2,
                base.gameObject, "GuideTaskOver", null, string.Empty, 120, 0, true);
        }
    }
    private void GuideTaskOver()
    {
        int guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType,1);//指定任务数据
        int step = 0;
        if (GuideManager.Instance().IsTriggerGuideID(guideId, ref step))
        {
            GuideManager.Instance().CloseGuide(guideId, true);
        }
        // Runs task 150 immediately, whether or not the guide was still open.
        TaskManager.Instance.DoTaskImmediately(150);
    }
    private void OnEnterMap(object param)
    {
        HideSubButtons();
    }
    private void OnDoTask(object param)
    {
        _TaskLabelData.OnDoTask(param);
    }
    /// <summary>
    /// 关闭引导
    /// </summary>
    private void CloseGuide()
    {
        if (isGuide)
        {
            CloseChumoGuide();
        }
    }
    /// <summary>
    /// True while the touch-task guide is meant to be open; CloseGuide only acts when it is set.
    /// </summary>
    private bool isGuide;
    private GameObject ChumoTaskobj;
    /// <summary>
    /// The guide step for which the guide object was last created. It stops repeated calls at step
    /// 4 from creating it again, and it goes back to 0 on close.
    /// </summary>
    private int laststep = 0;
    /// <summary>
    /// 触摸任务引导
    /// </summary>
    public void ShowChumoTaskGuide()
    {
        isGuide = true;
        int guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, 153);//指定任务数据
        int step = 0;
        var label = _TaskLabelData.FindLabelById(guideId);
        if (label != null && GuideManager.Instance().IsTriggerGuideID(guideId, ref step))
        {
            // The guide appears only when the step first reaches 4. The panel is then shown
            // instantly, switched to the task page, and scrolled to task 153 before the guide is
            // attached to that label. Any other step closes the guide.
            if (laststep != step && step == 4)
            {
                Right(true);
                CurrentPage = 0;
                FocusAtTask(153);
                laststep = step;
                ChumoTaskobj = GuideManager.Instance().ShowIndependentGuide(guideId, label.transform, string.Empty, 280, 90, 2,
                 base.gameObject, "ChumoGuideOver", null, string.Empty, 120, 0, false, false, 3);
            }
            else
            {
                CloseChumoGuide();
            }
        }
    }
    /// <summary>
    /// Closing the guide here also runs task 153 immediately.
    /// </summary>
    private void ChumoGuideOver()
    {
        CloseChumoGuide();
        TaskManager.Instance.DoTaskImmediately(153);
    }
    public void CloseChumoGuide()
    {
        isGuide = false;
        int guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, 153);//指定任务数据
        int step = 0;
        // The guide object is closed only if it exists and the guide is still triggered;
        // ChumoTaskobj and laststep are reset only in that case.
        if (GuideManager.Instance().IsTriggerGuideID(guideId, ref step) && ChumoTaskobj != null)
        {
            GuideManager.Instance().CloseIndependentGuide(guideId, true, ChumoTaskobj);
            laststep = 0;
            ChumoTaskobj = null;
        }
    }
    /// <summary>
    /// ShowChumoGuide and HideChumoGuide follow the panel's enable state without destroying the
    /// guide object.
    /// </summary>
    private void ShowChumoGuide()
    {
        if (ChumoTaskobj != null)
        {
            ChumoTaskobj.gameObject.SetActive(true);
        }
    }
    private void HideChumoGuide()
    {
        if (ChumoTaskobj != null)
        {
            ChumoTaskobj.gameObject.SetActive(false);
        }
    }
}

/// <summary>
/// Payload for FreshTask. Only TaskID and TaskDesp are read in this document.
/// </summary>
public class MiniTaskParam
{
    public int TaskID;
    public string TaskDesp = "";
    public int TaskState;
    public bool AutoDoTask = true;
    public bool isnew;
};

/// <summary>
/// A task list entry whose background sprite follows its UIToggle: it is "zuoan_hong" while on and
/// "zuoan_hei" while off.
/// </summary>
public class Task : MonoBehaviour
{
    public UILabel mNameLabel;
    public UISprite bg;
    public string mName;
    public string mDesp;
    public int mTaskID;
    public int mState;
    public int mParam_1;
    public int mParam_2;
    public int mParam_3;
    public int mParam_4;
    public UIToggle toggle;
    public void SetTaskData(string desp, string name, int id, int state, int param_1, int param_2, int param_3, int param_4)
    {
        mDesp = desp;
        mName = name;
        mTaskID = id;
        mState = state;
        mParam_1 = param_1;
        mParam_2 = param_2;
        mParam_3 = param_3;
        mParam_4 = param_4;
    }
    public void BgChangeToSelect()
    {
      
        bg.spriteName = "zuoan_hong";
    }
    /// <summary>
    /// The sprite is chosen from toggle.value as it is when this is called, so the handler must run
    /// after the toggle has changed.
    /// </summary>
    public void TaskClick()
    {
        if (toggle.value)
        {
            BgChangeToSelect();
        }
        else
        {
            UnSelect();
        }
    }

    public void SelectThis()
    {
        // Sets the toggle on; the background then changes only if TaskClick is wired to the
        // toggle's change.
        toggle.Set(true);
    }
    void UnSelect()
    {
        bg.spriteName = "zuoan_hei";
    }
}

/// <summary>
/// The same task fields as Task, held without a GameObject.
/// </summary>
public class TaskData
{
    public string mName;
    public string mDesp;
    public int mTaskID;
    public int mState;
    public int mParam_1;
    public int mParam_2;
    public int mParam_3;
    public int mParam_4;
    public void SetTaskData(string desp, string name, int id, int state, int param_1, int param_2, int param_3, int param_4)
    {
        mDesp = desp;
        mName = name;
        mTaskID = id;
        mState = state;
        mParam_1 = param_1;
        mParam_2 = param_2;
        mParam_3 = param_3;
        mParam_4 = param_4;
    }
}

/// <summary>
/// A one-shot pop-up. It fades in while moving right, starts moving back after 1.5 seconds, fades
/// out, then destroys itself.
/// </summary>
public class TaskAnimation : MonoBehaviour
{
    public UISprite mAnimSprite;
    public float mTaskAnimTime;
    public int mTaskAnimCount;
    private bool mShowFlag;
    private bool mCloseFlag;
    // Use this for initialization
    void Start()
    {
        // Starts invisible at x = 25 and moves to x = 50 over 0.5 seconds.
        mAnimSprite.alpha = 0f;
        mAnimSprite.transform.localPosition = new Vector3(25f, 0f, 0f);
        iTween.MoveTo(mAnimSprite.gameObject, iTween.Hash(new object[] { "position", new Vector3(50f, 0f, 0f), "time", 0.5f, "islocal", true, "EaseType", iTween.EaseType.linear }));
        Invoke("CloseTips", 1.5f);
    }

    /// <summary>
    /// Alpha changes at 2 per second, so a full fade in or out takes about 0.5 seconds. Inside
    /// FixedUpdate, Time.deltaTime gives the fixed step.
    /// </summary>
    private void FixedUpdate()
    {
        if (mAnimSprite != null)
        {
            if (!mShowFlag && mAnimSprite.alpha < 1f)
            {
                mAnimSprite.alpha += Time.deltaTime * 2f;
                // The 0.999 threshold marks the fade-in as done. The fade-out branch needs
                // mShowFlag, so fading out cannot start before fading in finishes.
                if (mAnimSprite.alpha >= 0.999f)
                {
                    mShowFlag = true;
                }

            }
            else if (mCloseFlag && mShowFlag && mAnimSprite.alpha > 0f)
            {
                mAnimSprite.alpha -= Time.deltaTime * 2;
                // The object is destroyed once alpha reaches 0.001 or below.
                if (mAnimSprite.alpha <= 0.001f)
                {
                    Destroy(gameObject);
                }
            }
        }
    }

    /// <summary>
    /// Called 1.5 seconds after Start. It allows the fade-out and moves the sprite back to x = 30.
    /// </summary>
    void CloseTips()
    {
        mCloseFlag = true;
        iTween.MoveTo(mAnimSprite.gameObject, iTween.Hash(new object[] { "position", new Vector3(30f, 0f, 0f), "time", 0.5f, "islocal", true, "EaseType", iTween.EaseType.linear }));
    }

    void OnDestroy()
    {
        // Stops any iTween still running on the sprite, such as the move started in CloseTips,
        // when the object is destroyed.
        iTween.Stop(mAnimSprite.gameObject);
    }
}
