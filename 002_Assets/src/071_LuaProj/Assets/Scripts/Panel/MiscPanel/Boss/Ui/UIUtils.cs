using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Fills a list of UI items under a root from a prefab, one a datum: items are made as needed, the ones
/// beyond the data are hidden, each shown item is set up by the callback, the root's grid is laid out again
/// (unless the caller does it itself: reposition false), and done runs when all are.
/// </summary>
public class UIUtils
{
    public static void SetUIItemList<TData, TItem>(Transform root, TItem prefab, List<TData> datas, ref List<TItem> items,
        Action<TData, TItem, int> setup, Action done = null, bool reposition = true) where TItem : Component
    {
        Fill(root, () => UnityEngine.Object.Instantiate(prefab, root), item => item.gameObject, datas, ref items, setup, reposition);
        if (done != null)
        {
            done();
        }
    }

    public static void SetUIObjectList<TData>(Transform root, GameObject prefab, List<TData> datas, ref List<GameObject> objs,
        Action<TData, GameObject, int> setup)
    {
        Fill(root, () => UnityEngine.Object.Instantiate(prefab, root), obj => obj, datas, ref objs, setup, true);
    }

    private static void Fill<TData, TItem>(Transform root, Func<TItem> create, Func<TItem, GameObject> objectOf,
        List<TData> datas, ref List<TItem> items, Action<TData, TItem, int> setup, bool reposition)
    {
        if (items == null)
        {
            items = new List<TItem>();
        }
        int count = datas != null ? datas.Count : 0;
        for (int i = items.Count; i < count; i++)
        {
            TItem item = create();
            objectOf(item).transform.localScale = Vector3.one;
            items.Add(item);
        }
        for (int i = 0; i < items.Count; i++)
        {
            objectOf(items[i]).SetActive(i < count);
            if (i < count && setup != null)
            {
                setup(datas[i], items[i], i);
            }
        }
        UIGrid grid = root != null ? root.GetComponent<UIGrid>() : null;
        if (grid != null && reposition)
        {
            grid.Reposition();
        }
    }
}
