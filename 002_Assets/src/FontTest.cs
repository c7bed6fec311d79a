/*
 * Points sets of labels at fonts held globally at runtime: mLabelList gets Global.mFont14 and
 * mZDLLabel gets Global.ZDLFont. This happens once in Start and again when the font message
 * arrives. Two editor context-menu commands clear matching fonts while collecting those labels,
 * then restore them from fontForRecover.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

public class FontTest : MonoBehaviour {
	public UIFont fontForRecover;
	public List<UILabel> mLabelList = new List<UILabel>();
	public List<UILabel> mZDLLabel = new List<UILabel>();
	void Awake()
	{
		MsgDispatch.AddListener ((uint)ENUM_REQUEST_ID.REQUEST_ID_DONT_LOAD_FONT, DontLoadDown);
	}
	// Use this for initialization
	void Start () {
		// Null entries are skipped, and a label already using the target font is left untouched.
		if ( mLabelList.Count > 0 ) {
			foreach ( UILabel lbl in mLabelList ) {
				if ( lbl != null && lbl.bitmapFont != Global.mFont14 ) {
					lbl.bitmapFont = Global.mFont14;
				}
			}
		}
		if ( mZDLLabel.Count > 0 ) {
			foreach ( UILabel lbl in mZDLLabel ) {
				if ( lbl != null && lbl.bitmapFont != Global.ZDLFont ) {
					lbl.bitmapFont = Global.ZDLFont;
				}
			}
		}

		//替换的字体不显示时用以下语句还原
		if ( Global.mFont14 != null && fontForRecover == null )
            fontForRecover = Global.mFont14;
	}

    void DontLoadDown(object param)
    {
        fontForRecover = Global.mFont14;
        if (mLabelList.Count > 0)
        {
            foreach (UILabel lbl in mLabelList)
            {
                if (lbl != null && lbl.bitmapFont != Global.mFont14)
                {
                    lbl.bitmapFont = Global.mFont14;
                }
            }
        }
        if (mZDLLabel.Count > 0)
        {
            foreach (UILabel lbl in mZDLLabel)
            {
                if (lbl != null && lbl.bitmapFont != Global.ZDLFont)
                {
                    lbl.bitmapFont = Global.ZDLFont;
                }
            }
        }
    }

	void SetEmpty( UILabel[] lbls )
	{
		if ( lbls != null ) {
			for (int i = 0; i < lbls.Length; i++) {
				if ( lbls[i] != null && lbls[i].bitmapFont != null
				    && lbls[i].bitmapFont.name == "A750-14" ) {
					lbls[i].bitmapFont = null;
					if ( !mLabelList.Contains (lbls[i]) ) {
						mLabelList.Add (lbls[i]);
					}
				}
			}
		}
	}

	[ContextMenu ("Replace")]
	void Replace()
	{
		UILabel selfLbl = GetComponent<UILabel>();
		List<UILabel> lbls = new List<UILabel>();
		// GetComponentsInChildren includes inactive children and the object's own label, so the
		// self label can appear twice; SetEmpty's Contains check absorbs the duplicate.
		GetComponentsInChildren<UILabel> (true, lbls);
		if ( selfLbl != null ) {
			lbls.Add (selfLbl);
		}
		SetEmpty (lbls.ToArray());
	}

	[ContextMenu ("Recover")]
	void Recover()
	{
		// Restores every non-null collected label to fontForRecover and keeps the list; nothing
		// happens while fontForRecover is unset.
		if ( fontForRecover != null ) {
			for (int i = 0; i < mLabelList.Count; i++) {
				if ( mLabelList[i] != null ) {
					mLabelList[i].bitmapFont = fontForRecover;
				}
			}
		}
	}
}
