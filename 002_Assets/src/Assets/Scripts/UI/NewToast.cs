/*
 * A panel driven by NPC talk messages for window 3 or by AFUIInit parameters. SetData branches on
 * talkid: 0 fills the header tips and stores the NPC id, above 10000 opens the BuyPanel, above
 * 1000 updates one wine row's button, and anything else rebuilds the grid as that page. Message
 * text is split on '?' into segments, then on ':' into rows and ',' into fields. The header
 * countdown ends in CountOver, which sends "100" to the NPC two seconds later. Item-change events
 * only refresh each row's counts.
 */
using System;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

public class NewToast : AFUI
{
    public UILabel labelRemainCount;
    public UILabel labelTime;
    public UILabel labelTimeDesciption;
    public UIScrollBar mScroll;
    public GameObject winePrefab;
    public UIGrid wineGrid;
    public BuyPanel buyPanel;

    /// <summary>
    /// Set only by talkid 0 messages. The buy, drink and page paths all reuse it, so a tip message
    /// must arrive before they address the right NPC.
    /// </summary>
    public int toastID = 0;
    /// <summary>
    /// Taken from the fourth comma field of the tip message and copied into each row's page detail.
    /// </summary>
    int _pageItemMaxNum = 0;

    /// <summary>
    /// Stays -1 until the first page message arrives.
    /// </summary>
    private int _currentPage = -1;

    public override void AFUIInit(object param)
    {
        SetData((Dictionary<object, object>)param);
    }

    void Awake()
    {
        mScroll.Velvovan_IsChange = true;
        mScroll.barSize = 0.125f;
        // Registered here and removed in OnDestroy, so every listener added is also taken away.
        MsgDispatch.AddListener((int)Agent.MSG_NPC_TALK, OnNpcTalkWindow);
        MsgDispatch.AddListener((int)Agent.MSG_ITEM_CHANG, OnItemChange);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)Agent.MSG_NPC_TALK, OnNpcTalkWindow);
        MsgDispatch.RemoveListener((int)Agent.MSG_ITEM_CHANG, OnItemChange);
    }

    void OnNpcTalkWindow(object param)
    {

        Dictionary<object, object> temp = (Dictionary<object, object>)param;
        // Messages for any other window id are ignored.
        int windowID = (int)temp["windowid"];
        if (windowID != 3)
        {
            return;
        }
        this.SetData(temp);
    }

    void OnItemChange(object param)
    {
        RefreshWineNums();
    }

    /// <summary>
    /// Examples: talkid 0 gives tips, 10001 gives a purchase, 1001–10000 gives a drink-button
    /// update, and 1–1000, 0-excluded negatives and the like are treated as a page number.
    /// </summary>
    public void SetData(Dictionary<object, object> param)
    {
        int talkid = (int)param["talkid"];
        string msg = (string)param["msg"];

        if (talkid == 0)
        {
            // srcid arrives boxed as a uint, so it must be unboxed as uint before the int cast.
            // Unboxing it straight to int would throw InvalidCastException.
            this.toastID = (int)(uint)param["srcid"];
            ParseTipMsg(msg);
        }
        else if (talkid > 10000)
        {
            BuyWine(talkid, msg);
        }
        else if (talkid > 1000)
        {
            RefreshDrinkButton(talkid, msg);
        }
        else
        {
            _currentPage = talkid;
            ClearItems();
            ParseItemsMsg(msg);
        }

    }

    private void BuyWine(int talkid, string msg)
    {
        // Only the text before the first '?' is used. "X,1,50?..." gives name X, money type 1 and
        // price "50". Fewer than three fields throws IndexOutOfRangeException.
        string[] detail = msg.Split(new char[] { '?' })[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        buyPanel.mname = detail[0];
        // If the money type cannot be parsed, TryParse sets moneyType to 0.
        int.TryParse(detail[1], out buyPanel.moneyType);
        buyPanel.price = detail[2];
        buyPanel.talkid = talkid;
        buyPanel.npcid = this.toastID;
        buyPanel.InitializeBuy();
    }

    public void RefreshWineNums()
    {
        foreach (Transform iter in wineGrid.transform)
        {
            Wine wine = iter.GetComponent<Wine>();
            if (wine != null)
            {
                wine.SetIconAndNumAndEffect();
            }

        }
    }

    /// <summary>
    /// Every row whose item id equals talkid gets the message text, and each match also lowers the
    /// remaining count by one.
    /// </summary>
    private void RefreshDrinkButton(int talkid, string msg)
    {
        foreach (Transform iter in wineGrid.transform)
        {
            Wine wine = iter.gameObject.GetComponent<Wine>();
            if (wine != null && wine.GetItemId() == talkid)
            {
                wine.SetButtonTextAndCountDown(msg);
                LeftDrink();
            }
        }
    }

    /// <summary>
    /// The count stops at "0". Any other non-numeric text parses as 0 and becomes "-1".
    /// </summary>
    void LeftDrink()
    {
        if (labelRemainCount.text == "0")
        {
            return;
        }
        int count = 0;
        int.TryParse(labelRemainCount.text, out count);
        labelRemainCount.text = (count - 1) + string.Empty;
    }

    /// <summary>
    /// Destroy only takes effect at the end of the frame, so DetachChildren removes the rows from
    /// the grid at once. This keeps the old rows out of the next Reposition.
    /// </summary>
    private void ClearItems()
    {
        foreach (Transform wine in wineGrid.transform)
        {
            Destroy(wine.gameObject);
        }
        wineGrid.transform.DetachChildren();
    }

    /// <summary>
    /// At least two '?' segments are required. The first segment holds the rows, separated by ':',
    /// and each row holds comma-separated fields.
    /// </summary>
    private void ParseItemsMsg(string msg)
    {
        string[] items;
        if (!isSplitLengthRight(msg, out items)) { return; }

        string[] wineArray = items[0].Split(new char[] { ':' }, StringSplitOptions.RemoveEmptyEntries);

        for (int i = 0; i < wineArray.Length; i++)
        {
            WineDetail detail;
            string[] singleWine = wineArray[i].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
            ConstructItemDetail(out detail, singleWine);
            // The order is the 1-based position of the row within the page.
            AddPageInfoToItemDetail(i, ref detail);
            SetItem(detail);
        }

        this.wineGrid.Reposition();
    }

    void AddPageInfoToItemDetail(int i, ref WineDetail detail)
    {
        detail.pgDetail.page = _currentPage;
        detail.pgDetail.order = i + 1;
        detail.pgDetail.npcID = toastID;
        detail.pgDetail.pageItemMaxNum = _pageItemMaxNum;
    }

    void SetItem(WineDetail detail)
    {
        // Reparenting keeps the world scale, so localScale is reset afterwards to undo the
        // parent's scaling.
        GameObject wineItem = (GameObject)GameObject.Instantiate(winePrefab, Vector3.one, Quaternion.identity);
        wineItem.transform.parent = wineGrid.transform;
        wineItem.transform.localScale = Vector3.one; ;
        Wine wine = wineItem.GetComponent<Wine>();
        wine.setDetail(detail);
        // Each row is given the scroll view found above the grid.
        wine.SetScrollView(wineGrid.GetComponentInParent<UIScrollView>());
    }


    /// <summary>
    /// The fields are name, button count, drink text and drink state; then cube text and cube state
    /// only when the count is 2; then exp and description. That makes 6 fields for count 1 and 8
    /// for count 2. Fewer fields throws IndexOutOfRangeException.
    /// </summary>
    private static void ConstructItemDetail(out WineDetail detail, string[] item)
    {
        detail = new WineDetail();
        int index = 0;
        detail.name = item[index++];
        int.TryParse(item[index++], out detail.btn_num);
        detail.btn_drink_text = item[index++];
        int.TryParse(item[index++], out detail.btn_drink_state);

        if (detail.btn_num == 2)
        {
            detail.btn_cube_text = item[index++];
            int.TryParse(item[index++], out detail.btn_cube_state);
        }

        int.TryParse(item[index++], out detail.exp);
        detail.descript = item[index++];
    }

    private void ParseTipMsg(string msg)
    {
        string[] items;
        if (!isSplitLengthRight(msg, out items)) { return; }
        string[] detail = items[0].Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        // A valid tip needs at least two '?' segments and four comma fields in the first one.
        if (detail.Length < 4) { return; }
        SetTopTips(detail);
    }

    bool isSplitLengthRight(string msg, out string[] items)
    {
        items = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        if (items.Length < 2) { return false; }
        return true;
    }

    /// <summary>
    /// Field 0 is the time, field 1 the remaining count and field 3 the page size; field 2 is not
    /// read. The method then sends "101" to the NPC, picks the caption and starts the countdown on
    /// labelTime with CountOver as its callback.
    /// </summary>
    private void SetTopTips(string[] splits)
    {
        this.labelTime.text = splits[0];
        this.labelRemainCount.text = splits[1];
        int.TryParse(splits[3], out _pageItemMaxNum);
        Global.mInterClient.NpcTalk(this.toastID, "101");
        UpTipsSet();
        Wine.RefreshButtonText(this.labelTime, 1, this, CountOver);
    }

    void UpTipsSet()
    {
        // Time text containing "-" selects the first caption and its positions; any other text
        // selects the second.
        if (labelTime.text.Contains("-"))
        {
            labelTimeDesciption.text = "烤火经验翻倍进行中！距离本次活动结束还有：";
            labelTimeDesciption.transform.localPosition = new Vector3(188, 185, 0);
            labelTime.transform.localPosition = new Vector3(209, 185, 0);
        }
        else
        {
            labelTimeDesciption.text = "每天12:30-13:30烤火经验翻倍，距离下次活动开启还有：";
            labelTimeDesciption.transform.localPosition = new Vector3(238, 185, 0);
            labelTime.transform.localPosition = new Vector3(288, 185, 0);
        }
    }

    /// <summary>
    /// Shows a placeholder in the time label. RefreshPanel is invoked by name after 2 seconds, so
    /// renaming that method breaks the refresh without any error.
    /// </summary>
    public void CountOver()
    {
        labelTime.text = "准备中...";
        Invoke("RefreshPanel", 2);
    }

    void RefreshPanel()
    {
        Global.mInterClient.NpcTalk(this.toastID, "100");
    }

    public void Close()
    {
        UIManager.GetInstance().Close("toastpanel");
    }
}
