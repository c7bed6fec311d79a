/*
 * Runs a quick-buy window for one item type. A shop-window talk message (or a direct SetID call)
 * supplies the type id. SetID asks for the item's picture, the quick-buy list and the item's name.
 * The list reply arrives through the BuyPointGoods notification in SetData, which finds the
 * matching good and fills in the price, currency icon and purchase limit. The slider, the plus and
 * minus buttons and the typed count each clamp TotalNum to the limit and keep slider, count and
 * total price in step, and Buy sends the purchase with the values SetData stored, then closes the
 * window.
 */
using UnityEngine;
using System;
using System.Xml.Serialization;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class BuyPlugs : MonoBehaviour
{
    #region Members
    public Transform ItemTran;

    public UILabel mNameLabel;

    public UILabel mPriceLabel;

    public UILabel mTotalPriceLabel;

    public UILabel TipsLabel;

    public UIInput CountInput;

    public UISlider mSlider;

    public UISprite mPriceTypeSprite;

    public GameObject LockSuo;

    /// <summary>
    /// Set to the type id of the last item bought here; being static, it outlives the window.
    /// </summary>
    public static int BuyItemID = 0;

    private UInt32 ShopID;

    private int mPrice = 0;

    public int mType_ID = 0;

    public int mGood_ID = 0;

    private int mPos = 0;

    /// <summary>
    /// Upper bound for TotalNum; replaced by the matching good's number in SetData.
    /// </summary>
    private int BuyLimitCount = 99;

    /// <summary>
    /// Currency code; SetPriceType reads only its value modulo 100.
    /// </summary>
    private int mPriceType = 2;

    /// <summary>
    /// Units to buy; the input handlers clamp it against 1 and BuyLimitCount.
    /// </summary>
    private int TotalNum = 1;

    private List<InterGoods> GoodArr = new List<InterGoods>();
    #endregion

    #region Mono
    void Awake()
    {
        MsgDispatch.AddListener((int)UINotifyDefine.BuyPointGoods, SetData);//接收服务器发回的快捷购买点列表
        MsgDispatch.AddListener(Cmd_s2c.cResNpcTalk, OnNpcTalkWindow);
    }
    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)UINotifyDefine.BuyPointGoods, SetData);
        MsgDispatch.RemoveListener(Cmd_s2c.cResNpcTalk, OnNpcTalkWindow);
    }
    void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)param;
        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        string msg = (string)dic["msg"];
        // Only the shop window's quick-buy talk id is acted on; other windows and talk ids are
        // ignored.
        if (windowid != (int)LuaWin.eLuaWindow_WNDShop) return;
        switch (talkid)
        {
            case (int)SHOP_SYSTEM_STATE.FREEALL_SHOP_SYSTEM_QUICK_BUY:
                {
                    SetID(msg);
                }
                break;
            default:
                break;
        }
    }
    void Update()
    {
        // Runs every frame while the count field has focus, so typed text is corrected as it is
        // entered.
        if (CountInput.isSelected == true)
        {
            // An empty field, or one holding only "|", is treated as 1.
            if (CountInput.label.text == string.Empty || CountInput.label.text == "|")
            {
                CountInput.label.text = "1";
            }
            // A failed parse leaves TotalNum at 0, which the clamp below raises to 1; with the
            // default limit, "abc" becomes 1 and "250" becomes 99.
            int.TryParse(CountInput.label.text, out TotalNum);

            if (TotalNum > BuyLimitCount)
                TotalNum = BuyLimitCount;
            else if (TotalNum < 1)
                TotalNum = 1;

            CountInput.label.text = TotalNum.ToString();
            // A limit of 0 would divide by zero, so the slider is parked at 0 instead.
            if (BuyLimitCount == 0)
                mSlider.value = 0;
            else
                mSlider.value = (float)TotalNum / (float)BuyLimitCount;

            mTotalPriceLabel.text = (mPrice * TotalNum).ToString();
        }
    }
    #endregion

    #region UI事件
    public void SetID(string msg)	//msg = "10307,count"，需要购买商品的类型ID，和商品数量
    {
        // Only the text before the first '?' and then before the first ',' is parsed, so
        // "10307,5?x" gives type id 10307 and the count part is not used.
        msg = msg.Split('?')[0];
        int.TryParse(msg.Split(',')[0], out mType_ID);

        ItemParam _data = new ItemParam()
        {
            mParent = ItemTran,
            mTypeID = mType_ID
        };
        MsgDispatch.SendMsg((int)UINotifyDefine.ExplainItemInfo, _data);  // 设置图
        //发送快捷购买点列表请求
        Global.mInterClient.VcoinShopList(20, 0);
        StartCoroutine(SetName());//设置

    }
    public void SetData(object msg)
    {
        Dictionary<object, object> _userdata = (Dictionary<object, object>)msg;
        if (_userdata != null)
        {
            // srcid becomes the shop id later passed to NpcBuy; the first good whose type_id
            // equals mType_ID supplies price, limit, slot and good id.
            ShopID = (UInt32)_userdata["srcid"];
            GoodArr = (List<InterGoods>)_userdata["data"];
            foreach (InterMsg.InterGoods good in GoodArr)
            {
                if (good.type_id == mType_ID)
                {
                    mPriceType = (int)good.price_type;
                    SetPriceType();
                    mGood_ID = good.good_id;
                    mPrice = (int)good.price;
                    BuyLimitCount = (int)good.number;
                    mPriceLabel.text = mPrice.ToString();
                    mPos = (int)good.pos;
                    // Selection restarts at one unit, so a price of 30 shows a total of 30.
                    mSlider.value = 0;
                    TotalNum = 1;
                    CountInput.label.text = TotalNum.ToString();
                    mTotalPriceLabel.text = (mPrice * TotalNum).ToString();
                    return;
                }
            }
        }
        // Reached when the data is null or holds no good of this type; the window then closes
        // itself.
        Global.Alert("快捷购买列表没有物品" + mType_ID + ",请联系管理员!");
        Close_Click();
    }
    IEnumerator SetName(float waittime = 0)
    {
        // The first call waits zero seconds; retries wait half a second.
        yield return new WaitForSeconds(waittime);
        lock (Global.mInterClient.mItemDesp2)
        {
            // When the description is not cached yet, it is requested and the coroutine restarts
            // after 0.5 s, repeating until the entry appears.
            if (Global.mInterClient.mItemDesp2.ContainsKey(mType_ID))
            {
                mNameLabel.text = Global.mInterClient.mItemDesp2[mType_ID].mName;
                TipsLabel.text = Global.mInterClient.mItemDesp2[mType_ID].mName + "不足,在此可直接购买";
                // Quality 1 to 5 each pick a fixed name colour; any other value gives white.
                switch (Global.mInterClient.mItemDesp2[mType_ID].mQuality)
                {
                    case 1:
                        mNameLabel.color = new Color(0 / 255f, 177 / 255f, 255 / 255f);
                        break;
                    case 2:
                        mNameLabel.color = new Color(192 / 255f, 0 / 255f, 255 / 255f);
                        break;
                    case 3:
                        mNameLabel.color = new Color(255 / 255f, 250 / 255f, 0 / 255f);
                        break;
                    case 4:
                        mNameLabel.color = new Color(255 / 255f, 132 / 255f, 0 / 255f);
                        break;
                    case 5:
                        mNameLabel.color = new Color(255 / 255f, 0 / 255f, 0 / 255f);
                        break;
                    default:
                        mNameLabel.color = Color.white;
                        break;
                }
            }
            else
            {
                Global.mInterClient.GetItemDesp(mType_ID, string.Empty);
                StartCoroutine(SetName(0.5f));
            }
        }
    }
    public void OnSliderChange()
    {
        // The fraction is truncated but rounded up when the remainder exceeds 0.9: with a limit of
        // 10 and a slider of 0.395, temp is 3.95, so the count becomes 4 and the slider then snaps
        // to 4/10.
        float temp = mSlider.value * BuyLimitCount;
        TotalNum = (int)(mSlider.value * BuyLimitCount);
        if (temp - TotalNum > 0.9f)
            TotalNum += 1;
        if (TotalNum < 1)
            TotalNum = 1;
        else if (TotalNum > BuyLimitCount)
            TotalNum = BuyLimitCount;
        if (BuyLimitCount == 0)
            mSlider.value = 0;
        else
            mSlider.value = (float)TotalNum / (float)BuyLimitCount;

        CountInput.label.text = TotalNum.ToString();
        mTotalPriceLabel.text = (mPrice * TotalNum).ToString();
    }

    public void Jia_Click()
    {
        // Plus stops at the limit, and minus below stops at 1.
        if (TotalNum < BuyLimitCount)
            TotalNum++;
        if (BuyLimitCount == 0)
            mSlider.value = 0;
        else
            mSlider.value = (float)TotalNum / (float)BuyLimitCount;
        CountInput.label.text = TotalNum.ToString();
        mTotalPriceLabel.text = (mPrice * TotalNum).ToString();
    }

    public void Jian_Click()
    {
        if (TotalNum > 1)
            TotalNum--;
        if (BuyLimitCount == 0)
            mSlider.value = 0;
        else
            mSlider.value = (float)TotalNum / (float)BuyLimitCount;
        CountInput.label.text = TotalNum.ToString();
        mTotalPriceLabel.text = (mPrice * TotalNum).ToString();
    }

    public void Buy_Click()
    {
        // Recorded in the static field before the window is destroyed.
        BuyItemID = mType_ID;

        // ShopID, mPos and mGood_ID come from SetData; before SetData finds a match they still
        // hold their initial values. The 20 is the same value SetID passes to VcoinShopList.
        Global.mInterClient.NpcBuy(ShopID, 20, mPos, mGood_ID, mType_ID, TotalNum);

        Close_Click();
    }
    /// <summary>
    /// Sets the price type.价钱类型
    /// </summary>
    private void SetPriceType()
    {
        // Only the last two digits count, so 102 behaves like 2. Codes 0 and 3 show jinbi, 1 and 2
        // show yuanbao, and LockSuo is shown for 2 and 3. Other remainders keep the current sprite
        // name but still show and resize the icon.
        switch (mPriceType % 100)
        {
            case 0:
                mPriceTypeSprite.spriteName = "jinbi";
                LockSuo.SetActive(false);
                break;
            case 1:
                mPriceTypeSprite.spriteName = "yuanbao";
                LockSuo.SetActive(false);
                break;
            case 2:
                mPriceTypeSprite.spriteName = "yuanbao";
                LockSuo.SetActive(true);
                break;
            case 3:
                mPriceTypeSprite.spriteName = "jinbi";
                LockSuo.SetActive(true);
                break;
            default:
                break;
        }
        mPriceTypeSprite.transform.gameObject.SetActive(true);
        mPriceTypeSprite.MakePixelPerfect();
    }
    public void Close_Click()
    {
        Destroy(this.gameObject);
    }
    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
    #endregion

}
