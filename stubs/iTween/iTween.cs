// Stand-in for the iTween plug-in: MoveTo, ScaleTo and the shakes reach their end value at once (a looping or
// shaking tween leaves the object where it is); Stop stops nothing, as nothing runs.
using System.Collections;
using UnityEngine;

public class iTween : MonoBehaviour
{
    public enum EaseType { linear, easeInQuad, easeOutQuad, easeInOutQuad, easeOutBack, easeInBack, spring, punch }
    public enum LoopType { none, loop, pingPong }

    public static Hashtable Hash(params object[] args)
    {
        var table = new Hashtable(args.Length / 2);
        for (int i = 0; i + 1 < args.Length; i += 2) table[((string)args[i]).ToLowerInvariant()] = args[i + 1];
        return table;
    }

    static bool Loops(Hashtable args)
    {
        object loop = args["looptype"];
        return loop != null && loop.ToString() != "none";
    }

    public static void MoveTo(GameObject target, Hashtable args)
    {
        if (Loops(args) || !(args["position"] is Vector3)) return;
        Vector3 pos = (Vector3)args["position"];
        if (args["islocal"] is bool local && local) target.transform.localPosition = pos;
        else target.transform.position = pos;
    }

    public static void ScaleTo(GameObject target, Hashtable args)
    {
        if (!Loops(args) && args["scale"] is Vector3 scale) target.transform.localScale = scale;
    }

    public static void ShakePosition(GameObject target, Vector3 amount, float time) { }
    public static void ShakeRotation(GameObject target, Hashtable args) { }
    public static void Stop(GameObject target) { }
    public static void Stop(GameObject target, bool includechildren) { }
}
