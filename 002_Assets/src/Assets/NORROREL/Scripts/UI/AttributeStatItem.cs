/*
 * Sends its ButtonId to the Stat_Click method on _Target when clicked.
 */
using UnityEngine;

public class AttributeStatItem : MonoBehaviour
{
    public int ButtonId;
    public UISprite ItemBg;
    public GameObject _Target;

    void OnClick()
    {
        _Target.SendMessage("Stat_Click", ButtonId);
    }
}
