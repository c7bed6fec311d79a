/*
 * Finds and uses bag consumables for HookController. The HP and MP lists filter the client's item
 * definitions in mItemDesp2 by their recover amounts. Each Use method walks a snapshot of the bag
 * in slot order and asks the client to use the first match. Medicines must match the hook's chosen
 * type id exactly, while the teleport and return items match by a substring of the item name.
 */
using System.Collections.Generic;

/// <summary>
/// Uses the hook's consumables from the bag: the chosen HP and MP medicines, the random teleport and the
/// return scroll. The medicines are the item types that restore HP or MP.
/// </summary>
public class ItemUser
{
    private HookController mHook;

    public ItemUser(HookController hook)
    {
        mHook = hook;
    }

    public static List<int> AllHPItemID
    {
        // The list is rebuilt and sorted on every get. It is empty when there is no client.
        get { return FindTypes(def => def.mHpRecover > 0); }
    }

    public static List<int> AllMPItemID
    {
        get { return FindTypes(def => def.mMpRecover > 0); }
    }

    public static bool IsLiquidMedicine(int typeID)
    {
        InterMsg.InterItemDef def;
        return Global.mInterClient != null && Global.mInterClient.mItemDesp2.TryGetValue(typeID, out def) && (def.mHpRecover > 0 || def.mMpRecover > 0);
    }

    static List<int> FindTypes(System.Predicate<InterMsg.InterItemDef> match)
    {
        List<int> ids = new List<int>();
        if (Global.mInterClient != null)
        {
            foreach (InterMsg.InterItemDef def in Global.mInterClient.mItemDesp2.Values)
            {
                if (match(def))
                {
                    ids.Add(def.mTypeID);
                }
            }
            ids.Sort();
        }
        return ids;
    }

    public bool AutoUseHpItem(bool tip)
    {
        return UseType(mHook.UseHPItemID, tip);
    }

    public bool AutoUseMpItem(bool tip)
    {
        return UseType(mHook.UseMPItemID, tip);
    }

    public bool TryUseRandomItem()
    {
        return UseNamed("随机");
    }

    public bool TryUseEscapeItem()
    {
        return UseNamed("回城");
    }

    bool UseNamed(string part)
    {
        foreach (InterMsg.InterItem item in BagItems())
        {
            InterMsg.InterItemDef def;
            // The first bag item, by slot, whose name contains the part is used. Only one item is
            // used per call.
            if (Global.mInterClient.mItemDesp2.TryGetValue(item.mTypeID, out def) && def.mName != null && def.mName.Contains(part))
            {
                Global.mInterClient.BagUseItem(item.mPosition, item.mTypeID);
                return true;
            }
        }
        return false;
    }

    bool UseType(int typeID, bool tip)
    {
        // A type id of 0 means no medicine is chosen. It skips the search and goes straight to the
        // optional tip.
        if (typeID != 0)
        {
            foreach (InterMsg.InterItem item in BagItems())
            {
                if (item.mTypeID == typeID)
                {
                    Global.mInterClient.BagUseItem(item.mPosition, item.mTypeID);
                    return true;
                }
            }
        }
        if (tip)
        {
            Global.Alert("背包中没有药品");
        }
        return false;
    }

    static IEnumerable<InterMsg.InterItem> BagItems()
    {
        List<InterMsg.InterItem> items = new List<InterMsg.InterItem>();
        // The bag items are copied under the lock on mItems, so the use calls work on the copy
        // outside the lock. Keys that IsPosInBag rejects, such as equipment slots, are left out.
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            foreach (object key in Global.mInterClient.mMainCharacter.mItems.Keys)
            {
                if (InterMsg.InterItemDef.IsPosInBag((int)key))
                {
                    items.Add((InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[key]);
                }
            }
        }
        // Sorted ascending by position, so the lowest bag slot is tried first.
        items.Sort((a, b) => a.mPosition.CompareTo(b.mPosition));
        return items;
    }
}
