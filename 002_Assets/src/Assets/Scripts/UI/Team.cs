/*
 * Drives the team panel: it keeps a grid of TeamItem rows in step with the main character's group
 * members and sends group actions for a chosen row. Awake subscribes to group-info and group-state
 * messages. Group-info messages rebuild the rows through SetInfoData, and group-state messages
 * refresh level and state text through setStaData. Both methods defer the real work with Invoke by
 * 0.01 seconds. Clicking a row through Pitch_On opens OperationPanel and stores that member's name
 * and state, which Kick_Out, Transfer_Captain and the other actions then use before hiding the
 * panel.
 */
using UnityEngine;
using System.Collections.Generic;
using InterMsg;
using ZalvaNo;

public class Team : CustomBehavior {
    public const int MODE = Global.PLAYER_ATTACK_TEAM;

    public UIScrollBar itemScrollBar;
    public TeamItem itemPrefab;
    public UIGrid itemGrid;
    public GameObject TargetBG;
    public GameObject LeaveTeamButton;
    public UIToggle checkbox;

    public GameObject OperationPanel;
    /// <summary>
    /// Assigned in Start; IsShowingTeam only checks that it is not null.
    /// </summary>
    private static Team instance;

    /// <summary>
    /// 0 while OperationPanel is hidden, 1 while it shows the actions for operationName.
    /// </summary>
    private int OperationState = 0;
    /// <summary>
    /// Member count from the last rebuild; Leave_Team uses it to tell a lone leader from one with
    /// other members.
    /// </summary>
    private int numb = 0;
    public const int PAGE_COUNT = 5;
    public override void Requestor(FullShieldWindowMsg menu)
    {
        SetInfoData();
        setStaData();
    }

    public static bool IsShowingTeam() {
        return instance != null;
    }

    /// <summary>
    /// The same handlers are removed in OnDestroy, so these messages reach this instance only while
    /// it exists.
    /// </summary>
    void Awake() {
        MsgDispatch.AddListener((int)Agent.MSG_GROUP_INFO_CHANGE, Process_GROUP_INFO_CHANGE);
        MsgDispatch.AddListener((int)Agent.MSG_GROUP_STATE, Process_GROUP_STATE);
    }

    void OnDestroy() {
        MsgDispatch.RemoveListener((int)Agent.MSG_GROUP_INFO_CHANGE, Process_GROUP_INFO_CHANGE);
        MsgDispatch.RemoveListener((int)Agent.MSG_GROUP_STATE, Process_GROUP_STATE);
    }

    private void Process_GROUP_STATE(object param) {
        setStaData();
    }

    private void Process_GROUP_INFO_CHANGE(object param) {
        SetInfoData();
    }

    private void Start () {
        instance = this;
        OperationPanel.SetActive (false);
        // A missing key is written as 1 and starts the checkbox on; any stored value other than 1
        // starts it off.
        if (PlayerPrefs.HasKey ("group")) {
            int team_ID = PlayerPrefs.GetInt ("group");
            if(team_ID == 1)
            {
                checkbox.startsActive = true;
            }else
            {
                checkbox.startsActive = false;
            }
        } else {
            PlayerPrefs.SetInt ("group", 1);
            checkbox.startsActive = true;
        }
        itemScrollBar.value = 0.01f;
        itemScrollBar.barSize = 0.1f;
        itemScrollBar.Velvovan_IsChange = true;
    }

    public void SetInfoData () {
        ClearData();
        // The new rows are built 0.01 seconds later by setrealInfoData, after ClearData has queued
        // the old rows for destruction.
        Invoke ("setrealInfoData", 0.01f);
    }
    /// <summary>
    /// Member who would receive leadership when the leader leaves; chosen in setrealInfoData.
    /// </summary>
    private string nextNAME = string.Empty;
    private void setrealInfoData()
    {
        // Copies the group members into an array so the loop works on a snapshot of the
        // collection.
        Dictionary<object, object>[] members = new Dictionary<object, object>[Global.mInterClient.mMainCharacter.mGroupMembers.Count];
        Global.mInterClient.mMainCharacter.mGroupMembers.CopyTo(members);
        numb = members.Length;
        if(numb > 0)
        {
            LeaveTeamButton.SetActive(true);
        }else
        {
            LeaveTeamButton.SetActive(false);
        }
        nextNAME = string.Empty;
        // Walks backwards, so nextNAME becomes the last member in the list who is not the leader
        // and whose jobs value is under 100000; for example, A (leader), B, C gives C.
        for (int i = members.Length - 1; i >= 0; i--)
        {
            TeamItem team = (TeamItem)Instantiate(itemPrefab);
            if(string.IsNullOrEmpty(nextNAME)
                && (string)members[i]["name"] != Global.mInterClient.mMainCharacter.mGroupLeader
                && (int)members[i]["jobs"] < 100000)
            {
                nextNAME = (string)members[i]["name"];
            }
            team.SetTeamPanel (this);
            team.Init(members[i]);
            // Rows are therefore added in reverse member order.
            itemGrid.AddChild(team.transform);
            team.transform.localScale = Vector3.one;
        }
        itemGrid.Reposition();
    }
    public void setStaData()
    {
        Invoke("setrealStaData", 0.01f);
    }
    private void setrealStaData()
    {
        Dictionary<object, object>[] members = new Dictionary<object, object>[Global.mInterClient.mMainCharacter.mGroupMembers.Count];
        Global.mInterClient.mMainCharacter.mGroupMembers.CopyTo(members);
        for (int i = 0; i < members.Length; i++)
        {
            foreach (Transform item in itemGrid.transform)
            {
                if (item.gameObject.name == (string)members[i]["name"])
                {
                    TeamItem team = item.gameObject.GetComponent<TeamItem>();
                    if (members[i].ContainsKey("state"))
                    {
                        team.labelLevel.text = members[i]["levels"].ToString();
                        // Only states 100, 101 and 102 change the state label; any other value
                        // leaves it as it was.
                        switch ((int)members[i]["state"])
                        {
                            case 100:
                                team.labelState.text = "离线";
                                team.labelState.color = new Color(181f/255,181f/255,180f/255);
                                break;
                            case 101:
                            case 102:
                                team.labelState.text = "在线";
                                team.labelLevel.text = ((int)members[i]["levels"]).ToString();
                                break;
                        }
                    }
                }
            }
        }
    }

    public void ClearData()
    {
        // Destroys every row currently under the grid before repositioning it.
        foreach (Transform item in itemGrid.transform)
        {
            Destroy(item.gameObject);
        }
        itemGrid.Reposition();
    }

    void Creat_Team () {
        // A create request is sent only when the group ID is 0; otherwise an alert is shown.
        if (Global.mInterClient.mMainCharacter.mGroupID == 0) {
            Global.mInterClient.CreateGroup (0);
        } else {
            Global.Alert("您已有队伍");
        }
    }

    public void Leave_Team () {
        if (Global.mInterClient.mMainCharacter.mGroupID == 0) {
            return;
        }
        // A leader with other members first hands leadership to nextNAME, when one was found, and
        // then leaves; a lone leader or a non-leader just leaves.
        if(CheckIsLeader ()) {
            if (this.numb == 1) {
                Global.mInterClient.LeaveGroup();
            } else {
                if (!string.IsNullOrEmpty(nextNAME)) {
                    Global.mInterClient.GroupSetLeader(nextNAME);
                }
                Global.mInterClient.LeaveGroup();
            }
        }else {
            Global.mInterClient.LeaveGroup();
        }
    }

    private string operationName = string.Empty;
    private string STATE = string.Empty;
    /// <summary>
    /// With the panel hidden, a click on another member opens it at that row. With the panel shown,
    /// any click hides it first and reopens it only for a different member, so a second click on
    /// the same row just closes it. Clicks on the main character only raise an alert.
    /// </summary>
    public void Pitch_On (Getnameandpos doteam) {
        if (OperationState == 0) {
            if (doteam.name != Global.mInterClient.mMainCharacter.mName) {
                OperationPanel.transform.position = new Vector3 (doteam.xpos, doteam.ypos, 0);
                // Offsets the panel from the row position by half of TargetBG's scale to the right
                // and downward, and sets z to -10.
                OperationPanel.transform.localPosition = new Vector3 (OperationPanel.transform.localPosition.x + TargetBG.transform.localScale.x / 2, OperationPanel.transform.localPosition.y - TargetBG.transform.localScale.y / 2, -10.0f);
                OperationPanel.SetActive (true);
                this.OperationState = 1;
                this.operationName = doteam.name;
                this.STATE = doteam.state;
            } else {
                Global.Alert("无法对自己进行操作");
            }
        } else {
            OtherClick();
            if (doteam.name == Global.mInterClient.mMainCharacter.mName) {
                Global.Alert("无法对自己进行操作");
            } else if (this.operationName != doteam.name) {
                OperationPanel.transform.position = new Vector3 (doteam.xpos, doteam.ypos, 0);
                OperationPanel.transform.localPosition = new Vector3 (OperationPanel.transform.localPosition.x + TargetBG.transform.localScale.x / 2, OperationPanel.transform.localPosition.y - TargetBG.transform.localScale.y / 2, -10.0f);
                OperationPanel.SetActive (true);
                this.OperationState = 1;
                this.operationName = doteam.name;
                this.STATE = doteam.state;
            }
        }
    }
    private void OtherClick () {
        OperationPanel.SetActive (false);
        this.OperationState = 0;
    }

    public void Kick_Out () {
        if(! CheckIsLeader ()){
            OtherClick();
            Global.Alert("您不是队长");
            return;
        }
        OperationPanel.SetActive (false);
        this.OperationState = 0;
        Global.mInterClient.GroupKickMember (operationName);
    }

    public void Transfer_Captain () {
        // STATE is the text captured in Pitch_On; only the exact online label lets the transfer go
        // on, and this check runs before the leader check.
        if (this.STATE.Equals("在线") == false) {
            Global.Alert("该玩家不在线,无法移交队长");
            return;
        }
        if(! CheckIsLeader ()){
            OtherClick();
            Global.Alert("您不是队长");
            return;
        }
        OperationPanel.SetActive (false);
        this.OperationState = 0;
        Global.mInterClient.GroupSetLeader (operationName);
    }

    public void Add_Friend () {
        OtherClick ();
        // Sends the chosen member's name as a message for whichever listener handles
        // MSG_SEND_STRING.
        MsgDispatch.SendMsg ((int)Agent.MSG_SEND_STRING, operationName);
    }

    public void Check_Equip () {
        OtherClick ();
        Ranking.CheckPlayer (this.operationName);
    }

    public void Private_Chat () {
        OtherClick ();
        OtherCharacterOption.Whisper (this.operationName);
    }

    void Enable_Team () {
        // Stores 1 when the checkbox is on and 0 otherwise; Start reads this key back.
        if (checkbox.value) {
            PlayerPrefs.SetInt("group",1);
        } else {
            PlayerPrefs.SetInt("group",0);
        }
    }

    void PlaySound () {
        Global.OpenCloseSound ();
    }
    void CloseTeam () {
        PlaySound ();
    }

    private bool CheckIsLeader() {
        // Leadership is decided by comparing the locally held leader name with the main
        // character's name.
        return Global.mInterClient.mMainCharacter.mGroupLeader == Global.mInterClient.mMainCharacter.mName;
    }
}
