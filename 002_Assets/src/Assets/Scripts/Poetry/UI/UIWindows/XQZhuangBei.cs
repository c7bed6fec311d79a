/*
 * Shows one equipment-bar entry in the gem inlay panel. Init stores an EquipBarGemInfo and uses
 * the digits of mPosID from index 3 on as the key into two fixed tables, one for the slot icon and
 * one for the label. The getters expose the bar id, a derived equipment position and the type and
 * level of holes 0 to 3. A click forwards this entry to the XiangQian panel set through SetPanel.
 */
using UnityEngine;
using System.Collections.Generic;
using InterMsg;
using ProtoBuf;
public class XQZhuangBei : MonoBehaviour
{
    public UISprite spriteEquipBarType;
    public UILabel labelEquipBarName;

    private XiangQian panel;
    private Dictionary<string, string> equipTypeSpriteDic;
    private Dictionary<string, string> equipTypeNameDic;

    private EquipBarGemInfo info;
    public XQZhuangBei()
    {
        // Both tables use the same two-digit slot keys; a key missing from them makes the lookups
        // in Init throw KeyNotFoundException.
        Dictionary<string, string> dictionary = new Dictionary<string, string>();
        dictionary.Add("04", "wuqi");
        dictionary.Add("08", "toukui");
        dictionary.Add("06", "yifu");
        dictionary.Add("18", "yaodai");
        dictionary.Add("20", "xiezi");
        dictionary.Add("12", "huwan");
        dictionary.Add("13", "huwan");
        dictionary.Add("14", "xianglian");
        dictionary.Add("22", "baoshi");
        dictionary.Add("10", "jiezhi");
        dictionary.Add("11", "jiezhi");
        this.equipTypeSpriteDic = dictionary;
        dictionary = new Dictionary<string, string>();
        dictionary.Add("04", "武器·装备栏");
        dictionary.Add("08", "头盔·装备栏");
        dictionary.Add("06", "衣服·装备栏");
        dictionary.Add("18", "腰带·装备栏");
        dictionary.Add("20", "鞋子·装备栏");
        dictionary.Add("12", "护腕(左)·装备栏");
        dictionary.Add("13", "护腕(右)·装备栏");
        dictionary.Add("14", "项链·装备栏");
        dictionary.Add("22", "宝石·装备栏");
        dictionary.Add("10", "戒指(左)·装备栏");
        dictionary.Add("11", "戒指(右)·装备栏");
        this.equipTypeNameDic = dictionary;
    }

    public EquipBarGemInfo GetInfo()
    {
        return info;
    }

    public int GetBarID()
    {
        return info.mPosID;
    }

    public int GetEquipPosition()
    {
        // Negates the last two digits of the bar id: for example, mPosID 10004 gives -4.
        return (info.mPosID % 100) * -1;
    }

    public int GetHoleType(int holeIndex)
    {
        switch (holeIndex)
        {
            case 0:
                // Hole types are stored 1-based and returned 0-based; an index outside 0 to 3
                // returns 0, the same as type 1.
                return info.mHoldType1 - 1;
            case 1:
                return info.mHoldType2 - 1;
            case 2:
                return info.mHoldType3 - 1;
            case 3:
                return info.mHoldType4 - 1;
            default:
                return 0;
        }
    }

    public int GetHoleLevel(int holeIndex)
    {
        switch (holeIndex)
        {
            case 0:
                return info.mHoldLevel1;
            case 1:
                return info.mHoldLevel2;
            case 2:
                return info.mHoldLevel3;
            case 3:
                return info.mHoldLevel4;
            default:
                return 0;
        }
    }

    public void SetPanel(XiangQian panel)
    {
        this.panel = panel;
    }

    public void Init(EquipBarGemInfo info)
    {
        this.info = info;
        // Substring(3) needs an id of at least three digits; 10004 yields the key "04".
        string key = info.mPosID.ToString().Substring(3);
        spriteEquipBarType.spriteName = equipTypeSpriteDic[key];
        labelEquipBarName.text = equipTypeNameDic[key];
    }


    public void EquipClick()
    {
        // SetPanel must have been called first, because panel is not assigned anywhere else.
        panel.SelectEquipBar(this);
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
