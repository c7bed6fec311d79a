/*
 * Applies Global.UpGradeFont to the labels in mLabelList at Start and, unless noadjust is set,
 * restyles them. Editor context-menu commands clear labels with the matching font into the list
 * and later restore them from fontForRecover.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

public class UpGradeFont : MonoBehaviour {

    public bool noadjust;
    public UIFont fontForRecover;
    public List<UILabel> mLabelList = new List<UILabel>();
	// Use this for initialization
	void Start () {
        if (mLabelList.Count > 0)
        {
            foreach (UILabel lbl in mLabelList)
            {
                if (lbl != null && lbl.bitmapFont != Global.UpGradeFont)
                {
                    lbl.bitmapFont = Global.UpGradeFont;
                    // Only labels whose font changed here are restyled: size 26, a single line
                    // that resizes freely, no gradient or effect, spacing -3, white, pivot at top
                    // right.
                    if (!noadjust)
                    {
                        lbl.fontSize = 26;
                        lbl.overflowMethod = UILabel.Overflow.ResizeFreely;
                        lbl.alignment = NGUIText.Alignment.Automatic;
                        lbl.applyGradient = false;
                        lbl.effectStyle = UILabel.Effect.None;
                        lbl.useFloatSpacing = false;
                        lbl.spacingX = -3;
                        lbl.maxLineCount = 1;
                        lbl.color = Color.white;
                        lbl.pivot = UIWidget.Pivot.TopRight;
                    }
                }
            }
        }
	}

    void SetEmpty(UILabel[] lbls)
    {
        if (lbls != null)
        {
            for (int i = 0; i < lbls.Length; i++)
            {
                // Only labels using the font with the name checked here are cleared and collected,
                // each once.
                if (lbls[i] != null && lbls[i].bitmapFont != null && lbls[i].bitmapFont.name == "mUpGradeFont")
                {
                    lbls[i].bitmapFont = null;
                    if (!mLabelList.Contains(lbls[i]))
                    {
                        mLabelList.Add(lbls[i]);
                    }
                }
            }
        }
    }

    [ContextMenu("Replace")]
    void Replace()
    {
        UILabel selfLbl = GetComponent<UILabel>();
        List<UILabel> lbls = new List<UILabel>();
        // Inactive children are included and the object's own label may come twice; SetEmpty's
        // Contains check keeps one entry.
        GetComponentsInChildren<UILabel>(true, lbls);
        if (selfLbl != null)
        {
            lbls.Add(selfLbl);
        }
        SetEmpty(lbls.ToArray());
    }

    [ContextMenu("Recover")]
    void Recover()
    {
        if (fontForRecover != null)
        {
            for (int i = 0; i < mLabelList.Count; i++)
            {
                if (mLabelList[i] != null)
                {
                    mLabelList[i].bitmapFont = fontForRecover;
                }
            }
            // The list is emptied after restoring, so a second Recover does nothing until Replace
            // collects labels again.
            mLabelList.Clear();
        }
    }
}
