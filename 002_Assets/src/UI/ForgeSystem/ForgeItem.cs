/*
 * Button item that passes its InterItem to a callback set by SetAction; it does nothing until one
 * is set.
 */
using System;
using InterMsg;
using UnityEngine;

public class ForgeItem : CommonItem
{
    private Action<InterItem> m_onClick;

    public void SetAction(Action<InterItem> onClick)
    {
        m_onClick = onClick;
    }

    protected override void OnClick()
    {
        if (m_onClick != null)
            m_onClick(Item);
    }
}
