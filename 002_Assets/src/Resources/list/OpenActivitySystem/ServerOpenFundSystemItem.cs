/*
 * Shows one row of the server-open fund reward list: its first reward item, the day count and a
 * claim button whose state follows a one-letter code. The row keeps its index and owning panel so
 * a click can be forwarded.
 */
using UnityEngine;

public class ServerOpenFundSystemItem : MonoBehaviour
{
    public UILabel CurDayLabel;
    public RewardItem Item;
    public UISprite Btn_GetSprite;
    public UILabel Btn_GetLabel;
    public UIButton Btn_Get;
    public GameObject GetMark;
    OpenServerFundation.sLimitRewardsList Datetemp;
    int CurIndex;
    ServerOpenFundSystem serveropenfundsystem;

    public void Init(int index, OpenServerFundation.sLimitRewardsList Datetemp, ServerOpenFundSystem serveropenfundsystem)
    {
        CurIndex = index;
        this.serveropenfundsystem = serveropenfundsystem;
        // The comparison is by reference. The same data object skips the refresh, while a new
        // object with equal contents refreshes. The index and owner are updated in both cases.
        if ((object)this.Datetemp == (object)Datetemp)
        {
            return;
        }

        this.Datetemp = Datetemp;
        StartInit();
        gameObject.SetActive(true);
    }

    void StartInit()
    {
        // Only the first reward in the list is shown; its bind flag is true when bBind is 1.
        Item.AutoSetData(Datetemp.listItem[0].nId, Datetemp.listItem[0].nNum + "", Datetemp.listItem[0].bBind == 1);
        CurDayLabel.text = Datetemp.accu_days + "";
        // "E" makes the button claimable, "D" greys it out and disables it, and "O" hides it in
        // favour of the claimed mark. Any other code leaves the widgets as they were.
        switch (Datetemp.strBtn)
        {
            case "E":
                {
                    Btn_GetSprite.gameObject.SetActive(true);
                    Btn_GetSprite.color = Color.white;
                    GetMark.SetActive(false);
                    Btn_Get.enabled = true;
                    Btn_GetLabel.text = "领取";
                }
                break;
            case "D":
                {
                    Btn_GetSprite.gameObject.SetActive(true);
                    GetMark.SetActive(false);
                    Btn_Get.enabled = false;
                    Btn_GetSprite.color = Color.black;
                    Btn_GetLabel.text = "未达成";
                }
                break;
            case "O":
                {
                    GetMark.SetActive(true);
                    Btn_GetSprite.gameObject.SetActive(false);
                }
                break;

        }

    }

    public void Btn_GetClick()
    {
        if (serveropenfundsystem != null)
        {
            // The row index goes back to the owner, which decides what to claim.
            serveropenfundsystem.ItemAwardGetClick(CurIndex);
        }
    }
}
