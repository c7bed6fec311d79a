/*
 * Builds the pieces of an item tip as text, each wrapped by makespan in a style name, and gathers
 * them into a dictionary keyed by the tip's section ("Name", "Need", "SellPrice" and so on).
 * Consumables get a new dictionary. Equipment starts from ItemTipGem's dictionary and then
 * overwrites sections in it, so the values set here win over the ones ItemTipGem put under the
 * same key.
 */
using System.Collections.Generic;
using InterMsg;

/// <summary>
/// The item tips' parts that ItemTip puts together: base attributes, consumables' effects, artifacts, suits,
/// and the tips of consumables and of equipment, with the same keys as ItemTipGem's.
/// </summary>
public partial class InterClient
{
    /// <summary>An attribute with one value (EquipTipMaker's).</summary>
    string tip_make_equip_base_adv(string useColor, string domain, float value, int add, string unit, int plus, int washadd)
    {
        // Passes every argument on to EquipTipMaker unchanged, so its crit form decides the text
        // for each one-value attribute built through here.
        return EquipTipMaker.tip_make_equip_base_adv_for_crit(useColor, domain, value, add, unit, plus, washadd);
    }

    /// <summary>An attribute with a range, "domain: min-max", and the upgrade's plus.</summary>
    string tip_make_equip_base_base(string domain, int value, int add, int max, int addMax, int plus, string useColor)
    {
        // Nothing is shown when the four parts add up to zero or less; e.g. value 10, add 2, max
        // 20, addMax 3 and plus 1 give "domain: 12-23(+1)".
        if (value + add + max + addMax <= 0)
        {
            return string.Empty;
        }
        string str = makespan(useColor, domain + ": ") + makespan(useColor, (value + add) + "-" + (max + addMax));
        if (plus > 0)
        {
            str += makespan("i_value_add", "(+" + plus + ")");
        }
        return str;
    }

    /// <summary>What a consumable restores.</summary>
    string tip_make_dissipative1(InterItemDef item_define)
    {
        List<string> parts = new List<string>();
        // Only changes above zero make a line; e.g. HPChange 50 and mMpRecover 20 give two lines
        // joined by "<br>", and none at all gives an empty string.
        if (item_define.HPChange > 0)
        {
            parts.Add(PromptString.cItemTipMaxHp + " +" + item_define.HPChange);
        }
        if (item_define.mHpRecover > 0)
        {
            parts.Add(PromptString.cItemTipHpRecover + " +" + item_define.mHpRecover);
        }
        if (item_define.mMpRecover > 0)
        {
            parts.Add(PromptString.cItemTipMPRecover + " +" + item_define.mMpRecover);
        }
        return string.Join("<br>", parts.ToArray());
    }

    /// <summary>An artifact's line (none for other items).</summary>
    string tip_make_equip_ShenQi(InterItemDef item_define)
    {
        // A null mDesp2 becomes an empty string before it reaches makespan.
        return InterItemDef.Isshenqi(item_define.mTypeID) ? makespan("i_desp", item_define.mDesp2 ?? string.Empty) : string.Empty;
    }

    /// <summary>The suit the item belongs to (none known here).</summary>
    string tip_make_equip_suit(InterItemDef item_define, int targetID)
    {
        return string.Empty;
    }

    Dictionary<string, string> ItemTipDissipative(InterItem item, InterItemDef item_define, bool sell_price)
    {
        Dictionary<string, string> tip = new Dictionary<string, string>();
        tip.Add("Name", tip_make_name(item, item_define));
        tip.Add("Need", tip_make_need(item, item_define, true));
        tip.Add("Dissipative", tip_make_dissipative1(item_define));
        // Each key is added only once, so Add never meets a duplicate; with sell_price false the
        // section is still there, but empty.
        tip.Add("SellPrice", sell_price ? tip_make_sell_price(item, item_define) : string.Empty);
        tip.Add("Desp", PromptString.cTipItemDescription + tip_make_desp(item_define) + "<br>");
        return tip;
    }

    Dictionary<string, string> ItemTipEquipment(InterItem item, InterItemDef item_define, InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor, bool sell_price, bool strong, int targetID)
    {
        Dictionary<string, string> tip = ItemTipGem(item_define, sell_price);
        tip["Name"] = tip_make_name(item, item_define);
        tip["Need"] = tip_make_need(item, item_define, true);
        tip["Suit"] = tip_make_equip_suit(item_define, targetID);
        // An upgrade count of 3 gives "+3", and "Strengthen" shows the same count only when strong
        // is set; a count of 0 leaves both empty.
        tip["UpgradeCount"] = item.mUpgradeCount > 0 ? "+" + item.mUpgradeCount : string.Empty;
        tip["Strengthen"] = strong && item.mUpgradeCount > 0 ? PromptString.cItemTipPower + " +" + item.mUpgradeCount : string.Empty;
        // Wash is always cleared, whatever ItemTipGem put there.
        tip["Wash"] = string.Empty;
        tip["SellPrice"] = sell_price ? tip_make_sell_price(item, item_define) : string.Empty;
        return tip;
    }
}
