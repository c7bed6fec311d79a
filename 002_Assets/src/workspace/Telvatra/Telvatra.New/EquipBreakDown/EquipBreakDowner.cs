/*
 * Decides whether an item type can be decomposed, meaning its definition has a non-empty
 * mDecomposeGet, and sends decompose requests. A single item is sent by position and type. A bulk
 * request for one bag area is sent as a string of '0'/'1' flags, one per slot. bigPosition 0 to 3
 * maps to a position offset of 0, 1000, 2000 or 3000, and mPosition minus that offset gives the
 * flag index. Example: bigPosition 1, allCount 5 and items at 1002 and 1004 give "00101".
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;

public class EquipBreakDowner
{
    public static bool CheckCanBreakDown(InterItem it)
    {
        return CheckCanBreakDown(it.mTypeID);
    }


    public static bool CheckCanBreakDown(int typeID)
    {
        InterItemDef itemDef = Global.mInterClient.mItemDesp2 [typeID];
        String buffer = itemDef.mDecomposeGet;

        if (String.IsNullOrEmpty(buffer))
        {
            return false;
        }

        return true;
    }

    public
    void BreakDown(InterItem it)
    {
        Global.mInterClient.DecomposeEquip(it.mPosition, it.mTypeID);
    }

    public
    void BreakDown(int bigPosition, int allCount, List<InterItem> selectedItList)
    {
        // Every flag starts as '0'. Each computed index must be below allCount, or the assignment
        // throws IndexOutOfRangeException.
        char[] chars = MakeCharArray(allCount);

        foreach (InterItem it in selectedItList)
        {
            int position = GetBreakDownPostion(bigPosition, it);
            chars[position] = '1';
        }


        BreakDownImpl(bigPosition, chars);
    }

    private void BreakDownImpl(int bigPosition, char[] chars)
    {
        String str = new String(chars);

        Global.mInterClient.OneKeyDecomposeEquip(bigPosition, str);
    }

    private char[] MakeCharArray(int count)
    {
        char[] chars = new char[count];

        for (int i = 0; i < chars.Length; i++)
        {
            chars[i] = '0';

        }

        return chars;
    }

    private int GetBreakDownPostion(int bigPosition, InterItem it)
    {
        // Any bigPosition outside 0 to 3 keeps an offset of 0.
        int start = 0;

        switch (bigPosition)
        {

            case 0:
                start = 0;
                break;
            case 1:
                start = 1000;
                break;
            case 2:
                start = 2000;
                break;
            case 3:
                start = 3000;
                break;
        }

        return it.mPosition - start;
    }
}
