/*
 * Drives one item row of the portable shop. Init stores the item's id, name, price and quality and
 * the owning shop. SetItemIcon later assigns the icon material and applies the quality frame, so
 * it depends on Init having set the quality. Update spins a loading marker while the icon has no
 * texture and cycles the highlight frames while the highlight is shown. Buy and IconClick pass the
 * row to the shop.
 */
using UnityEngine;

public class PortableShopBuyItem : MonoBehaviour {


    public int mItemID = 0;
    public int mPrice = 0;
    private PortableShop mPortableShop;
    public InterMsg.InterGoods mInterGoods;
    public UILabel mItemName;
    public UILabel mItemPrice;
    public UISprite mTitle;
    public UITexture mItemIcon;
    public GameObject mLoading;
    float mLoadingTime = 0.0f;

    public UISprite itemeffect;
   
    private int quality = 0;//sys_items表里的quality，代表品阶

    public GameObject shining;//选中高光
    private float shineTime = 0;//本地高光时间计数
    private int shineIndex = 0;//现在高光第几帧


    public void Init(int itemID, string itemName, int price, int mquality, InterMsg.InterGoods interGoods, PortableShop portableShop ) {


        mItemID = itemID;
        mItemName.text = itemName;
        mInterGoods = interGoods;
        mPrice = price;
        mItemPrice.text = price.ToString();
        mPortableShop = portableShop;

        quality = mquality;

    }

    void Update()
    {
        //loading treasureutem
        if (mItemIcon.mainTexture == null)
        {
            // Dividing by Time.timeScale undoes the time scaling, so the spin keeps real-time pace
            // when the game is slowed.
            mLoadingTime += Time.deltaTime / Time.timeScale;

            if (mLoadingTime >= 0.01f)
            {

                if (!mLoading.activeSelf)
                {
                    mLoading.SetActive(true);
                }

                mLoadingTime = 0;
                // The marker turns 8 degrees each time the 0.01 s threshold is passed, which is at
                // most once per frame.
                mLoading.transform.Rotate(new Vector3(0, 0, -8));
            }

        }
        else if (mLoading.activeSelf)
        {
            mLoading.SetActive(false);

        }

        if (this.shining != null && shining.activeSelf == true)
        {
            shineTime += Time.deltaTime / Time.timeScale;
            if (shineTime >= 0.2f)
            {
                shineTime = 0;
                // The frames run 1 to 4 every 0.2 s and then wrap: index 4 shows "0004", and the
                // next step shows "0001".
                shineIndex++;
                if (shineIndex > 4)
                    shineIndex = 1;
                shining.GetComponent<UISprite>().spriteName = "000" + shineIndex;
            }
        }
    }

    public void SetItemIcon(Material mat)
    {
        mItemIcon.material = mat;
        SetQuality(quality);
    }

    public void SetQuality(int quality)
    {
        itemeffect.gameObject.SetActive(true);
		itemeffect.spriteName = EquipUtil. GetEffectColor (quality);//颜色碎片
		// An empty sprite name from EquipUtil hides the frame. The switch then also hides it for
		// any quality outside 1 to 5.
		if(itemeffect.spriteName.Equals(string.Empty))
		{
			itemeffect.gameObject.SetActive(false);;
		}

		switch (quality)
		{
		case 1:
		//白色颜色碎片
			break;
		case 2:
		//绿色颜色碎片
			break;
		case 3:
		//蓝色颜色碎片
			break;
		case 4:
		//紫色颜色碎片
			break;
		case 5:
		//橙色颜色碎片
			break;
		default:
			itemeffect.gameObject.SetActive(false);
            break;
		}
	}

	

    public void Buy()
    {
		mPortableShop.BuyPanel (this);
    }


    public void IconClick()
    {
        mPortableShop.ItemTip(mInterGoods.type_id,shining);
       

    }
}
