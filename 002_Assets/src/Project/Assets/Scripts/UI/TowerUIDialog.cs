using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The tower panel's dialog: the sweep (the floor swept to and its rewards) or the ranking (the player's rank,
/// floor, and the ranked players page by page; a scroll to the end asks for the next page).
/// </summary>
public class TowerUIDialog : MonoBehaviour
{
    public GameObject m_obj_wipeContent;
    public GameObject m_obj_rankContent;
    public UILabel m_lbl_wipeLayer;
    public UILabel m_lbl_rank;
    public UILabel m_lbl_rankList;
    public CommonItemPro m_prefab_item;
    public Transform m_rewardRoot;
    public int Page;
    private List<CommonItemPro> m_rewards;
    private List<TongTianTa.sRankList> m_ranks = new List<TongTianTa.sRankList>();

    public void InitWipeData(int layer, List<TongTianTa.sItemList> rewards)
    {
        Show(m_obj_wipeContent);
        m_lbl_wipeLayer.text = string.Format("扫荡至第{0}层", layer);
        UIUtils.SetUIItemList(m_rewardRoot, m_prefab_item, rewards, ref m_rewards, (data, item, index) =>
        {
            item.SetItem(data.nId, false);
            item.SetNum(data.nNum);
        }, null, true);
    }

    public void InitRankData(int rank, int layer, List<TongTianTa.sRankList> firstPage)
    {
        Show(m_obj_rankContent);
        m_lbl_rank.text = string.Format("我的排名：{0}  第{1}层", rank > 0 ? rank.ToString() : "未上榜", layer);
        m_ranks.Clear();
        Page = 1;
        AddRankData(1, firstPage);
    }

    public void AddRankData(int page, List<TongTianTa.sRankList> ranks)
    {
        Page = page;
        m_ranks.AddRange(ranks);
        System.Text.StringBuilder sb = new System.Text.StringBuilder();
        for (int i = 0; i < m_ranks.Count; i++)
        {
            sb.Append(i + 1).Append(". ").Append(m_ranks[i].strName).Append('\n');
        }
        m_lbl_rankList.text = sb.ToString();
    }

    /// <summary>The ranking's scroll reached its end: the next page.</summary>
    public void OnRankScrollEnd()
    {
        TowerSystem.Req_RankInfo(Page + 1);
    }

    private void Show(GameObject content)
    {
        gameObject.SetActive(true);
        m_obj_wipeContent.SetActive(content == m_obj_wipeContent);
        m_obj_rankContent.SetActive(content == m_obj_rankContent);
    }
}
