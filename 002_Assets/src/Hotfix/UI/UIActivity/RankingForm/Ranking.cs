/*
 * Shows paged leaderboards for several chart types and the actions a player can take on a listed
 * name. Requestor turns a menu label into a chart handler, which sets ShowStat, clears the rows
 * and asks the server for page 0. Replies come in through the listener added in Awake, are stored
 * by SetData, and are built into rows by setrealData after a short delay. Update asks for the next
 * page when the list is scrolled to the bottom, and setrealData allows the next request only after
 * a full page of 10. Picking a row stores rankingName, which the operate-panel actions then use.
 */
using ZalvaNo;
using System;
using System.Collections.Generic;
using UnityEngine;

public class Ranking : CustomBehavior
{
	/// <summary>
	/// Page number of the last reply handled, or -1 before any reply or when the reply was empty.
	/// </summary>
	private int page;

	private int type;

	/// <summary>
	/// Accumulates unscaled frame time and resets it to zero once it reaches 0.01 seconds.
	/// </summary>
	private float LoadingTime;

	/// <summary>
	/// Chart type codes passed to GetChartInfo and stored in ShowStat; each click handler uses the
	/// matching value.
	/// </summary>
	public const int DJRANK = 100;

	public const int ZSRANK = 101;

	public const int FSRANK = 102;

	public const int DZRANK = 103;

	public const int SYRANK = 110;

	public const int ZQRANK = 107;

	public const int SZRANK = 111;

	/// <summary>
	/// Chart type currently shown, -1 before any chart is chosen; replies of any other type are
	/// discarded.
	/// </summary>
	private int ShowStat = -1;

	/// <summary>
	/// Last page that arrived full (10 rows), or -1 after clearData; used to skip a repeated page
	/// and to spot a restart.
	/// </summary>
	private int curpage = -1;

	public GameObject rankPref;

	public GameObject rankItem;

	public GameObject OperatePanel;

	public GameObject TargetBG;

	public RankingScroll _RankingScroll;

	public UISprite TSTBG;

	private object mDate;

	private string rankingName;

	public UILabel MyPoint;

	public UIGrid grid;

	public UILabel tips;

	private CharacterShow cShow;

	private GameObject ch;

	private DrawMount draw;

	private RankData rkdata;

	private RankData currenRKData;

	public GameObject TipPanel;

	public GameObject TipButton;

	public UILabel reminder_Label;

	public UILabel playerName;

	/// <summary>
	/// Gate for paging: cleared when a next-page request is sent, set again only by a full page, so
	/// at most one request is in flight.
	/// </summary>
	private bool CouldSentMsg = true;

	private void Awake()
	{
		MsgDispatch.AddListener(15185, Process_CHART_INFO);
	}

	private void OnDestroy()
	{
		MsgDispatch.RemoveListener(15185, Process_CHART_INFO);
	}

	private void Process_CHART_INFO(object param)
	{
		SetData(param);
	}

	private void Start()
	{
		OperatePanel.SetActive(value: false);
		TipPanel.SetActive(value: false);
	}

	private void Update()
	{
		// A value of 0.99 or more is read as scrolled to the end.
		if (_RankingScroll.GetComponent<UIScrollBar>().value >= 0.99f && CouldSentMsg)
		{
			CouldSentMsg = false;
			// Pages 0 to 4 can be requested, so a chart shows at most 50 rows; at page 4 the gate
			// stays closed.
			if (page < 4)
			{
				Global.mInterClient.GetChartInfo(type, page + 1);
			}
		}
	}

	private void FixedUpdate()
	{
		LoadingTime += Time.deltaTime / Time.timeScale;
		if (LoadingTime >= 0.01f)
		{
			LoadingTime = 0f;
		}
	}

	public override void Requestor(FullShieldWindowMsg menu)
	{
		TipButton.SetActive(value: false);
		// Labels that match no case only hide the tip button; the button is shown again only for
		// the last chart.
		switch (menu.menu)
		{
		case "等级榜":
			DJ_Click();
			break;
		case "战神榜":
			ZS_Click();
			break;
		case "法神榜":
			FS_Click();
			break;
		case "道尊榜":
			DZ_Click();
			break;
		case "神翼榜":
			SY_Click();
			break;
		case "坐骑榜":
			ZQ_Click();
			break;
		case "神装榜":
			TipButton.SetActive(value: true);
			SZ_Click();
			break;
		}
	}

	public void SetData(object data)
	{
		mDate = data;
		// Rows are built 0.01 seconds later; if another reply arrives first, mDate is overwritten
		// and the delayed call builds the newer list.
		Invoke("setrealData", 0.01f);
	}

	private void OnEnable()
	{
	}

	private void OnDisable()
	{
	}

	public void UpdatePlayerShow(object param)
	{
		Dictionary<object, object> dictionary = param as Dictionary<object, object>;
		if (dictionary != null)
		{
			// The value must be a boxed uint, otherwise the cast throws.
			uint id = (uint)dictionary["player_id"];
			SetPlayerEquip(id);
		}
	}

	private void SetPlayerEquip(uint id)
	{
		InterMsg.InterGhost player = OtherAttribute.GetPlayer(id);
		cShow.LoadCharacter(player);
	}

	private void setrealData()
	{
		if (mDate == null)
		{
			return;
		}
		List<Dictionary<object, object>> list = (List<Dictionary<object, object>>)mDate;
		// Reset so that an empty list leaves page at -1 and builds no rows.
		page = -1;
		type = 0;
		if (list.Count > 0)
		{
			type = (int)list[0]["DDType"];
			// A reply for a chart other than the one shown is dropped and the rows are cleared.
			if (type != ShowStat)
			{
				clearData();
				return;
			}
			page = (int)list[0]["DDPage"];
			if (page == curpage)
			{
				return;
			}
			// Page 0 or an earlier page means the list is starting over, so old rows are removed
			// before these are appended.
			if (page == 0 || page < curpage)
			{
				clearData();
			}
		}
		if (Global.mInterClient.mChartMyRank != 0)
		{
			MyPoint.text = Global.mInterClient.mChartMyRank.ToString();
		}
		else
		{
			MyPoint.text = "未上榜";
		}
		for (int i = 0; i < list.Count; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(rankPref);
			rkdata = gameObject.GetComponent<RankData>();
			// Rank is page * 10 + i + 1; for page 2, row 3 it is 24 and the object is named "24_"
			// followed by the name.
			gameObject.name = page * 10 + i + 1 + "_" + (string)list[i]["DDName"];
			rkdata.init(base.gameObject);
			rkdata.setTargetBG(TargetBG);
			switch (page * 10 + i + 1)
			{
			case 1:
				rkdata.Num.spriteName = "rank_num_1";
				rkdata.Num.MakePixelPerfect();
				break;
			case 2:
				rkdata.Num.spriteName = "rank_num_2";
				rkdata.Num.MakePixelPerfect();
				break;
			case 3:
				rkdata.Num.spriteName = "rank_num_3";
				rkdata.Num.MakePixelPerfect();
				break;
			}
			// Ranks 1 to 3 show the medal sprite chosen above, later ranks show the number label.
			if (page * 10 + i + 1 < 4)
			{
				rkdata.rankOrder.gameObject.SetActive(value: false);
				rkdata.Num.gameObject.SetActive(value: true);
			}
			else
			{
				rkdata.rankOrder.gameObject.SetActive(value: true);
				rkdata.Num.gameObject.SetActive(value: false);
			}
			rkdata.rankOrder.text = (page * 10 + i + 1).ToString();
			rkdata.playerName.text = Global.ChangeAreaNumber((string)list[i]["DDName"]);
			if (!string.IsNullOrEmpty((string)list[i]["DDGuildName"]))
			{
				rkdata.guild.text = Global.ChangeAreaNumber((string)list[i]["DDGuildName"]);
			}
			else
			{
				rkdata.guild.text = string.Empty;
			}
			rkdata.playerNameStr = (string)list[i]["DDName"];
			// Job codes other than the three listed leave the class label as the prefab had it.
			switch ((int)list[i]["DDJob"])
			{
			case 100:
				rkdata.playerClasses.text = "战士";
				break;
			case 101:
				rkdata.playerClasses.text = "法师";
				break;
			case 102:
				rkdata.playerClasses.text = "道士";
				break;
			}
			switch (page * 10 + i + 1)
			{
			case 1:
				rkdata.playerName.color = new Color(1f, 132f / 255f, 0f, 1f);
				rkdata.playerClasses.color = new Color(1f, 132f / 255f, 0f, 1f);
				rkdata.level.color = new Color(1f, 132f / 255f, 0f, 1f);
				rkdata.guild.color = new Color(1f, 132f / 255f, 0f, 1f);
				break;
			case 2:
				rkdata.playerName.color = new Color(1f, 0f, 0f, 1f);
				rkdata.playerClasses.color = new Color(1f, 0f, 0f, 1f);
				rkdata.level.color = new Color(1f, 0f, 0f, 1f);
				rkdata.guild.color = new Color(1f, 0f, 0f, 1f);
				break;
			case 3:
				rkdata.playerName.color = new Color(241f / 255f, 0f, 1f, 1f);
				rkdata.playerClasses.color = new Color(241f / 255f, 0f, 1f, 1f);
				rkdata.level.color = new Color(241f / 255f, 0f, 1f, 1f);
				rkdata.guild.color = new Color(241f / 255f, 0f, 1f, 1f);
				break;
			}
			string str = string.Empty;
			if (ShowStat == 100 && (int)list[i]["DDRebornLevel"] != 0)
			{
				_ = string.Empty;
			}
			if (ShowStat != 111)
			{
				rkdata.level.gameObject.SetActive(value: true);
				rkdata.obj_TaoZhuang.SetActive(value: false);
				rkdata.level.text = (int)list[i]["DDParam"] + str;
			}
			else
			{
				rkdata.level.gameObject.SetActive(value: false);
				rkdata.obj_TaoZhuang.SetActive(value: true);
				rkdata.sprite_TZ1.transform.parent = rkdata.grid_TaoZhuang.transform;
				rkdata.sprite_TZ1.transform.parent = rkdata.grid_TaoZhuang.transform;
				// For this chart DDParam packs two icons: hundreds pick the first, the remainder
				// the second; 203 gives "rank_icon_sheng" and "rank_icon_shen3". Values outside
				// the cases leave the sprite as it was.
				switch ((int)list[i]["DDParam"] / 100)
				{
				case 0:
					rkdata.sprite_TZ1.gameObject.SetActive(value: false);
					// Moving the hidden icon out of the grid keeps Reposition from leaving a gap
					// for it.
					rkdata.sprite_TZ1.transform.parent = rkdata.obj_TaoZhuang.transform;
					break;
				case 1:
					rkdata.sprite_TZ1.gameObject.SetActive(value: true);
					rkdata.sprite_TZ1.spriteName = "rank_icon_ba";
					break;
				case 2:
					rkdata.sprite_TZ1.gameObject.SetActive(value: true);
					rkdata.sprite_TZ1.spriteName = "rank_icon_sheng";
					break;
				case 3:
					rkdata.sprite_TZ1.gameObject.SetActive(value: true);
					rkdata.sprite_TZ1.spriteName = "rank_icon_zai";
					break;
				}
				switch ((int)list[i]["DDParam"] % 100)
				{
				case 0:
					rkdata.sprite_TZ2.gameObject.SetActive(value: false);
					rkdata.sprite_TZ2.transform.parent = rkdata.obj_TaoZhuang.transform;
					break;
				case 1:
					rkdata.sprite_TZ2.gameObject.SetActive(value: true);
					rkdata.sprite_TZ2.spriteName = "rank_icon_shen1";
					break;
				case 2:
					rkdata.sprite_TZ2.gameObject.SetActive(value: true);
					rkdata.sprite_TZ2.spriteName = "rank_icon_shen2";
					break;
				case 3:
					rkdata.sprite_TZ2.gameObject.SetActive(value: true);
					rkdata.sprite_TZ2.spriteName = "rank_icon_shen3";
					break;
				case 4:
					rkdata.sprite_TZ2.gameObject.SetActive(value: true);
					rkdata.sprite_TZ2.spriteName = "rank_icon_shen4";
					break;
				case 5:
					rkdata.sprite_TZ2.gameObject.SetActive(value: true);
					rkdata.sprite_TZ2.spriteName = "rank_icon_shen5";
					break;
				}
				rkdata.sprite_TZ1.MakePixelPerfect();
				rkdata.sprite_TZ2.MakePixelPerfect();
				rkdata.grid_TaoZhuang.Reposition();
			}
			gameObject.transform.parent = grid.transform;
			gameObject.transform.localScale = Vector3.one;
			grid.Reposition();
		}
		// Fewer than 10 rows means the last page, so curpage and the paging gate are left
		// unchanged and no more pages are asked for.
		if (list.Count == 10)
		{
			curpage = page;
			CouldSentMsg = true;
		}
	}

	private static void ClickFirstItem(int page, int i, RankData rkdata)
	{
		// Acts only on the first row of page 0.
		if (page == 0 && i == 0)
		{
			rkdata.Select();
			rkdata.OnClick();
		}
	}

	public void clearData()
	{
		foreach (Transform item in grid.transform)
		{
			// Destroy is deferred by Unity to the end of the frame, so the old rows stay under the
			// grid until then.
			UnityEngine.Object.Destroy(item.gameObject);
		}
		mDate = null;
		curpage = -1;
	}

	private void DJ_Click()
	{
		// Choosing the chart already shown does nothing; otherwise ShowStat is set before clearing
		// and requesting, so the reply passes the type check in setrealData.
		if (ShowStat != 100)
		{
			ShowStat = 100;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(100, 0);
		}
	}

	private void ZS_Click()
	{
		if (ShowStat != 101)
		{
			ShowStat = 101;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(101, 0);
		}
	}

	private void FS_Click()
	{
		if (ShowStat != 102)
		{
			ShowStat = 102;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(102, 0);
		}
	}

	private void DZ_Click()
	{
		if (ShowStat != 103)
		{
			ShowStat = 103;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(103, 0);
		}
	}

	private void SY_Click()
	{
		if (ShowStat != 110)
		{
			ShowStat = 110;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(110, 0);
		}
	}

	private void ZQ_Click()
	{
		if (ShowStat != 107)
		{
			ShowStat = 107;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(107, 0);
		}
	}

	private void SZ_Click()
	{
		if (ShowStat != 111)
		{
			ShowStat = 111;
			ChangeTopBg();
			OtherClick();
			clearData();
			Global.mInterClient.GetChartInfo(111, 0);
		}
	}

	private void RankingName_Click(Getnameandpos dorank)
	{
		PlaySound();
		// Choosing your own name alerts and closes the panel instead of opening the actions.
		if (dorank.name == Global.mInterClient.mMainCharacter.mName)
		{
			Global.Alert("无法对自己进行操作");
			OperatePanel.SetActive(value: false);
			LoadNone();
			return;
		}
		OperatePanel.SetActive(value: true);
		playerName.text = Global.ChangeAreaNumber(dorank.name);
		rankingName = dorank.name;
		// Kept so OtherClick can unselect the row when the panel closes.
		if (dorank.rkData != null)
		{
			currenRKData = dorank.rkData;
		}
	}

	private void LoadInner()
	{
		Global.mInterClient.GetChartPlayerFacade(rankingName);
	}

	private void UpdateInner(object param)
	{
		// param must be a Dictionary<string, int> holding all six keys, otherwise the lookups
		// throw.
		Dictionary<string, int> dictionary = param as Dictionary<string, int>;
		InnerResource innerResource = new InnerResource();
		innerResource.clothID = dictionary["cloth"];
		innerResource.wingID = dictionary["wing"];
		innerResource.weaponID = dictionary["weapon"];
		innerResource.hatID = dictionary["helmet"];
		innerResource.jobID = dictionary["addparam1"];
		innerResource.genderID = dictionary["addparam2"];
		innerResource.draw = draw;
		cShow.LoadInner(innerResource);
	}

	private void LoadNone()
	{
	}

	public void Select(GameObject go)
	{
		// SendMessage calls every method named Select on the grid's components, passing go.
		grid.SendMessage("Select", go);
	}

	private void PrivateChat()
	{
		PlaySound();
		if (rankingName != null)
		{
			OtherCharacterOption.Whisper(rankingName);
		}
	}

	private void CheckEquip()
	{
		PlaySound();
		if (rankingName != null)
		{
			OtherClick();
			CheckPlayer(rankingName);
		}
	}

	public static void CheckPlayer(string name)
	{
		// Opens "afmenu" on the "属性" view for the named player.
		FullShieldWindowMsg data = new FullShieldWindowMsg("角色信息", "属性", name);
		UIManager.GetInstance().Open("afmenu", data);
	}

	private void AddFriend()
	{
		PlaySound();
		if (rankingName != null)
		{
			OtherClick();
			AddFriend(rankingName);
		}
	}

	private void AddBlackList()
	{
		PlaySound();
		if (rankingName != null)
		{
			OtherClick();
			// Sends the fixed code 20 with the name, then confirms with an alert.
			Global.mInterClient.FriendChange(rankingName, 20);
			Global.Alert("已将 " + rankingName + " 拉至黑名单");
		}
	}

	private void InvitationTeam()
	{
		PlaySound();
		if (rankingName != null)
		{
			OtherClick();
			MsgDispatch.SendMsg(32800, rankingName);
			Global.Alert("已发送组队邀请!!");
		}
	}

	public void TipOnPress()
	{
		TipPanel.SetActive(value: true);
	}

	public void TipOnRease()
	{
		TipPanel.SetActive(value: false);
	}

	private void PlaySound()
	{
		Global.OpenCloseSound();
	}

	public static void AddFriend(string name)
	{
		MsgDispatch.SendMsg(32804, name);
	}

	private void CloseRank()
	{
	}

	/// <summary>
	/// Plays the sound, hides the operate panel and unselects the stored row; each action except
	/// whisper calls it before acting.
	/// </summary>
	public void OtherClick()
	{
		PlaySound();
		OperatePanel.SetActive(value: false);
		if (currenRKData != null)
		{
			currenRKData.UnSelect();
		}
	}

	private void SelectSprite(List<UISprite> bglist, int index)
	{
		// Highlights only the button at index; an index outside the list unselects every button.
		for (int i = 0; i < bglist.Count; i++)
		{
			if (index == i)
			{
				Guild.SelectButtonSprite(bglist[i]);
			}
			else
			{
				Guild.UnSelectButtonSprite(bglist[i]);
			}
		}
	}

	private void ChangeTopBg()
	{
		// Sets the column header and hint text for the chart in ShowStat; the three types 101 to
		// 103 share one text.
		switch (ShowStat)
		{
		case 100:
			tips.text = "等级";
			reminder_Label.text = "此榜根据玩家的等级排行";
			break;
		case 101:
		case 102:
		case 103:
			tips.text = "攻击力";
			reminder_Label.text = "此榜根据玩家的攻击力排行";
			break;
		case 110:
			tips.text = "翅膀阶数";
			reminder_Label.text = "此榜根据玩家的翅膀阶数排行";
			break;
		case 107:
			tips.text = "坐骑阶数";
			reminder_Label.text = "此榜根据玩家的坐骑阶数排行";
			break;
		case 111:
			tips.text = "神装";
			reminder_Label.text = "此榜根据玩家的神装排行";
			break;
		}
	}
}
