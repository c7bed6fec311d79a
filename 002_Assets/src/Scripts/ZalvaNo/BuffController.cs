using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The buff bar of the player's own character: one item per status (its icon, name, description and end time).
/// A refresh round runs from Init() to InitOver(): the items not created or changed in it are taken off.
/// </summary>
public class BuffController : MonoBehaviour
{
    public static BuffController Instance;

    public class BuffItem
    {
        public string icon;
        public int id;
        public string name;
        public string desc;
        public float endTime;
        public bool refreshed;
    }

    public Dictionary<int, BuffItem> mBuffs = new Dictionary<int, BuffItem>();

    void Awake()
    {
        Instance = this;
    }

    public void Init()
    {
        foreach (BuffItem item in mBuffs.Values)
        {
            item.refreshed = false;
        }
    }

    public void InitOver()
    {
        List<int> gone = new List<int>();
        foreach (BuffItem item in mBuffs.Values)
        {
            if (!item.refreshed)
            {
                gone.Add(item.id);
            }
        }
        foreach (int id in gone)
        {
            RemoveBuffItem(id);
        }
    }

    /// <summary>Shows a buff for a number of seconds.</summary>
    public void CreateBuffItem(string icon, int id, string name, string desc, float dura)
    {
        mBuffs[id] = new BuffItem { icon = icon, id = id, name = name, desc = desc, endTime = Time.time + dura, refreshed = true };
    }

    /// <summary>Renews a buff that is shown (or shows it).</summary>
    public void BuffItemChange(string icon, int id, string name, string desc, float dura)
    {
        CreateBuffItem(icon, id, name, desc, dura);
    }

    public void RemoveBuffItem(int id)
    {
        mBuffs.Remove(id);
    }

    public void RemoveAllBuffItem()
    {
        mBuffs.Clear();
    }

    /// <summary>The seconds a buff has left (0 when it is not shown).</summary>
    public float GetBuffTimeLeft(int id)
    {
        BuffItem item;
        if (!mBuffs.TryGetValue(id, out item))
        {
            return 0f;
        }
        return Mathf.Max(0f, item.endTime - Time.time);
    }
}
