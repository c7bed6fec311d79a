/*
 * A reusable UI box that shows two columns of equipment properties, the current ones and the
 * next-level ones, each as rows of labels in an NGUI grid. Set fills both columns and then runs
 * DoCompare, which hands each row pair and the numeric difference to compareHandler so the caller
 * can colour or mark them. Row objects are pooled: each column clones its first existing row as
 * needed and hides the rows it does not use. curPros and nextPros keep copies of the lists last
 * shown. EquipProperty holds one property's name, value, optional max and percentage flag, along
 * with text formatting and ordering operators.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class EquipPropsBox : MonoBehaviour
{
    public Transform m_currentPropsRoot;
    public Transform m_nextPropsRoot;
    public UIGrid m_curGrid;
    public UIGrid m_nextGrid;

    /// <summary>
    /// Each list must hold at least one row set up in the scene, because SetProps clones list[0]
    /// and logs an error instead of filling an empty list; each row needs a UILabel plus a child
    /// named "Value" with its own UILabel.
    /// </summary>
    public List<GameObject> curPropObjs = new List<GameObject>();
    public List<GameObject> nextPropObjs = new List<GameObject>();

    public List<EquipProperty> curPros = new List<EquipProperty>();
    public List<EquipProperty> nextPros = new List<EquipProperty>();

    /// <summary>
    /// Called with the current row, the next row and current minus next for each index both columns
    /// share.
    /// </summary>
    public Action<Transform, Transform, int> compareHandler;

    private const int Space = 20;
    /// <summary>
    /// Total grid height that adjustByCount divides among the shown rows.
    /// </summary>
    public int height = 115;

    public bool adjustByCount = false;


    /// <summary>
    /// 直接设置
    /// </summary>
    /// <param name="cur"></param>
    /// <param name="next"></param>
    /// <param name="formatting"></param>
    public void Set(List<EquipProperty> cur, List<EquipProperty> next, bool formatting = true)
    {
        // Both columns must be filled before DoCompare, which reads curPros, nextPros and both row
        // lists together.
        SetCurrent(cur, formatting);
        SetNext(next, formatting);
        DoCompare();
    }

    /// <summary>
    /// 设置当前
    /// </summary>
    /// <param name="cur"></param>
    /// <param name="formatting"></param>
    public void SetCurrent(List<EquipProperty> cur, bool formatting = true)
    {
        // The rows are drawn first; the list is then copied into curPros, so later changes to the
        // caller's list do not affect what DoCompare reads.
        SetProps(0, cur, formatting);
        curPros.Clear();
        curPros.AddRange(cur);

    }

    /// <summary>
    /// 设置下级
    /// </summary>
    /// <param name="next"></param>
    /// <param name="formatting"></param>
    public void SetNext(List<EquipProperty> next, bool formatting = true)
    {
        SetProps(1, next, formatting);
        nextPros.Clear();
        nextPros.AddRange(next);
    }




    /// <summary>
    /// 设置属性
    /// </summary>
    /// <param name="page"></param>
    /// <param name="props"></param>
    /// <param name="formatting"></param>
    private void SetProps(int page, List<EquipProperty> props, bool formatting)
    {
        // page 0 selects the current column and page 1 the next column; any other page leaves list
        // null and only logs the error.
        List<GameObject> list = null;
        UIGrid grid = null;
        Transform root = null;
        switch (page)
        {
            case 0: list = curPropObjs; grid = m_curGrid; root = m_currentPropsRoot; break;
            case 1: list = nextPropObjs; grid = m_nextGrid; root = m_nextPropsRoot; break;
        }

        if (list != null && list.Count > 0)
        {
            int length = list.Count;
            // Only grows the pool: with 3 rows and 5 props, two clones named "Prop3" and "Prop4"
            // are added; when there are fewer props than rows the count is negative and nothing is
            // created.
            int addCount = props.Count - length;
            for (int i = 0; i < addCount; i++)
            {

                GameObject go = GameObject.Instantiate(list[0]) as GameObject;
                go.name = "Prop" + (length + i);
                // Cloned rows are placed under the column root with unit scale so the grid lays
                // them out like the template row.
                go.transform.SetParent(root);
                go.transform.localScale = Vector3.one;
                list.Add(go);
            }


            // Rows past props.Count are hidden rather than destroyed so later calls can reuse
            // them.
            for (int i = 0; i < list.Count; i++)
            {
                if (i < props.Count)
                {
                    if (!list[i].activeSelf) list[i].SetActive(true);

                    EquipProperty pro = props[i];
                    int? value = pro.value;
                    int? max = pro.max;
                    string name = pro.name;
                    bool isPercentage = pro.isPercentage;

                    list[i].GetComponent<UILabel>().text = formatting ? EquipProperty.NameFormater(name) : name;
                    string valueStr;
                    // Percentage values are stored in hundredths: value 1250 with max 2000 shows
                    // "12.5%-20%"; without percentage the same pair shows "1250-2000".
                    if (value != null && max != null)
                        valueStr = isPercentage ? value.Value / 100.0f + "%-" + max.Value / 100.0f + "%" : value + "-" + max;
                    else valueStr = value != null ? (isPercentage ? value.Value / 100.0f + "%" : value.ToString()) : "0";

                    list[i].transform.Find("Value").GetComponent<UILabel>().text = valueStr;
                }
                else
                {
                    if (list[i].activeSelf) list[i].SetActive(false);
                }
            }

            if (this.adjustByCount && props.Count != 0)
            {
                // Integer division: with height 115 and 4 props, each cell is 28 pixels high.
                grid.cellHeight = height / props.Count;
            }
            grid.Reposition();

        }
        else Debug.LogError("No GameObject sample!!!");
    }

    /// <summary>
    /// 属性比较
    /// </summary>
    private void DoCompare()
    {
        // For each index present in both lists, max is compared when both sides have one,
        // otherwise value; a negative result means the next level is higher.
        int offset = 0;
        for (int i = 0, c = this.curPros.Count; i < c; i++)
        {
            if (i < this.nextPros.Count)
            {
                //a - b < 0 为属性变大 红色表示  lightGreen表示增减　a - b == 0持平
                if (this.curPros[i].max != null && this.nextPros[i].max != null)
                    offset = this.curPros[i].max.Value - this.nextPros[i].max.Value;
                else if (this.curPros[i].value != null && this.nextPros[i].value != null)
                    offset = this.curPros[i].value.Value - this.nextPros[i].value.Value;
                if (compareHandler != null)
                    this.compareHandler(this.curPropObjs[i].transform, this.nextPropObjs[i].transform, offset);
            }
        }
    }


    /// <summary>
    /// 清除当前
    /// </summary>
    public void ClearCur()
    {
        // Only the data and row visibility are cleared; the pooled row objects stay for reuse.
        if (this.curPros != null)
            this.curPros.Clear();
        foreach (var item in curPropObjs)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// 清除下级
    /// </summary>
    public void ClearNext()
    {
        if (this.nextPros != null)
            this.nextPros.Clear();
        foreach (var item in nextPropObjs)
        {
            item.SetActive(false);
        }
    }

    /// <summary>
    /// Empties and hides both columns.
    /// </summary>
    public void Clear()
    {
        this.ClearCur();
        this.ClearNext();
    }
}

/// <summary>
/// 装备属性
/// </summary>
public class EquipProperty
{
    /// <summary>
    /// Name shown in the label; NameFormater pads two- and three-character names.
    /// </summary>
    public string name;
    /// <summary>
    /// Holds the low end of a range, or the single value when max is null; for percentage
    /// properties it is in hundredths of a percent.
    /// </summary>
    public int? value;
    public int? max;
    public bool isPercentage;

    public EquipProperty(string name, int? value, int? max = null, bool isPercentage = false)
    {
        this.name = name;
        this.value = value;
        this.max = max;
        this.isPercentage = isPercentage;
    }

    public EquipProperty(string name, int? value, bool isPercentage)
    {
        this.name = name;
        this.value = value;
        this.max = null;
        this.isPercentage = isPercentage;
    }

    /// <summary>
    /// 获取查找的属性，返回null表示没找到
    /// </summary>
    /// <param name="list"></param>
    /// <param name="name"></param>
    /// <returns></returns>
    public static EquipProperty FindPropFromListByName(List<EquipProperty> list, string name)
    {
        // Returns the first entry whose name matches by string.CompareTo, or null when the list
        // has no match.
        foreach (var e in list)
        {
            if (e.name.CompareTo(name) == 0)
                return e;
        }
        return null;
    }

    /// <summary>
    /// 按2字符装备属性名格式化
    /// </summary>
    /// <param name="str"></param>
    /// <returns></returns>
    public static string NameFormater(string str)
    {
        // The inserts widen short names: "AB" becomes "A", two full-width spaces, "B"; "ABC"
        // becomes "AB  C" and then "A  B  C"; other lengths stay unchanged.
        System.Text.StringBuilder sb = new System.Text.StringBuilder(str);
        switch (str.Length)
        {
            case 2:
                sb.Insert(1, "　　");
                break;
            case 3:
                // The later index is filled first so the insert at index 1 does not move the
                // position where the second gap goes.
                sb.Insert(2, "  ");
                sb.Insert(1, "  ");
                break;
            default: break;
        }
        return sb.ToString();
    }

    public override string ToString()
    {
        // The name is always padded here; the overloads below let the caller choose.
        string name = EquipProperty.NameFormater(this.name);
        if (this.max == null)
            return this.isPercentage ? String.Format("{0}：{1}%", name, this.value / 100.0f) : String.Format("{0}：{1}", name, this.value);
        else return this.isPercentage ? String.Format("{0}：{1}%-{2}%", name, this.value / 100.0f, this.max / 100.0f) : String.Format("{0}：{1}-{2}", name, this.value, this.max);
    }

    public string ToString(bool format)
    {
        string name = format ? NameFormater(this.name) : this.name;
        if (this.max == null)
            return this.isPercentage ? String.Format("{0}：{1}%", name, this.value.Value / 100.0f) : String.Format("{0}：{1}", name, this.value);
        else return this.isPercentage ? String.Format("{0}：{1}%-{2}%", name, this.value / 100.0f, this.max / 100.0f) : String.Format("{0}：{1}-{2}", name, this.value, this.max);
    }

    /// <summary>
    /// 调整颜色
    /// </summary>
    /// <param name="nameColorCode"></param>
    /// <param name="valueColorCode"></param>
    /// <returns></returns>
    public string ToString(string nameColorCode, string valueColorCode, bool format = true)
    {
        string name = format ? NameFormater(this.name) : this.name;
        // Wraps the name and the value in NGUI colour tags, each closed by "[-]", so the label can
        // colour them separately.
        if (this.max == null)
            return this.isPercentage ? String.Format("[{0}]{1}：[-][{2}]{3}%[-]", nameColorCode, name, valueColorCode, this.value.Value / 100.0f) : String.Format("[{0}]{1}：[-][{2}]{3}[-]", nameColorCode, name, valueColorCode, this.value);
        else return this.isPercentage ? String.Format("[{0}]{1}：[-][{2}]{3}%-{4}%[-]", nameColorCode, name, valueColorCode, this.value / 100.0f, this.max / 100.0f) : String.Format("[{0}]{1}：[-][{2}]{3}-{4}[-]", nameColorCode, name, valueColorCode, this.value, this.max);
    }

    /// <summary>
    /// Equals and GetHashCode stay reference-based, unlike the == operator below.
    /// </summary>
    public override bool Equals(object obj)
    {
        return base.Equals(obj);
    }

    public override int GetHashCode()
    {
        return base.GetHashCode();
    }

    public static bool operator ==(EquipProperty a, EquipProperty b)
    {
        // When either side is null the result is true only if both are null; otherwise just max
        // and value are compared (null counted as 0), so names are ignored.
        if (object.Equals(a, null) || object.Equals(b, null)) return object.Equals(a, b);
        return a.tMax == b.tMax && a.tValue == b.tValue;
    }

    public static bool operator !=(EquipProperty a, EquipProperty b)
    {
        if (object.Equals(a, null) || object.Equals(b, null)) return !object.Equals(a, b);
        return a.tMax != b.tMax || a.tValue != b.tValue;
    }

    public static bool operator >(EquipProperty a, EquipProperty b)
    {
        EquipProperty _a = a;
        EquipProperty _b = b;
        if (object.Equals(a, null))
        {
            // A null operand is treated as a property with value 0 and max 0.
            _a = new EquipProperty(string.Empty, 0, 0);
        }
        if (object.Equals(b, null))
        {
            _b = new EquipProperty(string.Empty, 0, 0);
        }
        // Max decides first and value breaks ties: max 10/value 1 is greater than max 9/value 100.
        return _a.tMax > _b.tMax || (_a.tMax == _b.tMax && _a.tValue > _b.tValue);
    }

    public static bool operator <(EquipProperty a, EquipProperty b)
    {
        EquipProperty _a = a;
        EquipProperty _b = b;
        if (object.Equals(a, null))
        {
            _a = new EquipProperty(string.Empty, 0, 0);
        }
        if (object.Equals(b, null))
        {
            _b = new EquipProperty(string.Empty, 0, 0);
        }
        return _a.tMax < _b.tMax || (_a.tMax == _b.tMax && _a.tValue < _b.tValue);
    }

    public static bool operator >=(EquipProperty a, EquipProperty b)
    {
        EquipProperty _a = a;
        EquipProperty _b = b;
        if (object.Equals(a, null))
        {
            _a = new EquipProperty(string.Empty, 0, 0);
        }
        if (object.Equals(b, null))
        {
            _b = new EquipProperty(string.Empty, 0, 0);
        }
        return (_a > _b || _a == _b);
    }

    public static bool operator <=(EquipProperty a, EquipProperty b)
    {
        EquipProperty _a = a;
        EquipProperty _b = b;
        if (object.Equals(a, null))
        {
            _a = new EquipProperty(string.Empty, 0, 0);
        }
        if (object.Equals(b, null))
        {
            _b = new EquipProperty(string.Empty, 0, 0);
        }
        return (_a < _b || _a == _b);
    }

    /// <summary>
    /// Null-safe views of max and value used by the comparison operators, where a missing number
    /// counts as 0.
    /// </summary>
    private int tMax { get { return this.max == null ? 0 : this.max.Value; } }

    private int tValue { get { return this.value == null ? 0 : this.value.Value; } }
}
