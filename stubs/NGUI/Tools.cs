// Stand-in for the NGUI plug-in: UICamera (no input device: its last positions stay at the origin),
// NGUITools' child helpers, and NGUIText's text helpers (colour symbols stripped; no glyphs are measured).
using System.Collections.Generic;
using System.Text.RegularExpressions;
using UnityEngine;

public class UICamera : MonoBehaviour
{
    public static Vector2 lastEventPosition;
    public static Vector2 lastTouchPosition;
    public static Vector3 lastWorldPosition;
    public static Camera currentCamera { get { return Camera.main; } }
    public static Camera mainCamera { get { return Camera.main; } }

    public LayerMask eventReceiverMask = -1;
}

public static class NGUITools
{
    public static GameObject AddChild(GameObject parent, GameObject prefab)
    {
        GameObject go = Object.Instantiate(prefab);
        go.name = prefab.name;
        if (parent != null)
        {
            go.transform.parent = parent.transform;
            go.transform.localPosition = Vector3.zero;
            go.transform.localRotation = Quaternion.identity;
            go.transform.localScale = Vector3.one;
            go.layer = parent.layer;
        }
        return go;
    }

    public static void Destroy(Object obj)
    {
        if (obj == null) return;
        if (obj is GameObject go) go.transform.parent = null;
        Object.Destroy(obj);
    }

    public static void DestroyChildren(Transform t)
    {
        foreach (Transform child in t) Destroy(child.gameObject);
    }
}

public static class NGUIText
{
    public enum Alignment { Automatic, Left, Center, Right, Justified }

    static readonly Regex Symbols = new Regex(@"\[(?:[0-9a-fA-F]{6}|[0-9a-fA-F]{8}|-|[bius]|/[bius]|sub|/sub|sup|/sup|url=[^\]]*|/url)\]");

    /// <summary>The text without NGUI's colour and style symbols ([ff0000], [-], [b], [url=..]...).</summary>
    public static string StripSymbols(string text)
    {
        return text == null ? null : Symbols.Replace(text, string.Empty);
    }

    /// <summary>No font is measured here: the text is kept as it is and fits.</summary>
    public static bool WrapText(string text, out string finalText, bool wrapLineColors)
    {
        finalText = text;
        return true;
    }

    public static void PrintExactCharacterPositions(string text, BetterList<Vector3> verts, BetterList<int> indices)
    {
    }
}

/// <summary>NGUI's growing list: its items in buffer[0..size).</summary>
public class BetterList<T>
{
    public T[] buffer = new T[0];
    public int size;

    public T this[int i] { get { return buffer[i]; } set { buffer[i] = value; } }

    public void Add(T item)
    {
        if (size == buffer.Length) System.Array.Resize(ref buffer, System.Math.Max(8, size * 2));
        buffer[size++] = item;
    }

    public void Clear() { size = 0; }
    public void Release() { buffer = new T[0]; size = 0; }
}
