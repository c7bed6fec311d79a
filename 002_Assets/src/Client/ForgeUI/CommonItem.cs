/*
 * Fills one item slot from either a bag item or a bare type id, and on a click opens the item tip
 * for whichever of the two it holds. Both SetItem entry points lead into the type-id overload.
 * That overload asks EquipUtil for the item's definition, and sets the name, starts the icon load
 * and calls the callback only inside that reply, so ItemDef stays unset until the reply arrives.
 * The icon bytes then come back through OnIconLoaded. Clear resets the fields that OnClick reads
 * and blanks the icon and both labels.
 */
using System;
using UnityEngine;

/// <summary>
/// The common item slot of the forge, shop and reward panels: an item (or an item type and count), its icon
/// (data/i/&lt;icon&gt;.png from the asset server), its name and count; a click shows the item's tip.
/// </summary>
public class CommonItem : MonoBehaviour
{
    public UITexture m_tex_icon;
    public UILabel m_lbl_name;
    public UILabel m_lbl_num;
    public GameObject m_go_itemTip;

    public InterMsg.InterItem Item;
    public InterMsg.InterItemDef ItemDef;
    public int TypeId;

    public virtual void SetItem(InterMsg.InterItem item, bool isShowName = false, Action<InterMsg.InterItemDef> callback = null)
    {
        Item = item;
        // A null item goes to Clear, which zeroes Item and TypeId, so a later click opens no tip.
        if (item == null)
        {
            Clear();
            return;
        }
        SetItem(item.mTypeID, isShowName, callback);
        SetNum(item.mZipNum);
    }

    public void SetItem(int typeId, bool isShowName, Action<InterMsg.InterItemDef> callback = null)
    {
        TypeId = typeId;
        // The name, the icon load and the callback all wait for this definition reply, and the
        // callback receives the same def that is stored in ItemDef.
        EquipUtil.GetDesp(typeId, delegate(InterMsg.InterItemDef def, object param)
        {
            ItemDef = def;
            if (m_lbl_name != null)
            {
                m_lbl_name.text = isShowName ? EquipUtil.GetEffectColorCode(def.mQuality) + def.mName + "[-]" : string.Empty;
            }
            Global.netload.LoadData("data/i/" + def.mIconID + ".png", OnIconLoaded, null);
            if (callback != null)
            {
                callback(def);
            }
        });
    }

    public void SetItem(int typeId, int num, bool isShowName)
    {
        SetItem(typeId, isShowName);
        SetNum(num);
    }

    void SetNum(int num)
    {
        if (m_lbl_num != null)
        {
            // Counts of 0 or 1 show no number: 1 leaves the label empty, while 5 shows "5".
            m_lbl_num.text = num > 1 ? num.ToString() : string.Empty;
        }
    }

    void OnIconLoaded(object retValue, object param)
    {
        byte[] bytes = retValue as byte[];
        if (m_tex_icon != null && bytes != null)
        {
            m_tex_icon.mainTexture = Global.byte2texture(bytes);
        }
    }

    public virtual void Clear()
    {
        Item = null;
        ItemDef = null;
        TypeId = 0;
        if (m_tex_icon != null)
        {
            m_tex_icon.mainTexture = null;
        }
        if (m_lbl_name != null)
        {
            m_lbl_name.text = string.Empty;
        }
        SetNum(0);
    }

    /// <summary>Shows the item's tip.</summary>
    protected virtual void OnClick()
    {
        if (Item != null)
        {
            ItemTipPanel.Instance.Init(Item, Item.mTypeID, string.Empty, true, true, -1, false);
        }
        else if (TypeId > 0)
        {
            ItemTipPanel.Instance.Init(null, TypeId, string.Empty, true, true, -1, false);
        }
    }
}
