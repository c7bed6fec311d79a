/*
 * Builds the horizontal row of secondary buttons shown with the current main menu. It instantiates
 * one button per name from a prefab, keeps the names and buttons in two lists that share indexes,
 * and highlights the button matching a given name. SetCurMenu must record the root menu before
 * clicks arrive, because SubBtnClick sends that menu with the chosen sub name to the owning
 * AfWindow, which then rebuilds the row. Each Show first calls Close, which destroys the old
 * buttons and empties both lists.
 */
using System;
using System.Collections.Generic;
using UnityEngine;


/// <summary>
/// 符咒界面左侧按钮。
/// </summary>
public class AfSubMenu : MonoBehaviour
{
    public Transform itemsParent;
    public GameObject itemPref;
    public AfWindow afFullShiled;
	
    /// <summary>
    /// subNames and subBtns are parallel: index i names the button at index i, and GetBtnTransform
    /// and SubBtnClick depend on this.
    /// </summary>
    private List<string> subNames = new List<string>();
    private List<GameObject> subBtns = new List<GameObject>();
    private string curRootMenu = string.Empty;
    /// <summary>
    /// Index of the highlighted button; Close does not reset it, so it keeps the old value when no
    /// name matches the highlight.
    /// </summary>
    private int curNameIndex = 0;
    
    public void Close()
    {
        List<GameObject> gos = new List<GameObject>();
        for (int i = 0; i < itemsParent.childCount; i++)
        {
            gos.Add(itemsParent.GetChild(i).gameObject);
        }
        foreach (GameObject go in gos)
        {
            GameObject.Destroy(go);
        }
        // The lists are emptied so that indexes restart at 0 for the next row.
        subNames.Clear();
        subBtns.Clear();
    }

    public Transform GetBtnTransform(string name)
    {
        int index = 0;
        for (index = 0; index < subNames.Count; ++index)
        {
            if (subNames[index] == name)
            {
                break;
            }
        }
        // The loop finishes with index == Count only when no name matched.
        if (index == subNames.Count)
        {
            return null;
        }
        return subBtns[index].transform;
    }

    /// <summary>
    /// A compact variant: buttons start at x = 84 with 120 between them, so index 2 lands at 324.
    /// Every button stays visible, because there is no function-open check here.
    /// </summary>
    public void LittleWindowShow(string[] names, string hightlight)
    {
        Close();
        int Begin = 0;
        int Interval = 0;
        int Width = 0;
        Begin = 84;
        Interval = 120;
        Width = 108;

        for (int index = 0; index < names.Length; ++index)
        {
            GameObject btn = GameObject.Instantiate(this.itemPref) as GameObject;
            btn.transform.parent = this.itemsParent.transform;
            btn.transform.localScale = Vector3.one;
            btn.transform.localPosition = new Vector3(index * Interval + Begin, -5, 0);
            btn.SetActive(true);
            this.subNames.Add(names[index]);
            this.subBtns.Add(btn);

            UIEventListener.Get(btn).onClick = SubBtnClick;

            UILabel lab = btn.GetComponentInChildren<UILabel>();
            if (lab != null)
            {
                lab.text = names[index];
            }
            UISprite sprite = btn.GetComponent<UISprite>();
            sprite.width = Width;
            BoxCollider bc = btn.GetComponent<BoxCollider>();
            bc.size = new Vector2(Width, 149.9f);
            // -45.5 + 29.8 = -15.7, the collider's vertical offset inside the 149.9-high hit area.
            bc.center = new Vector2(bc.center.x, -45.5f + 29.8f);
            if (names[index] == hightlight)
            {
                Guild.SelectButtonSprite(sprite);
                this.curNameIndex = index;
            }
            else
            {
                Guild.UnSelectButtonSprite(sprite);
            }

        }
    }

    /// <summary>
    /// 显示次级菜单。
    /// </summary>
    /// <param name="names">名称集</param>
    /// <param name="hightlight">高亮的名称</param>
    public void Show(string[] names, string hightlight, int type = 0)
    {
        // The type picks the start, spacing and width: 0 gives 45/120/108, 1 gives 90/120/108, and
        // any other type gives -98/160/138. For example, type 3 at index 1 is placed at x = 62.
        Close();
        int Begin = 0;
        int Interval = 0;
        int Width = 0;
        if (type == 0)
        {
            Begin = 45;
            Interval = 120;
            Width = 108;
        }
        else if (type == 1)
        {
            Begin = 90;
            Interval = 120;
            Width = 108;
        }
        else
        {
            Begin = -98;
            Interval = 160;
            Width = 138;
        }

        for (int index = 0; index < names.Length; ++index)
        {
            GameObject btn = GameObject.Instantiate(this.itemPref) as GameObject;
            FontTest fonttest = btn.AddComponent<FontTest>();
            btn.transform.parent = this.itemsParent.transform;
            btn.transform.localScale = Vector3.one;
            btn.transform.localPosition = new Vector3(index * Interval + Begin, 15, 0);
            btn.SetActive(true);
            this.subNames.Add(names[index]);
            this.subBtns.Add(btn);

            UIEventListener.Get(btn).onClick = SubBtnClick;

            UILabel lab = btn.GetComponentInChildren<UILabel>();
            fonttest.mLabelList.Add(lab);
            if (lab != null)
            {
                lab.text = names[index];
            }
            UISprite sprite = btn.GetComponent<UISprite>();
            sprite.width = Width;
            BoxCollider bc = btn.GetComponent<BoxCollider>();
            bc.size = new Vector2(Width, 149.9f);
            bc.center = new Vector2(bc.center.x, -45.5f + 29.8f);
            if (names[index] == hightlight)
            {
                Guild.SelectButtonSprite(sprite);
                this.curNameIndex = index;
            }
            else
            {
                Guild.UnSelectButtonSprite(sprite);
            }
            // A button for a function that is not open is hidden but stays in both lists, so
            // indexes still match the names.
            btn.SetActive(Global.CheckFunActive(names[index], false));
        }
    }


    public void SetCurMenu(string menu)
    {
        curRootMenu = menu;
    }

    public void ChangeLoc(Vector3 loc)
    {
        this.transform.localPosition = loc;
    }

    private void SubBtnClick(GameObject btn)
    {
        int curBtnIndex = 0;
        for (curBtnIndex = 0; curBtnIndex < subBtns.Count; ++curBtnIndex)
        {
            if (subBtns[curBtnIndex] == btn)
            {
                break;
            }
        }

        // A click on the highlighted button does nothing.
        if (curBtnIndex == curNameIndex)
        {
            return;
        }

        Global.OpenCloseSound();
        // The second argument differs from the call in Show; only when this check passes is the
        // window rebuilt for the sub-menu.
        if (Global.CheckFunActive(subNames[curBtnIndex], true))
        {
            afFullShiled.ClickSub(curRootMenu, subNames[curBtnIndex]);
        }
    }
}
