/*
 * Shows one warehouse slot: init stores the item and its type id, the definition comes from the
 * cached table or an asynchronous fetch, and Initing then requests the icon and fills the EquipSpr
 * display. hide clears the slot, and a click on a filled slot broadcasts the slot itself to the
 * warehouse.
 */
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;
using UnityEngine;

public class WarehouseItemStruct : MonoBehaviour
{
	public void init(int id, InterItem it)
	{
		this.it = it;
		this.id = id;
		this.startinit();
	}

	private void startinit()
	{
		Dictionary<int, InterItemDef> mItemDesp = Global.mInterClient.mItemDesp2;
		// A type id missing from the cache is fetched, and SetDesp continues only when a
		// definition arrives; otherwise the slot's display is left as it was.
		if (mItemDesp == null || !mItemDesp.ContainsKey(this.id))
		{
			EquipUtil.GetDesp(this.id, new EquipUtilHelper.GetDespCallBack(this.SetDesp), null);
			return;
		}
		this.itemdef = mItemDesp[this.id];
		this.Initing();
	}

	private void test()
	{
		this.equipspr.it = this.it;
		this.equipspr.mPosition = this.it.mPosition;
		bool isEquip = false;
		if (ItemUtil.IsValidJob(this.equipspr.it.mTypeID) && ItemUtil.IsValidSex(this.equipspr.it.mTypeID))
		{
			isEquip = true;
		}
		ItemUtil.SetEquipPowerTitle(this.equipspr, isEquip);
		ItemUtil.SetEquipIsVaildJob(this.equipspr, isEquip);
		this.equipspr.itemDef = Global.mInterClient.mItemDesp2[this.it.mTypeID];
		this.equipspr.SetUpgradeCount(this.it.mUpgradeCount);
		this.equipspr.SetZhulinCount(this.it.mSpiritLevel);
		ItemUtil.SetItemEffect(this.equipspr);
		if (this.it.mZipNum > 1)
		{
			this.equipspr.TheLabel.gameObject.SetActive(true);
			this.equipspr.TheLabel.text = this.it.mZipNum.ToString();
		}
		else
		{
			this.equipspr.TheLabel.gameObject.SetActive(false);
		}
		// Bit 1 of mItemFlags marks the item bound, except for type 19003.
		if ((1 & this.it.mItemFlags) != 0 && this.it.mTypeID != 19003)
		{
			this.equipspr.Binding = true;
		}
		else
		{
			this.equipspr.Binding = false;
		}
		this.equipspr.SetEquipItemLockStatus(this.equipspr.Binding);
	}

	public void WaitLoading()
	{
	}

	private void Initing()
	{
		string mIconID = ToolsID2String.tran(this.itemdef.mIconID);
		string path = "data/i/" + mIconID + ".png";
		object obj = Global.netload.LoadData(path, new LoadCallback(this.LoadDone), null, false);
		// A non-null immediate return hides the loading indicator; a null one shows it until
		// LoadDone applies a texture.
		if (obj != null)
		{
			this.equipspr.SetLoadingShow(false);
		}
		else
		{
			this.equipspr.SetLoadingShow(true);
		}
		this.equipspr.gameObject.SetActive(true);
		this.test();
	}

	private void InitFinish()
	{
	}

	private void LoadDone(object retValue, object param)
	{
		byte[] array = (byte[])retValue;
		if (array != null)
		{
			Texture2D texture2D = Global.byte2texture(array);
			if (texture2D != null)
			{
				// id is 0 after hide, so a texture arriving for a slot hidden since the request is
				// dropped.
				if (this.id != 0)
				{
					this.equipspr.TheTexture.mainTexture = texture2D;
					this.equipspr.SetLoadingShow(false);
					this.InitFinish();
				}
				texture2D = null;
			}
			array = null;
		}
	}

	private void SetDesp(InterMsg.InterItemDef itemDef, object param)
	{
		if (itemDef != null)
		{
			this.itemdef = itemDef;
			this.Initing();
		}
	}

	public void hide()
	{
		// Resetting id to 0 disables ItemClick and makes a pending LoadDone discard its texture.
		this.id = 0;
		this.pos = -1;
		this.it = null;
		this.equipspr.gameObject.SetActive(false);
	}

	public void ItemClick()
	{
		// Empty slots send nothing; the warehouse listener receives this component as the payload.
		if (this.id > 0)
		{
			MsgDispatch.SendMsg(24611, this, false);
		}
	}

	public int pos;
	public int id;

	[HideInInspector]
	public InterMsg.InterItemDef itemdef;

	private InterMsg.InterItem it;

	public EquipSpr equipspr;
}
