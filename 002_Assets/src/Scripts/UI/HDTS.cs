/*
 * Shows a reusable popup for a server-pushed activity notice. A '#'-separated message is parsed
 * into an activity ID, either a destination or two server scripts, an NPC name, body text, artwork
 * and up to four reward items. AFUIInit fetches the XML parser from the "UI" object and passes the
 * message with the static HDTSSeed to SetDate; SetDate clears the panel, fills it per ID and calls
 * ShowHDTS to activate it, set the artwork and play a sound. Reward icons load later through the
 * GetItemTexture coroutine and the LoadDone callback. The buttons reach FlyTo, NoGo, ShowSurePanel
 * and GoToPK through the function names SetDate and ShowSurePanel assign, and FlyTo, NoGo and
 * GoToPK each close the panel through Close_This.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// SetDate rewrites most of these inspector references on every call, so one instance can show one
/// notice after another.
/// </summary>
public class HDTS : AFUI
{
    public UITexture BossTex;
    public UISprite SelectedEffect;
    public UILabel mTitle;
    public UILabel Content;
    public UILabel LeftButton;
    public UILabel RightButton;
    public Transform ItemTran;
    public BoxCollider NameClick;
    public UIButtonMessage LeftButtonMSG;
    public UIButtonMessage RightButtonMSG;
    public GameObject Gou;
    public GameObject MSG;
    public GameObject NoMore;
    public GameObject RUS;
    public GameObject ItemPrefab;
    public GameObject dashijian;
    public UIGrid mGrid;
    /// <summary>
    /// Parsed from field 0; it selects the title, artwork and button behaviour. A non-numeric field
    /// leaves it 0, which reaches the default case of SetDate.
    /// </summary>
    public int ID;
    public UIMsgReceive mUIMsg;
    public XmlDataParse _Xml;
    /// <summary>
    /// Frame index of the selection sprite, which SetSelectedEffect keeps in 1..4.
    /// </summary>
    int SelectedState = 1;

    string MapName;
    string Path;
    string PKMSG;
    string NPCName;
    /// <summary>
    /// Only parsed for messages without a client_talk marker, and not cleared by SetDate, so
    /// client_talk notices leave the previous coordinates here.
    /// </summary>
    int Pos_X;
    int Pos_Y;
    /// <summary>
    /// The message with any '?' suffix removed; NoGo sends it with CloseNPCTask when the notice is
    /// declined.
    /// </summary>
    string mParam = string.Empty;
    /// <summary>
    /// -1 means no arena seed. Only case 100 assigns it, and NoGo uses it to tell arena notices
    /// apart.
    /// </summary>
    int mSeed;
    /// <summary>
    /// Set for an unknown ID so that NoGo does not send CloseNPCTask for a notice that was never
    /// shown.
    /// </summary>
    bool Error = false;

    /// <summary>
    /// Server scripts taken from fields 2 and 3 of client_talk messages; when non-empty they
    /// replace the built-in actions of FlyTo and NoGo.
    /// </summary>
    string qianwangshenmo = string.Empty;
    string meikongshenmo = string.Empty;

    /// <summary>
    /// Static so that it can be set before the panel exists; AFUIInit passes it to SetDate.
    /// </summary>
    public static int HDTSSeed = -1;
    /// <summary>
    /// Static, so the choice made through NoRecMore outlives this panel instance.
    /// </summary>
    public static bool RecPKHDTS = true;

    public override void AFUIInit(object param)
    {
        mUIMsg = GameObject.Find("UI").GetComponent<UIMsgReceive>();

        // The message is only shown when the shared receiver exists and param is a non-empty
        // string. param must be a string, because the cast below throws for other types.
        if (mUIMsg != null)
        {
            _Xml = mUIMsg._xmlDataParse;

            if (param != null)
            {
                string paramStr = (string)param;
                if (!string.IsNullOrEmpty(paramStr))
                {
                    SetDate(paramStr, HDTSSeed);
                }
            }
        }

    }

    void Start()
    {
        // The selection sprite starts hidden; SetSelectedEffect only changes its frame and never
        // shows it.
        SelectedEffect.gameObject.SetActive(false);
    }
    void SetSelectedEffect()
    {
        // Cycles 1, 2, 3, 4, 1: from 4 the value becomes 5, wraps to 1 and gives the sprite name
        // "0001".
        SelectedState++;
        if (SelectedState > 4)
        {
            SelectedState = 1;
        }
        SelectedEffect.spriteName = "000" + SelectedState.ToString();
    }

    public void SetDate(string msg, int seed = -1)
    {
        // Everything from the first '?' on is dropped before parsing and before mParam is stored.
        msg = msg.Split('?')[0];
        mParam = msg;
        Error = false;
        // Every text and function name is cleared so nothing from the previous notice survives.
        // The lines below then restore the default travel and decline buttons.
        mTitle.text = LeftButtonMSG.functionName = RightButtonMSG.functionName = LeftButton.text = RightButton.text = PKMSG = NPCName = string.Empty;

        ID = 0;
        mSeed = -1;
        NameClick.enabled = false;
        LeftButtonMSG.functionName = "FlyTo";
        LeftButton.text = "立即前往";
        RightButtonMSG.functionName = "NoGo";
        RightButton.text = "我 没 空";
        MSG.SetActive(true);
        NoMore.SetActive(false);
        RUS.SetActive(false);
        LeftButtonMSG.gameObject.SetActive(true);
        qianwangshenmo = meikongshenmo = string.Empty;
        // Children are walked from the end so that detaching does not shift the indices still to
        // visit. Only reward items (SevenDayItem) are removed. Detaching before Destroy takes them
        // out of ItemTran at once, because Destroy finishes later in the frame, so the grid does
        // not lay them out again.
        for (int c = ItemTran.childCount - 1; c >= 0; c--)
        {
            Transform child = ItemTran.GetChild(c);
            if (child.GetComponent<SevenDayItem>() != null)
            {
                child.parent = null;
                Destroy(child.gameObject);
            }
        }

        // Without any '#' the panel keeps the cleared state.
        if (!msg.Contains("#"))
        {
            return;
        }

        // A client_talk message needs at least 6 fields and any other message needs 8. A shorter
        // message returns with the panel cleared.
        if (msg.Contains("event:client_talk"))
        {
            if (msg.Split('#').Length < 6)
            {
                return;
            }
        }
        else
        {
            if (msg.Split('#').Length < 8)
            {
                return;
            }
        }
        // Field layout: 0 is the ID; 1 is the map name or a client_talk marker (for ID 100, the
        // text after ':' is the arena message); 2 and 3 are X and Y or two scripts; 4 is the NPC
        // name; 5 the body; 6 the texture; 7 item IDs joined by '_'. Example:
        // "5#MapA#120#80#NpcB#Hi#local:x.png#1001_1002" gives ID 5, position 120/80 and items 1001
        // and 1002.
        int.TryParse(msg.Split('#')[0], out ID);
        MapName = msg.Split('#')[1];

        string _tmpItemListStr = string.Empty;
        string NPCTexture = string.Empty;

        if (MapName.Contains("event:client_talk"))
        {
            qianwangshenmo = msg.Split('#')[2];
            meikongshenmo = msg.Split('#')[3];

            // client_talk1 hides the decline button. Only client_talk messages touch this flag, so
            // other notices keep the state the last one left.
            if (MapName == "event:client_talk1")
            {
                RightButtonMSG.gameObject.SetActive(false);
            }
            else
            {
                RightButtonMSG.gameObject.SetActive(true);
            }
        }
        else
        {
            int.TryParse(msg.Split('#')[2], out Pos_X);
            int.TryParse(msg.Split('#')[3], out Pos_Y);
        }
        // For client_talk messages fields 6 and 7 are optional, and these nested checks read each
        // one only when it exists. Content keeps its old text if field 5 is absent.
        if (msg.Split('#').Length > 4)
        {
            NPCName = msg.Split('#')[4];
            if (msg.Split('#').Length > 5)
            {
                Content.text = msg.Split('#')[5];
                if(msg.Split('#').Length > 6)
                {
                    NPCTexture = msg.Split('#')[6];
                    if(msg.Split('#').Length > 7)
                    {
                        _tmpItemListStr = msg.Split('#')[7];
                    }
                }
            }
        }
        // A value containing "local" is read as "prefix:file" and mapped under the hdts folder, so
        // "local:x.png" becomes Global.ASSERT_PATH + "hdts/x.png". Any other value is kept as
        // given.
        if (NPCTexture.Contains("local"))
        {
            Path = Global.ASSERT_PATH + "hdts/" + NPCTexture.Split(':')[1];
        }
        else
        {
            Path = NPCTexture;
        }

        Global.AFDebug(ID + "_" + MapName + "_" + Pos_X + "_" + Pos_Y + "_" + NPCName);
        // Each known ID sets a title and calls ShowHDTS. IDs 24, 99 and 100 also rework the
        // buttons first.
        switch (ID)
        {
            case 1:
                mTitle.text = "武林争霸！";
                ShowHDTS(ID);
                break;
            case 3:
                mTitle.text = "皇城争霸！";
                ShowHDTS(ID);
                break;
            case 5:
                mTitle.text = "天降宝箱！";
                ShowHDTS(ID);
                break;
            case 6:
                mTitle.text = "七煞魔君！";
                ShowHDTS(ID);
                break;
            case 11:
                mTitle.text = "双倍烤火！";
                ShowHDTS(ID);
                break;
            case 16:
                mTitle.text = "财神下凡啦！";
                ShowHDTS(ID);
                break;
            case 18:
                mTitle.text = "三神考验！";
                ShowHDTS(ID);
                break;
            case 19:
                mTitle.text = "阵营战！";
                ShowHDTS(ID);
                break;
            case 20:
                mTitle.text = "九幽炼狱！";
                ShowHDTS(ID);
                break;
            case 21:
                mTitle.text = "激情泡点！";
                ShowHDTS(ID);
                break;
            case 24:
                // Stops the player's current movement and cross-map auto travel before the
                // encounter prompt.
                if (DisplayMap.mTarget != null)
                {
                    DisplayMap.mTarget.StopMove();
                    DisplayMap.mIsCrossAuto = false;
                }

                dashijian.SetActive(false);

                //按键
                Transform lButton = LeftButtonMSG.transform.Find("Background");
                // Restyles the left button. Its x position depends on whether the right button is
                // showing, which the client_talk branch above decides.
                if (lButton != null)
                {
                    UISprite lButtonSprite = lButton.GetComponent<UISprite>();
                    if (lButtonSprite != null)
                    {
                        lButtonSprite.spriteName = "anniu_hong";
                        lButtonSprite.MakePixelPerfect();
                        lButton.localScale = new Vector3(0.8f, 0.8f, 1f);
                        LeftButton.text = "干他!";
                        LeftButton.transform.localPosition = new Vector3(-1f, -40f, 0f);
                        if (RightButtonMSG.gameObject.activeSelf)
                        {
                            LeftButtonMSG.transform.localPosition = new Vector3(20f, -80f, 0f);
                        }
                        else
                        {
                            LeftButtonMSG.transform.localPosition = new Vector3(105f, -80f, 0f);
                        }
                    }
                }

                // The right button gets the matching style and a fixed position.
                Transform rButton = RightButtonMSG.transform.Find("Background");
                if (rButton != null)
                {
                    UISprite rButtonSprite = rButton.GetComponent<UISprite>();
                    if (rButtonSprite != null)
                    {
                        rButtonSprite.spriteName = "anniu_lan";
                        rButtonSprite.MakePixelPerfect();
                        rButton.localScale = new Vector3(0.8f, 0.8f, 1f);
                        RightButton.text = "逃跑";
                        RightButton.transform.localPosition = new Vector3(-1f, -40f, 0f);
                        RightButtonMSG.transform.localPosition = new Vector3(220f, -80f, 0f);
                    }
                }

                //文字
                mTitle.text = "路遇危险!";
                // This title styling and the positions below are not covered by the reset at the
                // top of SetDate, so they stay on this instance for later notices.
                mTitle.fontSize = 44;
                mTitle.gradientTop = new Color(0.98039216f, 0.9019608f, 0.3529412f);
                mTitle.gradientBottom = new Color(0.6156863f, 0.3372549f, 0.07450981f);
                mTitle.effectStyle = UILabel.Effect.Outline;
                mTitle.effectColor = Color.black;
                mTitle.effectDistance = new Vector2(2f, 2f);
                mTitle.pivot = UIWidget.Pivot.Center;

                mTitle.transform.localScale = Vector3.one;
                mTitle.transform.localPosition = new Vector3(0f, 196f, 0f);

                Transform titleParent = mGrid.transform.parent.Find("0_Title"); //标题下图片
                if (titleParent != null)
                {
                    titleParent.localPosition = new Vector3(20f, -35f, 0f);
                }

                Transform contentParent = Content.transform.parent;
                if (contentParent != null)
                {
                    contentParent.localPosition = new Vector3(110f, 70f, 0f);
                }

                mGrid.transform.localPosition = new Vector3(160f, -30f, 0f);
                ShowHDTS(ID);
                break;
            case 25:
                mTitle.text = "公会副本！";
                ShowHDTS(ID);
                break;
            case 26:
                mTitle.text = "八荒魔魁！";
                ShowHDTS(ID);
                break;
            // An information notice: the NPC name becomes the title and only the relabelled right
            // button remains, so closing goes through NoGo.
            case 99:
                mTitle.text = NPCName;
                Content.color = Color.white;
                LeftButtonMSG.gameObject.SetActive(false);
                RightButton.text = "我知道了";
                RightButtonMSG.transform.localPosition = new Vector3(111f, -148f, 0f);
                ShowHDTS(ID);
                break;
            // Arena challenge. The left button first opens the confirm view, and the seed and
            // arena message are kept for GoToPK. '@' is stripped from the body, and the "no more"
            // tick box is shown.
            case 100:
                mTitle.text = "角斗场！";
                LeftButtonMSG.functionName = "ShowSurePanel";
                LeftButton.text = "接      受";
                RightButton.text = "取      消";
                mSeed = seed;
                PKMSG = MapName.Split(':')[1];
                if (msg.Split('#').Length > 5)
                {
                    Content.text = msg.Split('#')[5].Replace("@", string.Empty);
                }
                NameClick.enabled = true;
                NoMore.SetActive(true);
                ShowHDTS(ID);
                break;
            case 27:
                mTitle.text = "轮回之境！";
                ShowHDTS(ID);
                break;
            case 28:
                mTitle.text = "八珍玉食！";
                ShowHDTS(ID);
                break;
            // An unknown ID alerts, closes the panel and sets Error so NoGo stays silent.
            // Execution still goes on to the reward list below.
            default:    
                Error = true;
                Global.Alert("活动 " + ID + " 推送失败！");
                Close_This();
                break;
        }

        // A single ID gets a '_' appended so Split yields it plus an empty entry. For example,
        // "1001" becomes ["1001", ""], which builds one item and then stops at the empty entry.
        if (!string.IsNullOrEmpty(_tmpItemListStr))
        {
            if (!_tmpItemListStr.Contains("_"))
            {
                _tmpItemListStr += "_";
            }
            string[] itemArray = _tmpItemListStr.Split('_');
            if (itemArray.Length == 0)
            {
                mGrid.transform.parent.gameObject.SetActive(false);
            }
            else
            {
                mGrid.transform.parent.gameObject.SetActive(true);
                for (int i = 0; i < itemArray.Length; i++)
                {
                    // The loop stops at the first empty entry or at the fifth entry, so at most
                    // four icons are made. This early return repositions the grid itself, because
                    // the Reposition after the loop is skipped.
                    if (string.IsNullOrEmpty(itemArray[i]) || i > 3)
                    {
                        mGrid.Reposition();
                        return;
                    }
                    GameObject item = Instantiate(ItemPrefab) ;
                    item.name = itemArray[i];
                    item.transform.parent = ItemTran;
                    item.transform.localScale = new Vector3(0.7f, 0.7f, 1f);
                    item.transform.localPosition = Vector3.zero;
                    SevenDayItem _Item = item.GetComponent<SevenDayItem>();
                    _Item.init(gameObject, int.MaxValue);
                    int _itemTypeIdInt = 0;
                    // A non-numeric ID leaves TypeID at 0, and Selected_Click ignores such items.
                    int.TryParse(itemArray[i], out _itemTypeIdInt);
                    _Item.TypeID = _itemTypeIdInt;
                    _Item.Num.text = string.Empty;
                    // The item shows with an empty icon until LoadDone applies the downloaded
                    // texture.
                    StartCoroutine(GetItemTexture(_Item));
                }
            }
            mGrid.Reposition();
        }
        else
        {
            // With no item field, the whole reward area is hidden.
            mGrid.transform.parent.gameObject.SetActive(false);
        }
    }

    void FlyTo()
    {
        // A client_talk script replaces the built-in travel.
        if (!string.IsNullOrEmpty(qianwangshenmo))
        {
            Global.mInterClient.ServerScript(qianwangshenmo);
        }
        else
        {
            // Clears task and auto-fight flags so they do not take over movement, records the
            // target, then starts cross-map pathing to MapName at Pos_X/Pos_Y towards NPCName.
            if (Global.mInterClient != null && DisplayMap.mTarget != null)
            {
                DisplayMap.mTarget.StopMove();
                DisplayMap.mIsDoTask = false;
                DisplayMap.mIsDoingTask = false;
                DisplayMap.mIsCrossAuto = false;
                DisplayMap.mAutoFightState = (int)DisplayMap.AutoFightType.Noting;
                DisplayMap.mLastFindMap = MapName;
                DisplayMap.mLastFindMapX = Pos_X;
                DisplayMap.mLastFindMapY = Pos_Y;
                DisplayMap.mLastFindTargetName = NPCName;
                DisplayMap.mWalk = 1;
                DisplayMap.CrossAutoFindRoad(MapName, Pos_X, Pos_Y, NPCName);
                MsgDispatch.SendMsg((int)GameMsg.MsgType.MSG_SubmitFunctionUseSucceed, 7);
            }
        }

        Global.OpenCloseSound();
        Close_This();
    }

    /// <summary>
    /// Turns the arena notice into its confirm view. It hides the message and tick box, shows RUS,
    /// places the buttons symmetrically and rebinds the left button to GoToPK, so a second press
    /// confirms.
    /// </summary>
    void ShowSurePanel()
    {
        Global.OpenCloseSound();
        MSG.SetActive(false);
        NoMore.SetActive(false);
        RUS.SetActive(true);
        LeftButtonMSG.transform.localPosition = new Vector3(-140.0f,-120.0f,0.0f);
        RightButtonMSG.transform.localPosition = new Vector3(140.0f, -120.0f, 0.0f);
        LeftButtonMSG.functionName = "GoToPK";
        LeftButton.text = "确      认";
    }

    /// <summary>
    /// Closes first, then sends the stored seed and arena message. Nothing is sent without a
    /// connection client and a player target.
    /// </summary>
    void GoToPK()
    {
        Global.OpenCloseSound();
        Close_This();
        if (Global.mInterClient != null && DisplayMap.mTarget != null)
        {
            Global.mInterClient.PlayerTalk(mSeed, PKMSG);
        }
    }
    /// <summary>
    /// Declines the notice: a client_talk script runs if present, otherwise the stored message is
    /// reported with CloseNPCTask.
    /// </summary>
    void NoGo()
    {
        Global.OpenCloseSound();
        Close_This();
        if (!string.IsNullOrEmpty(meikongshenmo))
        {
            Global.mInterClient.ServerScript(meikongshenmo);
        }
        else
        {
            // Reporting is skipped for an unknown ID, and for an arena notice when the player has
            // ticked not to receive more.
            if (Error || (mSeed != -1 && !HDTS.RecPKHDTS))
                return;

            MsgDispatch.SendMsg((int)GameMsg.MsgType.CloseNPCTask, mParam);
        }

            
    }
    public void PKCheckName()
    {
        Global.OpenCloseSound();
    }
    /// <summary>
    /// Each click flips the tick mark; a shown tick means RecPKHDTS is false.
    /// </summary>
    public void NoRecMore()
    {
        if (Gou.activeSelf)
        {
            Gou.SetActive(false);
            HDTS.RecPKHDTS = true;
        }
        else
        {
            Gou.SetActive(true);
            HDTS.RecPKHDTS = false;
        }
    }

    void ShowHDTS(int ID)
    {
        gameObject.SetActive(true);
        // Artwork and position per ID. IDs 3 and 99 share art, 16 is also scaled to 0.8, and 20
        // skips MakePixelPerfect. IDs with no case, such as 27 and 28, keep the previous texture.
        switch (ID)
        {
            case 1:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/wulinzhengba");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 3:
            case 99:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/huangchengzhengba");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 5:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/shipotianjing");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 11:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/shuangbeikaohuo");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 19:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/zhenyingzhan");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 21:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/jiqingpaodian");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 25:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/gonghuifuben");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 100:
                BossTex.mainTexture = Global.TextAssetToTexture("TaskActivity/juedouchang");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-210f, -175f);
                break;
            case 6:
                BossTex.mainTexture = Global.TextAssetToTexture("BossTexture/qishamojun");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-230f, -200f);
                break;
            case 16:
                BossTex.mainTexture = Global.TextAssetToTexture("BossTexture/caishen");
                BossTex.MakePixelPerfect();
                BossTex.transform.localScale = new Vector3(0.8f, 0.8f, 1f);
                BossTex.transform.localPosition = new Vector3(-230f, -200f);
                break;
            case 18:
                BossTex.mainTexture = Global.TextAssetToTexture("BossTexture/heitongling");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-240f, -200f);
                break;
            case 20:
                BossTex.mainTexture = Global.TextAssetToTexture("BossTexture/jiuyoumozhu");
                BossTex.transform.localPosition = new Vector3(-270f, -200f);
                break;
            case 24:
                BossTex.mainTexture = Global.TextAssetToTexture("BossTexture/daozun");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-270f, -200f);
                break;
            case 26:
                BossTex.mainTexture = Global.TextAssetToTexture("BossTexture/bahuangdikui");
                BossTex.MakePixelPerfect();
                BossTex.transform.localPosition = new Vector3(-250f, -200f);
                break;
        }
        PlayAnimation();
    }

    /// <summary>
    /// Callback for a downloaded boss picture. param carries an x offset that picks one of five
    /// preset positions; other values leave the position unchanged. A failed decode is logged, and
    /// the null result is still assigned.
    /// </summary>
    void LoadPicDown(object retValue, object param)
    {
        byte[] BufferData = (byte[])retValue;
        short offset = Convert.ToInt16(param);

        if (BufferData != null)
        {
            string name = Convert.ToString(param);
            Texture2D tx = Global.byte2texture(BufferData);
            if (tx == null)
            {
                Global.AFDebug("File Not Found\nAssets/Resources/bossandr" + BufferData);
            }
            BossTex.mainTexture = tx;
            BossTex.MakePixelPerfect();
            switch (offset)
            {
                case -210:
                    BossTex.transform.localPosition = new Vector3(-210f, -175f);
                    break;
                case -230:
                    BossTex.transform.localPosition = new Vector3(-230f, -200f);
                    break;
                case -240:
                    BossTex.transform.localPosition = new Vector3(-240f, -200f);
                    break;
                case -250:
                    BossTex.transform.localPosition = new Vector3(-250f, -200f);
                    break;
                case -270:
                    BossTex.transform.localPosition = new Vector3(-270f, -200f);
                    break;
            }
        }

    }
    /// <summary>
    /// Only plays sound "10216" on the LevelUp layer at volume 0.5.
    /// </summary>
    void PlayAnimation()
    {
        SoundMgr.Instance.PlaySound(SoundLayer.LevelUp, "10216", 0.5f);
    }

    /// <summary>
    /// Closes through UIManager under the key "hdtspanel", so the panel must be registered under
    /// that name.
    /// </summary>
    void Close_This()
    {
        UIManager.GetInstance().Close("hdtspanel");
    }

    /// <summary>
    /// Returns the text between the first s1 and the next s2 after it. For example, ("a[b]c", "[",
    /// "]") gives "b".
    /// </summary>
    string Match_Name(string s, string s1, string s2)
    {
        int start = s.IndexOf(s1, 0) + s1.Length;
        int end = s.IndexOf(s2, start);
        return s.Substring(start, end - start);
    }

    /// <summary>
    /// Opens the item tip only for items whose TypeID parsed to a nonzero value.
    /// </summary>
    void Selected_Click(GameObject obj)
    {
        SevenDayItem _Item = obj.GetComponent<SevenDayItem>();
        if (_Item != null && _Item.TypeID != 0)
        {
            ItemTipPanel.Instance.Init(null, _Item.TypeID, string.Empty, true, true, -1, false);
        }
    }
    /// <summary>
    /// Waits waitCount seconds (0 on the first call). If the item description is not cached yet, it
    /// requests it and restarts itself every 0.5 s until the description arrives.
    /// </summary>
    IEnumerator GetItemTexture(SevenDayItem Item, float waitCount = 0f)
    {
        yield return new WaitForSeconds(waitCount);
        if (Item != null)
        {
            // Locks the shared description cache while checking and reading it.
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(Item.TypeID))
                {
                    Global.mInterClient.GetItemDesp(Item.TypeID);
                    StartCoroutine(GetItemTexture(Item, 0.5f));
                }
                else
                {
                    Item.OpenEffect = true;
                    Item.StartLoading = true;
                    // The integer overload of Random.Range excludes the upper bound, so the effect
                    // is 0 to 3.
                    Item.mEffectID = UnityEngine.Random.Range(0, 4);
                    int quality = Global.mInterClient.mItemDesp2[Item.TypeID].mQuality;
                    Item.EffectColor = EquipUtil.GetEffectColor(quality);
                    // A quality with no effect colour turns the effect off.
                    if (Item.EffectColor.Equals(string.Empty)) Item.OpenEffect = false;
                    string TempImgID = ToolsID2String.tran(Global.mInterClient.mItemDesp2[Item.TypeID].mIconID);
                    // The icon ID is converted by ToolsID2String.tran into the file name under
                    // data/i. The item travels as the callback param so LoadDone knows where the
                    // texture goes.
                    string IconUrl = "data/i/" + TempImgID + ".png";
                    Global.netload.LoadData(IconUrl, LoadDone, Item);
                }
            }
        }
    }
    /// <summary>
    /// Applies a downloaded icon to the item passed as param. A missing buffer or failed decode
    /// leaves the current texture.
    /// </summary>
    void LoadDone(object retValue, object param)
    {

        if (param != null)
        {
            SevenDayItem Item = (SevenDayItem)param;
            if (Item != null)
            {
                byte[] BufferData = (byte[])retValue;
                if (BufferData != null)
                {
                    Texture2D tx = Global.byte2texture(BufferData);
                    if (tx != null)
                    {
                        Item.ItemTex.mainTexture = tx;
                        tx = null;
                    }
                    BufferData = null;
                }
            }
        }
    }
}
