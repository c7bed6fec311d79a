/*
 * Gives global access to the quick-buy panel through a static instance set in Awake. Show switches
 * the panel on, passes it the module name and buy callback, and asks the server for the items of
 * one shop type. The reply is handled by QuickBuyUIPanel. Show_CheckItem turns on bag checking
 * before calling Show.
 */
using UnityEngine;
using Shop;
using System;
using ZalvaNo;

public class QuickBuyMgr : MonoBehaviour
{
    private static QuickBuyMgr m_instance;
    public QuickBuyUIPanel m_panel;
    public UIPanel m_mainPanel;
    public UIPanel m_itemPanel;

    public static QuickBuyMgr Instance
    {
        get
        {
            return m_instance;
        }
    }

    private void Awake()
    {
        m_instance = this;
    }
    public void Show(int shopType, string module, Action<int> buyCallback = null, int depth = 96)
    {        
        // A missing panel or a shopType of -1 makes Show do nothing. No window change, callback or
        // request happens.
        if (m_panel != null && shopType != -1)
        {
            AfWindowMgr.Instance.ChangeCurWindowPanel(gameObject, 0);
            m_panel.gameObject.SetActive(true);

            m_panel.SetModule(module);
            m_panel.SetBuyCallback(buyCallback);
            Msg_C_S_Shop_Notify_Item req = new Msg_C_S_Shop_Notify_Item();
            req.nType = shopType;
            Global.SendLuaMsg("Shop", (int)ShopProtocol.C2S_NOTIFY_ITEM, req);
        }       
    }

    public void Show_CheckItem(int shopType, string module, Action<int> buyCallback = null, int depth = 96)
    {
        // The flag is set even if Show then returns early. Only the panel's close button sets it
        // back to false.
        m_panel.isCheckBagItem = true;
        Show(shopType, module, buyCallback, depth);
    }


   
   
}
