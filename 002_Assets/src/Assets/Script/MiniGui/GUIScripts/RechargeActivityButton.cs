/*
 * A list button for one recharge activity. newInit reads "name|id" and keeps the owning panel.
 * Names of 8 or more characters are left-aligned and scrolled by a coroutine so the whole text
 * passes through the panel's clip area. Clicks go to the panel unless the button is already lit.
 */
using UnityEngine;
using System.Collections;
using System;

public class RechargeActivityButton : MonoBehaviour {
    public UISprite spriteBg;
    public UILabel labelName;
    public UIPanel panel;
    private int btnId;
    private bool isLight = false;
    private RechargeActivity activityPanel;

    public void newInit(string content, RechargeActivity activityPanel)
    {
        // The part after '|' must parse as an int, or int.Parse throws.
        string[] ss = content.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        Init(ss[0], int.Parse(ss[1]));
        this.activityPanel = activityPanel;
    }

    public int GetId()
    {
        return btnId;
    }

    /// <summary>
    /// 按钮名，按钮id
    /// </summary>
    /// <param name="name"></param>
    /// <param name="btnId"></param>
    private void Init(string name, int btnId)
    {
        labelName.text = name.Trim();
        this.btnId = btnId;
        AdjustLabel();
    }

    private void AdjustLabel()
    {
        // Shorter names keep the pivot and position from the prefab.
        if (labelName.text.Length < 8)
        {
            return;
        }
        labelName.pivot = UIWidget.Pivot.Left;
        Vector3 v = labelName.transform.localPosition;
        v.x = -100;
        labelName.transform.localPosition = v;
        StartCoroutine(DelayToMove());
    }

    /// <summary>
    /// After a 1 s pause, the label moves 1 unit left about every 1/60 s while its right end (x
    /// plus width) is past the clip region's right edge (centre x plus half of z). For example,
    /// with width 260 and clip centre 0, width 200, the edge is 100. Starting at -100 gives 160, so
    /// it takes 60 steps to reach x -160. It then waits 1 s, jumps back to -100, waits 1 s and
    /// repeats until the object is disabled.
    /// </summary>
    private IEnumerator DelayToMove()
    {
        yield return new WaitForSeconds(1);
        while (true)
        {
            yield return new WaitForSeconds(1f / 60f);
            Vector3 pos = labelName.transform.localPosition;
            if (labelName.width + pos.x > panel.baseClipRegion.z * 0.5f + panel.baseClipRegion.x)
            {
                pos.x -= 1;
                labelName.transform.localPosition = pos;
            }
            else
            {
                yield return new WaitForSeconds(1);
                pos.x = -100;
                labelName.transform.localPosition = pos;
                yield return new WaitForSeconds(1);
            }
        }
    }

    public void SetScrollView(UIScrollView view)
    {
        spriteBg.GetComponent<UIDragScrollView>().scrollView = view;
    }

    /// <summary>
    /// 设置按钮是否为选中状态
    /// </summary>
    /// <param name="isLight"></param>
    public void SetButtonLight(bool isLight)
    {
        this.isLight = isLight;
        spriteBg.spriteName = isLight ? "zianniu" : "zuoan_hei";
    }

    public void OnClick()
    {
        // Ignoring clicks on the lit button keeps the same id from being sent again.
        if (isLight)
        {
            return;
        }
        activityPanel.OnButtonClick(btnId);
    }
}
