/*
 * One row in a DropDownMenu: for an item ID it shows the item's quality-coloured name, its icon
 * and a count of full batches. SetSubMenuParam stores the ID and owner and picks the batch size
 * from ID ranges. It then counts the player's items of type mID - 1 and reports the result to the
 * owner as AddNum. FreshIcon fills in the name and icon once the item description is cached,
 * polling every 0.5 seconds until it is.
 */
using ZalvaNo;
using System.Collections;
using UnityEngine;

public class DropDownSubMenu : MonoBehaviour
{
    public UITexture mLittleIcon;
    public UILabel mSubMenuLabel;
    public int mID;
    public int mOutPutNum;
    private GameObject mTarget;
    /// <summary>
    /// Batch size used when no ID range in GetNeedNum matches, or when there is no client.
    /// </summary>
    private int mNeedNum = 4;

    public string mName = string.Empty;

    public void SetSubMenuParam(int id, GameObject target)
    {
        mID = id;
        mTarget = target;

        GetNeedNum();
        GetmNum();
    }

    IEnumerator FreshIcon(float waitCount = 0f)
    {
        yield return new WaitForSeconds(waitCount);
        if (gameObject == null)
            yield break;
        lock (Global.mInterClient.mItemDesp2)
        {
            // With no cached description, one is requested and the coroutine retries 0.5 seconds
            // later, repeating until the description arrives.
            if (!Global.mInterClient.mItemDesp2.ContainsKey(mID))
            {
                Global.mInterClient.GetItemDesp(mID, string.Empty);
                StartCoroutine(FreshIcon(0.5f));
            }
            else
            {
                string iconid = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mID].mIconID);
                int quality = Global.mInterClient.mItemDesp2[mID].mQuality;
                string color = "[ffffff]";
                // Qualities 1 to 5 map to fixed colour tags; anything else is white.
                switch (quality)
                {
                    case 1:
                        color = "[00b1ff]";
                        break;
                    case 2:
                        color = "[f100ff]";
                        break;
                    case 3:
                        color = "[fffa00]";
                        break;
                    case 4:
                        color = "[ff8400]";
                        break;
                    case 5:
                        color = "[ff0000]";
                        break;
                    default:
                        color = "[ffffff]";
                        break;
                }
                // The name keeps its colour tag; SetLabel appends the green count computed in
                // GetmNum.
                mName = color + Global.mInterClient.mItemDesp2[mID].mName + "[-]";

                SetLabel();

                string mUrl = "data/i/" + iconid + ".png";

                Global.netload.LoadData(mUrl, LoadDone);

                this.StopCoroutine(FreshIcon(0f));
            }
        }
    }

    void LoadDone(object retValue, object param)
    {
        byte[] texData = (byte[])retValue;

        if (texData != null)
        {
            Texture2D tex = Global.byte2texture(texData);

            // The icon changes only if the bytes decode; otherwise the previous texture stays.
            if (tex != null)
            {
                mLittleIcon.mainTexture = tex;
                tex = null;
            }
            texData = null;
        }
    }

    public void Click_Sub()
    {
        if (mTarget != null)
        {
            // The owner menu records this row and forwards the click upward.
            mTarget.SendMessage("mSub_Clicked", this, SendMessageOptions.DontRequireReceiver);
        }
    }

    public void IsShowIcon(bool show)
    {
        if (show)
        {
            // Coroutines cannot start on an inactive object, so inactive rows skip the refresh
            // until shown.
            if(gameObject.activeInHierarchy)
            StartCoroutine(FreshIcon());
        }
        else
        {
            this.StopCoroutine(FreshIcon());
        }
    }

    #region 内部处理
    void GetNeedNum()
    {
        if (Global.mInterClient != null)
        {
            // Ranges are checked in order, and 14000 itself falls in none. For example, ID 130102
            // uses the gem fusion count and 10850 the feather count.
            if (mID > 13000 && mID < 14000 || mID > 14000 && mID < 15000)
            {
                mNeedNum = Global.mInterClient.mUpStoneFusionNum;
            }
            else if (mID > 10845 && mID < 10900)
            {
                mNeedNum = Global.mInterClient.mFeatherFusionNum;
            }
            else if (mID >= 130000 && mID <= 139000)
            {
                mNeedNum = Global.mInterClient.mGemStoneFusionNum;
            }
        }
    }

    public void GetmNum()
    {
        // Integer division: holding 11 of type mID - 1 with a batch size of 4 gives 2.
        mOutPutNum = GetItemNum(mID - 1) / mNeedNum;
        if (gameObject.activeInHierarchy)
            StartCoroutine(FreshIcon());

        if (mTarget != null)
        {
            // Each call reports the full count again, so the owner's totals depend on FreshNum
            // zeroing them first.
            mTarget.SendMessage("AddNum", mOutPutNum, SendMessageOptions.DontRequireReceiver);
        }
    }

    private void SetLabel()
    {
        if (mOutPutNum > 0)
        {
            mSubMenuLabel.text = mName + " [00ff00](" + mOutPutNum + ")[-]";
        }
        else
        {
            mSubMenuLabel.text = mName;
        }
    }

    private int GetItemNum(int TypeID)
    {
        int Num = 0;
        if (Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
        {
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                // Only item keys 0 to 49 are scanned, and each match adds its mZipNum to the
                // total.
                for (int i = 0; i < 50; i++)
                {
                    if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(i))
                    {
                        InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[i];
                        if (item.mTypeID == TypeID)
                        {
                            Num += item.mZipNum;
                        }
                    }
                }
            }
        }
        return Num;
    }

    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }
    #endregion
}
