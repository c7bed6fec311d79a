/*
 * Shows a VIP prompt for one of two cases, and turns into a recharge prompt when the player lacks
 * currency. Init sets the text and points the shared button at BuyVIP by name. BuyVIP either opens
 * the VIP benefit menu and closes, or rewrites the panel and repoints the button at BuyYuanbao.
 */
using UnityEngine;

public class BuyVIPPanel : MonoBehaviour
{
    public static BuyVIPPanel Instance;
    public UILabel mLabel;
    public UILabel mButtonFont;
    public Transform mVIP;
    public UIButtonMessage mButton;

    /// <summary>
    /// Spaces in each text leave a gap where mVIP is placed; any other state keeps the label's
    /// existing text.
    /// </summary>
    public void Init(int state)//1.表情不能用 2.飞鞋不够
    {
        Instance = this;
        mLabel.fontSize = 54;
        switch (state)
        {
            case 1:
                mLabel.text = "您暂不能使用此表情，成为                 即可享受专属表情！";
                mVIP.localPosition = new Vector3(155, 17, 0);
                break;
            case 2:
                mLabel.text = "您的飞鞋不足，成为               即享无限专属飞鞋！";
                mVIP.localPosition = new Vector3(71, 17, 0);
                break;
            default:
                break;
        }
        mVIP.gameObject.SetActive(true);
        mButton.functionName = "BuyVIP";
        mButtonFont.text = "立即购买";
    }

    private void BuyVIP()
    {
        Global.OpenCloseSound();
        // Below 680 VCoin the panel stays open and switches to recharge mode instead of closing.
        if (Global.mInterClient.mMainCharacter.mVCoin >= 680)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("VIP福利"));
            Destroy(this.gameObject);
        }
        else
        {
            mLabel.text = "亲,您的元宝不足[ff0000]" + 680 + "[-]，点击去充值元宝吧!";
            mVIP.gameObject.SetActive(false);
            mButton.functionName = "BuyYuanbao";
            mButtonFont.text = "立即充值";
        }
    }

    public void Cancel()
    {
        Global.OpenCloseSound();
        Destroy(this.gameObject);
    }

    private void BuyYuanbao()
    {
        Global.OpenCloseSound();
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        Destroy(this.gameObject);
    }
}
