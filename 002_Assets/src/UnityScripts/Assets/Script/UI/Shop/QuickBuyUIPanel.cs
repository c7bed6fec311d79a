/*
 * Lists the quick-buy items and relays the server's replies to them. While enabled it listens on
 * 16406 for server messages and on 16134 for bag changes. For window 10006, a send-item reply
 * rebuilds the rows, each filled by QuickBuyItem.SetParam, and a buy-count reply passes the bought
 * count to the callbacks. Closing clears the visible rows, drops the callbacks and resets the
 * bag-check flag. Disabling hides every row.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using System.IO;
using Shop;
using System;

public class QuickBuyUIPanel : MonoBehaviour 
{
    public QuickBuyItem m_prefab_item;
    public GameObject m_content;
    public Transform m_root;
    public UIGrid m_grid;
    public UIButton m_btn_close;

    private string m_module;
    private Action<int> m_buySuccessCallback;

    public bool isCheckBagItem = false;

    List<QuickBuyItem> m_list = new List<QuickBuyItem>();

    private void Awake()
    {
        m_btn_close.onClick.Add(new EventDelegate(OnCloseButtonClick));
        m_btn_close.onPress.Add(new EventDelegate( PlaySound));
    }

    private void OnEnable()
    {
        MsgDispatch.AddListener(16406, CommonLuaMsg);
        MsgDispatch.AddListener(16134, OnItemChange);
    }
   
    private void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, CommonLuaMsg);
        MsgDispatch.RemoveListener(16134, OnItemChange);
        HideAll();
    }

    /// <summary>
    /// 接收服务器消息
    /// </summary>
    /// <param name="param"></param>
    private void CommonLuaMsg(object param)
    {
        Dictionary<object, object> rt = (Dictionary<object, object>)param;
        int windowid = (int)rt["windowid"];
        int talkid = (int)rt["talkid"];

        Stream msg = (Stream)rt["msg"];

        // Message 16406 also carries other windows' traffic. Anything outside window 10006, or
        // with no stream, is ignored.
        if (windowid == 10006 && msg != null)
        {

            // A parse failure is only logged by message and not rethrown, so that reply is
            // dropped.
            try
            {
                switch (talkid)
                {

                    case (int)ShopProtocol.S2C_SEND_ITEM:
                        {
                            Msg_S_C_Shop_Send_Item info = Global.ProtoDeserialize<Msg_S_C_Shop_Send_Item>(msg);
                            OnShopResp(info);
                        }
                        break;
                    case (int)ShopProtocol.S2C_BUY_NUM:
                        {
                            // The count is parsed only when some callback is listening.
                            if (m_buySuccessCallback != null)
                            {
                                Msg_S_C_Num_Item info = Global.ProtoDeserialize<Msg_S_C_Num_Item>(msg);
                                m_buySuccessCallback(info.nCount);
                            }
                        }
                        break;
                }
            }
            catch (Exception exc)
            {
                Debug.LogError(exc.Message);
            }
        }
    }

    /// <summary>
    /// 接收服务器商店信息
    /// </summary>
    /// <param name="info"></param>
    private void OnShopResp(Msg_S_C_Shop_Send_Item info)
    {       
        InitItem(info.itemList);          
    }
    private  void OnItemChange(object param)
    {
        foreach (QuickBuyItem item in m_list)
        {
            if (item.gameObject.activeSelf)
            {
                item.OnItemChange();
            }
        }
    }
    private void InitItem(List<sShopItemInfo> datas)
    {
        // isCheckBagItem and m_module are read when the item list arrives. QuickBuyMgr.Show
        // therefore sets them before it sends the request. An nIsUse of 1 makes the row
        // buy-and-use.
        UIUtils.SetUIItemList<sShopItemInfo, QuickBuyItem>(m_root, m_prefab_item, datas, ref m_list              
           , (data, item, index) =>
           {
               item.SetParam(data.nItemID, data.nID, data.nPrice, data.nCostID, data.nIsUse== 1, isCheckBagItem, m_module);
           });
    }

    public void SetModule(string module)
    {       
        m_module = module;
    }

    public void SetBuyCallback(Action<int> callback)
    {
        // += combines callbacks, so each Show before a close adds another listener and all of them
        // get the count. Only the close button clears them.
        m_buySuccessCallback += callback;
    }

    private void OnCloseButtonClick()
    {
        // Only rows that are currently visible are reset. Hidden pooled rows keep their old data
        // until reused.
        for (int index = 0, length = m_list.Count; index < length; index++)
        {
            if (m_list[index].gameObject.activeSelf)
            {
                m_list[index].Clear();
            }
        }

        m_buySuccessCallback = null;
        isCheckBagItem = false;
        gameObject.SetActive(false);
    }
    private void HideAll()
    {
        // Hides every pooled row, including inactive ones, so the next item list starts with
        // nothing shown.
        foreach (QuickBuyItem item in m_list)
        {
            item.gameObject.SetActive(false);
        }
    }

    private void PlaySound()
    {
        Global.OpenCloseSound();
    }
   
}
