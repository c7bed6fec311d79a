/*
 * One row in the quick-buy list. SetParam stores the shop entry, starts loading the item icon and
 * calls UpdateView. UpdateView rebinds the button: in bag-check mode with items owned it becomes a
 * use button, and otherwise a buy button. A buy click opens a confirm window through message
 * 32879, and on confirm it checks the player's money and sends the shop buy request. OnItemChange
 * refreshes the row only in bag-check mode, and Clear resets it for reuse.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;

public class QuickBuyItem : MonoBehaviour
{
    public CommonItem item;
    public UILabel m_lbl_price;
    public UILabel m_lbl_buyLabel;
    public UILabel m_lbl_curNum;
    public UISprite m_spt_currency;
    public UIButton m_btn_buy;

    public string m_module = "default";

    private int m_itemId;
    private int m_id;
    private int m_price;
    private int m_num = 1;
    private int m_currency;
    private bool m_checkBagItem;
    private bool m_autoUse;
    private bool isLoadDone = false;

    private void Awake()
    {
        m_btn_buy.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }
    public void SetParam(int itemTypeId, int id, int price, int currency, bool autoUse, bool checkBagItem, string module)
    {       
        // An empty module name logs an error and returns at once, so the row keeps its previous
        // data.
        if (string.IsNullOrEmpty(module)) { Debug.LogError("Module name is null or empty!!!"); return; }
        isLoadDone = false;
        // isLoadDone stays false until the icon-load callback runs. Until then OnBuyButtonClick
        // ignores clicks, so the confirm text always has the item definition.
        item.SetItem(itemTypeId, true,(InterItemDef p) => { isLoadDone = true; return;});
        m_itemId = itemTypeId;
        m_id = id;
        m_price = price;
        m_currency = currency;     
        m_module = module;
        m_autoUse = autoUse;
        m_checkBagItem = checkBagItem;
        UpdateView();
    }     

    private void UpdateView()
    {
        // Clearing first leaves exactly one click handler after each refresh. Without it, buy and
        // use handlers would stack up on the same button.
        m_btn_buy.onClick.Clear();

        long itemNum = Global.GetItemNum(m_itemId);
        if (m_checkBagItem && itemNum > 0)
        {
            m_lbl_buyLabel.text = "使用";
            m_btn_buy.onClick.Add(new EventDelegate(OnQuickUseItem));
            m_spt_currency.spriteName = "empty";
            m_lbl_price.text = string.Empty;
            // The bag count is a long and is cut to int for the label. A count of 0 or less shows
            // no label text.
            SetCurrentNum((int)itemNum);
        }
        else
        {
            m_lbl_buyLabel.text = m_autoUse ? "购买并使用" : "购买";
            m_btn_buy.onClick.Add(new EventDelegate(OnBuyButtonClick));
            m_spt_currency.spriteName = Global.GetCurrencyIcon(m_currency);
            m_lbl_price.text = m_price.ToString();
            SetCurrentNum(0);
        }
    }

    private void SetCurrentNum(int num)
    {
        if (m_lbl_curNum != null)
        {
            if (num > 0)
            {
                m_lbl_curNum.text = "拥有：" + num;
            }
            else
            {
                m_lbl_curNum.text = string.Empty;
            }              
        }
    }

	public void OnItemChange()
    {
        if (m_checkBagItem)
        { 
            UpdateView();
        }
    }

    public void OnBuyButtonClick()
    {                      
        if (!isLoadDone) return;

        // Black is the fallback color tag when no item definition is loaded. The name is closed
        // with "[-]" below.
        string itemName = "[000000]";
		if (item.ItemDef != null) {
			itemName = EquipUtil.GetEffectColorCode (item.ItemDef.mQuality);
		}
        ConfirmWindowParam confirmWindowParam =
            new ConfirmWindowParam()
            {
                text = string.Format("您确定要花费{0}{1}购买{2}*{3}", new object[] {m_price, Global.GetCurrencyName(m_currency), itemName+ (item.ItemDef != null ? item.ItemDef.mName : string.Empty) +"[-]", m_num.ToString()}),
                clickbutton = (bool ok) =>
                {
                    if (ok)
                    {
                        // The total checked is m_num * m_price, for example 1 * 50 = 50 in
                        // m_currency. The request is sent only when CheckMoneyEnough returns true.
                        if (Global.CheckMoneyEnough(m_currency, m_num * m_price, true))
                        {
                            Shop.Msg_C_S_Shop_Buy req = new Shop.Msg_C_S_Shop_Buy();
                            req.nID = m_id;
                            req.nCount = m_num;
                            req.nParam1 = m_autoUse ? 1 : 0;    //是否直接使用，0否 1是
                            Global.SendLuaMsg("Shop", (int)ShopProtocol.C2S_BUY_ITEM, req);
                        }
                    }
                },
                needSelelctTipControl = true,
                selectKey = m_module
            };
        MsgDispatch.SendMsg(32879, confirmWindowParam);                                                               
    }

    public void OnQuickUseItem()
    {
        // Uses one unit from the bag slot of the item found for this type. If none is found,
        // nothing is sent.
        InterItem item = Global.GetItemInBagById(m_itemId);
        if (item != null)
        {
            Global.mInterClient.BagUseItem(item.mPosition, item.mTypeID, 1);
        }
    }

    public void Clear()
    {
        item.Clear();       
        m_lbl_price.text = string.Empty;

        // -1 marks the row as having no shop entry until the next SetParam.
        m_id = -1;
        m_price = -1;
        m_num = 1;
        m_currency = -1;
    }
}
