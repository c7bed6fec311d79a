/*
 * Shows one acquisition path's name in Title and, when its go button is clicked, passes the stored
 * StrengthenSystemData back to the shenqiGetpathPanel given to init.
 */
using UnityEngine;

public class ShenqiSystem_JiejingGetpathItem : MonoBehaviour
{
    private shenqiGetpathPanel shenqigetpathpanel;
    public UILabel Title;
    private StrengthenSystemData data;

    public void init(StrengthenSystemData data, shenqiGetpathPanel shenqigetpathpanel)
    {
        this.data = data;
        this.shenqigetpathpanel = shenqigetpathpanel;
        Title.text = data.PathName;
    }

    public void Btn_GoClick()
    {
        shenqigetpathpanel.Btn_GoClick(data);
    }
}
