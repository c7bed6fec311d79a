using UnityEngine;

/// <summary>The portable shop: its goods' rows open the buy panel and show the goods' tips.</summary>
public class PortableShop : MonoBehaviour
{
    public PortableShopBuyItem mSelected;

    public void BuyPanel(PortableShopBuyItem item)
    {
        mSelected = item;
        UIManager.GetInstance().OpenCommon("buypanel", item);
    }

    public void ItemTip(int typeId, bool shining)
    {
        ItemTipPanel.Instance.Init(null, typeId, string.Empty, true, true, -1, false);
    }
}
