using UnityEngine;

/// <summary>A quick-buy row of a shop's goods: the item, its name, price and currency; the buy button buys
/// one through the shop when the money is there.</summary>
public class QuikToBuyItem : MonoBehaviour
{
    public RewardItem mRewardItem;
    public UILabel goodsName;
    public UILabel priceLabel;
    public UISprite currencyIcon;
    private int mID;
    private int mPrice;
    private int mCostID;

    public void GetGoodsName(int itemID)
    {
        EquipUtil.GetDesp(itemID, (def, param) => goodsName.text = def.mName);
    }

    public void Init(int id, int price, int costID)
    {
        mID = id;
        mPrice = price;
        mCostID = costID;
        priceLabel.text = price.ToString();
        currencyIcon.spriteName = Global.GetCurrencyIcon(costID);
    }

    public void BuyClick()
    {
        Global.OpenCloseSound();
        if (Global.CheckMoneyEnough(mCostID, mPrice, true))
        {
            Global.BuyShopItem(mID, 1);
        }
    }
}
