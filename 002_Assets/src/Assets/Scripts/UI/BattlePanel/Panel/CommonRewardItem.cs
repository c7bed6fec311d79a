/// <summary>A reward's slot: the common item slot showing an item type and its count.</summary>
public class CommonRewardItem : CommonItem
{
}
