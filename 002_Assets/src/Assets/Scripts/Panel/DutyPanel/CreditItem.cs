/*
 * A shop entry row. Setting ItemTypeId refreshes the embedded CommonItem, and setting Price writes
 * the price label. The buy button passes the type id, Msg, price and the CommonItem's shown name
 * to the actions added through SetBuyButtonAction, and clicking the item opens the item tip panel.
 * SetItem looks up an item definition and fills the name, icon and effect from it.
 */
using ZalvaNo;
using InterMsg;
using System;
using UnityEngine;

public class CreditItem : MonoBehaviour
{
    public UITexture _tex_icon;
    public UISprite _spr_effect;
    public UISprite _spr_curIcon;
    public UILabel _lbl_name;
    public UILabel _lbl_price;
    public GameObject _go_loading;

    public CommonItem m_item;

    private int _itemTypeId;
    public int ItemTypeId
    {
        get
        {
            return _itemTypeId;
        }
        set
        {
            // The id is stored before the CommonItem refresh, so the getter already returns the
            // new value while SetItem runs.
            this._itemTypeId = value;
            this.m_item.SetItem(this._itemTypeId, true, null);
        }
    }

    private int _price;
    public int Price
    {
        get
        {
            return _price;
        }
        set
        {
            _price = value;
            _lbl_price.text = _price.ToString();
        }
    }

    public string Msg { get; set; }

    public void SetBuyButtonAction(Action<int, string, int, string> action)
    {
        // Uses +=, so repeated calls stack handlers and each one runs on every buy click.
        onBuy += action;
    }

    private void SetItem(int typeId)
    {
        EquipUtil.GetDesp(typeId, delegate(InterItemDef itemDef, object param)
        {
            this.SetName(itemDef.mName, itemDef.mQuality);
            SetIcon(ToolsID2String.tran(itemDef.mIconID));
            SetEffect(itemDef.mQuality);
        }, null);
    }

    private void SetName(string name, int quality)
    {
        // The quality colour code opens the colour and "[-]" closes it, so only the name is
        // tinted.
        _lbl_name.text = EquipUtil.GetEffectColorCode(quality) + name + "[-]";
    }

    private void SetIcon(string iconId)
    {
        // The icon id is turned into a path; the loading indicator is hidden once the bytes become
        // a texture.
        string path = @"data/i/" + iconId + ".png";
        Global.netload.LoadData(path, delegate(object result, object p)
        {
            byte[] bytes = (byte[])result;
            Texture2D icon = Global.byte2texture(bytes);
            _tex_icon.mainTexture = icon;
            _go_loading.SetActive(false);
        }, null, false);
    }

    private void SetEffect(int quality)
    {
        UnityEngine.Debug.LogError("该功能已经屏蔽");
    }

    public void OnBuyButtonClick()
    {
        if (onBuy != null)
        {
            // The name passed on comes from the CommonItem's label, not from _lbl_name.
            onBuy(ItemTypeId, Msg, Price, m_item.m_lbl_name.text);
        }
    }

    public void OnItemClick()
    {
        ItemTipPanel.Instance.Init(null, ItemTypeId, string.Empty, true, true, -1, false);

    }

    public void OnButtonPress()
    {
        Global.OpenCloseSound();
    }

    private Action<int, string, int, string> onBuy;
}
