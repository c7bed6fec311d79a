/*
 * Shows one cumulative sign-in reward row. Init stores the index and owning panel and, for a new
 * sLimitAwardsList entry, InitIng fills the reward slots, hides the unused ones, writes the day
 * count and picks the claim button or a status mark. Binding the same entry again only shows the
 * row again. A click calls the panel's GetAward with the index only in state "E".
 */
using UnityEngine;

public class WelfareSystem_MouthcheckSystem_Item : MonoBehaviour
{
    public NormalItemStruct[] Items;
    public UILabel CheckDayLabel;
    public GameObject BtnGetAward;
    public UISprite GetAwardMark;
    private FuLiPackageMsg.sLimitAwardsList Datatemp;
    private int index;
    private WelfareSystem_MouthcheckSystem MouthcheckSystem;

    public void Init(FuLiPackageMsg.sLimitAwardsList Datatemp, int index, WelfareSystem_MouthcheckSystem MouthcheckSystem)
    {
        this.index = index;
        this.MouthcheckSystem = MouthcheckSystem;

        // Same entry: only visibility is restored, and slots keep their old content.
        if (this.Datatemp == Datatemp)
        {
            ActiveStateUpdate(true);
            return;
        }

        this.Datatemp = Datatemp;

        InitIng();
    }

    private void InitIng()
    {
        ActiveStateUpdate(true);
        // listItem.Count must not exceed Items.Length, or indexing Items throws.
        for (int i = 0; i < Datatemp.listItem.Count; i++)
        {
            Items[i].init(Datatemp.listItem[i].nId, Datatemp.listItem[i].nNum, null, true);
            // A bBind of 1 shows the lock overlay.
            Items[i].Lock.SetActive(Datatemp.listItem[i].bBind == 1);
        }

        // Hides the slots that no reward fills.
        for (int i = Datatemp.listItem.Count; i < Items.Length; i++)
        {
            Items[i].ItemActiveStatusUpdate(false);
        }
        // nCount is the number of days placed inside the fixed sign-in text.
        CheckDayLabel.text = "累计签到" + Datatemp.nCount + "天";
        // "E" shows the claim button; "D" and "O" choose the mark sprite, and other values keep
        // the old sprite.
        if (Datatemp.strBtn == "E")
        {
            BtnGetAward.SetActive(true);
            GetAwardMark.gameObject.SetActive(false);
        }
        else
        {
            BtnGetAward.SetActive(false);
            GetAwardMark.gameObject.SetActive(true);
            if (Datatemp.strBtn == "D")
            {
                GetAwardMark.spriteName = "icon_incomplete";
            }
            else if (Datatemp.strBtn == "O")
            {
                GetAwardMark.spriteName = "icon_complete";
            }
        }
    }

    public void ActiveStateUpdate(bool state)
    {

        gameObject.SetActive(state);
    }




    /// <summary>
    /// The click only claims when strBtn is "E".
    /// </summary>
    public void BtnAwardGetClick()
    {
        if (Datatemp.strBtn == "E")
        {
            MouthcheckSystem.GetAward(index);
        }
    }
}
