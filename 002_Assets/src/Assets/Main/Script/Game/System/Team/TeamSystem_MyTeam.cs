/*
 * Shows the player's current party as a horizontally scrolling row of member slots, next to three
 * mutually exclusive buttons for how party invitations are handled. Show stores the member
 * dictionaries and calls Init. Init either shows the empty-party view or fills the count label and
 * calls TeamInit. TeamInit grows the pooled slots up to the party capacity, reorders the data with
 * TeamDatasSort so the leader comes first, then fills each slot. Clicking a slot stores
 * CurSelectindex and SelectName and opens a menu whose choice comes back through Requestor and
 * acts on that stored selection.
 */
using ZalvaNo;
using System;
using System.Collections.Generic;
using UnityEngine;
public class TeamSystem_MyTeam : CustomBehavior
{
    public GameObject[] Btn_Gous;
    /// <summary>
    /// One dictionary per party member, read by key ("name", "jobs", "join_time", ...);
    /// TeamDatasSort reorders this array in place.
    /// </summary>
    private Dictionary<object, object>[] TeamDatas;
    /// <summary>
    /// Pooled slot views, one per index, reused on every refresh; nothing here removes them, so the
    /// count only grows to the largest capacity seen.
    /// </summary>
    private List<ItemStruct> Teams = new List<ItemStruct>();
    public GameObject NoTeam;
    public GameObject HaveTeam;
    public UILabel TeamNUmLabel;
    public Transform Grid;
    private UIScrollView scrollview;
    /// <summary>
    /// Index into Teams of the highlighted slot; -1 means nothing has been selected yet.
    /// </summary>
    private int CurSelectindex = -1;
    public GameObject ItemPrefab;
    public TeamSystem_MenuPanel menupanel;
    private TeamSystemPanel teamsystempanel;
    private string SelectName;
    /// <summary>
    /// Set back to true on every enable, so the first populated refresh after enabling scrolls the
    /// row back to its start.
    /// </summary>
    private bool ISFrist = true;
    public GameObject JianTou;
    public UISlider Slider;


    private void OnEnable()
    {
        ISFrist = true;
    }

    /// <summary>
    /// The scroll view is looked up once from Grid's parent, so Grid must sit directly under a
    /// UIScrollView for the later SetDragAmount call. Registering Close as HideDel lets the owning
    /// panel hide this view.
    /// </summary>
    public void Show(TeamSystemPanel teamsystempanel, Dictionary<object, object>[] teamdatas) {

        if (scrollview == null)
        {
            scrollview = Grid.transform.parent.GetComponent<UIScrollView>();
        }


        this.teamsystempanel = teamsystempanel;
        gameObject.SetActive(true);
        teamsystempanel.HideDel = Close;
        TeamDatas = teamdatas;

        Init();
    }

    /// <summary>
    /// Only replaces the stored data; nothing on screen changes until Show runs the private Init.
    /// </summary>
    public void Init(Dictionary<object, object>[] teamdatas) {

        TeamDatas = teamdatas;
    }




    public void Close()
    {
        gameObject.SetActive(false);
        NoTeam.SetActive(false);
        HaveTeam.SetActive(false);
    }



    /// <summary>
    /// Null or empty data means no party: every pooled slot is deactivated and the count label
    /// cleared. Both branches end by hiding the loading tip.
    /// </summary>
    private void Init()
    {
        Btn_GousInit();

        if (TeamDatas == null || TeamDatas.Length <= 0)
        {
            NoTeam.SetActive(true);
            HaveTeam.SetActive(false);
            for (int i = 0; i < Teams.Count; i++)
            {
                Teams[i].ActiveStateUpdate(false);
            }
            TeamNUmLabel.text = string.Empty;
            Global.uiMsgReceive.HideLoadingTip();
            return;
        }

        string str = "[ffffff]";
        // The count turns red only when the party is full, e.g. 5/5 is red while 3/5 stays white.
        if (TeamDatas.Length == Global.mInterClient.mMainCharacter.mGroupMemberNum)
        {
            str = "[ff0000]";
        }
        TeamNUmLabel.text = "[beb3a7]当前队伍人数：" + str + TeamDatas.Length + "/" + Global.mInterClient.mMainCharacter.mGroupMemberNum;
        
        NoTeam.SetActive(false);
        HaveTeam.SetActive(true);

        TeamInit();

        if (ISFrist)
        {
            ISFrist = false;
            scrollview.SetDragAmount(0,0,false);
        }

       
    }

    private void TeamInit()
    {


        // Slots are only ever added. Example: capacity 5 with 3 existing slots creates indices 3
        // and 4 and leaves 0–2 untouched.
        if (Global.mInterClient.mMainCharacter.mGroupMemberNum > Teams.Count)
        {
            for (int i = Teams.Count; i < Global.mInterClient.mMainCharacter.mGroupMemberNum; i++)
            {
                GameObject items = GameObject.Instantiate(ItemPrefab) as GameObject;
                // The slot's index is stored in its name; ItemsClick parses it back from the
                // clicked BG's parent, so renaming the object breaks selection.
                items.name = i.ToString();

                items.transform.SetParent(Grid);
                items.transform.localScale = Vector3.one;
                // Each slot sits a fixed 148 units to the right of the previous one.
                items.transform.localPosition = new Vector3(148 * i, 0, 0);


                ItemStruct tmp = new ItemStruct();
                tmp.ALL = items;
                tmp.ICO = items.transform.Find("ICO/ico").GetComponent<UISprite>();
                tmp.LeaderMark = items.transform.Find("LeaderMark").gameObject;
                tmp.LVLabel = items.transform.Find("LVLabel").GetComponent<UILabel>();
                tmp.NameLabel = items.transform.Find("NameLabel").GetComponent<UILabel>();
                tmp.PowerLabel = items.transform.Find("PowerLabel").GetComponent<UILabel>();
                tmp.Worklabel = items.transform.Find("WorkLabel").GetComponent<UILabel>();
                tmp.SelectMark = items.transform.Find("SelectMark").gameObject;
                tmp.PowerBG = items.transform.Find("Sprite").gameObject;
                tmp.ICOkuan = items.transform.Find("ICO").gameObject;

                Teams.Add(tmp);

                GameObject bg = items.transform.Find("BG").gameObject;
                UIEventListener.Get(bg).onClick = ItemsClick;
            }
        }
        TeamDatasSort();

        if (TeamDatas != null && TeamDatas.Length > 0)
        {
            // Only slot 0 gets the leader mark, which depends on TeamDatasSort having moved the
            // leader to index 0.
            Teams[0].Init(TeamDatas[0],true);
        }

        for (int i = 1; i < TeamDatas.Length; i++)
        {
            Teams[i].Init(TeamDatas[i]);
        }

        TeamHide();

        Global.uiMsgReceive.HideLoadingTip();
    }

    /// <summary>
    /// Reorders TeamDatas so the leader is first, then online members, then offline ones. The first
    /// pass swaps entries by join_time; traced on join times [3,1,2] it leaves [3,2,1]. The second
    /// pass walks backward, so in that example the earliest joiners are visited first. The first
    /// name CheckIsLeader accepts becomes LeaderIndex, and every other member goes to the online or
    /// offline list by jobs.
    /// </summary>
    private void TeamDatasSort()
    {
        List<Dictionary<object, object>> NormalTeams = new List<Dictionary<object, object>>();
        List<Dictionary<object, object>> OffTeams = new List<Dictionary<object, object>>();
        Dictionary<object, object> tmp = new Dictionary<object, object>();

        int LeaderIndex = -1;
        string Name = string.Empty;
        int Jobs = -1;


        for (int i = 0; i < TeamDatas.Length; i++)
        {
            // The direct (int) casts require join_time to be boxed as an int.
            int first = (int)TeamDatas[i]["join_time"];
            int second = 0;
            for (int j = 0; j < TeamDatas.Length; j++)
            {
                second = (int)TeamDatas[j]["join_time"];
                if (second < first)
                {
                    tmp = TeamDatas[i];
                    TeamDatas[i] = TeamDatas[j];
                    TeamDatas[j] = tmp;
                    first = second;
                }
            }
        }

        for (int i = TeamDatas.Length - 1; i >= 0; i--)
        {
            if (LeaderIndex < 0)
            {
                Name = (string)TeamDatas[i]["name"];
                if (TeamSystemUtil.CheckIsLeader(Name))
                {
                    LeaderIndex = i;
                }
                else
                {
                    Jobs = (int)TeamDatas[i]["jobs"];
                    // A jobs value above 99999 marks an offline member, the same threshold
                    // InitStart uses.
                    if (Jobs > 99999)
                    {
                        OffTeams.Add(TeamDatas[i]);
                    }
                    else
                    {
                        NormalTeams.Add(TeamDatas[i]);
                    }
                }
            }
            else
            {
                Jobs = (int)TeamDatas[i]["jobs"];
                if (Jobs > 99999)
                {
                    OffTeams.Add(TeamDatas[i]);
                }
                else
                {
                    NormalTeams.Add(TeamDatas[i]);
                }
            }
        }


        // The lists already hold their own references, so overwriting array entries loses nothing.
        // With one leader, 1 + online + offline fills exactly Length entries.
        TeamDatas[0] = TeamDatas[LeaderIndex];
        for (int i = 0; i < NormalTeams.Count; i++)
        {
            TeamDatas[i + 1] = NormalTeams[i];
        }

        int endIndex = NormalTeams.Count + 1;
        for (int i = 0; i < OffTeams.Count; i++)
        {
            TeamDatas[endIndex] = OffTeams[i];
            endIndex++;
        }

        NormalTeams.Clear();
        OffTeams.Clear();
        NormalTeams = null;
        OffTeams = null;

    }

    private void TeamHide()
    {

        // Slots past the member count are blanked rather than hidden: Init(null) still activates
        // ALL. With capacity 5 and 2 members, slots 2–4 show empty frames.
        for (int i = TeamDatas.Length; i < Teams.Count; i++)
        {
            Teams[i].Init(null);
        }

    }

    private void Btn_GousInit()
    {
        // The key includes the character name, so each character on the device keeps its own
        // invitation mode.
        string groupKey = "group_" + Global.mInterClient.mMainCharacter.mName;
        //2的时候是自动组队
        //是否自动接受组队邀请。通过playerprefs保存在本地:group_人物名:[0:自动拒绝，1:手动，2:自动接受]默认是2;
        if(!PlayerPrefs.HasKey(groupKey))
        {
            PlayerPrefs.SetInt(groupKey, 2);
        }
        int index = PlayerPrefs.GetInt(groupKey);

        // Leaves only the button at the stored mode index active; the index is used directly, so
        // the stored value must be a valid index into Btn_Gous.
        for (int i = 0; i < index; i++)
        {
            Btn_Gous[i].SetActive(false);
        }

        for (int i = index + 1; i < Btn_Gous.Length; i++)
        {
            Btn_Gous[i].SetActive(false);
        }
        Btn_Gous[index].SetActive(true);

    }

    /// <summary>
    /// Each of the three mode handlers hides the button for the stored mode, saves the new mode and
    /// shows its button, so exactly one stays visible, as in Btn_GousInit.
    /// </summary>
    public void Btn_AutoTeamClick()
    {
        Global.OpenCloseSound();
        string groupKey = "group_" + Global.mInterClient.mMainCharacter.mName;
        int index = PlayerPrefs.GetInt(groupKey);
        Btn_Gous[index].SetActive(false);
        PlayerPrefs.SetInt(groupKey, 2);
        Btn_Gous[2].SetActive(true);
    }

    public void Btn_MannalTeamClick()
    {
        Global.OpenCloseSound();
        string groupKey = "group_" + Global.mInterClient.mMainCharacter.mName;
        int index = PlayerPrefs.GetInt(groupKey);
        Btn_Gous[index].SetActive(false);
        PlayerPrefs.SetInt(groupKey, 1);
        Btn_Gous[1].SetActive(true);
    }

    public void Btn_RefuseTeamClick()
    {
        Global.OpenCloseSound();
        string groupKey = "group_" + Global.mInterClient.mMainCharacter.mName;
        int index = PlayerPrefs.GetInt(groupKey);
        Btn_Gous[index].SetActive(false);
        PlayerPrefs.SetInt(groupKey, 0);
        Btn_Gous[0].SetActive(true);
    }

    public void Btn_DissolutionClick()
    {
        Global.OpenCloseSound();
        // Leadership is checked before any confirmation is shown; non-leaders only get an alert.
        if (TeamSystemUtil.CheckIsLeader(string.Empty))
        {
            ConfirmWindowParam param = new ConfirmWindowParam();
            param.text = "是否解散当前队伍？[-]";
            param.clickbutton = DissolutionResult;
            param.needSelelctTipControl = false;
            param.selectKey = "DissolutionClick";
            // The confirmation window is requested by message; DissolutionResult gets the user's
            // answer and disbands only on true.
            MsgDispatch.SendMsg((uint)Message.Team_OperMessage, param, false);
        }
        else
        {
            Global.Alert("队长才能解散队伍");
        }
    }

    private void DissolutionResult(bool state)
    {
        if (state)
            Global.mInterClient.GroupDisband();
    }

    public void Btn_LeaveClick()
    {
        Global.OpenCloseSound();
        ConfirmWindowParam param = new ConfirmWindowParam();
        param.text = "是否离开当前队伍？[-]";
        param.clickbutton = LeaveGroupResult;
        param.needSelelctTipControl = false;
        param.selectKey = "LeaveGroupClick";
        // Same confirmation flow as dissolution, but open to any member; LeaveGroupResult leaves
        // only on true.
        MsgDispatch.SendMsg((uint)Message.Team_OperMessage, param, false);
    }


    private void LeaveGroupResult(bool state)
    {
        if (state)
            Global.mInterClient.LeaveGroup();
    }

    public void Btn_InvitationClick()
    {
        Global.OpenCloseSound();
        teamsystempanel.Btn_NearbyPlayers();
    }

    private void ItemsClick(GameObject g) {
        Global.OpenCloseSound();
        // Slot index comes from the parent's name set in TeamInit.
        int index = int.Parse(g.transform.parent.name);

        // The old highlight is cleared before the new click is validated. A click on an empty slot
        // or on yourself therefore removes the highlight while CurSelectindex still points at the
        // old slot.
        if(CurSelectindex != -1 && CurSelectindex != index)
        {
            Teams[CurSelectindex].SelectMark.SetActive(false);
        }

        if(Teams[index].data == null)
        {
            return;
        }

        string clickName = (string)Teams[index].data["name"];
        // The raw stored name is compared with the character's name, so your own slot never opens
        // the menu.
        if (clickName == Global.mInterClient.mMainCharacter.mName)
        {
            Global.Alert("无法对自己进行操作");
            return;
        }

        CurSelectindex = index;

        Teams[CurSelectindex].SelectMark.SetActive(true);
        SelectName = (string)Teams[CurSelectindex].data["name"];

        // Leaders get two extra entries, transfer leadership and kick. Non-leaders get empty
        // strings in those positions.
        if (!TeamSystemUtil.CheckIsLeader(string.Empty))
        {
            menupanel.Show(this, "查看装备", "加好友", "私聊", string.Empty, string.Empty);
        }
        else
        {
            menupanel.Show(this, "查看装备", "加好友", "私聊", "移交队长", "踢出队伍");
        }
    }

    /// <summary>
    /// The chosen label is matched against the same literal strings passed to menupanel.Show, so
    /// those must stay identical. Every action uses SelectName from the last accepted click; the
    /// transfer also passes that slot's online or offline state.
    /// </summary>
    public override void Requestor(FullShieldWindowMsg menu)
    {
        switch (menu.submenu)
        {
            case "查看装备":
                FullShieldWindowMsg msg = new FullShieldWindowMsg("角色信息", "属性", SelectName);
                UIManager.GetInstance().Open("afmenu", msg);
                menupanel.Close();
                break;
            case "加好友":
                MsgDispatch.SendMsg((uint)Message.Friend_NameMessage, SelectName, false);
                menupanel.Close();
                break;
            case "私聊":
                OtherCharacterOption.Whisper(SelectName);
                menupanel.Close();
                break;
            case "移交队长":
                TeamSystemUtil.Transfer_Captain(Teams[CurSelectindex].state, SelectName);
                menupanel.Close();
                break;
            case "踢出队伍":
                TeamSystemUtil.Kick_Out(SelectName);
                menupanel.Close();
                break;
        }
        menupanel.Close();
       
    }


    public void SliderValueUpdate()
    {
        // The arrow stays visible until the slider reaches 0.99.
        JianTou.SetActive(Slider.value < 0.99f);
    }


    /// <summary>
    /// Holds the view handles for one slot plus the member data it currently shows; null data marks
    /// an empty slot, which ItemsClick ignores.
    /// </summary>
    private class ItemStruct {

        public GameObject ALL;
        public GameObject LeaderMark;
        public UISprite ICO;
        public UILabel PowerLabel;
        public UILabel NameLabel;
        public UILabel Worklabel;
        public UILabel LVLabel;
        public GameObject SelectMark;
        public Dictionary<object, object> data;
        /// <summary>
        /// Holds "在线" or "离线" as set in InitStart; Requestor passes it to Transfer_Captain.
        /// </summary>
        public string state;
        public string realname;
        public GameObject ICOkuan;
        public GameObject PowerBG;





        /// <summary>
        /// Order matters: leader mark, activate, clear selection, then store data and render. A
        /// null data still leaves the slot active but blank.
        /// </summary>
        public void Init(Dictionary<object, object> data,bool isLeader = false) {
            ISLeaderMark(isLeader);
            ActiveStateUpdate(true);
            SelectMark.SetActive(false);

            this.data = data;

            InitStart();
        }

        private void InitStart()
        {

            if (data != null)
            {
                ICOkuan.SetActive(true);
                PowerBG.SetActive(true);

                int Genders = (int)data["genders"];

                int Job = (int)data["jobs"];
                int OldJob = Job;
                //离线状态后面添加大数
                int LX = Job / 1000;
                if (Job > 99999)
                {
                    OldJob = Job - LX * 1000;
                }



                // Values other than 100–102 match no case and leave the previous sprite and work
                // label in place.
                switch (OldJob)
                {
                    case 100:
                        // Genders 200 picks the male sprite; any other value picks the female one.
                        if (Genders == 200)
                        {
                            ICO.spriteName = "MaleSoldiers";
                        }
                        else
                        {
                            ICO.spriteName = "FemaleSoldiers";
                        }
                        Worklabel.text = "战士";
                        break;
                    case 101:
                        if (Genders == 200)
                        {
                            ICO.spriteName = "MaleMaster";
                        }
                        else
                        {
                            ICO.spriteName = "FemaleMaster";
                        }
                        Worklabel.text = "法师";
                        break;
                    case 102:
                        if (Genders == 200)
                        {
                            ICO.spriteName = "MalePriests";
                        }
                        else
                        {
                            ICO.spriteName = "FemalePriests";
                        }
                        Worklabel.text = "道士";
                        break;
                }

                realname = (string)data["name"];

                // Called after the sprite name is set, so the widget resizes to the newly chosen
                // sprite.
                ICO.MakePixelPerfect();

                if (Job > 99999)
                {
                    ICO.color = Color.black;
                    state = "离线";
                }
                else
                {
                    ICO.color = Color.white;
                    state = "在线";
                }




                // Only the displayed name goes through GetNameNOAreaCode; realname keeps the raw
                // value.
                NameLabel.text = Global.GetNameNOAreaCode(realname);

                LVLabel.text = "LV." + (int)data["levels"];

                int fight = (int)data["comat_effectiveness"];
                PowerLabel.text = fight.ToString();
            }
            else
            {
                // An empty slot clears every label and hides its icon frame and power background,
                // but the slot itself stays active.
                ICO.spriteName = string.Empty;
                PowerLabel.text = string.Empty;
                NameLabel.text = string.Empty;
                Worklabel.text = string.Empty;
                LVLabel.text = string.Empty;
                SelectMark.SetActive(false);
                realname = string.Empty;
                ICOkuan.SetActive(false);
                PowerBG.SetActive(false);
            }
        }

        public void ActiveStateUpdate(bool State)
        {
            ALL.SetActive(State);
        }

        public void ISLeaderMark(bool state)
        {
            LeaderMark.SetActive(state);
        }
    }



}
