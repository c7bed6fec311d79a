/*
 * Shows one function button as locked or open: when locked, SetState tints the sprite red and
 * shows the required level in red; when open, it hides the label and restores the white tint. Init
 * only stores functionName.
 */
using UnityEngine;
using InterMsg;
using DG.Tweening;

public class DownCenterButton : MonoBehaviour
{
    public UISprite sprite;
    public UILabel label;
    public GameObject redPoint;
    string functionName;

    public void Init(string functionName)
    {
        this.functionName = functionName;
    }

    /// <summary>
    /// 根据角色等级和功能开启等级来显示当前功能是否开启。
    /// </summary>
    /// <param name="isOpen">功能开启.</param>
    /// <param name="level">需要的功能开启等级.</param>
    public void SetState(bool isOpen, Level level)
    {
        if (!isOpen)
        {
            label.text = "[ff0000]Lv." + level.mLevel;
            label.gameObject.SetActive(true);
            sprite.color = new Color(1, 0, 0);
        }
        else
        {
            label.gameObject.SetActive(false);
            sprite.color = new Color(1, 1, 1);
        }
    }
}
