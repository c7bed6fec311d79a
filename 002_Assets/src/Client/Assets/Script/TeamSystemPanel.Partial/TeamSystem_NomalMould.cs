/*
 * Shows one of four player lists in a scroll grid of reused rows and handles the action menu for a
 * selected row. Show stores the list type and a server response stream. DataInit decodes the
 * stream into NearGroupDtatas for type 1 or NormalDatas for types 2 to 4 and sets ISHave; Init
 * then calls the matching fill method or shows an empty-list tip. CreateItem adds rows as needed,
 * and the fill methods write one row per entry and hide the rest. Clicking a row goes through
 * ItemsClick and MenuInit, which record the selection and open menupanel; the chosen option comes
 * back through Requestor.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using GroupMsg;
using DG.Tweening;
using ZalvaNo;

public class TeamSystem_NomalMould : CustomBehavior
{
	public UILabel FristLabel;

	public UILabel SecondLabel;

	public UILabel ThreeLabel;

	public UILabel FourLabel;

	public UILabel FiveLabel;

	public UILabel TipLabel;

	public GameObject Title;

	public GameObject[] others;

    public Transform Gird;

    public UIScrollView scrollview;

    public GameObject ItemPrefab;

	public TeamSystem_MenuPanel menupanel;

    private const int ConfirmWindowMsgId = 32879;

    //它的类型
    int type;

    //当前队伍被选中的标记
    int CurSelectItemIndex;

    //当前被选择的人名
    private string SelectName;
    //当前选中的队伍的ID，入队用
    private int SelectGroupID;

    /// <summary>
    /// Cached references to one pooled row and its child labels. They are filled once in
    /// CreateItem, so refreshes never search the row's children again.
    /// </summary>
    struct ItemStruct 
    {
        public GameObject All;

        public GameObject SelectMark;

		public UILabel FristLabel;

		public UILabel SecondLabel;

		public UILabel ThreeLabel;

		public UILabel FourLabel;
		
		public UILabel FiveLabel;
    }

    /// <summary>
    /// Row pool that only grows. Entry i is the row object named i at y = -68 * i, and the same
    /// index addresses the current data array. The field type (1 to 4) selects the data array and
    /// headers, and CurSelectItemIndex is -1 when no row is selected.
    /// </summary>
    private List<ItemStruct> items = new List<ItemStruct>();

    /// <summary>
    /// Raw server response handed to Show. Null makes DataInit report an empty list for the current
    /// type.
    /// </summary>
    Stream streamtemp;

    /// <summary>
    /// 公用数据申明
    /// </summary>
    

    //有无队伍,用来处理一些显示逻辑
    bool ISHave = true;
    //附近队伍数据
    GroupMsg.sGroupNearGroupInfo[] NearGroupDtatas;
    // 公用同样结构数据
    GroupMsg.sGroupCommonInfo[] NormalDatas;

    #region 类型1显示逻辑
	/// <summary>
	/// Runs on each tab switch or refresh. It caches type and stream, shows the panel, registers
	/// hide as the owner's HideDel and clears the old selection mark. DataInit must run before
	/// Init, because Init reads the ISHave flag and arrays that DataInit sets.
	/// </summary>
	public void Show(TeamSystemPanel teamsysteampanel,int type, Stream streamtemp)
    {
        if (scrollview == null)
        {
            // Falls back to the scroll view on the grid's parent when none is assigned.
            scrollview = Gird.parent.GetComponent<UIScrollView>();
        }

        this.type = type;
        this.streamtemp = streamtemp;
		base.gameObject.SetActive (true);
		for (int i = 0; i < others.Length; i++)
        {
			others [i].SetActive (true);
		}
		Title.SetActive (true);
        teamsysteampanel.HideDel = hide;
        // The count check skips an index that no longer has a row. The mark is turned off before
        // the index is reset to -1.
        if (CurSelectItemIndex != -1 && items.Count > CurSelectItemIndex)
        {
            items[CurSelectItemIndex].SelectMark.SetActive(false);
        }

        CurSelectItemIndex = -1;
		DataInit ();
        Init();
	}
	/// <summary>
	/// Hides rows, extra widgets and the menu, and unmarks the selected row. CurSelectItemIndex
	/// keeps its value until Show or Init resets it.
	/// </summary>
	public void hide()
    {
        for (int i = 0; i < others.Length; i++)
        {
            others[i].SetActive(false);
        }
        for (int i = 0; i < items.Count; i++)
        {
            items[i].All.SetActive(false);
        }
		menupanel.Close ();
        if (CurSelectItemIndex != -1)
        {
            items[CurSelectItemIndex].SelectMark.SetActive(false);
        }
    }
	public void HideTitle()
    {
        Title.SetActive(false);
    }

	/// <summary>
	/// Hides the tip and every pooled row without touching the data arrays.
	/// </summary>
	public void WaitInit()
    {
        TipLabel.gameObject.SetActive(false);

        ItemsHide();
    }

    /// <summary>
    /// Sets the five column headers for a type, using the same texts Init sets. Types 2 and 4 share
    /// texts, and any other value leaves the headers unchanged.
    /// </summary>
    public void TitleInit(int type)
    {
        switch (type)
        {
            case 1:
                FristLabel.text = "队长名称";
                SecondLabel.text = "队长等级";
                ThreeLabel.text = "队长职业";
                FourLabel.text = "队伍人数";
                FiveLabel.text = "所在公会";
                break;
            case 2:
                FristLabel.text = "玩家名称";
                SecondLabel.text = "玩家等级";
                ThreeLabel.text = "玩家职业";
                FourLabel.text = "攻击力";
                FiveLabel.text = "所在公会";
                break;
            case 3:
                FristLabel.text = "好友名称";
                SecondLabel.text = "好友等级";
                ThreeLabel.text = "好友职业";
                FourLabel.text = "攻击力";
                FiveLabel.text = "所在公会";
                break;
            case 4:
                FristLabel.text = "玩家名称";
                SecondLabel.text = "玩家等级";
                ThreeLabel.text = "玩家职业";
                FourLabel.text = "攻击力";
                FiveLabel.text = "所在公会";
                break;
        }
    }

    void ItemsHide()
    {
        for (int i = 0; i < items.Count; i++)
        {
            items[i].All.SetActive(false);
        }
    }
    /// <summary>
    /// Each type decodes its own response message with Global.ProtoDeserialize: type 1 fills
    /// NearGroupDtatas and types 2 to 4 fill NormalDatas. A null stream clears that array, sets
    /// ISHave false and returns. An empty list also sets ISHave false. Any other type value leaves
    /// the earlier data and ISHave unchanged.
    /// </summary>
    void DataInit()
    {
        switch (type)
        {
            case 1:
                if (streamtemp == null)
                {
                    NearGroupDtatas = null;
                    ISHave = false;
                    return;
                }
                Msg_S_C_Group_Answer_Near_Group_Info msg =
                    Global.ProtoDeserialize<Msg_S_C_Group_Answer_Near_Group_Info>(streamtemp);
                NearGroupDtatas = msg.infoList.ToArray();
                if (NearGroupDtatas.Length <= 0)
                {
                    ISHave = false;
                }
                else
                {
                    ISHave = true;
                }
                break;

            case 2:
                if (streamtemp == null)
                {
                    NormalDatas = null;
                    ISHave = false;
                    return;
                }
                Msg_S_C_Group_Answer_Near_Player_Info msg2 =
                    Global.ProtoDeserialize<Msg_S_C_Group_Answer_Near_Player_Info>(streamtemp);
                NormalDatas = msg2.infoList.ToArray();
                if (NormalDatas.Length <= 0)
                {
                    ISHave = false;
                }
                else
                {
                    ISHave = true;
                }
                break;
            case 3:
                if (streamtemp == null)
                {
                    NormalDatas = null;
                    ISHave = false;
                    return;
                }
                Msg_S_C_Group_Answer_My_Friend_Info msg3 =
                    Global.ProtoDeserialize<Msg_S_C_Group_Answer_My_Friend_Info>(streamtemp);
                NormalDatas = msg3.infoList.ToArray();
                if (NormalDatas.Length <= 0)
                {
                    ISHave = false;
                }
                else
                {
                    ISHave = true;
                }
                break;
            case 4:
                if (streamtemp == null)
                {
                    NormalDatas = null;
                    ISHave = false;
                    return;
                }
                Msg_S_C_Group_Answer_My_Guild_Info msg4 =
                    Global.ProtoDeserialize<Msg_S_C_Group_Answer_My_Guild_Info>(streamtemp);
                NormalDatas = msg4.infoList.ToArray();
                if (NormalDatas.Length <= 0)
                {
                    ISHave = false;
                }
                else
                {
                    ISHave = true;
                }
                break;
        }
          
    }
    /// <summary>
    /// Dispatches on type to a fill method when ISHave is true; otherwise it shows that type's
    /// empty-list tip and hides all rows. The header labels are set on both paths, and the loading
    /// tip is hidden on both paths.
    /// </summary>
    private void Init()
    {
        CurSelectItemIndex = -1;
        switch (type)
        {
            case 1:
                if (ISHave)
                {
                    TipLabel.gameObject.SetActive(false);
                    NearTeamsInit();
                }
                else
                {
                    TipLabel.gameObject.SetActive(true);
                    TipLabel.text = "附近暂无队伍，赶紧创建属于你的队伍吧！";
                    ItemsHide();
                    Global.uiMsgReceive.HideLoadingTip();
                }

                FristLabel.text = "队长名称";
                SecondLabel.text = "队长等级";
                ThreeLabel.text = "队长职业";
                FourLabel.text = "队伍人数";
                FiveLabel.text = "所在公会";
                break;
            case 2:
                if (ISHave)
                {
                    TipLabel.gameObject.SetActive(false);
                    NearPlayersInit();
                }
                else
                {
                    TipLabel.gameObject.SetActive(true);
                    TipLabel.text = "附近暂无玩家！";
                    ItemsHide();
                    Global.uiMsgReceive.HideLoadingTip();
                }
                FristLabel.text = "玩家名称";
                SecondLabel.text = "玩家等级";
                ThreeLabel.text = "玩家职业";
                FourLabel.text = "攻击力";
                FiveLabel.text = "所在公会";
                break;
            case 3:
                if (ISHave)
                {
                    TipLabel.gameObject.SetActive(false);
                    MyFriendsInit();
                }
                else
                {
                    TipLabel.gameObject.SetActive(true);
                    TipLabel.text = "暂无可组队的好友！";
                    ItemsHide();
                    Global.uiMsgReceive.HideLoadingTip();
                }
                FristLabel.text = "好友名称";
                SecondLabel.text = "好友等级";
                ThreeLabel.text = "好友职业";
                FourLabel.text = "攻击力";
                FiveLabel.text = "所在公会";
                break;
            case 4:
                if (ISHave)
                {
                    TipLabel.gameObject.SetActive(false);
                    MyGuildInit();
                }
                else
                {
                    TipLabel.gameObject.SetActive(true);
                    TipLabel.text = "暂无可组队的成员！";
                    ItemsHide();
                    Global.uiMsgReceive.HideLoadingTip();
                }
                FristLabel.text = "玩家名称";
                SecondLabel.text = "玩家等级";
                ThreeLabel.text = "玩家职业";
                FourLabel.text = "攻击力";
                FiveLabel.text = "所在公会";
                break;
        }

    }
    //附近队伍
    void NearTeamsInit()
    {
        CreateItem();
        if (NearGroupDtatas == null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].All.SetActive(false);
            }
            Global.uiMsgReceive.HideLoadingTip();
            return;
        }
        

        for (int i = 0; i < NearGroupDtatas.Length; i++)
		{
            items[i].FristLabel.text = Global.GetNameNOAreaCode(NearGroupDtatas[i].strName);
            items[i].SecondLabel.text = NearGroupDtatas[i].nLevel.ToString();
            items[i].ThreeLabel.text = GetJobName(NearGroupDtatas[i].nJob);
            string Color="[ffffff]";
            // A full team's count turns red: 5 members of 5 gives "[ff0000]5/5", while 3 of 5
            // gives "[ffffff]3/5".
            if (NearGroupDtatas[i].nMemberCount >= NearGroupDtatas[i].nMaxMemberCount)
			{
                Color = "[ff0000]";
			}
            items[i].FourLabel.text = Color + NearGroupDtatas[i].nMemberCount + "/" + NearGroupDtatas[i].nMaxMemberCount;
            items[i].FiveLabel.text = Global.GetNameNOAreaCode(NearGroupDtatas[i].strGuildName);
            items[i].All.SetActive(true);
		}
        // Surplus rows stay pooled but hidden. For example, 8 pooled rows and 3 teams hide rows 3
        // to 7.
        for (int i = NearGroupDtatas.Length; i < items.Count; i++)
        {
            items[i].All.SetActive(false);
        }
        // Moves the scroll view back to its start after the rows are refilled.
        scrollview.SetDragAmount(0, 0, false);
        Global.uiMsgReceive.HideLoadingTip();
    }

    /// <summary>
    /// Same fill as NearTeamsInit but over NormalDatas, with nPower in the fourth column instead of
    /// member counts. MyFriendsInit and MyGuildInit repeat this fill.
    /// </summary>
    void NearPlayersInit()
    {
        CreateItem();
        if (NormalDatas == null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].All.SetActive(false);
            }
            Global.uiMsgReceive.HideLoadingTip();
            return;
        }

        for (int i = 0; i < NormalDatas.Length; i++)
        {
            items[i].FristLabel.text = Global.GetNameNOAreaCode(NormalDatas[i].strName);
            items[i].SecondLabel.text = NormalDatas[i].nLevel.ToString();
            items[i].ThreeLabel.text = GetJobName(NormalDatas[i].nJob);
            items[i].FourLabel.text = NormalDatas[i].nPower.ToString();
            items[i].FiveLabel.text = Global.GetNameNOAreaCode(NormalDatas[i].strGuildName);
            items[i].All.SetActive(true);
        }
		for (int i = NormalDatas.Length; i < items.Count; i++)
        {
			items[i].All.SetActive(false);
		}
        scrollview.SetDragAmount(0, 0, false);
        Global.uiMsgReceive.HideLoadingTip();
    }
    void MyFriendsInit()
    {
        CreateItem();
        if (NormalDatas == null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].All.SetActive(false);
            }
            Global.uiMsgReceive.HideLoadingTip();
            return;
        }

        for (int i = 0; i < NormalDatas.Length; i++)
        {
            items[i].FristLabel.text = Global.GetNameNOAreaCode(NormalDatas[i].strName);
            items[i].SecondLabel.text = NormalDatas[i].nLevel.ToString();
            items[i].ThreeLabel.text = GetJobName(NormalDatas[i].nJob);
            items[i].FourLabel.text = NormalDatas[i].nPower.ToString();
            items[i].FiveLabel.text = Global.GetNameNOAreaCode(NormalDatas[i].strGuildName);
            items[i].All.SetActive(true);
        }
        for (int i = NormalDatas.Length; i < items.Count; i++)
        {
            items[i].All.SetActive(false);
        }
        scrollview.SetDragAmount(0, 0, false);
        Global.uiMsgReceive.HideLoadingTip();
    }
    void MyGuildInit()
    {
        CreateItem();
        if (NormalDatas == null)
        {
            for (int i = 0; i < items.Count; i++)
            {
                items[i].All.SetActive(false);
            }
            Global.uiMsgReceive.HideLoadingTip();
            return;
        }

        for (int i = 0; i < NormalDatas.Length; i++)
        {
            items[i].FristLabel.text = Global.GetNameNOAreaCode(NormalDatas[i].strName);
            items[i].SecondLabel.text = NormalDatas[i].nLevel.ToString();
            items[i].ThreeLabel.text = GetJobName(NormalDatas[i].nJob);
            items[i].FourLabel.text = NormalDatas[i].nPower.ToString();
            items[i].FiveLabel.text = Global.GetNameNOAreaCode(NormalDatas[i].strGuildName);
            items[i].All.SetActive(true);
        }
        for (int i = NormalDatas.Length; i < items.Count; i++)
        {
            items[i].All.SetActive(false);
        }
        scrollview.SetDragAmount(0, 0, false);
        Global.uiMsgReceive.HideLoadingTip();
    }
    /// <summary>
    /// Grows the pool to the current array's length, or to 0 when the array is null. It never
    /// removes rows, so a shorter list depends on the fill methods to hide the extras.
    /// </summary>
    void CreateItem()
    {
        int Number=0;
        if (type == 1)
        {
            if (NearGroupDtatas == null)
            {
                Number = 0;
            }
            else
            {
                Number = NearGroupDtatas.Length;
            }
        }
        else
        {
            if (NormalDatas == null)
            {
                Number = 0;
            }
            else
            {
                Number = NormalDatas.Length;
            }
        }

        if (Number > items.Count)
        {
            for (int i = items.Count; i < Number; i++)
            {
                GameObject go = (GameObject)GameObject.Instantiate(ItemPrefab);
                // The row's name is its index as text. ItemsClick parses that name back into an
                // index, so renaming rows breaks selection.
                go.name = (i).ToString();
                go.transform.SetParent(Gird);
                go.transform.localScale = Vector3.one;
                // Rows are spaced 68 units apart downward, so row 3 sits at y -204.
                go.transform.localPosition = new Vector3(0, -68 * (i), 0);
                
                ItemStruct temp = new ItemStruct();
                temp.All = go;
                // These child names must match the prefab exactly, including the lowercase
                // fourLabel. A missing child makes Find return null, and the following call
                // throws.
                temp.FristLabel = go.transform.Find("FristLabel").GetComponent<UILabel>();
                temp.SecondLabel = go.transform.Find("SecondLabel").GetComponent<UILabel>();
                temp.ThreeLabel = go.transform.Find("ThreeLabel").GetComponent<UILabel>();
                temp.FourLabel = go.transform.Find("fourLabel").GetComponent<UILabel>();
                temp.FiveLabel = go.transform.Find("FiveLabel").GetComponent<UILabel>();
                temp.SelectMark = go.transform.Find("SelectMark").gameObject;
                temp.SelectMark.SetActive(false);
                items.Add(temp);

                GameObject BtnGa=go.transform.Find("Btn_Clcik").gameObject;
                // The click handler receives the button object, whose parent is this row.
                UIEventListener.Get(BtnGa).onClick = ItemsClick;
                
            }
        }
    }
    /// <summary>
    /// Moves the selection mark to the clicked row and records the name and group id at the same
    /// index of the current type's array. It then opens menupanel with three options, whose texts
    /// must match the case labels in Requestor.
    /// </summary>
    void MenuInit(int index)
    {
        if (CurSelectItemIndex >= 0 && CurSelectItemIndex != index)
        {
            items[CurSelectItemIndex].SelectMark.SetActive(false);
        }
        CurSelectItemIndex = index;
        items[CurSelectItemIndex].SelectMark.SetActive(true);

        if (type == 1)
        {
            // Type 1 rows index NearGroupDtatas; all other types index NormalDatas.
            SelectName = NearGroupDtatas[CurSelectItemIndex].strName;
            SelectGroupID = NearGroupDtatas[CurSelectItemIndex].nGroupID;
        }
        else
        {
            SelectName = NormalDatas[CurSelectItemIndex].strName;
            SelectGroupID = NormalDatas[CurSelectItemIndex].nGroupID;
        }
        
        switch (type)
        {
            case 1:
                menupanel.Show(this, "查看装备", "私聊", "申请入队");
                break;
                //线上是申请入队  线下是邀请入队
            case 2:
                menupanel.Show(this, "查看装备", "私聊", "邀请入队");
                break;
            case 3:
                menupanel.Show(this, "查看装备", "私聊", "邀请入队");
                break;
            case 4:
                menupanel.Show(this, "查看装备", "私聊", "邀请入队");
                break;
        }
    }
	/// <summary>
	/// Handles the option chosen in menupanel, matched by its exact text and acting on SelectName
	/// or SelectGroupID.
	/// </summary>
	public override void Requestor (FullShieldWindowMsg menu)
    {
        switch (menu.submenu)
        {
            case "查看装备":
                FullShieldWindowMsg msg = new FullShieldWindowMsg("角色信息", "属性", SelectName);
                UIManager.GetInstance().Open("afmenu", msg);
                menupanel.Close();
                break;
            case "私聊":
                OtherCharacterOption.Whisper(SelectName); menupanel.Close();
                break;
            case "申请入队":
                // A player already in a group (mGroupID not 0) gets an alert, and the return
                // leaves the menu open.
                if (Global.mInterClient.mMainCharacter.mGroupID != 0)
                {
                    Global.Alert("你已在队伍中");
                    return;
                }
                Global.mInterClient.JoinGroup(SelectGroupID);
                menupanel.Close();
                break;
            case "邀请入队":
                if (Global.mInterClient.mMainCharacter.mGroupID != 0)
                {
                    if (!CheckIsLeader())
                    {
                        string text = "您不是队长";
                        Global.Alert(text);
                    }
                }
                else //如果申请邀请的玩家有队伍，则提示确认是否申请加入
                {
                    // When the local player has no group but the target's SelectGroupID is
                    // non-zero, a confirm dialog offers to apply to that group.
                    // StartApplyJointTeam receives the answer, and the return skips FastTeam.
                    if (SelectGroupID != 0)
                    {
                        ConfirmWindowParam param = new ConfirmWindowParam();
                        param.text = "[ffffff]玩家已有队伍，是否要申请加入该队伍？[-]";
                        param.clickbutton = StartApplyJointTeam;
                        param.needSelelctTipControl = false;
                        param.selectKey = "Group_ApplyJoin";
                        MsgDispatch.SendMsg(ConfirmWindowMsgId, param, false);
                        return;
                    }
                }
                
                // Reached when the local player has a group, or when neither player has one.
                Global.mInterClient.FastTeam(SelectName);
                menupanel.Close();
                break;
        }        
    }

    void ItemsClick(GameObject g)
    {
        Global.OpenCloseSound();
        // g is the row's button, so its parent is the row whose name CreateItem set to the index.
        // For example, a parent named "4" selects row 4.
        int index = int.Parse(g.transform.parent.name);
        MenuInit(index);
    }

    /// <summary>
    /// Maps job codes 100, 101 and 102 to class names. Any other code returns null, which the label
    /// receives as its text.
    /// </summary>
    string GetJobName(int job)
    {
        switch (job)
        {
            case 100:
                return "战士";
                
            case 101:
                return "法师";
                
            case 102:
                return "道士";
               
        }
        return null;
    }

    /// <summary>
    /// With no argument, it compares the local character's own name with mGroupLeader, so it is
    /// true when the local player leads. Passing a name checks that name instead.
    /// </summary>
    bool CheckIsLeader(string name = "")
    {
        if (name == string.Empty)
        {
            name = Global.mInterClient.mMainCharacter.mName;
        }
        return Global.mInterClient.mMainCharacter.mGroupLeader == name;
    }

    /// <summary>
    /// Confirm-dialog callback: only a confirmed answer applies to join, using the current
    /// SelectGroupID.
    /// </summary>
    void StartApplyJointTeam(bool state)
    {
        if (state)
        {
            Global.mInterClient.JoinGroup(SelectGroupID);
        }
    }
}
#endregion
