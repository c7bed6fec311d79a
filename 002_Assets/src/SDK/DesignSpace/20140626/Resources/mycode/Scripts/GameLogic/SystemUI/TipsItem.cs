/*
 * Describes one row of the item tip as built by ItemTipPanel.SetDesp. Its type decides which
 * fields are filled: labels for text, a sprite for separators, or lists for stones and upgrade
 * marks. Rows start as Normal.
 */
using UnityEngine;
using System.Collections.Generic;


public class TipsItem {

    

    public enum TipsType {
        Need,
        Normal,
        UpgradeCount,
        Stone,
        Separated
    }

    public UILabel mDesp;
    public UILabel mDesp1;
    public UISprite mSeparatedSprite;
    public List<Transform> mStoneItemList;
    public List<UISprite> mUpgradeCountList;
    public TipsType mTipsType = TipsType.Normal;

	public TipsItem()
	{
        
	}
}
