/*
 * Shows one shop entry. Init copies the item id, price, count and cost icon, then asks EquipUtil
 * for the item definition with SetShopDesc as the callback. That callback sets the name and
 * quality and requests the icon bytes through Global.netload. LoadDone2 turns those bytes into a
 * texture on a new material built from the parent shop's shader, and SetItemIcon applies it
 * together with the quality frame. Update spins a loader while no icon texture exists and cycles
 * the shine frames.
 */
using System;
using UnityEngine;
using InterMsg;
using ZalvaNo;


public class BagPortableShopItem : MonoBehaviour 
{
	public int mItemID;
	public int mPrice;
	
	private BagPortableShop mPortableShop;
	public UILabel mItemName;
	public UILabel mItemPrice;
	public UILabel mItemNum;
	public UISprite mTitle;
	public UITexture mItemIcon;
	public GameObject mLoading;
	private float mLoadingTime;
	
	public UISprite itemeffect;
	private int quality;
	
	public GameObject shining;
	float shineTime = 0;
	int shineIndex = 0;
	
	string ImageFormat = ".png";
	
	/// <summary>
	/// Shop entry id taken from shop.nID and sent by Buy; mItemID is the item type used for tips.
	/// </summary>
	int GoodID;
	public Transform BuyButton;
	public void Init(Shop.sShopItemInfo shop , BagPortableShop portableShop)
	{
		mItemID = shop.nItemID;
		mPrice = shop.nPrice;
		mItemPrice.text = mPrice.ToString();
		mPortableShop = portableShop;
		GoodID = shop.nID;
		
		SetCostIcon(shop.nCostID);
		
		//数量不大于1时，隐藏数量显示
		if (shop.nNum <= 1)
		{
			mItemNum.gameObject.SetActive(false);
		}
		else
		{
			mItemNum.gameObject.SetActive(true);
			mItemNum.text = shop.nNum.ToString();
		}
		
		EquipUtil.GetDesp(shop.nItemID, SetShopDesc, null);
	}
	//设置消耗标识（金币，代币）
	void SetCostIcon(int id)
	{
		switch (id)
		{
		// Maps the cost item id to a currency sprite; 19001 and unknown ids clear the sprite.
		case 19000:
			this.mTitle.spriteName = "jinbi";
			break;
		case 19001:
			this.mTitle.spriteName = "";
			break;
		case 19007:
			this.mTitle.spriteName = "bangjin";
			break;
		case 19008:
			this.mTitle.spriteName = "yuanbao";
			break;
		case 19009:
			this.mTitle.spriteName = "bangyuan";
			break;
		default:
			this.mTitle.spriteName = "";
			break;
		}
	}
	
	void SetShopDesc(InterItemDef itemDef , System.Object param)
	{
		if(itemDef != null)
		{
			//set icon image
			var iconTexturePath = "data/i/" + ToolsID2String.tran(itemDef.mIconID) + ImageFormat;
			
			mItemName.text = itemDef.mName;
			
			quality = itemDef.mQuality;
			
			Global.netload.LoadData(iconTexturePath , LoadDone2 , null , false);
		}
	}
	
	void LoadDone2(object retValue , object param)
	{
		// Results are dropped when Init never set a parent shop, when the value is not bytes, or
		// when no texture decodes; the icon then stays empty and Update keeps the loader spinning.
		if(mPortableShop != null)
		{
			byte[] bytes = retValue as byte[];
			if(bytes != null)
			{
				Texture2D texture = Global.byte2texture(bytes);
				if (texture != null)
				{
					Material mat = new Material(mPortableShop.Res_ItemShader);
					mat.mainTexture = texture;
					SetItemIcon(mat);
					texture = null;
				}
			}
		}
	}
	
	
	void Update()
	{
		// The loader appears after 0.01 s without a texture and then turns 8 degrees per tick; it
		// hides once a texture is set.
		if (this.mItemIcon.mainTexture == null)
		{
			this.mLoadingTime += Time.deltaTime / Time.timeScale;
			if (this.mLoadingTime >= 0.01f)
			{
				if (!this.mLoading.activeSelf)
				{
					this.mLoading.SetActive(true);
				}
				this.mLoadingTime = 0f;
				this.mLoading.transform.Rotate(new UnityEngine.Vector3(0f, 0f, -8.0f));
			}
			
		}
		else if (this.mLoading.activeSelf)
		{
			this.mLoading.SetActive(false);
		}
		
		
		if (shining != null)
		{
			if (this.shining.activeSelf)
			{
				shineTime += Time.deltaTime / Time.timeScale;
				if (shineTime >= 0.2f)
				{
					shineTime = 0;
					
					// Steps 1, 2, 3, 4, 1 and so on every 0.2 s of real time, giving sprite names
					// 0001 to 0004.
					this.shineIndex += 1;
					if (shineIndex > 4)
						shineIndex = 1;
					
					this.shining.GetComponent<UISprite>().spriteName = "000" + shineIndex;
				}
			}
		}
	}
	
	public void SetItemIcon(Material mat)
	{
		mItemIcon.material = mat;
		// Uses the quality stored by SetShopDesc, which always runs before the icon load it
		// starts.
		SetQuality(quality);
	}

	
	public void SetQuality(int quality)
	{
		this.itemeffect.gameObject.SetActive(true);
		UISprite mBigQualityIcon = this.itemeffect;
		mBigQualityIcon.spriteName = EquipUtil.GetEffectColor(quality);
		// An empty effect sprite name means no frame is shown for this quality, so the frame is
		// hidden.
		if (mBigQualityIcon.spriteName.Equals(string.Empty))
		{
			this.itemeffect.gameObject.SetActive(false);
		}
	}
	
	public void Buy()
	{
		// Always buys a quantity of one of this shop entry.
		Global.BuyShopItem(GoodID, 1);
	}
	public void IconClick()
	{
		mPortableShop.ItemTip(mItemID , shining);
	}
	public void IconPress()
	{
		Global.OpenCloseSound();
	}
	
}
