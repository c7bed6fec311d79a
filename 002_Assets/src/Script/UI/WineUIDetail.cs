using UnityEngine;

/// <summary>The widgets of a tavern wine item.</summary>
public class WineUIDetail : MonoBehaviour
{
    public UILabel name;
    public UILabel descript;
    public UILabel exp;
    public UILabel drinkButtonText;
    public UILabel haveNum;
    public UITexture itemIcon;
    public UISprite ItemEffect;
    public GameObject cube;
}
