/*
 * Runs the equipment decomposition screen. Players place up to CAPACITY bag items into slots, and
 * the screen shows the rewards those items would give. InitItemSlot creates the slots and their
 * remove buttons. OnItemClick and OnRemoveClick fill and empty slots, adjust the m_rewardsMap
 * counts and refresh the candidate list so slotted items are hidden. The decompose button sends
 * the slotted positions. On reply 4 the panel resets slots, rewards and item lists.
 */
using System;
using System.IO;
using System.Collections.Generic;
using UnityEngine;

using EventCallback = EventDelegate.Callback;
using ItemMsg = ItemCommonMsg;

public class DecomposeUIPanel : ForgeUIPanel
{
    /// <summary>
    /// Used both as the number of slots and as the highest upgrade count IsForgable accepts.
    /// </summary>
    private const int CAPACITY = 8;

    protected Transform m_decpItemsRoot;
    protected Transform m_rewardItemsRoot;

    protected GameObject m_prefab_decpRemoveBtn;
    protected CommonItem m_prefab_decpItem;
    protected CommonItem m_prefab_rewardItem;

    protected UIButton m_decomposeBtn;

    private List<CommonItem> m_decpItems = new List<CommonItem>();
    private List<GameObject> m_decpRemoveBtns = new List<GameObject>();
    private List<InterMsg.InterItem> m_equipedPushedItem = new List<InterMsg.InterItem>();
    private List<InterMsg.InterItem> m_baggagePushedItem = new List<InterMsg.InterItem>();

    /// <summary>
    /// Maps reward item ID to the number of slotted items that list it; RefreshReward shows only
    /// IDs with a positive count.
    /// </summary>
    private Dictionary<int, int> m_rewardsMap = new Dictionary<int, int>();
    private List<CommonItem> m_rewardObjs = new List<CommonItem>();

    public override void Init(object param)
    {
        base.Init(param);

        // Clears the pushed-item lists before the first page is shown.
        m_equipedPushedItem.Clear();
        m_baggagePushedItem.Clear();

        InitItemSlot();
        OnEquippedButtonClick();
        WINDOWID = 10022;
        m_helpTitle = "分解说明";
        m_helpText = "1.转3以上装备可分解，分解有几率获得普通洗炼石和极品洗炼石；\r\n2.普通洗炼石和极品洗炼石可用于洗炼，提升装备属性加成；\r\n3.装备转生等级越高，分解出的洗炼石越多，分解出极品洗炼石的几率越大；\r\n4.只可分解强化+8及以下未精炼装备；";
    }

    protected override void InitWidget()
    {
        base.InitWidget();
        m_prefab_decpRemoveBtn = FindViewChild("prefab_RemoveButton").gameObject;
        m_prefab_decpItem = FindViewChild<CommonItem>("prefab_DecpItem");
        m_prefab_rewardItem = FindViewChild<CommonItem>("prefab_RewardItem");

        m_decpItemsRoot = FindViewChild("DecpItemsRoot");
        m_rewardItemsRoot = FindViewChild("RewardItemRoot");

        m_decomposeBtn = FindViewChild<UIButton>("DecomposeButton");
    }

    protected override void InitButtonEvent()
    {
        base.InitButtonEvent();
        m_decomposeBtn.onClick.Add(new EventDelegate(OnDcomposeClick));
        m_decomposeBtn.onPress.Add(new EventDelegate(Global.OpenCloseSound));
    }

    private void InitItemSlot()
    {
        var list = new List<object>();
        // Eight null entries make SetUIItemList spawn eight empty slots.
        list.AddRange(new object[CAPACITY]);
        UIUtils.SetUIItemList(m_decpItemsRoot, m_prefab_decpItem, list, ref m_decpItems,
            delegate(object data, CommonItem item, int index)
            {
                item.gameObject.SetActive(true);
                var btnGo = GameObject.Instantiate(m_prefab_decpRemoveBtn) as GameObject;
                btnGo.transform.parent = item.transform;
                btnGo.transform.localScale = Vector3.one;
                // Each slot gets its own hidden remove button at (45,35). The captured index ties
                // the button to its slot.
                btnGo.transform.localPosition = new Vector3(45, 35);
                btnGo.SetActive(false);
                var btn = btnGo.GetComponent<UIButton>();
                btn.onClick.Add(new EventDelegate(delegate()
                {
                    OnRemoveClick(index);
                }));
                btn.onPress.Add(new EventDelegate(Global.OpenCloseSound));
                m_decpRemoveBtns.Add(btnGo);
            },
            null);
    }

    protected override void MsgReceive(int talkid, Stream stream)
    {
        switch (talkid)
        {
            // A reply with id 4 means the decomposition succeeded.
            case 4:
                OnDecomposeSuccess();
                break;
        }
    }

    private void OnDecomposeSuccess()
    {
        PlaySuccessFx();
        Clear();
    }

    protected override void OnItemClick(InterMsg.InterItem item)
    {
        // Items at negative positions are refused with an alert.
        if (item.mPosition < 0)
        {
            Global.Alert("无法分解身上装备");
            return;
        }

        // Fills the first empty slot. When all CAPACITY slots are full, the click does nothing.
        for (int i = 0, count = m_decpItems.Count; i < count; i++)
        {
            if (m_decpItems[i].Item == null)
            {
                m_decpItems[i].SetItem(item);
                m_decpRemoveBtns[i].SetActive(true);
                AddReward(item);
                RefreshList();
                return;
            }
        }
    }

    protected void OnRemoveClick(int index)
    {
        // The button is hidden even when the slot was already empty.
        var cItem = m_decpItems[index];
        if (cItem.Item != null)
        {
            RemoveReward(cItem.Item);
            cItem.Clear();
            RefreshList();
        }
        m_decpRemoveBtns[index].SetActive(false);
    }

    protected void OnDcomposeClick()
    {
        var msg = new ItemMsg.Msg_C_S_Item_Common_Notify_Decompose();
        foreach (var cItem in m_decpItems)
        {
            if (cItem.Item != null)
            {
                // Sends bag positions, not type IDs; the message is sent only if at least one slot
                // is filled.
                msg.posList.Add(cItem.Item.mPosition);
            }
        }

        if (msg.posList.Count > 0)
        {
            Global.SendLuaMsg("ItemCommonMsg", 104, msg);
        }
        else
        {
            Global.Alert("请放入要分解的装备");
        }
    }

    protected override void RefreshList()
    {
        List<InterMsg.InterItem> items = null;
        var filteredList = new List<InterMsg.InterItem>();
        // Page 0 uses the equipped list and page 1 the bag list.
        switch (m_currentPage)
        {
            case 0:
                items = m_equippedEquips;
                break;
            case 1:
                items = m_baggageEquips;
                break;
        }

        for (int i = 0; i < items.Count; i++ )
        {
            var item = items[i];
            var isIn = false;
            foreach (var cItem in m_decpItems)
            {
                // Items already in a slot are skipped, so the same item cannot be added twice.
                if (item.Equals(cItem.Item))
                {
                    isIn = true;
                    break;
                }
            }
            InterMsg.InterItemDef def = null;
            if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
            {
                def = Global.mInterClient.mItemDesp2[item.mTypeID];
            }
            // Items whose reward string is missing, empty or "0" cannot be decomposed and are left
            // out.
            if (!isIn && def != null && !string.IsNullOrEmpty(def.mDecomposeGet) && (def.mDecomposeGet != "0"))
            {
                filteredList.Add(item);
            }
        }

        SetItems(filteredList);
        SelectSignPosition(null);
    }

    private void Clear()
    {
        foreach (var cItem in m_decpItems)
        {
            cItem.Clear();
        }

        foreach (var btn in m_decpRemoveBtns)
        {
            btn.gameObject.SetActive(false);
        }

        // Reloads the player's equipment before refreshing, so decomposed items drop out of the
        // list; the slots were cleared first, so nothing stays hidden.
        TraversePlayerEquip();
        m_rewardsMap.Clear();
        RefreshReward();
        RefreshList();
    }

    private void AddReward(InterMsg.InterItem item)
    {
        InterMsg.InterItemDef def = null;
        if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
        {
            def = Global.mInterClient.mItemDesp2[item.mTypeID];
        }

        // Reward entries are separated by '|' and fields by ';'. Only the first field is read, as
        // the ID. Each entry adds 1, so "101;2|102;1" counts 101 and 102 once each; an entry that
        // does not parse is skipped.
        if (def != null && !string.IsNullOrEmpty(def.mDecomposeGet))
        {
            var items = def.mDecomposeGet;
            var list = new List<int>();
            if (items != "0")
            {
                var splites = items.Split(new char[] { '|' });
                if (splites.Length > 0)
                {
                    foreach (var splite in splites)
                    {
                        var value = splite.Split(new char[] { ';' });
                        int id = -1;
                        if (int.TryParse(value[0], out id))
                        {
                            if (m_rewardsMap.ContainsKey(id))
                            {
                                m_rewardsMap[id]++;
                            }
                            else
                            {
                                m_rewardsMap.Add(id, 1);
                            }
                        }
                    }
                }
            }
            RefreshReward();
        }
    }

    private void RemoveReward(InterMsg.InterItem item)
    {
        InterMsg.InterItemDef def = null;
        if (Global.mInterClient.mItemDesp2.ContainsKey(item.mTypeID))
        {
            def = Global.mInterClient.mItemDesp2[item.mTypeID];
        }

        if (def != null && !string.IsNullOrEmpty(def.mDecomposeGet))
        {
            var items = def.mDecomposeGet;
            var list = new List<int>();
            if (items != "0")
            {
                var splites = items.Split(new char[] { '|' });
                if (splites.Length > 0)
                {
                    foreach (var splite in splites)
                    {
                        var value = splite.Split(new char[] { ';' });
                        int id = -1;
                        if (int.TryParse(value[0], out id))
                        {
                            if (m_rewardsMap.ContainsKey(id))
                            {
                                // Counts are decreased only for IDs already in the map. A count
                                // that reaches 0 stays in the map but is no longer displayed.
                                m_rewardsMap[id]--;
                            }
                        }
                    }
                }
            }

            RefreshReward();
        }
    }

    private void RefreshReward()
    {
        var list = new List<int[]>();
        foreach (var kv in m_rewardsMap)
        {
            if (kv.Value > 0)
            {
                list.Add(new int[]{kv.Key,kv.Value});
            }
        }

        UIUtils.SetUIItemList(m_rewardItemsRoot, m_prefab_rewardItem, list, ref m_rewardObjs,
            delegate(int[] data, CommonItem item, int index)
            {
                // Only the reward ID is passed to the slot; the count in data[1] is not shown
                // here.
                item.SetItem(data[0], true);
            }, null
        );
    }

    protected override bool IsForgable(InterMsg.InterItem item)
    {
        // Adds two limits to the base check: an upgrade count of at most CAPACITY (8) and a spirit
        // level of 0 or below.
        return (base.IsForgable(item)) && item.mUpgradeCount <= CAPACITY && item.mSpiritLevel <= 0;
    }
}
