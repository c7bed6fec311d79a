/*
 * Parses one "label_amount" entry: it shows the label and "x " plus the amount, and hides itself
 * when the amount is not a positive integer, as in "3_0" or "3_abc". Entries without '_' leave it
 * unchanged.
 */
using System;
using UnityEngine;

public class ResultObj : MonoBehaviour
{
    public UILabel mCount;
    public UILabel mNum;

    public void SetParam(string msg)
    {
        if (msg.Contains("_"))
        {
            mCount.text = msg.Split('_')[0];
            mNum.text = "x " + msg.Split('_')[1];
            int value = 0;
            int.TryParse(msg.Split('_')[1], out value);
            if (value <= 0)
            {
                this.gameObject.SetActive(false);
            }
            else
            {
                this.gameObject.SetActive(true);
            }
        }
    }
}
