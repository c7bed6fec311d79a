/*
 * Shows one level reward row. Init records the index and owning panel, then InitIng fills reward
 * slots from listItem, hides the unused slots, labels the level or reborn requirement, and picks
 * the claim button or a status mark from strBtn. Binding the same entry again only shows the row
 * again. Clicks call the panel's GetAward with the stored index while strBtn is "E".
 */
using UnityEngine;

public class WelfareSystem_LevelAwardSystem_Item : MonoBehaviour
{
    public NormalItemStruct[] Items;
    public UILabel CheckDayLabel;
    public GameObject BtnGetAward;
    public UISprite GetAwardMark;
    private FuLiPackageMsg.sLevelFuLiList Datatemp;
    private int index;
    private WelfareSystem_LevelAwardSystem LevelAwardSystem;

    public void Init(FuLiPackageMsg.sLevelFuLiList Datatemp, int index, WelfareSystem_LevelAwardSystem LevelAwardSystem)
    {
        this.index = index;
        this.LevelAwardSystem = LevelAwardSystem;
        // When the entry is unchanged, slots and labels keep their last content.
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
        // listItem.Count must not exceed Items.Length, or Items[i] throws
        // IndexOutOfRangeException.
        for (int i = 0; i < Datatemp.listItem.Count; i++)
        {
            Items[i].init(Datatemp.listItem[i].nId, Datatemp.listItem[i].nNum, null, true);
            // A bBind of 1 turns on the slot's lock overlay; any other value hides it.
            Items[i].Lock.SetActive(Datatemp.listItem[i].bBind == 1);
        }

        // Slots past the list are hidden, e.g. 2 entries in 4 slots hides slots 2 and 3.
        for (int i = Datatemp.listItem.Count; i < Items.Length; i++)
        {
            Items[i].ItemActiveStatusUpdate(false);
        }
        // A nonzero nRebornLevel wins over nLevel.
        if (Datatemp.nRebornLevel == 0)
        {
            CheckDayLabel.text = Datatemp.nLevel + "级";
        }
        else
        {
            CheckDayLabel.text = Datatemp.nRebornLevel + "转";
        }

        // Only "D" and "O" set a mark sprite; other non-"E" values keep the previous sprite.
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
    /// The strBtn check keeps GetAward from being called unless the row is claimable.
    /// </summary>
    public void BtnAwardGetClick()
    {
        if (Datatemp.strBtn == "E")
        {
            LevelAwardSystem.GetAward(index);
        }
    }
}
