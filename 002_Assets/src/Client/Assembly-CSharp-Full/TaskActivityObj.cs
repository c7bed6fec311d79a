/*
 * Fills one activity card from values that TaskActivity copies in. SetDate then draws its picture,
 * title, time, level and description, builds up to eight reward icons and, for the daily type,
 * asks the server for a completion count. While the card is enabled, IconTalk listens for message
 * 13314 and appends this card's count. Each reward icon waits in RefreshItem until its item
 * description is known, then loads its image through LoadDone2, which shares one material per icon
 * id. Go_Click reads GoPos and starts automatic path-finding to that place.
 */
using System.Collections;
using System.Collections.Generic;

using UnityEngine;

using ZalvaNo;



public class TaskActivityObj : MonoBehaviour

{



    public UITexture mBG;

    public Transform ItemTran;

    public Transform TimeObj;

    public Transform LevelObj;

    public UISprite SelectedEffect;

    public UILabel mTitle;

    public UILabel mTimeLabel;

    public UILabel mLevel;

    public UILabel mDesp;

    public UILabel mCountLabel;

    public GameObject ItemPrefab;

    public TaskActivityDrag mTaskActivityDrag;



    #region "activity参数"



    public string Type = string.Empty;

    public int ID = -1;

    public string Name = string.Empty;

    public string NameID = string.Empty;

    public string TimeState = string.Empty;

    public string mTime = string.Empty;

    public string mVipCount = string.Empty;

    public string GoPos = string.Empty;

    public string Level = string.Empty;

    public string Drop = string.Empty;

    public string Desp = string.Empty;

    public string HDTSID = string.Empty;

    public string HDTSTime = string.Empty;

    private UIMsgReceive mUIMsgReceive;

    /// <summary>
    /// Glow frame from 1 to 4; it advances every 0.2 s of unscaled time and wraps back to 1.
    /// </summary>
    private int SelectedState = 1; // 发光图片切换状态

    private float sTime; // 时间叠加

    /// <summary>
    /// Carried through the image download so the callback knows which icon id and which texture to
    /// update.
    /// </summary>
    private struct LoadParam
    {

        public string IconID;

        public UITexture ItemTex;

    }

    /// <summary>
    /// Reward items whose description has been found.
    /// </summary>
    private List<SevenDayItem> Items = new List<SevenDayItem>();



    #endregion



    #region "item参数"



    public Shader Item_Shader;

    /// <summary>
    /// One material per icon id, so rewards that use the same icon share it.
    /// </summary>
    private Dictionary<string, Material> ItemMat = new Dictionary<string, Material>();



    #endregion



    void OnEnable()
    {

        // The listener is registered only while the card is enabled, so a disabled card misses
        // count replies.
        MsgDispatch.AddListener(13314, IconTalk);

    }



    void OnDisable()
    {

        MsgDispatch.RemoveListener(13314, IconTalk);

    }



    void Start()
    {
        

        mUIMsgReceive = Global.mUIReceive.GetComponent<UIMsgReceive>();

    }



    void Update()
    {

        if (SelectedEffect.atlas != null)
        {

            sTime += Time.deltaTime / Time.timeScale;

            if (sTime >= 0.2f)
            {

                sTime = 0;

                SelectedState++;

                if (SelectedState > 4)
                {

                    SelectedState = 1;

                }

                SelectedEffect.spriteName = "000" + SelectedState;

            }



        }



    }



    void IconTalk(object param)
    {

        Dictionary<object, object> mTalkData = (Dictionary<object, object>)param;

        int mWindowID = (int)mTalkData["windowid"];

        int mTalkID = (int)mTalkData["talkid"];



        // Only replies for window 67 whose talkid equals ID + 1 belong to this card.
        if (mWindowID == 67 && mTalkID == 1 + ID)
        {

            // Drops everything after the first '?' and splits the rest on '_': e.g. "3_5?x"
            // appends "3 / 5" followed by mVipCount. Because the text is appended, a second reply
            // adds another count.
            string msg = ((string)mTalkData["msg"]).Split('?')[0];

            mCountLabel.text += "  [ffffff]" + msg.Split('_')[0] + " / " + (msg.Split('_')[1]) + "[-] " + mVipCount;

        }

    }



    void LoadPicDown(object retValue, object param)
    {

        byte[] vRetValue = (byte[])retValue;



        if (vRetValue != null)
        {

            string id = System.Convert.ToString(param);

            Texture2D tex = Global.byte2texture(vRetValue);

            mBG.mainTexture = tex;

        }

    }



    public void SetDate()
    {

        mBG.mainTexture = Global.TextAssetToTexture("TaskActivity/" + NameID);



        mBG.MakePixelPerfect();

        mTitle.text = Name;

        mTimeLabel.text = mTime;



        int idata = 100;

        // "Lv.30" becomes 30; if parsing fails, TryParse sets idata to 0, so the label turns
        // green.
        int.TryParse(Level.Replace("Lv.", string.Empty), out idata);

        // The label is green when the character's level reaches the requirement or the character
        // has any rebirth level.
        if (Global.mInterClient.mMainCharacter.mLevel >= idata || Global.mInterClient.mMainCharacter.mRebornLevel > 0)
        {

            mLevel.color = Color.green;

        }

        else
        {

            mLevel.color = Color.red;

        }



        mLevel.text = Level;

        mDesp.text = Desp;



        if (string.IsNullOrEmpty(Desp))
        {

            TimeObj.localPosition = new Vector3(0f, -46f, 0f);

            LevelObj.localPosition = new Vector3(0f, -69f, 0f);

        }



        CreatReward();



        // The daily type shows a completion-count label and requests its values with ID + 101; the
        // reply arrives later in IconTalk. Other types hide the label.
        if (Type == "每日必做")
        {

            mCountLabel.gameObject.SetActive(true);

            mCountLabel.text = "[fcf476]完成次数   :[-]";

            mCountLabel.transform.localPosition = new Vector3(-95f, -66f, 0f);

            TimeObj.localPosition = new Vector3(0f, -36f, 0f);

            LevelObj.localPosition = new Vector3(0f, -56f, 0f);

            Global.mInterClient.IconTalk("mrhdinfo", string.Empty, (ID + 101).ToString());

        }

        else
        {

            mCountLabel.gameObject.SetActive(false);

            TimeObj.localPosition = new Vector3(0f, -46f, 0f);

            LevelObj.localPosition = new Vector3(0f, -69f, 0f);

        }



    }



    public void Go_Click()
    {

        // An empty GoPos does nothing.
        if (!string.IsNullOrEmpty(GoPos))
        {

            // 結束自動戰鬥

            if (DisplayMap.mTarget != null)
            {

                DisplayMap.mTarget.StopMove();

            }



            // Automatic fighting and task-walking flags are cleared before the new route starts.
            DisplayMap.mIsDoTask = false;

            DisplayMap.mIsDoingTask = false;

            DisplayMap.mIsCrossAuto = false;

            DisplayMap.mAutoFightState = 0;



            MsgDispatch.SendMsg(32809, 7, false);



            string mLastFindMap = string.Empty;

            string mLastFindTargetName = string.Empty;

            int mLastFindMapX = 0;

            int mLastFindMapY = 0;



            // GoPos is read as underscore-separated fields: 0 is the map, 1 is x, 2 is y and 4 is
            // the target name; field 3 is not read. E.g. "m_10_20_k_n" gives map "m", position
            // (10, 20) and target "n"; missing or non-numeric fields stay empty or 0.
            if (GoPos.Split('_').Length > 0)
            {

                mLastFindMap = GoPos.Split('_')[0];

            }



            if (GoPos.Split('_').Length > 1)
            {

                int.TryParse(GoPos.Split('_')[1], out mLastFindMapX);

            }



            if (GoPos.Split('_').Length > 2)
            {

                int.TryParse(GoPos.Split('_')[2], out mLastFindMapY);

            }



            if (GoPos.Split('_').Length > 4)
            {

                mLastFindTargetName = GoPos.Split('_')[4];

            }



            DisplayMap.mLastFindMap = mLastFindMap;

            DisplayMap.mLastFindMapX = mLastFindMapX;

            DisplayMap.mLastFindMapY = mLastFindMapY;

            DisplayMap.mLastFindTargetName = mLastFindTargetName;

            DisplayMap.mWalk = 1;



            DisplayMap.CrossAutoFindRoad(mLastFindMap, mLastFindMapX, mLastFindMapY, mLastFindTargetName, 1, true, false, 2);

        }

    }



    void CreatReward()
    {

        if (!string.IsNullOrEmpty(Drop))
        {

            // Drop lists item type ids separated by '_'.
            string[] datas = Drop.Split('_');



            for (int i = 0; i < datas.Length; i++)
            {

                if (!string.IsNullOrEmpty(datas[i]))
                {

                    // Only indices 0 to 7 are drawn; the method stops at the first non-empty entry
                    // beyond them.
                    if (i > 7)
                    {

                        return;

                    }



                    GameObject mItemPrefab = Object.Instantiate(ItemPrefab) as GameObject;

                    mItemPrefab.name = datas[i];

                    mItemPrefab.transform.parent = ItemTran;

                    mItemPrefab.transform.localScale = new Vector3(0.52083f, 0.52083f, 1);



                    // mItemY holds the horizontal offset and mItemX the vertical one. Icons go
                    // four to a row, 56 units apart, with rows running downward: index 5 lands at
                    // (56, -56). Empty entries are skipped but keep their index, so they leave a
                    // gap.
                    float mItemY = 0, mItemX = 0;

                    mItemY = ((i % 4) * 56f);

                    mItemX = -(i / 4) * 56f;

                    mItemPrefab.transform.localPosition = new Vector3(mItemY, mItemX, 0f);



                    SevenDayItem mDayItem = mItemPrefab.GetComponent<SevenDayItem>();



                    if (mDayItem.ItemBG != null)
                    {
                        mDayItem.ItemBG.gameObject.SetActive(true);
                    }

                    if (mDayItem.UpGradeCount != null)
                    {
                        mDayItem.UpGradeCount.text = string.Empty;
                    }

                    if (mDayItem.Tips != null)
                    {
                        mDayItem.Tips.gameObject.SetActive(false);
                    }


                    // A non-numeric id gives TypeID 0.
                    int.TryParse(datas[i], out mDayItem.TypeID);
                    mDayItem.Pos = int.MaxValue;

                    if (mDayItem.Num != null)
                    {
                        mDayItem.Num.text = string.Empty;
                    }


                    mDayItem.init(this.gameObject, int.MaxValue);

                    StartCoroutine(RefreshItem(mDayItem));

                }

            }

        }

    }



    /// <summary>
    /// Waits waitCount seconds. If the item description is still missing, it requests it and checks
    /// again every 0.5 s until it arrives. The shared description table is locked while it is read.
    /// </summary>
    private IEnumerator RefreshItem(SevenDayItem mItem, float waitCount = 0f)
    {

        yield return new WaitForSeconds(waitCount);



        if (mItem != null)
        {

            lock (Global.mInterClient.mItemDesp2)
            {

                if (!Global.mInterClient.mItemDesp2.ContainsKey(mItem.TypeID))
                {

                    Global.mInterClient.GetItemDesp(mItem.TypeID, string.Empty);

                    StartCoroutine(RefreshItem(mItem, 0.5f));

                }

                else
                {

                    Items.Add(mItem);



                    string mIconID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[mItem.TypeID].mIconID);



                    mItem.OpenEffect = true;

                    mItem.StartLoading = true;

                    // The int overload of Random.Range excludes 4, so the effect id is 0 to 3.
                    mItem.mEffectID = Random.Range(0, 4);



                    int mQuality = Global.mInterClient.mItemDesp2[mItem.TypeID].mQuality;

                    mItem.EffectColor = EquipUtil.GetEffectColor(mQuality);

                    // If this quality has no colour, the effect is turned off.
                    if (mItem.EffectColor.Equals(string.Empty))

                        mItem.OpenEffect = false;



                    string mIconPath = "data/i/" + mIconID + ".png";

                    LoadParam mLoadParam = new LoadParam();

                    mLoadParam.IconID = mIconID;

                    mLoadParam.ItemTex = mItem.ItemTex;

                    Global.netload.LoadData(mIconPath, LoadDone2, mLoadParam, false);



                }

            }

        }

    }



    // 当物品图片下载完成

    void LoadDone2(object retValue, object param)
    {

        LoadParam vParam = (LoadParam)param;



        // A cached material for this icon is reused and the downloaded bytes are ignored;
        // otherwise a new material is built from Item_Shader and cached, but only if the bytes
        // decode to a texture.
        if (ItemMat.ContainsKey(vParam.IconID))
        {

            vParam.ItemTex.material = ItemMat[vParam.IconID];

        }

        else
        {

            byte[] vRetValue = (byte[])retValue;

            if (vRetValue != null)
            {

                Texture2D tex = Global.byte2texture(vRetValue);

                if (tex != null)
                {

                    Material mat = new Material(Item_Shader);

                    mat.mainTexture = tex;

                    vParam.ItemTex.material = mat;

                    ItemMat[vParam.IconID] = mat;

                    tex = null;

                }

                vRetValue = null;

            }

        }



    }



    // 点击Icon显示Tip

    private void Selected_Click(GameObject obj)
    {

        SevenDayItem mDayItem = obj.GetComponent<SevenDayItem>();



        // Only items with a non-zero TypeID open the tip panel.
        if (mDayItem != null)
            if (mDayItem.TypeID != 0)
            {

                ItemTipPanel.Instance.Init(null, mDayItem.TypeID, string.Empty, true, true, -1, false);

            }



    }



    public void PlaySound()
    {

        Global.OpenCloseSound();

    }



}
