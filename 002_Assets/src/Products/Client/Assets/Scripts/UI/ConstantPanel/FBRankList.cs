/*
 * Fills one ranking row from mPlayName, mIntegral and mRank, which the caller assigns before
 * calling SetData. Ranks 1, 2 and 3 wrap all three labels in a rank-specific colour tag; any other
 * rank shows plain text.
 */
using UnityEngine;

public class FBRankList : MonoBehaviour {

    public UILabel mPlayerNameLab;
    public UILabel mIntegralLab;
    public UILabel mRankLab;


    [HideInInspector]
    public string mPlayName;
    [HideInInspector]
    public int mIntegral;
    [HideInInspector]
    public int mRank;

    public void SetData()
    {
        // Zero, negative or higher ranks fall through to the plain branch.
        if (mRank == 1)
        {
            mPlayerNameLab.text = "[ff0000]" + mPlayName + "[-]";
            mIntegralLab.text = "[ff0000]" + mIntegral.ToString() + "[-]";
            mRankLab.text = "[ff0000]" + mRank.ToString() + "[-]";
        }
        else if (mRank == 2)
        {
            mPlayerNameLab.text = "[f100ff]" + mPlayName + "[-]";
            mIntegralLab.text = "[f100ff]" + mIntegral.ToString() + "[-]";
            mRankLab.text = "[f100ff]" + mRank.ToString() + "[-]";
        }
        else if (mRank == 3)
        {
            mPlayerNameLab.text = "[00b1ff]" + mPlayName + "[-]";
            mIntegralLab.text = "[00b1ff]" + mIntegral.ToString() + "[-]";
            mRankLab.text = "[00b1ff]" + mRank.ToString() + "[-]";
        }
        else
        {
            mPlayerNameLab.text = mPlayName;
            mIntegralLab.text = mIntegral.ToString();
            mRankLab.text = mRank.ToString();
        }
    }
}
