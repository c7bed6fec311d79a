using UnityEngine;

/// <summary>The widgets of an activity dungeon item.</summary>
public class ActivityFBItemUI : MonoBehaviour
{
    public UILabel u_itmeName;
    public UILabel u_context;
    public UILabel u_btnText;
    public UILabel u_surplusNum;
    public UITexture u_itemIcon;
}
