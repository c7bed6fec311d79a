/*
 * At Start, sets every non-null label in mLabelList to Global.QiangHuaFont, skipping labels that
 * already use it.
 */
using System.Collections.Generic;
using UnityEngine;

public class QiangHuaFont : MonoBehaviour
{
    public List<UILabel> mLabelList;
	// Use this for initialization
	void Start ()
    {
        if (mLabelList.Count > 0)
        {
            foreach (UILabel lbl in mLabelList)
            {
                if (lbl != null && lbl.bitmapFont != Global.QiangHuaFont)
                {
                    lbl.bitmapFont = Global.QiangHuaFont;
                }
            }
        }
	}
}
