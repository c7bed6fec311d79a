/*
 * A purchase dialog that lets the player pick a quantity and sends the buy request to an NPC.
 * InitializeBuy reads the item's icon and overlay limit from the shared item table, shows the unit
 * price and total, picks the currency sprites and then shows the panel. Plus, Minus and
 * OnSliderChange each clamp the quantity, move the slider to quantity divided by the ceiling, and
 * call NumChange to refresh the label and total. The ceiling is 99, or the overlay count when
 * DisplayMap.mMallState is 2.
 */
using System.Collections.Generic;
using UnityEngine;
using InterMsg;
public class BuyPanel : MonoBehaviour {

	public string price;
	public UITexture icon;

	/// <summary>
	/// Filled from the matched item's mOverLay in InitializeName. It limits the quantity only while
	/// the mall state is 2.
	/// </summary>
	int	_buyLimitCount = 0;
	public int moneyType = 0;
	string _iconid;

	public UISlider mSlider;
	
	public UISprite money;
	public UISprite suo;
	
	public UILabel totalLabel;	
	public UILabel priceLabel;
	public UILabel numLabel;
	public UILabel namelabel;


	public string mname{get;set;}
	public int talkid{get;set;}
	public int npcid{get;set;}

	public void Show(){
		gameObject.SetActive(true);
	}

	public void CancleButton_Click(){
		gameObject.SetActive(false);
	}
	
	public void SureButton_Click(){
		// The request text is the talk id, then "||", then the quantity, so talk id 10005 and
		// quantity 3 give "10005||3".
		Global.mInterClient.NpcTalk(npcid, talkid + "||" + numLabel.text);
		CancleButton_Click();

	}
	
	/// <summary>
	/// If InitializeName throws, the price, currency and Show steps never run, so an unknown item
	/// leaves the panel hidden.
	/// </summary>
	public void InitializeBuy(){
		InitializeName();
		InitializePrice();
		InitializeMoneyType();
		Show();
	}
	
	/// <summary>
	/// Codes outside 0–5 change nothing, so the sprite and lock state from the previous item
	/// remain.
	/// </summary>
	private void InitializeMoneyType(){
		switch(moneyType)
		{
		case 0://银币
			money.spriteName = "jinbi";
			suo.gameObject.SetActive(false);
			break;
		case 1://元宝
			money.spriteName = "yuanbao";
			suo.gameObject.SetActive(false);
			break;
		case 2://绑定元宝
			money.spriteName = "yuanbao";
			suo.gameObject.SetActive(true);
			break;
		case 3://绑定银币
			money.spriteName = "jinbi";
			suo.gameObject.SetActive(true);
			break;
		case 4://绑定金币(金币就是银币啦，nnd还要多做判断)
			money.spriteName = "jinbi";
			suo.gameObject.SetActive(true);
			break;
		case 5://绑定元宝
			money.spriteName = "yuanbao";
			suo.gameObject.SetActive(true);
			break;
		}
	}

	
	/// <summary>
	/// The total is recomputed with the quantity already in numLabel. Unparsable text counts as 0.
	/// </summary>
	private void InitializePrice (){
		priceLabel.text = price + string.Empty;
		int priceTemp = 0;
		int.TryParse(numLabel.text, out priceTemp);
		NumChange(priceTemp);
	}
	
	private void InitializeName(){
		namelabel.text = this.mname;
		// The shared dictionary is locked while it is scanned. Items are matched by display name,
		// and the first match in enumeration order wins.
		lock(Global.mInterClient.mItemDesp2)
		{
			Dictionary<int, InterItemDef> desp = Global.mInterClient.mItemDesp2;
			foreach (int key in desp.Keys)
			{
				InterItemDef present = desp[key];
				if( present.mName == this.mname){
					_buyLimitCount = present.mOverLay;
					_iconid =  ToolsID2String.tran(present.mIconID); 
					MountAndWing.SetICON(icon,_iconid,(int)Agent.MSG_REQUEST_DROPITEM_ICON_IMAGE);
					return;
				}
			}
		}
		throw new UnityException("Item Info Not Found " + this.mname);
	}
	
	/// <summary>
	/// With mall state 2, a limit of 5 and the label at "5", the quantity stays at 5 and the slider
	/// at 1.0. A limit of 0 makes the ceiling 0, so the quantity cannot rise and the slider is set
	/// to 0.
	/// </summary>
	void Plus(){
		int num = 0;
		int.TryParse(numLabel.text, out num);
		int numMax = 99;
		if(DisplayMap.mMallState == 2 && _buyLimitCount < numMax){
			numMax = _buyLimitCount;
		}
		if(num < numMax){
			 num ++;
		}
		
		if(numMax == 0){
			mSlider.value = 0;
		}else{
			mSlider.value = (float) num / (float) numMax;
		}
	    NumChange(num);
	}
	
	/// <summary>
	/// The floor is 1, except in mall state 2 with a limit of 0 or less, where it drops to 0 so the
	/// quantity can reach zero.
	/// </summary>
	void Minus(){
		int num = 0;
		int.TryParse(this.numLabel.text, out num);
		int numMin = 1;
		int numMax = 99;
		if(DisplayMap.mMallState == 2){
			if(_buyLimitCount <= 0){
				numMin = 0;
			}
			if(_buyLimitCount < numMax){
				numMax = _buyLimitCount;
			}
		}
		
		if(num > numMin){
			 num --;
		}
		if(numMax == 0){
			mSlider.value = 0;
		}else{
			mSlider.value = (float) num / (float) numMax;
		}
		NumChange(num);
	}
	/// <summary>
	/// The total is quantity times the parsed price, so 3 × "25" shows 75. An unparsable price
	/// gives a total of 0.
	/// </summary>
	private void NumChange(int num){
		this.numLabel.text = num.ToString();
		
		int priceTemp = 0;
		int.TryParse(price, out priceTemp);
		
		this.totalLabel.text = (num * priceTemp) + string.Empty;
	}
	
	/// <summary>
	/// The slider fraction times the ceiling is truncated, and rounded up only when the fractional
	/// part is above 0.9. With a ceiling of 99, a value of 0.5 gives 49.5 and then 49, while 0.9995
	/// gives 98.95 and then 99. The result is clamped to the floor and ceiling, and the slider is
	/// snapped to the exact step.
	/// </summary>
	public void OnSliderChange()
	{
		int numMax = 99;
		int numMin = 1;
		if(DisplayMap.mMallState == 2){
			if(_buyLimitCount <= 0){
				numMin = 0;
			}
			if(_buyLimitCount < numMax){
				numMax = _buyLimitCount;
			}
		}
		
		
		float temp = (float)(mSlider.value * numMax);
		int num =  (int)(mSlider.value * numMax);	
		if(temp- num > 0.9f)
			num ++;
		if(num < numMin){
			num = numMin;
		}else if(num > numMax){
			num = numMax;
		}
		
		if(numMax == 0){
			mSlider.value = 0;
		}else{
			mSlider.value = (float) num / (float) numMax;
		}
		NumChange(num);
	}
}
