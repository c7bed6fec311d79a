/*
 * Shows one shop offer in the activity window and handles its purchase. SetData sets the button
 * state, remaining stock, reward icon, price and currency sprite, and it stores the shop id and
 * price. It also asks EquipUtil for the item description, and the callback from that request fills
 * the title. btnOnClick checks the player's balance for the stored currency type. It sends a
 * WonderfulAct buy message with the shop id only if the check passes or the type is unchecked.
 */
using ZalvaNo;
using InterMsg;
using UnityEngine;

public class ShopItem : MonoBehaviour
{
    public RewardItem rewardIte;
    public UILabel title;
    public UILabel leftNum;
    public UILabel voinNum;
    public UISprite voinSp;
    public UISprite btnSp;
    public GameObject btnEffect;

    private int mId;
    private int moneyTypeId;
    private int money;
    private int mShopId;

    public void SetData(string titleStr, int nLeftNum, int itemId, int num, int bind, int nVoinNum, int voinType, int shopId, int btnState)
    {
        // Only state 0 leaves the button clickable. Any other value disables its collider and
        // swaps to the inactive sprite.
        if (btnState == 0)
        {
            btnSp.GetComponent<BoxCollider>().enabled = true;
            btnSp.spriteName = "button_1";
        }
        else
        {
            btnSp.GetComponent<BoxCollider>().enabled = false;
            btnSp.spriteName = "button_3";
        }
        mShopId = shopId;
        // mId is set before GetDesp because the SetDesp callback reads it to look up the item's
        // quality.
        mId = itemId;
        EquipUtil.GetDesp(itemId, SetDesp, null);
        // A negative count hides the stock label, while 0 still shows it as zero remaining.
        if (nLeftNum >= 0)
        {
            leftNum.text = "全服剩余:" + nLeftNum;
            leftNum.gameObject.SetActive(true);
        }
        else
        {
            leftNum.gameObject.SetActive(false);
        }
        rewardIte.AutoSetData(itemId, num.ToString(),bind==1);
        voinNum.text = nVoinNum.ToString();
        moneyTypeId = voinType;
        money = nVoinNum;
        switch (voinType)
        {
            case 19000:
                voinSp.spriteName = "jinbi";
                break;
            case 19001:
                voinSp.spriteName = "";
                break;
            case 19007:
                voinSp.spriteName = "bangjin";
                break;
            case 19008:
                voinSp.spriteName = "yuanbao";
                break;
            case 19009:
                voinSp.spriteName = "bangyuan";
                break;
            default:
                voinSp.spriteName = "";
                break;
        }
    }

    void SetDesp(InterMsg.InterItemDef interItemDef, object param)
    {
        // The quality colour code opens an NGUI colour tag and the trailing [-] closes it, so only
        // the name is tinted.
        title.text = EquipUtil.GetEffectColorCode(Global.mInterClient.mItemDesp2[mId].mQuality) + interItemDef.mName + "[-]";
    }

    public void btnOnClick()
    {
        Global.OpenCloseSound();
        // Each checked currency compares its matching balance with the stored price. For example,
        // a price of 100 against a balance of 80 raises an alert and returns without sending.
        // 19001 and unknown types skip the check.
        switch (moneyTypeId)
        {
            case 19000:
                if (Global.mInterClient.mMainCharacter.mGameMoney < money)
                {
                    Global.Alert("您的金币不足");
                    return;
                }
                break;
            case 19007:
                if (Global.mInterClient.mMainCharacter.mGameMoneyBind < money)
                {
                    Global.Alert("您的绑定金币不足");
                    return;
                }
                break;
            case 19008:
                if (Global.mInterClient.mMainCharacter.mVCoin < money)
                {
                    // If HasRecharge returns false, the click just ends. Otherwise a confirm
                    // window offers recharge, and onConfirm opens the recharge menu only when the
                    // player confirms.
                    if (!Global.HasRecharge())
                    {
                        return;
                    }

                    ConfirmWindowParam cwp = new ConfirmWindowParam();
                    cwp.clickbutton = onConfirm;
                    cwp.text = "很抱歉，您的元宝不足";
                    cwp.enterTitle = "充值";
                    cwp.needSelelctTipControl = false;
                    MsgDispatch.SendMsg((int)GameClientDef.GameClientMsg.OpenConfirmWindow, cwp);
                    return;
                }
                break;
            case 19009:
                if (Global.mInterClient.mMainCharacter.mVCoinBind < money)
                {
                    Global.Alert("您的绑定元宝不足");
                    return;
                }
                break;
            default:
                break;
        }
        WonderfulAct.Msg_C_S_Buy_Secret_Item buy = new WonderfulAct.Msg_C_S_Buy_Secret_Item();
        buy.nShopId = mShopId;
        Global.SendLuaMsg<WonderfulAct.Msg_C_S_Buy_Secret_Item>("WonderfulAct", 104, buy);
    }

    void onConfirm(bool onSure)
    {
        if (onSure)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
    }
}
