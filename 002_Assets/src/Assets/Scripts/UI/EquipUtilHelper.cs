/*
 * Hands EquipUtil an item definition through a callback, either at once from the client's
 * mItemDesp2 cache or after asking the server and polling the cache once per frame. Lookup goes by
 * type id through the dictionary key, or by name through a linear scan. The last helper to wake
 * becomes EquipUtil.helper.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Gets an item type's definition for EquipUtil.GetDesp: at once when the client has it, else it asks the
/// server (InterClient.GetItemDesp) and calls back when the definition has come. The one on the scene is EquipUtil.helper.
/// </summary>
public class EquipUtilHelper : MonoBehaviour
{
    public delegate void GetDespCallBack(InterMsg.InterItemDef itemDef, object param);

    /// <summary>
    /// Counted in seconds of Time.time, which is scaled game time; when it runs out, Wait ends
    /// without ever calling the callback.
    /// </summary>
    public float mTimeout = 10f;

    void Awake()
    {
        EquipUtil.helper = this;
    }

    public void HelpGetDesp(int typeID, GetDespCallBack callback, object param)
    {
        InterMsg.InterItemDef def;
        if (Global.mInterClient.mItemDesp2.TryGetValue(typeID, out def))
        {
            callback(def, param);
            return;
        }
        Global.mInterClient.GetItemDesp(typeID, string.Empty);
        StartCoroutine(Wait(() => { InterMsg.InterItemDef d; Global.mInterClient.mItemDesp2.TryGetValue(typeID, out d); return d; }, callback, param));
    }

    public void HelpGetDesp(string name, GetDespCallBack callback, object param)
    {
        InterMsg.InterItemDef def = FindByName(name);
        if (def != null)
        {
            callback(def, param);
            return;
        }
        // A request by name sends type id 0 along with the name.
        Global.mInterClient.GetItemDesp(0, name);
        StartCoroutine(Wait(() => FindByName(name), callback, param));
    }

    static InterMsg.InterItemDef FindByName(string name)
    {
        // Returns the first definition whose mName equals the name, in the dictionary's
        // enumeration order.
        foreach (InterMsg.InterItemDef def in Global.mInterClient.mItemDesp2.Values)
        {
            if (def.mName == name)
            {
                return def;
            }
        }
        return null;
    }

    IEnumerator Wait(System.Func<InterMsg.InterItemDef> find, GetDespCallBack callback, object param)
    {
        float end = Time.time + mTimeout;
        while (Time.time < end)
        {
            InterMsg.InterItemDef def = find();
            if (def != null)
            {
                callback(def, param);
                yield break;
            }
            yield return null;
        }
    }
}
