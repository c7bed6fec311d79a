/*
 * Shows a server-sent list of items and lets the player tick exactly nMaxCount of them, then sends
 * the ticked item ids back. The opener calls the public Init(depth), which shows Loading and
 * orders the panels. While enabled, the panel listens for MsgWindowProctoTalks. A talkid 2 reply
 * fills Dtattemp, then builds one row per item and refreshes the label. Rows route tick clicks to
 * Btn_SelectClick, which keeps IndexTemp as the list of chosen row indices. The exchange button
 * sends those rows' ids as request 101; ISExchangeClick blocks repeat sends until a talkid 3 reply
 * arrives.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;

public class EquipCanSelectLibaoPanel : MonoBehaviour
{
	public UISprite Btn_ExchangeSprite;
	public UIButton Btn_Exchange;
	public BoxCollider Btn_ExchangeBoxCollider;
	public UILabel SelectStateLabel;
	public GameObject ItemPrefab;
	public Transform ItemPartent;
	public GameObject Loading;
	public UIPanel[] Panels;

	/// <summary>
	/// Passed to Global.SendLuaMsg as the message system name.
	/// </summary>
	const string SYTEM = "ItemCommonMsg";

	/// <summary>
	/// Last option-info reply; row i always shows itemlist[i] from it.
	/// </summary>
	ItemCommonMsg.Msg_S_C_Optional_Info Dtattemp;

	/// <summary>
	/// Set when request 101 goes out and cleared by any talkid 3 reply, so a second click while
	/// waiting sends nothing.
	/// </summary>
	bool ISExchangeClick = false;

	List<EquipCanSelectLibaoPanel_Item> ItemsTemp = new List<EquipCanSelectLibaoPanel_Item>();
	/// <summary>
	/// Row indices currently ticked, in click order; Btn_SelectClick keeps the count at or below
	/// nMaxCount.
	/// </summary>
	List<int> IndexTemp = new List<int>();
	/// <summary>
	/// Row components in creation order, so position i matches Dtattemp.itemlist[i].
	/// </summary>
	List<EquipCanSelectLibaoPanel_Item> Itemstemp = new List<EquipCanSelectLibaoPanel_Item>();

	List<int> CurItemSelectIndex=new List<int>();

	void OnEnable()
	{
		// Listening only while enabled; OnDisable removes the same handler, so a hidden or
		// destroyed panel gets no replies.
		ZalvaNo.MsgDispatch.AddListener(ZalvaNo.MsgType.MsgWindowProctoTalks, MsgRecive);
	}

	void OnDisable()
	{
		ZalvaNo.MsgDispatch.RemoveListener(ZalvaNo.MsgType.MsgWindowProctoTalks, MsgRecive);
	}

	/// <summary>
	/// Only type 101 builds and sends a request; any other type sends nothing.
	/// </summary>
	void NetMessageSend(int type, List<ItemCommonMsg.sItemInfo> itemlist)
	{
		switch (type)
		{
			case 101:
				ItemCommonMsg.Msg_C_S_Get_Choise msg101 = new ItemCommonMsg.Msg_C_S_Get_Choise();
				for (int i = 0; i < itemlist.Count; i++)
				{
					msg101.itemlist.Add(itemlist[i]);
				}
				Global.SendLuaMsg(SYTEM, type, msg101);
				break;
		}
	}
	void MsgRecive(System.Object param)
	{
		Dictionary<object, object> dict = (Dictionary<object, object>)param;
		int windowid = (int)dict["windowid"];
		int talkid = (int)dict["talkid"];
		Stream msg = (Stream)dict["msg"];
		if (windowid == 10022)
		{
			if (msg != null)
			{
				// A reply that fails to deserialize is logged and the panel stays as it was.
				try
				{
					switch (talkid)
					{
						case 2:
							ItemCommonMsg.Msg_S_C_Optional_Info Dt = Global.ProtoDeserialize<ItemCommonMsg.Msg_S_C_Optional_Info>(msg);
							Dtattemp = Dt;
							Init();

							break;
						case 3:
							ItemCommonMsg.Msg_S_C_Get_Award_State Dt1 = Global.ProtoDeserialize<ItemCommonMsg.Msg_S_C_Get_Award_State>(msg);
							if (Dt1.nState == 1) //成功
							{
								// Only nState 1 closes the panel; any other state keeps it open
								// and re-enables the exchange button below.
								DestroyImmediate(gameObject);
							}
							ISExchangeClick = false;
							break;
					}
				}
				catch (System.Exception ex)
				{
					Debug.LogError(ex.Message);
				}
			}
		}
	}

	void PanelDepthUpdate(int depth)
	{
		for (int i = 0; i < Panels.Length; i++)
		{
			// Panels are stacked above the given depth in array order, e.g. depth 10 with three
			// panels gives 15, 16, 17.
			Panels[i].depth = depth + 5 + i;
		}
	}

	/// <summary>
	/// Runs before the reply arrives: Loading stays visible and the label stays empty until the
	/// talkid 2 reply builds the rows.
	/// </summary>
	public void Init(int paneldepth)
	{
		Btn_Exchange = Btn_ExchangeSprite.GetComponent<UIButton>();
		Loading.SetActive(true);
		PanelDepthUpdate(paneldepth);
		gameObject.SetActive(true);
		SelectStateLabel.text = string.Empty;
	}
	void Init()
	{
		ItemInit();
		UpdateSelectNumLabel();
		Loading.SetActive(false);
	}
	/// <summary>
	/// Rows must exist first so each can receive its id, its index and this panel; Bind shows only
	/// when nBind is 1.
	/// </summary>
	void ItemInit()
	{
		CreateItem();
		for (int i = 0; i < Itemstemp.Count; i++)
		{
			Itemstemp[i].Init(Dtattemp.itemlist[i].nItemID, i, this);
			Itemstemp[i].Bind.SetActive(Dtattemp.itemlist[i].nBind == 1);
		}
	}
	void CreateItem()
	{
		for (int i = 0; i < Dtattemp.itemlist.Count; i++)
		{
			GameObject Itemobj = Instantiate(ItemPrefab);
			Itemobj.transform.SetParent(ItemPartent);
			Itemobj.transform.localScale = Vector3.one;
			// Rows are stacked 101 units apart downward: row 0 at y 0, row 2 at y -202.
			Itemobj.transform.localPosition = new Vector3(0, -101 * i, 0);
			Itemstemp.Add(Itemobj.GetComponent<EquipCanSelectLibaoPanel_Item>());
			Itemobj.SetActive(true);
		}
	}

	void UpdateSelectNumLabel()
	{
		// The button is clickable only when the count equals nMaxCount exactly; the count turns
		// green when it is full and red otherwise.
		if (IndexTemp.Count == Dtattemp.nMaxCount)
		{
			SelectStateLabel.text = "[fff59f]当前已选装备（[00ff00]" + IndexTemp.Count + "/" + Dtattemp.nMaxCount + "[fff59f])";
			Btn_ExchangeBoxCollider.enabled = true;
			Btn_ExchangeSprite.spriteName = "button_1";
			Btn_Exchange.normalSprite = "button_1";
		}
		else
		{
			SelectStateLabel.text = "[fff59f]当前已选装备（[ff0000]" + IndexTemp.Count + "[00ff00]/" + Dtattemp.nMaxCount + "[fff59f])";                        
			Btn_ExchangeBoxCollider.enabled = false;
			Btn_ExchangeSprite.spriteName = "button_3";
			Btn_Exchange.normalSprite = "button_3";
		}
	}

	public void Btn_ExchangeClick()
	{
		Global.OpenCloseSound();
		if (IndexTemp.Count == Dtattemp.nMaxCount && !ISExchangeClick)
		{
			ISExchangeClick = true;
			List<ItemCommonMsg.sItemInfo> itemlist = new List<ItemCommonMsg.sItemInfo>();
			for (int i = 0; i < IndexTemp.Count; i++)
			{
				ItemCommonMsg.sItemInfo iteminfo = new ItemCommonMsg.sItemInfo();
				// Indices map back to ids through the rows, e.g. IndexTemp [2, 0] sends the ids of
				// row 2 and then row 0.
				iteminfo.nItemID = Itemstemp[IndexTemp[i]].id;
				itemlist.Add(iteminfo);
			}

			NetMessageSend(101, itemlist);
		}
	}

	public void Btn_CloseClick()
	{
		Global.OpenCloseSound();
		DestroyImmediate(gameObject);
	}

	/// <summary>
	/// ISGou is the row's current tick state. A ticked row is removed and unticked. An unticked row
	/// is refused when the list is full. Otherwise it is added once and ticked. Example: nMaxCount
	/// 2 and IndexTemp [0, 3], so a click on row 5 leaves it unticked.
	/// </summary>
	public void Btn_SelectClick(int index, bool ISGou)
	{
		Global.OpenCloseSound();
		if (ISGou)
		{
			try
			{
				// List.Remove returns false for an absent index instead of throwing.
				IndexTemp.Remove(index);
			}catch{}
			Itemstemp[index].Btn_GouClickResult(false);
		}
		else
		{
			if (IndexTemp.Count >= Dtattemp.nMaxCount)
			{
				Itemstemp[index].Btn_GouClickResult(false);
			}
			else
			{
				if (IndexTemp.Contains(index))
				{
					Itemstemp[index].Btn_GouClickResult(true);
				}
				else
				{
					IndexTemp.Add(index);
					Itemstemp[index].Btn_GouClickResult(true);
				}
			}
		}
		UpdateSelectNumLabel();
	}
}
