/*
 * Shows the character's reborn level, current and next attribute values and cultivation amounts,
 * fills an exchange shop, and sends reborn and cultivation-exchange requests. Start asks for the
 * shop items of shopType and sends request 100 to "RebornSystem". Onfn_SetData listens on message
 * 16406 only while the panel is enabled and routes each payload by its windowid. Reborn info goes
 * through fn_ParseMsg, which fills the labels, switches between the full-level and next-level
 * layouts, and copies the cultivation and reborn level onto the main character. Shop lists fill
 * the QuikToBuyItem slots in list order.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.IO;
using ZalvaNo;
using InterMsg;
using Shop;
using DG.Tweening;
using Reborn;

public class RebronPlane : MonoBehaviour {
    public UILabel RebronLv;
    public UILabel Ac;
    public UILabel Mc;
    public UILabel Dc;
    public UILabel Af;
    public UILabel Mf;
    public UILabel Hp;

    public UILabel N_Ac;
    public UILabel N_Mc;
    public UILabel N_Dc;
    public UILabel N_Af;
    public UILabel N_Mf;
    public UILabel N_Hp;

    public UILabel NeedCultivation;
    public GameObject mNeedCultivationObj;
    public UILabel HadCultivation;
    public UILabel CurLv;
    public UILabel NextLv;
    public UILabel CultivationCanGet;

    public UILabel spendCoin;
    public UILabel CanExchangeExplian;

    public UISprite mRebornButtonSprite;
    public UILabel mRebornButtonLabel;

    public GameObject nextRebornPanelAtt;
    public GameObject nextRebornPanelAttNum;
    public GameObject fullRebornPanel;

    public GameObject Coast;
    public GameObject Current;

    /// <summary>
    /// Slots are filled in list order, and only by shop replies whose nType equals shopType.
    /// </summary>
    public List<QuikToBuyItem> itemlist;
    public int shopType;// 换取修为的商城类型

    #region [数字化层面/不要动]
    /// <summary>
    /// Overwritten from nCanExchangeLevel on every reborn info message.
    /// </summary>
    private int mCanExchangeLevel = 0;
    #endregion

    /// <summary>
    /// Subscribing here and unsubscribing in OnDisable means a hidden panel handles no replies.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener(16406, Onfn_SetData);        
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, Onfn_SetData);
    }

    // Use this for initialization
    void Start () {
        Global.RequestShopItem(shopType);

        Global.SendLuaMsg<string>("RebornSystem",100,string.Empty);
    }


    /// <summary>
    /// The payload is a dictionary with "windowid", "talkid" and usually "msg". For windowid 10007,
    /// talkid 1 carries a protobuf stream and talkid 2 opens the success prefab. Windowid 10006
    /// carries a shop item list, and any other id is ignored.
    /// </summary>
    public void Onfn_SetData(object param)
    {
        var dic = (Dictionary<object, object>)param;
        int systemID = (int)dic["windowid"];
        int msgType = (int)dic["talkid"];
        switch (systemID)
        {
            case 10007:
                {
                    switch (msgType)
                    {
                        case 1:
                            object obj;
                            if (dic.TryGetValue("msg", out obj))
                            {
                                Stream stream = (Stream)dic["msg"];
                                fn_ParseMsg(stream);
                            }
                            break;
                        case 2:
                            UIManager.GetInstance().OpenCommon("zhuanshengsuccessprefab", null, null, null, false);
                            break;
                    }
                }
                break;
            case 10006://商城兑换
                object msg;
                if (dic.TryGetValue("msg", out msg))
                {
                    Stream stream = (Stream)msg;
                    Msg_S_C_Shop_Send_Item p = Global.ProtoDeserialize<Msg_S_C_Shop_Send_Item>(stream);
                    // Lists for other shop types arrive on the same message and are dropped here.
                    if (p.nType != shopType) return;
                    List<sShopItemInfo> info = p.itemList;
                    // Fills only as many slots as both lists allow. With 4 slots and 6 items, the
                    // last 2 items are skipped. With 6 slots and 4 items, the last 2 slots keep
                    // whatever they showed before.
                    for (int i = 0; i < itemlist.Count && i < info.Count; i++)
                    {
                        itemlist[i].mRewardItem.AutoSetData(info[i].nItemID, "0", false);
                        itemlist[i].Init(info[i].nID, info[i].nPrice, info[i].nCostID);
                    }
                }
                break;
        }
    }

    public void fn_ParseMsg(Stream pStream)
    {
        // Current attributes go to the plain labels and next-level attributes to the N_ labels.
        // The values arrive as ready-made strings.
        Msg_S_C_RebornInfo p = Global.ProtoDeserialize<Msg_S_C_RebornInfo>(pStream);
        RebronLv.text = p.nCurRebornLevel + "转";
        sRebornAttr baseAttr = p.curRebornAttr;
        sRebornAttr nextAttr = p.nextRebornAttr;

        Ac.text = baseAttr.strPhysicAttack;
        Mc.text = baseAttr.strMagicAttack;
        Dc.text = baseAttr.strDaoistAttack;
        Af.text = baseAttr.strPhysicDefense;
        Mf.text = baseAttr.strMagicDefense;
        Hp.text = baseAttr.strMaxHp;

        N_Ac.text = nextAttr.strPhysicAttack;
        N_Mc.text = nextAttr.strMagicAttack;
        N_Dc.text = nextAttr.strDaoistAttack;
        N_Af.text = nextAttr.strPhysicDefense;
        N_Mf.text = nextAttr.strMagicDefense;
        N_Hp.text = nextAttr.strMaxHp;

        NeedCultivation.text = p.nNeedCultivation.ToString();

        // Both character fields are written before OnLevelChange runs, so it sees the new values.
        Global.mInterClient.mMainCharacter.mRebornCul = p.nHadCultivation;

        Global.mInterClient.mMainCharacter.mRebornLevel = p.nCurRebornLevel;
        FunctionManager.Instance.OnLevelChange();
        // The test is strictly greater than: with 500 held and 500 needed, the number is still
        // wrapped in the NGUI red colour tag.
        if (p.nHadCultivation > p.nNeedCultivation)
        {
            HadCultivation.text = p.nHadCultivation.ToString();
        }
        else
        {
            HadCultivation.text = "[ff0000]" +p.nHadCultivation.ToString()+"[-]";
        }
        CurLv.text = p.nCurLevel.ToString();
        NextLv.text = p.nAfterLevel.ToString();
        CultivationCanGet.text = p.nCanGetCultivation.ToString();

        spendCoin.text = "[00ff00]" + p.nExchangePrice + "[-]万";

        // The exchange hint below compares the character's level with this value. At or below it,
        // the fixed red notice replaces the remaining count. Above it, a count of 0 or less is
        // shown in red.
        mCanExchangeLevel = p.nCanExchangeLevel;          

        // A value of 1 shows the full-level panel with the "已满级" button sprite. A value of 2 shows
        // the cost and next-level attributes. Any other value leaves the layout as it was.
        if (p.nFullRebornLevel == 1) 
        {
            mNeedCultivationObj.SetActive(false);
            fullRebornPanel.SetActive(true);
            nextRebornPanelAtt.SetActive(false);
            nextRebornPanelAttNum.SetActive(false);

            mRebornButtonLabel.text = "已满级";
            mRebornButtonSprite.spriteName = "button_3";
        }
        else if (p.nFullRebornLevel == 2)
        {
            mNeedCultivationObj.SetActive(true);
            fullRebornPanel.SetActive(false);
            nextRebornPanelAtt.SetActive(true);
            nextRebornPanelAttNum.SetActive(true);

            mRebornButtonLabel.text = "转  生";
            mRebornButtonSprite.spriteName = "button_1";
        }

        //转生界面数值成功回馈处理
        if (Global.mInterClient.mMainCharacter.mLevel > p.nCanExchangeLevel)
        {
            if (p.nLeftExchangeTimes > 0)
            {
                CanExchangeExplian.text = " 今日剩余兑换次数: " + p.nLeftExchangeTimes;
            }
            else
            {
                CanExchangeExplian.text = " 今日剩余兑换次数: [ff0000]" + p.nLeftExchangeTimes+"[-]";
            }
        }
        else
        {
            CanExchangeExplian.text = "[ff0000]80级以上才能兑换[-]";
        }
    }

    /// <summary>
    /// Reads Name, PicID, Num and price from the first four entries, in that order. Fewer than four
    /// entries throws IndexOutOfRangeException, and a number that fails to parse leaves its field
    /// 0.
    /// </summary>
    private static void ConstructItemParam(out PublicYU_ItemParam ItemParam, string[] item)
    {
        ItemParam = new PublicYU_ItemParam();
        int i = 0;
        ItemParam.Name = item[i++];
        int.TryParse(item[i++], out ItemParam.PicID);
        int.TryParse(item[i++], out ItemParam.Num);
        int.TryParse(item[i++], out ItemParam.price);
    }

    /// <summary>
    /// 判断物品名,物品需要数量,当前数量
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="items"></param>
    /// <returns></returns>
    private bool fnb_IsSplitLengthRight(string msg, out string[] items)
    {
        // Empty pieces are dropped, so "a??b" gives two parts and passes, while "a?" gives one
        // part and fails.
        items = msg.Split(new[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries);
        return items.Length >= 2;
    }

    private string[] fn_GetMsgInfo(string msg, char c)
    {
        string[] items = msg.Split(new[] { c }, System.StringSplitOptions.RemoveEmptyEntries);
        return items;
    }

    /// <summary>
    /// 要兑换的道具是否在适合地点
    /// </summary>
    /// <param name="id"></param>
    /// <param name="it"></param>
    /// <returns></returns>
    public bool FindInTag(int id, out InterItem it)
    {
        // On a miss the method returns false, but the out value may still hold the last item
        // examined. Callers must test the return value, not the item.
        it = null;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                // Scans inventory slot keys 0 through 48 inclusive, with both locks held, and
                // stops at the first item whose mTypeID equals id.
                for (int i = 0; i <= 48; i++)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                    {
                        it = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
                        if (it.mTypeID == id)
                        {
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }
    /// <summary>
    /// 转生
    /// </summary>
    public void fn_Rebron_Click() {
        // Sends request 300 with an empty payload; the cultivation exchange below uses request
        // 200.
        Global.SendLuaMsg<string>("RebornSystem",300,string.Empty);
        PlaySound();
    }

    public void fn_ExchangeCultivation_Click() {
        Global.SendLuaMsg<string>("RebornSystem",200, string.Empty);
        PlaySound();
    }
    /// <summary>
    /// 点击兑换声音
    /// </summary> 
    private void PlaySound()
    {
        Global.OpenCloseSound();
    }

    void ConirmEvent()
    {
        Debug.Log("bbbb");
    }

    void RebronEvent()
    {
        UIManager.GetInstance().Open(UIPrefabConfig.afmenu.ToString(), new FullShieldWindowMsg("开服活动", null, "充值"));
    }

    void fn_TalkToLua(string id) {
        Global.mInterClient.IconTalk("ys", string.Empty, id);
    }

    public void fn_Close()
    {
        UIManager.GetInstance().Close(UIPrefabConfig.rebronplane.ToString());
    }
}
