/*
 * Shows a tiered book exchange list and sends exchange requests. Choosing a tier through Requestor
 * records the page ("1", "2" or "3") and asks for that page with request code 100. The reply comes
 * back through the BSPanelMenu notification, is deserialized in CommonLuaMsg and is handed to
 * SetItem, which fills reusable BookStoreItem rows. Pressing a row's button calls back into the
 * panel with the row's page and target type id, which is sent with code 101. Any item change makes
 * the panel re-request the current page without scrolling back to the top.
 */
using ZalvaNo;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using UnityEngine;
using System.IO;
using System.Xml.Serialization;
using BookShopPacketMsg;

public class BookStoreItem : MonoBehaviour
{
    public CommonItem requireItem;
    public CommonItem targetItem;
    public UILabel requireNum;
    public UILabel currentNum;
    public UIButton m_button;

    /// <summary>
    /// Set by the panel to its exchange handler; it receives the row's page and the target type id.
    /// </summary>
    public System.Action<string, string> onButtonClick;

    bool m_active;

    string m_page;

    private void Awake()
    {
        m_button.onClick.Add(new EventDelegate(OnExchangeClick));
        m_button.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }

    public void Set(string requireId, string targetId, int requiredNum, int current)
    {
        int rId = 0;
        // Ids that fail to parse become 0.
        int.TryParse(requireId, out rId);

        int tId = 0;
        int.TryParse(targetId, out tId);

        requireNum.text = requiredNum.ToString();
        // The owned count shows green when it meets the requirement and red otherwise; for
        // example, 3 required with 5 owned is green.
        SetCurrent(current, current >= requiredNum);

        requireItem.SetItem(rId, false);
        targetItem.SetItem(tId, false);
    }


    public void SetPage(string page)
    {
        this.m_page = page;
    }

    public void Clear()
    {
        targetItem.Clear();
        requireItem.Clear();
        currentNum.text = string.Empty;
        requireNum.text = "0";
        m_active = false;
        m_page = string.Empty;
    }

    void SetCurrent(int num, bool enough)
    {
        StringBuilder sb = new StringBuilder();
        sb.Append("[FFEFC9]（现有：[-]");
        sb.Append(enough ? "[00FF00]" : "[FF0000]");
        sb.Append(num);
        sb.Append("[-]");
        sb.Append("[FFEFC9]个）[-]");
        currentNum.text = sb.ToString();
    }

    /// <summary>
    /// Maps pages "1", "2" and "3" to tier words; any other page gives an empty string.
    /// </summary>
    string GetLv(string page)
    {
        switch (page)
        {
            case "1":
                return "低级";
            case "2":
                return "中级";
            case "3":
                return "高级";
            default:
                return string.Empty;
        }
    }

    void OnExchangeClick()
    {
        // Sends the page given by SetPage and the target's type id; the panel ignores the click
        // when either is empty, as after Clear.
        onButtonClick(m_page, targetItem.TypeId.ToString());

    }

}

public class BookStoreUIPanel : CustomBehavior
{
    /// <summary>
    /// System name used by every request this panel sends.
    /// </summary>
    const string SYSTEM = "BookShop";

    public UILabel m_title;
    public UIScrollView m_sv;
    public BookStoreItem m_prefab_item;
    public Transform m_itemRoot;

    int loadCount;
    int totalCount;

    List<BookStoreItem> m_itemList = new List<BookStoreItem>();

    string m_currentPage;
    string currentPage
    {
        get
        {
            return m_currentPage;
        }
        set
        {
            m_currentPage = value;
        }
    }
    protected virtual void Awake()
    {
        MsgDispatch.AddListener((int)UINotifyDefine.BSPanelMenu, CommonLuaMsg);
        MsgDispatch.AddListener((int)UINotifyDefine.ItemChangeNotify, OnItemChange);
    }


    protected virtual void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)UINotifyDefine.BSPanelMenu, CommonLuaMsg);
        MsgDispatch.RemoveListener((int)UINotifyDefine.ItemChangeNotify, OnItemChange);
    }
    bool isFresh;//每次刷新的时候不让ScrollView 回到顶部
    public override void Init(object param)
    {
        base.Init(param);
    }

    /// <summary>
    /// Each menu entry sets its page and requests that page's list.
    /// </summary>
    public override void Requestor(FullShieldWindowMsg menu)
    {
        switch (menu.menu)
        {
            case "低级技能":
                OnLowerClick();
                break;
            case "中级技能":
                OnMidClick();
                break;
            case "高级技能":
                OnHigherClick();
                break;
            default:
                break;
        }
    }

    public void SetItem(List<BookShopPacketMsg.sBookInfo> datas)
    {
        totalCount = datas.Count;
        loadCount = 0;

        // Rows in m_itemList are reused; each one is cleared and refilled with the current page,
        // the required and target ids, and the counts.
        UIUtils.SetUIItemList<sBookInfo, BookStoreItem>(m_itemRoot, m_prefab_item,
            datas, ref m_itemList, delegate(sBookInfo data, BookStoreItem item, int index)
            {
                item.Clear();
                item.SetPage(currentPage);
                item.Set(data.strSkill, data.strName, data.nNum, data.nCount);

                // The handler is attached once, so a reused row is not given it again.
                if (item.onButtonClick == null)
                {
                    item.onButtonClick = OnExchangeClick;
                }

            }, delegate()
            {
                // After the list is built, the scroll view returns to the top unless this load
                // came from Refresh.
                if (!isFresh)
                {
                    m_sv.ResetPosition();
                }
            }, true);
    }

    protected void CommonLuaMsg(object param)
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)param;

        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        Stream msg = (Stream)dic["msg"];

        // Only shop-window messages with the bookstore info talk id are read; a failure while
        // deserializing is logged, and the list stays as it was.
        if (windowid == (int)LuaWin.eLuaWindow_WNDShop)
        {
            try
            {
                switch (talkid)
                {
                    case (int)SHOP_SYSTEM_STATE.FREEALL_SHOP_SYSTEM_BOOKSTORE_INFO:
                        {
                            Msg_S_C_Book_Bhop_Info packet = Global.ProtoDeserialize<Msg_S_C_Book_Bhop_Info>(msg);
                            OnBookStoreInfoResp(packet);
                            break;
                        }
                }
            }
            catch (Exception e)
            {
                Debug.LogError(e.Message);
            }
        }
    }

    private void OnBookStoreInfoResp(Msg_S_C_Book_Bhop_Info info)
    {
        SetItem(info.listSkillBook);
    }

    void OnItemChange(object param)
    {
        // Any item change, such as one after an exchange, re-requests the current page so the
        // owned counts update.
        Refresh();
    }

    void OnLowerClick()
    {
        isFresh = false;
        currentPage = "1";
        Msg_C_S_Book_Bhop_Type packet = new Msg_C_S_Book_Bhop_Type();
        packet.strKey = currentPage;
        // Code 100 requests a page's list; code 101 below requests an exchange.
        Global.SendLuaMsg<Msg_C_S_Book_Bhop_Type>(SYSTEM, 100, packet);
    }

    void OnMidClick()
    {

        isFresh = false;
        currentPage = "2";
        Msg_C_S_Book_Bhop_Type packet = new Msg_C_S_Book_Bhop_Type();
        packet.strKey = currentPage;
        Global.SendLuaMsg<Msg_C_S_Book_Bhop_Type>(SYSTEM, 100, packet);
    }

    void OnHigherClick()
    {
        isFresh = false;
        currentPage = "3";
        Msg_C_S_Book_Bhop_Type packet = new Msg_C_S_Book_Bhop_Type();
        packet.strKey = currentPage;
        Global.SendLuaMsg<Msg_C_S_Book_Bhop_Type>(SYSTEM, 100, packet);
    }

    void OnExchangeClick(string page, string name)
    {
        // Rows with no page, or with no target id text, send nothing.
        if (string.IsNullOrEmpty(page) || string.IsNullOrEmpty(name)) return;
        Msg_C_S_Book_Bhop_Dui_Huan packet = new Msg_C_S_Book_Bhop_Dui_Huan();
        packet.strKey = page;
        packet.strName = name;
        Global.SendLuaMsg<Msg_C_S_Book_Bhop_Dui_Huan>(SYSTEM, 101, packet);
    }

    void Refresh()
    {
        // Set before sending, so the rebuild from the reply keeps the scroll position; the tier
        // handlers clear it again.
        isFresh = true;
        Msg_C_S_Book_Bhop_Type packet = new Msg_C_S_Book_Bhop_Type();
        packet.strKey = currentPage;
        Global.SendLuaMsg<Msg_C_S_Book_Bhop_Type>(SYSTEM, 100, packet);
    }
}
