/*
 * Shows a gift-pack panel. Requestor sends a request code picked by the menu name and sets the
 * layout. RecieveMessage is subscribed to R_LIBAO only while the panel is enabled, and it rebuilds
 * the banner, the reward items and an optional countdown from an "itemname" string of the form
 * image#items#seconds. The banner comes from a bundled texture, then from a disk cache, and
 * otherwise is downloaded and written to that cache. Each reward item gets its definition and icon
 * asynchronously through GetItemTexture and LoadDone, and LQ claims the gift using the type from
 * the latest message.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using ZalvaNo;
using DG.Tweening;
using UnityEngine;

public class LiBaoController : CustomBehavior
{
    public string mType = string.Empty;
    public UIGrid mGrid;
    public UILabel mTimeCountLabel;
    public Transform BGTran;
    public Transform Item;
    public Transform mButton;
    public UITexture TopBG;
    public UITexture DownBG;
    public UISprite DaoJiShiSprite;
    public UISprite SelectedEffect;
    public ButtonEffect mEffect;
    public GameObject DaoJiShi;
    public GameObject ItemPrefab;
    public GameObject mSubMenu;
    public GameObject DownKuang;//套装奖励下面的框
    /// <summary>
    /// Frame index that SetSelectedEffect cycles through 1, 2, 3, 4 and back to 1, giving sprite
    /// names "0001" to "0004".
    /// </summary>
    int SelectedState = 1;
    int type;
    /// <summary>
    /// Holds the index of the last non-empty reward entry, not a count of entries, and Reposition
    /// bases its per-line count on it.
    /// </summary>
    private int mItemNum = 0;
    /// <summary>
    /// Remaining countdown seconds, parsed from the third '#' field and decremented once a second
    /// by StartCountTime.
    /// </summary>
    int TimeCount;
    /// <summary>
    /// NGUI color tags used to build the countdown text; StartCountTime closes each one with "[-]".
    /// </summary>
    string NumColor = "[00ff00]";
    string ChineseColor = "[fecb41]";

    void OnEnable()
    {
        mSubMenu.SetActive(false);
        // The listener exists only while the panel is enabled, so an R_LIBAO message that arrives
        // while the panel is hidden is not applied to it.
        MsgDispatch.AddListener((int)TagMidMsg.R_LIBAO, RecieveMessage);
    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)TagMidMsg.R_LIBAO, RecieveMessage);
    }
    void SetSelectedEffect()
    {
        SelectedState++;
        if (SelectedState > 4)
        {
            SelectedState = 1;
        }
        SelectedEffect.spriteName = "000" + SelectedState.ToString();
    }
    /// <summary>
    /// 请求显示菜单
    /// </summary>
    /// <param name="menu"></param>
    public override void Requestor(FullShieldWindowMsg menu)
    {
        // The menu name picks both the request code sent below and the layout in ChangeUIPos. A
        // name that matches no case sends nothing, and only DownBG being shown changes in the
        // layout.
        mType = menu.menu;
        switch (mType)
        {
            case "8元神兵":
                Global.mInterClient.IconTalk("LowPriceGift", string.Empty, "100");
                break;
            case "升级必备":
                Global.mInterClient.IconTalk("sjbb", string.Empty, "100");
                break;
            case "充值送神戒":
                Global.mInterClient.IconTalk("czssj", string.Empty, "100");
                break;
            case "神翼大礼包":
                Global.mInterClient.IconTalk("sylb", string.Empty, "100");
                break;
            case "坐骑大礼包":
                Global.mInterClient.IconTalk("zqlb", string.Empty, "100");
                break;
            case "宝石大礼包":
                Global.mInterClient.IconTalk("bslb", string.Empty, "100");
                break;
            case "元神大礼包":
                Global.mInterClient.IconTalk("yslb", string.Empty, "100");
                break;
            case "勋章大礼包":
                Global.mInterClient.IconTalk("xzlb", string.Empty, "100");
                break;
        }
        ChangeUIPos();
    }
    /// <summary>
    /// Removes every reward child under Item except the one named "Selected", which is kept across
    /// refreshes. Unity's Destroy takes effect at the end of the frame, so the old children still
    /// exist while the new ones are added.
    /// </summary>
    void ClearDate()
    {
        foreach (Transform i in Item.transform)
        {
            if (i.name != "Selected")
            {
                UnityEngine.Object.Destroy(i.gameObject);
            }
        }
    }
    void RecieveMessage(object msg)
    {
        ClearDate();
        // type is kept for LQ, so a later claim uses the type of the most recent message.
        Dictionary<object, object> data = (Dictionary<object, object>)msg;
        type = (int)data["type"];
        string str = (string)data["itemname"];
        // Without a '#', the message only clears the old items and stores type; it sets no banner,
        // items or countdown.
        if (str.Contains("#"))
        {
            string[] infos = str.Split('#');
            if (infos.Length <= 0)
            {
                return;
            }
            string texurePath = infos[0];//图片，如果是道具名 
            // The banner is looked up in this order: bundled texture, then the cached file under
            // APP_Path/cache/data/libao, then a download from MAINURL. DownLoadTexture saves the
            // download to the same cache path, so the next message for this image is served from
            // disk.
            if (!TryLoadLocalTexture(texurePath))
            {
                string savepath = Global.APP_Path + "/cache/data/libao/" + texurePath;
                if (System.IO.File.Exists(savepath))
                {
                    GetCacheTexture(savepath);
                }
                else
                {
                    string uri = InterSource.StaticData.MAINURL + "data/libao/" + texurePath;
                    StartCoroutine(DownLoadTexture(uri, savepath));
                }
            }
            if (infos.Length <= 1)
            {
                return;
            }
            string itemname = infos[1];
            // Appending a comma forces a split even for a single entry: "1001x2" becomes
            // ["1001x2", ""], the empty entry is skipped, and mItemNum ends at 0.
            if (!itemname.Contains(","))
                itemname += ",";
            string[] iteminfos = itemname.Split(',');
            mItemNum = 0;
            for (int i = 0; i < iteminfos.Length; i++)
            {
                if (string.IsNullOrEmpty(iteminfos[i]))
                {
                    continue;
                }
                mItemNum = i;
                GameObject gm = (GameObject)GameObject.Instantiate(ItemPrefab);
                gm.transform.parent = Item.transform;
                gm.transform.localScale = Vector3.one;
                gm.transform.localPosition = Vector3.zero;
                SevenDayItem item = gm.GetComponent<SevenDayItem>();
                item.init(gameObject, int.MaxValue);
                string id = iteminfos[i];
                string num = "1";

                // Each entry is an id, or an id, 'x' and a count: "1001x5" gives TypeID 1001 and
                // count "5", and without 'x' the count shown is "1".
                if (iteminfos[i].Contains("x"))
                {
                    id = iteminfos[i].Split('x')[0];
                    num = iteminfos[i].Split('x')[1];
                }
                // If the id does not parse, TryParse sets TypeID to 0, and GetItemTexture then
                // looks up 0.
                int.TryParse(id, out item.TypeID);
                item.Num.text = num;
                StartCoroutine(GetItemTexture(item));
            }
            // The grid is laid out 0.05 s later, after the objects ClearDate destroyed in this
            // frame are gone, so only the new items are arranged.
            Invoke("Reposition", 0.05f);
            if (infos.Length > 2)//倒计时
            {
                // The countdown is shown only when the third field parses to a positive number of
                // seconds; otherwise DaoJiShi is left as it was.
                if (int.TryParse(infos[2], out TimeCount))
                {
                    if (TimeCount > 0)
                    {
                        DaoJiShi.SetActive(true);
                        SetTimeLabel();
                    }
                }
            }
        }
    }
    bool TryLoadLocalTexture(string name)
    {
        if (!string.IsNullOrEmpty(name))
        {
            // Extensions are stripped because bundled textures are looked up by name alone under
            // LiBaoTexture/. An empty name skips the lookup and returns false.
            name = name.Replace(".jpg", string.Empty).Replace(".png", string.Empty);
            string LocPath = "LiBaoTexture/" + name;
            Texture tex = Global.TextAssetToTexture(LocPath);
            if (tex != null)
            {
                TopBG.mainTexture = tex;
                TopBG.MakePixelPerfect();
                return true;
            }
        }
        return false;
    }
    void GetCacheTexture(string path)
    {
        if (File.Exists(path))
        {
            // If the file fails to read or convert, the banner is cleared and the error only
            // logged, so the panel still works without an image.
            try
            {
                byte[] bytes = Global.ReadBytes(path);
                TopBG.mainTexture = Global.byte2texture(bytes);
                TopBG.MakePixelPerfect();
            }
            catch (Exception ex)
            {
                TopBG.mainTexture = null;
                UnityEngine.Debug.Log(ex.Message);
            }
        }
        else
        {
            TopBG.mainTexture = null;
            UnityEngine.Debug.Log(path);
        }
    }
    IEnumerator DownLoadTexture(string path, string savepath)
    {
        WWW www = new WWW(path);
        yield return www;
        // On a download error the banner is left unchanged and nothing is cached; only a
        // successful download is written to savepath.
        if (www.error != null)
        {
            Global.AFDebug(www.error + "\n" + path);
        }
        else
        {
            TopBG.mainTexture = Global.byte2texture(www.bytes);
            TopBG.MakePixelPerfect();
            SaveTexture(www.bytes, savepath);
        }
    }
    void SaveTexture(byte[] bytes, string savepath)
    {
        // A failed write is logged and ignored; the texture already shown stays, and the next
        // message downloads the image again.
        try
        {
            Global.WriteBytes(savepath, bytes);
        }
        catch (Exception ex)
        {
            UnityEngine.Debug.Log(ex.Message);
        }
    }
    void SetTimeLabel()
    {
        mTimeCountLabel.fontSize = 24;
        mTimeCountLabel.pivot = UIWidget.Pivot.Left;
        DaoJiShi.transform.localPosition = new Vector3(-422f, -317f);
        mTimeCountLabel.transform.localPosition = new Vector3(DaoJiShiSprite.transform.localPosition.x + 145f, 2f);
        // Cancelling first stops a second message from starting a second once-a-second tick, which
        // would make the countdown run twice as fast. The first tick fires immediately.
        CancelInvoke("StartCountTime");
        InvokeRepeating("StartCountTime", 0f, 1f);
    }
    void StartCountTime()
    {
        if (TimeCount > 0)
        {
            // Decrements before formatting, so a value of 3726 is shown as 3725 seconds: 0 days, 1
            // hour, 2 minutes and 5 seconds, displayed as 01小时02分05秒 with the day part dropped.
            TimeCount--;
            int Days = (TimeCount / 86400);
            int Hours = (TimeCount % 86400) / 3600;
            int Minutes = (TimeCount % 86400) % 3600 / 60;
            int Seconds = (TimeCount % 86400) % 3600 % 60;
            string sDay = NumColor + Days + "[-]" + ChineseColor + "天[-]", sHour = NumColor + Hours +
                "[-]" + ChineseColor + "小时[-]", sMin = NumColor + Minutes + "[-]" + ChineseColor + "分[-]", sSec =
                NumColor + Seconds + "[-]" + ChineseColor + "秒[-]";
            // Values under 10 get a leading zero in the number color. Any part equal to zero is
            // then dropped entirely, padding included.
            if (Hours < 10) sHour = NumColor + "0[-]" + sHour;
            if (Minutes < 10) sMin = NumColor + "0[-]" + sMin;
            if (Seconds < 10) sSec = NumColor + "0[-]" + sSec;
            if (Days < 1) sDay = string.Empty;
            if (Hours < 1) sHour = string.Empty;
            if (Minutes < 1) sMin = string.Empty;
            if (Seconds < 1) sSec = string.Empty;

            mTimeCountLabel.text = "[i]" + sDay + sHour + sMin + sSec + "[i]";
        }
        else
        {
            // Reaching zero is final for this countdown: the tick stops, and only a new message
            // with positive seconds restarts it through SetTimeLabel.
            TimeCount = 0;
            CancelInvoke("StartCountTime");

            mTimeCountLabel.text = "[i][ff0000]活动已结束![-][i]";
            mEffect.SetActive(false);//删除按钮闪烁.
            DaoJiShi.SetActive(false);
        }
    }
    void Reposition()
    {
        mGrid.arrangement = UIGrid.Arrangement.Horizontal;
        mGrid.cellWidth = 120f;
        mGrid.cellHeight = 110f;
        // Up to mItemNum 6 the grid keeps six per line. Above that it splits into two rows, for
        // example 4 per line for mItemNum 8 and 5 per line for mItemNum 9.
        if (mItemNum < 7)
        {
            mGrid.maxPerLine = 6;
        }
        else
        {
            if (mItemNum % 2 == 0)
            {
                mGrid.maxPerLine = mItemNum / 2;
            }
            else
            {
                mGrid.maxPerLine = (mItemNum / 2) + 1;
            }
        }
        mGrid.Reposition();
    }
    void ChangeUIPos()
    {
        // DownBG is shown first and then hidden only by the layouts that do not use it.
        DownBG.gameObject.SetActive(true);
        switch (mType)
        {
            case "8元神兵":
            case "升级必备":
                DownKuang.SetActive(true);
                Item.localPosition = new Vector3(99f, -109f);
                mButton.localPosition = new Vector3(99f, -253f);
                break;
            case "充值送神戒":
                DownKuang.SetActive(false);
                DownBG.gameObject.SetActive(false);
                Item.localPosition = new Vector3(252f, -115f);
                mButton.localPosition = new Vector3(430f, -238f);
                break;
            case "神翼大礼包":
            case "坐骑大礼包":
            case "宝石大礼包":
            case "元神大礼包":
            case "勋章大礼包":
                DownKuang.SetActive(false);
                DownBG.gameObject.SetActive(false);
                Item.localPosition = new Vector3(340f, -60f);
                mButton.localPosition = new Vector3(346f, -250f);
                break;
        }
    }
    /// <summary>
    /// Polls for the item's definition. If mItemDesp2 lacks the TypeID, it asks for it and restarts
    /// itself after 0.5 s, repeating until the definition appears or the item is destroyed. Once
    /// the definition is there, the quality picks the glow color (no color turns the effect off), a
    /// random effect from 0 to 3 is chosen, and the icon is fetched from data/i/ with LoadDone as
    /// the callback.
    /// </summary>
    IEnumerator GetItemTexture(SevenDayItem Item, float waitCount = 0)
    {
        yield return new WaitForSeconds(waitCount);
        if (Item != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(Item.TypeID))
                {
                    Global.mInterClient.GetItemDesp(Item.TypeID, string.Empty);//更新商店道具定义
                    StartCoroutine(GetItemTexture(Item, 0.5f));
                }
                else
                {
                    Item.OpenEffect = true;
                    Item.StartLoading = true;
                    Item.mEffectID = UnityEngine.Random.Range(0, 4);
                    int quality = Global.mInterClient.mItemDesp2[Item.TypeID].mQuality;
                    Item.EffectColor = EquipUtil.GetEffectColor(quality);
                    if (Item.EffectColor.Equals(string.Empty))
                        Item.OpenEffect = false;
                    string icon = ToolsID2String.tran(Global.mInterClient.mItemDesp2[Item.TypeID].mIconID);
                    string path = "data/i/" + icon + ".png";
                    Global.netload.LoadData(path, LoadDone, Item);
                }
            }
        }
    }
    /// <summary>
    /// Loader callback: param is the SevenDayItem passed by GetItemTexture and retValue holds the
    /// icon bytes. Missing bytes or a failed conversion leave the icon unset.
    /// </summary>
    void LoadDone(object retValue, object param)
    {
        if (param != null)
        {
            SevenDayItem mItem = (SevenDayItem)param;
            if (mItem != null)
            {
                byte[] texdata = (byte[])retValue;
                if (texdata != null)
                {
                    Texture2D tex = Global.byte2texture(texdata);

                    if (tex != null)
                    {
                        mItem.ItemTex.mainTexture = tex;
                        tex = null;
                    }
                    texdata = null;

                }
            }
        }

    }

    //数据请求
    public void LQ()
    {
        // Claims the gift of the type from the last RecieveMessage; before any message arrives,
        // type is 0.
        Global.mInterClient.GetGift(type);
    }

    void Selected_Click(GameObject obj)
    {
        SevenDayItem item = obj.GetComponent<SevenDayItem>();
        // Shows the tip for the clicked item's TypeID, as parsed in RecieveMessage.
        ItemTipPanel.Instance.Init(null, item.TypeID);
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
