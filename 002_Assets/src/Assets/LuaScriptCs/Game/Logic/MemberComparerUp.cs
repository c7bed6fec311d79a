/*
 * Orders MemberType values in ascending order of the field chosen at construction, using each
 * field's own CompareTo; Name also covers any value without a case of its own. Zuijin is a string,
 * so it orders as text, not as a number.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MemberComparerUp  : IComparer<MemberType>
{
    public enum ComparerType
    {
        Name,
        Level,
        Gongxian,
        Zhiwei,
        Zuijin
    }

    ComparerType type;

    public MemberComparerUp(ComparerType type)
    {
        this.type = type;
    }

    public int Compare(MemberType x, MemberType y)
    {
        switch (type)
        {
            case ComparerType.Level:
                return x.Level.CompareTo(y.Level);
            case ComparerType.Gongxian:
                return x.Gongxian.CompareTo(y.Gongxian);
            case ComparerType.Zhiwei:
                return x.Zhiwei.CompareTo(y.Zhiwei);
            case ComparerType.Zuijin:
                return x.Zuijin.CompareTo(y.Zuijin);
            default:
                return x.Name.CompareTo(y.Name);
        }
    }
}
