/*
 * Shows the tooltip for an item. Init works out the type ID from the item, the given ID or a name,
 * and makes sure the item's description is cached. It then fills either the equipment panels, with
 * an optional comparison against the worn item, or the plain prop panel. If a description is
 * missing, Init requests it and RetryInit reruns Init after half a second, with requestNum
 * counting the tries. InitItemTipPanel registers the buttons once, InitButton shows them per tip
 * from a name-to-callback map, and ItemTipButtonMsg closes the tip through CloseTip.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class ItemTipPanel : MonoBehaviour {

    /// <summary>
    /// Set in Awake, so it refers to the panel that woke last.
    /// </summary>
    public static ItemTipPanel Instance;

    public ExplanationBG itemTipsOne;//装备 套装提示面板
    public ExplanationBG itemTipsTwo;//战力比较面板
    public PropTipPanel propTip;//羽毛、道具基本提示面板

    /// <summary>
    /// Reset to 0 once a description is found, or after the sixth failed attempt gives up.
    /// </summary>
    int requestNum;//请求次数，最多5次，之后错误

    public UIPanel mItemTipPanel;//物品tip大面板的透明度

    public GameObject Content;//是否显示Tips

    /// <summary>
    /// The description of the item being shown, taken from the client cache by Init.
    /// </summary>
    InterItemDef itemDef1;
    InterItemDef itemDef2;
    InterItemDef itemDef3;

    public UIGrid ButtonGrid;
    /// <summary>
    /// Buttons assigned in the inspector. InitItemTipPanel keys them by their GameObject names, so
    /// the names must be unique and InitItemTipPanel must run only once; Dictionary.Add throws on a
    /// duplicate.
    /// </summary>
    public List<ItemTipButtonMsg> ButtonArr = new List<ItemTipButtonMsg>();
    /// <summary>
    /// The keys keep the original names even after InitButton renames the objects.
    /// </summary>
    Dictionary<string, ItemTipButtonMsg> mButtonList = new Dictionary<string, ItemTipButtonMsg>();

    ItemTipPanelHelper helper = new ItemTipPanelHelper();

    public GameObject mTargetTip;//引导TIP

    /// <summary>
    /// 因为点击了某个按钮而使面板可以强制关闭
    /// 比如 出售不需要打开背包，点击出售直接关闭面板
    /// </summary>
    public bool readyClose = true;

    public void InitItemTipPanel() {
        for(int i = 0; i < ButtonArr.Count; i++) {
            ButtonArr[i].SetItemTipPanel(this);
            mButtonList.Add(ButtonArr[i].name, ButtonArr[i]);
        }
    }

    void Awake() {
        // Buttons and content start hidden; InitButton and Init turn them back on.
        Instance = this;
        ButtonGrid.gameObject.SetActive(false);
        Content.SetActive(false);
    }

    /// <summary>
    /// Hides every registered button, then shows and wires only those whose key is in buttonParam,
    /// skipping unknown keys. For example, the keys "UseButton" and an unregistered "Foo" show only
    /// UseButton, renamed "0_UseButton", since i counts only the buttons actually shown. A null map
    /// leaves the buttons as they were.
    /// </summary>
    public void InitButton(Dictionary<string, ItemTipButtonMsg.ClickCallBack> buttonParam) {
        if(buttonParam == null) {
            return;
        }

        // StartCoroutine can't run on an inactive GameObject, so the panel is activated first.
        if(!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }

        foreach(ItemTipButtonMsg item in mButtonList.Values) {
            item.gameObject.SetActive(false);
        }

        int i = 0;
        foreach(string type in buttonParam.Keys) {
            if(!mButtonList.ContainsKey(type)) {
                continue;
            }

            mButtonList[type].gameObject.SetActive(true);
            // Each rename adds the button's position in the map as a prefix, so the names follow
            // the map's order.
            mButtonList[type].name = i + "_" + type;
            mButtonList[type].SetCallBack(buttonParam[type]);

            i++;
        }

        StartCoroutine( DelayButtonGridReposition() );
    }

    /// <summary>
    /// The panel GameObject stays active, so the next Init or InitButton can reuse it.
    /// </summary>
    public void CloseTip() {
        Content.SetActive(false);
        ButtonGrid.gameObject.SetActive(false);
        if(mTargetTip != null) {
            mTargetTip.SetActive(false);
        }
    }

    /// <summary>
    /// Shows the grid and lays it out a tenth of a second after InitButton has set which buttons
    /// are active.
    /// </summary>
    IEnumerator DelayButtonGridReposition() {
        yield return new WaitForSeconds(0.1f);

        ButtonGrid.gameObject.SetActive(true);
        ButtonGrid.Reposition();
    }

    /// <summary>
    /// Started by RetryInit, this waits half a second and then calls Init again with the arguments
    /// RetryInit packed. The keys read here must match the ones RetryInit adds.
    /// </summary>
    IEnumerator UpdataInterDef( object p )
    {
        yield return new WaitForSeconds(0.5f);
        Dictionary<string, object> param=(Dictionary<string, object>)p;
        Init((InterItem)param["interItem"], (int)param["TypeID"], (string)param["ItemName"], (bool)param["contrast"], (bool)param["strong"], (int)param["targetId"], (bool)param["ISbinding"]);

    }
    /// <summary>Opens the tip again once the item's description may have come (half a second), at most five times in a row.</summary>
    void RetryInit(InterItem interItem, int TypeID, string ItemName, bool contrast, bool strong, int targetId, bool ISbinding, object missing)
    {
        Dictionary<string, object> p = new Dictionary<string, object>();
        p.Add("interItem", interItem);
        p.Add("TypeID", TypeID);
        p.Add("ItemName", ItemName);
        p.Add("contrast", contrast);
        p.Add("strong", strong);
        p.Add("targetId", targetId);
        p.Add("ISbinding", ISbinding);
        // Counts tries across consecutive Init calls. The sixth failure logs the missing name or
        // ID and resets the counter instead of retrying.
        requestNum++;
        if (requestNum <= 5)
        {
            // The coroutine is started by its name string, so UpdataInterDef must keep that name.
            StartCoroutine("UpdataInterDef", p);
        }
        else
        {
            requestNum = 0;
            Debug.LogError("请求服务端物品5次失败，服务端没有该物品" + missing);
        }
    }
    /// <summary>
    /// The type ID comes from interItem when one is given, otherwise from TypeID, otherwise from a
    /// search of the cached descriptions for ItemName. When none of these is available, Init logs
    /// and returns after Content has already been shown. A missing description is requested from
    /// the server, and Init returns until RetryInit reruns it.
    /// </summary>
    public void Init(InterItem interItem, int TypeID = 0, string ItemName = "",bool contrast = true,bool strong = true, int targetId = -1, bool ISbinding = false) {
        if(!gameObject.activeSelf) {
            gameObject.SetActive(true);
        }

        TransformUtil.SetScale(this.transform, Global.uiFactor * UICamera.mainCamera.orthographicSize);

        Content.SetActive(true);

        if(interItem != null) {
            TypeID = interItem.mTypeID;
        }
        else if(TypeID <= 0)
        {
            if (ItemName == string.Empty)
            {
                Debug.Log("所需参数不足");
                return;
            }
            var isFind = false;
            // This is a linear scan under the cache lock, and the first description with an equal
            // name wins. If nothing matches, a lookup by name is requested with ID 0 and the retry
            // keeps TypeID at 0, so the name search runs again after the reply.
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (var element in Global.mInterClient.mItemDesp2.Values)
                {
                    if (element.mName == ItemName)
                    {
                        isFind = true;
                        TypeID = element.mTypeID;
                        break;
                    }
                }
                if (!isFind)
                {
                    Global.mInterClient.GetItemDesp(0, ItemName);
                    RetryInit(interItem, TypeID, ItemName, contrast, strong, targetId, ISbinding, ItemName);
                    return;
                }
            }
        }
        lock (Global.mInterClient.mItemDesp2)
        {
            // Even a known ID needs a cached description; a missing one is requested by ID and
            // Init is retried.
            if (!Global.mInterClient.mItemDesp2.ContainsKey(TypeID))
            {
                Global.mInterClient.GetItemDesp(TypeID, string.Empty);
                RetryInit(interItem, TypeID, ItemName, contrast, strong, targetId, ISbinding, TypeID);
                return;
            }
            itemDef1 = Global.mInterClient.mItemDesp2[TypeID];
            requestNum = 0;
        }

        // Equipment uses the two ExplanationBG panels; every other item uses propTip.
        if(InterItemDef.IsEquipment(TypeID)) {
            propTip.gameObject.SetActive(false);
            // With a comparison found, itemTipsOne sits at x -84 and the buttons at x 400; without
            // one, they sit at -200 and 285.
            if(contrast) {
                InterItem item = null;
                // This local hides the itemDef2 field, which stays unchanged. GetItemDef returns
                // the description of the worn item for the same slot, with keyPos 0.
                InterItemDef itemDef2 = helper.GetItemDef(TypeID, 0, out item);
                if(itemDef2 != null && item != null) {
                    this.itemTipsTwo.SetPanelShow(item, itemDef2, false);
                    this.itemTipsOne.transform.localPosition = new Vector3(-84, 153, 0);
                    this.ButtonGrid.transform.localPosition = new Vector3(400, 210, 0);
                    this.itemTipsTwo.gameObject.SetActive(true);
                }
                else {
                    this.itemTipsTwo.gameObject.SetActive(false);
                    this.itemTipsOne.transform.localPosition = new Vector3(-200, 153, 0);
                    this.ButtonGrid.transform.localPosition = new Vector3(285, 210, 0);
                }
            }
            else {
                this.itemTipsTwo.gameObject.SetActive(false);
                this.itemTipsOne.transform.localPosition = new Vector3(-200, 153, 0);
                this.ButtonGrid.transform.localPosition = new Vector3(285, 210, 0);
            }
            this.itemTipsOne.SetPanelShow(interItem, itemDef1,ISbinding);
            this.itemTipsOne.gameObject.SetActive(true);
        }
        else {
            propTip.SetPanelShow(interItem, itemDef1,ISbinding);
            // The y position follows the background height: -50 + (height - 175) / 2. A height of
            // 275 gives y 0, and 175 gives -50. The buttons then sit 54 above that y.
            propTip.transform.localPosition = new Vector3(propTip.transform.localPosition.x,
				                                              -50 + (propTip.mBG.height - 175) / 2, 0);
            this.itemTipsOne.gameObject.SetActive(false);
            this.itemTipsTwo.gameObject.SetActive(false);
            propTip.gameObject.SetActive(true);
            this.ButtonGrid.transform.localPosition = new Vector3(290, 54 + propTip.transform.localPosition.y, 0);
        }

    }

    /// <summary>
    /// retValue must be the image bytes and param the target UITexture. The texture is replaced
    /// only when decoding returns a non-null Texture2D.
    /// </summary>
    void LoadDone1(object retValue, object param)
    {
        byte[] textureValue = (byte[])retValue;
        UITexture texture = (UITexture)param;
        Texture2D t = Global.byte2texture(textureValue);
        if( null != t)
        {
            texture.mainTexture = t;
        }
    }

    void SetAttribute(InterItem interItem, string tag) {
    }

    void SetUpgradeCount(InterItem interItem, string tag) {

        switch(tag) {
            case "One":
                break;
            default:
                break;
        }
    }

    void SetDesp(Dictionary<string, string> param, ExplanationBG itemTipsPanel) {
        foreach(string key in param.Keys) {
            Debug.Log("Key" + key);
        }
        foreach(string value in param.Values) {
            Debug.Log("value" + value);
        }
    }

    /// <summary>
    /// Fills the tip rows from a key-to-text map. "Name" goes to labelName. Then each non-empty key
    /// in IGNORE_ARR is handled in the array's order, taking a label and, except for UpgradeCount,
    /// a separator sprite. Labels and sprites are reused by index or cloned from the first entry
    /// when the lists are too short. The collected rows are passed to Reposition together with box.
    /// </summary>
    void SetDesp(Dictionary<string, string> param, List<UILabel> labelList, List<UISprite> separated, List<Transform> stoneItemList, List<UISprite> upgradeCountList,UISprite box, InterItem interItem, UILabel labelName, UILabel labelPower,GameObject powerTips, Transform allOffset)
    {

        // Shared index into labelList and separated: a Need row advances it by 2, because its text
        // fills two labels, and any other row by 1. For example, with Need, Attribute and
        // SellPrice present, Need uses separated[0]; Attribute uses labelList[2] and separated[2];
        // SellPrice uses index 3.
        int temp = 0;

        List<TipsItem> tips = new List<TipsItem>();

        string[] IGNORE_ARR = {
            "Need",
            "UpgradeCount",
            "Dissipative",
            "Attribute",
            "Suit",
            "ShenQi",
            "Strengthen",
            "Wash",
            "Stone",
            "SellPrice",
            "Desp"
        };

        if(param.ContainsKey("Name")) {
            labelName.text = TipStringHander(param["Name"]);
        }

        for(int i = 0; i < IGNORE_ARR.Length; i++) {
            if(param.ContainsKey(IGNORE_ARR[i]) && param[IGNORE_ARR[i]] != string.Empty) {
                TipsItem tipsItem = new TipsItem();
               
				if(IGNORE_ARR[i] == "Need") {
                    tipsItem = helper.TipStringNeedHander(tipsItem, param[IGNORE_ARR[i]], labelList);
                    tipsItem.mTipsType = TipsItem.TipsType.Need;
                    tips.Add(tipsItem);

                    if(param.Count > 0) {
                        if(separated.Count > temp) {
                            tipsItem = new TipsItem();
                            tipsItem.mTipsType = TipsItem.TipsType.Separated;
                            tipsItem.mSeparatedSprite = separated[temp];
                            tips.Add(tipsItem);
                        }
                        else {
                            tipsItem = new TipsItem();
                            // When no sprite exists at index temp, the first separator is cloned
                            // under the same parent with unit scale and appended, so later tips
                            // can reuse it.
                            UISprite clone = GameObject.Instantiate(separated[0].gameObject).GetComponent<UISprite>();//克隆
                            clone.gameObject.transform.parent = separated[0].gameObject.transform.parent;
                            clone.gameObject.transform.localScale = Vector3.one;
                            tipsItem.mTipsType = TipsItem.TipsType.Separated;
                            tipsItem.mSeparatedSprite = clone;
                            separated.Add(clone);
                            tips.Add(tipsItem);
                        }
                    }

                    temp = temp + 2;
                }
                else {
                    
                    if(labelList.Count > temp) {
                        labelList[temp].text = TipStringHander(param[IGNORE_ARR[i]]);
                    }
                    else {
                        // The missing label is cloned from the first one in the same way and kept
                        // in labelList for later tips.
                        UILabel clone = GameObject.Instantiate(labelList[0].gameObject).GetComponent<UILabel>();//克隆
                        clone.gameObject.transform.parent = labelList[0].gameObject.transform.parent;
                        clone.gameObject.transform.localScale = Vector3.one;
                        clone.text = TipStringHander(param[IGNORE_ARR[i]]);
						labelList.Add(clone);
                    }

                    labelList[temp].fontSize = 22;

                    // Stone rows carry and show the stone item transforms; UpgradeCount rows carry
                    // the upgrade sprites and move allOffset to y -26.
                    switch(IGNORE_ARR[i]) {
                        case "Stone" :
                            tipsItem.mTipsType = TipsItem.TipsType.Stone;
                            tipsItem.mStoneItemList = stoneItemList;
                            foreach( Transform item in stoneItemList )
                            {
                                item.gameObject.SetActive( true );
                            }
                            break;
                        case "Power":
                            labelList[temp].fontSize = 24;
                            break;
                        case "UpgradeCount":
                            tipsItem.mTipsType = TipsItem.TipsType.UpgradeCount;
                            tipsItem.mUpgradeCountList = upgradeCountList;
                            TransformUtil.SetY(allOffset, -26f);
                            break;
                    }

                    tipsItem.mDesp = labelList[temp];
                    tips.Add(tipsItem);

                    // UpgradeCount rows get no separator after them.
                    if(param.Count > 0 && !IGNORE_ARR[i].Equals("UpgradeCount")) {
                        if(separated.Count > temp) {
                            tipsItem = new TipsItem();
                            tipsItem.mTipsType = TipsItem.TipsType.Separated;
                            tipsItem.mSeparatedSprite = separated[temp];
                            tips.Add(tipsItem);
                        }
                        else {
                            tipsItem = new TipsItem();
                            UISprite clone = GameObject.Instantiate(separated[0].gameObject).GetComponent<UISprite>();//克隆
                            clone.gameObject.transform.parent = separated[0].gameObject.transform.parent;
                            clone.gameObject.transform.localScale = Vector3.one;
                            tipsItem.mTipsType = TipsItem.TipsType.Separated;
                            tipsItem.mSeparatedSprite = clone;
                            separated.Add(clone);
                            tips.Add(tipsItem);
                        }

                    }

                    temp++;
                }

                // The caller's dictionary is changed in place: afterwards it holds only the
                // entries this loop didn't handle.
                param.Remove(IGNORE_ARR[i]);
            }    
        }


        Reposition(tips, box);


    }

    void Reposition(List<TipsItem> tips, UISprite box) {
        
    }

    /// <summary>
    /// Waits 0.05 s, then starts SetMainPanelAlpha, which waits another 0.05 s before making the
    /// panel fully opaque.
    /// </summary>
    IEnumerator wait(Texture2D des, Texture2D des1, Texture2D des2)
    {
        yield return new WaitForSeconds(0.05f);

        StartCoroutine(SetMainPanelAlpha());
    }

    IEnumerator SetMainPanelAlpha()
    {
        yield return new WaitForSeconds(0.05f);

        mItemTipPanel.alpha = 1;
    }

    /// <summary>
    /// Turns HTML-like item text into bracketed colour text: "&lt;br&gt;" and "&lt;br/&gt;" become
    /// newlines, "&lt;/br&gt;" and "&lt;/font&gt;" are dropped, and "&lt;font color='#" becomes
    /// "[". The opening tag must be replaced before "'&gt;" becomes "]", so that "&lt;font
    /// color='#ff0000'&gt;Hot&lt;/font&gt;&lt;br&gt;x" gives "[ff0000]Hot\nx". Any other "'&gt;"
    /// also turns into "]". Null or empty input is returned as it is.
    /// </summary>
    string TipStringHander(string desp) {
        if(!string.IsNullOrEmpty(desp)) {
            desp = desp.Replace("<br>", "\n");
            desp = desp.Replace("<br/>", "\n");
            desp = desp.Replace("</br>", string.Empty);
            desp = desp.Replace("<font color='#", "[");
            desp = desp.Replace("'>", "]");
            desp = desp.Replace("</font>", string.Empty);
        }
        return desp;
    }

    public void SetLocalPositionX(float x) {
      
    }

    /// <summary>
    /// Looks the button up by its original inspector name, which still works after InitButton
    /// renames it. The lookup throws KeyNotFoundException if no button named "UseButton" was
    /// registered.
    /// </summary>
    public Transform GetUseButtonTransform() {
        return mButtonList["UseButton"].gameObject.transform;
    }

}
