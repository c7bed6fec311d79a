/*
 * Drives an upgrade-stone extraction window built from UIPanel, UILabel and UISprite widgets. The
 * right side lists qualifying bag equipment, and the left side shows the chosen item, its cost, an
 * optional luck item and the resulting success rate. Input arrives through MsgDispatch. The
 * window-48 luck list triggers ClearAddItems, which rebuilds the equipment list and auto-selects
 * its first row through Item_Click. Item_Click sets MainItem and sends the state-0
 * ExtractUpgradeStone call, and the window-50 parameter message fills BLDate, which drives the
 * rate, cost, level check and target slot. The extract button sends the state-1 call, sometimes
 * after a confirmation panel, and a window-50 result message plays an effect and rebuilds the list
 * when it reads "1".
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
using InterMsg;

public class BoLi : MonoBehaviour {

	public ParticleRenderQ mRenderQ;

	public UIPanel LeftItemsPanel;

	public Transform LeftItemsTran;

	public Transform RightItemsTran;

	public Transform AllItemsTran;

	public UIScrollBar mScrollBar;

	public UILabel ZDLLabel;

	public UILabel WenHaoTip;

	public UILabel TipLabel;

	public UISprite ZDLSprite;

	public UISprite WenHao;

	public UILabel SuccessLabel;

	public UILabel SuccessTitle;

	public UISprite StarsBG;

	public UIGrid StarGrid;

	public GameObject StarPrefab;

	public GameObject SelectedEffect;

	public GameObject LeftItemPrefab;

	public GameObject RightItemPrefab;

	public GameObject TeXiao;

	public GameObject TipPanel;

	public GameObject AllLucksKuang;

	public List<UISprite> AllStars = new List<UISprite>();

	/// <summary>
	/// Four fixed slots, indexed directly: 0 is the chosen equipment, 1 shows the type from
	/// BLDate[4], 2 shows the type from BLDate[1] with its count label, and 3 holds the chosen luck
	/// item. The list must already hold four entries (null entries are filled on demand). A slot
	/// counts as empty when its GameObject is inactive.
	/// </summary>
	public List<SevenDayItem> SelectedItems = new List<SevenDayItem>();

	UIPanel RightItemPanel;

	/// <summary>
	/// Integers parsed from the window-50 talk-3 message: [0] base success percent, [1] type ID for
	/// slot 2, [2] amount compared with the character's money, [3] value compared with the
	/// character's level, [4] type ID for slot 1. Readers check Count before indexing because
	/// shorter messages are accepted.
	/// </summary>
	private List<int> BLDate = new List<int>();

	/// <summary>
	/// Bag positions of the equipment rows listed on the right, in display order after PaiXu.
	/// </summary>
	private List<int> AllmItems = new List<int>();

	/// <summary>
	/// Luck item type IDs from the window-48 message; CreatAllLuck shows only the first two.
	/// </summary>
	private List<int> AllmLuck = new List<int>();

	private UIMsgReceive _UIMsgReceive;

	/// <summary>
	/// Item placed in slot 0; null until Item_Click picks one, and the action buttons return early
	/// while it is null.
	/// </summary>
	private InterItem MainItem;

	void Awake()
	{
		// OnDestroy removes these same two handlers, so the pairs must be kept matched when either
		// changes.
		MsgDispatch.AddListener(13314, OnNpcTalkWindow);
		MsgDispatch.AddListener(32925, UpdateLuckNum);
		// Labels, stars and the luck slot are reset before the IconTalk call, so nothing stale
		// shows until the parameter and list messages arrive.
		this.ClearParamLabels();
		Global.mInterClient.IconTalk("FusionSystem", string.Empty, "100");
	}

	void OnDestroy()
	{
		MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
		MsgDispatch.RemoveListener(32925, UpdateLuckNum);
	}

	void Start()
	{
		mScrollBar.barSize = 0.081633f;
		mScrollBar.Velvovan_IsChange = true;
		_UIMsgReceive = global::Global.uiMsgReceive;
		// The particle render queue is derived from the left panel's depth, so changing that depth
		// also shifts the queue.
		this.mRenderQ.SetRenderQ(LeftItemsPanel.depth + 3005, false);
		this.RightItemPanel = this.RightItemsTran.GetComponent<global::UIPanel>();
	}

	public void mItem_Click()
	{
		if(MainItem==null)
		{
			return;
		}
		ItemTipPanel.Instance.Init(MainItem, 0, string.Empty, false, true, -1, false);
	}

	public void TargetItem_Click()
	{
		// Slot 1 exists only after GetParam saw five fields; an inactive slot is treated as empty.
		if(SelectedItems[1]==null || !SelectedItems[1].gameObject.activeSelf)
		{
			return;
		}
		ItemTipPanel.Instance.Init(null, SelectedItems[1].TypeID, string.Empty, true, true, -1, false);
	}

	public void Gold_Click()
	{
		if(SelectedItems[2]==null || !SelectedItems[2].gameObject.activeSelf)
		{
			return;
		}
		ItemTipPanel.Instance.Init(null, SelectedItems[2].TypeID, string.Empty, false, true, -1, false);
	}

	/// <summary>
	/// Three cases: if a luck item is already placed, its tip is shown. Otherwise the click toggles
	/// the luck picker, opening it through Jia_Click (which needs MainItem) or closing it.
	/// </summary>
	public void Luck_Click()
	{
		if(SelectedItems[3]!=null && SelectedItems[3].gameObject.activeSelf)
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[3].TypeID, string.Empty, false, true, -1, false);
		}
		else if(!AllLucksKuang.activeSelf)
		{
			Jia_Click();
		}
		else{
			CloseAllShowLuck();
		}
	}

	public void Jia_Click()
	{
		if(MainItem == null)
		{
			Global.Alert("请先选择你要剥离的装备");
			return;
		}
		CreatAllLuck();
	}

	public void BoLi_Click()
	{
		if(MainItem == null)
		{
			return;
		}
		// Level gate against BLDate[3]; it is skipped when the parameter message had fewer than
		// four fields.
		if(Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && BLDate != null && BLDate.Count > 3 && Global.mInterClient.mMainCharacter.mLevel < BLDate[3])
		{
			Global.Alert("等级不足，无法剥离");
			return;
		}
		// Items above +7 need confirmation unless the shown rate reads 100. The rate is read back
		// from SuccessLabel, which may include the luck bonus: "85%" strips to 85 and opens the
		// tip panel, while "100%" proceeds. TryParse writes 0 on unparsable or empty text, which
		// also opens the panel.
		if(MainItem.mUpgradeCount > 7 && BLDate.Count > 0)
		{
			int sx = BLDate[0];
			int.TryParse(SuccessLabel.text.Replace(" ", string.Empty).Replace("+", string.Empty).Replace("%", string.Empty), out sx);
			if(sx < 100)
			{
				ShowTipPanel();
				return;
			}
		}
		SendMsg(1);
	}

	public void ShowTipPanel()
	{
		if(MainItem != null)
		{
			// The message quotes one level below the current one, for example +8 for a +9 item.
			TipLabel.text = "剥离失败后，将获得 +" + (MainItem.mUpgradeCount - 1).ToString() + "极品强化石，是否确认剥离？";
			TipPanel.gameObject.SetActive(true);
		}
	}

	public void Sure_Click()
	{
		if(MainItem == null)
		{
			return;
		}
		// The confirm path repeats the level gate but not the rate check, so confirming sends
		// state 1 directly and then hides the panel.
		if(Global.mInterClient != null && Global.mInterClient.mMainCharacter != null && BLDate != null && BLDate.Count > 3 && Global.mInterClient.mMainCharacter.mLevel < BLDate[3])
		{
			Global.Alert("等级不足，无法剥离");
			return;
		}
		SendMsg(1);
		Cancel_Click();
	}

	/// <summary>
	/// State 0 sends the selected position with int.MaxValue and 0, and it is issued each time
	/// Item_Click picks a new item. State 1 is the extract request. With a luck item in slot 3, it
	/// passes the bag position of a held copy and -1 when any copy is held, or int.MaxValue and the
	/// luck type ID when none is held. With no luck item, it passes int.MaxValue and -1.
	/// </summary>
	private void SendMsg(int state)
	{
		switch(state)
		{
		case 0:
			Global.mInterClient.ExtractUpgradeStone(MainItem.mPosition, int.MaxValue, 0);
			break;
		case 1:
			if(SelectedItems[3]!=null && SelectedItems[3].gameObject.activeSelf)
			{
				if(CheckLuckNum(SelectedItems[3].TypeID)>0)
				{
					Global.mInterClient.ExtractUpgradeStone(MainItem.mPosition, CheckLuckPos(SelectedItems[3].TypeID), -1);
				}
				else{
					Global.mInterClient.ExtractUpgradeStone(MainItem.mPosition, int.MaxValue, SelectedItems[3].TypeID);
				}
			}
			else{
				Global.mInterClient.ExtractUpgradeStone(MainItem.mPosition, int.MaxValue, -1);
			}
			break;
		}
	}

	public void Cancel_Click()
	{
		TipPanel.gameObject.SetActive(false);
	}

	public void HelpOrBack_Click()
	{
		string strRule = "1、如果背包里拥有强化+5以上的装备可通过【剥离】按钮进行剥离。\n2、于右侧列表中，选中并放入需要剥离的装备后，点击【剥离】按钮，消耗相应数量的【金币】，即可剥离装备。\n3、剥离【成功率】随装备强化等级的提升而降低、剥离后装备不消失，强化等级归零。\n4、剥离成功可获得与装备强化等级相同的【极品强化石】，失败则获得低一级的【极品强化石】，获得的【极品强化石】均为绑定。";
		PubHelp.Instance.ShowHelp("剥离规则", strRule, 98, "Default", 792, 412, 1f);
	}

	/// <summary>
	/// The payload must be a Dictionary&lt;object, object&gt; with int "windowid" and "talkid" and
	/// a string "msg"; a missing key or another type makes the casts throw. Window 50 talk 3 goes
	/// to GetParam, talk 4 to Result, and window 48 talk 0 to AllLuckInit. Everything else is
	/// ignored.
	/// </summary>
	void OnNpcTalkWindow(object param)
	{
		Dictionary<object, object> objData = (Dictionary<object, object>)param;
		int WindowID = (int)objData["windowid"];
		int talkid = (int)objData["talkid"];
		string msg = (string)objData["msg"];
		switch(WindowID)
		{
		case 50:
			switch(talkid)
			{
			case 3:
				GetParam(msg);
				break;
			case 4:
				Result(msg);
				break;
			default:
				break;
			}
			break;
		case 48:
			switch(talkid)
			{
			case 0:
				AllLuckInit(msg);
				break;
			default:
				break;
			}
			break;
		default:
			break;
		}
	}

	/// <summary>
	/// Keeps the text before the first '?', splits it on '_', skips empty fields and turns
	/// unparsable ones into 0, so "301_302?x" gives [301, 302]. It then rebuilds the whole
	/// equipment list, which makes this message the window's refresh trigger.
	/// </summary>
	private void AllLuckInit(object msg)
	{
		string TempInfo = ((string)msg).Split(new char[] { '?' })[0];
		
		this.AllmLuck.Clear();
		string[] fenGeData = TempInfo.Split(new char[] { '_' });
		for (int i = 0; i < fenGeData.Length; i++)
		{
			if (!string.IsNullOrEmpty(fenGeData[i]))
			{
				int value = 0;
				int.TryParse(fenGeData[i], out value);
				this.AllmLuck.Add(value);
			}
		}
		this.ClearAddItems();
	}

	/// <summary>
	/// Parses the same way as AllLuckInit, so "60_1001_50000_40_2002" gives [60, 1001, 50000, 40,
	/// 2002]. One field shows the base rate, two fill slot 2, three add the money label, and five
	/// fill slot 1 and hide WenHao and WenHaoTip.
	/// </summary>
	private void GetParam(object msg)
	{
		string TempInfo = ((string)msg).Split(new char[] { '?' })[0];
		
		this.BLDate.Clear();
		string[] fenGeData = TempInfo.Split(new char[] { '_' });
		foreach (string pno in fenGeData)
		{
			if (!string.IsNullOrEmpty(pno))
			{
				int value = 0;
				int.TryParse(pno, out value);
				this.BLDate.Add(value);
			}
		}
		
		if (this.BLDate.Count > 0)
		{
			SuccessLabel.text = BLDate[0].ToString() + "%";
			this.SuccessTitle.gameObject.SetActive(true);
			
			if (this.BLDate.Count > 1)
			{
				if (this.SelectedItems[2] == null)
				{
					// The slot is created once at a fixed local position under LeftItemsTran and
					// reused afterwards.
					GameObject obj = global::UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
					obj.transform.parent = this.LeftItemsTran;
					obj.transform.localScale = global::UnityEngine.Vector3.one;
					obj.transform.localPosition = new Vector3(-653f, -159f, 0f);
					this.SelectedItems[2] = obj.GetComponent<SevenDayItem>();
				}
				this.SelectedItems[2].gameObject.SetActive(true);
				this.SelectedItems[2].TypeID = this.BLDate[1];
				
				if (SelectedItems[2].ItemBG != null)
				{
					SelectedItems[2].ItemBG.gameObject.SetActive(false);
				}
				// int.MaxValue is passed as the position, the same value SendMsg uses when no bag
				// position applies.
				SelectedItems[2].init(this.gameObject, int.MaxValue);
				
				if (SelectedItems[2].Tips != null)
				{
					SelectedItems[2].Tips.gameObject.SetActive(false);
				}
				if (SelectedItems[2].Name != null)
				{
					SelectedItems[2].Name.gameObject.SetActive(false);
				}
				if (SelectedItems[2].Num != null)
				{
					SelectedItems[2].Num.gameObject.SetActive(false);
					if (BLDate.Count > 2)
					{
						string color = "[ffffff]";
						// Bound and unbound money are summed, and the count turns red when the sum
						// is below BLDate[2]. For example, 30000 held against 50000 shows
						// "[ff0000]3w[-] / 5w".
						long currency = Global.mInterClient.mMainCharacter.mGameMoney + Global.mInterClient.mMainCharacter.mGameMoneyBind;
						if (currency < BLDate[2])
						{
							color = "[ff0000]";
						}
						SelectedItems[2].Num.text = color + this.GetShortNum(currency) + "[-] / " + this.GetShortNum(BLDate[2]);
						SelectedItems[2].Num.gameObject.SetActive(true);
					}
				}
				this.StartCoroutine(RefreshItem(SelectedItems[2], 0.0f));
				if (BLDate.Count > 4)
				{
					WenHao.gameObject.SetActive(false);
					WenHaoTip.gameObject.SetActive(false);
					if (this.SelectedItems[1] == null)
					{
						GameObject obj = global::UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
						obj.transform.parent = this.LeftItemsTran;
						obj.transform.localScale = global::UnityEngine.Vector3.one;
						obj.transform.localPosition = new Vector3(-355f, 134f, 0f);
						this.SelectedItems[1] = obj.GetComponent<SevenDayItem>();
					}
					this.SelectedItems[1].gameObject.SetActive(true);
					this.SelectedItems[1].TypeID = this.BLDate[4];
					
					if (SelectedItems[1].ItemBG != null)
					{
						SelectedItems[1].ItemBG.gameObject.SetActive(false);
					}
					SelectedItems[1].init(this.gameObject, int.MaxValue);
					
					if (this.SelectedItems[1].Tips != null)
					{
						this.SelectedItems[1].Tips.gameObject.SetActive(false);
					}
					if (this.SelectedItems[1].Name != null)
					{
						this.SelectedItems[1].Name.gameObject.SetActive(false);
					}
					if (SelectedItems[1].Num != null)
					{
						SelectedItems[1].Num.gameObject.SetActive(false);
					}
					this.StartCoroutine(RefreshItem(SelectedItems[1], 0.0f));
				}
			}
		}
	}

	/// <summary>
	/// The luck count is refreshed first because the extraction may have used a luck item. "1"
	/// shows TeXiao for 1.2 s through Invoke and rebuilds the list, which clears the slots and
	/// re-selects the first row. Any other text only hides the effect.
	/// </summary>
	private void Result(object msg)
	{
		string TempInfo = ((string)msg).Split(new char[] { '?' })[0];
		this.UpdateLuckNum(null);
		switch(TempInfo)
		{
		case "1":
			if (!this.TeXiao.activeSelf)
			{
				this.TeXiao.SetActive(true);
				this.Invoke("HideTeXiao", 1.2f);
			}
			this.ClearAddItems();
			break;
		default:
			if (this.TeXiao.activeSelf)
			{
				this.TeXiao.SetActive(false);
			}
			break;
		}
	}

	private void HideTeXiao()
	{
		if (this.TeXiao.activeSelf)
		{
			this.TeXiao.SetActive(false);
		}
	}

	/// <summary>
	/// Rebuilds the right-hand list from the bag. Unity defers Destroy to the end of the frame, so
	/// old rows still sit under RightItemsTran while the new ones are added; the child named
	/// "Selected" is kept. The left slots, labels and stars are reset before the scan.
	/// </summary>
	private void ClearAddItems()
	{
		foreach(Transform child in this.RightItemsTran)
		{
			if(child.name != "Selected")
			{
				Destroy(child.gameObject);
			}
		}
		this.SelectedEffect.SetActive(false);
		this.ClearLeftItems();
		this.ClearParamLabels();
		AllmItems.Clear();
		// Both dictionaries stay locked during the scan, items first and descriptors second.
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			lock (Global.mInterClient.mItemDesp2)
			{
				foreach (object value in Global.mInterClient.mMainCharacter.mItems.Values)
				{
					InterItem mItem = (InterItem)value;
					// Only positions 0–48 with an upgrade count above 4 (+5 or more) qualify. The
					// type must be equipment outside every excluded kind, or pass IsYuanShenEquip,
					// which the last clause readmits.
					if (mItem.mPosition >= 0 && mItem.mPosition < 49 && mItem.mUpgradeCount > 4)
					{
						if ((InterItemDef.IsEquipment(mItem.mTypeID) && !InterItemDef.IsMagicEquipment(mItem.mTypeID) && !InterItemDef.IsGemStone(mItem.mTypeID) && !InterItemDef.IsYuanShenEquip(mItem.mTypeID) && !InterItemDef.IsWingEquip(mItem.mTypeID) && !InterItemDef.IsMedalItems(mItem.mTypeID) && !InterItemDef.IsFaBao(mItem.mTypeID) && !InterItemDef.IsMountEquip(mItem.mTypeID) && !InterItemDef.IsfashionCloth(mItem.mTypeID) && !InterItemDef.IsfashionWeapon(mItem.mTypeID)) || InterItemDef.IsYuanShenEquip(mItem.mTypeID))
						{
							AllmItems.Add(mItem.mPosition);
						}
					}
				}
			}
		}
		PaiXu();
		int i = 0;
		foreach(int equipItem in AllmItems)
		{
			GameObject obj = global::UnityEngine.Object.Instantiate<GameObject>(this.RightItemPrefab);
			obj.transform.parent = this.RightItemsTran;
			obj.transform.localScale = global::UnityEngine.Vector3.one;
			// Rows are stacked 125 units apart from y = 20: 20, -105, -230, and so on.
			obj.transform.localPosition = new Vector3(0f, 20f - 125f * i, 0f);
			i++;
			SevenDayItem itemTran = obj.GetComponent<SevenDayItem>();
			if (itemTran != null)
			{
				InterItem item = (InterItem)Global.mInterClient.mMainCharacter.mItems[equipItem];
				itemTran.TypeID = item.mTypeID;
				itemTran.Pos = item.mPosition;
				itemTran.init(this.gameObject, equipItem);
				if (item.mUpgradeCount > 0 && itemTran.UpGradeCount != null)
				{
					itemTran.UpGradeCount.fontSize = 26;
					itemTran.UpGradeCount.text = "+" + item.mUpgradeCount.ToString();
				}
				if (itemTran.Tips != null)
				{
					itemTran.Tips.gameObject.SetActive(false);
				}
				if (itemTran.Name != null)
				{
					itemTran.Name.gameObject.SetActive(true);
				}
				this.StartCoroutine(RefreshItem(itemTran, 0.0f, false));
				// When at least one row is built, the first one is auto-selected. With no rows,
				// MainItem keeps its previous value.
				if (i == 1)
				{
					Item_Click(obj);
				}
			}
		}
		// Pads the list with blank rows up to five and then resets the scroll position.
		NoneEquipInstantiate(i);
		ReSetRightDragPanel();
	}

	/// <summary>
	/// Rebuilds the luck picker: an open picker is closed first, and every child except "UnLoad" is
	/// destroyed. At most two luck items are shown, at x = -100 and 0 (index % 4 never exceeds 1
	/// here). Each entry uses the first bag position holding that type, or int.MaxValue. With no
	/// luck IDs, the picker stays closed and only a debug line is logged.
	/// </summary>
	private void CreatAllLuck()
	{
		if(MainItem == null)
		{
			return;
		}
		if(AllLucksKuang.activeSelf)
		{
			CloseAllShowLuck();
		}
		foreach(Transform child in AllItemsTran)
		{
			if(child.name != "UnLoad")
			{
				Destroy(child.gameObject);
			}
		}
		int nameIndex = 0;
		foreach(int luckID in AllmLuck)
		{
			if(nameIndex < 2)
			{
				GameObject obj = UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
				obj.transform.parent = this.AllItemsTran;
				obj.transform.localScale = UnityEngine.Vector3.one;
				int line = nameIndex % 4;
				obj.transform.localPosition = new Vector3(-100f + 100 * line, 0f, 0f);
				nameIndex++;
				SevenDayItem itemTran = obj.GetComponent<SevenDayItem>();
				if (itemTran != null)
				{
					if (itemTran.ItemBG != null)
					{
						itemTran.ItemBG.gameObject.SetActive(true);
					}
					itemTran.init(this.gameObject, CheckLuckPos(luckID));
					if (itemTran.Name != null)
					{
						itemTran.Name.gameObject.SetActive(false);
					}
					if (itemTran.UpGradeCount != null)
					{
						itemTran.UpGradeCount.text = string.Empty;
					}
					if (itemTran.Tips != null)
					{
						itemTran.Tips.gameObject.SetActive(false);
					}
					itemTran.TypeID = luckID;
					itemTran.Pos = CheckLuckPos(luckID);
					this.StartCoroutine(RefreshItem(itemTran, 0.0f, true));
				}
			}
		}
		if(nameIndex == 0)
		{
			Debug.Log("mItemDesp!!!SubType201");
		}
		else
		{
			AllLucksKuang.SetActive(true);
		}
	}

	public void CloseAllShowLuck()
	{
		AllLucksKuang.SetActive(false);
	}

	/// <summary>
	/// The highlight moves to the clicked row first, so re-clicking the current item only moves it
	/// and returns. Otherwise slot 0 is filled. If the row's position is in AllmItems, it becomes
	/// MainItem, the state-0 request is sent, and the stars and ZDLLabel are updated. A position
	/// not in the list leaves MainItem unchanged.
	/// </summary>
	private void Item_Click(GameObject obj)
	{
		SevenDayItem Item = obj.GetComponent<SevenDayItem>();
		if(Item != null)
		{
			SelectedEffect.transform.parent = obj.transform.parent;
			// Only y follows the row; x and z keep the effect's own offsets.
			SelectedEffect.transform.localPosition = new Vector3(SelectedEffect.transform.localPosition.x, obj.transform.localPosition.y, SelectedEffect.transform.localPosition.z);
			SelectedEffect.SetActive(true);
			if(MainItem != null)
			{
				if(MainItem.mTypeID == Item.TypeID && MainItem.mPosition == Item.Pos)
				{
					return;
				}
			}
			if (this.SelectedItems[0] == null)
			{
				GameObject obje = global::UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
				obje.transform.parent = this.LeftItemsTran;
				obje.transform.localScale = global::UnityEngine.Vector3.one;
				obje.transform.localPosition = new Vector3(-762f, 134f, 0f);
				this.SelectedItems[0] = obje.GetComponent<SevenDayItem>();
			}
			SelectedItems[0].gameObject.SetActive(true);
			SelectedItems[0].TypeID = Item.TypeID;
			SelectedItems[0].Pos = Item.Pos;
			foreach(int equipItem in AllmItems)
			{
				if(equipItem == Item.Pos)
				{
					MainItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[equipItem];
					SendMsg(0);
					this.SetStar(MainItem.mUpgradeCount, MainItem.mTypeID);
					this.ZDLLabel.text = MainItem.mComat_effectiveness.ToString();
					this.ZDLSprite.gameObject.SetActive(true);
					break;
				}
			}
			
			if (SelectedItems[0].ItemBG != null)
			{
				SelectedItems[0].ItemBG.gameObject.SetActive(false);
			}
			SelectedItems[0].init(this.gameObject, Item.Pos);
			
			if (SelectedItems[0].Tips != null)
			{
				SelectedItems[0].Tips.gameObject.SetActive(false);
			}
			if (SelectedItems[0].Name != null)
			{
				SelectedItems[0].Name.gameObject.SetActive(false);
			}
			this.StartCoroutine(RefreshItem(SelectedItems[0], 0.0f, false));
		}
	}

	/// <summary>
	/// Places the clicked luck entry in slot 3 and closes the picker. It shows the held count from
	/// CheckLuckNum and restarts the rate calculation in GetAddLuckPoint.
	/// </summary>
	private void Selected_Click(GameObject obj)
	{
		SevenDayItem Item = obj.GetComponent<SevenDayItem>();
		if(Item != null)
		{
			CloseAllShowLuck();
			if (this.SelectedItems[3] == null)
			{
				GameObject obje = global::UnityEngine.Object.Instantiate<GameObject>(this.LeftItemPrefab);
				obje.transform.parent = this.LeftItemsTran;
				obje.transform.localScale = global::UnityEngine.Vector3.one;
				obje.transform.localPosition = new Vector3(-768f, -159f, 0f);
				this.SelectedItems[3] = obje.GetComponent<SevenDayItem>();
			}
			else
			{
				SelectedItems[3].gameObject.SetActive(true);
			}
			SelectedItems[3].TypeID = Item.TypeID;
			SelectedItems[3].Pos = Item.Pos;
			if (SelectedItems[3].ItemBG != null)
			{
				SelectedItems[3].ItemBG.gameObject.SetActive(false);
			}
			SelectedItems[3].init(this.gameObject, Item.Pos);
			
			if (SelectedItems[3].Tips != null)
			{
				SelectedItems[3].Tips.gameObject.SetActive(false);
			}
			if (SelectedItems[3].Name != null)
			{
				SelectedItems[3].Name.gameObject.SetActive(false);
			}
			SelectedItems[3].Num.text = CheckLuckNum(Item.TypeID).ToString();
			this.StartCoroutine(RefreshItem(SelectedItems[3], 0.0f, false));
			this.StopCoroutine("GetAddLuckPoint");
			this.StartCoroutine(GetAddLuckPoint(SelectedItems[3].TypeID, 0.0f));
		}
	}

	/// <summary>
	/// Runs on message 32925 and after each result. With a luck item placed, it recounts the item
	/// and recomputes the rate; otherwise it restores the base rate from BLDate[0].
	/// </summary>
	void UpdateLuckNum(object msg = null)
	{
		if(SelectedItems[3]!=null && SelectedItems[3].gameObject.activeSelf)
		{
			SelectedItems[3].Num.text = CheckLuckNum(SelectedItems[3].TypeID).ToString();
			this.StopCoroutine("GetAddLuckPoint");
			this.StartCoroutine(GetAddLuckPoint(SelectedItems[3].TypeID, 0.0f));
		}
		else if(BLDate.Count > 0){
			SuccessLabel.text = BLDate[0].ToString() + "%";
		}
	}

	/// <summary>
	/// Removing the luck item means deactivating slot 3, which is the state SendMsg and the click
	/// handlers test.
	/// </summary>
	public void UnLoadLuck()
	{
		AllLucksKuang.SetActive(false);
		if(SelectedItems[3]!=null)
		{
			SelectedItems[3].gameObject.SetActive(false);
		}
		if(BLDate.Count > 0)
		{
			SuccessLabel.text = BLDate[0].ToString() + "%";
		}
	}

	/// <summary>
	/// After the wait, the shown rate is BLDate[0] plus the luck item's mLuck, capped at 100: 60 +
	/// 25 shows 85% and 90 + 20 shows 100%. Without parameters, the luck value alone is used. An
	/// uncached description is requested, and the check is retried every 0.5 s.
	/// </summary>
	private IEnumerator GetAddLuckPoint(int TypeID, float waitCount = 0f)
	{
		yield return new WaitForSeconds(waitCount);
		lock (Global.mInterClient.mItemDesp2)
		{
			if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
			{
				Global.mInterClient.GetItemDesp(TypeID, string.Empty);
				this.StartCoroutine(GetAddLuckPoint(TypeID, 0.5f));
			}
			else
			{
				InterItemDef def = Global.mInterClient.mItemDesp2[TypeID];
				int mLuck = def.mLuck;
				int SuccessLu = 0;
				if (BLDate.Count > 0)
				{
					SuccessLu = BLDate[0] + mLuck;
					if (SuccessLu > 100)
					{
						SuccessLu = 100;
					}
				}
				else
				{
					SuccessLu = mLuck;
					if (SuccessLu > 100)
					{
						SuccessLu = 100;
					}
				}
				
				SuccessLabel.text = "" + SuccessLu.ToString() + "%";
			}
		}
	}

	/// <summary>
	/// Shows MaxUpgradeLevel stars and lights the first Level of them. A cap of 10 at Level 7 gives
	/// a background width of 20 + 30 × 10 = 320, with 7 "xing1" and 3 "xing2" sprites. Stars are
	/// pooled in AllStars and added only when the pool is short. mTypeID 0 just hides everything,
	/// which ClearParamLabels relies on.
	/// </summary>
	private void SetStar(int Level, int mTypeID = 0)
	{
		this.ClearStars();
		if(mTypeID > 0)
		{
			int starNum = MaxUpgradeLevel(mTypeID);
			this.StarsBG.width = 20 + 30 * starNum;
			StarsBG.gameObject.SetActive(true);
			for(int i = 0; i < starNum; i++)
			{
				UISprite star;
				if(this.AllStars.Count > i)
				{
					star = this.AllStars[i];
				}
				else
				{
					GameObject obj = UnityEngine.Object.Instantiate<GameObject>(this.StarPrefab);
					obj.transform.parent = StarGrid.transform;
					obj.transform.localScale = UnityEngine.Vector3.one;
					obj.transform.localPosition = UnityEngine.Vector3.zero;
					star = obj.GetComponent<UISprite>();
					AllStars.Add(star);
				}
				if(i < Level)
				{
					star.spriteName = "xing1";
				}
				else
				{
					star.spriteName = "xing2";
				}
				star.gameObject.SetActive(true);
			}
			// Pooled stars beyond starNum stay inactive, and hideInactive keeps them out of the
			// layout.
			this.StarGrid.hideInactive = true;
			this.StarGrid.Reposition();
		}
	}

	private void ClearStars()
	{
		foreach(UISprite star in this.AllStars)
		{
			star.gameObject.SetActive(false);
		}
		this.StarsBG.gameObject.SetActive(false);
	}

	/// <summary>
	/// Returns the item's mHoldType when its description is cached and lower than mUpStoneMaxLevel,
	/// otherwise the global cap; a cap of 12 with mHoldType 10 gives 10.
	/// </summary>
	private int MaxUpgradeLevel(int mTypeID)
	{
		int max = Global.mInterClient.mUpStoneMaxLevel;
		if(Global.mInterClient.mItemDesp2.ContainsKey(mTypeID) && Global.mInterClient.mItemDesp2[mTypeID].mHoldType < max)
		{
			return Global.mInterClient.mItemDesp2[mTypeID].mHoldType;
		}
		return max;
	}

	/// <summary>
	/// Adds blank rows until five are shown, continuing the 125-unit spacing: with index 2, three
	/// blanks go at y = -230, -355 and -480. Blanks get a null owner and no loading indicator. Five
	/// or more real rows add nothing.
	/// </summary>
	private void NoneEquipInstantiate(int index)
	{
		if(index < 5)
		{
			int line = 5 - index;
			float height = 20f - 125 * index;
			for(int i = 0; i < line; i++)
			{
				GameObject obj = UnityEngine.Object.Instantiate<GameObject>(this.RightItemPrefab);
				obj.transform.parent = this.RightItemsTran;
				obj.transform.localScale = UnityEngine.Vector3.one;
				obj.transform.localPosition = new Vector3(0f, height - 125 * i, 0f);
				SevenDayItem itemTran = obj.GetComponent<SevenDayItem>();
				if (itemTran != null)
				{
					itemTran.init(null, int.MaxValue);
					itemTran.StartLoading = false;
					itemTran.Loading.SetActive(false);
					if (itemTran.DianJiLabel != null)
					{
						itemTran.DianJiLabel.SetActive(false);
					}
					if (itemTran.Tips != null)
					{
						itemTran.Tips.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// Restores the fixed start position and clip region of the scroll view and sets the scrollbar
	/// to 0, so each rebuilt list starts at the top.
	/// </summary>
	private void ReSetRightDragPanel()
	{
		this.RightItemsTran.localPosition = new Vector3(306f, 188f, 0f);
		this.RightItemPanel.clipOffset = new Vector2(0f, 4f);
		this.RightItemPanel.baseClipRegion = new Vector4(148f, -232f, 328f, 590f);
		this.RightItemPanel.clipSoftness = new Vector2(1f, 1f);
		this.mScrollBar.value = 0f;
	}

	/// <summary>
	/// Splits positions into the 0–48 group and the rest, then reorders each group with pairwise
	/// swaps. A pair swaps when item1 is lower on upgrade count, or else on quality, or else on
	/// mComat_effectiveness, checked in that order. Every comparison re-reads the items from
	/// mItems.
	/// </summary>
	private void PaiXu()
	{
		List<int> Equip = new List<int>();
		List<int> EquipBag = new List<int>();
		foreach (int item in AllmItems)
		{
			if (item >= 0 && item < 49)
			{
				Equip.Add(item);
			}
			else
			{
				EquipBag.Add(item);
			}
		}
		for (int i = 0; i < Equip.Count; i++)
		{
			for (int j = i; j < Equip.Count; j++)
			{
				InterItem item1 = (InterItem)Global.mInterClient.mMainCharacter.mItems[Equip[i]];
				InterItem item2 = (InterItem)Global.mInterClient.mMainCharacter.mItems[Equip[j]];
				if (item1.mUpgradeCount < item2.mUpgradeCount)
				{
					int equip = Equip[i];
					Equip[i] = Equip[j];
					Equip[j] = equip;
				}
				else if (item1.mQuality < item2.mQuality)
				{
					int equip = Equip[i];
					Equip[i] = Equip[j];
					Equip[j] = equip;
				}
				else if (item1.mComat_effectiveness < item2.mComat_effectiveness)
				{
					int equip = Equip[i];
					Equip[i] = Equip[j];
					Equip[j] = equip;
				}
			}
		}
		for (int i = 0; i < EquipBag.Count; i++)
		{
			for (int j = i; j < EquipBag.Count; j++)
			{
				InterItem item1 = (InterItem)Global.mInterClient.mMainCharacter.mItems[EquipBag[i]];
				InterItem item2 = (InterItem)Global.mInterClient.mMainCharacter.mItems[EquipBag[j]];
				if (item1.mUpgradeCount < item2.mUpgradeCount)
				{
					int equip = EquipBag[i];
					EquipBag[i] = EquipBag[j];
					EquipBag[j] = equip;
				}
				else if (item1.mQuality < item2.mQuality)
				{
					int equip = EquipBag[i];
					EquipBag[i] = EquipBag[j];
					EquipBag[j] = equip;
				}
				else if (item1.mComat_effectiveness < item2.mComat_effectiveness)
				{
					int equip = EquipBag[i];
					EquipBag[i] = EquipBag[j];
					EquipBag[j] = equip;
				}
			}
		}
		// The group outside 0–48 is written first, followed by the 0–48 group.
		AllmItems.Clear();
		foreach (int item in EquipBag)
		{
			AllmItems.Add(item);
		}
		foreach (int item in Equip)
		{
			AllmItems.Add(item);
		}
		Equip.Clear();
		EquipBag.Clear();
	}

	/// <summary>
	/// Abbreviates with e for 100,000,000, w for 10,000 and k for 1,000, and drops anything under a
	/// thousand once num reaches 1000. Examples: 123456789 gives "1e2345w6k", 15000 gives "1w5k",
	/// 20000 gives "2w", 1500 gives "1k" and 999 gives "999".
	/// </summary>
	private string GetShortNum(long num)
	{
		long wan = 0L;
		long qian = 0L;
		long bai = 0L;
		string returnStr = string.Empty;
		string ge = string.Empty;
		string wStr = string.Empty;
		string qStr = string.Empty;
		if (num > 99999999L)
		{
			wan = num / 100000000L;
			num -= wan * 100000000;
			qian = num / 10000L;
			num -= qian * 10000;
			bai = num / 1000L;
			if (wan > 0L)
			{
				ge = wan + "e";
			}
			if (qian > 0L)
			{
				wStr = qian + "w";
			}
			if (bai > 0L)
			{
				qStr = bai + "k";
			}
			returnStr = ge + wStr + qStr;
		}
		else if (num > 9999L)
		{
			qian = num / 10000L;
			num -= qian * 10000;
			bai = num / 1000L;
			if (qian > 0L)
			{
				wStr = qian + "w";
			}
			if (bai > 0L)
			{
				qStr = bai + "k";
			}
			returnStr = wStr + qStr;
		}
		else if (num > 999L)
		{
			bai = num / 1000L;
			if (bai > 0L)
			{
				qStr = bai + "k";
			}
			returnStr = qStr;
		}
		else
		{
			returnStr = num.ToString();
		}
		return returnStr;
	}

	/// <summary>
	/// After the delay, looks up the item's description. If it is not cached yet, it requests it
	/// and starts a fresh copy of itself 0.5 s later, repeating until the description appears. Once
	/// present, it sets the effect flags and a random mEffectID from 0 to 3 (Range's upper bound is
	/// exclusive). It also colours a visible name by quality 1–5 (white otherwise) and starts the
	/// icon download that LoadDone applies. With showluck, the count label shows the luck
	/// percentage.
	/// </summary>
	private IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0f, bool showluck = false)
	{
		yield return new WaitForSeconds(waitCount);
		if (mItem != null)
		{
			lock (Global.mInterClient.mItemDesp2)
			{
                int itemID = mItem.TypeID;
				if (!Global.mInterClient.mItemDesp2.ContainsKey(itemID))
				{
					Global.mInterClient.GetItemDesp(itemID, string.Empty);
					// The retry is a new coroutine that yields before taking the lock, so this one
					// releases the lock while the retry waits.
					this.StartCoroutine(RefreshItem(mItem, 0.5f, showluck));
				}
				else
				{
					string TypeID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemID].mIconID);
					mItem.OpenEffect = true;
					mItem.StartLoading = true;
					mItem.mEffectID = UnityEngine.Random.Range(0, 4);
					int quality = Global.mInterClient.mItemDesp2[itemID].mQuality;
					
					if (mItem.Name != null && mItem.Name.gameObject.activeSelf)
					{
                        mItem.Name.text = Global.mInterClient.mItemDesp2[itemID].mName;
						switch(quality)
						{
						case 1:
							mItem.Name.color = new Color(0.000f, 0.69411767f, 1.000f);
							break;
						case 2:
							mItem.Name.color = new Color(0.94509804f, 0.000f, 1.000f);
							break;
						case 3:
							mItem.Name.color = new Color(1.000f, 0.98039216f, 0.000f);
							break;
						case 4:
							mItem.Name.color = new Color(1.000f, 0.5176471f, 0.000f);
							break;
						case 5:						
							mItem.Name.color = new Color(1.000f, 0.000f, 0.000f);
							break;
						default:
							mItem.Name.color = Color.white;
							break;
						}
					}
					mItem.EffectColor = EquipUtil.GetEffectColor(quality);
					// An empty effect colour switches the quality effect off.
					if (mItem.EffectColor.Equals(string.Empty))
					{
						mItem.OpenEffect = false;
					}
					// The icon path comes from the converted icon ID, not the type ID.
					string url = ("data/i/" + TypeID + ".png");
					Global.netload.LoadData(url, new LoadCallback(this.LoadDone), mItem, false);
					if (showluck && mItem.Num != null)
					{
						int mOdds = Global.mInterClient.mItemDesp2[itemID].mLuck;
						mItem.Num.text = mOdds.ToString() + "%";
					}
				}
			}
		}
	}

	/// <summary>
	/// param is the SevenDayItem handed to LoadData; null bytes or a failed decode leave the old
	/// texture in place.
	/// </summary>
	private void LoadDone(object retValue, object param)
	{
		byte[] bytes = (byte[])retValue;
		if (bytes != null)
		{
			Texture2D tex = Global.byte2texture(bytes);
			if (tex != null)
			{
				SevenDayItem item = (SevenDayItem)param;
				item.ItemTex.mainTexture = tex;
				tex = null;
			}
			bytes = null;
		}
	}

	/// <summary>
	/// Scans bag positions 0–48 in order and returns the mPosition of the first item with this type
	/// ID, or int.MaxValue when none is held.
	/// </summary>
	private int CheckLuckPos(int ID)
	{
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 49; i++)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					InterItem item = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
					if (item.mTypeID == ID)
					{
						return item.mPosition;
					}
				}
			}
		}
		return int.MaxValue;
	}

	/// <summary>
	/// Sums mZipNum over every stack of this type in positions 0–48. A result of 0 means none is
	/// held, which makes SendMsg send the type ID instead of a position.
	/// </summary>
	private int CheckLuckNum(int TypeID)
	{
		int num = 0;
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 49; i++)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					InterItem item = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
					if (item.mTypeID == TypeID)
					{
						num += item.mZipNum;
					}
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Deactivates every child of LeftItemsTran. Slots created in this class are parented there, so
	/// they become empty for the activeSelf checks.
	/// </summary>
	private void ClearLeftItems()
	{
		foreach(Transform trans in LeftItemsTran)
		{
			trans.gameObject.SetActive(false);
		}
		WenHao.gameObject.SetActive(false);
		WenHaoTip.gameObject.SetActive(false);
	}

	/// <summary>
	/// UnLoadLuck may restore the base rate text, but the lines after it blank SuccessLabel and
	/// hide its title, so no rate is shown after this call.
	/// </summary>
	private void ClearParamLabels()
	{
		SetStar(0, 0);
		this.ZDLLabel.text = string.Empty;
		ZDLSprite.gameObject.SetActive(false);
		UnLoadLuck();
		this.SuccessLabel.text = string.Empty;
		SuccessTitle.gameObject.SetActive(false);
	}

	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
