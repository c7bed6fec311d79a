/*
 * Shows a popup of the gems that fit one inlay hole. Init stores the hole and its type and places
 * the popup; FindFitGem then counts matching bag gems by type, and sortGems turns the counts into
 * a list. GenerateGems clones the origin template into a grid of four columns, sizes the
 * background, and animates the popup open. Each fill reads the field the step before it set, so
 * the three calls must run in this order. Picking a gem lowers its count, passes it to the
 * XiangQian panel and closes the popup, which destroys every clone except the template.
 */
using UnityEngine;
using System.Collections.Generic;
using DG.Tweening;

public class GemsPopup : MonoBehaviour
{

    public XiangQian XiangQianPanel;

    private BSXQHole BSXQGem;

    private int type;

    public GemToBeSeclect origin;
    public UIScrollView gemParent;

    public UISprite BG;
    public UISprite BGBorder;
    Dictionary<int, int> GemsTypeAndNum;

    private List<ItemPair> itemPairs;

    public void Init(BSXQHole targetHole, float x, float y, bool flipX, bool flipY)
    {
        BSXQGem = targetHole;
        type = targetHole.type;

        gameObject.SetActive(true);
        transform.localPosition = new Vector3(x, y, 0);

        FindFitGem();
        sortGems();
        GenerateGems(flipX, flipY);
    }

    void GenerateGems(bool flipX, bool flipY)
    {
        int num = itemPairs.Count;
        if (num == 0)
        {
            // With no fitting gem the popup closes and shows a tip chosen by hole type; type 100
            // and any other unlisted type get the general tip.
            ClosePopup();
            string tip = string.Empty;
            switch (type)
            {
                case 0:
                    tip = "您没有合适的紫色血魔宝石！"; break;
                case 1:
                    tip = "您没有合适的橙红色物防宝石！"; break;
                case 2:
                    tip = "您没有合适的绿色魔防宝石！"; break;
                case 3:
                    tip = "您没有合适的红色物攻宝石！"; break;
                case 4:
                    tip = "您没有合适的蓝色魔攻宝石！"; break;
                case 5:
                    tip = "您没有合适的黄色道攻宝石！"; break;
                default:
                    tip = "您没有与本装备基础属性相符的宝石！"; break;
            }
            Global.Alert(tip);
            return;
        }

        // Up to four gems fit one row, for example 3 gems give a 330 × 110 background; five to
        // eight gems use two full rows; more than eight turn on scrolling with a slightly wider
        // background.
        if (num <= 4)
        {
            BG.width = 110 * num;
            BG.height = 110;
            gemParent.verticalScrollBar.gameObject.SetActive(false);
            gemParent.enabled = false;
        }
        else if (num <= 8)
        {
            BG.width = 440;
            BG.height = 220;
            gemParent.verticalScrollBar.gameObject.SetActive(false);
            gemParent.enabled = false;
        }
        else
        {
            BG.width = 455;
            BG.height = 220;
            gemParent.verticalScrollBar.gameObject.SetActive(true);
            gemParent.enabled = true;
            gemParent.Press(true);
        }

        for (int i = 0; i < num; ++i)
        {
            GenerateOneGem(itemPairs[i], i);
        }
        // With a flip, the target position moves left by the width or up by the height, so the
        // popup opens toward the other side. It grows from 0.1 scale to full while moving, over
        // 0.3 seconds.
        Vector3 destVector = transform.localPosition;
        if (flipX)
            destVector.x -= BG.width;

        if (flipY)
            destVector.y += BG.height;

        destVector = new Vector3(destVector.x, destVector.y, destVector.z); ;
        BGBorder.UpdateAnchors();
        TweenPosition.Begin(gameObject, 0.3f, destVector);
        transform.localScale = new Vector3(0.1f, 0.1f, 0.1f);
        TweenScale.Begin(gameObject, 0.3f, Vector3.one);
    }

    void sortGems()
    {
        itemPairs = new List<ItemPair>();
        foreach (KeyValuePair<int, int> pair in GemsTypeAndNum)
        {
            itemPairs.Add(new ItemPair(pair.Key, pair.Value));
        }
        // ItemPair sorts in descending type id, so the highest id comes first.
        itemPairs.Sort();
    }

    void FindFitGem()
    {
        GemsTypeAndNum = new Dictionary<int, int>();
        foreach (InterMsg.InterItem gem in Global.mInterClient.mMainCharacter.mItems.Values)
        {
            // Null entries are skipped, and stack sizes (mZipNum) of the same type are summed.
            if (gem == null) continue;
            if (IsFit(gem))
            {
                if (GemsTypeAndNum.ContainsKey(gem.mTypeID))
                {
                    GemsTypeAndNum[gem.mTypeID] += gem.mZipNum;
                }
                else
                {
                    GemsTypeAndNum.Add(gem.mTypeID, gem.mZipNum);
                }
            }
        }
        MinusUsedGems();
    }

    bool IsFit(InterMsg.InterItem gem)
    {
        if (!EquipUtil.IsItemInBag(gem))
        {
            return false;
        }

        // Only gem stones in the bag with a nonzero subtype are offered.
        if (!InterMsg.InterItemDef.IsGemStone(gem.mTypeID) || gem.mSubType == 0)
        {
            return false;
        }

        if (type == 100)
        { // 四级孔
            return true;
        }

        // Otherwise subtype minus 100 must equal the hole type; for example, subtype 103 fits type
        // 3.
        if (gem.mSubType - 100 == type)
        { // 与一级孔类型相符
            return true;
        }

        return false;
    }

    public void SelectGem(int GemTypeID)
    {
        // Picking the gem already in the hole only closes the popup.
        if (GemTypeID == BSXQGem.gemID)
        {
            ClosePopup();
            return;
        }
     
        // The local count drops by one before the hole index and gem go to the panel; the popup
        // closes in every case.
        if (GemsTypeAndNum[GemTypeID] > 0)
        { 
            GemsTypeAndNum[GemTypeID] -= 1; 
            XiangQianPanel.SelectGemToHole(BSXQGem.HoleIndex, GemTypeID); 
        }
        ClosePopup(); 
    }

    public void ClosePopup()
    {
        gemParent.verticalScrollBar.value = 0;
        gameObject.SetActive(false);
        // Every child is destroyed except the origin template, so the next GenerateGems can clone
        // it again.
        foreach (Transform child in gemParent.transform)
        {
            if (child.gameObject.GetInstanceID() != origin.gameObject.GetInstanceID())
                Destroy(child.gameObject);
        }
    }

    void GenerateOneGem(ItemPair itemPair, int i)
    {
        // Four cells per row at 110 units each: i = 5 gives lineNo 1 and rowNo 1, placed at (110,
        // -110).
        int lineNo = i / 4; // 行号
        int rowNo = i - lineNo * 4; //列号

        GameObject oneGem = NGUITools.AddChild(gemParent.gameObject, origin.gameObject) as GameObject;
        oneGem.GetComponent<GemToBeSeclect>().Init(BSXQGem.HoleIndex, itemPair.typeID, itemPair.num);
        oneGem.transform.localPosition = new Vector3(rowNo * 110, -lineNo * 110, 0);
        oneGem.SetActive(true);
    }

    private class ItemPair : System.IComparable
    {
        public int typeID;
        public int num;
        public ItemPair(int itemTypeID, int num)
        {
            this.typeID = itemTypeID;
            this.num = num;
        }

        int System.IComparable.CompareTo(object obj)
        {
            // Returns the other pair's id minus this one, which puts higher ids first.
            return (obj as ItemPair).typeID - this.typeID;
        }
    }

    /// <summary>
    /// Subtracts one for each of the first four InlayTask entries found among the counts, so gems
    /// already assigned to holes are not offered again.
    /// </summary>
    void MinusUsedGems()
    {
        int num = 0;
        for (int i = 0; i < 4; ++i)
        {
            num = XiangQianPanel.InlayTask[i];
            if (GemsTypeAndNum.ContainsKey(num))
            {
                GemsTypeAndNum[num] -= 1;
            }
        }
    }
}
