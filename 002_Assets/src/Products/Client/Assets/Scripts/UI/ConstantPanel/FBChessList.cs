/*
 * Writes a name and reward-ratio string into this row's two labels.
 */
using UnityEngine;

public class FBChessList : MonoBehaviour {

    public UILabel mChessName;
    public UILabel mRewardRatio;

    public void SetData(string name, string rewardRatio)
    {
        mChessName.text = name;
        mRewardRatio.text = rewardRatio;

    }
}
