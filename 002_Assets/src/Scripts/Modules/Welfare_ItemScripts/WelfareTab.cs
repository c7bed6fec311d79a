using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;

/// <summary>A welfare tab that asks the "FuLi" system for its view when it opens and shows the reply of window 10027:
/// a row a datum of the server's list, made from the tab's row template where the tab has fewer, the rows past the
/// list hidden. Its request and reply follow the activity-value tab's pattern (701 its view, 702 its claim, reply 71).</summary>
public abstract class WelfareTab : CustomBehavior
{
    public GameObject ItemPrefab;
    public Transform ItemPartent;

    protected abstract int ViewRequest { get; }
    protected abstract int ViewReply { get; }
    protected abstract void Show(Stream view);

    void OnEnable()
    {
        MsgDispatch.AddListener((uint)MSG_ROOT.MSG_TCPSOCKET, MsgRecive);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)MSG_ROOT.MSG_TCPSOCKET, MsgRecive);
    }

    public override void Init(object param)
    {
        Global.SendLuaMsg("FuLi", ViewRequest, string.Empty);
    }

    void MsgRecive(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        if ((int)dict["windowid"] == 10027 && (int)dict["talkid"] == ViewReply)
        {
            Show((Stream)dict["msg"]);
        }
    }

    protected void Fill<TData, TRow>(List<TData> data, List<TRow> rows, Action<TRow, TData, int> init, Action<TRow> hide) where TRow : MonoBehaviour
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (i >= rows.Count)
            {
                GameObject row = Instantiate(ItemPrefab);
                row.transform.SetParent(ItemPartent);
                row.transform.localScale = Vector3.one;
                row.transform.localPosition = new Vector3(0, -i * 110, 0);
                rows.Add(row.GetComponent<TRow>());
            }
            init(rows[i], data[i], i);
        }
        for (int i = data.Count; i < rows.Count; i++)
        {
            hide(rows[i]);
        }
    }
}
