/*
 * Orders MemberType values in descending order of the field chosen at construction, by swapping
 * the operands of CompareTo; Name also covers any value without a case of its own. Example: for
 * Levels 20 and 10, the call computes 10.CompareTo(20), which is negative, so the level-20 member
 * sorts first.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using System;

public class MemberComparerDown  : IComparer<MemberType>
{
    public enum ComparerType
    {
        Name ,
        Level ,
        Gongxian,
        Zhiwei,
        Zuijin
    }

    ComparerType type;

    public MemberComparerDown(ComparerType type)
    {
        this.type = type;
    }

    public int Compare(MemberType x, MemberType y)
    {
        switch (type)
        {
            case ComparerType.Level:
                return y.Level.CompareTo(x.Level);
            case ComparerType.Gongxian:
                return y.Gongxian.CompareTo(x.Gongxian);
            case ComparerType.Zhiwei:
                return y.Zhiwei.CompareTo(x.Zhiwei);
            case ComparerType.Zuijin:
                return y.Zuijin.CompareTo(x.Zuijin);
            default:
                return y.Name.CompareTo(x.Name);
        }
    }
}
