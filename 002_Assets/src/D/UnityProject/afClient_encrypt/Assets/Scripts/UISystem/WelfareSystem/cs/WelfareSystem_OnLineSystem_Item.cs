/*
 * Shows one online-time reward row. Init takes a reward entry and its index from
 * WelfareSystem_OnLineSystem, then fills the item icon, bind lock, minutes label and claim
 * controls. The claim button passes that index back to the system's AwardGet. The row keeps the
 * last entry it was given.
 */
using UnityEngine;
using ZalvaNo;

public class WelfareSystem_OnLineSystem_Item : MonoBehaviour
{
    public NormalItemStruct item;
    public GameObject Btn_AwardGet;
    public UISprite AwardMark;
    public UILabel OnLineTimeLabel;
    public UISprite Slider;

    public FuLiPackageMsg.sOnLineAwardsList Datatemp = null;
    private int index;
    private WelfareSystem_OnLineSystem OnLineSystem;


    public void Init(FuLiPackageMsg.sOnLineAwardsList Datatemp, int index, WelfareSystem_OnLineSystem OnLineSystem)
    {
        this.index = index;
        this.OnLineSystem = OnLineSystem;
        // This is a reference comparison. The same entry object only reactivates the row. Any
        // other object, including on the first call when the field is still null, is stored and
        // redrawn.
        if (this.Datatemp == Datatemp)
        {
            ActiveStateUpdate(true);
        }
        else
        {
            this.Datatemp = Datatemp;
            Initing();
        }
    }
    void Initing()
    {
        ActiveStateUpdate(true);
        // Only the first reward in listItem is shown, so the entry needs at least one item.
        item.init(Datatemp.listItem[0].nId, Datatemp.listItem[0].nNum, null, true);
        item.Lock.SetActive(Datatemp.listItem[0].bBind == 1);
        OnLineTimeLabel.text = "在线" + Datatemp.nTime + "分钟";
        // strBtn picks the controls. E shows the claim button. D and O hide it and show the
        // incomplete or complete mark. Any other code shows the mark with its current sprite.
        switch (Datatemp.strBtn)
        {
            case "E":
                {
                    Btn_AwardGet.SetActive(true);
                    AwardMark.gameObject.SetActive(false);
                    break;
                }
            case "D":
                {
                    Btn_AwardGet.SetActive(false);
                    AwardMark.gameObject.SetActive(true);
                    AwardMark.spriteName = "icon_incomplete";
                    break;
                }
            case "O":
                {
                    Btn_AwardGet.SetActive(false);
                    AwardMark.gameObject.SetActive(true);
                    AwardMark.spriteName = "icon_complete";
                    break;
                }
            default:
                {
                    Btn_AwardGet.SetActive(false);
                    AwardMark.gameObject.SetActive(true);
                    break;
                }
        }
    }
    public void ActiveStateUpdate(bool state)
    {
        gameObject.SetActive(state);
    }
    //按钮事件
    public void Btn_AwardGetClick()
    {
        // A click claims only while strBtn is E, the state in which the button is shown.
        if (Datatemp.strBtn == "E")
        {
            OnLineSystem.AwardGet(index);
        }
    }

}
