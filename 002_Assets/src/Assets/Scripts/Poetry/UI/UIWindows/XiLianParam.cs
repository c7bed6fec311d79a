/*
 * Shows one wash attribute row for an item. SetParam reads one of the item's four wash value and
 * flag pairs by index, splits the flag into an attribute name (flag / 100) and a star level (flag
 * % 100), and shows the value and a colour-coded star level. Lock_Click toggles the lock and
 * reports it through EquipPrayerUpgrade with a signed slot number.
 */
using UnityEngine;
using InterMsg;
using ProtoBuf;
public class XiLianParam : MonoBehaviour
{
    public UILabel mTypeLabel;
    public UILabel mPointLabel;
    public UILabel mStarLabel;
    public string mType = string.Empty;
    public GameObject Gou;
    public bool isLocked;
    public int mIndex;
    //属性星级
    public int mLevel;
    //属性值
    public int mAddPoint;


    private InterItem mItem;


    public void SetParam(int index, InterItem item, bool resetlock)
    {

        mIndex = index;
        mItem = item;
        // Resetting the lock sends no message, and it happens even when the item is null.
        if (resetlock)
        {
            LockAble(false);
        }

        // Returns before ClearParam, so with a null item the labels and fields keep whatever the
        // row showed before.
        if (mItem == null)
        {
            Debug.Log("InterItem = null");
            return;
        }
        ClearParam();
        int addvalue = 0;
        int flag = 0;
        switch (mIndex)
        {
            case 0:
                addvalue = item.mWashPrayAdd1;
                flag = item.mWashPrayflags1;
                break;
            case 1:
                addvalue = item.mWashPrayAdd2;
                flag = item.mWashPrayflags2;
                break;
            case 2:
                addvalue = item.mWashPrayAdd3;
                flag = item.mWashPrayflags3;
                break;
            case 3:
                addvalue = item.mWashPrayAdd4;
                flag = item.mWashPrayflags4;
                break;
            default:
                Debug.Log("XILIAN_TypeError");
                return;
        }

        if (addvalue > 0)//如果添加值大于0，取出属性类型
        {
            // A flag of 705 maps to case 7, the health attribute, with star level 5, which is
            // coloured blue below.
            switch (flag / 100)
            {
                case 1:
                    mType = "最小物攻";
                    break;
                case 2:
                    mType = "最大物攻";
                    break;
                case 3:
                    mType = "最小魔攻";
                    break;
                case 4:
                    mType = "最大魔攻";
                    break;
                case 5:
                    mType = "最小道攻";
                    break;
                case 6:
                    mType = "最大道攻";
                    break;
                case 7:
                    mType = "血量";
                    break;
                case 8:
                    mType = "最小物理防御";
                    break;
                case 9:
                    mType = "最大物理防御";
                    break;
                case 10:
                    mType = "最小魔法防御";
                    break;
                case 11:
                    mType = "最大魔法防御";
                    break;
                case 12:
                    mType = "暴击";
                    break;
                default:
                    // An unknown category still records the level and the added value, so the row
                    // shows this "no attribute" text next to a value.
                    mType = "当前无洗炼属性";
                    break;
            }
            mLevel = flag % 100;
            mAddPoint = addvalue;
        }
        // If the slot has no added value, the placeholder text set by ClearParam stays on screen.
        if (this.mAddPoint > 0)
        {
            this.mTypeLabel.text = this.mType;
            this.mPointLabel.text = "+ " + this.mAddPoint.ToString();


            string _color_ = string.Empty;
            // Levels 4-5 are blue, 6-7 purple, 8-9 orange and 10 red; anything else, 0 included,
            // is white, and "[-]" closes the NGUI colour tag.
            switch (this.mLevel)
            {
                case 4:
                case 5:
                    _color_ = "[00b1ff]";//蓝色
                    break;
                case 6:
                case 7:
                    _color_ = "[f100ff]";//紫色
                    break;
                case 8:
                case 9:
                    _color_ = "[ff8400]";//橙色
                    break;
                case 10:
                    _color_ = "[ff0000]";//红色
                    break;
                default:
                    _color_ = "[ffffff]";//白色
                    break;
            }

            this.mStarLabel.text = _color_ + mLevel.ToString() + "[-]";
        }
    }

    public void Lock_Click()
    {
        // Unlocking is always allowed, but locking requires the row to hold a washed value.
        if (isLocked)
        {
            LockAble(false, true);
        }
        else if (this.mAddPoint > 0)
        {
            LockAble(true, true);
        }
        else
            Global.Alert("先洗炼才能锁定！");
    }

    /// <summary>
    /// 锁定
    /// </summary>
    /// <param name="islock"></param>
    /// <param name="sendmsg"></param>
    private void LockAble(bool islock = false, bool sendmsg = false)
    {
        Gou.gameObject.SetActive(islock);
        isLocked = islock;
        if (sendmsg && mItem != null)
        {
            // The slot number is 1-based and negated for unlock: unlocking index 2 sends -3, and
            // locking it sends 3.
            int lockValue = mIndex + 1;
            if (!islock)
            {
                lockValue = -lockValue;
            }
            Global.mInterClient.EquipPrayerUpgrade(mItem.mPosition, lockValue);
        }
    }

    private void ClearParam()
    {
        mType = string.Empty;
        mLevel = 0;
        mAddPoint = 0;
        mTypeLabel.text = "当前无洗炼属性";
        mPointLabel.text = "/";
        mStarLabel.text = "0";
    }
    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
}
