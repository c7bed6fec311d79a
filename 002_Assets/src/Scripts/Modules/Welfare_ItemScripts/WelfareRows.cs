using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>The welfare tabs' rows: a row a datum of the server's list, made from the tab's row template where the tab
/// has fewer, the rows past the list hidden.</summary>
public static class WelfareRows
{
    public static void Fill<TData, TRow>(List<TData> data, List<TRow> rows, GameObject template, Transform parent, Action<TRow, TData, int> init, Action<TRow> hide) where TRow : MonoBehaviour
    {
        for (int i = 0; i < data.Count; i++)
        {
            if (i >= rows.Count)
            {
                GameObject row = UnityEngine.Object.Instantiate(template);
                row.transform.SetParent(parent);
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
