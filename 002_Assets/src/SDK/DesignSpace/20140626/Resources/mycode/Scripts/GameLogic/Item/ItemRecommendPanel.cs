/*
 * Shows a pop-up that recommends two items, a left one and a right one, each with a button that
 * either uses the item or buys and then uses it. HandleParam opens the window. AFUIInit parses the
 * init string into a title, a text and two item IDs, then asks EquipUtil for each item's
 * description. Those callbacks fill in names and counts, and for an item the player doesn't hold
 * they request a shop list; the Goods reply then fills in the price. A buy click stores
 * waitForUseID and opens quick-buy, and the next ItemChangeID message tries to use that item and
 * closes the panel. An item flagged "guide" makes Start point a guide tip at its button.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class ItemRecommendPanel : AFUI {

    public UILabel labelTitle;
    public UILabel labelText;
    public UILabel itemNameLeft;
    public UILabel itemNameRight;
    public RewardItem itemLeft;
    public RewardItem itemRight;
    public UILabel labelActionLeft;
    public UILabel labelActionRight;
    public GameObject objCostLeft;
    public GameObject objCostRight;
    public UILabel labelCostLeft;
    public UILabel labelCostRight;

    private int itemIDLeft;
    private int itemIDRight;

    private bool guildLeft;
    private bool guildRight;

    private bool hasLeft;
    private bool hasRight;

    private bool mHasGuide;

    /// <summary>
    /// -1 means no purchase is pending, and OnItemChange does nothing while it holds that value.
    /// </summary>
    private int waitForUseID = -1;//标记待使用的道具ID(没有道具时自动购买成功道具使用)

    /// <summary>
    /// windowparam must hold "talkid" as an int and "msg" as a string, or the casts throw. Only the
    /// text before the first '?' is passed on as the panel's init parameter, so
    /// "T#X#1001_guide,1002_no?extra" opens with "T#X#1001_guide,1002_no".
    /// </summary>
    public static void HandleParam(Dictionary<object, object> windowparam)
    {
        int talkid = (int)windowparam["talkid"];
        string msg = (string)windowparam["msg"];

        UIManager.GetInstance().OpenCommon("itemrecommendpanel", Global.SplitString(msg, '?')[0], null);
    }

    void Awake() {
        // The listeners are added here and removed in OnDestroy, so shop replies and bag changes
        // reach the panel only while it exists.
        MsgDispatch.AddListener((int)MsgID.Goods, OnGetPage20Over);
        MsgDispatch.AddListener((int)MsgID.ItemChangeID, OnItemChange);
    }

    void Start()
    {
        // The flags are set by AFUIInit; if they are still false at this point, no guide is shown.
        if(guildLeft || guildRight)
        {
            LoadGuide();
        }
    }

    void OnDestroy() {
        MsgDispatch.RemoveListener((int)MsgID.Goods, OnGetPage20Over);
        MsgDispatch.RemoveListener((int)MsgID.ItemChangeID, OnItemChange);

        CloseGuide();
    }

    /// <summary>
    /// This handler runs only after a buy click has set waitForUseID, and only for a
    /// Dictionary&lt;string,int&gt; payload. The payload's contents aren't read: the change is just
    /// the cue to look in the bag. If TryUseItem finds the bought item, it is used and the panel
    /// closes; otherwise the panel stays open for a later change.
    /// </summary>
    void OnItemChange(object param) {
        if(waitForUseID == -1) {
            return;
        }
        if(param == null) {
            return;
        }
        Dictionary<string, int> dict = param as Dictionary<string, int>;
        if(dict == null) {
            return;
        }

        if(TryUseItem(waitForUseID)) {
            UIManager.GetInstance().Close("itemrecommendpanel");
        }
    }

    /// <summary>
    /// recvData["data"] must be a List&lt;InterGoods&gt;. Only sides the player doesn't hold get a
    /// price and a visible cost object. Each unowned side sends its own shop request, so this can
    /// run more than once, rewriting the same prices.
    /// </summary>
    void OnGetPage20Over(object param)
    {
        Dictionary<object,object> recvData = (Dictionary<object,object>)param;
        if (null == recvData)
        {
            return;
        }

        List<InterGoods> list = (List<InterGoods>)recvData[ "data"];
        if( !hasLeft)
        {
            int cost = GetPrice(list, itemIDLeft);
            labelCostLeft.text = cost.ToString();
            objCostLeft.SetActive(true);
        }
        if( !hasRight)
        {
            int cost = GetPrice(list, itemIDRight);
            labelCostRight.text = cost.ToString();
            objCostRight.SetActive(true);
        }
    }

    /// <summary>
    /// This is a linear search that returns the price of the first entry whose type_id matches. It
    /// returns 0 when the item isn't listed, so a missing item shows a cost of 0.
    /// </summary>
    int GetPrice(List<InterGoods> goods, int typeID)
    {
        foreach (InterGoods item in goods)
        {
            if (item.type_id == typeID)
            {
                return item.price;
            }
        }
        return 0;
    }

    /// <summary>
    /// param has the form "title#text#left,right", where each side is "typeID_flag" and the flag
    /// "guide" marks that side for the guide. For example, "T#X#1001_guide,1002_no" gives
    /// itemIDLeft 1001 with guildLeft true, and itemIDRight 1002 with guildRight false. Every part
    /// must be present, or the indexing or int.Parse throws.
    /// </summary>
    public override void AFUIInit(object param)
    {
        string paramStr = (string)param;
        string[] str = Global.SplitString( paramStr, '#');
        labelTitle.text = str[0];
        labelText.text = str[1];

        string[] shows = Global.SplitString( str[2], ',');
        itemIDLeft = int.Parse( Global.SplitString( shows [0], '_') [0]);
        guildLeft = Global.SplitString (shows[0], '_')[1].Equals("guide");
        itemIDRight = int.Parse( Global.SplitString( shows [1], '_') [0]);
        guildRight = Global.SplitString (shows[1], '_')[1].Equals("guide");

        EquipUtil.GetDesp(itemIDLeft, OnGetLeftDesp, null);
        EquipUtil.GetDesp(itemIDRight, OnGetRightDesp, null);
    }

    /// <summary>
    /// This is the EquipUtil.GetDesp callback for the left side. A positive bag count sets hasLeft,
    /// so the button uses the item. A count of 0 sets the buy-and-use label and requests the shop
    /// list, so that OnGetPage20Over can show the price.
    /// </summary>
    void OnGetLeftDesp(InterItemDef itemDef, object param) {
        itemNameLeft.text = itemDef.mName;

        int count = ItemUtil.CountItemNumber(itemDef.mTypeID);
        itemLeft.AutoSetData(itemDef.mTypeID, count.ToString(), false);

        if(count > 0) {
            labelActionLeft.text = "使用";
            hasLeft = true;
        }
        else {
            labelActionLeft.text = "购买并使用";
            hasLeft = false;

            Global.mInterClient.VcoinShopList(20, 0);
        }
    }

    /// <summary>
    /// Same as OnGetLeftDesp, but for the right side's labels and flag.
    /// </summary>
    void OnGetRightDesp(InterItemDef itemDef, object param) {
        itemNameRight.text = itemDef.mName;

        int count = ItemUtil.CountItemNumber(itemDef.mTypeID);
        itemRight.AutoSetData(itemDef.mTypeID, count.ToString(), false);

        if(count > 0) {
            labelActionRight.text = "使用";
            hasRight = true;
        }
        else {
            labelActionRight.text = "购买并使用";
            hasRight = false;

            Global.mInterClient.VcoinShopList(20, 0);
        }
    }

    public void OnClose() {
        UIManager.GetInstance().Close("itemrecommendpanel");
    }

    /// <summary>
    /// The guide calls this method by its name string, so it must keep this name. If the item is
    /// held, the panel closes right after the use attempt, whatever TryUseItem returns. Otherwise
    /// the panel stays open until OnItemChange uses the bought item.
    /// </summary>
    public void OnLeftAction() {
        if(hasLeft) {
            TryUseItem(itemIDLeft);
            UIManager.GetInstance().Close("itemrecommendpanel");
        }
        else {
            waitForUseID = itemIDLeft;
            ShowQuickBuy(waitForUseID);
        }
    }

    /// <summary>
    /// Like OnLeftAction, this method is called by name from the guide tip.
    /// </summary>
    public void OnRightAction() {
        if(hasRight) {
            TryUseItem(itemIDRight);
            UIManager.GetInstance().Close("itemrecommendpanel");
        }
        else {
            waitForUseID = itemIDRight;
            ShowQuickBuy(waitForUseID);
        }
    }

    void ShowQuickBuy(int itemID) {
        Dictionary<object, object> param = new Dictionary<object, object>();
        param.Add("windowid", (int)WindowID.WindowID_Quickbuy);
        param.Add("talkid", 0);
        // For item 1001, msg becomes "1001,1?||ItemRecommendPanel.cs".
        param.Add("msg", itemID + ",1?||ItemRecommendPanel.cs");
        MsgDispatch.SendMsg((int)MessageType.OPEN_WINDOW, param);
    }

    /// <summary>
    /// Under the items lock, the loop walks bag keys 0 to 48 in order and calls BagUseItem on the
    /// first item whose type matches, then returns true; keys above 48 are never checked. It
    /// returns false when there is no client or character, or no match.
    /// </summary>
    bool TryUseItem(int typeID) {
        if(Global.mInterClient != null && Global.mInterClient.mMainCharacter != null) {
            lock(Global.mInterClient.mMainCharacter.mItems) {
                for(int i = 0; i < 49; i++) {
                    if(Global.mInterClient.mMainCharacter.mItems.ContainsKey(i)) {
                        InterItem item = (InterItem)Global.mInterClient.mMainCharacter.mItems[i];
                        if(item.mTypeID == typeID) {
                            Global.mInterClient.BagUseItem(item.mPosition, item.mTypeID, 1);
                            return true;
                        }
                    }
                }
            }
        }

        return false;
    }

    /// <summary>
    /// mHasGuide lets CloseGuide know this panel opened a tip. The right button gets the guide only
    /// when the left one isn't flagged.
    /// </summary>
    void LoadGuide()
    {
        mHasGuide = true;
        if(GuideTip.Instance == null)
        {
            InitGuide();
        }
        if(guildLeft)
        {
            GuideTip.Instance.ShowGuide(labelActionLeft.transform, "yuan", 200, 200, 2, gameObject, "OnLeftAction", null, "点击选择");
        }
        else if(guildRight)
        {
            GuideTip.Instance.ShowGuide(labelActionRight.transform, "yuan", 200, 200, 2, gameObject, "OnRightAction", null, "点击选择");
        }
    }

    /// <summary>
    /// LoadGuide uses GuideTip.Instance right after this call, so the prefab's GuideTip must set
    /// Instance when it is instantiated. The tip is parented under the window manager and scaled to
    /// the UI camera's orthographic size.
    /// </summary>
    void InitGuide()
    {
        GameObject tPrefab = Resources.Load("GuideTips/GuideTips",typeof(GameObject)) as GameObject;
        GameObject tObject = Instantiate(tPrefab) as GameObject;

        tObject.transform.parent = AfWindowMgr.Instance.transform;
        TransformUtil.SetScale(tObject.transform, UICamera.mainCamera.orthographicSize);
        tObject.transform.localPosition = Vector3.zero;
    }
    
    void CloseGuide()
    {
        // The check makes sure a panel without a guide doesn't close a tip that something else
        // opened.
        if(mHasGuide)
        {
            mHasGuide = false;
            if(GuideTip.Instance != null)
            {
                GuideTip.Instance.CloseGuide(false);
            }
        }
    }
}
