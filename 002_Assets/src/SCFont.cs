/*
 * At Start, points each non-null label in mLabelList at Global.ShouChongFont.
 */
using System.Collections.Generic;
using UnityEngine;

public class SCFont : MonoBehaviour
{
	public List<UILabel> mLabelList;
	void Start () {
		if (mLabelList.Count > 0)
		{
			foreach (UILabel lbl in mLabelList)
			{
				if (lbl != null && lbl.bitmapFont != Global.ShouChongFont)
				{
					lbl.bitmapFont = Global.ShouChongFont;
				}
			}
		}
	}
}
