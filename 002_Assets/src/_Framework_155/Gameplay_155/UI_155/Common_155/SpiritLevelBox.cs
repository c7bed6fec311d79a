/*
 * Shows a level as a row of star sprites plus a "level/max" label. Set stores the two values,
 * makes sure there are at least max stars by cloning the first sample, and shows exactly max of
 * them. It then switches the first level stars to the on sprite and the rest to the off sprite.
 */
using System.Collections.Generic;
using UnityEngine;

public class SpiritLevelBox : MonoBehaviour
{
    public UILabel m_lbl_level;
    public Transform m_starRoot;
    public UIGrid m_grid;
    public List<UISprite> m_stars = new List<UISprite>();

    [HideInInspector]
    public int Level;
    [HideInInspector]
    public int Max;

    #region public function
    public void Set(int level, int max)
    {
        Level = level;
        Max = max;

        CreateStar(max);
        SetLevel();

        m_lbl_level.text = Level + "/" + Max;
    }
    #endregion

    #region private function
    /// <summary>
    /// 创建星星数量
    /// </summary>
    /// <param name="num">星星 数量</param>
    private void CreateStar(int num)
    {
        //创建图标
        if (m_stars.Count > 0)
        {
            int count = m_stars.Count;
            // With 3 stars and max 5, needCount is 2, so clones named Star3 and Star4 are made; if
            // max is smaller, this is negative and the loop is skipped.
            int needCount = num - count;

            //多人次打开时，需要创建图标
            for (int i = 0; i < needCount; i++)
            {
                GameObject go = Instantiate(m_stars[0].gameObject) as GameObject;
                go.name = "Star" + (count + i);
                // SetParent keeps the world scale by default, so the local scale is reset to match
                // the siblings.
                go.transform.SetParent(m_starRoot);
                go.transform.localScale = Vector3.one;

                m_stars.Add(go.GetComponent<UISprite>());
            }

            //是否显示
            for (int i = 0; i < m_stars.Count; i++)
            {
                // Stars past max are hidden instead of destroyed, so a later call with a bigger
                // max reuses them.
                if (i < num)
                {
                    if (!m_stars[i].gameObject.activeSelf)
                    {
                        m_stars[i].gameObject.SetActive(true);
                    }
                }
                else {
                    if (m_stars[i].gameObject.activeSelf)
                    {
                        m_stars[i].gameObject.SetActive(false);
                    }
                }
            }

            m_grid.Reposition();
        }
        else
        {
            // With no sample to clone, no stars are built; SetLevel then does nothing, but the
            // label is still written.
            Debug.LogError("No Star sample!!!");
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    private void SetLevel()
    {
        if (m_stars.Count > 0)
        {
            // Runs up to Max, so a level above Max just turns every shown star on.
            for (int i = 0; i < Max; i++)
            {
                if (i < Level)
                {
                    m_stars[i].spriteName = "dz_jl_on";
                }
                else
                {
                    m_stars[i].spriteName = "dz_jl_off";
                }
            }
        }
    }
    #endregion
}
