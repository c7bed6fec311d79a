/*
 * Shows one activity row with its title, coloured progress, the points it gives and an icon that
 * is loaded asynchronously. Its go button either opens the related window or sends a fly-to
 * request, depending on the join type.
 */
using UnityEngine;
using DG.Tweening;

public class WelfareSystem_ActivityValueSystem_Item : MonoBehaviour {
    public UITexture ico;
    public GameObject Loading;
	public UILabel TitleLabel;
    public UILabel ProgressLabel;
    public Vector3 ProgressLabelInitPostion;
    public UILabel ActivityValueCanGetLabel;
    public GameObject Btn_GO;
    public GameObject FinishMark;

    FuLiPackageMsg.sActivityInfo datatemp;

    /// <summary>
    /// Rebinding to the same data is skipped, so a refresh with unchanged entries does not reload
    /// the icon.
    /// </summary>
    public void Init(FuLiPackageMsg.sActivityInfo datatemp)
    {
        if (this.datatemp == datatemp)
            return;
        else
        {
            this.datatemp = datatemp;
            StartInit();
        }
    }

    void StartInit()
    {
        WaitLoading();
        TitleLabel.text = datatemp.strName;
        // Uses NGUI colour tags: the current count is red while it is below the required count,
        // and white once it is complete.
        string color = "[ffffff]";
        if(datatemp.nHaveCount < datatemp.nNeedCount)
        {
            Btn_GO.SetActive(true);
            FinishMark.SetActive(false);
            color = "[ff0000]";
        }
        else
        {
            Btn_GO.SetActive(false);
            FinishMark.SetActive(true);
        }
        ProgressLabel.text = color + datatemp.nHaveCount + "[ffffff]" + "/" + datatemp.nNeedCount;
        ActivityValueCanGetLabel.text = "活跃: " + datatemp.nGivePoint;
        // Puts the progress label just after the title by offsetting the stored start position by
        // the title's current width.
        ProgressLabel.transform.localPosition = new Vector3(ProgressLabelInitPostion.x + TitleLabel.width, ProgressLabelInitPostion.y, ProgressLabelInitPostion.z);
        string filename = "data/ActivityValue/" + datatemp.strIconId + ".png";
        Global.netload.LoadData(filename, LoadDone);
    }

    /// <summary>
    /// The icon is shown and the spinner hidden only when both the bytes and the decoded texture
    /// are non-null; otherwise the spinner stays visible.
    /// </summary>
    void LoadDone(object retValue, object param)
    {
        byte[] www = (byte[])retValue;
        if (www != null)
        {
            Texture2D jpg = Global.byte2texture(www);
            if (jpg != null)
            {
                ico.mainTexture = jpg;
                Loading.SetActive(false);
                jpg = null;
            }
            www = null;
        }
    }

    void WaitLoading()
    {
        ico.mainTexture = null;
        Loading.SetActive(true);
    }
    public void Btn_GOClick()
    {
        switch (datatemp.nJoinType)
        {
            // Join type 1 opens a window chosen by the main title. For "BOSS" the small title must
            // parse as an integer, and for the other titles only an empty script or
            // "menu_shenqisystem" opens a window.
            case 1:
                if (datatemp.strMainTitle == "商城")
                {
                    Global.mInterClient.VcoinShopList();
                }
                else if (datatemp.strMainTitle == "BOSS")
                {
       
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.strMainTitle, null, int.Parse(datatemp.strSmallTitle)));
                }
                else
                {
                    if (datatemp.strScript == string.Empty)
                    {
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.strMainTitle, datatemp.strSmallTitle, datatemp.strSmallTitle));
                    }
                    else if (datatemp.strScript == "menu_shenqisystem")
                    {
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.strMainTitle, datatemp.strSmallTitle, datatemp.strSmallTitle, datatemp.strScript));
                    }
                }
                break;
            // Join type 2 asks the server (Common, 104) to move the player to the location named
            // by the main title.
            case 2:
                Common.Msg_C_S_Fly_To tInfo = new Common.Msg_C_S_Fly_To();
                tInfo.strFlyName = datatemp.strMainTitle;
                Global.SendLuaMsg<Common.Msg_C_S_Fly_To>("Common", 104, tInfo);
                break;
        }
    }
}
