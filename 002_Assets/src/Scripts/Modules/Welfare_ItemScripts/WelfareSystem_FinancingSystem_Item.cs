/*
 * Shows one fund reward row and passes its claim click to the owning panel. Init stores the row's
 * index and panel, then fills the labels and the claim state from a sFundAwardsList entry. If the
 * same entry is bound again, the row is only shown again and its labels are left as they were. A
 * click goes to the panel's Btn_AwardGetClick only while strBtn is "E".
 */
using UnityEngine;

public class WelfareSystem_FinancingSystem_Item : MonoBehaviour
{
    public GameObject Btn_GetAward;
    public UISprite AwardMark;
    public UILabel NumLabel;
    public UILabel tiaojianLabel;
    public FuLiPackageMsg.sFundAwardsList Datatemp;

    private int index;
    private WelfareSystem_FinancingSystem FinancingSystem;

    public void Init(FuLiPackageMsg.sFundAwardsList Datatemp, int index, WelfareSystem_FinancingSystem FinancingSystem)
    {
        // Index and owner are set before the same-entry check, so a reused row still claims with
        // its latest index.
        this.index = index;
        this.FinancingSystem = FinancingSystem;

        // Same entry as the last bind: skip rebuilding the labels and only make the row visible.
        if (this.Datatemp == Datatemp)
        {
            ActiveStateUpdate(true);
            return;
        }
        this.Datatemp = Datatemp;

        Initing();
    }

    private void Initing()
    {
        ActiveStateUpdate(true);
        // Zero is handled on its own because the "#,###" format gives an empty string for 0; for
        // example, 1234567 shows as "1,234,567".
        NumLabel.text = Datatemp.nNum == 0 ? "0" : Datatemp.nNum.ToString("#,###");
        // A nonzero nRebornLevel wins, and nLevel is shown only when nRebornLevel is zero.
        if (Datatemp.nRebornLevel == 0)
        {
            tiaojianLabel.text = "达到" + Datatemp.nLevel + "级";
        }
        else
        {
            tiaojianLabel.text = "达到" + Datatemp.nRebornLevel + "转";
        }

        // "E" shows the claim button. Any other value shows the mark instead, whose sprite changes
        // only for "D" or "O", so other values keep the last sprite.
        if (Datatemp.strBtn == "E")
        {
            Btn_GetAward.SetActive(true);
            AwardMark.gameObject.SetActive(false);
        }
        else
        {
            Btn_GetAward.SetActive(false);
            AwardMark.gameObject.SetActive(true);
            if (Datatemp.strBtn == "D")
            {
                AwardMark.spriteName = "icon_incomplete";
            }
            else if (Datatemp.strBtn == "O")
            {
                AwardMark.spriteName = "icon_complete";
            }
        }
    }

    public void ActiveStateUpdate(bool state)
    {

        gameObject.SetActive(state);
    }



    /// <summary>
    /// strBtn is checked again so the click reaches the panel only in state "E".
    /// </summary>
    public void BtnAwardGetClick()
    {
        if (Datatemp.strBtn == "E")
        {
            FinancingSystem.Btn_AwardGetClick(index);
        }
    }
}
