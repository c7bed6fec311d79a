/*
 * Builds and drives a three-tab reward window. One tab lists level rewards, one lists online-time
 * rewards, and one posts a redeem code to an HTTP endpoint. LevelData and OnLineData parse a
 * server message into Fuliobj rows under objitem. They mark each row claimable, locked or claimed,
 * and remember the first claimable row so the list can scroll to it. SetLevelButton and
 * SetOnLineButton later switch one row to claimed, and the tab handlers change State and call
 * ChangeTopBg to swap panels and title. Start must run before either data method, since it caches
 * the character levels and the UIPanel they use.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;

public class Fuli : MonoBehaviour
{
    /// <summary>
    /// Current tab, one of the three constants below; ChangeTopBg reads it to decide which panels,
    /// title and description to show.
    /// </summary>
    public int State = 0;
    public const int DENGJILIBAO = 0;
    public const int JIHUOMADUIHUAN = 1;
    public const int ONLINE = 2;
    public GameObject LevelGiftPanel;
    public GameObject JiHuoMaPanel;
    public int mFromID = -1;
    public UIScrollBar ScrollBar;
    public UISprite LevelGiftButtonBG;
    public UISprite CDKEYButtonBG;
    public UISprite OnLineButtonBG;
    public UISprite Title;
    public UILabel CD_KEY;
    public UILabel DespLabel;
    public UITexture Nv;
    public Transform objitem;
    public GameObject FuLiPrefab;
    public GameObject OnLinePrefab;
    /// <summary>
    /// Rows built by the latest LevelData or OnLineData call, in message order; both button-update
    /// methods search this list.
    /// </summary>
    public List<Fuliobj> mObjList = new List<Fuliobj>();
    /// <summary>
    /// Set true at the end of each data call.
    /// </summary>
    public bool GetData = false;
    /// <summary>
    /// First claimable row seen; it is only assigned while null, so a later data call keeps an
    /// earlier row.
    /// </summary>
    public Fuliobj HasCouldLQ = null;
    public UIMsgReceive _UIMsgReceive;
    /// <summary>
    /// Cached once in Start; LevelData compares row limits against these cached values, not the
    /// live character values.
    /// </summary>
    private int mLevel;
    private int mRebornLevel;
    /// <summary>
    /// Scroll target computed by the data methods and applied later by SetScrollBar.
    /// </summary>
    private float BarSize = 0f;
    UIPanel objpanel;
    void Start()
    {
        
        mLevel = Global.mInterClient.mMainCharacter.mLevel;
        mRebornLevel = Global.mInterClient.mMainCharacter.mRebornLevel;
        ChangeTopBg();
        objpanel = objitem.GetComponent<UIPanel>();
    }
    /// <summary>
    /// Expects "&lt;entries&gt;?&lt;claimed&gt;_...": entries are '#'-separated
    /// "level_reborn;items;button" strings, and claimed is a ';' list of 1-based row numbers. For a
    /// claimed part "1;0", row 1 shows as claimed and "0" is ignored.
    /// </summary>
    public void LevelData(string msg)
    {
        string mStr = msg.Split('?')[0];//每一个的内容
        string[] strs = mStr.Split('#');
        string str2 = msg.Split('?')[1].Split('_')[0]; 
        List<string> QXlist = new List<string>();
        for (int s = 0; s < str2.Split(';').Length; s++)
        {
            if (str2.Split(';')[s] != string.Empty && str2.Split(';')[s] != "0" )
            {
                QXlist.Add(str2.Split(';')[s]);
            }
        }
        mObjList.Clear();
        int XNum = 0;
        int CurrentID = 0;
        bool IsSet = false;
        // The list is hidden by alpha 0 here and only reappears when SetScrollBar runs.
        objpanel.alpha = 0f;
        // i counts every segment, empty ones too, so an empty segment leaves a 170-unit gap and
        // shifts the row numbers checked against QXlist; XNum counts only built rows.
        for (int i = 0; i < strs.Length; i++)
        {
            if (!string.IsNullOrEmpty(strs[i]))
            {
                XNum++;
                GameObject item = (GameObject)Object.Instantiate(FuLiPrefab);
                item.name = "Obj" + i;
                item.transform.parent = objitem.transform;
                item.transform.localScale = Vector3.one;
                // Rows stack downward 170 units apart: i = 0 sits at y 120, i = 2 at y -220.
                item.transform.localPosition = new Vector3(0, 120 - i * 170, -1);
                Fuliobj temp = item.GetComponent<Fuliobj>();
                mObjList.Add(temp);
                string str1 = strs[i].Split(';')[0];
                string str = strs[i].Split(';')[1];
                string ButtonMsg = strs[i].Split(';')[2];
                int LimitLevel = 0;
                int.TryParse(str1.Split('_')[0], out LimitLevel);
                int LimitRebornLevel = 0;
                int.TryParse(str1.Split('_')[1], out LimitRebornLevel);
                // The shown requirement packs the reborn level into the hundreds: reborn 1 with
                // level 50 reads as 150.
                temp.NeedParam.text = (LimitRebornLevel * 100 + LimitLevel).ToString();
                if (QXlist.Contains((i + 1).ToString()))
                {
                    temp.LQButton.SetActive(false);
                    temp.YLQ.SetActive(true);
                }
                else
                {
                    temp.YLQ.SetActive(false);
                    // A higher reborn level qualifies regardless of level; an equal reborn level
                    // falls through to the level check, and a lower one locks the row.
                    if (mRebornLevel > LimitRebornLevel)
                    {
                        temp.LQButtonBG.spriteName = "lingqu_a";
                        temp.LQButton.GetComponent<Collider>().enabled = true;
                        // CurrentID keeps the index of the first claimable row, used below for the
                        // scroll position.
                        if (!IsSet)
                        {
                            CurrentID = i;
                            IsSet = true;
                        }
                        if (HasCouldLQ == null)
                        {
                            HasCouldLQ = temp;
                        }

                    }
                    else if (mRebornLevel < LimitRebornLevel)
                    {
                        temp.LQButtonBG.spriteName = "lingqu_b";
                        temp.LQButton.GetComponent<Collider>().enabled = false;
                    }
                    else if (mLevel < LimitLevel)
                    {
                        temp.LQButtonBG.spriteName = "lingqu_b";
                        temp.LQButton.GetComponent<Collider>().enabled = false;
                    }
                    else
                    {
                        temp.LQButtonBG.spriteName = "lingqu_a";
                        temp.LQButton.GetComponent<Collider>().enabled = true;
                        if (!IsSet)
                        {
                            CurrentID = i;
                            IsSet = true;
                        }
                        if (HasCouldLQ == null)
                        {
                            HasCouldLQ = temp;
                        }

                    }
                    temp.LQButton.SetActive(true);
                }

                int ButtonParam = 0;
                int.TryParse(ButtonMsg, out ButtonParam);
                // The button id is offset by 1000, so a button value of 5 is stored as "1005";
                // SetLevelButton ignores it and matches by row number instead.
                temp.BTMSG = (1000 + ButtonParam).ToString();
                temp._UIMsgReceive = _UIMsgReceive;
                temp.SetData(str);
            }

        }
        // Scroll target is 0 when CurrentID is 0 or there are fewer than 3 rows, and 1 past XNum -
        // 2; otherwise it is proportional. With 10 rows and CurrentID 4 it is 1/8 * 4 = 0.5.
        if (CurrentID == 0 || XNum < 3)
        {
            BarSize = 0f;
        }
        else if(CurrentID > XNum - 2)
        {
            BarSize = 1;
        }
        else
        {
            BarSize = 1f / (XNum - 2) * CurrentID;
        }
        // Scrolls and reveals the list 0.1 s later; Invoke finds SetScrollBar by name, so renaming
        // it leaves the list at alpha 0.
        Invoke("SetScrollBar", 0.1f);
        // Hides the loading indicator, which GetGift is one place to show.
        _UIMsgReceive.JiaZai.SetActive(false);
        GetData = true;
    }
    /// <summary>
    /// The text before '?' is a 1-based row number; mObjList entry ID - 1 switches to claimed. A
    /// non-number or out-of-range id changes nothing.
    /// </summary>
    public void SetLevelButton(string msg)
    {

        for (int i = 0; i < mObjList.Count; i++)
        {
            int ID = 0;
            int.TryParse(msg.Split('?')[0], out ID);
            if (i == ID - 1)
            {
                mObjList[i].LQButton.SetActive(false);
                // Scale is reset to 1 before the claimed mark is shown.
                mObjList[i].YLQ.transform.localScale = new Vector3(1f, 1f, 1f);
                mObjList[i].YLQ.SetActive(true);
                break;
            }
        }
    }

    /// <summary>
    /// Each '#' segment is "n_state_button:items". State E makes the row claimable, D shows a
    /// locked button and O shows it as claimed. Any other state hides both the button and the
    /// claimed mark.
    /// </summary>
    public void OnLineData(string msg)
    {
        string mStr = msg.Split('?')[0];//每一个的内容
        string[] strs = mStr.Split('#');
        mObjList.Clear();
        int XNum = 0;
        int CurrentID = 0;
        bool IsSet = false;
        objpanel.alpha = 0f;
        for (int i = 0; i < strs.Length; i++)
        {
            if (!string.IsNullOrEmpty(strs[i]))
            {
                XNum++;
                GameObject item = (GameObject)Object.Instantiate(OnLinePrefab);
                item.name = "Obj" + i;
                item.transform.parent = objitem.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(0, 120 - i * 170, -1);
                Fuliobj temp = item.GetComponent<Fuliobj>();
                mObjList.Add(temp);
                //类型E可领取D倒数O已经领取
                int leixing = 0;
                int.TryParse(strs[i].Split(':')[0].Split('_')[0], out leixing);
                string OnlineZT = strs[i].Split(':')[0].Split('_')[1];
                string ButtonMsg = strs[i].Split(':')[0].Split('_')[2];
                string Content = strs[i].Split(':')[1];
                // Integer division by 60: 1800 shows 30 and 90 shows 1.
                temp.NeedParam.text = (leixing / 60).ToString();
                switch (OnlineZT)
                {
                    case "E":
                        temp.YLQ.SetActive(false);
                        temp.LQButtonBG.spriteName = "lingqu_a";
                        temp.LQButton.GetComponent<Collider>().enabled = true;
                        temp.LQButton.SetActive(true);
                        if (!IsSet)
                        {
                            CurrentID = i;
                            IsSet = true;
                        }
                        if (HasCouldLQ == null)
                        {
                            HasCouldLQ = temp;
                        }
                        break;
                    case "D":
                        temp.YLQ.SetActive(false);
                        temp.LQButtonBG.spriteName = "lingqu_b";
                        temp.LQButton.GetComponent<Collider>().enabled = false;
                        temp.LQButton.SetActive(true);
                        break;
                    case "O":
                        temp.LQButton.SetActive(false);
                        temp.YLQ.SetActive(true);
                        break;
                    default:
                        temp.LQButton.SetActive(false);
                        temp.YLQ.SetActive(false);
                        break;
                }
                // The button id is kept as sent, unlike the level list's 1000 offset;
                // SetOnLineButton matches on it.
                temp.BTMSG = ButtonMsg;
                temp._UIMsgReceive = _UIMsgReceive;
                temp.SetData(Content);
            }

        }
        // Same scroll rule as in LevelData.
        if (CurrentID == 0 || XNum < 3)
        {
            BarSize = 0f;
        }
        else if (CurrentID > XNum - 2)
        {
            BarSize = 1;
        }
        else
        {
            BarSize = 1f / (XNum - 2) * CurrentID;
        }
        Invoke("SetScrollBar", 0.1f);
        _UIMsgReceive.JiaZai.SetActive(false);
        GetData = true;

    }
    /// <summary>
    /// Marks the first row whose button id equals the text before '?' as claimed; if no row
    /// matches, nothing changes.
    /// </summary>
    public void SetOnLineButton(string msg)
    {
        for (int i = 0; i < mObjList.Count; i++)
        {
            if (mObjList[i].BTMSG == msg.Split('?')[0])
            {
                mObjList[i].LQButton.SetActive(false);
                mObjList[i].YLQ.transform.localScale = new Vector3(1f, 1f, 1f);
                mObjList[i].YLQ.SetActive(true);
                break;
            }


        }
    }
       

    /// <summary>
    /// Applies the scroll target and makes the list visible again.
    /// </summary>
    private void SetScrollBar()
    {
        ScrollBar.value = BarSize;
        objpanel.alpha = 1f;
    }
    /// <summary>
    /// Tab handler: the click sound plays even when this tab is already selected, but the header is
    /// rebuilt only on a change.
    /// </summary>
    void DJLB()
    {
        Global.OpenCloseSound();
        if (State == DENGJILIBAO)
        { return; }
        State = DENGJILIBAO;
        ChangeTopBg();
    }
    void JHMDH()
    {
        Global.OpenCloseSound();
        if (State == JIHUOMADUIHUAN)
        { return; }
        State = JIHUOMADUIHUAN;
        ChangeTopBg();
    }
    void ONLINECLICK()
    {
        Global.OpenCloseSound();
        if (State == ONLINE)
        { return; }
        State = ONLINE;
        ChangeTopBg();
    }
    /// <summary>
    /// Starts the redeem-code request for the text in CD_KEY.
    /// </summary>
    void CD_KEY_Click()
    {
        Global.OpenCloseSound();
        StartCoroutine(GET());
    }

    /// <summary>
    /// Posts the character name, the trimmed code and the server id as a form, waits for the reply,
    /// then either alerts or schedules RefreshGift.
    /// </summary>
    IEnumerator GET()
    {
        WWWForm form = new WWWForm();
        form.AddField("name", Global.mInterClient.mMainCharacter.mName);
        form.AddField("code", CD_KEY.text.Trim());
        form.AddField("serverid", DisplayMap.mServerId);
        // The endpoint is Global.server with its last path segment replaced by "gift", so "a/b/c"
        // becomes "a/b/gift".
        string url = Global.server.Substring(0, Global.server.LastIndexOf("/")) + "/gift";
        WWW getData = new WWW(url, form);
        yield return getData;
        if (getData.error != null)
        {
            Global.Alert("礼包领取失败!");
        }
        else
        {
            // Reads code and msg from the text between the first '{' and the last '}'; code 1
            // means success, and any other code shows msg.
            string jsonData = GetBetween(getData.text, "{", "}");
            JsonData arg = JsonMapper.ToObject(jsonData);
            int code = (int)arg["code"];
            string msg = (string)arg["msg"];
            if (code == 1)
            {

                Invoke("RefreshGift", 0.1f);
            }
            else
            {
                Global.Alert(msg);
            }
            if (getData != null && (getData.assetBundle != null))
            {
                getData.assetBundle.Unload(false);
            }
        }
        getData = null;
        
    }
    /// <summary>
    /// Returns src from the first start to the last end, both included. It returns null when either
    /// is missing or the end comes first. For "xx{a}yy": nStart is 2, nEnd is 4, length is 3, and
    /// the result is "{a}".
    /// </summary>
    string GetBetween(string src, string start, string end)
    {
        string res = null;
        int nStart = src.IndexOf(start);
        if (nStart > -1)
        {
            int nEnd = src.LastIndexOf(end);
            if (nEnd > -1)
            {
                int length = nEnd - nStart + 1;
                if (length > 0)
                {
                    res = src.Substring(nStart, length);
                }
            }
        }
        return res;
    }
    /// <summary>
    /// Shows the loading indicator and refreshes after 2 s; RefreshGift hides the indicator again.
    /// </summary>
    public void GetGift()
    {
        Invoke("RefreshGift", 2);
        if (_UIMsgReceive != null)
        {
            _UIMsgReceive.JiaZai.SetActive(true);
        }
    }
    /// <summary>
    /// Hides the indicator if present and asks the client to reload gift data.
    /// </summary>
    public void RefreshGift()
    {
        if (_UIMsgReceive != null)
        {
            _UIMsgReceive.JiaZai.SetActive(false);
        }

        Global.mInterClient.FreshGift();
	
    }
    void CloseFuli()
    {
        Global.OpenCloseSound();
    }
    /// <summary>
    /// Shows only the active tab's highlight (through its parent), toggles the list and code
    /// panels, and sets title and description. The online tab reuses LevelGiftPanel for its list.
    /// An unknown State only resizes the title.
    /// </summary>
    void ChangeTopBg()
    {
        switch (State)
        {
            case DENGJILIBAO:
                LevelGiftButtonBG.transform.parent.gameObject.SetActive(true);
                CDKEYButtonBG.transform.parent.gameObject.SetActive(false);
                OnLineButtonBG.transform.parent.gameObject.SetActive(false);
                LevelGiftPanel.SetActive(true);
                JiHuoMaPanel.SetActive(false);
                Title.spriteName = "dengji";
                DespLabel.text = "当你达到指定等级时,可以领取对应的奖励哦,奖励可是非常丰厚的,加快你的升级的步伐吧!";
                ScrollBar.barSize = 0.1643f;
                ScrollBar.Karl_IsChange = true;
                break;
            case JIHUOMADUIHUAN:
                // The portrait texture loads only the first time this tab opens; later visits
                // reuse it.
                if (Nv.mainTexture == null)
                {
                    Nv.mainTexture = Global.TextAssetToTexture("Women/nv_3");
                }
                Nv.MakePixelPerfect();
                // config.SongShen chooses between a fixed position and rotation at full scale, or
                // a 0.8 scale at the current position.
                if (config.SongShen)
                {
                    Nv.transform.eulerAngles = Vector3.zero;
                    Nv.transform.localScale = Vector3.one;
                    Nv.transform.localPosition = new Vector3(140f, -292f, 0);
                }
                else
                {
                    Nv.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                }

                LevelGiftButtonBG.transform.parent.gameObject.SetActive(false);
                CDKEYButtonBG.transform.parent.gameObject.SetActive(true);
                OnLineButtonBG.transform.parent.gameObject.SetActive(false);
                LevelGiftPanel.SetActive(false);
                JiHuoMaPanel.SetActive(true);
                Title.spriteName = "jihuoma";
                _UIMsgReceive.JiaZai.SetActive(false);
                break;
            case ONLINE:
                LevelGiftButtonBG.transform.parent.gameObject.SetActive(false);
                CDKEYButtonBG.transform.parent.gameObject.SetActive(false);
                OnLineButtonBG.transform.parent.gameObject.SetActive(true);
                LevelGiftPanel.SetActive(true);
                JiHuoMaPanel.SetActive(false);
                Title.spriteName = "zaixian";
                DespLabel.text = "当您的在线时长达到要求时,可以领取对应的奖励,在线时长是可以累积的哦!";
                ScrollBar.barSize = 0.1643f;
                ScrollBar.Karl_IsChange = true;
                break;
        }
        // Resizes the title to the native size of its new sprite.
        Title.MakePixelPerfect();
    }
}
