/*
 * Builds item tooltip text for the client and drains queued network messages once per frame.
 * ItemTip chooses a tooltip builder from the item's type. When no item instance is given, it falls
 * back to ItemTipGem, which returns named text sections from the definition alone.
 * make_gem_base_tip supplies the stat lines for that builder and for GetItemAttribute. Update
 * hands each buffered byte array to ParseMsg repeatedly, stopping when fewer than two bytes remain
 * or the short read after a parse is not 771.
 */
using UnityEngine;
using System;
using InterMsg;
using System.Collections.Generic;

public partial class InterClient : MonoBehaviour
{
    /// <summary>
    /// Builds a tooltip from a definition only, as a dictionary keyed by section: Name, Need,
    /// Dissipative, Power, Attribute, ShenQi, Suit, Stone and Desp. Every key except Power is
    /// always present, possibly with an empty value; Power is added only when mComatEffectiveness
    /// is above zero. Reading "Power" with the indexer therefore throws KeyNotFoundException for
    /// items without it.
    /// </summary>
    Dictionary<string, string> ItemTipGem(InterItemDef item_define, bool sell_price)
    {
        Dictionary<string, string> lTipDic = new Dictionary<string, string>();
        string lTipStr = string.Empty;
        string lTipStrsub = string.Empty;

        lTipStr += item_define.mName;

        // Quality 1 to 5 wraps the name in a colour tag closed by "[-]". Any other quality,
        // including 0, leaves the name plain.
        switch (item_define.mQuality)
        {
            case 1:
                {
                    lTipStr = "[00b1ff]" + lTipStr + "[-]";//青色
                    break;
                }
            case 2:
                {
                    lTipStr = "[f100ff]" + lTipStr + "[-]";//紫色
                    break;
                }
            case 3:
                {
                    lTipStr = "[fffa00]" + lTipStr + "[-]";//橙色
                    break;
                }
            case 4:
                {
                    lTipStr = "[ff8400]" + lTipStr + "[-]";//红色
                    break;
                }
            case 5:
                {
                    lTipStr = "[ff0000]" + lTipStr + "[-]";//亮色
                    break;
                }
        }

        lTipDic.Add("Name", lTipStr);
        // lTipStr is reused as the accumulator for every section, so it is cleared after each Add;
        // without this the name would be prefixed to the Need text.
        lTipStr = string.Empty;

        // Passes null for the item instance because only the definition exists on this path.
        lTipStrsub = tip_make_need(null, item_define, true);
        if (lTipStrsub.Length > 0)
        {
            lTipStr += lTipStrsub;
        }
        lTipDic.Add("Need", lTipStr);
        
        lTipStr = string.Empty;
        lTipStrsub = tip_make_dissipative1(item_define);
        if (lTipStrsub.Length > 0)
        {
            lTipStr += lTipStrsub;
        }
        lTipDic.Add("Dissipative", lTipStr);

        lTipStr = string.Empty;
        // When effectiveness is zero or negative the Power key is skipped entirely, and lTipStr is
        // already empty from the reset above, so Attribute starts clean either way.
        if (item_define.mComatEffectiveness > 0)
        {
            lTipStrsub = PromptString.cItemTipPower + ":" + item_define.mComatEffectiveness;
            if (lTipStrsub.Length > 0)
            {
                lTipStr += lTipStrsub;
            }
            lTipDic.Add("Power", lTipStr);
            lTipStr = string.Empty;
        }
        // The attribute heading is prepended only when at least one stat line exists; otherwise
        // Attribute holds an empty string.
        lTipStrsub = make_gem_base_tip(item_define);
        if (lTipStrsub.Length > 0)
        {
            lTipStr += PromptString.cTipBaseAttribute + lTipStrsub;
        }
        lTipDic.Add("Attribute", lTipStr);

        lTipStr = string.Empty;

        lTipStrsub = tip_make_equip_ShenQi(item_define);
        if (lTipStrsub.Length > 0)
        {
            lTipStr += lTipStrsub;
        }
        lTipDic.Add("ShenQi", lTipStr);

        lTipStr = string.Empty;

        lTipStrsub = tip_make_equip_suit(item_define, -1);
        if (lTipStrsub.Length > 0)
        {
            lTipStr += lTipStrsub;
        }
        lTipDic.Add("Suit", lTipStr);

        lTipStr = string.Empty;

        // Stone is always added with an empty value on this path.
        lTipDic.Add("Stone", lTipStr);

        lTipStr = string.Empty;

        lTipStrsub = tip_make_desp(item_define);
        if (lTipStrsub.Length > 0)
        {
            lTipStr += PromptString.cTipItemDescription + lTipStrsub + "  ";
        }
        // Desp always ends with "<br>", so it is never empty even when the item has no
        // description.
        lTipStr += "<br>";
        lTipDic.Add("Desp", lTipStr);

        return lTipDic;
    }

    /// <summary>
    /// Returns stat lines joined by "&lt;br&gt;", or an empty string unless the type is equipment
    /// or shenqi and is not magic equipment. Each stat is appended only when its helper returns
    /// text, and the separator is added only when something precedes it, so the result never starts
    /// or ends with "&lt;br&gt;". Base stats use cColorValueBaseNew; accuracy, dodge and both crit
    /// lines use cColorValueAdv.
    /// </summary>
    string make_gem_base_tip(InterItemDef item_define)
    {
        string lStrTip = string.Empty;
        string lStrTip_adv = string.Empty;

        if (InterItemDef.IsEquipment(item_define.mTypeID) || InterItemDef.Isshenqi(item_define.mTypeID))
        {
            // Magic equipment passes the outer type check but still gets no base stat text here.
            if (!InterItemDef.IsMagicEquipment(item_define.mTypeID))
            {
                //物攻
                lStrTip = tip_make_equip_base_base(PromptString.cItemTipDC,
                                                              item_define.mDC,
                                                              0,
                                                              item_define.mDCMax,
                                                              0,
                                                              0,
                                                             PromptString.cColorValueBaseNew);
                // Same join pattern as every stat below: skip empty pieces, insert "<br>" only
                // between two non-empty pieces.
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }

                //魔攻
                lStrTip = tip_make_equip_base_base(PromptString.cItemTipMC,
                                                              item_define.mMC,
                                                              0,
                                                              item_define.mMCMax,
                                                              0,
                                                              0,
                                                              PromptString.cColorValueBaseNew);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //道术
                lStrTip = tip_make_equip_base_base(PromptString.cItemTipSC,
                                                              item_define.mSC,
                                                              0,
                                                              item_define.mSCMax,
                                                              0,
                                                              0,
                                                              PromptString.cColorValueBaseNew);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //生命
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipMaxHp, item_define.mMaxHp, 0, string.Empty, 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //魔法 
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipMaxMp, item_define.mMaxMp, 0, string.Empty, 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }

                //物防
                lStrTip = tip_make_equip_base_base(PromptString.cItemTipAC,
                                                              item_define.mAC,
                                                              0,
                                                              item_define.mACMax,
                                                              0,
                                                              0,
                                                              PromptString.cColorValueBaseNew);

                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //魔防
                lStrTip = tip_make_equip_base_base(PromptString.cItemTipMAC,
                                                              item_define.mMAC,
                                                              0,
                                                              item_define.mMACMax,
                                                              0,
                                                              0,
                                                              PromptString.cColorValueBaseNew);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }

                //准确
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueAdv, PromptString.cItemTipAcc, item_define.mAccuracy, 0, string.Empty, 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }

                //敏捷
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueAdv, PromptString.cItemTipDodge, item_define.mDodge, 0, string.Empty, 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }

                //致命一击
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueAdv, PromptString.cItemCriteRate, item_define.mCritRate / 100.0f, 0, "%", 0, 0);
                // Crit rate is divided by 100.0f, so it is shown as a float with a percent sign;
                // for example a stored 250 displays as 2.5%.
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }

                //致命伤害
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueAdv, PromptString.mCritValue, item_define.mCritValue, 0, string.Empty, 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //魔法躲闪
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipMDodge, item_define.mAntiMagic / mMaxMagicAnti * 100, 0, "%", 0, 0);
                // Magic dodge is shown as mAntiMagic divided by mMaxMagicAnti, then multiplied by
                // 100, with a percent sign.
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //中毒躲闪
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipPosionDodge, item_define.mAntiPoison * 10, 0, "%", 0, 0);
                // Poison dodge multiplies the stored value by 10 before adding the percent sign,
                // so a stored 3 displays as 30%.
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //体力恢复
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipHpRecover, item_define.mHpRecover, 0, "%", 0, 0);
                // The recovery values below are passed unscaled with a percent sign appended.
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //魔法恢复
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipMPRecover, item_define.mMpRecover, 0, "%", 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
                
                //中毒恢复
                lStrTip = tip_make_equip_base_adv(PromptString.cColorValueBaseNew, PromptString.cItemTipPosionRecover, item_define.mPoisonRecover, 0, "%", 0, 0);
                if (lStrTip.Length > 0)
                {
                    if (lStrTip_adv.Length > 0)
                    {
                        lStrTip_adv += "<br>";
                    }
                    lStrTip_adv += lStrTip;
                }
            }
        }

        return lStrTip_adv;
    }

    /// <summary>
    /// Public access to the same stat text make_gem_base_tip builds, empty for types it does not
    /// cover.
    /// </summary>
    public string GetItemAttribute(InterItemDef item_define)
    {
        string attr = string.Empty;

        attr = make_gem_base_tip(item_define);

        return attr;
    }

    /// <summary>
    /// Dispatches to one of three builders, and the order of the checks decides which one wins. A
    /// null item always means definition-only. Dissipative types are tested before the equipment
    /// group, so a type matching both gets the dissipative tip. targetID defaults to -1 and is only
    /// forwarded on the equipment path.
    /// </summary>
    public Dictionary<string, string> ItemTip(InterItem item, InterItemDef item_define, InterItem item_Icontrast, InterItemDef item_contrast, bool ChangeColor, bool sell_price, bool strong, int targetID = -1)
    {
        // With no item instance, the definition alone drives the tooltip through ItemTipGem, and
        // sell_price is passed through.
        if (item == null)
        {
            return ItemTipGem(item_define, sell_price);
        }

        if (InterItemDef.IsDissipative(item.mTypeID))
        {
            return ItemTipDissipative(item, item_define, sell_price);
        }

        // Gemstones, equipment, wing equipment and shenqi share the equipment builder, which also
        // receives the comparison item and its definition.
        if (InterItemDef.IsGemStone(item.mTypeID) || InterItemDef.IsEquipment(item.mTypeID) || InterItemDef.IsWingEquip(item.mTypeID) || InterItemDef.Isshenqi(item.mTypeID))
        {
            return ItemTipEquipment(item, item_define, item_Icontrast, item_contrast, ChangeColor, sell_price, strong, targetID);
        }

        // Any other type yields null rather than an empty dictionary, so callers must check for
        // null before reading sections.
        return null;
    }

    /// <summary>
    /// Unity calls this once per frame. It empties the socket's message queue completely on each
    /// call, so any number of buffered arrays are handled in a single frame.
    /// </summary>
    void  Update()
    {
        // Skips the frame while there is no socket or no queue to read.
        if(socket == null || socket.msgBuffer == null)
        {
            return;
        }

        // Each dequeued ByteArray is consumed here and not put back; anything left unread in it is
        // dropped when the inner loop stops.
        while (socket.msgBuffer.Count > 0)
        {
            ByteArray ba = socket.msgBuffer.Dequeue();

            // Loops while at least two unread bytes remain between rpos and wpos, enough for the
            // short read below. Several messages can sit in one array and are parsed one after
            // another.
            while ((ba.wpos - ba.rpos) >= 2)
            {
                ParseMsg(ba);
                if(ba != null)
                {
                    // After each parsed message, reads one more short. Any value other than 771
                    // abandons the rest of this array, and the outer loop moves on to the next
                    // queued one.
                    int i = ba.readShort();
                    if(i != 771)
                    {
                        break;
                    }
                }
                else 
                {
                    break;
                }
            }
        }
    }
}
