using UnityEngine;

/// <summary>A public item window made from a prefab: it shows the item or message it is made for.</summary>
public class PubItemInit : MonoBehaviour
{
    public UILabel mText;
    public object mParam;

    public void Creat(object param)
    {
        mParam = param;
        if (mText != null && param != null)
        {
            mText.text = param.ToString();
        }
        gameObject.SetActive(true);
    }
}
