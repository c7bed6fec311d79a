/*
 * Runs an equipment refining panel: it asks the server for the refining setup, lists the player's
 * refinable gear on the right, and shows the chosen piece, its attribute rows and the needed
 * materials on the left. Server replies arrive as MsgDispatch message 13314, and only window 62 is
 * handled; talk IDs 0, 1, 2 and 100 set the yuanbao cost, finish a refine, set the warning star
 * level and supply the material list. The material list triggers ClearAddItems, which rebuilds the
 * right list and auto-selects its first entry through Item_Click, which then fills the left side
 * via CreatMain, CreatParam and CreatCaiLiao. SelectedItems holds the main slot at index 0 and
 * material slots from index 1, and CouldClick blocks a second refine request until talk 1 arrives.
 * Icons load asynchronously through RefreshItem, which waits for item descriptions before
 * requesting the texture.
 */
using System;
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using InterMsg;
using ZalvaNo;
using System.Runtime.InteropServices;

public class NewXiLian : MonoBehaviour
{
	/// <summary>
	/// 材料Grid
	/// </summary>
	public UIGrid CaiLiaoGrid;
	/// <summary>
	/// 属性Grid
	/// </summary>
	public UIGrid ParamGrid;
	/// <summary>
	/// 需要元宝
	/// </summary>
	public UILabel NeedYuanBao;
	/// <summary>
	/// 战斗力
	/// </summary>
	public UILabel ZDLLabel;
	/// <summary>
	/// 最高洗炼
	/// </summary>
	public UILabel CanPrayLabel;
	/// <summary>
	/// Item的父类
	/// </summary>
	public Transform MainItemTran;
	public Transform CaiLiaoTran;
	public Transform RightItemsTran;
	public Transform ParamTran;
	public UIScrollBar mScrollBar;
	public GameObject RightItemPrefab;
	public GameObject LeftItemPrefab;
	public GameObject ParamPrefab;
	public GameObject SelectedEffect;
	public GameObject ParamTitle;

	/// <summary>
	/// Equipment being refined; null means nothing is selected, so the tip button does nothing and
	/// the refine button only alerts.
	/// </summary>
	private InterItem MainItem;
	/// <summary>
	/// Clip panel of the right list, fetched in Start and reset by ReSetRightDragPanel.
	/// </summary>
	private UIPanel RightItemPanel;
	//左侧所需物品材料
	public List<SevenDayItem> SelectedItems = new List<SevenDayItem>();
	//属性
	public List<XiLianParam> mParams = new List<XiLianParam>();
	/// <summary>
	/// 当前最大属性数量
	/// </summary>
	private int MaxType = 4;
	/// <summary>
	/// 提示激活的星级
	/// </summary>
	private int TipStarLevel = 8;
	/// <summary>
	/// 提示描述
	/// </summary>
	private string TipDesp = "装备有[ff0000]高星属性未锁定[-]，是否继续？";

	//可操作
	private bool CouldClick = true;
	//所需材料
	private List<string> NeedItemParam = new List<string>();
	//可洗炼物品Pos
	private List<int> AllmItems = new List<int>();
	private void Awake()
	{
		// The listener is registered before the request below is sent, so the server's replies
		// have a handler when they come back.
		MsgDispatch.AddListener(13314, OnNpcTalkWindow);

        Global.mInterClient.IconTalk("PrayEquipt", string.Empty,"100");
	}
	
	void Start ()
	{
		// The bar size is a fixed value set once here and is not derived from how many rows the
		// right list holds.
		mScrollBar.barSize = 0.081633f;
		mScrollBar.Karl_IsChange = true;
		RightItemPanel = RightItemsTran.GetComponent<UIPanel>();
		// The title stays hidden until Item_Click finds at least one material entry.
		ParamTitle.SetActive(false);
	}

	void OnDestroy()
	{
		// Unregistering stops the dispatcher from calling into this destroyed component.
		MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
	}

	void OnNpcTalkWindow(object param)
	{
		// The payload is a dictionary carrying windowid, talkid and msg; talk IDs other than the
		// four below are ignored.
		Dictionary<object, object> info = (Dictionary<object, object>)param;
		int windowID = (int)info["windowid"];
		int talkID = (int)info["talkid"];
		string msg = (string)info["msg"];
        if (windowID == 62)
		{
			switch (talkID)
			{
					// 需要元宝数
				case 0:
					ShowYuanBao(msg);
					break;
				case 1:
					WashResule();
					break;
				case 2:
					GetTipParam(msg);
					break;
				// Talk 100 rebuilds the whole panel, because NeedParam ends by calling
				// ClearAddItems.
				case 100:
					NeedParam(msg);
					break;
			}
		}
	}

	/// <summary>
	/// 获取当前需要的道具和数量
	/// </summary>
	private void NeedParam(string msg)
	{
		// Only text before the first '?' is used, and empty pieces are dropped; e.g.
		// "1001x2,,1002x5?rest" stores "1001x2" and "1002x5".
		string currentParams = msg.Split('?')[0];
		string[] params1 = currentParams.Split(',');
		NeedItemParam.Clear();
		for (int i = 0; i < params1.Length; i++)
		{
			if (!string.IsNullOrEmpty(params1[i]))
			{
				NeedItemParam.Add(params1[i]);
			}
		}
		
		ClearAddItems();
	}

	/// <summary>
	/// 当前提示开始的星级
	/// </summary>
	/// <param name="msg"></param>
	private void GetTipParam(string msg)
	{
		msg = msg.Split('?')[0];
		if (msg.Contains("_"))
		{
			string[] param = msg.Split('_');
			if (param.Length > 0)
			{
				// E.g. "8_text" sets TipStarLevel to 8 and TipDesp to "text"; a message without
				// '_' keeps both old values, and a non-numeric first part sets the level to 0
				// because TryParse writes 0 on failure.
				int.TryParse(param[0], out TipStarLevel);
				if (param.Length > 1)
				{
					TipDesp = param[1];
				}
			}
		}
	}

	/// <summary>
	///  显示所需元宝
	/// </summary>
	/// <param name="msg">元宝数量</param>
	private void ShowYuanBao(string msg)
	{
		string currentMsg = msg.Split('?')[0];
		int num = 0;
		// Zero, negative or unparsable amounts hide the whole cost row (the label's parent) rather
		// than showing 0.
		if (int.TryParse(currentMsg, out num) && num > 0)
		{
			NeedYuanBao.transform.parent.gameObject.SetActive(true);
			NeedYuanBao.text = currentMsg;
		}
		else
		{
			NeedYuanBao.transform.parent.gameObject.SetActive(false);
		}
	}

	/// <summary>
	/// 洗练完成
	/// </summary>
	private void WashResule()
	{
		// Re-enables refining and redraws the rows with resetlock false so the player's locks are
		// kept; material slots are redrawn to refresh the owned counts.
		CouldClick = true;
		CreatParam(false);
		int index = 1;
		foreach (string ss in NeedItemParam)
		{
			// Entries look like "typeIDxcount", e.g. "1001x3" gives type 1001 and count 3; entries
			// without 'x' are skipped and take no slot index.
			if (ss.Contains("x"))
			{
				int itemTypeID = 0;
				int.TryParse(ss.Split('x')[0], out itemTypeID);
				int num = 0;
				int.TryParse(ss.Split('x')[1], out num);
				CreatCaiLiao(index, itemTypeID, num);
				index++;
			}
		}
	}
	/// <summary>
	/// 左侧装备按钮
	/// </summary>
	public void mItem_Click()
	{
		if (MainItem == null)
		{
			return;
		}

		ItemTipPanel.Instance.Init(MainItem, 0, string.Empty, false, true, -1, false);
	}

	/// <summary>
	/// 洗炼
	/// </summary>
	public void XiLian_Click()
	{
		// Set false when a refine request is sent, so repeated clicks are ignored until WashResule
		// runs.
		if (!CouldClick)
		{
			return;
		}
		if (MainItem == null)
		{
			Global.Alert("请先选择要洗炼的装备");
			return;
		}
		//所有属性均被锁定，无法洗炼！
		bool isAllLock = true;
		// An empty row list leaves isAllLock true and is treated as all locked.
		foreach (XiLianParam xi in mParams)
		{
			if (!xi.isLocked)
			{
				isAllLock = false;
				break;
			}
		}
		if (isAllLock)
		{
			Global.Alert("所有属性均被锁定，无法洗炼");
			return;
		}
		//是否有未锁定的高星属性
		bool isYouHighLock = false;
		foreach (XiLianParam xi in mParams)
		{
			// Any unlocked row at or above TipStarLevel (8 unless talk 2 changed it) shows the
			// confirm dialog instead of sending the request.
			if (xi.mLevel >= TipStarLevel && !xi.isLocked)
			{
				isYouHighLock = true;
				break;
			}
		}
		if (isYouHighLock)
		{
			//未锁定属性提示
			ConfirmWindowParam mParam = new ConfirmWindowParam();
			mParam.windowTitle = "小提示";
			mParam.text = TipDesp;
			mParam.enterTitle = "继续";
			mParam.closeTitle = "取消";
			//初始化需要等待输入的delegate
			mParam.clickbutton = OneKeyLock;
			// The dialog answers through OneKeyLock, which sends the request only when the player
			// presses continue.
			MsgDispatch.SendMsg(32879, mParam, false);
			return;
		}
		else
		{
			// Argument 0 is the refine request; CreatMain sends 5 for the same item when it is
			// selected.
			Global.mInterClient.EquipPrayerUpgrade(MainItem.mPosition, 0);
			CouldClick = false;
		}
	}

	/// <summary>
	/// 弹窗确认回调
	/// </summary>
	/// <param name="result"></param>
	void OneKeyLock(bool result)
	{
		if (result)
		{
			// The selection may have changed while the dialog was open, so MainItem is checked
			// again.
			if (MainItem != null)
			{
				Global.mInterClient.EquipPrayerUpgrade(MainItem.mPosition, 0);
			}
		}		
	}

	/// <summary>
	/// 规则
	/// </summary>
	public void HelpOrBack_Click()
	{
		string text1 = "1.【高级装备】可通过【洗炼】得到额外属性。\n2.每件装备最多可以保留4条属性，每次洗炼可以获得最多4条属性。\n3.属性有星级，星级越高，增加的属性越多，洗出的概率越低，装备的品质决定能洗出的星级上限。\n4.洗炼需要消耗一定的材料和金币，点击【洗炼】按钮开始洗炼。\n5.可以锁定需要的属性，已锁定的属性洗炼时不会变化，上锁会消耗元宝，上锁的数量越多，消耗的元宝越多。\n";
		// Shows the fixed rules text in the shared help panel with the given size values.
		PubHelp.Instance.ShowHelp("洗炼规则", text1, 98, "Default", 792, 412, 1f);
	}

	/// <summary>
	/// 被选中物品
	/// </summary>
	/// <param name="obj"></param>
	void Item_Click(GameObject obj)
	{
		SevenDayItem Feng = obj.GetComponent<SevenDayItem>();
		if (Feng != null)
		{
			//选择过效果
			SelectedEffect.transform.parent = obj.transform.parent;
			// The highlight moves under the clicked row's parent and copies only its y, keeping
			// its own x and z.
			SelectedEffect.transform.localPosition = new Vector3(SelectedEffect.transform.localPosition.x, obj.transform.localPosition.y, SelectedEffect.transform.localPosition.z);

			SelectedEffect.SetActive(true);
			// Clicking the item already shown leaves the left side untouched; any other item hides
			// all left slots and attribute rows before they are rebuilt.
			if (MainItem != null && MainItem.mTypeID == Feng.TypeID &&
				MainItem.mPosition == Feng.Pos)
			{
				return;
			}
			else
			{
				HideLeftItem();
			}

			//左侧填入
			CreatMain(Feng);
			// Material slots start at 1 because SelectedItems[0] is the main equipment slot.
			int index = 1;
			foreach (string ss in NeedItemParam)
			{
				if (ss.Contains("x"))
				{
					int itemTypeID = 0;
					int.TryParse(ss.Split('x')[0], out itemTypeID);
					int num = 0;
					int.TryParse(ss.Split('x')[1], out num);
					CreatCaiLiao(index, itemTypeID, num);
					index++;
				}
			}
			if (index > 1)
			{
				ParamTitle.SetActive(true);
				// Reposition is delayed 0.1 s through Invoke by method name, so the new slots are
				// in place first; renaming GridCaiLiao would silently stop this call.
				Invoke("GridCaiLiao", 0.1f);
			}
		}
	}
	void Selected_Click(GameObject obj)
	{
		SevenDayItem Feng = obj.GetComponent<SevenDayItem>();
		if (Feng != null)
		{
			// Shows the tip from the type ID alone, with no item instance.
			ItemTipPanel.Instance.Init(null, Feng.TypeID, string.Empty, false, true, -1, false);
		}
	}

	/// <summary>
	/// 左侧装备
	/// </summary>
	/// <param name="item"></param>
	private void CreatMain(SevenDayItem item)
	{
		//左侧物品
		if (SelectedItems.Count < 1)
		{
			// The main slot is created on first use and reused for every later selection.
			GameObject temp = (GameObject)GameObject.Instantiate(LeftItemPrefab);
			temp.transform.parent = MainItemTran;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			SevenDayItem sdi = temp.GetComponent<SevenDayItem>();
			SelectedItems.Add(sdi);
			SelectedItems[0] = sdi;
		}
		SelectedItems[0].gameObject.SetActive(true);
		SelectedItems[0].TypeID = item.TypeID;
		SelectedItems[0].Pos = item.Pos;
			
		SelectedItems[0].init(gameObject, item.Pos);
		if (SelectedItems[0].ItemBG != null)
		{
				SelectedItems[0].ItemBG.gameObject.SetActive(false);
		}
		if (SelectedItems[0].Tips != null)
		{
			SelectedItems[0].Tips.gameObject.SetActive(false);
		}
		if (SelectedItems[0].Num != null)
		{
			SelectedItems[0].Num.gameObject.SetActive(false);
		}
		if (SelectedItems[0].Name != null)
		{
			SelectedItems[0].Name.gameObject.SetActive(false);
		}

		foreach (int index in AllmItems)
		{
			if (index == item.Pos)
			{
				// MainItem is assigned only when the position is in AllmItems, the refinable list
				// built by ClearAddItems.
				MainItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[index];
				// The cost row is hidden here and shown again only when a talk 0 reply brings a
				// positive amount.
				Global.mInterClient.EquipPrayerUpgrade(MainItem.mPosition, 5);
				NeedYuanBao.transform.parent.gameObject.SetActive(false);
				CreatParam();
				break;
			}
		}

		if (SelectedItems[0].UpGradeCount != null)
		{

			if (MainItem != null && MainItem.mUpgradeCount > 0)
			{
				SelectedItems[0].UpGradeCount.fontSize = 26;
				SelectedItems[0].UpGradeCount.text = "+" + MainItem.mUpgradeCount.ToString();
			}
			else
			{
				SelectedItems[0].UpGradeCount.text = string.Empty;
			}			
		}

		// The icon, name colour and effect are filled in later by the coroutine, not in this call.
		StartCoroutine(RefreshItem(SelectedItems[0]));
	}

	/// <summary>
	/// resetlock is passed to every row; WashResule passes false so locks survive a refine, while a
	/// new selection uses the default true.
	/// </summary>
	void CreatParam(bool resetlock = true)
	{
		if (MainItem != null)
		{
			lock (Global.mInterClient.mItemDesp2)
			{
				if (Global.mInterClient.mItemDesp2.ContainsKey(MainItem.mTypeID))
				{
					CanPrayLabel.text = "(各属性最高可洗炼至" + Global.mInterClient.mItemDesp2[MainItem.mTypeID].mCanPray + "星)";
				}
			}
			ZDLLabel.text = MainItem.mComat_effectiveness.ToString();
			// Always fills MaxType (4) rows, creating prefabs only while mParams is short, so rows
			// are reused across selections.
			for (int i = 0; i < MaxType; i++)
			{
				//增加几个属性
				if (mParams.Count < i + 1)
				{
					GameObject temp = (GameObject)GameObject.Instantiate(ParamPrefab);
					temp.transform.parent = ParamTran;
					temp.transform.localScale = Vector3.one;
					temp.transform.localPosition = Vector3.zero;
					XiLianParam sdi = temp.GetComponent<XiLianParam>();
					mParams.Add(sdi);
					mParams[i] = sdi;
				}
				mParams[i].gameObject.SetActive(true);
				mParams[i].SetParam(i, MainItem, resetlock);
			}
			Invoke("GridParam", 0.1f);
		}
	}

	void CreatCaiLiao(int mIndex, int TypeID, int NeedNum)
	{
		// Adds one slot per call, which lands at mIndex only when indices are requested in order
		// 1, 2, 3, as both callers do.
		if (SelectedItems.Count < mIndex + 1)
		{
			GameObject temp = (GameObject)GameObject.Instantiate(LeftItemPrefab);
			temp.transform.parent = CaiLiaoTran;
			temp.transform.localScale = Vector3.one;
			temp.transform.localPosition = Vector3.zero;
			SevenDayItem sdi = temp.GetComponent<SevenDayItem>();
			SelectedItems.Add(sdi);
			SelectedItems[mIndex] = sdi;
		}
		SelectedItems[mIndex].gameObject.SetActive(true);
		SelectedItems[mIndex].TypeID = TypeID;
		// int.MaxValue marks a material slot that does not refer to an inventory position.
		SelectedItems[mIndex].Pos = int.MaxValue;
		SelectedItems[mIndex].init(gameObject, int.MaxValue);
		if (SelectedItems[mIndex].ItemBG != null)
		{
			SelectedItems[mIndex].ItemBG.gameObject.SetActive(true);
		}
		if (SelectedItems[mIndex].Tips != null)
		{
			SelectedItems[mIndex].Tips.gameObject.SetActive(false);
		}
		if (SelectedItems[mIndex].UpGradeCount != null)
		{
			SelectedItems[mIndex].UpGradeCount.gameObject.SetActive(false);
		}
		if (SelectedItems[mIndex].Name != null)
		{
			SelectedItems[mIndex].Name.gameObject.SetActive(false);
		}
		if (SelectedItems[mIndex].Num != null)
		{
			//玩家身上需要元宝或金币的数值需要从角色属性那里获取
			long num = 0;
			// These four type IDs take the owned amount from character fields instead of counting
			// bag items: 19000 and 19007 from mGameMoney, 19008 and 19009 from mVCoin plus
			// mVCoinBind.
			if (TypeID == 19000 || TypeID == 19007 || TypeID == 19008 || TypeID == 19009)
			{
				if (TypeID == 19000 || TypeID == 19007)
				{
					num = Global.mInterClient.mMainCharacter.mGameMoney;
				}
				if (TypeID == 19008 || TypeID == 19009)
				{
					num = Global.mInterClient.mMainCharacter.mVCoin + Global.mInterClient.mMainCharacter.mVCoinBind;
				}
			}
			else
			{
				num = GetItemNum(TypeID);
			}

			//显示材料数量
			string htmlstr = "[ffffff]";
			// The owned amount turns red below the need; e.g. owning 25600 of 30000 shows
			// "[ff0000]2w5k[-]/3w0k".
			if (num < NeedNum)
			{
				htmlstr = "[ff0000]";
			}
			SelectedItems[mIndex].Num.text = htmlstr + GetShortNum(num) + "[-]/" + GetShortNum(NeedNum);
			SelectedItems[mIndex].Num.transform.localPosition = new Vector3(40, -46, 0);
		}
		StartCoroutine(RefreshItem(SelectedItems[mIndex]));
	}
	
	/// <summary>
	/// All创建完成后，重置一下坐标
	/// </summary>
	void GridCaiLiao()
	{
		// Called by name through Invoke from Item_Click.
		CaiLiaoGrid.Reposition();
	}

	void GridParam()
	{
		ParamGrid.Reposition();
	}

	/// <summary>
	/// 清空右侧物品栏，重新创建
	/// </summary>
	void ClearAddItems()
	{
		// Every child except one named Selected is destroyed; Destroy takes effect after the
		// current frame, so the loop can keep enumerating.
		foreach (Transform ss in RightItemsTran)
		{
			if (ss.name != "Selected")
			{
				Destroy(ss.gameObject);
			}
		}
		ZDLLabel.text = string.Empty;
		CanPrayLabel.text = string.Empty;
		SelectedEffect.SetActive(false);
		// Clearing the selection here lets the auto-click below rebuild the left side even for the
		// same item.
		MainItem = null;
		//创建右侧列表
		AllmItems.Clear();
		// The item table is locked first and the description table inside it while scanning.
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			lock (Global.mInterClient.mItemDesp2) 
			{
				foreach (InterItem item in Global.mInterClient.mMainCharacter.mItems.Values)
				{
					switch (item.mPosition)
					{
						// Only these listed positions are checked; any other position falls
						// through to break and is never listed.
						case -14:
						case -13:
						case -12:
						case -11:
						case -10:
						case -8:
						case -6:
						case -4:
						case -22:
						case -20:
						case -18:
							//是否装备并且能洗炼
							if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
							{
								InterItemDef temp = Global.mInterClient.mItemDesp2[item.mTypeID];
								// An item is listed only when its description is already loaded
								// and mCanPray is positive.
								if (temp.mCanPray > 0)
								{
									AllmItems.Add(item.mPosition);
								}
                            }
                            break;
                        case -21:
						case -19:
						default:
							break;
					}
				}
			}
		}

		//从高到低
		PaiXu();
		int len = 0;
		foreach (int index in AllmItems)
		{
			GameObject temp = (GameObject)GameObject.Instantiate(RightItemPrefab);
			temp.transform.parent = RightItemsTran;
			temp.transform.localScale = Vector3.one;
			// Rows sit 125 units apart going down: y 0, -125, -250 and so on.
			temp.transform.localPosition = new Vector3(0, -125 * len, 0);
			len++;
			SevenDayItem sdi = temp.GetComponent<SevenDayItem>();
			if (sdi != null)
			{
				InterItem mItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[index];
				sdi.TypeID = mItem.mTypeID;
				sdi.Pos = mItem.mPosition;
				sdi.init(gameObject, index);
				if (mItem.mUpgradeCount > 0 && sdi.UpGradeCount != null)
				{
					sdi.UpGradeCount.fontSize = 26;
					sdi.UpGradeCount.text = "+" + mItem.mUpgradeCount.ToString();
				}
				if (sdi.Tips != null)
				{
					// Positions 0 to 48 get the "beibao" sprite; all others get "shenshang" with
					// the tip hidden.
					if (mItem.mPosition >= 0 && mItem.mPosition < 49)
					{
						sdi.Tips.spriteName = "beibao";
					}
					else
					{
						sdi.Tips.spriteName = "shenshang";
						sdi.Tips.gameObject.SetActive(false);
					}
					sdi.Tips.MakePixelPerfect();
				}
				if (sdi.Name != null)
				{
					sdi.Name.gameObject.SetActive(true);
                    }
				StartCoroutine(RefreshItem(sdi));
					
				if (len == 1)
				{
					// The first row is auto-selected, which fills the left side.
					Item_Click(temp);
				}
			}
		}

		NoneEquipInstantiate(len);

		// Scroll position and clipping are reset after every rebuild so the list starts at the
		// top.
		ReSetRightDragPanel();
	}

	void NoneEquipInstantiate(int index)
	{
		if (index < 5)
		{
			// Pads the list to five rows; e.g. with 2 items, 3 blank rows go to y -250, -375 and
			// -500.
			int lenghtDD = 5 - index;
			float start = -125 * index;
			for (int i = 0; i < lenghtDD; i++)
			{
				GameObject temp = (GameObject)GameObject.Instantiate(RightItemPrefab);
				temp.transform.parent = RightItemsTran;
				temp.transform.localScale = Vector3.one;
				temp.transform.localPosition = new Vector3(0, start - 125 * i, 0);
				SevenDayItem sdi = temp.GetComponent<SevenDayItem>();
				if (sdi != null)
				{
					// Blank rows get a null owner, the int.MaxValue position and no loading or
					// click indicators.
					sdi.init(null, int.MaxValue);
					sdi.StartLoading = false;
					sdi.Loading.SetActive(false);
					if (sdi.DianJiLabel != null)
					{
						sdi.DianJiLabel.SetActive(false);
					}
					if (sdi.Tips != null)
					{
						sdi.Tips.gameObject.SetActive(false);
					}
				}
			}
		}
	}

	/// <summary>
	/// 首先按照强化等级，其次按照品质，再次按照战斗力
	/// </summary>
	void PaiXu()
	{
		//背包
		List<int> Bei = new List<int>();
		//身上
		List<int> BodyZhuang = new List<int>();
		// Positions 0 to 48 go to the bag list and all others to the worn list; worn entries come
		// first in the rebuilt AllmItems.
		foreach (int index in AllmItems)
		{
			if (index >= 0 && index < 49)
			{
				Bei.Add(index);
			}
			else
			{
				BodyZhuang.Add(index);
			}
		}
		//背包排序
		for (int i = 0; i < Bei.Count; i++)
		{
			for (int j = i; j < Bei.Count; j++)
			{
                InterMsg.InterItem pre = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[Bei[i]];
                InterMsg.InterItem next = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[Bei[j]];
				// For each i, every later j is compared with the current holder of i and swapped
				// in when it has a higher upgrade count, or else a higher quality, or else a
				// higher combat score; each test runs only when the one before it fails, not only
				// on ties.
				if (pre.mUpgradeCount < next.mUpgradeCount)
				{
					int temp = Bei[i];
					Bei[i] = Bei[j];
					Bei[j] = temp;
				}
				else if (pre.mQuality < next.mQuality)
				{
					int temp = Bei[i];
					Bei[i] = Bei[j];
					Bei[j] = temp;
				}
				else if (pre.mComat_effectiveness < next.mComat_effectiveness)
				{
					int temp = Bei[i];
					Bei[i] = Bei[j];
					Bei[j] = temp;
				}
			}
		}
		//身上排序
		for (int i = 0; i < BodyZhuang.Count; i++)
		{
			for (int j = i; j < BodyZhuang.Count; j++)
			{
                InterMsg.InterItem pre = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[BodyZhuang[i]];
                InterMsg.InterItem next = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[BodyZhuang[j]];
                if (pre.mUpgradeCount < next.mUpgradeCount)
				{
					int temp = BodyZhuang[i];
					BodyZhuang[i] = BodyZhuang[j];
					BodyZhuang[j] = temp;
				}
				else if (pre.mQuality < next.mQuality)
				{
					int temp = BodyZhuang[i];
					BodyZhuang[i] = BodyZhuang[j];
					BodyZhuang[j] = temp;
				}
				else if (pre.mComat_effectiveness < next.mComat_effectiveness)
				{
					int temp = BodyZhuang[i];
					BodyZhuang[i] = BodyZhuang[j];
					BodyZhuang[j] = temp;
				}
			}
		}
		AllmItems.Clear();
		foreach (int ss in BodyZhuang)
		{
			AllmItems.Add(ss);
		}
		foreach (int ss in Bei)
		{
			AllmItems.Add(ss);
		}
		Bei.Clear();
		BodyZhuang.Clear();
	}

	/// <summary>
	/// 根据物品ID获取当前的数量
	/// </summary>
	/// <param name="TypeID"></param>
	/// <returns></returns>
	int GetItemNum(int TypeID)
	{
		int num = 0;
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			//只需要获取背包数量
			for(int i = 0; i < 49; ++i)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[i];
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
	/// 将数字直接显示成万、亿等
	/// </summary>
	/// <param name="num"></param>
	/// <returns></returns>
	string GetShortNum(long num)
	{
		long yi = 0;
		long wan = 0;
		long del = 0;
		// Remainders below 1000 are dropped: 123456789 gives 1 yi, 2345 wan and 6 k, so
		// "1e2345w6k"; 25600 gives "2w5k"; 1500 gives "1k".
		if (num > 99999999)
		{
			yi = num / 100000000;
			num -= yi * 100000000;

			wan = num / 10000;
			num -= wan * 10000;

			del = num / 1000;

			return yi + "e" + wan + "w" + del + "k";
		}
		else if (num > 9999)
		{
			wan = num / 10000;
			num -= wan * 10000;

			del = num / 1000;
			return wan + "w" + del + "k";
		}
		else if (num > 999)
		{
			del = num / 1000;
			return del + "k";
		}
		else
		{
			return num.ToString();
		}
	}

	/// <summary>
	/// 重置右侧拖动Panel
	/// </summary>
	void ReSetRightDragPanel()
	{
		// Fixed position and clip values bring the list back to its first row, and the scrollbar
		// to 0.
		RightItemsTran.localPosition = new Vector3(306, 188, 0);
		RightItemPanel.clipOffset = new Vector2(0, 4);
		RightItemPanel.baseClipRegion = new Vector4(148, -232, 328, 590);
		RightItemPanel.clipSoftness = new Vector2(1, 1);
		mScrollBar.value = 0.0f;
	}

	void HideLeftItem()
	{
		// Null checks skip slots whose objects are already destroyed.
		foreach (SevenDayItem ss in SelectedItems)
		{
			if (ss != null)
			{
				ss.gameObject.SetActive(false);
			}
		}
		foreach (XiLianParam xs in mParams)
		{
			if (xs != null)
			{
				xs.gameObject.SetActive(false);
			}
		}
	}

	IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0)
	{
		yield return new WaitForSeconds(waitCount);
		if (mItem != null)
		{		
			lock (Global.mInterClient.mItemDesp2)
			{
				if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
				{
					// A missing description is requested and the check retried every 0.5 s with no
					// limit until it arrives.
					Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);
					StartCoroutine(RefreshItem(mItem, 0.5f));
				}
				else
				{
					string item_img = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
					mItem.OpenEffect = true;
					mItem.StartLoading = true;
					// Random.Range with int bounds excludes the top, so the effect ID is 0 to 3.
					mItem.mEffectID = UnityEngine.Random.Range(0, 4);
					int mQuality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
					if (mItem.Name != null && mItem.Name.gameObject.activeSelf)
					{
						mItem.Name.text = Global.mInterClient.mItemDesp2[mItem.TypeID].mName;
						// Quality 1 to 5 each map to a fixed colour; any other value uses white.
						switch (mQuality)
						{
							case 1:
							mItem.Name.color = new Color(0, 0.69411767f, 1);
							break;
							case 2:
							mItem.Name.color = new Color(0.94509804f, 0, 1);
							break;
							case 3:
							mItem.Name.color = new Color(1, 0.9803922f, 0);
							break;
							case 4:
							mItem.Name.color = new Color(1, 0.5176471f, 0);
							break;
							case 5:
							mItem.Name.color = new Color(1, 0, 0);
							break;
							default:
							mItem.Name.color = Color.white;
							break;
						}
					}

					mItem.EffectColor = EquipUtil.GetEffectColor(mQuality);
					// An empty effect colour from EquipUtil turns the effect off.
					if (mItem.EffectColor.Equals(string.Empty))
					{
						mItem.OpenEffect = false;
					}
					
					string file_name = "data/i/" + item_img + ".png";
					// The slot is passed as the callback parameter so LoadDone knows which slot
					// gets the texture.
					Global.netload.LoadData(file_name, LoadDone, mItem, false);
				}
			}
		}
	}
	void LoadDone(object retValue, object param)
	{
		// A null download or a failed decode leaves the slot's texture unchanged.
		byte[] bytes = (byte[])retValue;
		if (bytes != null)
		{
			Texture2D tex = Global.byte2texture(bytes);
			if (tex != null)
			{
				SevenDayItem mItem = (SevenDayItem)param;
				mItem.ItemTex.mainTexture = tex;
			}
		}
	}
	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
