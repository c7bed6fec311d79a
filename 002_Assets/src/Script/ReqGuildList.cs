/*
 * Builds the scrolling list of players asking to join the current guild, plus the row component
 * shared by the guild, member and request row prefabs. ReqSetData clears the grid and schedules
 * SetData shortly after. SetData turns each entry of the cached guild's mEnteringMembers into a
 * row prefab. It also keeps a plain ReqData copy of each row in arr, so ReqSearch can rebuild
 * filtered rows without server data. Rows hold a back-reference set by Init and report clicks
 * through SendMessage to named methods on it, such as TongGuo, JuJue, ReqOperate and OtherClick.
 * Accepting or refusing an applicant requires an officer title and then requests a fresh member
 * listing.
 */
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;
using ZalvaNo;

//数值
public class ReqData
{
    public string Name;
    public string Level;
    public string Job;
    public string Sex;
    /// <summary>
    /// The nick_name exactly as received, kept apart from Name, which holds the display text. The
    /// constructor leaves it null, so the caller fills it after construction.
    /// </summary>
    public string RawName;
    public ReqData(string name, string level, string job, string sex)
    {
        Name = name;
        Level = level;
        Job = job;
        Sex = sex;
    }
}

public class ReqGuildList : MonoBehaviour 
{
	public GameObject ReqList;
    public GameObject ReqListPref;
    public UIScrollBar mScrollBar;
    public UIGrid Grid;

    public GameObject FunButton;

    //遮罩
    GameObject loading;

    //0未点击 1已点击
    private int ReqOperationStat = 0;

    //判断公会名字
    private string guildname;

    //数据集合
    private string ReqName = string.Empty;
    /// <summary>
    /// Snapshot of the rows last built by SetData. ReqSearch only reads it, so searches never
    /// shrink it; it is replaced only when SetData runs with a non-null entry list.
    /// </summary>
    private List<ReqData> arr = new List<ReqData>();

    //自动同意按钮
    public GameObject AutoAgree;
    public GameObject AutoAgree_gou;
    /// <summary>
    /// Subscribed in Awake and removed in OnDestroy, so the auto-accept tick follows guild-info
    /// messages even while this object is inactive.
    /// </summary>
    private void Awake()
    {
        MsgDispatch.AddListener(MSG.MSG_INTER_GUILD_INFO, Process_GUILD_INFO);
    }

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener(MSG.MSG_INTER_GUILD_INFO, Process_GUILD_INFO);
    }

    private void Process_GUILD_INFO(object param)
    {
        // An mGuildSet of 1 shows the tick; any other value hides it.
        AutoAgree_gou.SetActive(Global.mInterClient.mMainCharacter.mGuildSet == 1);
    }

    void Start()
    {
        FunButton.gameObject.SetActive(false);
        // Titles of 103 and above see the auto-accept toggle. That covers the elder, vice leader
        // and leader codes, but not the member code 102.
        AutoAgree.SetActive(Global.mInterClient.mMainCharacter.mGuildTitle >= 103);
        AutoAgree_gou.SetActive(Global.mInterClient.mMainCharacter.mGuildSet == 1);
    }

    public void Init(GameObject target)
    {
        loading = target;
    }

    /// <summary>
    /// The grid is emptied immediately. Any pending SetData is cancelled before a new one is
    /// scheduled 0.01 s later, so rapid calls result in one build that uses the latest name.
    /// </summary>
    public void ReqSetData(string name)
    {
        guildname = name;
        ReqClearData();
        CancelInvoke("SetData");
        Invoke("SetData", 0.01f);
    }
    //设置帮会申请列表数据
    public void SetData()
    {
        // When the guild isn't cached, this returns before FunButton, the mask or arr change. A
        // null mEnteringMembers below likewise leaves arr holding the previous rows.
        if (!Global.mInterClient.mGuildList.ContainsKey(guildname))
        {
            return;
        }

        if (Global.mInterClient.mMainCharacter.mGuildTitle == 102)
            FunButton.gameObject.SetActive(false);
        else
            FunButton.gameObject.SetActive(true);


        InterMsg.InterGuild temp = Global.mInterClient.mGuildList[guildname];
        

        Dictionary<object, object> members = temp.mEnteringMembers;
        if (members == null)
        {
            return;
        }
        arr.Clear();
        // The mask is shown and hidden within the same call, around the loop, which runs
        // synchronously.
        loading.SetActive(true);
        foreach (Dictionary<object, object> member in members.Values)
        {
            GameObject gameObj = (GameObject)GameObject.Instantiate(ReqListPref);
			
            //新对象的世界坐标保持不变的话，则其父级变了之后本地坐标会改变
            gameObj.transform.parent = Grid.transform;
            gameObj.transform.localScale = Vector3.one;

            // Only z is zeroed after reparenting; x and y are left for Grid.Reposition to lay out.
            gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x, gameObj.transform.localPosition.y, 0);
            guildData gData = gameObj.GetComponent<guildData>();
            gData.Init(this.gameObject);
            gData.SetData(member);
            // Copies the labels after guildData.SetData has formatted them, so Name holds the text
            // produced by Global.ChangeAreaNumber.
            ReqData myArr = new ReqData(gData.SHENQINGREN.text, gData.DENGJI.text, gData.ZHIYE.text, gData.XINGBIE.text);
            myArr.RawName = gData.SHENQINGREN_NAMA;
            arr.Add(myArr);
        }
        Grid.Reposition();
        loading.SetActive(false);
    }
    //清空帮会申请列表数据
    private void ReqClearData()
    {
        NGUITools.DestroyChildren(Grid.transform);
        Grid.Reposition();
    }

    //帮会申请 操作
    public void ReqOperate(string name)
    {
        // Two-state selection. The first call stores the name, but only for the leader or vice
        // leader. A later call resets the state through OtherClick and reselects only if the name
        // differs, so clicking the same row twice clears the selection.
        if (ReqOperationStat == 0)
        {
            if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000 || Global.mInterClient.mMainCharacter.mGuildTitle == 200)
            {
                ReqOperationStat = 1;
                ReqName = name;
            }
            else
            {
                Global.Alert("权限不够,无法进行此项操作");
            }
        }
        else
        {
            OtherClick();
            if (ReqName != name)
            {
                ReqOperationStat = 1;
                ReqName = name;
            }
        }
    }

    //通过所有
    public void AllAgree()
    {
        // Reads the live cached guild rather than arr. Each TongGuo call sends its own request,
        // clears the grid and asks for a listing, so n applicants produce n of each.
        InterMsg.InterGuild temp = Global.mInterClient.mGuildList[guildname];
        Dictionary<object, object> members = temp.mEnteringMembers;
        foreach (Dictionary<object, object> member in members.Values)
        {
            TongGuo((string)member["nick_name"]);
        }
    }

    //拒绝所有
    public void AllRefuse()
    {
        InterMsg.InterGuild temp = Global.mInterClient.mGuildList[guildname];
        Dictionary<object, object> members = temp.mEnteringMembers;
        foreach (Dictionary<object, object> member in members.Values)
        {
            JuJue((string)member["nick_name"]);
        }
    }
    /// <summary>
    /// 自动同意
    /// </summary>
    public void AutoAgreeClick()
    {
        Global.OpenCloseSound();
        // Flips mGuildSet between 0 and 1 on the server; any other value sends nothing. The tick
        // is not changed here; Process_GUILD_INFO updates it when a guild-info message arrives.
        if (Global.mInterClient.mMainCharacter.mGuildTitle < 103)
        {
            Global.Alert("权限不够,无法更改此设置");
            return;
        }
        else
        {
            switch (Global.mInterClient.mMainCharacter.mGuildSet)
            {
                case 0: Global.mInterClient.ChangeGuildSet(Global.mInterClient.mMainCharacter.mGuildName, 1);
                    break;
                case 1: Global.mInterClient.ChangeGuildSet(Global.mInterClient.mMainCharacter.mGuildName, 0);
                    break;
            }
        }
    }

    //通过
    public void TongGuo(string reqName)
    {
        // Clears any pending row selection first. The leader, vice leader and elder send the
        // change with value 1, while JuJue sends 0 for the same applicant. Afterwards the grid is
        // emptied at once and a member listing with argument 100 is requested.
        OtherClick();
        if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000 || Global.mInterClient.mMainCharacter.mGuildTitle == 200 || Global.mInterClient.mMainCharacter.mGuildTitle == 103)
        {
            Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, reqName, 1);
            ReqClearData();
            Global.mInterClient.ListGuildMember(Global.mInterClient.mMainCharacter.mGuildName,100);//刷新列表
        }
    }

    //拒绝
    public void JuJue(string reqName)
    {
        OtherClick();
        if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000 || Global.mInterClient.mMainCharacter.mGuildTitle == 200 || Global.mInterClient.mMainCharacter.mGuildTitle == 103)
        {
            Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, reqName, 0);
            ReqClearData();
            Global.mInterClient.ListGuildMember(Global.mInterClient.mMainCharacter.mGuildName,100);//刷新列表
        }
    }

    //申请列表搜索
    public void ReqSearch(string temp )
    {
        // Filters arr by applicant name with any 【…区】 tag removed; for example, 【3区】Hero matches
        // the search text ero. A name without such a tag is never added, even for an empty search.
        ReqClearData();//清除数据
        List<ReqData> ShowList = new List<ReqData>();//储存符合条件的数值
        foreach (ReqData item in arr)
        {
            Regex regex = new Regex(@"【(.*?)区】");
            Match name = regex.Match(item.Name);
            if (regex != null && name.Value != string.Empty)
            {
                string tempName = item.Name.Replace(name.Value, string.Empty);
                if (tempName.Contains(temp))
                {
                    ShowList.Add(item);
                }
            }
        }
        loading.SetActive(true);

        for (int i = 0; i < ShowList.Count; i++)
        {
            GameObject gameObj = (GameObject)GameObject.Instantiate(ReqListPref);
            //新对象的世界坐标保持不变的话，则其父级变了之后本地坐标会改变
            gameObj.transform.parent = Grid.transform;
            gameObj.transform.localScale = Vector3.one;
            // Rows built here get z = -1, whereas SetData's rows get 0.
            gameObj.transform.localPosition = new Vector3(gameObj.transform.localPosition.x, gameObj.transform.localPosition.y, -1);
            guildData gData = gameObj.GetComponent<guildData>();
            gData.Init(this.gameObject);

            gData.SHENQINGREN.text = ShowList[i].Name;
            gData.SHENQINGREN_NAMA = ShowList[i].RawName;
            gData.DENGJI.text = ShowList[i].Level;
            gData.ZHIYE.text = ShowList[i].Job;
            gData.XINGBIE.text = ShowList[i].Sex;
        }
        // Layout and scroll reset are deferred by 0.01 s through Invoke rather than done during
        // this call.
        Invoke("Reposition", 0.01f);
        loading.SetActive(false);
    }

    //重新排序
    public void Reposition()
    {
        // Lays out the grid, then returns to the top by resetting the scroll bar, the list's local
        // position and the panel's clip offset and region to fixed values.
        Grid.Reposition();
        mScrollBar.value = 0;
        ReqList.transform.localPosition = new Vector3(0, 122, -1);
        UIPanel mPanel = ReqList.GetComponent<UIPanel>();
        mPanel.clipOffset = Vector2.zero;
        mPanel.baseClipRegion = new Vector4(0, -160, 1046, 394);
    }
    //OtherClick
    public void OtherClick()
    {
        ReqOperationStat = 0;
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}

//帮会列表数据对象
public class guildData : MonoBehaviour
{
    //申请信息脚本
    public UILabel buttonText;
    public GameObject applyButton;
    /// <summary>
    /// Its openSprites flag and normalSprite are set together whenever the apply state is shown.
    /// </summary>
    public UIButton applyButtonSpriteName;

   
    //各帮会信息
    public UILabel GUILDNAME;
    public UILabel GUILDNUMB;
    public UILabel GUILDHUIZHANG;
    public UILabel GUILDLEVEL;


    //帮会的成员信息
    public UILabel MEMBERNAME;
    public UILabel MEMBERLEVEL;
    public UILabel MEMBERGONGXIAN;
    public UILabel MEMBERZHIWEI;
    public UILabel ZUIJINDENGLU;
    public UILabel MemberJob;

    /// <summary>
    /// 帮会信息悬浮选中
    /// </summary>
    public UISprite SelectSprite;
    [HideInInspector]
    public MemberType MemberTypeData;

    //申请列表
    public UILabel SHENQINGREN;
    /// <summary>
    /// Raw nick_name for this row. AgreeJoin and RefuseJoin send this value, while ReqOperateMSG
    /// sends the displayed label text instead.
    /// </summary>
    [HideInInspector]
    public string SHENQINGREN_NAMA;
    public UILabel DENGJI;
    public UILabel ZHIYE;
    public UILabel XINGBIE;
    public UILabel POWER;

    public GameObject FunButton;

    public UISprite BG1;
    public UISprite BG2;
    public UISprite TIP;

    //公会列表
    [HideInInspector]
    public string mGuildName = string.Empty;
    [HideInInspector]
    public int PAIMING;
	
    /// <summary>
    /// Receiver of every SendMessage this row makes. Init must set it before any click handler
    /// runs.
    /// </summary>
    private GameObject mtarget;
    public void Init(GameObject target)
    {
        mtarget = target;
    }
    /// <summary>
    /// NGUI calls this when the row itself is clicked; it cancels any pending selection on the
    /// target.
    /// </summary>
    void OnClick()
    {
        otherclick();
    }

    /// <summary>
    /// Subscribes on enable and unsubscribes on disable, so hidden rows ignore apply notifications.
    /// The apply button is hidden whenever the player already belongs to a guild.
    /// </summary>
    private void OnEnable()
    {
        MsgDispatch.AddListener(MSG.MSG_NOTIFY_APPLY_GUILD, OnNotifyApplyGuildChange);

		if(applyButton != null)
		{
			applyButton.SetActive(!GuildUtil.IsInGuild());
		}
    }

    private void OnDisable()
    {
        MsgDispatch.RemoveListener(MSG.MSG_NOTIFY_APPLY_GUILD, OnNotifyApplyGuildChange);
    }

    /// <summary>
    /// Returns at once when buttonText is not assigned. Otherwise the label and sprite show whether
    /// mGuildName is among the player's pending applications.
    /// </summary>
    private void OnNotifyApplyGuildChange(object param = null)
    {
        if (buttonText == null)
        {
            return;
        }

        applyButtonSpriteName.openSprites = true;
        if (GuildUtil.IsApplyingGuild(mGuildName))
        {
            buttonText.text = "取消申请";
            applyButtonSpriteName.normalSprite = "button_2";
        }
        else
        {
            buttonText.text = "申请加入";
            applyButtonSpriteName.normalSprite = "button_1";
        }
    }

    public void SetButtonInfo(string text, string spriteName)
    {
        buttonText.text = text;
        applyButtonSpriteName.openSprites = true;
        applyButtonSpriteName.normalSprite = spriteName;
    }
    
    /// <summary>
    /// Expects the keys nick_name, level, job, gender and power; a missing key throws. Job codes
    /// other than 100, 101 and 102 leave the previous ZHIYE text. Gender 200 shows 男 and any other
    /// value shows 女. The method ends by refreshing the apply button state.
    /// </summary>
    public void SetData(Dictionary<object, object> member)
    {
        SHENQINGREN_NAMA = (string)member["nick_name"];
        SHENQINGREN.text = Global.ChangeAreaNumber((string)member["nick_name"]); ;
        DENGJI.text = member["level"].ToString();
        switch ((int)member["job"])
        {
            case 100:
                ZHIYE.text = "[ff0000]战士[-]";
                break;
            case 101:
                ZHIYE.text = "[00ffff]法师[-]";
                break;
            case 102:
                ZHIYE.text = "[00ff00]道士[-]";
                break;
        }
        int xingbie = (int)member["gender"];
        XINGBIE.text = xingbie == 200 ? "男" : "女";
        POWER.text = ((int)member["power"]).ToString();

        if (Global.mInterClient.mMainCharacter.mGuildTitle == 102)
            FunButton.gameObject.SetActive(false);
        else
            FunButton.gameObject.SetActive(true);

        OnNotifyApplyGuildChange();
    }

    /// <summary>
    /// Chooses the action from the button's current label, which OnNotifyApplyGuildChange or
    /// SetButtonInfo set; any other label does nothing. A new application goes out only while
    /// GuildUtil reports the application limit not yet reached.
    /// </summary>
    public void JoinReqMSG()
    {
        PlaySound();

        if (buttonText.text.Equals("申请加入"))
        {
            if (GuildUtil.IsMaxApplyingGuild() == false)
            {
                mtarget.SendMessage("JoinReq", mGuildName);
            }
            else
            {
                Global.Alert("申请的公会数量过多");
            }
        }
        else if (buttonText.text.Equals("取消申请"))
        {
            mtarget.SendMessage("Unapply", mGuildName);
        }
    }
    //帮会申请操作
    public void ReqOperateMSG()
    {
        PlaySound();

        // Sends the displayed label text, which ReqOperate on the target stores as ReqName.
        mtarget.SendMessage("ReqOperate",SHENQINGREN.text);
    }
    //会员操作
    public void MemberOperateMSG()
    {
        PlaySound();
        // Passes this row component itself, so the target can read its fields.
        mtarget.SendMessage("MemberOperate",this);
    }
    public void otherclick()
    {
        mtarget.SendMessage("OtherClick");
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// 同意同门申请
    /// </summary>
    public void AgreeJoin()
    {
        // Routes to TongGuo on the target with the raw name. When the title check there passes,
        // the grid is cleared, including this row.
        mtarget.SendMessage("TongGuo", SHENQINGREN_NAMA);
    }
    /// <summary>
    /// 不同意同门申请
    /// </summary>
    public void RefuseJoin()
    {
        mtarget.SendMessage("JuJue", SHENQINGREN_NAMA);
    }
    /// <summary>
    /// 显示选中光晕
    /// </summary>
    public void ShowSelectSprite()
    {
        SelectSprite.gameObject.SetActive(true);
    }
    /// <summary>
    /// 隐藏选中光晕
    /// </summary>
    public void HideSelectSprite()
    {
        SelectSprite.gameObject.SetActive(false);
    }
}
