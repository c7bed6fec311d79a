/*
 * Runs a fusion screen that combines several copies of one item into the next item, with an
 * optional luck charm that raises the success rate. The server talks to it through message
 * listeners: talk 0 delivers the usable charm IDs and rebuilds the right-hand menus, and talk 1
 * delivers a fusion result that refreshes counts and may play an effect. Picking a submenu entry
 * fills the left slots from the player's bag, and the fusion request then sends those bag
 * positions, the target type, the charm and the chosen quantity. SelectedItems is the shared
 * state: slot 0 is the target, 1 to 4 are materials and 5 is the charm.
 */
using ZalvaNo;
using InterMsg;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class NewHeCheng : MonoBehaviour
{
	/// <summary>
	/// Quantity to fuse. The slider, the plus and minus buttons and FreshSlider keep it between 1
	/// and BuyLimitCount, and HeCheng_Click sends it.
	/// </summary>
	public int TotalNum = 1;

	public UILabel CountInput;

	public UISlider mSlider;

	/// <summary>
	/// Upper bound for TotalNum, taken from the selected submenu's mOutPutNum, or 1 when that is
	/// not positive.
	/// </summary>
	public int BuyLimitCount = 1;

	public UISprite SelectedEffect;

	public UISprite GemButtonBG;

	public UISprite OtherButtonBG;

	public UILabel GemButtonLabel;

	public UILabel OtherButtonLabel;

	public UILabel SuccessLabel;

	public UIScrollBar mScrollBar;

	public Transform LeftItemsTran;

	public Transform RightItemsTran;

	public Transform AllItemsTran;

	public GameObject AllLucksKuang;

	public GameObject RightItemPrefab;

	public GameObject LeftItemPrefab;

	public GameObject TeXiao;

	public ParticleRenderQ mrd;

	public TrailRenderer mtr;

	public List<MeshRenderer> mr = new List<MeshRenderer>();

	public AudioSource mAudioSource;

	/// <summary>
	/// Code only indexes this list and never adds to it, so it must already hold at least six
	/// entries; null entries are filled in lazily when a slot is first created.
	/// </summary>
	public List<SevenDayItem> SelectedItems = new List<SevenDayItem>();

	/// <summary>
	/// Success percentage of the current selection before any charm. Reset to 0 on each new
	/// selection until the item description arrives.
	/// </summary>
	public int BaseSuccess;

	/// <summary>
	/// Number of material slots for the current target, chosen by item ID range in Item_Click;
	/// UpdateItemNum walks slots 1 to maxhole.
	/// </summary>
	private int maxhole;

	private int CellHeight = 58;

	/// <summary>
	/// Only state 0 builds the three right-hand menus. AllLuckInit always sets it to 0 before
	/// ClearAddItems.
	/// </summary>
	private int RightPanelState;

	/// <summary>
	/// Luck charm type IDs parsed from the server's talk 0 message. CreatAllLuck shows at most the
	/// first two.
	/// </summary>
	private List<int> AllmLuck = new List<int>();

	private string Alert1;

	private UIGrid mGrid;

	private UIPanel RightItemPanel;

	private List<DropDownMenu> allMainMenu = new List<DropDownMenu>();

	/// <summary>
	/// Subscribes to messages 13314 and 32911 and sends an IconTalk request; OnDestroy removes the
	/// same two listeners so no callback reaches a destroyed panel.
	/// </summary>
	private void Awake()
	{
		MsgDispatch.AddListener(13314, OnNpcTalkWindow);
		MsgDispatch.AddListener(32911, UpdateLuckNum);
		Global.mInterClient.IconTalk("FusionSystem", string.Empty, "100");
	}

	private void OnDestroy()
	{
		MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
		MsgDispatch.RemoveListener(32911, UpdateLuckNum);
	}

	/// <summary>
	/// Only window 48 is handled. Talk 0 carries the charm list and triggers a full rebuild, and
	/// talk 1 carries a fusion result; any other talk ID is ignored.
	/// </summary>
	private void OnNpcTalkWindow(object param)
	{
		Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
		int num = (int)dictionary["windowid"];
		int num2 = (int)dictionary["talkid"];
		string msg = (string)dictionary["msg"];
		if (num != 48)
		{
			return;
		}
		switch (num2)
		{
		case 0:
			AllLuckInit(msg);
			break;
		case 1:
			HeChengResult(msg);
			break;
		}
	}

	/// <summary>
	/// Caches the right panel's UIPanel and UIGrid, which ReSetDate and Reposition use later, and
	/// then places the effect renderers.
	/// </summary>
	private void Start()
	{
		RightItemPanel = RightItemsTran.GetComponent<UIPanel>();
		mGrid = RightItemsTran.GetComponent<UIGrid>();
		mScrollBar.barSize = 0.08027f;
		mScrollBar.Karl_IsChange = true;
		Alert1 = "请先选择你要合成的宝石";
		SetRenderer();
	}

	/// <summary>
	/// Puts the particle, trail and every non-null mesh renderer on one render queue derived from
	/// the left panel's depth, then hides the effect until a success shows it. Nothing changes if
	/// the left transform has no UIPanel.
	/// </summary>
	private void SetRenderer()
	{
		UIPanel component = LeftItemsTran.GetComponent<UIPanel>();
		if (component != null)
		{
			mrd.SetRenderQ(component.depth + 3006);
			mtr.material.renderQueue = component.depth + 3006;
			for (int i = 0; i < mr.Count; i++)
			{
				if (mr[i] != null)
				{
					mr[i].material.renderQueue = component.depth + 3006;
				}
			}
			TeXiao.SetActive(false);
		}
	}

	/// <summary>
	/// Turns the slider position into a whole quantity. The value is truncated, but a fractional
	/// part above 0.9 rounds up to absorb float error, the result is clamped to 1..BuyLimitCount,
	/// and the slider snaps to the matching fraction. Example with a limit of 10: 0.395 gives 3.95,
	/// which truncates to 3 and bumps to 4, and the slider snaps to 0.4. 0.45 gives 4.5, which
	/// stays 4.
	/// </summary>
	public void OnSliderChange()
	{
		float num = mSlider.value * (float)BuyLimitCount;
		TotalNum = (int)(mSlider.value * (float)BuyLimitCount);
		if (num - (float)TotalNum > 0.9f)
		{
			TotalNum++;
		}
		if (TotalNum < 1)
		{
			TotalNum = 1;
		}
		else if (TotalNum > BuyLimitCount)
		{
			TotalNum = BuyLimitCount;
		}
		if (BuyLimitCount == 0)
		{
			mSlider.value = 0f;
		}
		else
		{
			mSlider.value = (float)TotalNum / (float)BuyLimitCount;
		}
		CountInput.text = TotalNum.ToString();
	}

	/// <summary>
	/// Increments up to BuyLimitCount and resyncs the slider and label. A zero limit pins the
	/// slider to 0 and avoids dividing by zero.
	/// </summary>
	public void Add_Click()
	{
		if (TotalNum < BuyLimitCount)
		{
			TotalNum++;
		}
		if (BuyLimitCount == 0)
		{
			mSlider.value = 0f;
		}
		else
		{
			mSlider.value = (float)TotalNum / (float)BuyLimitCount;
		}
		CountInput.text = TotalNum.ToString();
	}

	/// <summary>
	/// Decrements, never below 1, then resyncs the slider and label the same way as Add_Click.
	/// </summary>
	public void Reduce_Click()
	{
		if (TotalNum > 1)
		{
			TotalNum--;
		}
		if (BuyLimitCount == 0)
		{
			mSlider.value = 0f;
		}
		else
		{
			mSlider.value = (float)TotalNum / (float)BuyLimitCount;
		}
		CountInput.text = TotalNum.ToString();
	}

	/// <summary>
	/// The four Fu handlers show a tooltip for material slots 1 to 4, and only when that slot
	/// exists and is visible.
	/// </summary>
	public void Fu1_Click()
	{
		if (SelectedItems[1] != null && SelectedItems[1].gameObject.activeSelf)
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[1].TypeID, string.Empty, false, true, -1, false);
		}
	}

	public void Fu2_Click()
	{
		if (SelectedItems[2] != null && SelectedItems[2].gameObject.activeSelf)
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[2].TypeID, string.Empty, false, true, -1, false);
		}
	}

	public void Fu3_Click()
	{
		if (SelectedItems[3] != null && SelectedItems[3].gameObject.activeSelf)
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[3].TypeID, string.Empty, false, true, -1, false);
		}
	}

	public void Fu4_Click()
	{
		if (SelectedItems[4] != null && SelectedItems[4].gameObject.activeSelf)
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[4].TypeID, string.Empty, false, true, -1, false);
		}
	}

	/// <summary>
	/// Unlike the material slots, the target's tooltip is shown whenever slot 0 exists, even if it
	/// is hidden.
	/// </summary>
	public void TargetItem_Click()
	{
		if (!(SelectedItems[0] == null))
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[0].TypeID, string.Empty, false, true, -1, false);
		}
	}

	/// <summary>
	/// When a charm is loaded, shows its tooltip. Otherwise toggles the charm picker: closed opens
	/// it through Jia_Click, and open closes it.
	/// </summary>
	public void Luck_Click()
	{
		if (SelectedItems[5] != null && SelectedItems[5].gameObject.activeSelf)
		{
			ItemTipPanel.Instance.Init(null, SelectedItems[5].TypeID, string.Empty, false, true, -1, false);
		}
		else if (!AllLucksKuang.activeSelf)
		{
			Jia_Click();
		}
		else
		{
			CloseAllShowLuck();
		}
	}

	/// <summary>
	/// A target must be chosen first, otherwise the player gets Alert1.
	/// </summary>
	public void Jia_Click()
	{
		if (SelectedItems[0] == null)
		{
			Global.Alert(Alert1);
		}
		else
		{
			CreatAllLuck();
		}
	}

	/// <summary>
	/// Removes the loaded charm by hiding slot 5 and the picker, and shows BaseSuccess again.
	/// </summary>
	public void UnLoadLuck()
	{
		AllLucksKuang.SetActive(false);
		if (SelectedItems[5] != null)
		{
			SelectedItems[5].gameObject.SetActive(false);
		}
		SuccessLabel.text = $"{BaseSuccess}%";
	}

	public void Com_HC()
	{
		HeCheng_Click();
	}

	/// <summary>
	/// Builds the fusion request. Each of the four material slots sends its bag position, or
	/// int.MaxValue when the slot is missing, hidden or no such item is left in the bag. With no
	/// visible charm, the charm position is int.MaxValue and its type is 0. The target type is 0 if
	/// slot 0 exists but is hidden.
	/// </summary>
	private void HeCheng_Click()
	{
		if (AllLucksKuang.activeSelf)
		{
			CloseAllShowLuck();
		}
		if (SelectedItems[0] == null)
		{
			Global.Alert(Alert1);
			return;
		}
		List<int> list = new List<int>();
		for (int i = 1; i < 5; i++)
		{
			if (SelectedItems[i] != null && SelectedItems[i].gameObject.activeSelf && GetItemNum(SelectedItems[i].TypeID) > 0)
			{
				list.Add(SelectedItems[i].Pos);
			}
			else
			{
				list.Add(int.MaxValue);
			}
		}
		int num = 0;
		if (SelectedItems[0] != null && SelectedItems[0].gameObject.activeSelf)
		{
			num = SelectedItems[0].TypeID;
		}
		int num2 = int.MaxValue;
		int num3 = 0;
		if (SelectedItems[5] != null && SelectedItems[5].gameObject.activeSelf)
		{
			num2 = SelectedItems[5].Pos;
			num3 = SelectedItems[5].TypeID;
		}
		Global.mInterClient.DoGemStoneFusion(list[0], list[1], list[2], list[3], num, num2, num3, TotalNum);
		Global.AFDebug("合成参数: " + list[0] + "_" + list[1] + "_" + list[2] + "_" + list[3] + "_" + num + "_" + num2 + "_" + num3 + "_" + TotalNum);
	}

	public void HelpOrBack_Click()
	{
		string msg = "1、于右侧列表中，选中待合成的道具后将自动放入相应材料，点击【合成】将合成当前所选道具。\n2、合成【成功率】低于100%时有几率合成失败，合成失败时所有材料将消失。可使用【幸运符】提供成功率。";
		PubHelp.Instance.ShowHelp("合成规则", msg, 104, "Default", 792, 412);
	}

	/// <summary>
	/// The message is split on '?' and only the first part is used, as '_'-separated charm type
	/// IDs. Empty pieces are skipped, and a piece that fails to parse is still added, as 0. The
	/// right-hand menus and button counts are then rebuilt from scratch.
	/// </summary>
	private void AllLuckInit(object msg)
	{
		string[] array = ((string)msg).Split('?');
		Global.AFDebug("可用幸运符: " + array[0]);
		AllmLuck.Clear();
		RightPanelState = 0;
		string[] array2 = array[0].Split('_');
		for (int i = 0; i < array2.Length; i++)
		{
			if (!string.IsNullOrEmpty(array2[i]))
			{
				int result = 0;
				int.TryParse(array2[i], out result);
				AllmLuck.Add(result);
			}
		}
		ClearAddItems();
		CountNum();
	}

	/// <summary>
	/// Every result first refreshes menu counts, the charm count and the material slots, so the bag
	/// is reread whatever the outcome. Only result "1" plays the sound and effect, and the
	/// isPlaying check stops a second result from restarting them during the 2.5-second window.
	/// </summary>
	private void HeChengResult(object msg)
	{
		string[] array = ((string)msg).Split('?');
		string text = array[0];
		Global.AFDebug("合成结果: " + text);
		ReFreshNum();
		UpdateLuckNum();
		UpdateItemNum();
		switch (text)
		{
		case "0":
			break;
		case "1":
			if (!mAudioSource.isPlaying)
			{
				mAudioSource.Play();
				TeXiao.SetActive(true);
				Invoke("CloseTeXiao", 2.5f);
			}
			break;
		case "2":
			break;
		}
	}

	private void CloseTeXiao()
	{
		mAudioSource.Stop();
		TeXiao.SetActive(false);
	}

	/// <summary>
	/// Handles a click on a menu entry. Clicking the target that is already shown does nothing.
	/// Otherwise the selection, charm, quantity and success are reset, the base success is fetched
	/// for the type one below the target, all five slots are hidden, and maxhole + 1 slots are
	/// rebuilt. The slot count depends on the ID range: for example, an ID of 14005 takes
	/// mUpStoneFusionNum. An ID outside every range leaves maxhole at 0, so only the target slot
	/// appears.
	/// </summary>
	private void Item_Click(DropDownSubMenu sub)
	{
		if (sub == null || sub.mID <= 0)
		{
			return;
		}
		CloseAllShowLuck();
		if (SelectedItems[0] != null && SelectedItems[0].TypeID == sub.mID && SelectedItems[0].gameObject.activeSelf)
		{
			return;
		}
		SelectedEffect.gameObject.SetActive(true);
		SelectedEffect.transform.parent = sub.transform;
		SelectedEffect.transform.localPosition = Vector3.zero;
		SelectedEffect.width = 326;
		SelectedEffect.height = 60;
		Global.AFDebug("Item_Click: " + sub.mID);
		BaseSuccess = 0;
		UnLoadLuck();
		TotalNum = 1;
		CountInput.text = "1";
		if (sub.mOutPutNum > 0)
		{
			BuyLimitCount = sub.mOutPutNum;
		}
		else
		{
			BuyLimitCount = 1;
		}
		mSlider.value = (float)TotalNum / (float)BuyLimitCount;
		SuccessLabel.text = string.Empty;
		StopCoroutine("GetBaseLuckPoint");
		StartCoroutine(GetBaseLuckPoint(sub.mID - 1, 0f));
		for (int i = 0; i < 5; i++)
		{
			if (SelectedItems[i] != null)
			{
				SelectedItems[i].gameObject.SetActive(false);
			}
		}
		maxhole = 0;
		if (Global.mInterClient != null)
		{
			if (sub.mID > 13000 && sub.mID < 14000)
			{
				maxhole = Global.mInterClient.mUpStoneFusionNum;
			}
			else if (sub.mID > 14000 && sub.mID < 15000)
			{
				maxhole = Global.mInterClient.mUpStoneFusionNum;
			}
			else if (sub.mID > 10845 && sub.mID < 10900)
			{
				maxhole = Global.mInterClient.mFeatherFusionNum;
			}
			else if (sub.mID >= 130000 && sub.mID <= 139000)
			{
				maxhole = Global.mInterClient.mGemStoneFusionNum;
			}
		}
		for (int j = 0; j < maxhole + 1; j++)
		{
			CreatLeftItem(j, sub.mID);
		}
	}

	/// <summary>
	/// Waits, then reads mLuck from the item description cache under its lock. If the description
	/// is missing, it requests it and retries itself every 0.5 seconds until it arrives.
	/// </summary>
	private IEnumerator GetBaseLuckPoint(int TypeID, float waitCount = 0f)
	{
		yield return new WaitForSeconds(waitCount);
		lock (Global.mInterClient.mItemDesp2)
		{
			if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
			{
				Global.mInterClient.GetItemDesp(TypeID);
				StartCoroutine(GetBaseLuckPoint(TypeID, 0.5f));
			}
			else
			{
				InterItemDef itemDef = Global.mInterClient.mItemDesp2[TypeID];
				BaseSuccess = itemDef.mLuck;
				SuccessLabel.text = $"{BaseSuccess}%";
			}
		}
	}

	/// <summary>
	/// Builds or reuses one left slot. Index 0 shows the target type itself. Indices 1 to 4 show
	/// the type one lower and bind to the index-th matching copy in the bag, drawn grey with "0/1"
	/// when there is no such copy. Indices above 4 are ignored, so at most four materials appear
	/// whatever maxhole is.
	/// </summary>
	private void CreatLeftItem(int Index, int TypeID)
	{
		if (Index > 4)
		{
			return;
		}
		if (SelectedItems[Index] == null)
		{
			// Each slot index has its own fixed position, and the object is created only once and
			// reused on later selections.
			GameObject mITEM = UnityEngine.Object.Instantiate(LeftItemPrefab);
			mITEM.transform.parent = LeftItemsTran;
			mITEM.transform.localScale = Vector3.one;
			switch (Index)
			{
			case 0:
				mITEM.transform.localPosition = new Vector3(-561f, 116f, 0f);
				break;
			case 1:
				mITEM.transform.localPosition = new Vector3(-558f, 304f, 0f);
				break;
			case 2:
				mITEM.transform.localPosition = new Vector3(-735f, 162f, 0f);
				break;
			case 3:
				mITEM.transform.localPosition = new Vector3(-385f, 162f, 0f);
				break;
			case 4:
				mITEM.transform.localPosition = new Vector3(-710f, -31f, 0f);
				break;
			}
			SelectedItems[Index] = mITEM.GetComponent<SevenDayItem>();
		}
		SelectedItems[Index].gameObject.SetActive(true);
		SelectedItems[Index].init(base.gameObject, int.MaxValue);
		if (Index == 0)
		{
			SelectedItems[Index].TypeID = TypeID;
		}
		else
		{
			SelectedItems[Index].TypeID = TypeID - 1;
			SelectedItems[Index].Pos = GetItemPos(SelectedItems[Index].TypeID, Index);
			if (SelectedItems[Index].Pos == int.MaxValue)
			{
				SelectedItems[Index].ItemEffect.enabled = false;
				SelectedItems[Index].ItemTex.color = Color.gray;
				SelectedItems[Index].Num.text = "0/1";
			}
			else
			{
				SelectedItems[Index].ItemEffect.enabled = true;
				SelectedItems[Index].ItemTex.color = Color.white;
				SelectedItems[Index].Num.text = "1/1";
			}
		}
		if (SelectedItems[Index].ItemBG != null)
		{
			SelectedItems[Index].ItemBG.gameObject.SetActive(false);
		}
		if (SelectedItems[Index].Tips != null)
		{
			SelectedItems[Index].Tips.gameObject.SetActive(false);
		}
		if (SelectedItems[Index].UpGradeCount != null)
		{
			SelectedItems[Index].UpGradeCount.gameObject.SetActive(false);
		}
		if (SelectedItems[Index].Name != null)
		{
			SelectedItems[Index].Name.gameObject.SetActive(false);
		}
		StartCoroutine(RefreshItem(SelectedItems[Index]));
	}

	/// <summary>
	/// Collects one entry per stacked unit of TypeID in bag slots 0 to 48, listing flagged units
	/// (bit 1 of mItemFlags) before the others, and returns the position of the index-th unit,
	/// counting from 1. Example for index 2 with one flagged unit at position 7 and three unflagged
	/// units at position 12: the flagged list is too short, so the second list is used and 12 is
	/// returned. int.MaxValue means there are not enough units.
	/// </summary>
	private int GetItemPos(int TypeID, int index)
	{
		List<int> list = new List<int>();
		List<int> list2 = new List<int>();
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 49; i++)
			{
				if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					continue;
				}
				InterItem interItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
				if (interItem.mTypeID == TypeID)
				{
					if ((interItem.mItemFlags & 1) != 0)
					{
						for (int j = 0; j < interItem.mZipNum; j++)
						{
							list.Add(interItem.mPosition);
						}
					}
					else
					{
						for (int k = 0; k < interItem.mZipNum; k++)
						{
							list2.Add(interItem.mPosition);
						}
					}
				}
			}
		}
		if (list.Count >= index)
		{
			return list[index - 1];
		}
		if (list2.Count >= index - list.Count)
		{
			return list2[index - list.Count - 1];
		}
		return int.MaxValue;
	}

	/// <summary>
	/// Handles a picked charm. It copies the charm's type and position into slot 5, creating that
	/// slot on first use, shows how many of that charm the bag holds, and recomputes the displayed
	/// success with the charm's bonus.
	/// </summary>
	private void Selected_Click(GameObject obj)
	{
		SevenDayItem component = obj.GetComponent<SevenDayItem>();
		if (component != null)
		{
			Global.AFDebug("Selected_Click: " + component.TypeID + "_" + component.Pos);
			CloseAllShowLuck();
			if (SelectedItems[5] == null)
			{
				GameObject gameObject = UnityEngine.Object.Instantiate(LeftItemPrefab);
				gameObject.transform.parent = LeftItemsTran;
				gameObject.transform.localScale = Vector3.one;
				gameObject.transform.localPosition = new Vector3(-414f, -32f, 0f);
				gameObject.name = "幸运符_" + component.TypeID + "_" + component.Pos;
				SelectedItems[5] = gameObject.GetComponent<SevenDayItem>();
			}
			else
			{
				SelectedItems[5].gameObject.SetActive(true);
			}
			SelectedItems[5].TypeID = component.TypeID;
			SelectedItems[5].Pos = component.Pos;
			if (SelectedItems[5].ItemBG != null)
			{
				SelectedItems[5].ItemBG.gameObject.SetActive(false);
			}
			SelectedItems[5].init(base.gameObject, component.Pos);
			if (SelectedItems[5].UpGradeCount != null)
			{
				SelectedItems[5].UpGradeCount.gameObject.SetActive(false);
			}
			if (SelectedItems[5].Tips != null)
			{
				SelectedItems[5].Tips.gameObject.SetActive(false);
			}
			if (SelectedItems[5].Name != null)
			{
				SelectedItems[5].Name.gameObject.SetActive(false);
			}
			SelectedItems[5].Num.text = GetItemNum(component.TypeID).ToString();
			StartCoroutine(RefreshItem(SelectedItems[5]));
			StopCoroutine("GetAddLuckPoint");
			StartCoroutine(GetAddLuckPoint(SelectedItems[5].TypeID));
		}
	}

	/// <summary>
	/// Rebinds visible material slots 1 to maxhole, capped at 4, to current bag positions after a
	/// fusion consumed items.
	/// </summary>
	private void UpdateItemNum()
	{
		for (int i = 1; i < maxhole + 1; i++)
		{
			if (i > 4)
			{
				break;
			}
			if (SelectedItems[i] != null && SelectedItems[i].gameObject.activeSelf)
			{
				SelectedItems[i].Pos = GetItemPos(SelectedItems[i].TypeID, i);
				if (SelectedItems[i].Pos == int.MaxValue)
				{
					SelectedItems[i].ItemEffect.enabled = false;
					SelectedItems[i].ItemTex.color = Color.gray;
					SelectedItems[i].Num.text = "0/1";
				}
				else
				{
					SelectedItems[i].ItemEffect.enabled = true;
					SelectedItems[i].ItemTex.color = Color.white;
					SelectedItems[i].Num.text = "1/1";
				}
			}
		}
	}

	/// <summary>
	/// Also the listener for message 32911. With a visible charm it refreshes that charm's count
	/// and recomputes the boosted success; otherwise it shows BaseSuccess.
	/// </summary>
	private void UpdateLuckNum(object msg = null)
	{
		if (SelectedItems[5] != null && SelectedItems[5].gameObject.activeSelf)
		{
			SelectedItems[5].Num.text = GetItemNum(SelectedItems[5].TypeID).ToString();
			StopCoroutine("GetAddLuckPoint");
			StartCoroutine(GetAddLuckPoint(SelectedItems[5].TypeID));
		}
		else
		{
			SuccessLabel.text = $"{BaseSuccess}%";
		}
	}

	/// <summary>
	/// The charm's mLuck is added to BaseSuccess and capped at 100. For example, a base of 70 and a
	/// charm of 40 shows 100%. It uses the same 0.5-second retry as GetBaseLuckPoint when the
	/// description is not yet cached.
	/// </summary>
	private IEnumerator GetAddLuckPoint(int TypeID, float waitCount = 0f)
	{
		yield return new WaitForSeconds(waitCount);
		lock (Global.mInterClient.mItemDesp2)
		{
			if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
			{
				Global.mInterClient.GetItemDesp(TypeID);
				StartCoroutine(GetAddLuckPoint(TypeID, 0.5f));
			}
			else
			{
				InterItemDef itemDef = Global.mInterClient.mItemDesp2[TypeID];
				int num = itemDef.mLuck;
				int num2 = BaseSuccess + num;
				if (num2 > 100)
				{
					num2 = 100;
				}
				SuccessLabel.text = $"{num2}%";
			}
		}
	}

	/// <summary>
	/// Rebuilds the charm picker. It destroys every child except "UnLoad", then creates cells for
	/// the first two charm IDs only, at x = -100 and 0. Each cell is bound to the first bag
	/// position holding that charm and shows its luck percent. The picker stays hidden when there
	/// are no charms.
	/// </summary>
	private void CreatAllLuck()
	{
		if (SelectedItems[0] == null)
		{
			return;
		}
		if (AllLucksKuang.activeSelf)
		{
			CloseAllShowLuck();
		}
		foreach (Transform item in AllItemsTran)
		{
			if (item.name != "UnLoad")
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		int num = 0;
		foreach (int item2 in AllmLuck)
		{
			if (num >= 2)
			{
				continue;
			}
			GameObject gameObject = UnityEngine.Object.Instantiate(LeftItemPrefab);
			gameObject.transform.parent = AllItemsTran;
			gameObject.transform.localScale = Vector3.one;
			int num2 = num % 4;
			gameObject.transform.localPosition = new Vector3(-100 + 100 * num2, 0f, 0f);
			num++;
			SevenDayItem component = gameObject.GetComponent<SevenDayItem>();
			if (!(component != null))
			{
				continue;
			}
			if (component.ItemBG != null)
			{
				component.ItemBG.gameObject.SetActive(true);
			}
			component.init(base.gameObject, CheckLuckPos(item2));
			if (component.Name != null)
			{
				component.Name.gameObject.SetActive(false);
			}
			if (component.UpGradeCount != null)
			{
				component.UpGradeCount.gameObject.SetActive(false);
			}
			if (component.Tips != null)
			{
				component.Tips.gameObject.SetActive(false);
			}
			component.TypeID = item2;
			component.Pos = CheckLuckPos(item2);
			StartCoroutine(RefreshItem(component, 0f, showluck: true));
		}
		if (num == 0)
		{
			Global.AFDebug("mItemDesp!!!SubType201");
		}
		else
		{
			AllLucksKuang.SetActive(true);
		}
	}

	/// <summary>
	/// Returns the position of the first bag slot, 0 to 48, holding this type, or int.MaxValue when
	/// none does.
	/// </summary>
	private int CheckLuckPos(int ID)
	{
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 49; i++)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					InterItem interItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
					if (interItem.mTypeID == ID)
					{
						return interItem.mPosition;
					}
				}
			}
		}
		return int.MaxValue;
	}

	/// <summary>
	/// Parks the selection highlight under the right panel so it survives the wipe, then destroys
	/// every other child, resets panel state and, in state 0, creates three menus. The grid is laid
	/// out 0.05 seconds later, after the destroyed children are gone.
	/// </summary>
	private void ClearAddItems()
	{
		SelectedEffect.transform.parent = RightItemsTran;
		SelectedEffect.gameObject.SetActive(false);
		foreach (Transform item in RightItemsTran)
		{
			if (item.name != "Selected")
			{
				UnityEngine.Object.Destroy(item.gameObject);
			}
		}
		ReSetDate();
		CloseAllShowLuck();
		allMainMenu.Clear();
		int num = RightPanelState;
		if (num != 0)
		{
			return;
		}
		for (int i = 0; i < 3; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate(RightItemPrefab);
			gameObject.transform.parent = RightItemsTran;
			gameObject.transform.localScale = Vector3.one;
			gameObject.transform.localPosition = Vector3.zero;
			DropDownMenu component = gameObject.GetComponent<DropDownMenu>();
			SetMainMenuDate(component, i);
			allMainMenu.Add(component);
		}
		if (allMainMenu.Count > 0)
		{
			Invoke("Reposition", 0.05f);
		}
	}

	/// <summary>
	/// Menu 0 lists upgrade stone IDs from 14002 up to mUpStoneMaxLevel + 14000, and menu 1 lists
	/// feather IDs from 10847 up to mFeatherMaxLevel + 10845. Menu 2 gets only a name, and with an
	/// empty list no "submenus" key is added.
	/// </summary>
	private void SetMainMenuDate(DropDownMenu main, int index)
	{
		Dictionary<string, object> dictionary = new Dictionary<string, object>();
		List<int> list = new List<int>();
		int num = RightPanelState;
		if (num == 0)
		{
			switch (index)
			{
			case 1:
				dictionary.Add("menuname", "羽毛");
				for (int j = 10847; j < Global.mInterClient.mFeatherMaxLevel + 10846; j++)
				{
					list.Add(j);
				}
				break;
			case 0:
				dictionary.Add("menuname", "强化石");
				for (int i = 14002; i < Global.mInterClient.mUpStoneMaxLevel + 14001; i++)
				{
					list.Add(i);
				}
				break;
			case 2:
				dictionary.Add("menuname", "宝石");
				break;
			}
		}
		if (list.Count > 0)
		{
			dictionary.Add("submenus", list);
		}
		main.SetMenuParam(dictionary, index, base.gameObject);
	}

	/// <summary>
	/// Counts how many fusions the bag can afford, for the two tab labels. Each level's stock of
	/// the type one below is divided by that kind's fusion count, using integer division, and
	/// summed. For example, 7 copies with a fusion count of 3 add 2. For gems, i = 2 and j = 0 give
	/// typeID 130001, so 130000 is counted. A total of 0 leaves the label without a number.
	/// </summary>
	private void CountNum()
	{
		if (Global.mInterClient == null)
		{
			return;
		}
		int num = 0;
		for (int i = 2; i < Global.mInterClient.mGemStoneMaxLevel + 1; i++)
		{
			for (int j = 0; j < Global.mInterClient.mGemStoneTypeMax; j++)
			{
				int typeID = 129999 + i + 100 * j;
				num += GetItemNum(typeID - 1) / Global.mInterClient.mGemStoneFusionNum;
			}
		}
		GemButtonLabel.text = "宝石列表";
		if (num > 0)
		{
			GemButtonLabel.text = "宝石列表 (" + num + ")";
		}
		int num2 = 0;
		for (int k = 0; k < 2; k++)
		{
			switch (k)
			{
			case 0:
			{
				for (int n = 10847; n < Global.mInterClient.mFeatherMaxLevel + 10846; n++)
				{
					num2 += GetItemNum(n - 1) / Global.mInterClient.mFeatherFusionNum;
				}
				break;
			}
			case 1:
			{
				for (int m = 14002; m < Global.mInterClient.mUpStoneMaxLevel + 14001; m++)
				{
					num2 += GetItemNum(m - 1) / Global.mInterClient.mUpStoneFusionNum;
				}
				break;
			}
			}
		}
		OtherButtonLabel.text = "材料列表";
		if (num2 > 0)
		{
			OtherButtonLabel.text = "材料列表 (" + num2 + ")";
		}
	}

	/// <summary>
	/// Collapses every other open menu so that at most one stays expanded.
	/// </summary>
	private void HideOtherMenu(DropDownMenu clicked)
	{
		foreach (DropDownMenu item in allMainMenu)
		{
			if (!(item == clicked) && item.CurIsShow)
			{
				item.Click_Main();
			}
		}
	}

	/// <summary>
	/// Moves each menu below the clicked one by the clicked menu's submenu count times its grid
	/// cell height, down when it is shown and back up otherwise. For example, 5 entries at 58 move
	/// it 290 units.
	/// </summary>
	private void ChangeMenuPos(DropDownMenu clicked)
	{
		foreach (DropDownMenu item in allMainMenu)
		{
			if (item.mIndex <= clicked.mIndex)
			{
				continue;
			}
			if (clicked.CurIsShow)
			{
				item.transform.localPosition -= new Vector3(0f, (float)clicked.SubMenuID.Count * clicked.SubMenuGrid.cellHeight, 0f);
			}
			else
			{
				item.transform.localPosition += new Vector3(0f, (float)clicked.SubMenuID.Count * clicked.SubMenuGrid.cellHeight, 0f);
			}
		}
	}

	private void ReFreshNum()
	{
		Global.AFDebug("ReFreshNum");
		foreach (DropDownMenu item in allMainMenu)
		{
			item.FreshNum();
		}
	}

	/// <summary>
	/// Clamps the quantity to a submenu's output limit. Limits below 2 force 1, and a current
	/// quantity at or above the limit is pulled down to it; otherwise the quantity is kept and only
	/// the limit and slider change.
	/// </summary>
	private void FreshSlider(DropDownSubMenu cursub)
	{
		if (cursub.mOutPutNum < 2)
		{
			CountInput.text = "1";
			TotalNum = (BuyLimitCount = 1);
			mSlider.value = 1f;
		}
		else if (TotalNum >= cursub.mOutPutNum)
		{
			TotalNum = (BuyLimitCount = cursub.mOutPutNum);
			CountInput.text = TotalNum.ToString();
			mSlider.value = 1f;
		}
		else
		{
			BuyLimitCount = cursub.mOutPutNum;
			CountInput.text = TotalNum.ToString();
			mSlider.value = (float)TotalNum / (float)BuyLimitCount;
		}
	}

	private void Reposition()
	{
		mGrid.cellHeight = CellHeight;
		mGrid.Reposition();
	}

	/// <summary>
	/// Fills a slot from its item description, requesting it and retrying every 0.5 seconds if it
	/// is not cached. It sets a name colour by quality from 1 to 5, with white for other values,
	/// turns the effect off when no effect colour exists for that quality, and starts loading the
	/// icon asynchronously into LoadDone. A null item ends the coroutine early.
	/// </summary>
	private IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0f, bool showluck = false)
	{
		yield return new WaitForSeconds(waitCount);
		if (!(mItem != null))
		{
			yield break;
		}
		lock (Global.mInterClient.mItemDesp2)
		{
			if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
			{
				Global.mInterClient.GetItemDesp(mItem.TypeID);
				StartCoroutine(RefreshItem(mItem, 0.5f, showluck));
				yield break;
			}
			string text = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);
			mItem.OpenEffect = true;
			mItem.StartLoading = true;
			mItem.mEffectID = UnityEngine.Random.Range(0, 4);
			int mQuality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;
			if (mItem.Name != null && mItem.Name.gameObject.activeSelf)
			{
				mItem.Name.text = Global.mInterClient.mItemDesp2[mItem.TypeID].mName;
				switch (mQuality)
				{
				case 1:
					mItem.Name.color = new Color(0f, 177f / 255f, 1f);
					break;
				case 2:
					mItem.Name.color = new Color(241f / 255f, 0f, 1f);
					break;
				case 3:
					mItem.Name.color = new Color(1f, 250f / 255f, 0f);
					break;
				case 4:
					mItem.Name.color = new Color(1f, 132f / 255f, 0f);
					break;
				case 5:
					mItem.Name.color = new Color(1f, 0f, 0f);
					break;
				default:
					mItem.Name.color = Color.white;
					break;
				}
			}
			mItem.EffectColor = EquipUtil.GetEffectColor(mQuality);
			if (mItem.EffectColor.Equals(string.Empty))
			{
				mItem.OpenEffect = false;
			}
			string filename = $"data/i/{text}.png";
			Global.netload.LoadData(filename, LoadDone, mItem);
			// In the charm picker, the count label shows the charm's luck bonus instead of a
			// quantity.
			if (showluck && mItem.Num != null)
			{
				int mLuck = Global.mInterClient.mItemDesp2[mItem.TypeID].mLuck;
				mItem.Num.text = $"{mLuck}%";
			}
		}
	}

	/// <summary>
	/// Network load callback. The param is the SevenDayItem passed to LoadData, and a null byte
	/// array or a failed conversion leaves its texture unchanged.
	/// </summary>
	private void LoadDone(object retValue, object param)
	{
		byte[] array = (byte[])retValue;
		if (array != null)
		{
			Texture2D val = Global.byte2texture(array);
			if (val != null)
			{
				SevenDayItem sevenDayItem = (SevenDayItem)param;
				sevenDayItem.ItemTex.mainTexture = val;
				val = null;
			}
			array = null;
		}
	}

	/// <summary>
	/// Sums stack sizes of TypeID across bag slots 0 to 49. It returns 0 when there is no client or
	/// character.
	/// </summary>
	private int GetItemNum(int TypeID)
	{
		int num = 0;
		if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
		{
			lock (Global.mInterClient.mMainCharacter.mItems)
			{
				for (int i = 0; i < 50; i++)
				{
					if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
					{
						InterItem interItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
						if (interItem.mTypeID == TypeID)
						{
							num += interItem.mZipNum;
						}
					}
				}
			}
		}
		return num;
	}

	/// <summary>
	/// Returns the panel to its initial look: it hides all slots, restores the right list's scroll
	/// position and clip region, clears the charm and sets the quantity and limit to 1.
	/// </summary>
	private void ReSetDate()
	{
		ClearLeftItems();
		RightItemsTran.localPosition = new Vector3(453f, 214f);
		RightItemPanel.clipOffset = new Vector2(5f, -66f);
		RightItemPanel.baseClipRegion = new Vector4(0f, -187f, 328f, 590f);
		RightItemPanel.clipSoftness = new Vector2(1f, 1f);
		mScrollBar.value = 0f;
		BaseSuccess = 0;
		UnLoadLuck();
		TotalNum = (BuyLimitCount = 1);
		mSlider.value = 1f;
	}

	public void CloseAllShowLuck()
	{
		AllLucksKuang.SetActive(false);
	}

	private void ClearLeftItems()
	{
		for (int i = 0; i < SelectedItems.Count; i++)
		{
			if (SelectedItems[i] != null)
			{
				SelectedItems[i].gameObject.SetActive(false);
			}
		}
	}

	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
