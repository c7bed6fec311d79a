/*
 * Fills one wine entry from a WineDetail: its labels, icon, quality effect and the number of that
 * item held in bag slots. When the drink button's state is 1, its label holds a wait in seconds.
 * That wait is reformatted as H:M:S or M:S and counted down once a second by a coroutine, which
 * resets the text at zero. Button clicks send an NPC talk code derived from the entry's page and
 * position.
 */
using UnityEngine;
using System.Collections;
using System;
using DG.Tweening;

public class Wine : MonoBehaviour
{
    public UIDragScrollView dragsc;
    public WineUIDetail wine;

    private WineDetail detail;

    /// <summary>
    /// Coroutines are stopped before the countdown restarts, so an earlier timer does not keep
    /// writing to the same label.
    /// </summary>
    public void setDetail(WineDetail detail)
    {
        this.detail = detail;
        SetLabels();
        SetCubeActive();
        SetIconAndNumAndEffect();
        StopAllCoroutines();
        RefreshButtonText(wine.drinkButtonText, detail.btn_drink_state, this, CountOver);
    }

    public delegate void CountOverHandle();

    /// <summary>
    /// Does nothing unless state is 1. The label must hold plain seconds: non-numeric text parses
    /// as 0 and negatives are made positive, so "-125" shows as "2:5".
    /// </summary>
    public static void RefreshButtonText(UILabel label,int state, MonoBehaviour behaviour, CountOverHandle countOver)
    {
        if (state != 1)
            return;

        int time = 0;
        int.TryParse(label.text, out time);

        time = Math.Abs(time);
        label.text = SecondToHHMMSS(time);

        // The coroutine runs on the given behaviour, so stopping that behaviour's coroutines
        // cancels it.
        behaviour.StartCoroutine(countDownBtn(label, countOver));
    }

    public void SetButtonTextAndCountDown(string msg)
    {
        // Expects "text,state" with optional trailing text after '?', e.g. "30,1?x" gives text 30
        // and state 1; a comma is required for strs[1] to exist.
        string[] strs = msg.Split(new char[] { '?' })[0].Split(new char[] { ',' });
        wine.drinkButtonText.text = detail.btn_drink_text = strs[0];
        int.TryParse(strs[1], out detail.btn_drink_state);
        SetIconAndNumAndEffect();

        StopAllCoroutines();

        RefreshButtonText(wine.drinkButtonText, detail.btn_drink_state, this, CountOver);
    }

    public void SetScrollView(UIScrollView sc)
    {
        dragsc.scrollView = sc;
    }

    public void CubeButtonClick()
    {
        // Code = 4000 + (page - 1) × pageItemMaxNum + order; e.g. page 2, 8 per page and order 3
        // give 4011. The drink button uses base 3000 and GetItemId uses base 1000 with the same
        // offset.
        string msg = (4000 + (detail.pgDetail.page - 1) * detail.pgDetail.pageItemMaxNum + detail.pgDetail.order) + "";
        Global.mInterClient.NpcTalk(detail.pgDetail.npcID, msg);
    }
    public void DrinkButtonClick()
    {
        string msg = (3000 + (detail.pgDetail.page - 1) * detail.pgDetail.pageItemMaxNum + detail.pgDetail.order) + "";
        Global.mInterClient.NpcTalk(detail.pgDetail.npcID, msg);
    }

    public void SetIconAndNumAndEffect()
    {
        // GetItemDef throws when no definition has exactly this name.
        var item = GetItemDef(detail.name);
        EquipUtil.AddItemEffect(wine.ItemEffect, item.mQuality);
        SetIcon(item.mIconID);
        wine.haveNum.text = GetItemNumInBag(item.mTypeID) + "";
    }

    public int GetItemId()
    {
        return 1000 + (detail.pgDetail.page - 1) * detail.pgDetail.pageItemMaxNum + detail.pgDetail.order;
    }

    void CountOver()
    {
        wine.drinkButtonText.text = "喝！";
    }

    /// <summary>
    /// Accepts M:S or H:M:S; any other shape, including plain seconds, yields 0, and an unparsable
    /// part counts as 0. E.g. "1:2:5" gives 3725.
    /// </summary>
    static int HHMMSSTOSecend(string text)
    {
        var strs = text.Split(new char[] { ':' });
        int h = 0, m = 0, s = 0;
        if (strs.Length == 2)
        {
            int.TryParse(strs[0], out m);
            int.TryParse(strs[1], out s);
        }
        else if (strs.Length == 3)
        {
            int.TryParse(strs[0], out h);
            int.TryParse(strs[1], out m);
            int.TryParse(strs[2], out s);
        }
        return h * 3600 + m * 60 + s;
    }

    /// <summary>
    /// No zero padding: 3725 gives "1:2:5" and 65 gives "1:5".
    /// </summary>
    static string SecondToHHMMSS(int time)
    {
        int S = time % 60;
        int M = time / 60 % 60;

        if (time >= 3600)
        {
            int H = time / 3600;
            return H + ":" + M + ":" + S;
        }
        else
        {
            return M + ":" + S;
        }
    }

    /// <summary>
    /// Reads the start time back from the label, so the label must already be in M:S or H:M:S form;
    /// a label reading "0:0" still waits one second before calling the handler.
    /// </summary>
    static IEnumerator countDownBtn(UILabel label, CountOverHandle handle)
    {
        int num = HHMMSSTOSecend(label.text);
        while (true)
        {
            yield return new WaitForSeconds(1);
            num--;
            label.text = SecondToHHMMSS(num);
            if (num <= 0)
            {
                if (handle != null)
                    handle();
                yield break;
            }
        }

    }

    /// <summary>
    /// Linear scan of the item table by display name under its lock; the first match wins.
    /// </summary>
    static InterMsg.InterItemDef GetItemDef(string name)
    {
        lock (Global.mInterClient.mItemDesp2)
        {
            var itemTable = Global.mInterClient.mItemDesp2;
            foreach (int idx in itemTable.Keys)
            {
                if (itemTable[idx].mName == name)
                {
                    return itemTable[idx];
                }
            }
        }
        throw new System.Exception("Item Not Found " + name);
    }

    /// <summary>
    /// Sums the stack counts (mZipNum) of items with this type id, skipping positions outside the
    /// bag.
    /// </summary>
    static int GetItemNumInBag(int typeid)
    {
        int snum = 0;
        lock (Global.mInterClient.mMainCharacter.mItems)
        {
            var items = Global.mInterClient.mMainCharacter.mItems;
            foreach (object d in items.Keys)
            {
                if (!InterMsg.InterItemDef.IsPosInBag((int)d))
                    continue;
                var item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[d];
                if (item.mTypeID == typeid)
                    snum += item.mZipNum;
            }
        }
        return snum;
    }

    void SetLabels()
    {
        wine.descript.text = detail.descript;
        wine.name.text = detail.name;
        wine.exp.text = "+" + detail.exp + " 经验";
        wine.drinkButtonText.text = detail.btn_drink_text;
    }
    void SetIcon(int mIconID)
    {
        MountAndWing.SetICON(wine.itemIcon, ToolsID2String.tran(mIconID), 32889);
    }

    /// <summary>
    /// The cube button is shown whenever btn_cube_text is non-null, even if it is empty.
    /// </summary>
    void SetCubeActive()
    {
        bool flg = detail.btn_cube_text != null;
        wine.cube.SetActive(flg);
    }
}
