using ZalvaNo;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class Equip : CustomBehavior
{
    //物品信息
    private InterMsg.InterItem mSelectItem; //当前选中的物品路标
    /// <summary>
    /// Set in the Inspector and read in Awake. It selects the grid layout, which item positions
    /// belong to this view, and which tip buttons appear.
    /// </summary>
    public EquipMode mMode;
    /// <summary>
    /// Subtracted from an item's server position to get its row in Equip2V3. It is 0 for bag views,
    /// 1000 for Depot and 20000 for GuildDepot, so depot position 1005 lands in slot 5. DragHandler
    /// adds it back when it sends a move.
    /// </summary>
    private int Offset = 0;
    /// <summary>
    /// The current display filter. It starts as ALLItem and only RefreshGoods changes it. Dragging
    /// works only while it is ALLItem.
    /// </summary>
    private EquipShowStat ShowStat;

    /// <summary>
    /// Width and height in pixels given to an icon widget, but only when LoadDone1 or LoadDone2
    /// builds a new material for it.
    /// </summary>
    public static int nIconSizeW = 65;
    public static int nIconSizeH = 65;

    public Transform mItemTip;//预制体引用
    public Transform mItemPanelDrag;
    public Shader Item_Shader;//Equip shader
    public GameObject Res_EquipSpr;//物品prefab
    public GameObject EquipItemBg;//物品底背景
    public Transform ItemBgParent;//底背景父物体
    public Transform ItemParent;//物品父物体
    public GameObject PlayerEquipPanelParent;
    private GameObject PlayerEquipPanel;
    public GameObject BagPortableShopButton;
    public GameObject BagPortableShopPanel;
    public UILabel CoinLabel;               //铜钱
    public UILabel IngotLabel;              //金钻
    public UILabel BindCoinLabel;           //银币
    public UILabel BindIngotLabel;          //绑定金钻
    /// <summary>
    /// Arrange sets this in Equip and AuctionHouseBag modes, and SortFinish clears it when message
    /// 16420 carries 0. While it is true, both page-turn handlers return at once.
    /// </summary>
    private bool ISSorting = false;         //是否排序中

    public GameObject DepotBuyTipPanel;
    public SkillSettingPanel mSkillSettingPanel;
    public SelectNumberPanel objResource;
    public Transform otherPanelTran;
    private EquipSpr nowEquipSpr;
    public GameObject EquipSelectObjResorce;

    /// <summary>
    /// Zero-based page on screen. The page handlers keep it within 0..MaxPage-1, and SetPagePoint
    /// mirrors it in the dots.
    /// </summary>
    int nCurrentPage = 0;
    public UISprite[] PagePoints;
    public Transform PageAni;
    /// <summary>
    /// How far PageAni slides per page. 415 equals five 83-wide cells and 332 equals four, so one
    /// slide shifts exactly one page of cells, except in SkillBag (see Initial).
    /// </summary>
    float PageAniDistance;
    /// <summary>
    /// While set, the next page-turn message for this mode only clears the flag and the page does
    /// not turn.
    /// </summary>
    [HideInInspector]
    public bool IsGoodsDrag = false;
    private InterMsg.InterItem DiscardItem;
    /// <summary>
    /// True while a discard, destroy or break-down confirmation is open and the item colliders are
    /// off. Arrange refuses to sort during that time.
    /// </summary>
    private bool ready_Discard = false;
    /// <summary>
    /// Set once StartGuide finds the guide triggered. CloseGuide does nothing unless it is set.
    /// </summary>
    private bool hasGuide = false;
    private GameObject DepotTipPanel;
    private GameObject DepotBuyPanel;
    private GameObject DepotBuyTip;

    public UIPanel mGrayPanel;
    private static ConfirmWindow.OKorCancle us;
    /// <summary>
    /// Slot table with 1000 rows, where the row is the slot number (position minus Offset). Column
    /// 0 holds the EquipArr index of the view in that slot, or -1 when empty. Columns 1 and 2 hold
    /// the slot's local x and y.
    /// </summary>
    private float[,] Equip2V3 = new float[1000, 3];
    /// <summary>
    /// Per-page grid shape and slot totals. Initial overrides them per mode; for example,
    /// GuildDepot uses 4×4 cells over 5 pages, which gives its 80 slots.
    /// </summary>
    private int column = 5;
    private int row = 5;
    private int MaxEquipNum = 75;
    private int MaxDepotNum = 75;
    private int MaxPage = 3;
    /// <summary>
    /// Icon materials keyed by icon id, so views that share an icon reuse one material. OnDestroy
    /// releases each material and its texture.
    /// </summary>
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    /// <summary>
    /// Item and binding state of the view last opened by showPanel or DoubleClickMsg. Every
    /// tip-button handler acts on this.
    /// </summary>
    private TargetData TargetObj = new TargetData();
    /// <summary>
    /// Background cells created by Init. Each Init call destroys them and builds them again.
    /// </summary>
    private List<GameObject> EquipBgArr = new List<GameObject>();
    /// <summary>
    /// Carries the icon id and the target texture through Global.netload.LoadData to the load
    /// callback, which needs both to cache and apply the material.
    /// </summary>
    private class LoadParam
    {
        public string IconID;
        public UITexture ItemTex;
    }

    /// <summary>
    /// Filters applied by ItemPosHander: all items; items marked valid for the player's job; items
    /// whose mCostCon fits the current guild contribution; or both of the last two conditions.
    /// </summary>
    public enum EquipShowStat
    {
        ALLItem = 0,
        JobItem,
        GuildContributeBuyItem,
        JobAndGuildContributeBuyItem,
    }
    /// <summary>
    /// The inventory views this component can show; the mode decides position range, offset, grid
    /// shape and the tip's buttons.
    /// </summary>
    public enum EquipMode
    {
        Equip,
        Depot,
        DepotBag,
        GuildBag,
        GuildDepot,
        SkillBag,
        AuctionHouseBag,
    }
    /// <summary>
    /// Builds the grid for the mode chosen in the Inspector before Start registers the long-lived
    /// listeners.
    /// </summary>
    void Awake()
    {
        Initial(mMode);
    }

    /// <summary>
    /// These four listeners stay registered for the object's whole life, even while it is disabled,
    /// and only OnDestroy removes them.
    /// </summary>
    void Start()
    {
        MsgDispatch.AddListener(16134, RefreshItem);
        MsgDispatch.AddListener(32904, OnResetEquipPowerTitle);
        MsgDispatch.AddListener(16144, Process_GameMoneyChange);
        MsgDispatch.AddListener(16420, SortFinish);

        //加载动画,主角属性已经加载完毕了.
        Global.uiMsgReceive.JiaZai.SetActive(true);
    }

    /// <summary>
    /// Paging, quick-slot and goods-position messages are handled only while the object is enabled;
    /// OnDisable removes the same four handlers.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener(33042, PageRightMove);
        MsgDispatch.AddListener(33041, PageLefttMove);
        MsgDispatch.AddListener(32907, enterEquipSelect);
        MsgDispatch.AddListener(33056, RefreshGoodsPos);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(33042, PageRightMove);
        MsgDispatch.RemoveListener(33041, PageLefttMove);
        MsgDispatch.RemoveListener(32907, enterEquipSelect);
        MsgDispatch.RemoveListener(33056, RefreshGoodsPos);
    }
    /// <summary>
    /// Unregisters the long-lived listeners, drops the view list, clears the new-item markers and
    /// releases the cached icon materials.
    /// </summary>
    void OnDestroy()
    {
        MsgDispatch.RemoveListener(16134, RefreshItem);
        MsgDispatch.RemoveListener(32904, OnResetEquipPowerTitle);
        MsgDispatch.RemoveListener(16144, Process_GameMoneyChange);
        MsgDispatch.RemoveListener(16420, SortFinish);
        EquipArr.Clear();
        // Depot clears the storage new-item markers; every other mode clears the bag markers.
        switch (mMode)
        {
            case EquipMode.Equip:
                ItemUtil.ClearAllNewTipBag();
                break;
            case EquipMode.AuctionHouseBag:
                ItemUtil.ClearAllNewTipBag();
                break;
            case EquipMode.DepotBag:
                ItemUtil.ClearAllNewTipBag();
                break;
            case EquipMode.Depot:
                ItemUtil.ClearAllNewTipStorage();
                break;
            case EquipMode.GuildBag:
                ItemUtil.ClearAllNewTipBag();
                break;
            case EquipMode.GuildDepot:
                ItemUtil.ClearAllNewTipBag();
                break;
            case EquipMode.SkillBag:
                ItemUtil.ClearAllNewTipBag();
                break;
        }
        // Each cached material and its main texture are passed to Global.RemoveTexResoure.
        foreach (KeyValuePair<string, Material> kvp in ItemMat)
        {
            Global.RemoveTexResoure(kvp.Value.mainTexture, false);
            Global.RemoveTexResoure(kvp.Value, false);
        }
        // Passing true also reports guide state 999, but only if a guide was shown.
        CloseGuide(true);
    }

    /// <summary>
    /// The parameter hides the field of the same name and is copied into it first. The mode switch
    /// then adjusts layout fields before the grid is built.
    /// </summary>
    void Initial(EquipMode mMode)
    {
        this.mMode = mMode;
        ItemTipPanel.Instance.CloseTip();
        // MaxEquipNum and PageAniDistance go back to their defaults on every call, before the mode
        // changes them.
        MaxEquipNum = 75;
        PageAniDistance = 415f;
        switch (mMode)
        {
            case EquipMode.Equip:
                Offset = 0;
                // Fills the four currency labels at once; later changes arrive through message
                // 16144.
                Process_GameMoneyChange(null);
                PlayerEquipPanel = (GameObject)UnityEngine.GameObject.Instantiate(Resources.Load("PlayEquipment/PlayEquipmentPanel"));
                PlayerEquipPanel.transform.SetParent(PlayerEquipPanelParent.transform);
                PlayerEquipPanel.transform.localPosition = Vector3.zero;
                PlayerEquipPanel.transform.localScale = Vector3.one;
                break;
            case EquipMode.AuctionHouseBag:
                Offset = 0;
                Process_GameMoneyChange(null);
                break;
            case EquipMode.Depot:
                Offset = 1000;
                MaxEquipNum += Global.mInterClient.mMainCharacter.mDepotSlotAdd;
                // Ceiling division over 25 cells per page. With 10 extra depot slots, MaxEquipNum
                // is 85 and (85 + 24) / 25 = 4 pages.
                MaxPage = (MaxEquipNum + row * column - 1) / (row * column);
                break;
            case EquipMode.DepotBag:
                Offset = 0;
                break;
            case EquipMode.GuildBag:
                Offset = 0;
                column = 4;
                row = 5;
                MaxPage = 4;
                PageAniDistance = 332f;

                break;
            case EquipMode.GuildDepot:
                Offset = 20000;
                column = 4;
                row = 4;
                MaxPage = 5;
                PageAniDistance = 332f;
                MaxEquipNum = 80;
                GuildUtil.ReqOpenGuildDepot();
                break;
            case EquipMode.SkillBag:
                Offset = 0;
                MaxPage = 3;
                // SkillBag cells are 87 wide, so a page spans 435 while PageAni still slides 415.
                // The page handlers shift both parents 20 further left per page to absorb the
                // difference.
                gridBGWidth = 87;
                ItemBgParent.localPosition = new Vector3(-176, 166, 0);
                ItemParent.localPosition = new Vector3(-176, 166, 0);

                break;
        }
        // InitArr must run before Init, because Init places the background cells at the
        // coordinates it writes. StartEquip runs both again after the frame ends.
        InitArr();

        Init();
        StartCoroutine(StartEquip());
    }

    /// <summary>
    /// Fills columns 1 and 2 of Equip2V3 page by page, then row by row, and marks every slot empty
    /// with -1. Slot = page*row*column + r*column + c. In the default 5×5 grid, slot 27 is page 1,
    /// row 0, column 2, at x = 2*83 + 415 = 581 and y = 0.
    /// </summary>
    private void InitArr()
    {
        int index = 0;
        float onePageWidth = gridBGWidth * column;
        for (int n = 0; n < MaxPage; n++)
        {
            for (int i = 0; i < row; ++i)
            {
                for (int j = 0; j < column; ++j)
                {
                    Equip2V3[index, 1] = j * gridBGWidth + onePageWidth * n;
                    // Rows grow downward, so y runs 0, -83, -166 and so on.
                    Equip2V3[index, 2] = (0 - i) * gridBGHeight;
                    Equip2V3[index, 0] = -1;
                    index++;
                }
            }
        }
    }

    /// <summary>
    /// Cell pitch. SkillBag widens the width to 87 in Initial, and DragHandler also uses the width
    /// for vertical steps.
    /// </summary>
    float gridBGWidth = 83;
    float gridBGHeight = 83;
    /// <summary>
    /// 初始化格子背景
    /// </summary>
    void Init()
    {
        // One background per slot up to MaxEquipNum, placed from Equip2V3. Each background's
        // ItemDrag gets the current mode as ObjParam.
        int count = MaxEquipNum;
        for (int i = 0; i < EquipBgArr.Count; i++)
        {
            GameObject.Destroy(EquipBgArr[i]);
        }
        EquipBgArr.Clear();

        for (int i = 0; i < count; i++)
        {
            GameObject item = GameObject.Instantiate(EquipItemBg) as GameObject;
            item.transform.parent = ItemBgParent;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(Equip2V3[i, 1], Equip2V3[i, 2], 0);
            ((ItemDrag)item.GetComponent<ItemDrag>()).ObjParam = mMode;
            EquipBgArr.Add(item);
        }
        // Updates the page dots so they match nCurrentPage after a rebuild.
        SetPagePoint();
    }

    /// <summary>
    /// Goes back one page (nCurrentPage decreases) and slides PageAni to x = -page*PageAniDistance;
    /// for example, returning to page 1 with 415 gives -415. The message carries an EquipMode, and
    /// only the instance showing that mode reacts.
    /// </summary>
    private void PageRightMove(object param)
    {
        if (ISSorting)
        {
            return;
        }
        EquipMode id = (EquipMode)param;
        if (mMode != id) return;
        // A drag just ended on this view, so this message is consumed without turning the page.
        if (IsGoodsDrag)
        {
            IsGoodsDrag = false;
            return;
        }
        // On page 0 nothing moves.
        if (nCurrentPage > 0)
        {
            nCurrentPage--;
            Vector3 from = new Vector3(PageAni.localPosition.x, PageAni.localPosition.y);
            Vector3 to = new Vector3(-nCurrentPage * PageAniDistance, PageAni.localPosition.y);
            PlayAnim(PageAni.gameObject, from, to, 0.3f);
            SetPagePoint();
        }
        // SkillBag parents move 20 further left per page: -176, -196 and -216 for pages 0 to 2.
        // This runs even when the page did not change.
        if (mMode == EquipMode.SkillBag)
        {
            switch (nCurrentPage)
            {
                case 0:
                    ItemBgParent.localPosition = new Vector3(-176, 166, 0);
                    ItemParent.localPosition = new Vector3(-176, 166, 0);
                    break;
                case 1:
                    ItemBgParent.localPosition = new Vector3(-196, 166, 0);
                    ItemParent.localPosition = new Vector3(-196, 166, 0);
                    break;
                case 2:
                    ItemBgParent.localPosition = new Vector3(-216, 166, 0);
                    ItemParent.localPosition = new Vector3(-216, 166, 0);
                    break;


            }
        }
    }

    /// <summary>
    /// Advances one page, up to MaxPage - 1. Otherwise it follows the same rules as PageRightMove.
    /// </summary>
    private void PageLefttMove(object param)
    {
        if (ISSorting)
        {
            return;
        }
        EquipMode id = (EquipMode)param;
        if (mMode != id) return;
        if (IsGoodsDrag)
        {
            IsGoodsDrag = false;
            return;
        }
        // On the last page nothing moves.
        if (nCurrentPage < MaxPage - 1)
        {
            nCurrentPage++;

            Vector3 from = new Vector3(PageAni.localPosition.x, PageAni.localPosition.y);
            Vector3 to = new Vector3(-nCurrentPage * PageAniDistance, PageAni.localPosition.y);
            PlayAnim(PageAni.gameObject, from, to, 0.3f);
            SetPagePoint();
        }
        if (mMode == EquipMode.SkillBag)
        {
            switch (nCurrentPage)
            {
                case 0:
                    ItemBgParent.localPosition = new Vector3(-176, 166, 0);
                    ItemParent.localPosition = new Vector3(-176, 166, 0);
                    break;
                case 1:
                    ItemBgParent.localPosition = new Vector3(-196, 166, 0);
                    ItemParent.localPosition = new Vector3(-196, 166, 0);
                    break;
                case 2:
                    ItemBgParent.localPosition = new Vector3(-216, 166, 0);
                    ItemParent.localPosition = new Vector3(-216, 166, 0);
                    break;


            }
        }
    }

    /// <summary>
    /// The dot for the current page gets sprite page_1; every other dot gets page_2.
    /// </summary>
    private void SetPagePoint()
    {
        for (int i = 0; i < PagePoints.Length; i++)
        {
            if (i == nCurrentPage)
            {
                PagePoints[i].spriteName = "page_1";
            }
            else
            {
                PagePoints[i].spriteName = "page_2";
            }
        }
    }
    /// <summary>
    /// Stops any running TweenPosition on obj, then starts a new one from 'from' to 'to'. Any
    /// exception is swallowed, so a tween failure does not interrupt paging.
    /// </summary>
    void PlayAnim(GameObject obj, Vector3 from, Vector3 to, float time, float delay = 0, UITweener.Style style = UITweener.Style.Once)
    {
        try
        {
            StopAnim(obj);
            TweenPosition tw = TweenPosition.Begin(obj, time, to);
            tw.from = from;
            tw.to = to;
            tw.delay = delay;
            tw.style = style;
        }
        catch { }
    }

    /// <summary>
    /// Disables an existing TweenPosition. If obj has none yet, the member access throws and the
    /// empty catch absorbs it.
    /// </summary>
    void StopAnim(GameObject obj)
    {
        try
        {
            TweenPosition tw = obj.GetComponent<TweenPosition>();
            tw.enabled = false;
        }
        catch { }
    }

    /// <summary>
    /// Full rebuild of the item views. It returns the old views to ItemPool, resets the slot table
    /// and backgrounds, collects this mode's items, then reuses or creates a view per item and
    /// places it. The JiaZai indicator is shown during the build and hidden after a second
    /// end-of-frame wait.
    /// </summary>
    public IEnumerator StartEquip()
    {
        // Waits until the end of the frame in which Initial started this coroutine before touching
        // any views.
        yield return new WaitForEndOfFrame();
        //暂时性错误的解决方法.
        Global.uiMsgReceive.JiaZai.SetActive(true);
        // i counts the views added in this pass and equals each view's index in the just-cleared
        // EquipArr. It becomes the button number and the slot's occupant value.
        int i = 0;
        bool Contain = false;
        bool NoClickDrag = false;
        bool OpenDoubleClick = false;

        // Old views are hidden, lose their material and go to the pool, so the loop below can
        // reuse them.
        for (int n = 0; n < EquipArr.Count; n++)
        {
            EquipArr[n].gameObject.SetActive(false);
            EquipArr[n].TheTexture.material = null;
            ItemPool.Add(EquipArr[n]);
        }

        EquipArr.Clear();
        InitArr();
        Init();
        currentTypeGoodsItems.Clear();
        // Every mode except GuildDepot filters the character's item dictionary under its lock.
        // GuildDepot takes the whole sys_type 1 group from mItemsTypeDic.
        if (mMode != EquipMode.GuildDepot)
        {
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                foreach (var v in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    Contain = false;
                    InterMsg.InterItem Item = (InterMsg.InterItem)v;
                    switch (mMode)
                    {
                        case EquipMode.Equip:
                            //只显示 装备背包内的物品{0~100作装备背包，100~200为合成背包}
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                currentTypeGoodsItems.Add(Item);

                            }
                            break;
                        case EquipMode.AuctionHouseBag:
                            // Bag range 0..99, minus the items that isBinding reports as bound.
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                if (!isBinding(Item))
                                {
                                    currentTypeGoodsItems.Add(Item);

                                }
                            }
                            break;
                        case EquipMode.DepotBag:
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                currentTypeGoodsItems.Add(Item);

                            }
                            break;
                        case EquipMode.Depot:
                            // Depot positions are 1000..1999, which matches Offset 1000.
                            if (Item.mPosition >= 1000 && Item.mPosition < 2000)
                            {
                                currentTypeGoodsItems.Add(Item);
                            }
                            break;
                        case EquipMode.GuildBag:
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                currentTypeGoodsItems.Add(Item);
                                Contain = true;
                                // Guild and skill views disable click-drag and enable
                                // double-click. These locals are then applied to each item placed
                                // later in this pass.
                                NoClickDrag = true;
                                OpenDoubleClick = true;
                            }
                            break;
                        case EquipMode.GuildDepot:
                            if (Item.sys_type == 1)
                            {
                                currentTypeGoodsItems.Add(Item);
                                Contain = true;
                                NoClickDrag = true;
                                OpenDoubleClick = true;
                            }
                            break;
                        case EquipMode.SkillBag:
                            // SkillBag keeps only bag items that ItemUtil.CanSettingRoatry
                            // accepts.
                            if (Item.mPosition >= 0 && Item.mPosition < 100 && ItemUtil.CanSettingRoatry(Item.mTypeID))
                            {

                                currentTypeGoodsItems.Add(Item);
                                Contain = true;
                                NoClickDrag = true;
                                OpenDoubleClick = true;
                            }
                            break;

                    }
                }
            }
        }
        else
        {
            lock (Global.mInterClient.mMainCharacter.mItemsTypeDic)
            {
                currentTypeGoodsItems.AddRange(Global.mInterClient.mMainCharacter.mItemsTypeDic[1].Values);
                Contain = true;
                NoClickDrag = true;
                OpenDoubleClick = true;
            }
        }
        int showPos = 0;
        foreach (var item in currentTypeGoodsItems)
        {
            InterMsg.InterItem Itdef = item;
            string IconID;
            string url;

            // Item definitions are read under their own lock. An item whose type has no definition
            // is logged and skipped, so it gets no view and does not advance i.
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
                {
                    Debug.LogError(mMode + "\tid not contains:" + item.mTypeID);
                    continue;
                }

                IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[item.mTypeID].mIconID);
                url = "data/i/" + IconID + ".png";
            }
            // GuildBag hides items whose definition has mAddCon equal to 0.
            if (mMode == EquipMode.GuildBag && Global.mInterClient.mItemDesp2[item.mTypeID].mAddCon == 0)
            {
                continue;
            }


            GameObject Equip;

            // Reuses the first pooled view if there is one; otherwise it instantiates
            // Res_EquipSpr.
            if (ItemPool.Count != 0)
            {
                Equip = ItemPool[0].gameObject as GameObject;
                Equip.SetActive(true);
                ItemPool.RemoveAt(0);
            }
            else
            {
                Equip = GameObject.Instantiate(Res_EquipSpr) as GameObject;
            }

            EquipSpr ms = Equip.GetComponent<EquipSpr>();

            EquipButton bt = ms.EquipBt;
            bt.ItemPanel = ItemParent.gameObject;
            Equip.transform.parent = ItemParent;
            Equip.transform.localScale = Vector3.one;

            BoxCollider bc = Equip.GetComponent<Collider>() as BoxCollider;
            // The collider is set to 82×82, just under the 83 cell pitch.
            bc.size = new Vector3(82f, 82f, 0f);
            ((ItemDrag)Equip.GetComponent<ItemDrag>()).ObjParam = mMode;

            ms.it = Itdef;
            ms.mPosition = Itdef.mPosition;

            bool isMyJob = false;
            // An item counts as the player's own only when both its job and its sex checks pass.
            if (ItemUtil.IsValidJob(ms.it.mTypeID) && ItemUtil.IsValidSex(ms.it.mTypeID))
            {
                isMyJob = true;
            }
            ItemUtil.SetEquipPowerTitle(ms, isMyJob);
            ItemUtil.SetEquipIsVaildJob(ms, isMyJob);
            ms.itemDef = Global.mInterClient.mItemDesp2[Itdef.mTypeID];
            ms.SetUpgradeCount(Itdef.mUpgradeCount);
            ms.SetZhulinCount(Itdef.mSpiritLevel);
            ms.SetPrayLevel(Itdef.mPrayLevel);
            ItemUtil.SetItemEffect(ms);

            // The count label is shown only for stacks larger than 1.
            if (Itdef.mZipNum > 1)
            {
                ms.TheLabel.gameObject.SetActive(true);
                ms.TheLabel.text = Itdef.mZipNum.ToString();
            }
            else
            {
                ms.TheLabel.gameObject.SetActive(false);
            }
            LoadParam param = new LoadParam();
            param.IconID = IconID;
            param.ItemTex = ms.TheTexture;

            // Fetches the icon with LoadDone1 as the callback. A non-null return hides the view's
            // loading indicator; a null return shows it.
            object req = Global.netload.LoadData(url, LoadDone1, param);
            if (req != null)
            {
                ms.SetLoadingShow(false);
            }
            else
            {
                ms.SetLoadingShow(true);
            }

            bt.Target = this;
            bt.buttonNum = i;

            // GuildBag packs views into consecutive slots by showPos. Every other mode uses
            // position minus Offset; for example, bag position 12 goes to slot 12, page 0, row 2,
            // column 2.
            switch (mMode)
            {
                case EquipMode.GuildBag:
                    Equip.transform.localPosition = new Vector3(Equip2V3[showPos, 1], Equip2V3[showPos, 2], -4f);
                    Equip2V3[item.mPosition - Offset, 0] = (int)i;
                    break;
                default:
                    Equip.transform.localPosition = new Vector3(Equip2V3[item.mPosition - Offset, 1], Equip2V3[item.mPosition - Offset, 2], -4f);
                    Equip2V3[item.mPosition - Offset, 0] = (int)i;
                    break;
            }
            //物品锁
            ms.it = item;
            ms.mPosition = item.mPosition;
            // Bit 0 of mItemFlags marks an item as bound. Type 19003 is never shown as bound here,
            // matching isBinding.
            if (((1 & item.mItemFlags) != 0) && (item.mTypeID != 19003))
            {
                ms.Binding = true;
            }
            else
            {
                ms.Binding = false;
            }
            // For type 19003 the shared click-drag flag is cleared before it is applied to the
            // view.
            if (item.mTypeID == 19003)
            {
                NoClickDrag = false;
            }
            ms.EquipBt.NoClickDrag = NoClickDrag;
            ms.EquipBt.OpenDoubleClick = OpenDoubleClick;
            ms.SetEquipItemLockStatus(ms.Binding);
            EquipArr.Add(ms);
            i++;

            showPos++;
        }

        // ItemPosHander lays everything out again under the current filter. It overwrites the
        // placement above when a filter is active or when the mode packs its slots.
        ItemPosHander();
        //finish??先延时一帧
        yield return new WaitForEndOfFrame();
        // The loading indicator is hidden only after a second end-of-frame wait, so the new layout
        // is in place first.
        Global.uiMsgReceive.JiaZai.SetActive(false);

        // Runs the bag guide once the views exist.
        StartGuide();
    }

    /// <summary>
    /// If the icon id is already in ItemMat, the cached material is used. Otherwise it builds a
    /// material from the returned bytes with Item_Shader, caches it and sizes the widget to 65×65.
    /// A result that is not a byte array, or bytes that do not decode, leave the texture as it was.
    /// </summary>
    void LoadDone1(object retValue, object param)
    {
        LoadParam p = param as LoadParam;
        if (ItemMat.ContainsKey(p.IconID))
        {
            p.ItemTex.material = ItemMat[p.IconID];
        }
        else
        {
            byte[] Itembytes = retValue as byte[];
            if (Itembytes != null)
            {
                Texture2D ItemTexture = Global.byte2texture(Itembytes);
                if (ItemTexture != null)
                {
                    Material ItemMaterial = new Material(Item_Shader);
                    ItemMaterial.mainTexture = ItemTexture;

                    p.ItemTex.material = ItemMaterial;

                    ItemMat[p.IconID] = ItemMaterial;

                    p.ItemTex.width = Equip.nIconSizeW;
                    p.ItemTex.height = Equip.nIconSizeH;
                }
            }
        }
    }

    //刷新商城位置
    void RefreshGoodsPos(object param)
    {
    }

    //更新物品内容
    public void RefreshItem(object msgPram)
    {
        // Message 16134 carries a dictionary with "position" and, optionally, "sys_type", which
        // defaults to 0 when absent. Only positions in this mode's range, or sys_type 1 in
        // GuildDepot, lead to ChangeItem; SkillBag has no case and ignores these updates.
        Dictionary<string, int> msg = msgPram as Dictionary<string, int>;
        int Pos = msg["position"];
        int sys = 0;

        if (msg.ContainsKey("sys_type"))
        {
            sys = msg["sys_type"];
        }

        switch (mMode)
        {
            case EquipMode.Equip:
                if (Pos >= 0 && Pos < 100)
                {
                    ChangeItem(Pos);
                }
                break;
            case EquipMode.AuctionHouseBag:
                if (Pos >= 0 && Pos < 100)
                {
                    ChangeItem(Pos);
                }
                break;
            case EquipMode.DepotBag:
                if (Pos >= 0 && Pos < 100)
                {
                    ChangeItem(Pos);
                }
                break;
            case EquipMode.Depot:
                if (Pos >= 1000 && Pos < 2000)
                {
                    ChangeItem(Pos);
                }
                break;
            case EquipMode.GuildBag:
                if (Pos >= 0 && Pos < 100)
                {
                    ChangeItem(Pos);
                }
                break;
            case EquipMode.GuildDepot:
                if (sys == 1)
                {
                    ChangeItem(Pos);
                }
                break;
        }
    }
    //刷新指定物品
    public void ChangeItem(int Pos)
    {
        // Rebuilds the single view for position Pos. It finds the item now at Pos, returns any
        // view in that slot to the pool, builds a new view if an item was found, and finally lays
        // out every view again.
        bool Contain = false;
        bool isNoClickDrag = false;
        bool openDoubleClick = false;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            bool NoNull = false;
            // key counts the items that pass the mode filter, up to and including the one at Pos.
            int key = 0;
            InterMsg.InterItem Item = new InterMsg.InterItem();
            if (mMode != EquipMode.GuildDepot)
            {
                foreach (var v in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    Item = (InterMsg.InterItem)v;
                    Contain = false;
                    switch (mMode)
                    {
                        case EquipMode.Equip:
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                Contain = true;
                            }
                            break;
                        case EquipMode.AuctionHouseBag:
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                if (!isBinding(Item))
                                {
                                    Contain = true;
                                }
                            }
                            break;
                        case EquipMode.DepotBag:
                            if (Item.mPosition >= 0 && Item.mPosition < 100)

                            {
                                Contain = true;
                            }
                            break;
                        case EquipMode.Depot:
                            if (Item.mPosition >= 1000 && Item.mPosition < 2000)
                            {
                                Contain = true;
                            }
                            break;
                        case EquipMode.GuildBag:
                            if (Item.mPosition >= 0 && Item.mPosition < 100)
                            {
                                Contain = true;
                                isNoClickDrag = true;
                                openDoubleClick = true;
                            }
                            break;
                        case EquipMode.GuildDepot:
                            if (Item.sys_type == 1)
                            {
                                Contain = true;
                                isNoClickDrag = true;
                                openDoubleClick = true;
                            }
                            break;
                    }
                    if (Contain)
                    {
                        key++;
                        // A match stops the search with NoNull set; otherwise the slot is treated
                        // as now empty.
                        if (Item != null)
                        {
                            if (Item.mPosition == Pos)
                            {
                                NoNull = true;
                                break;
                            }
                        }
                    }
                }
            }
            else
            {
                // GuildDepot also refreshes currentTypeGoodsItems from the sys_type 1 group, then
                // looks Pos up there directly.
                lock (Global.mInterClient.mMainCharacter.mItemsTypeDic)
                {
                    Contain = true;
                    isNoClickDrag = true;
                    openDoubleClick = true;
                    currentTypeGoodsItems.Clear();
                    currentTypeGoodsItems.AddRange(Global.mInterClient.mMainCharacter.mItemsTypeDic[1].Values);
                    if (Global.mInterClient.mMainCharacter.mItemsTypeDic[1].ContainsKey(Pos))
                    {
                        Item = Global.mInterClient.mMainCharacter.mItemsTypeDic[1][Pos];
                        if (Item != null)
                        {
                            if (Item.mPosition == Pos)
                            {
                                NoNull = true;
                            }
                        }
                    }
                }

            }


            //清楚指定物品
            for (int i = 0; i < EquipArr.Count; i++)
            {
                // The old view at Pos goes back to the pool: its slot is marked empty, its
                // material cleared and its button state reset.
                if (EquipArr[i].mPosition == Pos)
                {
                    EquipArr[i].gameObject.SetActive(false);
                    Equip2V3[Pos - Offset, 0] = -1;
                    EquipArr[i].TheTexture.material = null;
                    EquipArr[i].EquipBt.ResetState();
                    ItemPool.Add(EquipArr[i]);
                    EquipArr.RemoveAt(i);
                }
            }
            // GuildBag does not rebuild items whose definition has mAddCon equal to 0.
            if (mMode == EquipMode.GuildBag && Global.mInterClient.mItemDesp2[Item.mTypeID].mAddCon == 0)
            {
                NoNull = false;
            }
            //如果有该物品
            if (NoNull)
            {

                GameObject Equip;
                // Same pooling rule as StartEquip: reuse the first pooled view, otherwise
                // instantiate.
                if (ItemPool.Count != 0)
                {
                    Equip = ItemPool[0].gameObject as GameObject;
                    Equip.SetActive(true);
                    ItemPool.RemoveAt(0);
                }
                else
                {
                    Equip = GameObject.Instantiate(Res_EquipSpr) as GameObject;
                }
                EquipButton bt = Equip.GetComponent<EquipButton>();
                bt.ItemPanel = ItemParent.gameObject;
                Equip.transform.parent = ItemParent;
                Equip.transform.localScale = Vector3.one;
                BoxCollider bc = Equip.GetComponent<Collider>() as BoxCollider;
                bc.size = new Vector3(82f, 82f, 0f);
                ((ItemDrag)Equip.GetComponent<ItemDrag>()).ObjParam = mMode;
                EquipSpr ms = Equip.GetComponent<EquipSpr>();
                ms.it = Item;
                ms.mPosition = Item.mPosition;
                ms.SetUpgradeCount(Item.mUpgradeCount);
                ms.SetZhulinCount(Item.mSpiritLevel);
                ms.SetPrayLevel(Item.mPrayLevel);

                if (Item.mZipNum > 1)
                {
                    ms.TheLabel.gameObject.SetActive(true);
                    ms.TheLabel.text = Item.mZipNum.ToString();
                }
                else
                {
                    ms.TheLabel.gameObject.SetActive(false);
                }

                // Job marks, definition, effects and the icon are applied later in
                // SetEquipSprDesc, once EquipUtil.GetDesp supplies the definition.
                EquipUtil.GetDesp(Item.mTypeID, SetEquipSprDesc, ms);

                bt.Target = this;
                // key is provisional; the ItemPosHander call below reassigns buttonNum and the
                // slot occupant for every view.
                bt.buttonNum = key;
                Equip.transform.localPosition = new Vector3(Equip2V3[Item.mPosition - Offset, 1], Equip2V3[Item.mPosition - Offset, 2], -4f);
                if ((1 & Item.mItemFlags) != 0)
                {
                    ms.Binding = true;
                }
                else
                {
                    ms.Binding = false;
                }
                if (Item.mTypeID == 19003)
                {
                    isNoClickDrag = false;
                }
                ms.EquipBt.NoClickDrag = isNoClickDrag;
                ms.EquipBt.OpenDoubleClick = openDoubleClick;
                ms.SetEquipItemLockStatus(ms.Binding);
                Equip2V3[Item.mPosition - Offset, 0] = (int)key;
                EquipArr.Add(ms);

            }

        }
        // Runs even when nothing was found at Pos, so the emptied slot is reflected in the layout.
        ItemPosHander();
    }
    /// <summary>
    /// Callback for EquipUtil.GetDesp, with the view passed as param. If either argument is null it
    /// does nothing. Otherwise it applies the job marks and definition, then starts the icon load
    /// with LoadDone2.
    /// </summary>
    void SetEquipSprDesc(InterMsg.InterItemDef itemDef, object param)
    {
        EquipSpr ms = (EquipSpr)param;
        if (itemDef != null && ms != null)
        {
            bool isMyJob = false;
            if (ItemUtil.IsValidJob(ms.it.mTypeID) && ItemUtil.IsValidSex(ms.it.mTypeID))
            {
                isMyJob = true;
            }
            ItemUtil.SetEquipPowerTitle(ms, isMyJob);
            ItemUtil.SetEquipIsVaildJob(ms, isMyJob);
            ms.itemDef = itemDef;



            string IconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[itemDef.mTypeID].mIconID);

            string url = "data/i/" + IconID + ".png";
            //检查是否能否显示光效
            ItemUtil.SetItemEffect(ms);

            LoadParam param2 = new LoadParam();
            param2.IconID = IconID;
            param2.ItemTex = ms.TheTexture;

            object req = Global.netload.LoadData(url, LoadDone2, param2);
            if (req != null)
            {
                ms.SetLoadingShow(false);
            }
            else
            {
                ms.SetLoadingShow(true);
            }
        }
    }

    /// <summary>
    /// Applies the same caching and sizing rules as LoadDone1, for views rebuilt by ChangeItem.
    /// </summary>
    void LoadDone2(object retValue, object param)
    {
        LoadParam p = param as LoadParam;
        if (ItemMat.ContainsKey(p.IconID))
        {
            p.ItemTex.material = ItemMat[p.IconID];
        }
        else
        {
            byte[] Itembytes = retValue as byte[];
            if (Itembytes != null)
            {
                Texture2D ItemTexture = Global.byte2texture(Itembytes);
                if (ItemTexture != null)
                {
                    Material ItemMaterial = new Material(Item_Shader);
                    ItemMaterial.mainTexture = ItemTexture;

                    p.ItemTex.material = ItemMaterial;
                    ItemMat[p.IconID] = ItemMaterial;

                    p.ItemTex.width = Equip.nIconSizeW;
                    p.ItemTex.height = Equip.nIconSizeH;
                }
            }
        }
    }
    /// <summary>
    /// 刷新
    /// </summary>
    public void RefreshGoods(EquipShowStat state)
    {
        // Stores the filter and lays out the existing views again; no items are reloaded.
        ShowStat = state;
        ItemPosHander();
    }

    /// <summary>
    /// Hidden views waiting to be reused. StartEquip and ChangeItem fill it, and views are taken
    /// from the front.
    /// </summary>
    List<EquipSpr> ItemPool = new List<EquipSpr>();
    /// <summary>
    /// Live views, in the order they were added. Under ALLItem, a view's index here is what
    /// Equip2V3 column 0 and its buttonNum refer to.
    /// </summary>
    List<EquipSpr> EquipArr = new List<EquipSpr>();
    /// <summary>
    /// 检查刷新物品在格子里的位置
    /// </summary>
    private Dictionary<int, EquipSpr> EquipReady = new Dictionary<int, EquipSpr>();
    /// <summary>
    /// Works in two passes. First it shows the views that pass ShowStat, hides the rest, and
    /// numbers the shown ones 0, 1, 2 and so on in EquipReady. Then it places each shown view and
    /// records it in the slot table. Under ALLItem the key equals the EquipArr index.
    /// </summary>
    void ItemPosHander()
    {
        EquipReady.Clear();
        // Resets every slot to empty, so only the views placed below occupy slots afterwards.
        InitArr();
        int index = 0;

        switch (ShowStat)
        {
            case EquipShowStat.ALLItem:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    EquipArr[i].gameObject.SetActive(true);
                    EquipReady[i] = EquipArr[i];
                }
                break;
            case EquipShowStat.JobItem:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    if (EquipArr[i].MyJob)
                    {
                        EquipArr[i].gameObject.SetActive(true);
                        EquipReady[index] = EquipArr[i];
                        ++index;
                    }
                    else
                    {
                        EquipArr[i].gameObject.SetActive(false);
                    }
                }
                break;
            case EquipShowStat.GuildContributeBuyItem:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    if (EquipArr[i].itemDef != null && EquipArr[i].itemDef.mCostCon <= UIMsgReceive.instance.GuildContribution)
                    {
                        EquipArr[i].gameObject.SetActive(true);
                        EquipReady[index] = EquipArr[i];
                        ++index;
                    }
                    else
                    {
                        EquipArr[i].gameObject.SetActive(false);
                    }
                }
                break;
            case EquipShowStat.JobAndGuildContributeBuyItem:
                for (int i = 0; i < EquipArr.Count; i++)
                {
                    if ((EquipArr[i].MyJob) && EquipArr[i].itemDef != null && EquipArr[i].itemDef.mCostCon <= UIMsgReceive.instance.GuildContribution)
                    {
                        EquipArr[i].gameObject.SetActive(true);
                        EquipReady[index] = EquipArr[i];
                        ++index;
                    }
                    else
                    {
                        EquipArr[i].gameObject.SetActive(false);
                    }
                }
                break;
        }


        // Only keys below MaxEquipNum are placed. Packed modes put the nth shown view in slot n;
        // the other modes keep slot = position minus Offset. For example, with JobItem in the bag,
        // shown items at positions 3 and 9 stay in slots 3 and 9 but are recorded as occupants 0
        // and 1.
        int count = MaxEquipNum;
        index = 0;
        for (int i = 0; i < count; i++)
        {
            if (EquipReady.ContainsKey(i))
            {
                switch (mMode)
                {
                    case EquipMode.GuildBag:
                    case EquipMode.AuctionHouseBag:
                        EquipReady[i].transform.localPosition = new Vector3(Equip2V3[index, 1], Equip2V3[index, 2], -4f);
                        Equip2V3[index, 0] = index;
                        EquipReady[i].EquipBt.buttonNum = i;
                        break;
                    case EquipMode.SkillBag:
                        EquipReady[i].transform.localPosition = new Vector3(Equip2V3[index, 1], Equip2V3[index, 2], -4f);
                        Equip2V3[index, 0] = index;
                        EquipReady[i].EquipBt.buttonNum = i;
                        break;
                    case EquipMode.GuildDepot:
                        // GuildDepot packs only while a filter is active; with ALLItem it places
                        // views by position like the default case.
                        if (ShowStat != EquipShowStat.ALLItem)
                        {
                            EquipReady[i].transform.localPosition = new Vector3(Equip2V3[index, 1], Equip2V3[index, 2], -4f);
                            Equip2V3[index, 0] = index;
                            EquipReady[i].EquipBt.buttonNum = i;
                        }
                        else
                        {
                            EquipReady[i].transform.localPosition = new Vector3(Equip2V3[EquipReady[i].it.mPosition - Offset, 1], Equip2V3[EquipReady[i].it.mPosition - Offset, 2], -4f);
                            Equip2V3[EquipReady[i].it.mPosition - Offset, 0] = index;
                            EquipReady[i].EquipBt.buttonNum = i;
                        }
                        break;
                    default:
                        EquipReady[i].transform.localPosition = new Vector3(Equip2V3[EquipReady[i].it.mPosition - Offset, 1], Equip2V3[EquipReady[i].it.mPosition - Offset, 2], -4f);
                        Equip2V3[EquipReady[i].it.mPosition - Offset, 0] = index;
                        EquipReady[i].EquipBt.buttonNum = i;
                        break;
                }

                index++;
            }
        }
    }
    //点击技能栏快捷物品
    public void TryShortcutSelect(int itemID, int position)
    {
        // Passes the item type and bag position to the rotary's quick-slot setter.
        UIMsgReceive.instance.Rotary.SetQuickItem(itemID, position);
    }
    //进入特定组的item->快捷栏中使用
    public void enterEquipSelect(object param)
    {
        // Message 32907 closes the afmenu window.
        UIManager.GetInstance().Close("afmenu");
    }
    public void TrySkillSelect(int itemID, int position)
    {

    }

    /// <summary>
    /// _arr[0] is the dragged view's EquipArr index, and _arr[1] and _arr[2] are its x and y drag
    /// offsets. The code converts the offsets into whole-cell steps, finds the view's current slot,
    /// and either commits a move to an empty target slot or tweens the view back.
    /// </summary>
    public void DragHandler(float[] _arr, bool isEnter)
    {
        if (EquipArr == null || EquipArr.Count == 0)
        {
            return;
        }
        int index = (int)_arr[0];
        if ((EquipArr.Count - 1 < index) || EquipArr[index] == null)
        {
            return;
        }
        else
        {
            float x = Mathf.Abs(_arr[1]);
            float y = Mathf.Abs(_arr[2]);

            Vector3 origin = EquipArr[index].transform.localPosition + new Vector3(0, 0, -1);

            // Column steps: an offset under half a cell (41.5) counts as 0; anything larger is
            // truncated after adding 1. For example, x = 100 gives (100 - 41.5) / 83 + 1 = 1.70,
            // so 1 column.
            int i = (int)((x - gridBGWidth / 2) / gridBGWidth + 1);
            i = x < gridBGWidth / 2 ? 0 : i;
            i = _arr[1] < 0 ? -i : i;

            int j = (int)((y - gridBGWidth / 2) / gridBGWidth + 1);
            j = y < gridBGWidth / 2 ? 0 : j;
            // The row sign is inverted because rows grow downward: a negative y offset gives a
            // positive row step.
            j = _arr[2] < 0 ? j : -j;

            // Scans for the slot k whose occupant is the dragged view. The target is w = k +
            // j*column + i; for example, slot 7 moved one column right and one row down in a
            // 5-column grid gives 7 + 5 + 1 = 13.
            for (int k = 0; k < MaxEquipNum; k++)
            {

                int w = j * column + k + i;
                // A target past the table's length, a target equal to MaxEquipNum, or any active
                // filter sends the view back: a 0.2 s linear DOTween move to its current position
                // minus the drag offset.
                if ((w > Equip2V3.GetLength(0)) || w == MaxEquipNum || ShowStat != EquipShowStat.ALLItem)
                {
                    Vector3 random = origin - new Vector3(_arr[1], _arr[2], 0);
                    Tweener tw = EquipArr[index].transform.DOLocalMove(random, 0.2f);
                    tw.SetEase(Ease.Linear);
                    return;
                }
                else
                {
                    //找到当前移动的物品对应格子
                    if (Equip2V3[k, 0] == index)
                    {
                        // A negative target, or one that already has an occupant, also sends the
                        // view back.
                        if (w < 0 || Equip2V3[w, 0] != -1)
                        {
                            Vector3 random = origin - new Vector3(_arr[1], _arr[2], 0);
                            Tweener tw = EquipArr[index].transform.DOLocalMove(random, 0.2f);
                            tw.SetEase(Ease.Linear);
                            return;
                        }

                        // On success the view snaps to the target cell, the server is asked to
                        // exchange its position with w + Offset, and the table moves the occupant
                        // from k to w.
                        EquipArr[index].transform.localPosition = new Vector3(Equip2V3[w, 1], Equip2V3[w, 2], -4); ;
                        EquipSpr ms = EquipArr[index].GetComponent<EquipSpr>();
                        if (ms != null && Global.mInterClient != null)
                        {
                            Global.mInterClient.ItemPositionExchange(ms.it.mPosition, w + Offset);
                        }
                        Equip2V3[w, 0] = index;
                        Equip2V3[k, 0] = -1;
                        break;
                    }
                }
            }
        }
    }
    /// <summary>
    /// If (x, y) lies inside a 1×1 box around this object's local position, the server is asked to
    /// move position pos to the first empty slot in Equip2V3. If no slot is empty, k stays 0.
    /// </summary>
    public void CheckPos(float x, float y, int id, int pos)
    {
        Debug.Log("CheckPos");
        float sizex = 1;
        float sizey = 1;
        if (x < transform.localPosition.x + sizex / 2)
        {
            if (x > transform.localPosition.x - sizex / 2)
            {
                if (y < transform.localPosition.y + sizey / 2)
                {
                    if (y > transform.localPosition.y - sizey / 2)
                    {
                        int k = 0;
                        for (int i = 0; i < Equip2V3.GetLength(0); i++)
                        {
                            if (Equip2V3[i, 0] == -1)
                            {
                                k = i;
                                break;
                            }
                        }
                        Global.mInterClient.ItemPositionExchange(pos, k);
                    }
                }
            }
        }
    }

    /// <summary>
    /// Records the double-clicked view as the target. Then GuildBag donates and GuildDepot
    /// exchanges it; the other modes only record it.
    /// </summary>
    public void DoubleClickMsg(GameObject Gobj)
    {
        EquipSpr ms = Gobj.GetComponent<EquipSpr>();
        TargetObj.it = ms.it;
        TargetObj.Binding = ms.Binding;

        nowEquipSpr = ms;

        switch (mMode)
        {
            case EquipMode.GuildBag:
                DonateGoods();
                break;
            case EquipMode.GuildDepot:
                ExchangeGoods();
                break;
        }
    }
    /// <summary>
    /// Handler for message 32904.
    /// </summary>
    private void OnResetEquipPowerTitle(object param)
    {
        ResetEquipPowerTitle();
    }
    /// <summary>
    /// Re-evaluates the job and sex checks for every live view and refreshes their power title, job
    /// mark, upgrade, spirit and prayer displays.
    /// </summary>
    public void ResetEquipPowerTitle()
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            bool isMyJob = false;
            if (ItemUtil.IsValidJob(EquipArr[i].it.mTypeID) && ItemUtil.IsValidSex(EquipArr[i].it.mTypeID))
            {
                isMyJob = true;
            }
            ItemUtil.SetEquipPowerTitle(EquipArr[i], isMyJob);
            ItemUtil.SetEquipIsVaildJob(EquipArr[i], isMyJob);
            EquipArr[i].SetUpgradeCount(EquipArr[i].it.mUpgradeCount);
            EquipArr[i].SetZhulinCount(EquipArr[i].it.mSpiritLevel);
            EquipArr[i].SetPrayLevel(EquipArr[i].it.mPrayLevel);
        }

    }

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Only a value of 0 clears ISSorting; any other value leaves page turns blocked.
    /// </summary>
    private void SortFinish(object param)
    {
        if ((int)param == 0)
        {
            ISSorting = false;
        }
    }

    /// <summary>
    /// 游戏币变化处理.
    /// </summary>
    private void Process_GameMoneyChange(object param)
    {
        // Only Equip and AuctionHouseBag show currency. The "#,###" pattern prints nothing for
        // zero, so zero is written as "0" explicitly; 1234567 becomes "1,234,567" under a comma
        // group separator.
        switch (mMode)
        {
            case EquipMode.Equip:
                if (Global.mInterClient.mMainCharacter != null)
                {
                    CoinLabel.text = Global.mInterClient.mMainCharacter.mGameMoney == 0 ? "0" : Global.mInterClient.mMainCharacter.mGameMoney.ToString("#,###");
                    BindCoinLabel.text = Global.mInterClient.mMainCharacter.mGameMoneyBind == 0 ? "0" : Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString("#,###");
                    IngotLabel.text = Global.mInterClient.mMainCharacter.mVCoin == 0 ? "0" : Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###");
                    BindIngotLabel.text = Global.mInterClient.mMainCharacter.mVCoinBind == 0 ? "0" : Global.mInterClient.mMainCharacter.mVCoinBind.ToString("#,###"); ;
                }
                break;
            case EquipMode.AuctionHouseBag:
                if (Global.mInterClient.mMainCharacter != null)
                {
                    CoinLabel.text = Global.mInterClient.mMainCharacter.mGameMoney == 0 ? "0" : Global.mInterClient.mMainCharacter.mGameMoney.ToString("#,###");
                    BindCoinLabel.text = Global.mInterClient.mMainCharacter.mGameMoneyBind == 0 ? "0" : Global.mInterClient.mMainCharacter.mGameMoneyBind.ToString("#,###");
                    IngotLabel.text = Global.mInterClient.mMainCharacter.mVCoin == 0 ? "0" : Global.mInterClient.mMainCharacter.mVCoin.ToString("#,###");
                    BindIngotLabel.text = Global.mInterClient.mMainCharacter.mVCoinBind == 0 ? "0" : Global.mInterClient.mMainCharacter.mVCoinBind.ToString("#,###"); ;
                }
                break;
        }
    }
    /// <summary>
    /// Items collected for this view by StartEquip, and for GuildDepot also by ChangeItem.
    /// </summary>
    List<InterMsg.InterItem> currentTypeGoodsItems = new List<InterMsg.InterItem>();

    /// <summary>
    /// Builds and shows the item tip for the tapped view. SkillBag hands the item to the skill
    /// setting panel instead, and type 19003 opens the depot buy tip in Depot mode and nothing in
    /// other modes. All other cases get mode-specific buttons.
    /// </summary>
    public void showPanel(GameObject Gobj)
    {
        Dictionary<string, ItemTipButtonMsg.ClickCallBack> buttonClickss = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
        EquipSpr ms = Gobj.GetComponent<EquipSpr>();
        if (mMode == Equip.EquipMode.SkillBag)
        {
            SkillSettingPanel.SetQuickItemParam param = new SkillSettingPanel.SetQuickItemParam();
            param.itemID = ms.it.mTypeID;
            param.position = ms.it.mPosition;
            // Both early returns leave TargetObj and nowEquipSpr unchanged.
            param.type = 32805;
            mSkillSettingPanel.ClickItem(param, Gobj.transform);
            return;
        }
        if (ms.it.mTypeID == 19003)
        {
            switch (mMode)
            {
                case EquipMode.Depot:
                    if (!DepotBuyTipPanel.gameObject.activeSelf)
                    {
                        DepotBuyTipPanel.gameObject.SetActive(true);
                        DepotBuyTipPanel.GetComponent<DepotBuyPanel>().SetSelectItem(ms.it.mPosition, ms.it.mTypeID);
                        Global.OpenCloseSound();
                    }
                    break;
            }
            return;
        }
        // Opening the tip clears the item's new-item mark.
        ms.it.mIsNewGet = false;
        ItemTipPanel.Instance.Init(ms.it);
        switch (mMode)
        {
            case EquipMode.Equip:
                if (InterMsg.InterItemDef.IsEquipment(ms.it.mTypeID))
                {

                    // mSelectItem is set only for equipment here; the forge handlers read it.
                    mSelectItem = ms.it;
                    buttonClickss.Add("EquipButton", Use_Click);
                    buttonClickss.Add("ShowButton", Show_Click);
                    // Split appears only for stacks of at least 2. Strengthen, spirit and prayer
                    // appear only when the item has room left for them.
                    if (ms.it.mZipNum >= 2)
                    {
                        buttonClickss.Add("DivideButton", Divide_Click);
                    }
                    if (ms.it.mUpgradeCount < ms.it.mMaxUpgradeCount)
                    {
                        buttonClickss.Add("ItensifyButton", Itensify);
                    }
                    if (ms.it.mSpiritLevel < ms.it.mMaxSpiritLevel)
                    {
                        buttonClickss.Add("RefineButton", Refine);
                    }
                    if (ms.it.mMaxPrayCount > 0)
                    {
                        buttonClickss.Add("PrayButton", ForgePray);
                    }
                    buttonClickss.Add("DestroyButton", Destroy_Click);
                    buttonClickss.Add("DiscardButton", Discard_Click);
                }
                else
                {
                    buttonClickss.Add("UseButton", Use_Click);
                    buttonClickss.Add("ShowButton", Show_Click);
                    if (ms.it.mZipNum >= 2)
                    {
                        buttonClickss.Add("DivideButton", Divide_Click);
                    }
                    // The shortcut setting button appears only when the definition's mDoAction is
                    // 1.
                    if (ms.itemDef.mDoAction == 1)
                    {
                        buttonClickss.Add("SetButton", SetButton_Click);
                    }
                    buttonClickss.Add("DestroyButton", Destroy_Click);
                    buttonClickss.Add("DiscardButton", Discard_Click);
                }
                break;
            case EquipMode.AuctionHouseBag:
                buttonClickss.Add("PutToAuctionHouseButton", PutToAuctionHouse);
                break;
            case EquipMode.DepotBag:
                buttonClickss.Add("PutToDepotButton", PutToDepot);
                break;
            case EquipMode.Depot:
                buttonClickss.Add("PutToEquipButton", PutToEquip);
                break;
            case EquipMode.GuildBag:
                buttonClickss.Add("DonateGoodsButton", DonateGoods);
                break;
            case EquipMode.GuildDepot:
                buttonClickss.Add("ExchangeGoodsButton", ExchangeGoods);
                break;
        }
        // After the buttons are set, the tip aligns to the view's world x, and mItemTip is moved
        // under the view's parent at the view's local position and shown.
        ItemTipPanel.Instance.InitButton(buttonClickss);
        ItemTipPanel.Instance.SetLocalPositionX(Gobj.transform.position.x);
        TargetObj.it = ms.it;
        TargetObj.Binding = ms.Binding;
        mItemTip.transform.parent = Gobj.transform.parent;
        mItemTip.localPosition = Gobj.transform.localPosition;
        ItemTipPanel.Instance.mTargetTip = mItemTip.gameObject;
        mItemTip.gameObject.SetActive(true);
        nowEquipSpr = ms;
    }

    /// <summary>
    /// Sends the current target's type and position to the rotary quick slot.
    /// </summary>
    void Shortcut_Click()
    {
        TryShortcutSelect(TargetObj.it.mTypeID, TargetObj.it.mPosition);
    }
    /// <summary>
    /// 放入装备栏
    /// </summary>
    private void PutToEquip()
    {
        // Looks for the first index in 0..MaxEquipNum-1 that is not a key of mItems. If none is
        // free it shows an alert; otherwise it asks the server to exchange the target's position
        // with that index.
        int k = -1;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int i = 0; i < MaxEquipNum; i++)
            {
                if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                {
                    k = i;
                    break;
                }
            }
        }
        if (k == -1)
        {
            Global.Alert("背包已满,无法取出");
            return;
        }
        Global.mInterClient.ItemPositionExchange(TargetObj.it.mPosition, k);
    }
    /// <summary>
    /// 放入仓库格子
    /// </summary>
    public void PutToDepot()
    {
        int k = -1;
        // Depot range end: 1000 + 75 + extra slots, so 10 extra slots means positions 1000..1084
        // are searched.
        int index = 1000 + MaxDepotNum + Global.mInterClient.mMainCharacter.mDepotSlotAdd;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            for (int i = 1000; i < index; i++)
            {
                if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                {
                    k = i;
                    break;
                }
            }
        }
        if (k == -1)
        {
            Global.Alert("仓库已满,无法存入");
            return;
        }
        Global.mInterClient.ItemPositionExchange(TargetObj.it.mPosition, k);
    }

    /// <summary>
    /// Unbound items are sent with message 33073; bound items get an alert instead.
    /// </summary>
    public void PutToAuctionHouse()
    {
        if (TargetObj.Binding == false)
        {
            MsgDispatch.SendMsg(33073, TargetObj.it);
        }
        else
        {
            Global.Alert("绑定物品无法出售");
        }

    }

    /// <summary>
    /// 捐赠物品
    /// </summary>
    public void DonateGoods()
    {
        // Donation is requested by bag position, while ExchangeGoods below sends the item's
        // ident_id.
        if (TargetObj != null)
        {
            GuildUtil.ReqDonateGoods(TargetObj.it.mPosition);
        }
    }
    /// <summary>
    /// 物品换购
    /// </summary>
    public void ExchangeGoods()
    {
        if (TargetObj != null)
        {
            GuildUtil.ReqExchangeGoods(TargetObj.it.ident_id);
        }
    }
    /// <summary>
    /// Stackable items that allow one-key use, when more than one is held, go to the quantity
    /// picker. Subtype 16 opens the gift selection panel. Anything else is used once, and the tip
    /// is marked ready to close.
    /// </summary>
    private void Use_Click()
    {
        if (ItemUtil.CanOneKeyUse(TargetObj.it.mTypeID) && ItemUtil.CountItemNumber(TargetObj.it.mTypeID) > 1)
        {
            OneKeyUse_Click();
            return;
        }
        if (TargetObj.it.mSubType == 16)
        {
            EquipLibaoClick();
            return;
        }
        Global.mInterClient.BagUseItem(TargetObj.it.mPosition, TargetObj.it.mTypeID, 1);
        ItemTipPanel.Instance.readyClose = true;
    }

    /// <summary>
    /// Instantiates the selection panel under otherPanelTran and passes it the highest depth among
    /// this object's child UIPanels. It then uses the item once.
    /// </summary>
    private void EquipLibaoClick()
    {
        //EquipSelectPanel,从资源加载装备面板
        GameObject mLibaoEquipSelect = GameObject.Instantiate(EquipSelectObjResorce) as GameObject;
        mLibaoEquipSelect.transform.SetParent(otherPanelTran);
        mLibaoEquipSelect.transform.localScale = Vector3.one;
        mLibaoEquipSelect.transform.localPosition = Vector3.zero;

        UIPanel[] panels = GetComponentsInChildren<UIPanel>();
        int maxDepth = 0;
        foreach (UIPanel p in panels)
        {
            maxDepth = p.depth > maxDepth ? p.depth : maxDepth;
        }

        mLibaoEquipSelect.GetComponent<EquipCanSelectLibaoPanel>().Init(maxDepth);
        Global.mInterClient.BagUseItem(TargetObj.it.mPosition, TargetObj.it.mTypeID, 1);
        ItemTipPanel.Instance.readyClose = true;
    }

    /// <summary>
    /// Reads the definition through nowEquipSpr and the stack size through TargetObj; showPanel
    /// sets both together. The name is wrapped in a quality color tag that ends with "[-]".
    /// </summary>
    private void OneKeyUse_Click()
    {
        InterMsg.InterItemDef item = Global.mInterClient.mItemDesp2[nowEquipSpr.it.mTypeID];
        int quality = item.mQuality;
        string itemName = EquipUtil.GetEffectColorCode(quality) + item.mName + "[-]";
        SelectNumberPanel.Create(objResource, "一键使用", "选择数量", TargetObj.it.mZipNum,
                                TargetObj.it.mZipNum, EquipUtil.GetEffectColorName(quality),
                                itemName, otherPanelTran, OnOneKeyUseCallBack, nowEquipSpr.TheTexture, false);
    }

    /// <summary>
    /// Uses the chosen number of items from the target's bag position.
    /// </summary>
    private void OnOneKeyUseCallBack(int number)
    {
        Global.mInterClient.BagUseItem(TargetObj.it.mPosition, TargetObj.it.mTypeID, number);
    }

    /// <summary>
    /// 拆分
    /// </summary>
    private void Divide_Click()
    {
        // The split button only appears for stacks of 2 or more, so this branch covers exactly 2:
        // one item is split off without a picker. Larger stacks pass mZipNum - 1 and 1 to the
        // picker, so a stack of 5 offers up to 4.
        if (TargetObj.it.mZipNum <= 2)
        {
            Global.mInterClient.DivideItem(TargetObj.it.mPosition, 1);
            return;
        }
        InterMsg.InterItemDef item = Global.mInterClient.mItemDesp2[nowEquipSpr.it.mTypeID];
        int quality = item.mQuality;
        string itemName = EquipUtil.GetEffectColorCode(quality) + item.mName + "[-]";
        SelectNumberPanel.Create(objResource, "拆分物品", "选择数量", TargetObj.it.mZipNum - 1, 1,
                EquipUtil.GetEffectColorName(quality), itemName, otherPanelTran,
                DivideCallBack, nowEquipSpr.TheTexture, false);
    }

    /// <summary>
    /// Splits the chosen number off the target stack.
    /// </summary>
    private void DivideCallBack(int number)
    {
        Global.mInterClient.DivideItem(TargetObj.it.mPosition, number);
    }
    /// <summary>
    /// 丢弃物品
    /// </summary>
    public void Discard_Click()
    {
        // Bound items cannot be dropped. Otherwise the item is stored in DiscardItem, and
        // confirmation message 32879 is sent with onConfirmDiscardResult as its answer handler.
        if (TargetObj.Binding == true)
        {
            Global.Alert("亲，绑定物品不能丢弃哦！");
            return;
        }
        DiscardItem = TargetObj.it;
        ConfirmWindowParam p;
        p = new ConfirmWindowParam();
        p.text = "[beb3a7]是否丢弃物品？[-]";
        p.clickbutton = onConfirmDiscardResult;
        p.windowTitle = "确认提示";
        p.needSelelctTipControl = true;
        p.selectKey = "EquipDiscard";
        MsgDispatch.SendMsg(32879, p);

        // Every view's collider is disabled while the dialog is open, and ready_Discard blocks
        // sorting until CloseDiscardPanel runs.
        for (int i = 0; i < this.EquipArr.Count; i++)
        {
            if (this.EquipArr[i] != null)
            {
                var c = this.EquipArr[i].gameObject.GetComponent<Collider>();
                if (c != null)
                {
                    c.enabled = false;
                }
            }
        }

        this.ready_Discard = true;
    }

    /// <summary>
    /// Drops the stored item only when confirmed. Either answer restores the colliders.
    /// </summary>
    private void onConfirmDiscardResult(bool result)
    {
        if (result && DiscardItem != null)
        {
            Global.mInterClient.DropItem(DiscardItem.mPosition, DiscardItem.mTypeID);
        }
        CloseDiscardPanel();
    }

    /// <summary>
    /// Re-enables each live view's collider, skipping null entries, and clears ready_Discard.
    /// </summary>
    private void CloseDiscardPanel()
    {
        for (int i = 0; i < this.EquipArr.Count; i++)
        {
            if (this.EquipArr[i] == null)
            {
                continue;
            }
            EquipSpr tempSpr = this.EquipArr[i];
            if (tempSpr == null)
            {
                continue;
            }
            Collider c = tempSpr.gameObject.GetComponent<Collider>();
            if (c == null)
            {
                continue;
            }
            c.enabled = true;
        }
        this.ready_Discard = false;
    }

    /// <summary>
    /// 物品销毁
    /// </summary>
    public void Destroy_Click()
    {
        // Same confirmation flow as discard, but with no binding check; the answer handler reads
        // TargetObj rather than a stored copy.
        ConfirmWindowParam p;
        p = new ConfirmWindowParam();
        p.text = "[beb3a7]物品销毁将永久消失，不可找回，\n是否继续销毁该物品？[-]";
        p.clickbutton = onConfirmDestroyResult;
        p.needSelelctTipControl = false;
        p.selectKey = "EquipDestroy";
        MsgDispatch.SendMsg(32879, p);
        for (int i = 0; i < EquipArr.Count; i++)
        {
            if (EquipArr[i] != null)
            {
                Collider c = EquipArr[i].gameObject.GetComponent<Collider>();
                if (c != null)
                {
                    c.enabled = false;
                }
            }
        }
        ready_Discard = true;
    }

    /// <summary>
    /// Destroys the target item when confirmed. Either answer restores the colliders.
    /// </summary>
    public void onConfirmDestroyResult(bool result)
    {
        if (result)
        {
            Global.mInterClient.DestoryItem(TargetObj.it.mPosition, TargetObj.it.mTypeID);
        }
        CloseDestroyPanel();
    }

    /// <summary>
    /// Re-enables the colliders and clears ready_Discard; break-down confirmation also ends here.
    /// </summary>
    public void CloseDestroyPanel()
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            if (EquipArr[i] != null)
            {
                Collider c = EquipArr[i].gameObject.GetComponent<Collider>();
                if (c != null)
                {
                    c.enabled = true;
                }
            }
        }
        ready_Discard = false;
    }

    /// <summary>
    /// The warning text changes when the target has stones set in it; otherwise the flow matches
    /// Destroy_Click.
    /// </summary>
    public void BreakDown_Click()
    {
        string tips;
        if (EquipUtil.CheckHasStone(TargetObj.it))
        {
            tips = "[beb3a7]装备镶嵌有宝石，是否继续分解？[-]";
        }
        else
        {
            tips = "[beb3a7]物品将会被分解，是否继续？[-]";
        }
        ConfirmWindowParam p;
        p = new ConfirmWindowParam();
        p.text = tips;
        p.clickbutton = onConfirmBreakDownResult;
        p.needSelelctTipControl = true;
        p.selectKey = "EquipBreakDown";
        MsgDispatch.SendMsg(32879, p);
        for (int i = 0; i < EquipArr.Count; i++)
        {
            EquipSpr tempSpr = EquipArr[i];
            Collider c = tempSpr.gameObject.GetComponent<Collider>();
            c.enabled = false;
        }
        ready_Discard = true;
    }

    /// <summary>
    /// Passes the target to a new EquipBreakDowner when confirmed, then restores the colliders.
    /// </summary>
    private void onConfirmBreakDownResult(bool result)
    {
        if (result)
        {
            EquipBreakDowner breakDowner = new EquipBreakDowner();
            breakDowner.BreakDown(TargetObj.it);
        }
        CloseDestroyPanel();
    }

    /// <summary>
    /// 强化
    /// </summary>
    void Itensify()
    {
        //强化
        ForgeUIPanel.Cus_Strengthen(mSelectItem);
    }
    /// <summary>
    /// 注灵
    /// </summary>
    void Refine()
    {
        // Like Itensify and ForgePray, acts on mSelectItem, which showPanel sets only for
        // equipment in Equip mode.
        ForgeUIPanel.Cus_Spirit(mSelectItem);
    }
    /// <summary>
    /// 祈福
    /// </summary>
    void ForgePray()
    {
        ForgeUIPanel.Cus_Pray(mSelectItem);
    }

    /// <summary>
    /// Builds a "##position,name##" token for the target and opens the chat window with it. If the
    /// type has no definition, name stays null.
    /// </summary>
    void Show_Click()
    {
        string name = null;
        lock (Global.mInterClient.mItemDesp2)
        {
            if (Global.mInterClient.mItemDesp2.ContainsKey(TargetObj.it.mTypeID))
            {
                InterMsg.InterItemDef nItemDesp = Global.mInterClient.mItemDesp2[TargetObj.it.mTypeID];
                name = "##" + TargetObj.it.mPosition + "," + nItemDesp.mName + "##";
            }
        }
        Dictionary<string, string> param = new Dictionary<string, string>();
        param["way"] = "展示";
        param["name"] = name;
        UIManager.GetInstance().Open(
            "afmenu", new FullShieldWindowMsg("聊天", null, param));
    }

    /// <summary>
    /// Opens the skill window on its shortcut tab.
    /// </summary>
    private void SetButton_Click()
    {
        //点击后不关闭当前菜单
        UIManager.GetInstance().Open(
            "afmenu", new FullShieldWindowMsg("技能", null, (int)FuncButton.DefaultEnum.TYPE_SHORTCUT));
    }

    /// <summary>
    /// The shop panel and the player equipment panel are shown one at a time; opening the shop
    /// hides the equipment panel.
    /// </summary>
    public void OpenPortableShop()
    {
        if (!BagPortableShopPanel.gameObject.activeSelf.Equals(true))
        {
            BagPortableShopPanel.gameObject.SetActive(true);
            PlayerEquipPanelParent.gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Closing the shop brings the equipment panel back and checks the guide again.
    /// </summary>
    public void ClosePortableShop()
    {
        if (BagPortableShopPanel.gameObject.activeSelf.Equals(true))
        {
            BagPortableShopPanel.gameObject.SetActive(false);
            PlayerEquipPanelParent.gameObject.SetActive(true);
            StartGuide();
        }
    }

    /// <summary>
    /// VIP level 2 or higher opens the recycle window directly. Otherwise a dialog offers a
    /// teleport request (Fly index 2) or, if declined, the VIP window.
    /// </summary>
    public void GoToGoodsRecycleNpc()
    {
        if (Global.mInterClient.mMainCharacter.mVip >= 2)
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("回收", null, null));
        }
        else
        {
            ConfirmWindowParam p;
            p = new ConfirmWindowParam();
            p.enterTitle = "传送";
            p.closeTitle = "开通VIP2";
            p.text = "点击[00ff00]传送[-]立即前往[00ff00]回收NPC[-]\r\n开通[ff0000]VIP2[-]，随时随地回收装备";
            p.needSelelctTipControl = true;
            p.selectKey = "anywhere_recycle";
            p.clickbutton = delegate (bool ok)
            {
                if (ok)
                {
                    Common.Msg_C_S_Common_Fly defcon = new Common.Msg_C_S_Common_Fly();
                    defcon.nIndex = 2;
                    Global.SendLuaMsg("Common", (int)(ProtoIndexs.C_S_Common_Fly), defcon);//请求传送ncp
                }
                else
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("VIP", null, null));
                }
            };
            MsgDispatch.SendMsg(32879, p);
        }
    }
    /// <summary>
    /// 整理背包
    /// </summary>
    public void Arrange()
    {
        // Refused while a confirmation dialog is open. Bag modes send sort type 0 and Depot sends
        // type 1. Only Equip and AuctionHouseBag set ISSorting, and the guild and skill modes send
        // type 0 without clearing markers.
        if (ready_Discard)
        {
            return;
        }
        //整理背包
        int _type = 0;
        switch (mMode)
        {
            case EquipMode.Equip:
                ItemUtil.ClearAllNewTipBag();
                ISSorting = true;
                _type = 0;
                break;
            case EquipMode.AuctionHouseBag:
                ItemUtil.ClearAllNewTipBag();
                ISSorting = true;
                _type = 0;
                break;
            case EquipMode.DepotBag:
                ItemUtil.ClearAllNewTipBag();
                _type = 0;
                break;
            case EquipMode.Depot:
                ItemUtil.ClearAllNewTipStorage();
                //_type不能够和mode 1 2 相重
                _type = 1;
                break;
        }
        Global.mInterClient.SortItem(_type);
    }

    /// <summary>
    /// 放入装备
    /// </summary>
    public void PutAllToEquip()
    {
        // Requests a move of everything from the treasure depot with PUT_ALL.
        Global.mInterClient.GetFromTreasuresDepot(0, (int)PutFromAllType.PUT_ALL);
    }

    /// <summary>
    /// Bound means bit 0 of mItemFlags is set, except for type 19003.
    /// </summary>
    private bool isBinding(InterMsg.InterItem it)
    {
        return (((1 & it.mItemFlags) != 0) && (it.mTypeID != 19003));
    }
    /// <summary>
    /// Skips all work once the guide has ended. Guide state 1 points at the portable shop button
    /// and state 3 points at the window's close button. The strings passed name
    /// OpenPortableShop_Guide and Close_Guide, which nothing else in this class calls.
    /// </summary>
    private void StartGuide()
    {
        if (GuideManager.GuideEnd)
        {
            return;
        }
        int guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType,
            GuideManager.GuideIdentify.Task751);
        int guideState = 0;
        if (GuideManager.Instance().IsTriggerGuideID(guideId, ref guideState))
        {
            hasGuide = true;
            if (guideState == 1)
            {
                GuideManager.Instance().ShowGuide(guideId,
                    BagPortableShopButton.transform.position, string.Empty, 140, 60, 1, gameObject,
                    "OpenPortableShop_Guide", null, string.Empty);
            }
            else if (guideState == 3)
            {
                GuideManager.Instance().ShowGuide(guideId,
                     AfWindowMgr.Instance.GetCloseTransform().position, string.Empty, 70, 70, 3,
                     gameObject, "Close_Guide", null, string.Empty);
            }
        }
    }

    /// <summary>
    /// Guide step that closes the afmenu window.
    /// </summary>
    private void Close_Guide()
    {
        UIManager.GetInstance().Close("afmenu");
    }

    /// <summary>
    /// Guide step that opens the shop and closes the guide.
    /// </summary>
    private void OpenPortableShop_Guide()
    {
        OpenPortableShop();
        CloseGuide();
    }

    /// <summary>
    /// Closes the Task751 guide only if StartGuide found it triggered. With finish set, it also
    /// reports state 999.
    /// </summary>
    private void CloseGuide(bool finish = false)
    {
        if (!hasGuide)
        {
            return;
        }
        int guideId = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType,
            GuideManager.GuideIdentify.Task751);
        GuideManager.Instance().CloseGuide(guideId, true);
        if (finish)
        {
            GuideManager.Instance().SendGuideState(guideId, 999);
        }
    }

    /// <summary>
    /// Empty; setup comes from Initial, which Awake calls with mMode.
    /// </summary>
    public override void Init(object param)
    {
    }

    /// <summary>
    /// Asks the client to refresh the VCoin balance.
    /// </summary>
    public void FreshVcoin()
    {
        Global.mInterClient.FreshVcoin();
    }

    /// <summary>
    /// With at least 120 VCoin it requests VIP purchase 0 and closes the tip panels. Otherwise it
    /// swaps the buy panel for the buy tip.
    /// </summary>
    public void BuyVip()
    {
        if (Global.mInterClient.mMainCharacter.mVCoin >= 120)
        {
            Global.mInterClient.ReqToBuyVip(0);
            CloseDepotTip();
        }
        else
        {
            DepotBuyPanel.SetActive(false);
            DepotBuyTip.SetActive(true);
        }
    }

    /// <summary>
    /// Hides the tip panel and resets the buy panel and buy tip to their default visibility.
    /// </summary>
    public void CloseDepotTip()
    {
        DepotTipPanel.SetActive(false);
        DepotBuyPanel.SetActive(true);
        DepotBuyTip.SetActive(false);
    }

    /// <summary>
    /// The break-down window opens with the bag source for Equip mode; every other mode uses the
    /// depot source.
    /// </summary>
    public void OneKeyBreakDownClick()
    {
        int bagType = (int)AutoResolveEquipPanel.COME_FROM_TYPE.TYPE_DEPOT;
        switch (mMode)
        {
            case EquipMode.Equip:
                bagType = (int)AutoResolveEquipPanel.COME_FROM_TYPE.TYPE_BAG;
                break;
            case EquipMode.Depot:
                bagType = (int)AutoResolveEquipPanel.COME_FROM_TYPE.TYPE_DEPOT;
                break;
        }
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("装备分解", null, bagType));
    }

    /// <summary>
    /// Opens the activity window on its recharge tab.
    /// </summary>
    public void ReCharge()
    {
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
    }

    /// <summary>
    /// Loads and instantiates the gray panel under mGrayPanel, then passes it the shortcut slot,
    /// the item position and the rotary detail string.
    /// </summary>
    private void OpenGrayPanel(int id, int position)
    {
        var grayPanel = Resources.Load("GameController/Prefab/Skill/GrayPanel", typeof(GameObject)) as GameObject;
        GameObject obj = GameObject.Instantiate(grayPanel);
        obj.transform.parent = mGrayPanel.transform;
        obj.transform.localScale = Vector3.one;
        obj.transform.localPosition = Vector3.zero;
        ShortcutGrayPanel sgp = obj.GetComponent<ShortcutGrayPanel>();
        //快捷栏位置
        sgp.targetid = id;
        //用在非快捷栏
        sgp.flag = 0;
        //用在物品item
        sgp.itempos = position;
        sgp.SetDetail(RotaryContrillers.RotaryDetailString);
    }

    /// <summary>
    /// Shows every view again and resets each label to its full stack count.
    /// </summary>
    public void SellRep(object param)
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            EquipArr[i].gameObject.SetActive(true);
            EquipArr[i].TheLabel.text = EquipArr[i].it.mZipNum.ToString();
        }
    }

    /// <summary>
    /// Same as SellRep, but only for the first view at position Pos.
    /// </summary>
    public void SellRepItem(int Pos)
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            if (EquipArr[i].it.mPosition == Pos)
            {
                EquipArr[i].gameObject.SetActive(true);
                EquipArr[i].TheLabel.text = EquipArr[i].it.mZipNum.ToString();
                return;
            }
        }
    }

    /// <summary>
    /// Shows what would remain after selling Num from the stack at Pos; for example, 10 held with 3
    /// sold shows 7. If Num reaches the stack size, the view is hidden.
    /// </summary>
    public void SellSetObj(int Pos, int Num)
    {
        for (int i = 0; i < EquipArr.Count; i++)
        {
            if (EquipArr[i].it.mPosition == Pos)
            {
                if (Num < EquipArr[i].it.mZipNum)
                {
                    EquipArr[i].TheLabel.text = (EquipArr[i].it.mZipNum - Num).ToString();
                }
                else
                {
                    EquipArr[i].gameObject.SetActive(false);
                }
                return;
            }
        }
    }
}
