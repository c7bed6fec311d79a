/*
 * Dialog for unlocking depot slots. SetSelectItem must run first: it sets the per-slot price, the
 * upper bound and the starting count from the selected slot. The minus and plus buttons then keep
 * the count between 1 and that bound, and the labels show the count and the total cost. SureClick
 * hides the dialog and requests that many slots.
 */
using UnityEngine;
using InterMsg;

public class DepotBuyPanel : MonoBehaviour 
{
	private int openLockNum; //开启的个数
	private int DepotMaxNum; //可开启的最大仓库格数
	private int cousumeMoney;
	private int onecousumeMoney;

	public UILabel OpenLockNumLable;
	public UILabel ConsumeMoneyLable;
	
	public void SureClick()
	{
		this.gameObject.SetActive(false);
		Global.mInterClient.AddDepotSlot(openLockNum);
	}
	
	public void CancelClick()
	{
		this.gameObject.SetActive(false);
	}
	
	public void SubtractButtonClick()
	{
		if ( openLockNum > 1)
		{
			openLockNum--;
			SetLableShow();
		}
	}
	
	public void AddButtonClick()
	{
		if(openLockNum < DepotMaxNum)
		{
			openLockNum++;
			SetLableShow();
		}
	}

	
	public void AddMaxButtonClick()
	{
		openLockNum = DepotMaxNum;
		SetLableShow();
	}
	
	private void SetLableShow()
	{
		OpenLockNumLable.text = openLockNum.ToString();
		ConsumeMoneyLable.text = (openLockNum*onecousumeMoney).ToString();
	}

	
	public void SetSelectItem(int pos,int typeId)
	{
		int curOpenNum = 0;
		int consumeMoney = 0;
		
		DepotMaxNum = ItemUtil.GetDepotMaxNum();
		// mItems is read under a lock on itself.
		lock (Global.mInterClient.mMainCharacter.mItems)
		{
			if (Global.mInterClient.mItemDesp2.ContainsKey(typeId))
			{
				onecousumeMoney = Global.mInterClient.mItemDesp2[typeId].mPrice;
			}
			
			curOpenNum = 1000; //获得目前已开启的仓的格子数
			// Scans slots 1000 to the maximum for the first item of type 19003. Its index becomes
			// curOpenNum; if none is found, curOpenNum stays 1000.
			for(int i=1000;i<DepotMaxNum+1;i++)
			{
				if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
				{
					InterItem item = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
					if(item.mTypeID == 19003)
					{
						curOpenNum = i;
						break;
					}
				}
			}
		}
		
		// Example: with pos 1005, the first 19003 at 1003 and a maximum of 1020, the count is 3
		// (slots 1003 to 1005) and the bound is 18. The per-slot price keeps its old value when
		// typeId has no entry.
		consumeMoney = pos - curOpenNum + 1;
		DepotMaxNum = DepotMaxNum - curOpenNum + 1;
		openLockNum = consumeMoney;
		SetLableShow();
	}
	
	
	public void ClickSound()
	{
		Global.OpenCloseSound();			
	}
	
}
