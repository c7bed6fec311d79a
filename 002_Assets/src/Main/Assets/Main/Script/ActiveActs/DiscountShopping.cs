/*
 * Shows a gift panel of eleven reward icons, driven by a round trip to the server. Start turns on
 * the shared loading indicator and sends the "100" request. The reply arrives as message 13314,
 * whose handler filters by dialogue window. For talk ID 0 it builds the icons from the reply text;
 * for talk ID 1 it opens the afmenu window instead. Buy sends "101" and closes the panel.
 */
using System;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;
using UnityEngine;

public class DiscountShopping : MonoBehaviour
{
    public Transform mContent;
    public RewardItem mDiscountShopingItem;
    public Transform mItemPanel;
    public Transform mHeiDi;

    private UIMsgReceive _uiMsgRec;

    // 两行排列
    private const float WIDTH = 82;
    private const float SECONDE_LINE_Y = -98;

    private void Awake()
    {
        // Registered in Awake and removed in OnDestroy, so the handler cannot fire after the panel
        // is destroyed.
        MsgDispatch.AddListener(13314, OnNpcTalkWindow);
    }

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
    }

    private void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> tmpTable = param as Dictionary<object, object>;

        int windowId = (int)tmpTable["windowid"];
        int talkId = (int)tmpTable["talkid"];
        string msg = (string)tmpTable["msg"];
        msg = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries)[0];

        // Only replies for this gift window are handled; any other window ID returns without
        // effect.
        if (windowId != (int)eDialogueWindowID.eDialogueWindowID_XinFuLiBaoXiaoGou)
            return;

        switch (talkId)
        {
            case 0: // 打开窗口
                showItems(tmpTable);
                break;
            case 1: // 到充值界面
                UIManager.GetInstance().Open("afmenu",
                                             new FullShieldWindowMsg("开服活动", null,
                                                                     "充值"));
                break;
        }
    }

    void Start()
    {
        mContent.localPosition = new Vector3(-57.58f, -17.16f, 0);
        // Scales the backdrop to twice the screen size on each axis, so it spans the whole view
        // behind the panel.
        mHeiDi.localScale = new Vector3(Screen.width*2, Screen.height*2, 1);
        
        _uiMsgRec = Global.mUIReceive.GetComponent<UIMsgReceive>();
        // The indicator stays on until showItems hides it when the reply arrives.
        _uiMsgRec.JiaZai.SetActive(true);
        Global.mInterClient.IconTalk("LowPriceGift", string.Empty, "100");
    }

    public void showItems(Dictionary<object, object> windowparam)
    {
        _uiMsgRec.JiaZai.SetActive(false);
        string msg = (string)windowparam["msg"];
        string[] ss = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        // Only the text before the first '?' is used, split on '_'. Token 0 is skipped and tokens
        // 1 to 11 are item type IDs, so at least twelve tokens are needed.
        string[] sItems = ss[0].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        
        for (int i = 0; i < 11; ++i)
        {
            RewardItem item = (RewardItem)Instantiate(mDiscountShopingItem);
            item.gameObject.transform.parent = mItemPanel;

            // Indices 0 to 5 form the first row at x = i * 82, and 6 to 10 form the second row at
            // y = -98. For example, i = 7 sits at x = 82, y = -98 and reads token 8.
            if (i < 6)
                item.gameObject.transform.localPosition = new Vector3(i * WIDTH, 0, 0);
            else
                item.gameObject.transform.localPosition = new Vector3((i - 6) * WIDTH, SECONDE_LINE_Y, 0);

            item.gameObject.transform.localScale = new Vector3(.7f, .7f, 1);
            int itemid = int.Parse(sItems[i+1]);
            item.AutoSetData(itemid, "1");
        }
    }


    public void Buy()
    {
        Global.UIOpenSound();
        // Sends the purchase request and closes at once; no reply is awaited here.
        Global.mInterClient.IconTalk("LowPriceGift", string.Empty, "101");
        ClosePanel();
    }

    public void Close()
    {
        Global.OpenCloseSound();
        ClosePanel();
    }
    private void ClosePanel()
    {
        UIManager.GetInstance().Close("discountshopping");
    }
}
