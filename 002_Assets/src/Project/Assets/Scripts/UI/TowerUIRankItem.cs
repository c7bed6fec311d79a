/*
 * Fills one row of the tower rank list with the rank, the area-adjusted name, the power and the
 * layer.
 */
using UnityEngine;
using ZalvaNo;
public class TowerUIRankItem : MonoBehaviour
{
    public UILabel m_rank;
    public UILabel m_name;
    public UILabel m_power;
    public UILabel m_layer;

    public void SetData(int rank, string name,int power, int layer)
    {
        // Ranks above 100 show 榜外 instead of a number.
        m_rank.text = rank <= 100 ? rank.ToString() : "榜外";
        m_name.text = Global.ChangeAreaNumber(name);
        m_power.text = power.ToString();
        m_layer.text = string.Format("第{0}层", layer);
    }
}
