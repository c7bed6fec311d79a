/*
 * Builds a paged list of activity cards for one of two menu types. Requestor picks the type and
 * starts a coroutine that compares a server version number with one stored in PlayerPrefs,
 * downloading a fresh data file into the local cache when the server's is higher. GetData then
 * loads the cached file or a bundled copy, loadXml parses its JSON into TaskActivityParam records,
 * and CreatObjs creates one card per record plus one page dot per four cards. CurPage is shared
 * state: the page dots and TaskActivityDrag both write it, and TaskActivityDrag scrolls the card
 * row to match it.
 */
using System.Collections;
using System.Collections.Generic;

using System.IO;

using UnityEngine;

using ZalvaNo.InterSource;



public class TaskActivity : CustomBehavior

{



    public UIPanel ObjPanel;

    public Transform ObjTran;

    public Transform PointTran;

    public GameObject ObjPrefab;

    public GameObject PointPrefab;

    public string mType = string.Empty;

    /// <summary>
    /// Number of pages at four cards each, set by SetPage.
    /// </summary>
    public int Page = 0; //总页数

    /// <summary>
    /// Zero-based page index; TaskActivityDrag.Update slides the card row towards it.
    /// </summary>
    public int CurPage = 0;//当前页

    public int ClickPage = 0;//点击页

    /// <summary>
    /// Page dots in index order; which one is highlighted follows CurPage.
    /// </summary>
    public List<TaskActivityPoint> DownPoints = new List<TaskActivityPoint>();

    /// <summary>
    /// Parsed records; the list is cleared before each parse, so a reload replaces them.
    /// </summary>
    private List<TaskActivityParam> mObjs = new List<TaskActivityParam>();

    private UIGrid PointGrid;



    /// <summary>
    /// Fields mirror the JSON keys; a key missing from a record leaves that string null and ID at
    /// 0.
    /// </summary>
    private struct TaskActivityParam
    {

        public string Type;

        public int ID;

        public string Name;

        public string NameID;

        public string TimeState;

        public string mTime;

        public string VipCount;

        public string GoPos;

        public string Level;

        public string Drop;

        public string Desp;

    }



    void Awake()

    {

        PointGrid = PointTran.GetComponent<UIGrid>();

    }



    void Start()

    {
        // Shows the shared loading indicator; CreatObjs hides it once the cards exist.
        Global.uiMsgReceive.JiaZai.SetActive(true);

    }



    public override void Requestor(FullShieldWindowMsg menu)

    {

        // The menu name decides both which version check runs and which cached file GetData reads
        // later; any other name starts nothing.
        this.mType = menu.menu;



        switch (mType)

        {

            case "定时活动":

                {

                    StartCoroutine("GetActivityVersion");

                }

                break;

            case "每日必做":

                {

                    StartCoroutine("GetTaskVersion");

                }

                break;

            default:

                break;

        }



    }



    /// <summary>
    /// Refreshes the cached activity file when the server's version is higher than the stored one,
    /// which defaults to 4 when nothing is saved; e.g. server text "5" triggers a download, while
    /// "4" or non-numeric text keeps the cache. The stored version is raised only after the new
    /// file is written, and GetData runs in every case, so a failed check falls back to the
    /// existing copy.
    /// </summary>
    IEnumerator GetActivityVersion()
    {

        string netpath = "http://" + Global.GetBestIP() + "/asset/wzzb/data/xml/TesewanfaXml/";

        WWW getVersion = new WWW(netpath + "activityversion.inf");



        yield return getVersion;



        if (getVersion.error != null)
        {

            Global.AFDebug(getVersion.error);

        }

        else
        {

            int newVersion = 0;

            if (int.TryParse(getVersion.text, out newVersion))
            {

                int oldVersion = 0;

                oldVersion = PlayerPrefs.GetInt("ActivityVersion", 4);

                if (newVersion > oldVersion)
                {

                    WWW rchd = new WWW("http://" + Global.GetBestIP() + "/asset/wzzb/data/xml/TesewanfaXml/rchd.xml");

                    yield return rchd;



                    if (rchd.error != null)
                    {

                        Global.AFDebug(rchd.error);

                    }

                    else
                    {

                        Global.WriteBytes(StaticData.SavePath + "/cache/data/xml/TesewanfaXml/rchd.xml", rchd.bytes);



                        PlayerPrefs.SetInt("ActivityVersion", newVersion);

                    }

                }

            }

        }


        GetData();



    }



    /// <summary>
    /// Same check for the daily task file, with a stored default of 9; the cache folder is created
    /// before the file is written.
    /// </summary>
    IEnumerator GetTaskVersion()
    {

        WWW getVersion = new WWW("http://" + Global.GetBestIP() + "/asset/wzzb/data/xml/TesewanfaXml/taskversion.inf");

        yield return getVersion;



        if (getVersion.error != null)
        {

            Global.AFDebug(getVersion.error);

        }

        else
        {

            string Version = getVersion.text;

            int newVersion = 0;

            int oldVersion = PlayerPrefs.GetInt("TaskVersion", 9);

            if (int.TryParse(Version, out newVersion))
            {

                string directoryPath = StaticData.SavePath + "/cache/data/xml/TesewanfaXml/";

                if (newVersion > oldVersion)
                {

                    Directory.CreateDirectory(directoryPath);

                    WWW fbxt = new WWW("http://" + Global.GetBestIP() + "/asset/wzzb/data/xml/TesewanfaXml/fbxt.xml");

                    yield return fbxt;



                    if (fbxt.error != null)
                    {

                        Global.AFDebug(fbxt.error);

                    }

                    else
                    {

                        Global.WriteBytes(StaticData.SavePath + "/cache/data/xml/TesewanfaXml/fbxt.xml", fbxt.bytes);

                        PlayerPrefs.SetInt("TaskVersion", newVersion);

                    }

                }

            }

        }


        GetData();

    }



    void GetData()
    {

        string Path = string.Empty;

        switch (mType)

        {

            case "定时活动":

                {

                    Path = StaticData.SavePath + "/cache/data/xml/TesewanfaXml/rchd.xml";

                }

                break;

            case "每日必做":

                {

                    Path = StaticData.SavePath + "/cache/data/xml/TesewanfaXml/fbxt.xml";

                }

                break;

            default:

                break;

        }



        if (File.Exists(Path))
        {

            Path = "file://" + Path;

        }

        else
        {

            Path = Global.ASSERT_PATH + Path.Substring(Path.LastIndexOf("TesewanfaXml/"));

        }



        StartCoroutine(loadXml(Path));



    }



    IEnumerator loadXml(string Path)
    {

        WWW getData = new WWW(Path);

        yield return getData;



        if (getData.error != null)
        {

            Global.AFDebug(getData.error);

        }

        else
        {

            // Empty text skips parsing, so no cards are built.
            if (!string.IsNullOrEmpty(getData.text))
            {

                try
                {

                    string file = System.Text.Encoding.UTF8.GetString(getData.bytes);



                    // Despite the .xml name, the content is read as a JSON array with one object
                    // per card.
                    JsonData jd = JsonMapper.ToObject(file.Trim());

                    if (jd != null)
                    {

                        mObjs.Clear();



                        for (int i = 0; i < jd.Count; i++)
                        {

                            JsonData mObj = jd[i];

                            TaskActivityParam obj;

                            obj = new TaskActivityParam();

                            obj.Type = mType;



                            if (LoginController.JsonDataContainsKey(mObj, "id"))
                            {
                                // Ids are stored as strings; a value that does not parse leaves ID
                                // at 0.
                                int.TryParse((string)mObj["id"], out obj.ID);
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "name"))
                            {
                                obj.Name = (string)mObj["name"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "name_id"))
                            {
                                obj.NameID = (string)mObj["name_id"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "time_state"))
                            {
                                obj.TimeState = (string)mObj["time_state"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "time"))
                            {
                                obj.mTime = (string)mObj["time"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "vipcount"))
                            {
                                obj.VipCount = (string)mObj["vipcount"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "position"))
                            {
                                obj.GoPos = (string)mObj["position"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "level"))
                            {
                                obj.Level = (string)mObj["level"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "reward"))
                            {
                                obj.Drop = (string)mObj["reward"];
                            }

                            if (LoginController.JsonDataContainsKey(mObj, "desp"))
                            {
                                obj.Desp = (string)mObj["desp"];
                            }

                            mObjs.Add(obj);

                        }

                    }

                    // Cards are built inside the try, so a parse error logs its message and leaves
                    // the list unbuilt.
                    CreatObjs();

                }

                catch (System.Exception error)
                {

                    Global.AFDebug(error.Message);

                }

            }

        }



    }



    void CreatObjs()
    {

        // Cards sit 252 units apart in a single row, e.g. the sixth card (i = 5) is placed at x =
        // 1260.
        for (int i = 0; i < mObjs.Count; i++)
        {

            GameObject mObjPrefab = Object.Instantiate(ObjPrefab) as GameObject;

            mObjPrefab.name = mObjs[i].ID.ToString();

            mObjPrefab.transform.parent = ObjTran;

            mObjPrefab.transform.localScale = Vector3.one;

            mObjPrefab.transform.localPosition = new Vector3(252f * i, 24f, 0f);



            TaskActivityObj mTaskActivityObj = mObjPrefab.GetComponent<TaskActivityObj>();

            mTaskActivityObj.Type = mObjs[i].Type;

            mTaskActivityObj.ID = mObjs[i].ID;

            mTaskActivityObj.Name = mObjs[i].Name;

            mTaskActivityObj.NameID = mObjs[i].NameID;

            mTaskActivityObj.TimeState = mObjs[i].TimeState;

            mTaskActivityObj.mTime = mObjs[i].mTime;

            mTaskActivityObj.mVipCount = mObjs[i].VipCount;

            mTaskActivityObj.GoPos = mObjs[i].GoPos;

            mTaskActivityObj.Level = mObjs[i].Level;

            mTaskActivityObj.Drop = mObjs[i].Drop;

            mTaskActivityObj.Desp = mObjs[i].Desp;

            // SetDate must come after the field copies, because it reads them to fill the card.
            mTaskActivityObj.SetDate();



            // Linking the card's drag handler to this list lets swipes on any card change CurPage.
            mTaskActivityObj.mTaskActivityDrag.mTaskActivity = this;

        }



        // Resetting the panel puts the row back at page 0, matching the CurPage = 0 that SetPage
        // sets.
        ReSetDragPanel();

        SetPage();



        Global.uiMsgReceive.JiaZai.SetActive(false);

    }



    void SetPage()
    {

        // Rounds up to whole pages of four: 8 cards give 2 pages, 9 give 3, and no cards give no
        // dots.
        if (mObjs.Count % 4 == 0)
        {

            Page = mObjs.Count / 4;

        }

        else
        {

            Page = mObjs.Count / 4 + 1;

        }



        DownPoints.Clear();



        for (int i = 0; i < Page; i++)
        {

            GameObject mObjPrefab = Object.Instantiate(PointPrefab) as GameObject;

            mObjPrefab.name = i.ToString();

            mObjPrefab.transform.parent = PointTran;

            mObjPrefab.transform.localScale = Vector3.one;

            mObjPrefab.transform.localPosition = Vector3.zero;



            TaskActivityPoint mTaskActivityPoint = mObjPrefab.GetComponent<TaskActivityPoint>();

            mTaskActivityPoint.Index = i;

            mTaskActivityPoint.Num.text = (i + 1).ToString();



            // Each dot passes itself as the parameter, so Page_Click learns which index was
            // pressed.
            EventDelegate mDelegate = new EventDelegate(this, "Page_Click");

            mDelegate.parameters[0] = new EventDelegate.Parameter(mTaskActivityPoint);

            EventDelegate.Add(mTaskActivityPoint.mButton.onClick, mDelegate);



            EventDelegate Delegate = new EventDelegate(this, "PlaySound");

            EventDelegate.Add(mTaskActivityPoint.mButton.onPress, Delegate);



            // Dot 0 starts highlighted, matching CurPage = 0 below.
            if (i == 0)

            {
                mTaskActivityPoint.BG.spriteName = "quan_b";
            }

            else

            {

                mTaskActivityPoint.BG.spriteName = "quan_a";

            }



            DownPoints.Add(mTaskActivityPoint);

        }



        CurPage = 0;

        // The grid spaces the dots 50 units apart once all of them have been added.
        PointGrid.cellWidth = 50f;

        PointGrid.Reposition();



    }



    /// <summary>
    /// Jumps to the pressed dot's page and updates the highlight on every dot; the row then slides
    /// there through TaskActivityDrag.Update.
    /// </summary>
    public void Page_Click(object sender)
    {

        if (sender != null)
        {

            TaskActivityPoint mPoint = (TaskActivityPoint)sender;

            if (mPoint != null)
            {

                CurPage = mPoint.Index;



                for (int i = 0; i < DownPoints.Count; i++)
                {

                    if (DownPoints[i].Index == CurPage)
                    {

                        DownPoints[i].BG.spriteName = "quan_b";

                    }

                    else
                    {

                        DownPoints[i].BG.spriteName = "quan_a";

                    }

                }

            }

        }

    }



    void ReSetDragPanel()

    {

        // These are the page-0 targets used by TaskActivityDrag.Update: position (-264, 62) and
        // clip offset (-10, 0). The clip width of 1000 plus twice the softness of 11 gives a step
        // of 1022 units per page.
        ObjTran.localPosition = new Vector3(-264f, 62f, 0f);

        ObjPanel.clipOffset = new Vector2(-10f, 0f);

        ObjPanel.baseClipRegion = new Vector4(374f, -72f, 1000f, 660f);

        ObjPanel.clipSoftness = new Vector2(11f, 11f);

    }



    public void PlaySound()
    {

        Global.OpenCloseSound();

    }



}
