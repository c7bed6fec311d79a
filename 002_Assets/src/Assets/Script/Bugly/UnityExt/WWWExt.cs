/*
 * True when the WWW request reports null or empty error text.
 */
using UnityEngine;

public static class WWWExt
{
    public static bool HasNoError(this WWW www)
    {
        return string.IsNullOrEmpty(www.error);
    }
}
