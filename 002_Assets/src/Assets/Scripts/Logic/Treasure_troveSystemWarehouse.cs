/*
 * Drives a paged view of the warehouse item slots numbered from 2000, showing one page at a time
 * through a ring of page containers that slide under a tween. Listeners added in OnEnable and
 * removed in OnDisable deliver drags, slot clicks, item moves, an NPC talk window and sort
 * completion. IDsInit splits occupied slots into equipment and other position lists, and the
 * selected kind (1 all, 2 equipment, 3 other) decides whether a container reads raw slot numbers
 * or one of those lists. Drags update CurPageIndex and the ring indices, then PageMove loads the
 * incoming container and plays the tween. ISSorting blocks take-outs, kind switches and item
 * refreshes from a sort request until the sort-finished message arrives.
 */
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;
using UnityEngine;

public class Treasure_troveSystemWarehouse : AFUI
{
	/// <summary>
	/// Waits three frames, then builds each container's slot objects one per frame, but only while
	/// ISFrist is still true; once the first OnEnable has cleared it, the loop just waits a frame
	/// per container.
	/// </summary>
	public System.Collections.IEnumerator InitPre()
	{
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		yield return new WaitForEndOfFrame();
		int i = 0;
		while (i < ItemsPartent.Length)
		{
			if (ISFrist)
			{
				ItemsPartent[i].ItemsInit();
			}
			yield return new WaitForEndOfFrame();
			i++;
		}
	}

	private void OnEnable()
	{
		MsgDispatch.AddListener(33042, DragLeft);
		MsgDispatch.AddListener(33041, DragRight);
		MsgDispatch.AddListener(24611, ItemClick);
		MsgDispatch.AddListener(32910, OnPickOutItem);
		MsgDispatch.AddListener(13314, OnNpcTalkWindow);
		MsgDispatch.AddListener(16420, SortFinish);
		// The first enable builds everything through init; later enables reset to the all kind on
		// page 0, rescan the slots and put the containers back at their starting positions.
		if (ISFrist)
		{
			ISFrist = false;
			init();
			return;
		}
		CurEquipKindSelect = 1;
		CurPageIndex = 0;
		PageMarkUpdate();
		IDsInit();
		ItemsPartentRecover();
		BtnsIcoUpdate();
	}

	private void OnDisable()
	{
		MsgDispatch.RemoveListener(33042, DragLeft);
		MsgDispatch.RemoveListener(33041, DragRight);
		MsgDispatch.RemoveListener(24611, ItemClick);
		MsgDispatch.RemoveListener(32910, OnPickOutItem);
		MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
		MsgDispatch.RemoveListener(16420, SortFinish);
	}

	private void OnPickOutItem(object param)
	{
		this.PickOutItem((int)param);
	}

	/// <summary>
	/// Refreshes slot pos in the current and next containers, and in the container at index minus
	/// one when that index is not negative; a container whose page lacks pos ignores the call. It
	/// is skipped while sorting, since SortFinish reloads all three containers.
	/// </summary>
	private void PickOutItem(int pos)
	{
		if (this.ISSorting)
		{
			return;
		}
		this.ItemsPartent[this.ItemsPartentIndex].UpdatePos(pos);
		this.ItemsPartent[this.ItemsPartentNextIndex].UpdatePos(pos);
		if (this.ItemsPartentIndex - 1 >= 0)
		{
			this.ItemsPartent[this.ItemsPartentIndex - 1].UpdatePos(pos);
		}
	}

	private void OnNpcTalkWindow(object param)
	{
		Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
		int num = (int)dictionary["windowid"];
		int num2 = (int)dictionary["talkid"];
		string msg = (string)dictionary["msg"];
		// Every other window or talk id is ignored; only this pair reloads the current page.
		if (num != 54)
		{
			return;
		}
		if (num2 != 4)
		{
			return;
		}
		this.FreshDepot();
	}

	private void SortFinish(object param)
	{
		// Only a parameter of 2 ends the sort. After rescanning, the current container gets
		// CurPageIndex, the next one gets the page on the side of the last move, and the spare one
		// gets the page on the other side.
		if ((int)param == 2)
		{
			this.ISSorting = false;
			this.IDsInit();
			List<int> list = new List<int>();
			list.Add(0);
			list.Add(1);
			list.Add(2);
			// Removing the current and next indices leaves one spare index when both are distinct
			// values in 0 to 2, e.g. current 2 and next 0 leave [1].
			list.Remove(this.ItemsPartentIndex);
			list.Remove(this.ItemsPartentNextIndex);
			if (this.CurEquipKindSelect == 1)
			{
				this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, null);
				if (this.ISRight)
				{
					this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, null);
					this.ItemsPartent[list[0]].init(this.CurPageIndex - 1, null);
					return;
				}
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex - 1, null);
				this.ItemsPartent[list[0]].init(this.CurPageIndex + 1, null);
				return;
			}
			else if (this.CurEquipKindSelect == 2)
			{
				this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.EquipIDsTemp);
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.ISRight ? this.CurPageIndex + 1 : this.CurPageIndex - 1, this.EquipIDsTemp);
				this.ItemsPartent[list[0]].init(this.ISRight ? this.CurPageIndex - 1 : this.CurPageIndex + 1, this.EquipIDsTemp);
				return;
			}
			else if (this.CurEquipKindSelect == 3)
			{
				this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.OtherIDsTemp);
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.ISRight ? this.CurPageIndex + 1 : this.CurPageIndex - 1, this.OtherIDsTemp);
				this.ItemsPartent[list[0]].init(this.ISRight ? this.CurPageIndex - 1 : this.CurPageIndex + 1, this.OtherIDsTemp);
			}
		}
	}

	/// <summary>
	/// Rescans, then reloads only the current container with the list matching the selected kind,
	/// or null for the all kind.
	/// </summary>
	private void FreshDepot()
	{
		this.IDsInit();
		this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.CurEquipKindSelect == 2 ? this.EquipIDsTemp : (this.CurEquipKindSelect == 3 ? this.OtherIDsTemp : null));
	}

	/// <summary>
	/// Rebuilds both lists in ascending slot order from 2000 to 2198; a slot whose lookup, cast or
	/// type check throws, such as an empty one, is left out of both, so an empty warehouse gives
	/// two empty lists.
	/// </summary>
	private void IDsInit()
	{
		this.EquipIDsTemp.Clear();
		this.OtherIDsTemp.Clear();
		for (int i = 2000; i < 2199; i++)
		{
			try
			{
				InterItem interItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
				if (InterItemDef.IsEquipment(interItem.mTypeID))
				{
					this.EquipIDsTemp.Add(i);
				}
				else
				{
					this.OtherIDsTemp.Add(i);
				}
			}
			catch
			{
			}
		}
	}

	/// <summary>
	/// Loads only the current container; Btn_AllClick follows it with ItemsPartentRecover, which
	/// reloads that container and the next one.
	/// </summary>
	private void ItemsInit()
	{
		this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, null);
	}

	private void EquipInit()
	{
		this.EquipIDsTemp.Clear();
		this.OtherIDsTemp.Clear();
		for (int i = 2000; i < 2199; i++)
		{
			try
			{
				InterItem interItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
				if (InterItemDef.IsEquipment(interItem.mTypeID))
				{
					this.EquipIDsTemp.Add(i);
				}
				else
				{
					this.OtherIDsTemp.Add(i);
				}
			}
			catch
			{
			}
		}
		this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.EquipIDsTemp);
	}

	private void OthersInit()
	{
		this.EquipIDsTemp.Clear();
		this.OtherIDsTemp.Clear();
		for (int i = 2000; i < 2199; i++)
		{
			try
			{
				InterItem interItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
				if (InterItemDef.IsEquipment(interItem.mTypeID))
				{
					this.EquipIDsTemp.Add(i);
				}
				else
				{
					this.OtherIDsTemp.Add(i);
				}
			}
			catch
			{
			}
		}
		this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.OtherIDsTemp);
	}

	/// <summary>
	/// The drag tag set here is the string DragLeft and DragRight compare against. IDsInit runs
	/// before ItemsPartentRecover so the lists exist when containers load; container 0 has its
	/// slots built separately because ItemsPartentRecover only loads indices 1 and 2.
	/// </summary>
	private void init()
	{
		this.Btn_DragBG.GetComponent<ItemDrag>().ObjParam = "TreasuretroveSystemHouse";
		this.BtnsIcoUpdate();
		this.IDsInit();
		this.ItemsPartentRecover();
		this.ItemsPartent[0].ItemsInit();
	}

	/// <summary>
	/// PagesMark.Length is also the page count that DragRight clamps to.
	/// </summary>
	private void PageMarkUpdate()
	{
		for (int i = 0; i < this.PagesMark.Length; i++)
		{
			if (i == this.CurPageIndex)
			{
				this.PagesMark[i].spriteName = "page_1";
			}
			else
			{
				this.PagesMark[i].spriteName = "page_2";
			}
		}
	}

	private void BtnsIcoUpdate()
	{
		// Kinds start at 1, so button i is highlighted when i equals kind minus 1; kind 2
		// highlights button 1.
		for (int i = 0; i < this.Btns_Kind.Length; i++)
		{
			if (i == this.CurEquipKindSelect - 1)
			{
				this.Btns_Kind[i].normalSprite = "button_1";
			}
			else
			{
				this.Btns_Kind[i].normalSprite = "button_3";
			}
		}
	}

	/// <summary>
	/// Runs after a drag handler has updated CurPageIndex and the ring indices. The tween moves the
	/// containers' parent by one page, and the incoming container is placed one page beyond the
	/// current one and loaded. With PageWight -405 and CurPageIndex 1 after a right drag, the tween
	/// runs from 0 to -405 and the next container sits at 810 holding page 2.
	/// </summary>
	private void PageMove(bool ISRight)
	{
		this.TTSWHTP.ResetToBeginning();
		float num = 0f;
		if (this.CurPageIndex != 0)
		{
			num = this.PageWight * (float)(this.CurPageIndex - 1);
		}
		if (ISRight)
		{
			this.TTSWHTP.from = new Vector3(num, 0f, 0f);
			this.TTSWHTP.to = new Vector3(this.PageWight * (float)this.CurPageIndex, 0f, 0f);
			this.ItemsPartent[this.ItemsPartentNextIndex].transform.localPosition = new Vector3((float)this.CurPageIndex * -this.PageWight - this.PageWight, 0f, 0f);
			if (this.CurEquipKindSelect == 1)
			{
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, null);
			}
			else if (this.CurEquipKindSelect == 2)
			{
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, this.EquipIDsTemp);
			}
			else if (this.CurEquipKindSelect == 3)
			{
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, this.OtherIDsTemp);
			}
		}
		else
		{
			// A left move starts from where the last tween ended and places the incoming container
			// one page to the left; on page 0 it loads page -1, which the container hides.
			this.TTSWHTP.from = this.TTSWHTP.to;
			this.TTSWHTP.to = new Vector3(this.PageWight * (float)this.CurPageIndex, 0f, 0f);
			this.ItemsPartent[this.ItemsPartentNextIndex].transform.localPosition = new Vector3((float)this.CurPageIndex * -this.PageWight + this.PageWight, 0f, 0f);
			if (this.CurEquipKindSelect == 1)
			{
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex - 1, null);
			}
			else if (this.CurEquipKindSelect == 2)
			{
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex - 1, this.EquipIDsTemp);
			}
			else if (this.CurEquipKindSelect == 3)
			{
				this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex - 1, this.OtherIDsTemp);
			}
		}
		// SortFinish reads this to know which side the next container is on.
		this.ISRight = ISRight;
		this.TTSWHTP.PlayForward();
	}

	/// <summary>
	/// Drags with another tag are ignored. At the last page the increment is undone and nothing
	/// moves; otherwise the current ring index advances with wrap-around and next is one beyond it,
	/// so with three containers current 2 becomes 0 and next becomes 1.
	/// </summary>
	private void DragRight(object param)
	{
		if ((string)param == "TreasuretroveSystemHouse")
		{
			this.CurPageIndex++;
			if (this.CurPageIndex > this.PagesMark.Length - 1)
			{
				this.CurPageIndex = this.PagesMark.Length - 1;
				return;
			}
			this.PageMarkUpdate();
			this.ItemsPartentIndex++;
			if (this.ItemsPartentIndex >= this.ItemsPartent.Length)
			{
				this.ItemsPartentIndex = 0;
			}
			this.ItemsPartentNextIndex = this.ItemsPartentIndex + 1;
			if (this.ItemsPartentNextIndex >= this.ItemsPartent.Length)
			{
				this.ItemsPartentNextIndex -= this.ItemsPartent.Length;
			}
			this.PageMove(true);
		}
	}

	/// <summary>
	/// Mirrors DragRight with page 0 as the floor; the ring index steps back with wrap and next is
	/// the one before it, so current 0 becomes 2 with next 1.
	/// </summary>
	private void DragLeft(object param)
	{
		if ((string)param == "TreasuretroveSystemHouse")
		{
			this.CurPageIndex--;
			if (this.CurPageIndex < 0)
			{
				this.CurPageIndex = 0;
				return;
			}
			this.PageMarkUpdate();
			this.ItemsPartentIndex--;
			if (this.ItemsPartentIndex < 0)
			{
				this.ItemsPartentIndex = this.ItemsPartent.Length - 1;
			}
			this.ItemsPartentNextIndex = this.ItemsPartentIndex - 1;
			if (this.ItemsPartentNextIndex < 0)
			{
				this.ItemsPartentNextIndex = this.ItemsPartent.Length - 1;
			}
			this.PageMove(false);
		}
	}

	/// <summary>
	/// Places container i at x = -(i - 1) * PageWight, which with -405 gives -405, 0 and 405 for
	/// indices 0 to 2. It then resets the tween parent to 0 with a first target of -405, makes 1
	/// current and 2 next, and loads only those two with CurPageIndex and the page after it.
	/// </summary>
	private void ItemsPartentRecover()
	{
		for (int i = 0; i < this.ItemsPartent.Length; i++)
		{
			this.ItemsPartent[i].transform.localPosition = new Vector3((float)(-(float)(i - 1)) * this.PageWight, 0f, 0f);
		}
		this.TTSWHTP.transform.localPosition = new Vector3(0f, 0f, 0f);
		this.TTSWHTP.from = Vector3.zero;
		this.TTSWHTP.to = new Vector3(-405f, 0f, 0f);
		this.ItemsPartentIndex = 1;
		this.ItemsPartentNextIndex = 2;
		if (this.CurEquipKindSelect == 1)
		{
			this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, null);
			this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, null);
			return;
		}
		if (this.CurEquipKindSelect == 2)
		{
			this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.EquipIDsTemp);
			this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, this.EquipIDsTemp);
			return;
		}
		if (this.CurEquipKindSelect == 3)
		{
			this.ItemsPartent[this.ItemsPartentIndex].init(this.CurPageIndex, this.OtherIDsTemp);
			this.ItemsPartent[this.ItemsPartentNextIndex].init(this.CurPageIndex + 1, this.OtherIDsTemp);
		}
	}

	/// <summary>
	/// The payload is the clicked slot component. An exception at any step ends the handler, and
	/// PickPos is set only when every step before it succeeded.
	/// </summary>
	private void ItemClick(object param)
	{
		try
		{
			Global.OpenCloseSound();
			WarehouseItemStruct warehouseItemStruct = (WarehouseItemStruct)param;
			Dictionary<string, ItemTipButtonMsg.ClickCallBack> dictionary = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
			dictionary.Add("PutToEquipButton", this.ItemPickOut);
			dictionary.Add("CancelButton", this.CancelClick);
			ItemTipPanel.Instance.InitButton(dictionary);
			InterItem it = (InterItem)Global.mInterClient.mMainCharacter.mItems[warehouseItemStruct.pos];
			ItemTipPanel.Instance.Init(it, 0, string.Empty, true, true, -1, false);
			this.PickPos = warehouseItemStruct.pos;
		}
		catch
		{
		}
	}

	private void ItemPickOut()
	{
		if (this.ISSorting)
		{
			Global.Alert("仓库整理中，请稍后再试、");
			return;
		}
		this.PickOutState();
	}

	/// <summary>
	/// Looks for the lowest free bag slot from 0 to 74 while holding a lock on the item collection,
	/// and alerts and returns false when none is free. The exchange request goes out only for a
	/// remembered position from 2000 to 2199, so a PickPos still at 0 sends nothing.
	/// </summary>
	private bool PickOutState()
	{
		int num = -1;
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			for (int i = 0; i < 75; i++)
			{
				if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					num = i;
					break;
				}
			}
		}
		if (num == -1)
		{
			Global.Alert("背包已满,无法取出");
			return false;
		}
		if (this.PickPos > 1999 && this.PickPos <= 2199)
		{
			Global.mInterClient.ItemPositionExchange(this.PickPos, num);
		}
		return true;
	}

	private void CancelClick()
	{
	}

	public void Btn_AllClick()
	{
		Global.OpenCloseSound();
		// Reselecting the active kind does nothing and a pending sort blocks the switch; a switch
		// resets to page 0 and rebuilds the ring.
		if (this.CurEquipKindSelect == 1)
		{
			return;
		}
		if (this.ISSorting)
		{
			Global.Alert("仓库整理中，请稍后再试、");
			return;
		}
		this.CurEquipKindSelect = 1;
		this.BtnsIcoUpdate();
		this.CurPageIndex = 0;
		this.PageMarkUpdate();
		this.ItemsInit();
		this.ItemsPartentRecover();
	}

	public void Btn_EquipClick()
	{
		Global.OpenCloseSound();
		if (this.CurEquipKindSelect == 2)
		{
			return;
		}
		if (this.ISSorting)
		{
			Global.Alert("仓库整理中，请稍后再试、");
			return;
		}
		this.CurEquipKindSelect = 2;
		this.BtnsIcoUpdate();
		this.CurPageIndex = 0;
		this.PageMarkUpdate();
		this.EquipInit();
		this.ItemsPartentRecover();
	}

	public void Btn_OtherClick()
	{
		Global.OpenCloseSound();
		if (this.CurEquipKindSelect == 3)
		{
			return;
		}
		if (this.ISSorting)
		{
			Global.Alert("仓库整理中，请稍后再试、");
			return;
		}
		this.CurEquipKindSelect = 3;
		this.BtnsIcoUpdate();
		this.CurPageIndex = 0;
		this.PageMarkUpdate();
		this.OthersInit();
		this.ItemsPartentRecover();
	}

	public void Btn_PickOut()
	{
		Global.OpenCloseSound();
		if (this.ISSorting)
		{
			Global.Alert("仓库整理中，请稍后再试、");
			return;
		}
		Global.mInterClient.GetFromTreasuresDepot(0, 2);
	}

	/// <summary>
	/// ISSorting stays true until SortFinish receives 2.
	/// </summary>
	public void Btn_SortClick()
	{
		Global.OpenCloseSound();
		if (this.ISSorting)
		{
			Global.Alert("仓库整理中，请稍后再试、");
			return;
		}
		this.ISSorting = true;
		Global.mInterClient.SortTreasureDepot(2);
	}

	public void Btn_Close()
	{
		Global.OpenCloseSound();
		base.gameObject.SetActive(false);
	}

	public UISprite[] PagesMark;
	public Transform ItemPartent;
	public GameObject ItemPrefab;
	public TweenPosition TTSWHTP;
	public GameObject Btn_DragBG;
	/// <summary>
	/// Negative, so higher pages sit at increasing positive x for containers while the tween parent
	/// moves toward negative x.
	/// </summary>
	public float PageWight = -405f;
	private int CurPageIndex;
	/// <summary>
	/// The sort reload assumes indices 0, 1 and 2 exist.
	/// </summary>
	public Treasure_troveSystemWarehouseItems[] ItemsPartent;
	public UIButton[] Btns_Kind;
	private int ItemsPartentIndex = 1;
	private int ItemsPartentNextIndex = 2;
	private int CurEquipKindSelect = 1;
	private int PickPos;
	private List<int> EquipIDsTemp = new List<int>();
	private List<int> OtherIDsTemp = new List<int>();
	private bool ISSorting;

	/// <summary>
	/// Cleared by the first OnEnable; while true, InitPre builds container slots.
	/// </summary>
	private bool ISFrist = true;

	private bool ISRight = true;
}
