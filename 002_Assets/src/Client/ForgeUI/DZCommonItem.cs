/*
 * Wraps CommonItem for forge screens. A click opens the item tip panel, with extra buttons for
 * types 0 and 1, then reports the type through ClickAciont. m_tip is hidden when an item is set
 * and shown again on Clear.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class DZCommonItem : CommonItem
{
    public UILabel m_tip;

    public int type;
    public Action<int> ClickAciont;
    public Dictionary<string,ItemTipButtonMsg.ClickCallBack> button_params = new Dictionary<string,ItemTipButtonMsg.ClickCallBack>();
    protected override void OnClick()
    {
        if(Item!=null){
            // Only types 0 and 1 install button_params, and they must be installed before Init.
            if(type==0 || type == 1)
            {
                ItemTipPanel.Instance.InitButton(button_params);
            }
            ItemTipPanel.Instance.Init(Item,Item.mTypeID, Item.mName, Item.mPosition > 0, true, -1,false);
        }
        else if (TypeId > 0)
        {
            ItemTipPanel.Instance.Init(null, TypeId, string.Empty, true, true, -1,false);
        }
        if (m_go_itemTip)
        {
            ItemTipPanel.Instance.mTargetTip = m_go_itemTip;
            m_go_itemTip.SetActive(true);
        }
        if (ClickAciont!=null)
        {
            // Runs after the tip is shown and receives this slot's type.
            ClickAciont(type);
        }
    }

    public override void SetItem(InterMsg.InterItem item, bool isShowName = false, Action<InterMsg.InterItemDef> callback = null)
    {
        base.SetItem(item,isShowName,callback);
        if(m_tip){
            m_tip.gameObject.SetActive(false);
        }
    }

    public override void Clear()
    {
        base.Clear();
        if(m_tip){
            m_tip.gameObject.SetActive(true);
        }
    }
}
