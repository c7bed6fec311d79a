/*
 * Fills one ranking row from a WonderfulAct rank entry: rank number, description, holder name, and
 * a rebuilt grid of reward icons.
 */
using UnityEngine;

public class RankItemPre : MonoBehaviour
{
    public UILabel mNum;
    public UILabel leftLab;
    public UILabel rightLab;
    public UIGrid rewardGrid;
    public GameObject rewardPre;

    public void SetData(WonderfulAct.sRankInfo rankInfoList)
    {
        leftLab.text = rankInfoList.strRankDesc;
        mNum.text = rankInfoList.nRankNum.ToString();
        // An empty name shows a placeholder caption and moves the label left, from x 350 to x 300.
        if(rankInfoList.strRankName != string.Empty)
        {
            rightLab.transform.localPosition = new Vector3(350, -3, 0);
            rightLab.text = rankInfoList.strRankName;
        }
        else
        {
            rightLab.transform.localPosition = new Vector3(300, -3, 0);
            rightLab.text = "暂无";
        }

        // Existing icons are removed first, so a reused row shows only this entry's rewards.
        // Reposition then lays out the new ones.
        NGUITools.DestroyChildren(rewardGrid.transform);
        for (int i = 0; i < rankInfoList.awardlist.Count; i++)
        {
            GameObject pre = GameObject.Instantiate(rewardPre) as GameObject;
            pre.transform.parent = rewardGrid.transform;
            pre.transform.localScale = Vector3.one;
            RewardItem item = pre.GetComponent<RewardItem>();
            item.AutoSetData(rankInfoList.awardlist[i].nItemId, rankInfoList.awardlist[i].nCount.ToString(), rankInfoList.awardlist[i].nBind == 1);
            
        }
        rewardGrid.Reposition();
    }
}
