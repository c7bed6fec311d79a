// Stand-in for the NGUI plug-in: UIGrid and UITable lay their children out in cells, as NGUI does.
using System.Collections.Generic;
using UnityEngine;

public class UIGrid : MonoBehaviour
{
    public enum Arrangement { Horizontal, Vertical }
    public enum Sorting { None, Alphabetic, Horizontal, Vertical, Custom }

    public Arrangement arrangement = Arrangement.Horizontal;
    public Sorting sorting = Sorting.None;
    public UIWidget.Pivot pivot = UIWidget.Pivot.TopLeft;
    public int maxPerLine;
    public float cellWidth = 200f;
    public float cellHeight = 200f;
    public bool animateSmoothly;
    public bool hideInactive = true;
    public bool repositionNow;

    void Start() { Reposition(); }

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    public List<Transform> GetChildList()
    {
        var list = new List<Transform>();
        foreach (Transform t in transform)
        {
            if (!hideInactive || t.gameObject.activeSelf) list.Add(t);
        }
        // Only Alphabetic sorting is done here; NGUI also sorts by position for Horizontal and
        // Vertical, and by a custom comparer for Custom.
        if (sorting == Sorting.Alphabetic) list.Sort((a, b) => string.CompareOrdinal(a.name, b.name));
        return list;
    }

    /// <summary>Puts each child in its cell: along a line of maxPerLine (0: one line), then the next line.</summary>
    public void Reposition()
    {
        List<Transform> list = GetChildList();
        for (int i = 0; i < list.Count; i++)
        {
            int along = maxPerLine > 0 ? i % maxPerLine : i;
            int line = maxPerLine > 0 ? i / maxPerLine : 0;
            Vector3 pos = arrangement == Arrangement.Horizontal
                ? new Vector3(cellWidth * along, -cellHeight * line, 0f)
                : new Vector3(cellWidth * line, -cellHeight * along, 0f);
            list[i].localPosition = pos;
        }
    }

    public void AddChild(Transform t)
    {
        if (t == null) return;
        t.parent = transform;
        Reposition();
    }
}

public class UITable : MonoBehaviour
{
    public delegate void OnReposition();

    public int columns;
    public Vector2 padding = Vector2.zero;
    public bool hideInactive = true;
    public bool repositionNow;
    public OnReposition onReposition;

    void Update()
    {
        if (repositionNow)
        {
            repositionNow = false;
            Reposition();
        }
    }

    /// <summary>Stacks the children in rows of <c>columns</c> (0: one column), each row under the one before.</summary>
    public void Reposition()
    {
        int i = 0;
        float y = 0f;
        foreach (Transform t in transform)
        {
            if (hideInactive && !t.gameObject.activeSelf) continue;
            UIWidget w = t.GetComponent<UIWidget>();
            float h = w != null ? w.height : 0f;
            int col = columns > 0 ? i % columns : 0;
            float x = col * ((w != null ? w.width : 0f) + padding.x);
            t.localPosition = new Vector3(x, y, 0f);
            i++;
            // With columns at 0 this stacks all children in one column; in NGUI 0 means no limit,
            // so they stay in one row.
            if (columns <= 0 || i % columns == 0) y -= h + padding.y;
        }
        if (onReposition != null) onReposition();
    }
}
