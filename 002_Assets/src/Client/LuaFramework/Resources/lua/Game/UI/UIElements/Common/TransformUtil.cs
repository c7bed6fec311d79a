/*
 * Static helpers that overwrite one or two components of a transform's local position, scale or
 * Euler rotation, or all three for a uniform scale, and keep the rest.
 */
using UnityEngine;

/// <summary>
/// Sets one part of a transform's local position, scale or rotation.
/// </summary>
public class TransformUtil
{
    public static void SetXY(Transform t, float x, float y)
    {
        t.localPosition = new Vector3(x, y, t.localPosition.z);
    }

    public static void SetY(Transform t, float y)
    {
        // The property returns a copy of the Vector3 struct, so the copy is edited and then
        // assigned back.
        Vector3 p = t.localPosition;
        p.y = y;
        t.localPosition = p;
    }

    public static void SetScale(Transform t, float scale)
    {
        t.localScale = new Vector3(scale, scale, scale);
    }

    public static void SetScaleX(Transform t, float x)
    {
        Vector3 s = t.localScale;
        s.x = x;
        t.localScale = s;
    }

    public static void SetEulerAnglesZ(Transform t, float z)
    {
        Vector3 e = t.localEulerAngles;
        e.z = z;
        t.localEulerAngles = e;
    }
}
