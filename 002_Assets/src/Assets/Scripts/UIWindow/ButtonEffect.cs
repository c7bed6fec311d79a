using UnityEngine;

/// <summary>The flashing frame of a button that has something to take; its colour tells what.</summary>
public class ButtonEffect : MonoBehaviour
{
    public enum ButtonColor
    {
        YELLOW = 0,
        RED = 1,
    }

    public UISprite mSprite;
    public ButtonColor mColor = ButtonColor.YELLOW;

    public void SetActive(bool active)
    {
        gameObject.SetActive(active);
    }

    public void ChangeColor(ButtonColor color)
    {
        mColor = color;
        if (mSprite != null)
        {
            mSprite.color = color == ButtonColor.RED ? Color.red : Color.yellow;
        }
    }
}
