/*
 * Configures one recharge entry from a '_'-separated string, either as one of two card offers
 * through SetYueKaDate or as a regular recharge tier through SetDate. isFirstPay then toggles the
 * first-recharge bonus display. The typeId stored by whichever setter ran decides which charge
 * mode ChongZhi_Click sends with the parsed amount.
 */
using UnityEngine;

public class CZPrefab : MonoBehaviour
{
    /// <summary>
    /// Stays -1 until a setter runs; 0 and 1 mark the card offers.
    /// </summary>
    private int typeId = -1;

    public UISprite mBG1;
    public UISprite mBG2;

    public UISprite mBOXBG;

    public UILabel mYuanBaoLabel;
    public UILabel mMoneyLabel;


    public UILabel mMoreLabel;
    public GameObject mAddObj;

    public GameObject mYueKaObj;

    public UILabel mYueKaYuanbaoLab;

    public UISprite btnBG;
    public BoxCollider btnBox;
    public UILabel bangyuan_Lab;

    public GameObject zhouka_day;
    public GameObject yueka_day;
    int mYuanBao, mAdd;
    float mMoney;

    void Start()
    {

    }
    /// <summary>
    /// index 0 or 1 chooses the card artwork, day marker and captions, and other values keep only
    /// the shared settings. msg is "&lt;prefix&gt;_&lt;money&gt;_&lt;amount&gt;": for example,
    /// "a_30_300" gives mMoney 30, money label "a30" and mYuanBao 300.
    /// </summary>
    public void SetYueKaDate(int index, string msg)
    {
        mYueKaObj.SetActive(true);
        typeId = index;
        if (index == 0)
        {
            mBG1.spriteName = "charge_bg_a";
            zhouka_day.SetActive(true);
            yueka_day.SetActive(false);
            mYueKaObj.transform.Find("2_Sprite").GetComponent<UISprite>().spriteName = "charge_artfont_3";
        }

        if (index == 1)
        {
            mBG1.spriteName = "charge_bg_b";
            zhouka_day.SetActive(false);
            yueka_day.SetActive(true);
            mYueKaObj.transform.Find("2_Sprite").GetComponent<UISprite>().spriteName = "charge_artfont_4";
        }

        mBG2.spriteName = "icon_tuijian";
        mAddObj.SetActive(true);
        mBOXBG.gameObject.SetActive(false);
        string[] msgs = msg.Split('_');
        if (msgs.Length > 1)
        {
            float.TryParse(msgs[1], out mMoney);
            mMoneyLabel.text = msgs[0] + msgs[1];
            if (msgs.Length > 2)
            {
                int.TryParse(msgs[2], out mYuanBao);
                mYueKaYuanbaoLab.text = msgs[2];
            }
        }
        if (index == 0)
        {
            mYueKaObj.transform.Find("0_Sprite/Label").GetComponent<UILabel>().text = "7000绑元免费领！";
            mYueKaObj.transform.Find("1_Sprite/Label").GetComponent<UILabel>().text = "700万绑金送不停！";
        }
        else if (index == 1)
        {
            mYueKaObj.transform.Find("0_Sprite/Label").GetComponent<UILabel>().text = "材料8折亏本送！";
            mYueKaObj.transform.Find("1_Sprite/Label").GetComponent<UILabel>().text = "称霸皇城不是梦！";
        }

    }

    /// <summary>
    /// 0 shows the bonus label and the double-reward badge, 1 hides them, and any other value
    /// leaves them unchanged.
    /// </summary>
    public void isFirstPay(int num)
    {
        if (num == 0)
        {
            mMoreLabel.gameObject.SetActive(true);
            mBG2.spriteName = "icon_shuangbei"; 
            mAddObj.SetActive(true);
        }
        else if (num == 1)
        {
            mAddObj.SetActive(false);
            mMoreLabel.gameObject.SetActive(false); 
        }
    }
  
    public void SetDate(int index, string msg)
    {
        typeId = index;
        mBG1.spriteName = "charge_bg";
        mYueKaObj.SetActive(false);
        mBOXBG.gameObject.SetActive(true);
        // Tier artwork is offset by one, so index 3 uses "charge_pic_2".
        string spriteName = "charge_pic_" + (index - 1);
        mBOXBG.spriteName = spriteName;
        mBOXBG.MakePixelPerfect();
        string[] msgs = msg.Split('_');

        // The fields are prefix, money, amount, an unread fourth field and the first-recharge
        // bonus; trailing fields that are missing leave the previous values in place.
        if (msgs.Length > 1)
        {
            float.TryParse(msgs[1], out mMoney);
            mMoneyLabel.text = msgs[0] + msgs[1];
            if (msgs.Length > 2)
            {
                int.TryParse(msgs[2], out mYuanBao);
                mYuanBaoLabel.text = msgs[2];
                if (msgs.Length > 4)
                {
                    int.TryParse(msgs[4], out mAdd);
                    // A zero or unparsable bonus keeps the label's existing text; isFirstPay
                    // decides whether the label is shown.
                    if (mAdd > 0)
                    {
                        mMoreLabel.text = "首充另赠 [00ff00]" + mAdd.ToString() + "[-] 元宝";
                    }
                }
            }
        }
    }

    public void ChongZhi_Click()
    {
        // The loading indicator is shown even when no setter has run and nothing is charged.
        Global.uiMsgReceive.JiaZai.SetActive(true);
        // Card entries charge with mode 1 and regular tiers with mode 0; -1 sends nothing.
        if (typeId > -1 && typeId < 2)
        {
            UIMsgReceive.instance.m_Recieve.ChargeCoin(mYuanBao, 1);
        }
        else if (typeId != -1)
        {
            UIMsgReceive.instance.m_Recieve.ChargeCoin(mYuanBao, 0);
        }
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
