/*
 * Draws a row of star sprites, max in total, with the first star of them lit. Set stores star, max
 * and limit, then builds and shows the stars the same way as the level box: it clones the first
 * sample as needed, shows exactly max, and hides any extras. GetStarState reports a condition on
 * the stored values and changes nothing, so it reflects whatever Set stored last.
 */
using System.Collections.Generic;
using UnityEngine;

public class StrengthenStar : MonoBehaviour{
    public Transform m_starRoot;
    public UIGrid m_grid;
    public List<UISprite> m_stars = new List<UISprite>();

    [HideInInspector]
    public int Star;
    [HideInInspector]
    public int Max;
    [HideInInspector]
    public int Limit;

    #region public function
    public void Set(int star, int max,int limit) {
        Star = star;
        Max = max;
        Limit = limit;

        CreateStar(max);
        SetStar();
    }

    public bool GetStarState() {
        bool showStar = false;
        // True only when every shown star is lit and Max is below Limit; for example star 5, max
        // 5, limit 10 gives true, while limit 5 gives false.
        if (Star == Max && Max < Limit)
        {
            showStar = true;
        }

        return showStar;
    }
    #endregion

    #region private function
    /// <summary>
    /// 创建星星数量
    /// </summary>
    /// <param name="num">星星 数量</param>
    private void CreateStar(int num) {
        //创建图标
        if (m_stars.Count > 0)
        {
            int count = m_stars.Count;
            // A negative difference, when max is below the current count, skips cloning, and the
            // extra stars are only hidden.
            int needCount = num - count;

            //多人次打开时，需要创建图标
            for (int i = 0; i < needCount; i++)
            {
                GameObject go = Instantiate(m_stars[0].gameObject) as GameObject;
                go.name = "Star" + (count + i);
                go.transform.SetParent(m_starRoot);
                // The clone keeps its world scale after SetParent, so the local scale is reset to
                // one.
                go.transform.localScale = Vector3.one;

                m_stars.Add(go.GetComponent<UISprite>());
            }

            //是否显示
            for (int i = 0; i < m_stars.Count; i++) {
                if (i < num)
                {
                    if (!m_stars[i].gameObject.activeSelf) {
                        m_stars[i].gameObject.SetActive(true);
                    }
                }
                else {
                    if (m_stars[i].gameObject.activeSelf) {
                        // Hiding rather than destroying keeps the clones for later calls with a
                        // larger max.
                        m_stars[i].gameObject.SetActive(false);
                    }
                }
            }

            m_grid.Reposition();
        }
        else {
            // With an empty list nothing is cloned, and SetStar also does nothing.
            Debug.LogError("No Star sample!!!");
        }
    }

    /// <summary>
    /// 设置状态
    /// </summary>
    private void SetStar() {
        if (m_stars.Count > 0)
        {
            // Loops to Max, so Star values above Max light every shown star; the first Star stars
            // use the on sprite and the rest use the off sprite.
            for (int i = 0; i < Max; i++)
            {
                if (i < Star)
                {
                    m_stars[i].spriteName = "dz_star_on";
                }
                else
                {
                    m_stars[i].spriteName = "dz_star_off";
                }
            }
        }
    } 
    #endregion
}
