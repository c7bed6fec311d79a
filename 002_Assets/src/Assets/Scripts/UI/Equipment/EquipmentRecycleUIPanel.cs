/*
 * Shows the player's eligible bag items in a package grid and a recycle grid, lets them move items
 * between the two, and sends the recycle list to the server. Start builds the tab row, fills 80
 * background slots per grid, takes one snapshot of eligible items into _allItems, then fires the
 * first tab. Each tab filters that snapshot into _packageItems, leaving out anything already in
 * _recycleItems. Clicks, double clicks and one-key pick move items between the lists, and
 * RefreshItem redraws both grids from pooled objects. Server messages drop recycled entries and
 * play an effect, and an optional guide walks the pick and recycle buttons in turn.
 */
using ZalvaNo;
using System;
using System.Collections.Generic;
using System.Text;
using UnityEngine;

public class EquipmentRecycleUIPanel : CustomBehavior
{
    private const int PACKAGE_MAX = 80;
    private const int RECYCLE_MAX = 50;
    private const int PROPACK_MAX = 80;
    public GameObject _prefab_item;
    public GameObject EquipItemBg;
    public GameObject _prefab_tab;
    public PagePanel m_pagePackagePanel;
    public PagePanel m_pageRecyclePanel;
    public RecycleEffect RecycleEffectAni;
    public Transform _packageItemRoot;
    public Transform _recycleItemRoot;
    public UIGrid _tabGrid;
    public UIGrid _packageGrid;
    public UIGrid _recycleGrid;
    public UIGrid _packageGridBG;
    public UIGrid _recycleGridBG;
    public Shader Item_Shader;
    private bool m_schHasStrengthen;
    /// <summary>
    /// Decides whether one-key pick also takes items with a nonzero mUpgradeCount. The setter
    /// mirrors the value onto the tick object. Unity's implicit bool check skips that step when the
    /// tick is unassigned or destroyed.
    /// </summary>
    private bool _schHasStrengthen
    {
        get
        {
            return m_schHasStrengthen;
        }
        set
        {
            m_schHasStrengthen = value;
            if ((_HasStrengthenTick))
            {
                _HasStrengthenTick.gameObject.SetActive(m_schHasStrengthen);
            }
        }
    }
    public Transform _HasStrengthenTick;
    private bool m_schIsSelfVocation;
    /// <summary>
    /// When false, one-key pick skips items whose definition's mNeedType equals the main
    /// character's mJob. The setter shows or hides the tick the same way as the strengthen flag.
    /// </summary>
    private bool _schIsSelfVocation
    {
        get
        {
            return m_schIsSelfVocation;
        }
        set
        {
            m_schIsSelfVocation = value;
            if ((_IsSelfVocationTick))
            {
                _IsSelfVocationTick.gameObject.SetActive(m_schIsSelfVocation);
            }
        }
    }
    public Transform _IsSelfVocationTick;
    private uint m_npc_id;
    private List<SimpleTab> _tabButtons = new List<SimpleTab>();
    private int m_currentIndex;
    /// <summary>
    /// The setter switches the old tab off and the new tab on, so both the old and new index must
    /// be valid positions in _tabButtons, or the list indexer throws. Tab IDs equal list positions
    /// only because InitAllTab adds tabs contiguously from 0.
    /// </summary>
    private int _currentIndex
    {
        get
        {
            return m_currentIndex;
        }
        set
        {
            if ((_tabButtons[m_currentIndex]))
            {
                _tabButtons[m_currentIndex].SetState(false);
            }
            m_currentIndex = value;
            if ((_tabButtons[m_currentIndex]))
            {
                _tabButtons[m_currentIndex].SetState(true);
            }
        }
    }
    private SelectRule _tabSelector;
    /// <summary>
    /// True only when the server start day is at least 7 and the reborn level is at least 1. For
    /// example, day 10 with reborn 0 gives false, and day 7 with reborn 2 gives true.
    /// </summary>
    private bool state_reborn1
    {
        get
        {
            return !(UIMsgReceive.instance.ServerStartDay < 7 || Global.mInterClient.mMainCharacter.mRebornLevel < 1);
        }
    }
    /// <summary>
    /// Same gate as state_reborn1, with thresholds of day 14 and reborn level 2.
    /// </summary>
    private bool state_reborn2
    {
        get
        {
            return !(UIMsgReceive.instance.ServerStartDay < 14 || Global.mInterClient.mMainCharacter.mRebornLevel < 2);
        }
    }
    /// <summary>
    /// Same gate, with thresholds of day 20 and reborn level 3. It covers every item whose
    /// mNeedParam2 is 3 or higher.
    /// </summary>
    private bool state_reborn3
    {
        get
        {
            return !(UIMsgReceive.instance.ServerStartDay < 20 || Global.mInterClient.mMainCharacter.mRebornLevel < 3);
        }
    }
    /// <summary>
    /// Snapshot of eligible items, filled once in Start. It only shrinks later, when ItemChangeResp
    /// removes a recycled entry. Tabs always filter from this list, never from the live bag.
    /// </summary>
    private List<InterMsg.InterItem> _allItems = new List<InterMsg.InterItem>();
    /// <summary>
    /// Package and recycle lists are kept disjoint. Tab filtering removes recycle entries from the
    /// package list, and moves take an item out of one list before or after adding it to the other.
    /// </summary>
    private List<InterMsg.InterItem> _packageItems = new List<InterMsg.InterItem>();
    private List<InterMsg.InterItem> _recycleItems = new List<InterMsg.InterItem>();
    /// <summary>
    /// Maps an icon id to the material built for it, so each icon texture is decoded once per
    /// panel. OnDestroy frees every entry.
    /// </summary>
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();
    /// <summary>
    /// Each grid has a free queue of hidden objects and an in-use queue of shown ones. New* takes
    /// from the free queue before instantiating, and RecycleAll* moves every in-use object back.
    /// </summary>
    private Queue<GameObject> m_objectStackRecycle = new Queue<GameObject>();
    private Queue<GameObject> m_objectStackUsingRecycle = new Queue<GameObject>();
    private Queue<GameObject> m_objectStackPackage = new Queue<GameObject>();
    private Queue<GameObject> m_objectStackUsingPackage = new Queue<GameObject>();
    /// <summary>
    /// The array index is the tab ID, and it is also the case number used in ShowCondition and
    /// OnTabClick. Reordering entries changes which filter each label runs.
    /// </summary>
    private string[] tab_data = new string[]
    {
        "全部回收",
        "杂品回收",
        "60级回收",
        "70级回收",
        "80级回收",
        "转1回收",
        "转2回收",
        "转3以上"
    };
    /// <summary>
    /// Reused for every tip popup and cleared at the start of each OnItemClick, so only the current
    /// button is passed on.
    /// </summary>
    private Dictionary<string, ItemTipButtonMsg.ClickCallBack> button_params = new Dictionary<string, ItemTipButtonMsg.ClickCallBack>();
    private const string HELP_TITLE = "回收说明";
    private const string HELP_TEXT = "1、开服第7天内，可回收强8及以下未精炼转1以下装备，获得海量经验，神符碎片和绑定金币；\n2、开服第7天起，可回收强8及以下未精练转1装备，获得海量经验，神符碎片和绑定金币；\n3、开服第14天起，可回收强8及以下未精练转2装备，获得海量经验，神符碎片和绑定金币；\n4、开服第20天起，可回收强8及以下未精练的转3、4装备，获得海量经验、神符碎片和绑定金币；\n5、投入装备时默认不投入已经强化过和角色本职业的装备；\n6、回收装备时不能回收比自身穿戴装备等级高的装备。";
    private const string NO_ITEM_ALERT = "你需要先投入物品才能回收";
    private bool DelaySureRecycleClick = true;
    public GameObject HelpButton;
    /// <summary>
    /// Setup order matters here. Tabs must exist before one is invoked, and _allItems must be
    /// filled first because the tab action copies it. Setting both flags to false also hides both
    /// tick objects.
    /// </summary>
    private void Start()
    {
        _packageGrid.sorting = UIGrid.Sorting.Alphabetic;
        _recycleGrid.sorting = UIGrid.Sorting.Alphabetic;
        UIEventListener.Get(HelpButton).onPress = new UIEventListener.BoolDelegate(Btn_InfoPress);
        InitAllTab();
        Init();
        _schHasStrengthen = false;
        _schIsSelfVocation = false;
        _allItems = GetPackageItem();
        if ((_tabButtons != null))
        {
            if (_tabButtons.Count != 0)
            {
                // Runs the action registered in InitAllTab for tab 0. That action filters the
                // snapshot, sets the package list and draws both grids.
                _tabButtons[0].InvokeAction();
            }
        }
        InitCurrentGuide();
        StartGuide();
    }

    /// <summary>
    /// Both handlers are subscribed only while the panel is enabled. OnDisable removes them with
    /// new delegates for the same method and target, which compare equal under C# delegate
    /// equality.
    /// </summary>
    private void OnEnable()
    {
        MsgDispatch.AddListener(16134, new Action<object>(ItemChangeResp));
        MsgDispatch.AddListener(16406, new Action<object>(CommonLuaMsg));
    }

    private void OnDisable()
    {
        MsgDispatch.RemoveListener(16134, new Action<object>(ItemChangeResp));
        MsgDispatch.RemoveListener(16406, new Action<object>(CommonLuaMsg));
    }

    /// <summary>
    /// Reacts only to window id 10022 with talk id 1. It deserializes the recycle result and plays
    /// the effect with the count of the first entry whose nItemID is 19001. Any other window or
    /// talk id is ignored, and exceptions from deserializing are logged.
    /// </summary>
    private void CommonLuaMsg(object param)
    {
        Dictionary<object, object> dictionary = (Dictionary<object, object>)param;
        int num = (int)dictionary["windowid"];
        int num2 = (int)dictionary["talkid"];
        System.IO.Stream stream = (System.IO.Stream)dictionary["msg"];
        if ((num == 10022) && (stream != null))
        {
            try
            {
                switch (num2)
                {
                    case 1:
                        {
                            ItemCommonMsg.Msg_S_C_Item_Common_Recycle_Result msg_S_C_Item_Common_Recycle_Result = Global.ProtoDeserialize<ItemCommonMsg.Msg_S_C_Item_Common_Recycle_Result>(stream);
                            for (int i = 0; i < msg_S_C_Item_Common_Recycle_Result.itemList.Count; i++)
                            {
                                if (msg_S_C_Item_Common_Recycle_Result.itemList[i].nItemID == 19001)
                                {
                                    RecycleEffectAni.PlayEffect(msg_S_C_Item_Common_Recycle_Result.itemList[i].nCount);
                                    break;
                                }
                            }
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

    /// <summary>
    /// Frees each cached material and its main texture through Global.RemoveTexResoure, then
    /// empties the cache. If a guide step was shown, it closes that guide and reports state 999 for
    /// it.
    /// </summary>
    private void OnDestroy()
    {
        _tabButtons.Clear();
        _allItems.Clear();
        _packageItems.Clear();
        _recycleItems.Clear();
        foreach (KeyValuePair<string, Material> current in ItemMat)
        {
            Global.RemoveTexResoure(current.Value.mainTexture, false);
            Global.RemoveTexResoure(current.Value, false);
        }
        ItemMat.Clear();
        if (ShowGuide)
        {
            GuideManager.Instance().CloseGuide(CurrentGuideId, true);
            GuideManager.Instance().SendGuideState(CurrentGuideId, 999);
        }
    }

    /// <summary>
    /// Creates 80 background slots under each background grid and tags each with the same "package"
    /// or "recycle" string used by item buttons. The two page panels get 4 and 5 pages and start on
    /// the first page.
    /// </summary>
    private void Init()
    {
        for (int i = 0; i < 80; i++)
        {
            GameObject gameObject = UnityEngine.Object.Instantiate(EquipItemBg);
            gameObject.transform.parent = _packageGridBG.transform;
            gameObject.transform.localScale = Vector3.one;
            gameObject.transform.localPosition = Vector3.zero;
            gameObject.GetComponent<ItemDrag>().ObjParam = "package";
        }
        _packageGridBG.Reposition();
        for (int j = 0; j < 80; j++)
        {
            GameObject gameObject2 = UnityEngine.Object.Instantiate(EquipItemBg);
            gameObject2.transform.parent = _recycleGridBG.transform;
            gameObject2.transform.localScale = Vector3.one;
            gameObject2.transform.localPosition = Vector3.zero;
            gameObject2.GetComponent<ItemDrag>().ObjParam = "recycle";
        }
        _recycleGridBG.Reposition();
        m_pagePackagePanel.SetOnlyParam("package");
        m_pagePackagePanel.SetPageCount(4);
        m_pagePackagePanel.ResetToFirst();
        m_pageRecyclePanel.SetOnlyParam("recycle");
        m_pageRecyclePanel.SetPageCount(5);
        m_pageRecyclePanel.ResetToFirst();
    }

    /// <summary>
    /// Stops at the first tab whose condition fails, so the tabs stay contiguous from index 0. For
    /// example, at level 65 with reborn 0, tabs 0 to 2 are added and tab 3 fails, so tabs 4 to 7
    /// are never checked. An exception while building one tab is swallowed, and the loop moves on
    /// to the next index.
    /// </summary>
    private void InitAllTab()
    {
        for (int i = 0; i < tab_data.Length; i++)
        {
            try
            {
                if (ShowCondition(i))
                {
                    SimpleTab simpleTab = UnityEngine.Object.Instantiate<GameObject>(_prefab_tab).GetComponent<SimpleTab>();
                    simpleTab.ID = i;
                    simpleTab.Name = tab_data[i];
                    simpleTab.SetAction(new Action<int, string, string>(OnTabClick));
                    simpleTab.transform.SetParent(_tabGrid.transform);
                    simpleTab.transform.localScale = Vector3.one;
                    _tabButtons.Add(simpleTab);
                }
                else
                {
                    break;
                }
            }
            catch
            {
            }
        }
        if ((_tabGrid != null))
        {
            _tabGrid.Reposition();
        }
    }

    /// <summary>
    /// Tabs 2 to 4 appear when the level reaches 60, 70 or 80, or as soon as the reborn level is at
    /// least 1. Tabs 5 to 7 use the server-day and reborn gates. Tabs 0 and 1 always show.
    /// </summary>
    private bool ShowCondition(int i)
    {
        switch (i)
        {
            case 2:
                if (Global.mInterClient.mMainCharacter.mLevel < 60 && Global.mInterClient.mMainCharacter.mRebornLevel < 1)
                {
                    return false;
                }
                return true;
            case 3:
                if (Global.mInterClient.mMainCharacter.mLevel < 70 && Global.mInterClient.mMainCharacter.mRebornLevel < 1)
                {
                    return false;
                }
                return true;
            case 4:
                if (Global.mInterClient.mMainCharacter.mLevel < 80 && Global.mInterClient.mMainCharacter.mRebornLevel < 1)
                {
                    return false;
                }
                return true;
            case 5:
                return state_reborn1;
            case 6:
                return state_reborn2;
            case 7:
                return state_reborn3;
            default:
                return true;
        }
    }

    /// <summary>
    /// Returns an active recycle-side item object. It reuses a hidden one from the free queue when
    /// available, and in both paths the object ends up in the in-use queue.
    /// </summary>
    public GameObject NewRecycle()
    {
        if (m_objectStackRecycle.Count > 0)
        {
            return PopRecycle();
        }
        return CreateRecycle();
    }

    /// <summary>
    /// A new object is parented under the recycle root and wired so that click and double-click
    /// report the button ID together with "recycle".
    /// </summary>
    private GameObject CreateRecycle()
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(_prefab_item);
        gameObject.transform.parent = _recycleItemRoot;
        gameObject.transform.localScale = Vector3.one;
        EquipmentRecycleButton component = gameObject.transform.GetComponent<EquipmentRecycleButton>();
        component.onClick = new Action<int, string>(OnItemClick);
        component.onTwoClick = new Action<int, string>(OnItemTwoClick);
        component.msg = "recycle";
        gameObject.GetComponent<ItemDrag>().ObjParam = "recycle";
        gameObject.gameObject.SetActive(true);
        m_objectStackUsingRecycle.Enqueue(gameObject);
        return gameObject;
    }

    private GameObject PopRecycle()
    {
        GameObject gameObject = m_objectStackRecycle.Dequeue();
        gameObject.gameObject.SetActive(true);
        m_objectStackUsingRecycle.Enqueue(gameObject);
        return gameObject;
    }

    public void RecycleRecycle(GameObject obj)
    {
        m_objectStackRecycle.Enqueue(obj);
        obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Hides every in-use object and returns it to the free queue, then clears the in-use queue.
    /// Without the clear, the next call would return the same objects twice.
    /// </summary>
    public void RecycleAllRecycle()
    {
        foreach (GameObject current in m_objectStackUsingRecycle)
        {
            RecycleRecycle(current);
        }
        m_objectStackUsingRecycle.Clear();
    }

    /// <summary>
    /// Only empties the free queue. The objects themselves are not destroyed by this call.
    /// </summary>
    public void ReleaseAllRecycle()
    {
        m_objectStackRecycle.Clear();
    }

    /// <summary>
    /// Package-side counterpart of NewRecycle, drawing from the package pools.
    /// </summary>
    public GameObject NewPackage()
    {
        if (m_objectStackPackage.Count > 0)
        {
            return PopPackage();
        }
        return CreatePackage();
    }

    private GameObject CreatePackage()
    {
        GameObject gameObject = UnityEngine.Object.Instantiate(_prefab_item);
        gameObject.transform.parent = _packageItemRoot;
        gameObject.transform.localScale = Vector3.one;
        EquipmentRecycleButton component = gameObject.transform.GetComponent<EquipmentRecycleButton>();
        component.onClick = new Action<int, string>(OnItemClick);
        component.onTwoClick = new Action<int, string>(OnItemTwoClick);
        component.msg = "package";
        gameObject.GetComponent<ItemDrag>().ObjParam = "package";
        gameObject.gameObject.SetActive(true);
        m_objectStackUsingPackage.Enqueue(gameObject);
        return gameObject;
    }

    private GameObject PopPackage()
    {
        GameObject gameObject = m_objectStackPackage.Dequeue();
        gameObject.gameObject.SetActive(true);
        m_objectStackUsingPackage.Enqueue(gameObject);
        return gameObject;
    }

    public void RecyclePackage(GameObject obj)
    {
        m_objectStackPackage.Enqueue(obj);
        obj.gameObject.SetActive(false);
    }

    /// <summary>
    /// Package-side counterpart of RecycleAllRecycle.
    /// </summary>
    public void RecycleAllPackage()
    {
        foreach (GameObject current in m_objectStackUsingPackage)
        {
            RecyclePackage(current);
        }
        m_objectStackUsingPackage.Clear();
    }

    public void ReleaseAllPackage()
    {
        m_objectStackPackage.Clear();
    }

    public void RefreshItem()
    {
        ShowItem(_packageItems, _packageGrid, "package");
        ShowItem(_recycleItems, _recycleGrid, "recycle");
    }

    /// <summary>
    /// The new package list is a copy of slots minus anything already queued for recycling. For
    /// example, slots [A, B, C] with recycle [B] gives package [A, C].
    /// </summary>
    private void ItemsToPackageBySlots(List<InterMsg.InterItem> slots)
    {
        List<InterMsg.InterItem> list = new List<InterMsg.InterItem>();
        list.AddRange(slots);
        for (int i = 0; i < _recycleItems.Count; i++)
        {
            InterMsg.InterItem item = _recycleItems[i];
            if (list.Contains(item))
            {
                list.Remove(item);
            }
        }
        _packageItems = list;
    }

    /// <summary>
    /// Replaces the list through ref with a new list of the items the rule accepts, so the caller's
    /// original list object is left untouched. A null rule leaves the list unchanged.
    /// </summary>
    private void SelectItem(ref List<InterMsg.InterItem> list, SelectRule handler)
    {
        List<InterMsg.InterItem> list2 = new List<InterMsg.InterItem>();
        if (handler == null)
        {
            return;
        }
        for (int i = 0; i < list.Count; i++)
        {
            if (handler.Invoke(list[i]))
            {
                list2.Add(list[i]);
            }
        }
        list = list2;
    }

    /// <summary>
    /// Holds both shared locks while scanning the character's items. An item qualifies when its
    /// position is 0 to 99, its type is not 19003, it has a definition, that definition's mRecycle
    /// is not "0", its mSpiritLevel is 0 or less and its mUpgradeCount is 8 or less. For example,
    /// an item with upgrade count 9 is never listed.
    /// </summary>
    private List<InterMsg.InterItem> GetPackageItem()
    {
        List<InterMsg.InterItem> list = new List<InterMsg.InterItem>();
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                foreach (object current in Global.mInterClient.mMainCharacter.mItems.Values)
                {
                    InterMsg.InterItem interItem = (InterMsg.InterItem)current;
                    if (interItem.mPosition >= 0 && interItem.mPosition < 100 && interItem.mTypeID != 19003 && Global.mInterClient.mItemDesp2.ContainsKey(interItem.mTypeID))
                    {
                        InterMsg.InterItemDef interItemDef = Global.mInterClient.mItemDesp2[interItem.mTypeID];
                        if (interItemDef.mRecycle != "0" && interItem.mSpiritLevel <= 0 && interItem.mUpgradeCount <= 8)
                        {
                            list.Add(interItem);
                        }
                    }
                }
            }
        }
        return list;
    }

    /// <summary>
    /// Appends the element at index to des and then removes its first equal occurrence from src. An
    /// index outside src makes the indexer throw.
    /// </summary>
    private void MoveItem(ref List<InterMsg.InterItem> src, ref List<InterMsg.InterItem> des, int index)
    {
        if (src[index] != null)
        {
            InterMsg.InterItem item = src[index];
            des.Add(item);
            src.Remove(item);
        }
    }

    /// <summary>
    /// Always moves index 0, because each removal shifts the remaining items down. Count is read
    /// once before the loop so that every original item moves exactly once.
    /// </summary>
    private void MoveAll(ref List<InterMsg.InterItem> src, ref List<InterMsg.InterItem> des)
    {
        int count = src.Count;
        for (int i = 0; i < count; i++)
        {
            MoveItem(ref src, ref des, 0);
        }
    }

    /// <summary>
    /// Works on a copy so the filters do not disturb _packageItems. The filters apply only when a
    /// tick is off: for example, with strengthen unticked, an item with upgrade count 3 stays in
    /// the package. Each picked item still present in the package is then moved to the recycle
    /// list.
    /// </summary>
    private void PackagePickToRecycle()
    {
        List<InterMsg.InterItem> list = new List<InterMsg.InterItem>();
        list.AddRange(_packageItems);
        if (!_schHasStrengthen)
        {
            SelectItem(ref list, delegate (InterMsg.InterItem item)
            {
                return item.mUpgradeCount <= 0;
            });
        }
        if (!_schIsSelfVocation)
        {
            SelectItem(ref list, delegate (InterMsg.InterItem item)
            {
                InterMsg.InterItemDef interItemDef;
                lock (Global.mInterClient.mItemDesp2)
                {
                    interItemDef = Global.mInterClient.mItemDesp2[item.mTypeID];
                }
                return interItemDef.mNeedType != Global.mInterClient.mMainCharacter.mJob;
            });
        }
        for (int i = list.Count, j = 0; j < i; j++)
        {
            if (_packageItems.Contains(list[j]))
            {
                _recycleItems.Add(list[j]);
                _packageItems.Remove(list[j]);
            }
        }
    }

    /// <summary>
    /// Returns the grid's in-use objects to the pool, then takes one object per list entry with a
    /// nonzero type id. The button ID is the entry's index in the list, which OnItemClick and
    /// OnItemTwoClick use to index back into the same list. Skipped zero-type entries do not shift
    /// the indexes.
    /// </summary>
    private void ShowItem(List<InterMsg.InterItem> list, UIGrid grid, string msg)
    {
        if (msg == "recycle")
        {
            RecycleAllRecycle();
        }
        else
        {
            if (msg == "package")
            {
                RecycleAllPackage();
            }
        }
        int count = list.Count;
        for (int i = 0; i < count; i++)
        {
            if (list[i].mTypeID != 0)
            {
                GameObject gameObject = null;
                if (msg == "recycle")
                {
                    gameObject = NewRecycle();
                }
                else
                {
                    if (msg == "package")
                    {
                        gameObject = NewPackage();
                    }
                }
                EquipSpr component = gameObject.GetComponent<EquipSpr>();
                EquipmentRecycleButton component2 = gameObject.GetComponent<EquipmentRecycleButton>();
                component2.ID = i;
                // The side tag is chosen by comparing the grid against _packageGrid, not from msg.
                // Any grid other than the package grid is tagged "recycle".
                component2.msg = ((grid != _packageGrid) ? "recycle" : "package");
                gameObject.GetComponent<ItemDrag>().ObjParam = ((grid != _packageGrid) ? "recycle" : "package");
                component.it = list[i];
                if (list[i].mZipNum > 1)
                {
                    component.TheLabel.gameObject.SetActive(true);
                    component.TheLabel.text = list[i].mZipNum.ToString();
                }
                else
                {
                    component.TheLabel.gameObject.SetActive(false);
                }
                string text;
                string requestUriString;
                lock (Global.mInterClient.mItemDesp2)
                {
                    try
                    {
                        // If the definition or icon lookup throws, the type id is logged and an
                        // empty icon name is used. The load request is still made.
                        text = ToolsID2String.tran(Global.mInterClient.mItemDesp2[list[i].mTypeID].mIconID);
                    }
                    catch (Exception)
                    {
                        Debug.LogError(list[i].mTypeID);
                        text = string.Empty;
                    }
                    requestUriString = "data/i/" + text + ".png";
                    SetItemEffect(component);
                    bool flag = false;
                    // Power title and job display both use one flag, which is true only when the
                    // item passes both the job check and the sex check.
                    if (ItemUtil.IsValidJob(component.it.mTypeID) && ItemUtil.IsValidSex(component.it.mTypeID))
                    {
                        flag = true;
                    }
                    ItemUtil.SetEquipPowerTitle(component, flag);
                    ItemUtil.SetEquipIsVaildJob(component, flag);
                    component.itemDef = Global.mInterClient.mItemDesp2[component.it.mTypeID];
                    component.SetUpgradeCount(component.it.mUpgradeCount);
                    component.SetZhulinCount(component.it.mSpiritLevel);
                    ItemUtil.SetItemEffect(component);
                    if (component.it.mZipNum > 1)
                    {
                        component.TheLabel.gameObject.SetActive(true);
                        component.TheLabel.text = component.it.mZipNum.ToString();
                    }
                    else
                    {
                        component.TheLabel.gameObject.SetActive(false);
                    }
                }
                // Carries the icon id and target texture to the asynchronous LoadDone callback, so
                // a finished load knows which cache key and texture to use.
                EquipmentRecycleUIPanel.LoadParam param = new EquipmentRecycleUIPanel.LoadParam
                {
                    IconID = text,
                    ItemTex = component.TheTexture
                };
                Global.netload.LoadData(requestUriString, new LoadCallback(LoadDone), param, false);
                // A zero-padded name keeps the alphabetic grid sort in list order. For example,
                // "0009" sorts before "0012", whereas "9" and "12" would sort the other way.
                gameObject.name = i.ToString("0000");
                // Bit 0 of mItemFlags marks the item as bound, and this drives the lock display.
                if ((list[i].mItemFlags & 1) != 0)
                {
                    component.Binding = true;
                }
                else
                {
                    component.Binding = false;
                }
                component.SetEquipItemLockStatus(component.Binding);
            }
        }
        grid.Reposition();
    }

    /// <summary>
    /// Turns the quality effect on, then turns it off again when EquipUtil returns an empty color
    /// for the item's quality.
    /// </summary>
    private void SetItemEffect(EquipSpr espr)
    {
        espr.OpenEffect = true;
        int mQuality = Global.mInterClient.mItemDesp2[espr.it.mTypeID].mQuality;
        espr.EffectColor = EquipUtil.GetEffectColor(mQuality);
        if (espr.EffectColor.Equals(string.Empty))
        {
            espr.OpenEffect = false;
        }
    }

    /// <summary>
    /// A cached material for the icon id is reused without looking at the loaded bytes. Otherwise
    /// the bytes are decoded into a texture, wrapped in a material using Item_Shader, applied and
    /// cached. Null bytes or a failed decode leave the texture as it was.
    /// </summary>
    private void LoadDone(object retValue, object param)
    {
        EquipmentRecycleUIPanel.LoadParam loadParam = (EquipmentRecycleUIPanel.LoadParam)param;
        if (ItemMat.ContainsKey(loadParam.IconID))
        {
            loadParam.ItemTex.material = ItemMat[loadParam.IconID];
            return;
        }
        byte[] array = (byte[])retValue;
        if (array != null)
        {
            Texture2D texture2D = Global.byte2texture(array);
            if ((texture2D))
            {
                Material material = new Material(Item_Shader)
                {
                    mainTexture = (texture2D)
                };
                loadParam.ItemTex.material = material;
                ItemMat[loadParam.IconID] = material;
            }
            texture2D = null;
        }
        array = null;
    }

    /// <summary>
    /// Opens the item tip with a single button that does the same as a double click. The closure
    /// captures id and msg, so the button acts on the index the item had when the tip was opened.
    /// </summary>
    private void OnItemClick(int id, string msg)
    {
        this.button_params.Clear();
        if (msg == "package")
        {
            this.button_params.Add("PutInButton", delegate
            {
                OnItemTwoClick(id, msg);
            });
            ItemTipPanel.Instance.InitButton(this.button_params);
            ItemTipPanel.Instance.Init(this._packageItems[id], 0, string.Empty, true, true, -1, false);
        }
        else
        {
            if (msg == "recycle")
            {
                this.button_params.Add("TakeOutButton", delegate
                {
                    OnItemTwoClick(id, msg);
                });
                ItemTipPanel.Instance.InitButton(this.button_params);
                ItemTipPanel.Instance.Init(this._recycleItems[id], 0, string.Empty, true, true, -1, false);
            }
        }
    }

    /// <summary>
    /// A package item moves to the end of the recycle list. A recycle item is dropped from the
    /// list, and then the current tab is re-run, which rebuilds the package list from _allItems.
    /// The item therefore comes back only if the current tab's filter accepts it.
    /// </summary>
    private void OnItemTwoClick(int id, string msg)
    {
        switch (msg)
        {
            case "package":
                MoveItem(ref _packageItems, ref _recycleItems, id);
                break;
            case "recycle":
                _recycleItems.Remove(_recycleItems[id]);
                if ((_tabButtons != null))
                {
                    if (_tabButtons.Count > _currentIndex)
                    {
                        _tabButtons[_currentIndex].InvokeAction();
                    }
                }
                break;
        }
        RefreshItem();
    }

    /// <summary>
    /// Switches the tab highlight first, then filters a copy of the snapshot with that tab's rule
    /// and makes the result the package list, minus anything queued for recycling.
    /// </summary>
    private void OnTabClick(int id, string name, string msg)
    {
        _currentIndex = id;
        List<InterMsg.InterItem> list = new List<InterMsg.InterItem>();
        list.AddRange(_allItems);
        switch (id)
        {
            case 0:
                // Reborn items also need their server-day gate. For example, an item with
                // mNeedParam2 of 2 at server day 10 fails state_reborn2 and is left out even when
                // the level check passes.
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    bool flag = true;
                    if (mNeedParam2 == 1)
                    {
                        flag = state_reborn1;
                    }
                    if (mNeedParam2 == 2)
                    {
                        flag = state_reborn2;
                    }
                    if (mNeedParam2 >= 3)
                    {
                        flag = state_reborn3;
                    }
                    return flag & CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 1:
                // Tabs 1 to 4 take only non-reborn items, in the level bands [0, 60), [60, 70),
                // [70, 80) and [80, 90). Each also must pass CheckRoleItemLv.
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    return mNeedParam >= 0 && mNeedParam < 60 && mNeedParam2 == 0 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 2:
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    return mNeedParam >= 60 && mNeedParam < 70 && mNeedParam2 == 0 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 3:
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    return mNeedParam >= 70 && mNeedParam < 80 && mNeedParam2 == 0 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 4:
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    return mNeedParam >= 80 && mNeedParam < 90 && mNeedParam2 == 0 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 5:
                // Tabs 5 to 7 match reborn tiers 1, 2 and 3 or higher by mNeedParam2 alone. Their
                // server-day gate is applied only when deciding whether the tab is shown.
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    return mNeedParam2 == 1 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 6:
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    return mNeedParam2 == 2 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
            case 7:
                SelectItem(ref list, delegate (InterMsg.InterItem item)
                {
                    int mNeedParam2 = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam2;
                    int mNeedParam = Global.mInterClient.mItemDesp2[item.mTypeID].mNeedParam;
                    return mNeedParam2 >= 3 && CheckRoleItemLv(item.mTypeID, mNeedParam, mNeedParam2);
                });
                break;
        }
        ItemsToPackageBySlots(list);
        RefreshItem();
    }

    /// <summary>
    /// Gets a reference level pair for the type from ItemUtil, adjusted by TrugaEquipParse. It then
    /// accepts an item with a lower reborn tier, or the same tier at a level no higher than the
    /// reference. For example, with reference (80, 1): item (90, 0) passes, (80, 1) passes, (85, 1)
    /// fails and (50, 2) fails.
    /// </summary>
    private bool CheckRoleItemLv(int mTypeID, int lv, int lv2)
    {
        int num = 0;
        int num2 = 0;
        ItemUtil.GetRoleItemLv(mTypeID, out num, out num2);
        ItemUtil.TrugaEquipParse(mTypeID, ref num, ref num2);
        if (lv2 < num2)
        {
            return true;
        }
        if (lv2 == num2)
        {
            if (lv <= num)
            {
                return true;
            }
            return false;
        }
        else
        {
            return false;
        }
    }

    /// <summary>
    /// Pressing shows the help popup, using the same text as HELP_TITLE and HELP_TEXT, and grays
    /// the button. Releasing closes the popup and restores white.
    /// </summary>
    public void Btn_InfoPress(GameObject g, bool State)
    {
        if (State)
        {
            this.HelpButton.GetComponent<UISprite>().color = Color.gray;
            PubHelp.Instance.ShowHelp("回收说明", "1、开服第7天内，可回收强8及以下未精炼转1以下装备，获得海量经验，神符碎片和绑定金币；\n2、开服第7天起，可回收强8及以下未精练转1装备，获得海量经验，神符碎片和绑定金币；\n3、开服第14天起，可回收强8及以下未精练转2装备，获得海量经验，神符碎片和绑定金币；\n4、开服第20天起，可回收强8及以下未精练的转3、4装备，获得海量经验、神符碎片和绑定金币；\n5、投入装备时默认不投入已经强化过和角色本职业的装备；\n6、回收装备时不能回收比自身穿戴装备等级高的装备。", 99, "Default", 792, 412, 1f);
            Global.OpenCloseSound();
        }
        else
        {
            this.HelpButton.GetComponent<UISprite>().color = Color.white;
            PubHelp.Instance.Close();
        }
    }

    public void OnOneKeyPickClick()
    {
        PackagePickToRecycle();
        RefreshItem();
    }

    /// <summary>
    /// With at least one recycle item, it sends a confirm-window request through message 32879 with
    /// SureDecompose as the callback. Otherwise it shows the same alert as NO_ITEM_ALERT.
    /// </summary>
    public void OnRecycleButtonClick()
    {
        if (_recycleItems.Count > 0)
        {
            ConfirmWindowParam confirmWindowParam = new ConfirmWindowParam();
            confirmWindowParam.text = GetRecycleDesc();
            confirmWindowParam.clickbutton = new ConfirmWindow.OKorCancle(SureDecompose);
            confirmWindowParam.windowTitle = "确认提示";
            confirmWindowParam.needSelelctTipControl = false;
            confirmWindowParam.selectKey = "RecycleGoods";
            MsgDispatch.SendMsg(32879, confirmWindowParam, false);
        }
        else
        {
            Global.Alert("你需要先投入物品才能回收");
        }
    }

    /// <summary>
    /// Sends only the positions of the items in the recycle list. Nothing is removed locally here;
    /// entries leave _recycleItems when ItemChangeResp receives the matching position.
    /// </summary>
    private void SureDecompose(bool ok)
    {
        if (ok)
        {
            ItemCommonMsg.Msg_C_S_Item_Common_Notify_Recycle msg_C_S_Item_Common_Notify_Recycle = new ItemCommonMsg.Msg_C_S_Item_Common_Notify_Recycle();
            for (int i = 0; i < _recycleItems.Count; i++)
            {
                msg_C_S_Item_Common_Notify_Recycle.posList.Add(_recycleItems[i].mPosition);
            }
            Global.SendLuaMsg<ItemCommonMsg.Msg_C_S_Item_Common_Notify_Recycle>("ItemCommonMsg", 100, msg_C_S_Item_Common_Notify_Recycle);
        }
    }

    public void OnHasStrengthenTick()
    {
        _schHasStrengthen = !_schHasStrengthen;
    }

    public void OnIsSelfVocationTick()
    {
        _schIsSelfVocation = !_schIsSelfVocation;
    }

    public void OnButtonPress_Button()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Removes the first recycle entry whose position matches the message, taking it out of the
    /// snapshot too so later tab filtering cannot bring it back. Only the recycle grid is redrawn.
    /// </summary>
    private void ItemChangeResp(object param)
    {
        Dictionary<string, int> dictionary = (Dictionary<string, int>)param;
        InterMsg.InterItem interItem = null;
        for (int i = 0; i < _recycleItems.Count; i++)
        {
            if (_recycleItems[i].mPosition == dictionary["position"])
            {
                interItem = _recycleItems[i];
                break;
            }
        }
        if (interItem != null)
        {
            _recycleItems.Remove(interItem);
            _allItems.Remove(interItem);
        }
        ShowItem(_recycleItems, _recycleGrid, "recycle");
    }

    private int ItemCompare(InterMsg.InterItem a, InterMsg.InterItem b)
    {
        int mQuality = Global.mInterClient.mItemDesp2[a.mTypeID].mQuality;
        int mQuality2 = Global.mInterClient.mItemDesp2[b.mTypeID].mQuality;
        if (mQuality - mQuality2 != 0)
        {
            return mQuality - mQuality2;
        }
        int mNeedParam = Global.mInterClient.mItemDesp2[a.mTypeID].mNeedParam;
        int mNeedParam2 = Global.mInterClient.mItemDesp2[b.mTypeID].mNeedParam;
        return mNeedParam - mNeedParam2;
    }

    /// <summary>
    /// Set once a guide step has been shown, so that OnDestroy closes that guide.
    /// </summary>
    private bool ShowGuide = false;
    public Transform GuideOneKeyPick;
    public Transform GuideRecycle;
    private GuideManager.GuideIdentify CurrentGuideIdentify;
    private int CurrentGuideId = -1;
    /// <summary>
    /// Checks the Task511, Task691 and Task781 guides in that order, and the first one that is
    /// triggered with a step other than -1 is chosen. If none qualify, CurrentGuideId stays -1 and
    /// StartGuide does nothing.
    /// </summary>
    private void InitCurrentGuide()
    {
        if (GuideManager.GuideEnd)
        {
            return;
        }
        int num = -1;
        int num2 = 0;
        num = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task511);
        if (GuideManager.Instance().IsTriggerGuideID(num, ref num2) && num2 != -1)
        {
            this.CurrentGuideIdentify = GuideManager.GuideIdentify.Task511;
            this.CurrentGuideId = num;
        }
        else
        {
            num = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task691);
            if (GuideManager.Instance().IsTriggerGuideID(num, ref num2) && num2 != -1)
            {
                this.CurrentGuideIdentify = GuideManager.GuideIdentify.Task691;
                this.CurrentGuideId = num;
            }
            else
            {
                num = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType, GuideManager.GuideIdentify.Task781);
                if (GuideManager.Instance().IsTriggerGuideID(num, ref num2) && num2 != -1)
                {
                    this.CurrentGuideIdentify = GuideManager.GuideIdentify.Task781;
                    this.CurrentGuideId = num;
                }
            }
        }
    }
    /// <summary>
    /// Step 1 points at the one-key pick button and step 2 at the recycle button. The callback is
    /// passed by method name, so renaming OnOneKeyPickClick_Guide or OnRecycleButtonClick_Guide
    /// would stop the guide reaching them.
    /// </summary>
    private void StartGuide()
    {
        if (GuideManager.GuideEnd || this.CurrentGuideId == -1)
        {
            return;
        }
        int num = 0;
        if (GuideManager.Instance().IsTriggerGuideID(this.CurrentGuideId, ref num))
        {
            if (num == 1)
            {
                GuideManager.Instance().ShowGuide(this.CurrentGuideId, GuideOneKeyPick.position, string.Empty, 140, 60, 1, base.gameObject, "OnOneKeyPickClick_Guide", null, string.Empty, 0, 0, false, true);
            }
            else if (num == 2)
            {
                GuideManager.Instance().ShowGuide(this.CurrentGuideId, GuideRecycle.position, string.Empty, 140, 60, 1, base.gameObject, "OnRecycleButtonClick_Guide", null, string.Empty, 0, 0, false, true);
            }
            this.ShowGuide = true;
        }
    }
    /// <summary>
    /// Does the real action, closes the current step, then calls StartGuide again so the next step,
    /// if triggered, is shown.
    /// </summary>
    private void OnOneKeyPickClick_Guide()
    {
        OnOneKeyPickClick();
        GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        StartGuide();
    }
    private void OnRecycleButtonClick_Guide()
    {
        OnRecycleButtonClick();
        GuideManager.Instance().CloseGuide(CurrentGuideId, true);
        StartGuide();
    }
    private void Close_Guide()
    {
        UIManager.GetInstance().Close("afmenu");
    }

    /// <summary>
    /// Each definition's mRecycle holds entries of the form "id;count" joined by '|'. Counts for
    /// ids 19001, 19007 and 1000 are summed across all recycle items, and other ids are ignored.
    /// For example, two items with "19001;500|19007;20" give 1000 and 40.
    /// </summary>
    public string GetRecycleDesc()
    {
        StringBuilder stringBuilder = new StringBuilder();
        long num = 0L;
        long num2 = 0L;
        long num3 = 0L;
        for (int i = 0; i < _recycleItems.Count; i++)
        {
            InterMsg.InterItemDef interItemDef = Global.mInterClient.mItemDesp2[_recycleItems[i].mTypeID];
            if (interItemDef != null)
            {
                string mRecycle = interItemDef.mRecycle;
                if (mRecycle != "0")
                {
                    string[] array = mRecycle.Split(new char[]
                    {
                        '|'
                    });
                    if (array.Length > 0)
                    {
                        foreach (string text in array)
                        {
                            string[] array2 = text.Split(new char[]
                            {
                                ';'
                            });
                            long num4 = 0L;
                            // A count that fails to parse adds 0 to its total.
                            long.TryParse(array2[1], out num4);
                            string text2 = array2[0];
                            switch (text2)
                            {
                                case "19001":
                                    num += num4;
                                    break;
                                case "19007":
                                    num2 += num4;
                                    break;
                                case "1000":
                                    num3 += num4;
                                    break;
                            }
                        }
                    }
                }
            }
        }
        // The header is always added. Each reward line is added only when its total is above zero,
        // so an empty result shows only the header.
        stringBuilder.Append("\n\n[BEB3A7]本次回收可获得:[-]\n");
        if (num > 0L)
        {
            stringBuilder.Append("\n[00FF00]经      验x");
            stringBuilder.Append(num + "[-]");
        }
        if (num2 > 0L)
        {
            stringBuilder.Append("\n[00FF00]绑定金币x");
            stringBuilder.Append(num2 + "[-]");
        }
        if (num3 > 0L)
        {
            stringBuilder.Append("\n[00FF00]神符碎片x");
            stringBuilder.Append(num3 + "[-]");
        }
        return stringBuilder.ToString();
    }

    private class LoadParam
    {
        public string IconID;

        public UITexture ItemTex;
    }
}
