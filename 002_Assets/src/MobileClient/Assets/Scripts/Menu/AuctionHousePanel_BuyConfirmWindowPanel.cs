using UnityEngine;

/// <summary>The auction house's buy confirmation: the item's name, count and price.</summary>
public class AuctionHousePanel_BuyConfirmWindowPanel : MonoBehaviour
{
    public UILabel itemName;
    public UILabel count;
    public UILabel price;
}
