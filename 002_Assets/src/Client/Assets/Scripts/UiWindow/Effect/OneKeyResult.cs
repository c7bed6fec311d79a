/*
 * Fills a result popup from a message string. The part before '#' goes to the currency label with
 * every '-' removed. The ';'-separated entries after it each feed one pooled ResultObj, up to six.
 * Slots are reused in order and created only when the pool is too short. Each entry decides
 * whether it is visible, and the number of visible entries sets the grid's maxPerLine, cell height
 * and item scale. With no visible entry the popup closes; otherwise the grid is repositioned a
 * tenth of a second later through Invoke.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OneKeyResult : MonoBehaviour
{
    public UILabel mYBCount;
    public UIGrid mGrid;

    public Transform ObjTran;
    public GameObject ObjPrefab;

    /// <summary>
    /// Pool kept across calls. Slot i always serves entry i of the message, so an empty or skipped
    /// entry still uses up its index.
    /// </summary>
    private List<ResultObj> AllObjs = new List<ResultObj>();

    /// <summary>消息体 由网关程序拼接生成message#Msg_Exp_compo</summary>
    public void ShowResuilt(string msg)
    {
        this.gameObject.SetActive(true);
        mYBCount.text = string.Empty;
        // Hides every pooled entry and resets its position before refilling, so slots this message
        // does not reach stay hidden.
        HideObjs();
        //由于通知消息也会调用 需要处理 将?符号后面的通知部分拆分掉
        if (msg.Contains("?"))
        {
            // Keeps only the part before the first '?', for example "a#b?c" becomes "a#b".
            msg = msg.Split('?')[0];
        }
        if (msg.Contains("#"))
        {
            mYBCount.text = msg.Split('#')[0].Replace("-", string.Empty);
            string[] temp = msg.Split('#');
            // The part after '#' is parsed only if it contains ';'. A single entry without ';'
            // sets the currency label but shows no items and never closes the popup.
            if (temp[1].Contains(";"))
            {
                string[] temp1 = temp[1].Split(';');
                // Counts only entries left active after SetParam, that is, those whose amount
                // parses to a number above zero.
                int Num = 0;
                for (int i = 0; i < temp1.Length; i++)
                {
                    if (!string.IsNullOrEmpty(temp1[i]))
                    {
                        // Indexes 6 and above are dropped. Empty strings, such as the one after a
                        // trailing ';', are skipped but still take their index.
                        if (i < 6)//只去六个 超了不接受
                        {
                            if (AllObjs.Count > i)
                            {
                                AllObjs[i].SetParam(temp1[i]);
                                if (AllObjs[i].gameObject.activeSelf)
                                {
                                    Num++;
                                }
                            }
                            else
                            {
                                GameObject go = GameObject.Instantiate(ObjPrefab) as GameObject;
                                go.transform.parent = ObjTran;
                                go.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                                go.transform.localPosition = Vector3.zero;
                                ResultObj result = go.GetComponent<ResultObj>();
                                result.SetParam(temp1[i]);
                                AllObjs.Add(result);
                                if (result.gameObject.activeSelf)
                                {
                                    Num++;
                                }
                            }
                        }
                    }
                }

                // Splits the entries into rows of at most three. For example, 5 visible gives
                // 5/3+1 = 2, 6 gives 6/3 = 2, and fewer than 4 gives 0.
                if (Num < 4)
                {
                    mGrid.maxPerLine = 0;
                }
                else if (Num % 3 == 0)
                {
                    mGrid.maxPerLine = Num / 3;
                }
                else
                {
                    mGrid.maxPerLine = Num / 3 + 1;
                }

                switch (Num)
                {
                    case 0:
                        Close_Click();
                        break;
                    case 1:
                        mGrid.cellHeight = 0f;
                        foreach (ResultObj target in AllObjs)
                        {
                            if (target != null && target.gameObject.activeSelf)
                                target.transform.localScale = Vector3.one;
                        }
                        break;
                    case 2:
                        mGrid.cellHeight = 80f;
                        foreach (ResultObj target in AllObjs)
                        {
                            if (target != null && target.gameObject.activeSelf)
                                target.transform.localScale = new Vector3(0.9f, 0.9f, 1);
                        }
                        break;
                    default:
                        mGrid.cellHeight = 55f;
                        foreach (ResultObj target in AllObjs)
                        {
                            if (target != null && target.gameObject.activeSelf)
                                target.transform.localScale = new Vector3(0.8f, 0.8f, 1);
                        }
                        break;
                }

                // Delayed so the grid lays out the children that were just activated and rescaled,
                // not their earlier state.
                Invoke("ReGrid", 0.1f);
            }
        }
    }

    /// <summary>
    /// Clears the label, hides all pooled entries and deactivates the popup. The pool itself is
    /// kept for the next ShowResuilt.
    /// </summary>
    public void Close_Click()
    {
        mYBCount.text = string.Empty;
        HideObjs();
        this.gameObject.SetActive(false);

    }

    void ReGrid()
    {
        mGrid.Reposition();
    }

    void HideObjs()
    {
        foreach (ResultObj target in AllObjs)
        {
            if (target != null)
            {
                target.transform.localPosition = Vector3.zero;
                target.gameObject.SetActive(false);
            }
        }
    }
    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
