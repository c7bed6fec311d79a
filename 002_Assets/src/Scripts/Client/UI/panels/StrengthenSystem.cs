/*
 * Builds the 我要变强 guide panel from a JSON table. Init loads the table through JsonDataInit, which
 * groups entries by Type into Datas and records each Type once in Keys. It then draws one tab
 * button per Type and one item row per entry of the selected Type, taking buttons and rows from
 * pools that only grow and hiding any extras. Clicking a tab changes CurSelectIndex and rebuilds
 * the rows, and a row's go button calls back into Btn_GOClick, which opens a window, flies to an
 * NPC or flies to map coordinates depending on OpenOption. While enabled, the panel also listens
 * for message 16406, which can close all windows.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
/// <summary>
/// 我要变强
/// </summary>
public class StrengthenSystem : CustomBehavior
{
    /// <summary>
    /// Entries grouped by Type, with each list kept in JSON order.
    /// </summary>
    private Dictionary<string, List<StrengthenSystemData>> Datas = new Dictionary<string, List<StrengthenSystemData>>();
    /// <summary>
    /// Types in the order they first appear in the JSON. CurSelectIndex, the button names and Btns
    /// all index into this list.
    /// </summary>
    private List<string> Keys = new List<string>();
    /// <summary>
    /// 当前选择按钮的二级索引
    /// </summary>
    private int CurSelectIndex;

    public GameObject BtnPrefab;
    /// <summary>
    /// Pool of tab buttons in which entry i shows Keys[i]; only the first Datas.Count entries are
    /// active.
    /// </summary>
    private List<UISprite> Btns = new List<UISprite>();
    public Transform BtnPartent;
    public UISlider BtnSlider;

    public GameObject ItemPrefab;
    /// <summary>
    /// Pool of item rows reused across tabs; only as many rows as the current Type has entries are
    /// active.
    /// </summary>
    private List<StrengthenSystemItem> Items = new List<StrengthenSystemItem>();
    public Transform ItemPartent;
    private UIGrid ItemPartentGrid;

    public UISlider slider;
    public UIDragScrollView dragscrollview;
    /// <summary>
    /// Stays true until the first delayed position reset has run, because ItemPOstionRecover resets
    /// the scroll view differently on that first pass.
    /// </summary>
    private bool ItemInitFrist = true;

    private void OnEnable()
    {
        // The listener exists only while the panel is enabled, so message 16406 is ignored while
        // the panel is hidden.
        MsgDispatch.AddListener(16406, MsgRecive);
    }
    private void OnDisable()
    {
        MsgDispatch.RemoveListener(16406, MsgRecive);
    }

    /// <summary>
    /// 消息接收
    /// </summary>
    /// <param name="msg"></param>
    private void MsgRecive(object msg)
    {
        Dictionary<object, object> param = (Dictionary<object, object>)msg;
        int windowid = (int)param["windowid"];
        int talkid = (int)param["talkid"];
        System.IO.Stream stream = (System.IO.Stream)param["msg"];
        switch (windowid)
        {
            case 10005:
                switch (talkid)
                {
                    case 5:
                        // The payload for window 10005, talk 5 is read as text, and only the exact
                        // string "1" closes all windows.
                        System.IO.StreamReader reader = new System.IO.StreamReader(stream);
                        string str = reader.ReadToEnd();
                        if (str == "1")
                        {
                            UIManager.GetInstance().CloseAllAfwindow();
                        }
                        break;
                }
                break;

            default: break;
        }
    }

    public override void Init(System.Object param)
    {
        //解析json文件
        string str = AfMenuController.GetJsonString("StrengthenSystem/StrengthenInfo");

        // This must run before the param lookup below, because Keys is filled here.
        JsonDataInit(str);

        ItemPartentGrid = ItemPartent.GetComponent<UIGrid>();

        CurSelectIndex = 0;

        // param is expected to be a Type name. A non-string param throws inside the try and is
        // swallowed, and an unmatched name also leaves the first tab selected.
        if (param != null)
        {
            try
            {
                string Bigtaskname = (string)param;
                //若有参，去查找索引
                for (int i = 0; i < Keys.Count; i++)
                {
                    if (Keys[i] == Bigtaskname)
                    {
                        CurSelectIndex = i;
                        break;
                    }
                }
            }
            catch
            { }
        }

        // Buttons are built first, then rows; ItemInit relies on the CurSelectIndex chosen above.
        BtnsInit();
        ItemInit();
    }

    /// <summary>
    /// 解析Json数据
    /// </summary>
    private void JsonDataInit(string str)
    {
        JsonData jd = JsonMapper.ToObject(str);
        int count = jd.Count;
        // The JSON object is keyed by 1-based strings. With Count 3 it reads jd["1"], jd["2"] and
        // jd["3"], so the keys must run from "1" to Count without gaps.
        for (int i = 1; i <= count; i++)
        {
            StrengthenSystemData data = new StrengthenSystemData();

            data.Level = int.Parse(jd[i.ToString()]["Level"].ToString());
            data.MianTitle = jd[i.ToString()]["MainTitle"].ToString();
            data.PathName = jd[i.ToString()]["Pathname"].ToString();
            data.SubTitle = jd[i.ToString()]["SubTitle"].ToString();
            data.Type = jd[i.ToString()]["Type"].ToString();
            data.OpenOption = jd[i.ToString()]["OpenOption"].ToString();
            data.JsonName = jd[i.ToString()]["jsonname"].ToString();
            // An entry is kept only if both its MainTitle and SubTitle pass Global.CheckFunActive.
            // Filtered entries never reach Datas or Keys, so a Type whose entries are all filtered
            // out gets no tab.
            if (Global.CheckFunActive(data.MianTitle, false) && Global.CheckFunActive(data.SubTitle, false))
            {
                try
                {
                    // Indexing a Type not yet in Datas throws, and the catch then creates its list
                    // and appends the Type to Keys. This gives each Type exactly one Keys entry,
                    // in first-seen order.
                    Datas[data.Type].Add(data);
                }
                catch
                {
                    List<StrengthenSystemData> temp = new List<StrengthenSystemData>();
                    temp.Add(data);
                    Datas.Add(data.Type, temp);
                    Keys.Add(data.Type);
                }
            }
        }
    }

    /// <summary>
    /// 初始化二级标签
    /// </summary>
    private void BtnsInit()
    {
        CreateBtn();

        for (int i = 0; i < Keys.Count; i++)
        {
            if (i == CurSelectIndex)
            {
                Btns[i].spriteName = "button on";
            }
            else
            {
                Btns[i].spriteName = "button off";
            }
            Btns[i].transform.Find("Label").GetComponent<UILabel>().text = Keys[i];
            Btns[i].gameObject.SetActive(true);
        }
        HideBtns();
    }
    /// <summary>
    /// 生成按钮
    /// </summary>
    private void CreateBtn()
    {
        // The pool only grows: buttons are created for indexes from Btns.Count up to Datas.Count -
        // 1. For example, 2 existing buttons and 5 Types creates buttons 2, 3 and 4.
        if (Datas.Count > Btns.Count)
        {
            for (int i = Btns.Count; i < Datas.Count; i++)
            {
                GameObject tempgb = (GameObject)GameObject.Instantiate(BtnPrefab);
                tempgb.transform.parent = BtnPartent;
                tempgb.transform.localScale = Vector3.one;
                // The index stored as the name is parsed back in BtnsClick to find the tab.
                tempgb.name = i.ToString();
                Btns.Add(tempgb.GetComponent<UISprite>());
                UIEventListener.Get(tempgb).onClick = BtnsClick;
            }
            // The grid is re-enabled after children are added so it can arrange them again, and
            // the slider returns to its start.
            BtnPartent.GetComponent<UIGrid>().enabled = true;
            BtnSlider.value = 0;
        }
    }
    /// <summary>
    /// 隐藏未使用的按钮
    /// </summary>
    private void HideBtns()
    {
        // Datas.Count equals Keys.Count, so this hides every button past the last Type.
        for (int i = Datas.Count; i < Btns.Count; i++)
        {
            Btns[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// 条目初始化
    /// </summary>
    private void ItemInit()
    {
        // Guards against an empty Keys, for example when every entry was filtered out: Count 0 <=
        // index 0 logs and returns without building rows.
        if (Keys.Count <= CurSelectIndex)
        {
            Debug.LogError("我要变强页面超界");
            return;
        }

        CreateItem();

        // Row i shows entry i of the selected Type; HideItem hides rows beyond that count.
        for (int i = 0; i < Datas[Keys[CurSelectIndex]].Count; i++)
        {
            Items[i].Init(this, Datas[Keys[CurSelectIndex]][i]);
        }
        HideItem();

        // Cancelling first leaves only a single pending reset when tabs are clicked within 0.1 s
        // of each other.
        CancelInvoke("ItemPOstionRecover");
        Invoke("ItemPOstionRecover", 0.1f);
    }
    /// <summary>
    /// 生成条目
    /// </summary>
    private void CreateItem()
    {
        if (Datas[Keys[CurSelectIndex]].Count > Items.Count)
        {
            for (int i = Items.Count; i < Datas[Keys[CurSelectIndex]].Count; i++)
            {
                GameObject tempgb = (GameObject)GameObject.Instantiate(ItemPrefab);
                tempgb.transform.parent = ItemPartent;
                tempgb.transform.localScale = Vector3.one;
                tempgb.name = i.ToString();
                Items.Add(tempgb.GetComponent<StrengthenSystemItem>());
            }
            ItemPartentGrid.enabled = true;
        }
    }
    /// <summary>
    /// 隐藏未使用的条目
    /// </summary>
    private void HideItem()
    {
        for (int i = Datas[Keys[CurSelectIndex]].Count; i < Items.Count; i++)
        {
            Items[i].ActiveStateUpdate(false);
        }
    }
    /// <summary>
    /// 因为item是index位，不是addlist的方式来添加，所以不知道什么时候全部创建完，只能延迟一定时间来强制恢复框的位置
    /// </summary>
    private void ItemPOstionRecover()
    {
        //强制恢复item框位置
        dragscrollview.OnPress(true);
        // The first pass scrolls the view to its start via SetDragAmount. Later passes release the
        // simulated press and set the slider to 0.
        if (ItemInitFrist)
        {
            ItemInitFrist = false;
            slider.transform.parent.GetComponent<UIScrollView>().SetDragAmount(0f, 0f, false);
        }
        else
        {
            dragscrollview.OnPress(false);
            slider.value = 0f;
        }
    }

    /// <summary>
    /// 前往按钮
    /// </summary>
    public void Btn_GOClick(StrengthenSystemData datatemp)
    {
        Global.OpenCloseSound();

        // OpenOption decides how SubTitle is used: "1" opens a menu window, "2" flies to an NPC,
        // "3" opens the window named by SubTitle, and "4" flies to map coordinates. Any other
        // value only plays the sound.
        switch (datatemp.OpenOption)
        {
            case "1":
                switch (datatemp.MianTitle)
                {
                    case "BOSS":
                        // For BOSS, SubTitle must parse as an integer, which is passed as the
                        // third argument.
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.MianTitle, null, int.Parse(datatemp.SubTitle)));
                        break;
                    default:
                        if (datatemp.SubTitle == "勋章")
                        {
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.SubTitle, null, null));
                        }
                        else
                        {
                            // Without a JsonName, SubTitle is the third argument. With one,
                            // SubTitle fills both the second and third arguments and JsonName the
                            // fourth.
                            if (datatemp.JsonName == string.Empty)
                            {
                                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.MianTitle, null, datatemp.SubTitle));
                            }
                            else
                            {
                                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(datatemp.MianTitle, datatemp.SubTitle, datatemp.SubTitle, datatemp.JsonName));
                            }
                        }
                        break;
                }
                break;
            case "2":
                Common.Msg_C_S_Common_Fly_To_Npc sendmsg = new Common.Msg_C_S_Common_Fly_To_Npc();
                // SubTitle is read as "mapid,npcname": part 0 is the map id and part 1 the NPC
                // name, and both are sent as Common message 103.
                string[] sstrs = datatemp.SubTitle.Split(new char[] { ',' });
                sendmsg.strNpcName = sstrs[1];
                sendmsg.strMapID = sstrs[0];
                Global.SendLuaMsg("Common", 103, sendmsg);
                break;
            case "3":
                UIManager.GetInstance().Open(datatemp.SubTitle, null);
                break;
            case "4":
                try
                {
                    string Strchuansogn = datatemp.SubTitle;
                    // SubTitle is read as a name followed by two integers; for example, "m1,20,35"
                    // passes m1, 20 and 35 to Fly. A malformed value throws and is swallowed, and
                    // the windows then stay open.
                    string[] mapnam = Strchuansogn.Split(new char[] { ',' });
                    Global.mInterClient.Fly(mapnam[0], int.Parse(mapnam[1]), int.Parse(mapnam[2]), 1, string.Empty, 0);
                    UIManager.GetInstance().CloseAllAfwindow();
                }
                catch
                {
                }
                break;
        }
    }

    /// <summary>
    /// 下标签按钮点击
    /// </summary>
    private void BtnsClick(GameObject g)
    {
        Global.OpenCloseSound();

        int tempint = int.Parse(g.name);

        // Clicking the tab that is already selected does nothing beyond playing the sound.
        if (CurSelectIndex != tempint)
        {
            // The old button is switched off before CurSelectIndex changes, so exactly one button
            // shows the on sprite.
            Btns[CurSelectIndex].spriteName = "button off";
            CurSelectIndex = tempint;
            Btns[CurSelectIndex].spriteName = "button on";

            ItemInit();
        }
    }
}

/// <summary>
/// json数据信息
/// </summary>
public class StrengthenSystemData
{
    /// <summary>
    /// Filled by JsonDataInit: MianTitle comes from the MainTitle column and JsonName from
    /// jsonname, while Type decides which tab lists the entry.
    /// </summary>
    public string Type;
    public string PathName;
    public int Level;
    public string MianTitle;
    public string SubTitle;
    public string OpenOption;
    public int LevelNeed;
    public string JsonName;
}
