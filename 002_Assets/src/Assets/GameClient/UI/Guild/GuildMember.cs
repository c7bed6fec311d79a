/*
 * Shows the member roster of the player's guild and carries out per-member actions. SetMemberData
 * turns a guild's raw member dictionaries into MemberType entries with an online or offline
 * caption, sorts them with SortList and schedules ReGrid. ReGrid reuses a row per member name from
 * guildDataDic, creates missing rows, destroys rows for departed members, and greys offline rows
 * so a persisted toggle can hide them. MemberOperate records the chosen row and its name in
 * MemberName and opens the operation panel. The action methods then read MemberName, check the
 * viewer's own guild title, send chat, friend, team or title-change requests, and mostly
 * re-request the member list afterwards.
 */
using System.Collections;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class GuildMember : MonoBehaviour
{
	public GameObject MemberOperationPanel;
	/// <summary>
	/// Fetched from MemberOperationPanel in Start; UpdateButtonState(-1) is used for "no member
	/// selected".
	/// </summary>
	MemberOperation MemberOperationFun;

	public GameObject ChuanWeiPanel;
	public UILabel chuanweiname;

	public GameObject MemberList;
	public GameObject MemberListPref;
	public UIScrollBar mScrollBar;

	public GameObject appellation;

	public GameObject SelectSprite;
	public UILabel OnlineMemberTip;
	/// <summary>
	/// True hides offline rows and shows SelectSprite; it is persisted under the PlayerPrefs key
	/// "showInlineMember".
	/// </summary>
	private bool IsShowNoOnlineMember;

	public UIGrid Grid;
	GameObject loading;

	List<MemberType> arr = new List<MemberType>();

	/// <summary>
	/// Row component per member name, kept across ReGrid calls so members still present reuse their
	/// existing row object.
	/// </summary>
	Dictionary<string, guildData> guildDataDic = new Dictionary<string, guildData>();
	/// <summary>
	/// During ReGrid this starts as every known name and loses each name still in arr; the names
	/// left over are destroyed.
	/// </summary>
	List<string> guildDataTemporaryList = new List<string>();

	int namecom = 1;
	int levelcom = 1;
	int gongcom = 1;

	/// <summary>
	/// Grey (#7d7d7d) applied to every label of an offline member's row.
	/// </summary>
	private Color grayColor = new Color(0x7d / 255f, 0x7d / 255f, 0x7d / 255f);

	/// <summary>
	/// Confirmation text built by MemberOperate from the viewer's title, then shown by chuanwei.
	/// </summary>
	string chuanweitext;

	/// <summary>
	/// 0 means the operation panel is closed, and 1 means it is open for MemberName; OtherClick
	/// resets it to 0.
	/// </summary>
	int MemberOperationStat = 0;
	string MemberName;
	guildData selectGuildData;

	/// <summary>
	/// Offline rows from the last ReGrid, shown or hidden as a group by changeOnlineMemberState.
	/// </summary>
	List<GameObject> CacheNoOnlineMember = new List<GameObject>();

	/// <summary>
	/// The preference is seeded with 0 on first run, so offline members are shown by default.
	/// </summary>
	void Start()
	{

		MemberOperationPanel.SetActive(false);
		ChuanWeiPanel.SetActive(false);
		appellation.SetActive(false);

		MemberOperationFun = MemberOperationPanel.GetComponent<MemberOperation>();
		MemberOperationFun.Init();
		MemberOperationFun.UpdateButtonState(-1);

		if (!PlayerPrefs.HasKey("showInlineMember"))
		{
			PlayerPrefs.SetInt("showInlineMember", 0);
		}
		int isShow = PlayerPrefs.GetInt("showInlineMember");
		IsShowNoOnlineMember = isShow == 1 ? true : false;
	}

	/// <summary>
	/// ClearMemberData(true) destroys any rows already under the grid.
	/// </summary>
	public void Init(GameObject target)
	{
		loading = target;
		ClearMemberData(true);
	}
	public void SetMemberData(string guildname)
	{
		// Nothing changes while GuildUtil.IsInReqGuild() is true; the previous roster stays, as it
		// also does when the guild is not cached or has no member dictionary.
		if (GuildUtil.IsInReqGuild())
		{
			return;
		}

		if (Global.mInterClient.mGuildList.ContainsKey(guildname))
		{
			var guild = Global.mInterClient.mGuildList[guildname];
			var members = guild.mRealMembers;

			if (members != null)
			{
				arr.Clear();
				foreach (Dictionary<object, object> item in members.Values)
				{
					//离线时长：天，小时，分钟
					int[] outputtimearr = AFUtils.GetIntsTime(AFUtils.GetCurrentTime(), AFUtils.TimeStamp2Seconds(((int)item["lasttime"]).ToString()));
					string OnlineTip = string.Empty;

					// Only the value 1 counts as online; any other value takes the offline caption
					// path.
					int isOnline = (int)item["online"];

					StringBuilder buffer = new StringBuilder();

					if (isOnline == 1)
					{
						OnlineTip = "在线";
					}
					else
					{
						// The caption uses the largest nonzero unit: 0 days, 3 hours and 20
						// minutes gives 3 hours, and all zeros still shows 1 minute.
						if (outputtimearr[0] > 0)
						{
							buffer.Append("离线");
							buffer.Append(outputtimearr[0]);
							buffer.Append("天");
							OnlineTip = buffer.ToString();
						}
						else if (outputtimearr[1] > 0)
						{
							buffer.Append("离线");
							buffer.Append(outputtimearr[1]);
							buffer.Append("小时");
							OnlineTip = buffer.ToString();
						}
						else if (outputtimearr[2] > 0)
						{
							buffer.Append("离线");
							buffer.Append(outputtimearr[2]);
							buffer.Append("分钟");
							OnlineTip = buffer.ToString();
						}
						else
						{
							buffer.Append("离线");
							buffer.Append("1");
							buffer.Append("分钟");
							OnlineTip = buffer.ToString();
						}
					}

					// Each raw dictionary must hold these keys with these types, otherwise the
					// indexer or the cast throws.
					string name = (string)item["nick_name"];
					var member = new MemberType(name,
						(int)item["level"], (int)item["donation"],
						(int)item["title"],
						OnlineTip,
						(int)item["rebornlevel"],
						isOnline, (int)item["job"], (int)item["power"]);
					// The raw lasttime is kept so that SortList can order offline members.
					member.Timestamp = (int)item["lasttime"];
					arr.Add(member);
				}

				arr.Sort(SortList);
				// Called without true, this does nothing; existing rows are updated in place by
				// ReGrid.
				ClearMemberData();
				// Invoked by name, so renaming ReGrid breaks the refresh silently.
				Invoke("ReGrid", 0.01f);
			}
		}
	}

	/// <summary>
	/// Sorts null entries before others and online members (Online 1) before offline. Online
	/// members are ordered by Zhiwei descending, then Level and Power ascending. Offline members
	/// are ordered by Timestamp descending, then Level and Power ascending. Example: two online
	/// members with titles 1000 and 102 put 1000 first.
	/// </summary>
	private int SortList(MemberType obj1, MemberType obj2)
	{
		int ret = 0;

		if (obj1 == null && obj2 == null)
		{
			return 0;
		}

		if (obj1 != null && obj2 == null)
		{
			return 1;
		}

		if (obj1 == null && obj2 != null)
		{
			return -1;
		}

		int obj1Online = obj1.Online;
		int obj2Online = obj2.Online;

		if (obj1Online > obj2Online)
		{
			ret = -1;
		}
		else if (obj1Online == obj2Online)
		{
			if (obj1Online == 1)
			{
				ret = -obj1.Zhiwei.CompareTo(obj2.Zhiwei);
				if (ret == 0)
				{
					ret = obj1.Level.CompareTo(obj2.Level);
					if (ret == 0)
					{
						ret = obj1.Power.CompareTo(obj2.Power);
					}
				}
			}
			else
			{
				ret = -obj1.Timestamp.CompareTo(obj2.Timestamp);
				if (ret == 0)
				{
					ret = obj1.Level.CompareTo(obj2.Level);
					if (ret == 0)
					{
						ret = obj1.Power.CompareTo(obj2.Power);
					}
				}
			}
		}
		else
		{
			ret = 1;
		}
		return ret;
	}

	/// <summary>
	/// Only clearAll destroys rows and re-lays out the grid.
	/// </summary>
	private void ClearMemberData(bool clearAll = false)
	{
		if (clearAll)
		{
			NGUITools.DestroyChildren(Grid.transform);
			Grid.Reposition();
		}
	}

	public void ReGrid()
	{
		loading.SetActive(true);
		CacheNoOnlineMember.Clear();

		int onlineNum = 0;
		guildDataTemporaryList.Clear();
		// Snapshot of the names that already have rows, used to tell new members from existing
		// ones.
		guildDataTemporaryList = new List<string>(guildDataDic.Keys);

		foreach (var item in arr)
		{
			GameObject memberItem = null;
			guildData data = null;
			if (!guildDataTemporaryList.Contains(item.Name))
			{
				memberItem = GameObject.Instantiate(MemberListPref) as GameObject;

				memberItem.transform.parent = this.Grid.transform;
				memberItem.transform.localScale = Vector3.one;
				memberItem.transform.localPosition = new Vector3(memberItem.transform.localPosition.x, memberItem.transform.localPosition.y, -1f);
				data = memberItem.GetComponent<guildData>();
				data.Init(gameObject);
				guildDataDic.Add(item.Name, data);
			}
			else
			{
				// An existing row is reactivated because the online-only toggle may have hidden
				// it; removing its name keeps it from being destroyed below.
				memberItem = guildDataDic[item.Name].gameObject;
				memberItem.SetActive(true);
				data = guildDataDic[item.Name];
				guildDataTemporaryList.Remove(item.Name);
			}

			// The row keeps its MemberType so that the selection and action code can read its
			// name, title and online state.
			data.MemberTypeData = item;

			data.MEMBERNAME.text = Global.RemoveAreaNumber(item.Name);
			data.MEMBERLEVEL.text = item.Level.ToString();

			string rebornLevelStr = string.Empty;
			if (item.RebornLevel != 0)
			{
				rebornLevelStr = " [f1cc00][" + item.RebornLevel.ToString() + "转][-]";
			}

			data.MEMBERLEVEL.text += rebornLevelStr;
			data.MEMBERGONGXIAN.text = item.Gongxian.ToString();
			// Title codes not listed here leave the label's earlier text and colour on a reused
			// row.
			switch (item.Zhiwei)
			{
				case 1000:
					data.MEMBERZHIWEI.text = "会长";
					data.MEMBERZHIWEI.color = new Color(0xff / 255f, 0x96 / 255f, 0x00 / 255f);
					break;
				case 200:
					data.MEMBERZHIWEI.text = "副会长";
					data.MEMBERZHIWEI.color = new Color(0xff / 255f, 0xe4 / 255f, 0x00 / 255f);
					break;
				case 103:
					data.MEMBERZHIWEI.text = "长老";
					data.MEMBERZHIWEI.color = new Color(0xff / 255f, 0xe4 / 255f, 0x00 / 255f);
					break;
				case 102:
					data.MEMBERZHIWEI.text = "会员";
					data.MEMBERZHIWEI.color = new Color(0xff / 255f, 0xff / 255f, 0xff / 255f);
					break;
			}
			data.ZUIJINDENGLU.text = item.Zuijin;
			data.MemberJob.text = Global.GetRoleJobStr(item.Job);

			// Offline rows are greyed and cached for the online-only toggle; online rows are
			// counted for the tip label.
			if (item.Online != 1)
			{
				data.MEMBERNAME.color = grayColor;
				data.MEMBERLEVEL.color = grayColor;
				data.MEMBERGONGXIAN.color = grayColor;
				data.MEMBERZHIWEI.color = grayColor;
				data.ZUIJINDENGLU.color = grayColor;
				data.MemberJob.color = grayColor;

				CacheNoOnlineMember.Add(memberItem);
			}
			else
			{
				onlineNum++;
			}
		}

		// Names still in the list belong to members no longer in arr, so their rows are destroyed
		// and forgotten.
		for (int i = 0; i < guildDataTemporaryList.Count; ++i)
		{
			if (guildDataDic.ContainsKey(guildDataTemporaryList[i]))
			{

				Destroy(guildDataDic[guildDataTemporaryList[i]].gameObject);
				guildDataDic.Remove(guildDataTemporaryList[i]);
			}
		}

		StringBuilder buffer = new StringBuilder();
		buffer.Append("只显示在线成员: [00ff00]");
		buffer.Append(onlineNum);
		buffer.Append("[-]/");
		buffer.Append(arr.Count);
		OnlineMemberTip.text = buffer.ToString();
		Grid.Reposition();
		loading.SetActive(false);
		// Stopping by name before starting keeps at most one end-of-frame reposition pending.
		StopCoroutine("GridReposition");
		StartCoroutine("GridReposition");
		// Applies the current toggle to the freshly rebuilt offline cache.
		changeOnlineMemberState();
	}

	IEnumerator GridReposition()
	{
		yield return new WaitForEndOfFrame();
		Grid.Reposition();
	}

	/// <summary>
	/// Resets the scrollbar and the panel's position and clip region to fixed values.
	/// </summary>
	void Reposition()
	{
		Grid.Reposition();
		mScrollBar.value = 0;
		MemberList.transform.localPosition = new Vector3(0.0f, 122.0f, -1.0f);
		var r = MemberList.GetComponent<UIPanel>();
		r.clipOffset = Vector2.zero;
		r.baseClipRegion = new Vector4(0f, -160f, 1046f, 394f);
	}

	/// <summary>
	/// Deselects the previous row and records the new one. The panel opens unless the target is the
	/// viewer. When the panel is already open, OtherClick closes it first, and it reopens only for
	/// a different member: clicking A, then A again, closes it; clicking B then opens it for B.
	/// </summary>
	void MemberOperate(guildData selectGuildD)
	{
		//会长:1000  副会长:200   长老:103  会员:102
		string an = string.Empty;

		if (selectGuildData != null)
		{
			selectGuildData.HideSelectSprite();
			selectGuildData = null;
		}

		selectGuildData = selectGuildD;

		if (selectGuildData != null)
		{
			an = selectGuildD.MemberTypeData.Name;
		}

		chuanweiname.text = an;
		// Only leaders (1000) and vice leaders (200) get transfer text; for other titles the
		// previous text is kept.
		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)
		{
			chuanweitext = "你确定将 [ff9600]会长[-] 职位传给 [f1ecbd]" + Global.RemoveAreaNumber(an) + "[-] 吗?";
		}
		else if (Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			chuanweitext = "你确定将 [ff9600]副会长[-] 职位传给 [f1ecbd]" + Global.RemoveAreaNumber(an) + "[-] 吗?";
		}
		if (MemberOperationStat == 0)
		{
			if (an != Global.mInterClient.mMainCharacter.mName)
			{
				MemberOperationPanel.SetActive(true);
				MemberOperationFun.UpdateButtonState(selectGuildData.MemberTypeData.Zhiwei);
				MemberOperationStat = 1;
				MemberName = an;

				if (selectGuildData != null)
				{
					selectGuildData.ShowSelectSprite();
				}
			}
			else
			{
				Global.Alert("不能操作自己");
			}
		}
		else
		{
			OtherClick();

			if (an == Global.mInterClient.mMainCharacter.mName)
			{
				Global.Alert("不能操作自己");
			}
			else
			{
				if (MemberName != an)
				{
					MemberOperationPanel.SetActive(true);
					MemberOperationFun.UpdateButtonState(selectGuildData.MemberTypeData.Zhiwei);
					MemberOperationStat = 1;
					MemberName = an;

					if (selectGuildData != null)
					{
						selectGuildData.ShowSelectSprite();
					}
				}
			}
		}
	}

	/// <summary>
	/// Opens the chat window in private-chat mode addressed to MemberName.
	/// </summary>
	public void siliao()
	{
		// OtherClick does not clear MemberName or selectGuildData, so the action methods can call
		// it first and still use the selection.
		PlaySound();
		OtherClick();
		Dictionary<string, string> wayName = new Dictionary<string, string>();
		wayName["way"] = "私聊";
		wayName["name"] = MemberName;

		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, wayName));
	}

	public void chakan()
	{
		PlaySound();
		OtherClick();
		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("角色信息", "属性", MemberName));
	}

	/// <summary>
	/// Refuses an offline target, then sends a friend request for MemberName.
	/// </summary>
	public void jiahaoyou()
	{
		PlaySound();
		OtherClick();
		if (selectGuildData != null)
		{
			if (selectGuildData.MemberTypeData.Online != 1)
			{
				Global.Alert("该玩家不在线");
				return;
			}
		}
		ZalvaNo.MsgDispatch.SendMsg(ZalvaNo.PLAYER_MESSAGE._NET_ASK_ADD_BUDDY, MemberName, false);
	}

	public void yaoqing()
	{
		PlaySound();
		OtherClick();

		if (selectGuildData != null)
		{
			if (selectGuildData.MemberTypeData.Online != 1)
			{
				Global.Alert("该玩家不在线");
				return;
			}
		}

		// A missing "group" key counts as teaming allowed; only a stored 0 blocks the invite.
		if (PlayerPrefs.HasKey("group") && PlayerPrefs.GetInt("group") == 0)
			Global.Alert("已关闭组队,请前往队伍界面勾选允许组队");
		else
			Global.mInterClient.FastTeam(MemberName);
	}

	/// <summary>
	/// Leaders and vice leaders send code 3 for MemberName, then refresh the list.
	/// </summary>
	public void tisheng()
	{
		PlaySound();
		OtherClick();

		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000
			|| Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, 3);
			ClearMemberData();
			Invoke("reqlistguild", 0.01f);
		}
		else
		{
			Global.Alert("权限不够,无法进行此项操作");
		}
	}

	/// <summary>
	/// A leader may always send code 2. A vice leader only may when the target's title is below
	/// 200: demoting an elder (103) passes, but another vice leader (200) fails. A name not found
	/// in arr keeps 1000 and is refused.
	/// </summary>
	public void jiangdi()
	{
		PlaySound();
		OtherClick();
		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)
		{
			Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, 2);
			ClearMemberData();
			Invoke("reqlistguild", 0.01f);
		}
		else if (Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			int targetTitle = 1000;
			foreach (var item in arr)
			{
				if (item.Name == MemberName)
				{
					targetTitle = item.Zhiwei;
					break;
				}
			}
			if (Global.mInterClient.mMainCharacter.mGuildTitle > targetTitle)
			{
				Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, 2);
				ClearMemberData();
				Invoke("reqlistguild", 0.01f);
			}
			else
			{
				Global.Alert("权限不够,无法进行此项操作");
			}
		}
		else
		{
			Global.Alert("权限不够,无法进行此项操作");
		}
	}

	/// <summary>
	/// Uses the same title rule as jiangdi, then opens a confirmation whose callback is queding.
	/// </summary>
	public void chuanwei()
	{
		PlaySound();
		OtherClick();

		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)
		{
			ConfirmWindowParam param;
			param = new ConfirmWindowParam();
			param.text = chuanweitext;
			param.clickbutton = queding;
			ZalvaNo.MsgDispatch.SendMsg(ZalvaNo.PLAYER_MESSAGE._OPEN_CONFIRM, param, false);
		}
		else if (Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			int targetTitle = 1000;
			foreach (var item in arr)
			{
				if (item.Name.Equals(MemberName))
				{
					targetTitle = item.Zhiwei;
					break;
				}
			}
			if (Global.mInterClient.mMainCharacter.mGuildTitle > targetTitle)
			{
				ConfirmWindowParam param;
				param = new ConfirmWindowParam();
				param.text = chuanweitext;
				param.clickbutton = queding;
				ZalvaNo.MsgDispatch.SendMsg(ZalvaNo.PLAYER_MESSAGE._OPEN_CONFIRM, param, false);
			}
			else
			{
				Global.Alert("权限不够,无法进行此项操作");
			}
		}
		else
		{
			Global.Alert("权限不够,无法进行此项操作");
		}
	}

	/// <summary>
	/// Sends the viewer's own title (1000 or 200) as the new title for MemberName; a false choice
	/// does nothing.
	/// </summary>
	public void queding(bool choose)
	{
		if (!choose) { return; }
		PlaySound();
		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)
		{
			Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, 1000);
			ClearMemberData();
			//拉取数据(会长转让)
			Invoke("reqlistguild", 0.01f);
		}
		if (Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, 200);
			ClearMemberData();
			//拉取数据(副会长转让)
			Invoke("reqlistguild", 0.01f);
		}
		ChuanWeiPanel.SetActive(false);
	}

	public void quxiao()
	{
		PlaySound();
		ChuanWeiPanel.SetActive(false);
	}

	public void tichu()
	{
		PlaySound();
		OtherClick();

		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000
			|| Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, 0);
			ClearMemberData();
			Invoke("reqlistguild", 0.01f);
		}
		else
		{
			Global.Alert("权限不够,无法进行此项操作");
		}
	}

	/// <summary>
	/// Invoked by name after title changes; it asks the client to list this guild's members with
	/// argument 101.
	/// </summary>
	void reqlistguild()
	{
		Global.mInterClient.ListGuildMember(Global.mInterClient.mMainCharacter.mGuildName, 101);
	}

	/// <summary>
	/// Closes the operation and appellation panels and hides the selected row's sprite.
	/// </summary>
	void OtherClick()
	{
		appellation.SetActive(false);
		MemberOperationPanel.SetActive(false);

		MemberOperationFun.UpdateButtonState(-1);
		MemberOperationStat = 0;

		if (selectGuildData != null)
		{
			selectGuildData.HideSelectSprite();
		}
	}

	void PlaySound()
	{
		Global.OpenCloseSound();
	}

	public void OnSetAppellationClick()
	{
		PlaySound();
		OtherClick();
		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000
			|| Global.mInterClient.mMainCharacter.mGuildTitle == 200)
		{
			appellation.SetActive(true);
		}
		else
		{
			Global.Alert("权限不够,无法进行此项操作");
		}
	}

	/// <summary>
	/// Flips the toggle, saves it as 1 or 0, and applies it to the cached offline rows.
	/// </summary>
	public void OnChangeOnlineMemberState()
	{
		IsShowNoOnlineMember = !IsShowNoOnlineMember;
		int state = IsShowNoOnlineMember ? 1 : 0;
		PlayerPrefs.SetInt("showInlineMember", state);
		this.changeOnlineMemberState();
	}
	void changeOnlineMemberState()
	{
		SelectSprite.gameObject.SetActive(IsShowNoOnlineMember);
		foreach (var item in CacheNoOnlineMember)
		{
			item.gameObject.SetActive(!IsShowNoOnlineMember);
		}
		Grid.Reposition();
	}

	public void OpenChatPanel()
	{
		PlaySound();
		this.OtherClick();

		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, null));
	}
	#region 军衔任命
	/// <summary>
	/// Each appointment button sends one fixed title code through TryChangeGuildMemberTitle.
	/// </summary>
	void OnLordWifeClick()
	{
		PlaySound();
		OtherClick();
		this.TryChangeGuildMemberTitle(1000000);
	}
	void OnLeftHufaClick()
	{
		PlaySound();
		OtherClick();

		this.TryChangeGuildMemberTitle(1000001);
	}

	void OnRightHufaClick()
	{
		PlaySound();
		OtherClick();

		this.TryChangeGuildMemberTitle(1000002);
	}

	void OnGeneralClick()
	{
		PlaySound();
		OtherClick();
		this.TryChangeGuildMemberTitle(1000004);
	}

	void OnMarshalClick()
	{
		PlaySound();
		OtherClick();
		this.TryChangeGuildMemberTitle(1000003);
	}
	#endregion

	/// <summary>
	/// Only a leader may appoint; unlike the other title changes, no list refresh is scheduled.
	/// </summary>
	private void TryChangeGuildMemberTitle(int dir)
	{
		if (Global.mInterClient.mMainCharacter.mGuildTitle == 1000)
		{
			Global.mInterClient.ChangeGuildMemberTitle(Global.mInterClient.mMainCharacter.mGuildName, MemberName, dir);
		}
		else
		{
			Global.Alert("权限不够,无法进行此项操作");
		}
	}

	public void MemberSearch(string temp)
	{

	}
}
