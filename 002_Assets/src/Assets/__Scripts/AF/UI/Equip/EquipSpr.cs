using UnityEngine;

/// <summary>
/// An item's slot in the bag, depot, shop and trade views: the item, its icon and count, and its marks
/// (binding lock, upgrade, spirit and prayer levels, power compared with what is worn, not for this job).
/// </summary>
public class EquipSpr : MonoBehaviour
{
    public InterMsg.InterItem it;
    public InterMsg.InterItemDef itemDef;
    public int mPosition;
    public bool Binding;
    public bool MyJob = true;
    public bool mTradeItem;
    public bool OpenEffect;
    public string EffectColor = string.Empty;

    public EquipButton EquipBt;
    public UITexture TheTexture;
    public UILabel TheLabel;
    public UILabel mUpgradeCount;
    public UILabel mZhulinCount;
    public UILabel mPrayLevel;
    public UISprite ItemEffectTex;
    public UISprite LockSprite;
    public UISprite PowerTitle;
    public GameObject NoBelongjob;
    public GameObject Loading;

    /// <summary>Shows an item the character has (its trade mark and binding lock as asked).</summary>
    public void EquipSprInit(InterMsg.InterItem item, bool tradeItem, bool showLock)
    {
        it = item;
        mTradeItem = tradeItem;
        Binding = showLock && (item.mItemFlags & (int)InterMsg.InterItem.ItemFlags.IT_BIND) != 0;
        EquipSprInit(item.mTypeID, item.mZipNum > 1 ? item.mZipNum.ToString() : string.Empty, Binding);
    }

    /// <summary>Shows an item by its type: its icon, the count text and the binding lock.</summary>
    public void EquipSprInit(int typeID, string num, bool binding)
    {
        Binding = binding;
        SetEquipItemLockStatus(binding);
        if (TheLabel != null)
        {
            TheLabel.text = num;
        }
        SetLoadingShow(true);
        Global.LoadItemIcon(typeID, TheTexture, def =>
        {
            itemDef = def;
            SetLoadingShow(false);
        });
    }

    /// <summary>Shows a reward given by its kind and key (the item whose id is the key).</summary>
    public void EquipSprInit(int kind, int key)
    {
        EquipSprInit(key, string.Empty, false);
    }

    public void SetUpgradeCount(int count)
    {
        SetCount(mUpgradeCount, count);
    }

    public void SetZhulinCount(int count)
    {
        SetCount(mZhulinCount, count);
    }

    public void SetPrayLevel(int level)
    {
        SetCount(mPrayLevel, level);
    }

    static void SetCount(UILabel label, int count)
    {
        if (label != null)
        {
            label.text = count > 0 ? "+" + count : string.Empty;
        }
    }

    /// <summary>The power mark: 1 better than what is worn, 0 not, -1 none.</summary>
    public void EquipTitleInit(int power)
    {
        if (PowerTitle == null)
        {
            return;
        }
        PowerTitle.gameObject.SetActive(power >= 0);
        PowerTitle.spriteName = power > 0 ? "up" : "down";
    }

    public void SetLoadingShow(bool show)
    {
        if (Loading != null)
        {
            Loading.SetActive(show);
        }
    }

    public void SetEquipItemLockStatus(bool binding)
    {
        if (LockSprite != null)
        {
            LockSprite.gameObject.SetActive(binding);
        }
    }

    /// <summary>Marks the item as not for the character's job (true) or clears the mark.</summary>
    public void SetGoodsIsBelongMyJob(bool notMine)
    {
        MyJob = !notMine;
        if (NoBelongjob != null)
        {
            NoBelongjob.SetActive(notMine);
        }
    }
}
