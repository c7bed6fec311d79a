/*
 * Shows a tip label: SetHelpTips sets the text, resets the scale to one and activates the object,
 * and Close deactivates it.
 */
using UnityEngine;
using ZalvaNo;

/// <summary>
/// 帮助提示，专用于一般的Tips提示面板
/// </summary>
public class HelpTip : MonoBehaviour
{
    //显示的文字
    public UILabel mShowLabel;

    /// <summary>
    /// 设置提示文字
    /// </summary>
    /// <param name="str"></param>
    private void SetHelpTips(string str)
    {
        mShowLabel.text = str;
        gameObject.transform.localScale = Vector3.one;
        gameObject.SetActive(true);
    }

    private void Close()
    {
        gameObject.SetActive(false);
    }
}
