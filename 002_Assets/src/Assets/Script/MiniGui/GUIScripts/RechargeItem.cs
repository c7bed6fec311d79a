/*
 * A reward icon built from a "typeId&count" string, with its drag routed to a given scroll view.
 * Both parts go to the inherited AutoSetData. numberStr must be set before HandleTypeId reads it.
 */
using UnityEngine;
using System;

public class RechargeItem : RewardItem {
    public UIDragScrollView dragView;
    /// <summary>
    /// 数量字符串
    /// </summary>
    private string numberStr;
    /// <summary>
    /// 适配结果：物品，数量(类型，数量)
    /// </summary>
    /// <param name="content">物品类型&amp;数量</param>
    public void Init(string content)
    {
        string[] ss = content.Split(new char[] { '&' }, StringSplitOptions.RemoveEmptyEntries);
        numberStr = ss[1];
        HandleTypeId(ss[0]);
    }

    public void SetDragView(UIScrollView view)
    {
        dragView.scrollView = view;
    }

    private void HandleTypeId(string typeIdStr)
    {
        int typeId = int.Parse(typeIdStr);
        AutoSetData(typeId, numberStr, false);
    }
}
