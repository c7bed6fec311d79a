/*
 * Supports the item tip with lookups and text layout that keep no state between calls.
 * TipStringNeedHander spreads an underscore-separated requirement string over two labels.
 * CheckRoleId and GetItemDef turn the category of a type ID (typeId / 10000) into the negative bag
 * position where the matching worn item sits, then search the character's items. GetItemDef also
 * returns the worn item's description for the comparison panel. Categories 5 and 6 each have two
 * positions, and SetRingAndGlove chooses between them.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class ItemTipPanelHelper {

    public ItemTipPanelHelper() {
        
    }

    /// <summary>
    /// Splits on '_', dropping empty parts, and lays out up to four parts. One part goes to the
    /// normal label only. Two parts go one to each label. Three put the first two in the normal
    /// label, separated by a blank line, and the third in the other. Four put two in each label.
    /// For example, "A_B_C" gives normal "A\n\nB" and other "C". With more than four parts, both
    /// labels stay empty. labels[1] is cloned from labels[0] when the list has only one label.
    /// </summary>
    public TipsItem TipStringNeedHander(TipsItem tipsItem, string param, List<UILabel> labels) {
        string[] tempArr = param.Split(new char[1] { '_' }, System.StringSplitOptions.RemoveEmptyEntries);
        UILabel normalLabel = null;
        UILabel otherLabel = null;

        if( labels.Count > 1 )
        {
            normalLabel = labels[0];
            otherLabel = labels[1];
        }
        else {
            normalLabel = labels[0];
            otherLabel = GameObject.Instantiate(normalLabel.gameObject).GetComponent<UILabel>();//克隆
            otherLabel.gameObject.transform.parent = normalLabel.gameObject.transform.parent;
            otherLabel.gameObject.transform.localScale = Vector3.one;
            labels.Add(otherLabel);
        }

        normalLabel.text = string.Empty;
        otherLabel.text = string.Empty;

        switch(tempArr.Length) {
            case 1:
                normalLabel.text = tempArr[0];
                break;
            case 2:
                normalLabel.text = tempArr[0];
                otherLabel.text = tempArr[1];
                break;
            case 3:
                normalLabel.text = tempArr[0] + "\n\n" + tempArr[1];
                otherLabel.text = tempArr[2];
                break;
            case 4:
                normalLabel.text = tempArr[0] + "\n\n" + tempArr[1];
                otherLabel.text = tempArr[2] + "\n\n" + tempArr[3];
                break;
        }

        tipsItem.mDesp = normalLabel;
        tipsItem.mDesp1 = otherLabel;

        tipsItem.mDesp.fontSize = 22;
        tipsItem.mDesp1.fontSize = 22;

        return tipsItem;
    }

    /// <summary>
    /// 检查武将是否穿在身上
    /// </summary>
    /// <returns>返回typeId</returns>
    public int CheckRoleId(int typeId, int keyPos) {
        // With category = typeId / 10000 (so 31005 gives 3), category 5 maps to position -10 or
        // -11 depending on whether keyPos is 0. Category 6 maps to -12 or -13. Other checked
        // categories map to -(category * 2) for keyPos 0 (so 3 gives -6) and to no position
        // otherwise. The method returns the type ID of the first item at that position, or 0 when
        // there is none.
        int pos = 0;
        int tid = 0;

        int parentType = typeId / 10000;
        if( CheckEquip( parentType ) || CheckSpiritEquip( parentType ) || CheckMountEquip( parentType ) )//判断装备类型
        {
            if (parentType == 5)//戒指
            {
                pos = keyPos == 0 ? -10 : -11;
            }
            else if (parentType == 6)
            {
                pos = keyPos == 0 ? -12 : -13;
            }
            else
            {
                pos = keyPos == 0 ? -(parentType * 2) : 0;
            }
        }
        
        if(pos == 0) {
            return tid;
        }

        lock(Global.mInterClient.mMainCharacter.mItems) {
            foreach(var element in Global.mInterClient.mMainCharacter.mItems.Values) {
                InterItem item = (InterItem)element;
                if(item.mPosition == pos) {
                    tid = item.mTypeID;
                    break;
                }
            }
        }

        return tid;
    }

    public InterItemDef GetItemDef(int typeId, int keyPos, out InterItem item) {
        // Returns the description of the item worn at the position matching typeId and hands that
        // item out through item. It returns null when typeId is neither equipment nor magic
        // equipment, when the category has no position, when keyPos isn't 0 (for categories other
        // than 5 and 6), or when nothing is worn there. This category list is separate from
        // CheckRoleId's and also covers 70–73 and 80–85.
        InterItemDef itemDef;
        int pos = 0;
        item = null;
        
        if(!InterItemDef.IsEquipment(typeId) && !InterItemDef.IsMagicEquipment(typeId)) return null;

        // Categories 5 and 6 ignore keyPos and hand their two positions to SetRingAndGlove.
        if(typeId / 10000 == 5) {
            itemDef = SetRingAndGlove(-10, -11, out item);
            return itemDef;
        }
        else if(typeId / 10000 == 6) {
            itemDef = SetRingAndGlove(-12, -13, out item);
            return itemDef;
        }

        switch( typeId / 10000 )
        {
            case 2:
            case 3:
            case 4:
            case 7:
            case 8:
            case 9:
            case 10:
            case 11:
            case 12:
            case 15:
            case 16:
            case 17:
            case 18:
            case 19:
            case 20:
            case 21:
            case 22:
            case 31:
            case 42:
            case 43:
            case 61:
            case 62:
            case 63:
            case 64:
            case 70:
            case 71:
            case 72:
            case 73:
            case 80:
            case 81:
            case 82:
            case 83:
            case 84:
            case 85:
                // For example, typeId 31005 gives category 3 and, with keyPos 0, position -6.
                pos = keyPos == 0 ? -(typeId / 10000 * 2) : 0;
                break;
            case 5:
                break;
            case 6:
                break;

        }

        if(pos == 0) {
            return null;
        }

        lock(Global.mInterClient.mMainCharacter.mItems) {
            foreach(var element in Global.mInterClient.mMainCharacter.mItems.Values) {
                item = (InterItem)element;
                if(item.mPosition == pos) {
                    lock(Global.mInterClient.mItemDesp2) {
                        itemDef = Global.mInterClient.mItemDesp2[item.mTypeID];
                        return itemDef;
                    }
                }
            }
        }
        return null;
    }

    #region <<Private>>
    /// <summary>
    /// Finds the items worn at pos1 and pos2. If only one is worn, that one is returned. If both
    /// are worn, mJob decides: 100 picks the lower mDCMax, 101 the lower mMCMax and 102 the lower
    /// mSCMax; ties and any other job take pos1. For example, job 100 with mDCMax 30 at pos1 and 20
    /// at pos2 returns the pos2 item. If neither is worn, both the result and item are null.
    /// </summary>
    InterItemDef SetRingAndGlove(int pos1, int pos2, out InterItem item) {
        InterItemDef tipsDef1 = null;
        InterItemDef tipsDef2 = null;
        InterItemDef itemDef;
        InterItem item1 = null;
        InterItem item2 = null;

        lock(Global.mInterClient.mMainCharacter.mItems) {
            foreach(var element in Global.mInterClient.mMainCharacter.mItems.Values) {
                item1 = (InterItem)element;
                if(item1.mPosition == pos1) {
                    lock(Global.mInterClient.mItemDesp2) {
                        tipsDef1 = Global.mInterClient.mItemDesp2[item1.mTypeID];
                        break;
                    }
                }
            }
            foreach(var element in Global.mInterClient.mMainCharacter.mItems.Values) {
                item2 = (InterItem)element;
                if(item2.mPosition == pos2) {
                    lock(Global.mInterClient.mItemDesp2) {
                        tipsDef2 = Global.mInterClient.mItemDesp2[item2.mTypeID];
                        break;
                    }
                }
            }

            if(tipsDef1 != null && tipsDef2 == null) {
                item = item1;
                return tipsDef1;
            }
            else if(tipsDef1 == null && tipsDef2 != null) {
                item = item2;
                return tipsDef2;
            }
            else if(tipsDef1 != null && tipsDef2 != null) {

               switch(Global.mInterClient.mMainCharacter.mJob) {
                    case 100:
                        if(tipsDef1.mDCMax > tipsDef2.mDCMax) {
                            itemDef = tipsDef2;
                            item = item2;
                        }
                        else {
                            itemDef = tipsDef1;
                            item = item1;
                        }
                        break;
                    case 101:
                        if(tipsDef1.mMCMax > tipsDef2.mMCMax) {
                            itemDef = tipsDef2;
                            item = item2;
                        }
                        else {
                            itemDef = tipsDef1;
                            item = item1;
                        }
                        break;
                    case 102:
                        if(tipsDef1.mSCMax > tipsDef2.mSCMax) {
                            itemDef = tipsDef2;
                            item = item2;
                        }
                        else {
                            itemDef = tipsDef1;
                            item = item1;
                        }
                        break;
                    default:
                        itemDef = tipsDef1;
                        item = item1;
                        break;
                }

                return itemDef;
            }
            else {
                item = null;
                return null;
            }
        }
    }

    /// <summary>
    /// Together with CheckSpiritEquip and CheckMountEquip, this decides which categories
    /// CheckRoleId maps to a worn position: 2–12, 31, 42, 43, 15–22 and 61–64.
    /// </summary>
    bool CheckEquip(int pos) {
        if(2 <= pos && pos <= 12) {
            return true;
        }
        if( pos == 31 )
        {
            return true;
        }
        if(pos == 42 || pos == 43)
        {
            return true;
        }
        return false;
    }

    bool CheckSpiritEquip(int pos) {
        if(15 <= pos && pos <= 22) {
            return true;
        }

        return false;
    }

    bool CheckMountEquip(int pos) {
        if(61 <= pos && pos <= 64) {
            return true;
        }

        return false;
    }
    #endregion
}
