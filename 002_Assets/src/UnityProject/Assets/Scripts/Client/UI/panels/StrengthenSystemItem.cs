/*
 * Shows one guide entry as a row, with its PathName as the title and Level stars lit. Its go
 * button forwards the stored entry to StrengthenSystem.Btn_GOClick.
 */
using UnityEngine;

public class StrengthenSystemItem : MonoBehaviour
{
    public UILabel TitleLabel;
    public UISprite[] Xings;
    public UILabel BtnLabel;

    private StrengthenSystem strengthensystem;
    private StrengthenSystemData Datatemp;

    public void Init(StrengthenSystem strengthensystem, StrengthenSystemData Datatemp)
    {
        this.strengthensystem = strengthensystem;
        // If given the same entry object again, the row only reactivates and skips redrawing.
        if (this.Datatemp == Datatemp)
        {
            ActiveStateUpdate(true);
            return;
        }

        this.Datatemp = Datatemp;
        Init();
    }

    private void Init()
    {
        ActiveStateUpdate(true);

        TitleLabel.text = Datatemp.PathName;

        // Level must not exceed Xings.Length. For example, Level 3 with 5 stars lights stars 0–2
        // and turns stars 3–4 off.
        for (int i = 0; i < Datatemp.Level; i++)
        {
            Xings[i].spriteName = "star_on_1";
        }
        for (int i = Datatemp.Level; i < Xings.Length; i++)
        {
            Xings[i].spriteName = "star_off_1";
        }

        BtnLabel.text = "前往";
    }

    public void Btn_GOClick()
    {
        strengthensystem.Btn_GOClick(Datatemp);
    }

    /// <summary>
    /// 用于刷新自己的显示和隐藏状态
    /// </summary>
    public void ActiveStateUpdate(bool state)
    {
        this.gameObject.SetActive(state);
    }
}
