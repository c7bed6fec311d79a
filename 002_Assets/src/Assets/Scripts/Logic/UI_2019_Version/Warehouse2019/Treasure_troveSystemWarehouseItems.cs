/*
 * Holds one page of warehouse slots and maps warehouse positions to slot objects through PosTemp.
 * ItemsInit creates the slots once, the public init fills PosTemp from consecutive positions or a
 * filtered list, and the private init then shows each mapped item or hides its slot. UpdatePos
 * later refreshes one position when it is on this page.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class Treasure_troveSystemWarehouseItems : MonoBehaviour
{
	/// <summary>
	/// Runs once; the slot count is the length of the Items array, and PageGrid is enabled only
	/// after every slot exists.
	/// </summary>
	public void ItemsInit()
	{
		if (!this.ISFrist)
		{
			return;
		}
		this.ISFrist = false;
		this.pagegrid = this.ItemPartent.GetComponent<PageGrid>();
		for (int i = 0; i < this.Items.Length; i++)
		{
			GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(this.Itemprefab);
			gameObject.transform.SetParent(this.ItemPartent);
			gameObject.transform.localScale = Vector3.one;
			gameObject.name = i.ToString();
			this.Items[i] = gameObject.GetComponent<WarehouseItemStruct>();
			this.Items[i].transform.Find("Btn").GetComponent<ItemDrag>().ObjParam = "TreasuretroveSystemHouse";
		}
		this.pagegrid.enabled = true;
	}

	public void init(int pageindex, List<int> poss = null)
	{
		if (this.ISFrist)
		{
			this.ItemsInit();
		}
		if (pageindex < 0)
		{
			this.HideAll();
			return;
		}
		// Without a list, page p covers positions 2000 + p * 25 onward, one per slot, so page 1
		// starts at 2025.
		if (poss == null)
		{
			this.PosTemp.Clear();
			int num = 2000 + pageindex * 25;
			int num2 = num;
			for (int i = 0; i < this.Items.Length; i++)
			{
				num2 = num + i;
				this.PosTemp.Add(num2, i);
			}
		}
		else
		{
			this.PosTemp.Clear();
			int num3 = pageindex * 25;
			int num4 = num3;
			// With more than a full page left in the list, slots take poss[start + j]. Otherwise
			// the remaining entries fill the first slots and the rest get distinct negative keys
			// that the private init hides; with 30 positions on page 1, entries 25 to 29 fill
			// slots 0 to 4 and slot 5 gets key -9995.
			if (poss.Count > num3 + 25)
			{
				for (int j = 0; j < this.Items.Length; j++)
				{
					num4 = j + num3;
					this.PosTemp.Add(poss[num4], j);
				}
			}
			else
			{
				int num5 = 0;
				while (num3 < poss.Count)
				{
					this.PosTemp.Add(poss[num3], num5);
					num5++;
					num3++;
				}
				while (num5 < this.Items.Length)
				{
					this.PosTemp.Add(num5 - 10000, num5);
					num5++;
				}
			}
		}
		this.init();
	}

	private void init()
	{
		this.HideAll();
		int num = 0;
		// The counter num is the slot for each key in enumeration order; a key whose lookup throws
		// hides its slot, and pos is set only after a successful fill.
		foreach (int num2 in this.PosTemp.Keys)
		{
			if (num2 >= 0)
			{
				try
				{
					InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[num2];
					this.Items[num].init(interItem.mTypeID, interItem);
					this.SetPower(interItem, num);
					this.Items[num].pos = num2;
				}
				catch
				{
					this.Items[num].hide();
				}
			}
			else
			{
				this.Items[num].hide();
			}
			num++;
		}
	}

	private void SetPower(InterMsg.InterItem it, int index)
	{
		// Non-equipment, magic equipment and gems get state -1, and a missing definition only
		// logs. YuanShen equipment fails on yuanshenlevel alone; other equipment fails on a job
		// mismatch (need type 0 accepts any job) or on level, where a reborn level above
		// mNeedParam2 waives the level need: need 60 with reborn 1 is met at level 40, reborn 2.
		// Clothing fails for resource ids 1 to 999 with gender value 201 or 1000 to 1999 with 200.
		// Failure gives state 2.
		if (!InterMsg.InterItemDef.IsEquipment(it.mTypeID) || InterMsg.InterItemDef.IsMagicEquipment(it.mTypeID) || InterMsg.InterItemDef.IsGemStone(it.mTypeID))
		{
			this.SetPowertitle(-1, index);
			return;
		}
		if (!Global.mInterClient.mItemDesp2.ContainsKey(it.mTypeID))
		{
			Debug.LogError("can not find typeID--> " + it.mTypeID);
			return;
		}
		InterMsg.InterItemDef interItemDef = Global.mInterClient.mItemDesp2[it.mTypeID];
		if (InterMsg.InterItemDef.IsYuanShenEquip(it.mTypeID))
		{
			if (Global.mInterClient.mMainCharacter.yuanshenlevel < interItemDef.mNeedParam)
			{
				this.SetPowertitle(2, index);
				return;
			}
		}
		else if ((interItemDef.mNeedType != Global.mInterClient.mMainCharacter.mJob && interItemDef.mNeedType != 0) || ((interItemDef.mNeedParam > Global.mInterClient.mMainCharacter.mLevel && Global.mInterClient.mMainCharacter.mRebornLevel <= interItemDef.mNeedParam2) || interItemDef.mNeedParam2 > Global.mInterClient.mMainCharacter.mRebornLevel))
		{
			this.SetPowertitle(2, index);
			return;
		}
		if (InterMsg.InterItemDef.IsCloth(interItemDef.mTypeID))
		{
			if (Global.mInterClient.mMainCharacter.mGender == 201)
			{
				if (interItemDef.mResourceID < 1000 && interItemDef.mResourceID != 0)
				{
					this.SetPowertitle(2, index);
					return;
				}
			}
			else if (Global.mInterClient.mMainCharacter.mGender == 200 && interItemDef.mResourceID >= 1000 && interItemDef.mResourceID < 2000 && interItemDef.mResourceID != 0)
			{
				this.SetPowertitle(2, index);
				return;
			}
		}
	}

	private void SetPowertitle(int state, int index)
	{
	}

	private void HideAll()
	{
		for (int i = 0; i < this.Items.Length; i++)
		{
			this.Items[i].hide();
		}
	}

	/// <summary>
	/// A position not on this page makes the PosTemp lookup throw and the call does nothing; a
	/// position on this page whose item lookup throws hides its slot.
	/// </summary>
	public void UpdatePos(int pos)
	{
		try
		{
			int index = this.PosTemp[pos];
			try
			{
				InterMsg.InterItem interItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[pos];
				this.Items[index].init(interItem.mTypeID, interItem);
			}
			catch
			{
				this.Items[index].hide();
			}
		}
		catch
		{
		}
	}

	public WarehouseItemStruct[] Items;
	private PageGrid pagegrid;
	public Transform ItemPartent;
	public GameObject Itemprefab;
	private Dictionary<int, int> PosTemp = new Dictionary<int, int>();
	private bool ISFrist = true;
}
