/*
 * One reward row parsed from "text*item|item|...". The text fills labelText, and each '|' entry
 * becomes a RechargeItem under itemPanel at y 44, placed 110 units apart from x -252 (-252, -142,
 * -32 and so on). Every item shares the given scroll view for dragging. A string with no '*' part
 * throws on ss[1].
 */
using UnityEngine;
using System;

public class RechargeRow : MonoBehaviour {
    public UILabel labelText;
    public Transform itemPanel;
    public RechargeItem itemResource;

    public void Init(string content, UIScrollView view)
    {
        string[] ss = content.Split(new char[] { '*' }, StringSplitOptions.RemoveEmptyEntries);
        labelText.text = ss[0];
        HandleItemContent(ss[1], view);
    }

    private void HandleItemContent(string content, UIScrollView view)
    {
        string[] items = content.Split(new char[] { '|' }, StringSplitOptions.RemoveEmptyEntries);
        for (int i = 0; i < items.Length; i++)
        {
            RechargeItem ri = UnityEngine.Object.Instantiate(itemResource) as RechargeItem;
            ri.transform.parent = itemPanel;
            ri.transform.localScale = Vector3.one;
            ri.transform.localPosition = new Vector3(-252 + i * 110, 44, 0);
            ri.Init(items[i]);
            ri.SetDragView(view);
        }
    }
}
