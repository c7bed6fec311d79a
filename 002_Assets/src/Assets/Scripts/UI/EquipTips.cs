/*
 * Shows the tip string passed as the open parameter in a label, then closes the equiptipspanel
 * window through UIManager after 30 seconds.
 */
using UnityEngine;
using ZalvaNo;

public class EquipTips : AFUI
{
    public UILabel EquipTipLabel;

    public override void AFUIInit(object param)
    {
        ShowEquipTips(param);
    }

    public void ShowEquipTips(object msg)
    {
        string EquipTip = (string)msg;

        EquipTipLabel.text = EquipTip;

        Invoke("CloseShowEquipTips", 30);

    }

    public void CloseShowEquipTips()
    {
        UIManager.GetInstance().Close("equiptipspanel");
    }
}
