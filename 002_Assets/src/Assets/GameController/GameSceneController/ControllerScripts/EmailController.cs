/*
 * Runs the mail window: it loads the server's mail records, shows one row per mail as titles
 * arrive, opens a mail's content and rewards when its row is clicked, and handles claiming,
 * deleting and new-mail notices. Awake subscribes its handlers to MsgDispatch, and Start then asks
 * the server to open mail, so replies always find a listener. LoadEmail turns the records into a
 * sorted EmailData list and requests titles in order, and GetEmailTitle creates a row for each
 * title that comes back; Update asks for more titles as the list is scrolled. Local mails come
 * from '#'-separated strings in UIMsgReceive.mLocalEmail and get indices from 10001 up, so any
 * index above 10000 means a local mail. Three collections have to be kept in step by hand:
 * mEmailDataList, mEmailItemList and the raw records in saveEmailDic.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;

public class EmailController : MonoBehaviour
{
    public GameObject mEmailContentPanel;
    public GameObject mSelect;
    public Transform mRewardTran;
    public Transform mEmailListTran;
    public UIPanel mEmailListUIPanel;
    public UIPanel mContentUIPanel;
    public UIScrollBar mScrollBar;
    public UIScrollView mEmailListDragPanl;
    public UIScrollView mContentDragPanel;
    public UILabel mEmailContentLab;
    public UILabel mEmailContentTitleLab;
    public UILabel mEmailContentTimeLab;
    public UILabel mEmailContentSender;//发送人。

    public BoxCollider mContentBoxCol;
    public EmailItem mItem;
    public RewardItem mEmailRewardItem;
    public GameObject OneKeyGet;

    /// <summary>
    /// Position the content panel is moved back to by ClickEmail and InitEmptyPanel.
    /// </summary>
    private Vector3 vectorEmailContent = new Vector3(-25f, -296f, -2f);
    /// <summary>
    /// While true, Update pins the JiaZai object to the local origin every frame. It is cleared
    /// once the title for lastindex is known, or when LoadEmail finds no server mail.
    /// </summary>
    public bool LeftLoading = true;
    /// <summary>
    /// Update also uses it as a row count: while fewer rows than this exist, titles keep being
    /// requested whatever the scroll position.
    /// </summary>
    private int theFisrtClone = 7;  //首次请求邮件数量。
    /// <summary>
    /// Maps a local mail's index to its event string. ClickEmail clears it and then refills it, and
    /// Lingqu runs this event instead of asking the server for attachments.
    /// </summary>
    private Dictionary<int, string> mQianWangMsg = new Dictionary<int, string>();
    /// <summary>
    /// Row components that currently exist, in creation order, which is not always display order.
    /// </summary>
    private List<EmailItem> mEmailItemList = new List<EmailItem>();
    /// <summary>
    /// One entry per known mail: server mails sorted by SortEmail, with local mails (Index above
    /// 10000) appended after them. mInsIndex walks this list to request titles.
    /// </summary>
    private List<EmailData> mEmailDataList = new List<EmailData>();
    private List<Dictionary<string, int>> mRewardList = new List<Dictionary<string, int>>();
    public List<UISprite> mItemSprite = new List<UISprite>();//邮件图片
    private const int EMAIL_ITEM_WIDTH = 234;
    private const int REWARD_PANEL_WIDTH = 400;
    public int mFromID = 0;
    public static int _mEmailNum = 0;
    /// <summary>
    /// Every assignment, including a decrement, pushes the new count to the game panel's mail tip,
    /// so the badge always matches this value.
    /// </summary>
    public static int mEmailNum
    {
        get
        {
            return _mEmailNum;
        }
        set
        {
            _mEmailNum = value;
            Global.uiMsgReceive._GamePanelController.UpdateEmailTips(_mEmailNum);
        }
    }

    /// <summary>
    /// Index and state of the mail whose content was last shown; -1 means none. MakeDeleteOneEmail
    /// sends this index, and DeleteOneEmail branches on the state.
    /// </summary>
    public int mIndexEmailID;
    public int mIstateEmail;

    private bool isLingQu;
    /// <summary>
    /// Gates the per-frame title requests in Update. GetEmailTitle sets it once at least 7 rows
    /// exist, and DeleteEmail clears it while it edits the lists.
    /// </summary>
    private bool isLoadEnd;
    /// <summary>
    /// Number of rows created. It drives the y position of the next row and moves down whenever a
    /// row is removed.
    /// </summary>
    private int mItemIndex;
    /// <summary>
    /// Index of the last clicked mail; Lingqu claims this one.
    /// </summary>
    private int mIndex;
    private int total;
    private int unread;
    /// <summary>
    /// Index of the last server mail after sorting. Once it is in the data list, GetEmailTitle
    /// hides the loading indicator.
    /// </summary>
    private int lastindex;
    /// <summary>
    /// Position in mEmailDataList of the next mail whose title has not been requested.
    /// </summary>
    private int mInsIndex;
    private UIMsgReceive _uiMsgRec;
    /// <summary>
    /// The same list object LoadEmail received. State changes are written into its dictionaries in
    /// place, and OnEmailChangePack rebuilds mEmailDataList from it.
    /// </summary>
    private List<Dictionary<string, object>> saveEmailDic;

#region 初始化
    /// <summary>
    /// Runs after Awake, so the handlers are already registered when the OpenMail request goes out.
    /// The JiaZai object stays visible until the list arrives.
    /// </summary>
    void Start()
    {
        mIndexEmailID = -1;
        mIstateEmail = -1;
        InitEmptyPanel();
        _uiMsgRec = Global.mUIReceive.GetComponent<UIMsgReceive>();
        _uiMsgRec.JiaZai.SetActive(true);
        Global.mInterClient.OpenMail();
    }

    /// <summary>
    /// Each listener added here is removed in OnDestroy, so messages that arrive after this window
    /// is destroyed no longer reach it.
    /// </summary>
    void Awake()
    {
        theFisrtClone = 7;
        isLoadEnd = false;
        MsgDispatch.AddListener((int)UIMESSAGEID.INTER_MES_NOTIFY_MAIL_TITLE, GetEmailTitle);
        MsgDispatch.AddListener((int)UIMESSAGEID.INTER_MES_NOTIFY_MAIL_DATA, GetEmailContent);
        MsgDispatch.AddListener((int)UIMESSAGEID.INTER_MES_GET_MAIL_ITEM, SuccessLingqu);
        MsgDispatch.AddListener((int)UIMESSAGEID.INTER_MES_DEL_MAIL, DeleteEmail);
        MsgDispatch.AddListener((int)UIMESSAGEID.INTER_MES_NOTIFY_MAIL, Process_INTER_NOTIFY_MAIL);
        MsgDispatch.AddListener((int)UIMESSAGEID.INTER_MES_NOTIFY_NEW_MAIL, Process_INTER_NOTIFY_NEW_EMAIL);
        MsgDispatch.AddListener((int)UIMESSAGEID.ON_CHANGE_PACK_ITEM, OnEmailChangePack);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)UIMESSAGEID.INTER_MES_NOTIFY_MAIL_TITLE, GetEmailTitle);
        MsgDispatch.RemoveListener((int)UIMESSAGEID.INTER_MES_NOTIFY_MAIL_DATA, GetEmailContent);
        MsgDispatch.RemoveListener((int)UIMESSAGEID.INTER_MES_GET_MAIL_ITEM, SuccessLingqu);
        MsgDispatch.RemoveListener((int)UIMESSAGEID.INTER_MES_DEL_MAIL, DeleteEmail);
        MsgDispatch.RemoveListener((int)UIMESSAGEID.INTER_MES_NOTIFY_MAIL, Process_INTER_NOTIFY_MAIL);
        MsgDispatch.RemoveListener((int)UIMESSAGEID.INTER_MES_NOTIFY_NEW_MAIL, Process_INTER_NOTIFY_NEW_EMAIL);
        MsgDispatch.RemoveListener((int)UIMESSAGEID.ON_CHANGE_PACK_ITEM, OnEmailChangePack);
    }

    void Update()
    {
        if (LeftLoading && _uiMsgRec.JiaZai.activeSelf)
        {
            _uiMsgRec.JiaZai.transform.localPosition = new Vector3(0f, 0f, 0f);
        }
        // The content collider follows the label's size every frame. The center at minus half the
        // height makes its top sit at the label's origin: a height of 300 gives center y -150,
        // spanning 0 to -300.
        mContentBoxCol.center = new Vector3(190f, -mEmailContentLab.height / 2, 0f);
        mContentBoxCol.size = new Vector3(mEmailContentLab.width, mEmailContentLab.height, 0f);

        //滑到列表底部时继续请求邮件标题。
        if (mScrollBar.value > 0.7f || mEmailListTran.childCount < theFisrtClone)
        {
            if (isLoadEnd && mEmailDataList.Count > mInsIndex)
            {
                Global.mInterClient.GetMailTitle(mEmailDataList[mInsIndex].Index);
                mInsIndex++;
            }
        }
    }

    private void Process_INTER_NOTIFY_NEW_EMAIL(object param)
    {
        AddEmail(param);
    }

    private void Process_INTER_NOTIFY_MAIL(object param)
    {
        LoadEmail(param);
    }

    /// <summary>
    /// The parameter maps mail index to new state. The badge drops by 20, floored at zero: 25
    /// becomes 5, and 12 becomes 0. An empty map only raises an alert and returns. Otherwise the
    /// new states go into saveEmailDic, mEmailDataList is rebuilt from those records without
    /// re-sorting, matching rows get their new state, and the content panel is cleared.
    /// </summary>
    private void OnEmailChangePack(object param)
    {
        Dictionary<int, int> tempDic = (Dictionary<int, int>)param;
        if (mEmailNum > 20)
        {
            mEmailNum -= 20;
        }
        else
        {
            mEmailNum = 0;
        }

        if (tempDic.Count == 0)
        {
            Global.Alert("没有附件可提取");
            return;
        }

        foreach (KeyValuePair<int, int> pair in tempDic)
        {
            foreach (Dictionary<string, object> recordDict in saveEmailDic)
            {
                // The key is a boxed int, so Equals compares values; == on the object would
                // compare references.
                if (recordDict["index"].Equals(pair.Key))
                {
                    recordDict["istate"] = pair.Value;
                    break;
                }
            }
        }

        // Local entries are not in saveEmailDic, so they are kept aside before Clear and appended
        // again after the rebuild.
        List<EmailData> localDataList = mEmailDataList.FindAll(d => d.Index > 10000);
        mEmailDataList.Clear();
        List<Dictionary<string, object>> emailList = saveEmailDic;
        for (int i = 0; i < emailList.Count; i++)
        {
            EmailData data = new EmailData();
            data.Index = (int)emailList[i]["index"];
            data.Time = (int)emailList[i]["mailtime"];
            data.Type = (int)emailList[i]["content_type"];
            data.State = (int)emailList[i]["istate"];
            data.Sender = (string)emailList[i]["strSender"];
            data.LeftDay = (int)emailList[i]["leftDay"];
            mEmailDataList.Add(data);
            foreach (EmailItem t in mEmailItemList)
            {
                if (t.mIndex == (int)emailList[i]["index"])
                {
                    t.SetIstate((int)emailList[i]["istate"], false);
                    break;
                }
            }
        }
        mEmailDataList.AddRange(localDataList);

        InitEmptyPanel();
    }

    /// <summary>
    /// Full reload from the server's mail list. Existing rows and both lists are discarded, the
    /// records become sorted EmailData, and titles are requested for the first theFisrtClone
    /// entries. Local mails are then appended, and their rows are created at once.
    /// </summary>
    public void LoadEmail(object param)
    {
        unread = 0;
        //删除原来存在的邮件
        EmailItem[] child = mEmailListTran.GetComponentsInChildren<EmailItem>();
        foreach (EmailItem c in child)
        {
            Destroy(c.gameObject);
        }
        mEmailItemList.Clear();
        mEmailDataList.Clear();
        mItemIndex = 0;
        mInsIndex = 0;
        // Each record must hold int values under index, mailtime, content_type, istate and
        // leftDay, and a string under strSender. A missing key or another value type throws at the
        // cast.
        List<Dictionary<string, object>> mailList = (List<Dictionary<string, object>>)param;
        saveEmailDic = mailList;
        //根据情况加载邮件。
        //加载邮件信息
        for (int i = 0; i < mailList.Count; i++)
        {
            EmailData data = new EmailData();
            data.Index = (int)mailList[i]["index"];
            data.Time = (int)mailList[i]["mailtime"];
            data.Type = (int)mailList[i]["content_type"];
            data.State = (int)mailList[i]["istate"];
            data.Sender = (string)mailList[i]["strSender"];
            data.LeftDay = (int)mailList[i]["leftDay"];
 
            mEmailDataList.Add(data);

        }
        // Sorting comes before the title requests, so the first requests go to the mails shown at
        // the top.
        mEmailDataList.Sort(SortEmail);
        // Fewer mails than theFisrtClone simply means fewer requests; the Count check stops at the
        // end of the list.
        for (int i = 0; i < theFisrtClone; i++)
        {
            if (mEmailDataList.Count > mInsIndex)
            {
                 Global.mInterClient.GetMailTitle(mEmailDataList[mInsIndex].Index);  
                 mInsIndex++;    
            }
        }
        // lastindex is only updated when there are at least two server mails; with exactly one, it
        // keeps its previous value.
        if (mEmailDataList.Count > 1)
        {
            lastindex = mEmailDataList[mEmailDataList.Count - 1].Index;
        }
        // Local mails are added after sorting and after lastindex is taken, so they always stay at
        // the end of the list.
        GetLocalEmailList();

        // When every entry is local, no server title will ever arrive to hide the indicator, so it
        // is hidden here and LeftLoading is stopped.
        if (mEmailDataList.Count == 0 || mEmailDataList.Count <= UIMsgReceive.mLocalEmail.Count)
        {
            _uiMsgRec.JiaZai.transform.localPosition = Vector3.zero;
            _uiMsgRec.JiaZai.SetActive(false);
            LeftLoading = false;
        }
        _uiMsgRec.JiaZai.SetActive(false);
    }

    /// <summary>
    ///  排序方法
    /// </summary>
    /// <param name="up"></param>
    /// <param name="down"></param>
    /// <returns></returns>
    private int SortEmail(EmailData up, EmailData down)
    {
        //首先把未读邮件排到前面
        if (up.State == 0 && down.State != 0)
        {
            return -1;
        }
        if (up.State != 0 && down.State == 0)
        {
            return 1;
        }

        //首先把已读邮件排到后面
        if (up.State == 2 && down.State != 2)
        {
            return 1;
        }

        if (up.State != 2 && down.State == 2)
        {
            return -1;
        }

        if (up.Index < down.Index)
        {
            return -1;
        }
        else if (up.Index > down.Index)
        {
            return 1;
        }
        else
        {
            return 0;
        }
    }

    /// <summary>
    /// Local mails that fail validation are skipped, but the loop position still counts. Mail i
    /// therefore always has index i+10001, which ClickEmail and Lingqu rely on to find its string
    /// again.
    /// </summary>
    private void GetLocalEmailList()
    {
        for (int i = 0; i < UIMsgReceive.mLocalEmail.Count; i++)
        {
            string emailMessage = UIMsgReceive.mLocalEmail[i];
            if (!IsLocalEmailValid(emailMessage))
            {
                continue;
            }

            MakeEmailData(emailMessage, i);
        }
    }

    /// <summary>
    /// Expects state#time#title#content, optionally followed by event:client_talk#event. State and
    /// time fall back to 0 when parsing fails, and NGUI markup is stripped from the time first.
    /// "0#1600#Hi#Body" at position 2 gives Index 10003, State 0, Time 1600. The row is made at
    /// once by handing GetEmailTitle a title dictionary, with no server round trip.
    /// </summary>
    private void MakeEmailData(string msg, int i)
    {
        string state = msg.Split('#')[0];
        string temptime = msg.Split('#')[1];
        string tempTitle = msg.Split('#')[2];
        string tempContent = msg.Split('#')[3];
            int mstate = 0;
            int.TryParse(state, out mstate);

            int mtime = 0;
            int.TryParse(NGUIText.StripSymbols(temptime), out mtime);
            EmailData data = new EmailData();
            data.Index = i + 10001;
            data.Type = 0;
            data.State = mstate;
            data.Time = mtime;
            data.Title = tempTitle;
            data.Content = tempContent;
            // The event is kept only when a sixth field exists and the fifth equals the literal
            // marker.
            if (msg.Split('#').Length > 5 && msg.Split('#')[4] == "event:client_talk")
            {
                string tempEvent = msg.Split('#')[5];
                data.Event = tempEvent;
            }

            mEmailDataList.Add(data);
            Dictionary<string, object> dic = new Dictionary<string, object>();
            dic.Add("istate", mstate);
            dic.Add("index", data.Index);
            dic.Add("strTitle", tempTitle);
            GetEmailTitle(dic);
    }


    /// <summary>
    /// Requires at least four '#' fields, which guarantees that MakeEmailData's access to field [3]
    /// cannot throw.
    /// </summary>
    private bool IsLocalEmailValid(string msg)
    {
        if (string.IsNullOrEmpty(msg) || !msg.Contains("#") || msg.Split('#').Length < 4)
        {
            return false;
        }

        return true;
    }
#endregion

#region 逻辑实现

    /// <summary>
    /// Handles a title reply and also serves local mails. State 100 is ignored. Otherwise only the
    /// first data entry with that index gets a row, placed at y = mItemIndex * -100 + 234; the
    /// third row (mItemIndex 2) lands at y 34. A title with no matching entry creates nothing.
    /// </summary>
    public void GetEmailTitle(object param)
    {
        Dictionary<string, object> emailDic = (Dictionary<string, object>)param;
        if (emailDic == null)
        {
            return;
        }
        if ((int)emailDic["istate"] == 100)
        {
            return;
        }
        foreach (EmailData data in mEmailDataList)
        {
            if (data.Index == (int)emailDic["index"])
            {
                EmailItem item = Instantiate(mItem) as EmailItem;
                if (item != null)
                {
                    item.name = mItemIndex.ToString();
                    item.transform.parent = mEmailListTran;
                    item.transform.localScale = Vector3.one;
                    item.transform.localPosition = new Vector3(-261, mItemIndex * -100 + EMAIL_ITEM_WIDTH, -1);
                    UIButtonMessage itemButton = item.GetComponent<UIButtonMessage>();
                    if (itemButton != null)
                    {
                        // Points the row's button message at this controller, so a click reaches
                        // ClickEmail with the row's object.
                        itemButton.target = gameObject;
                    }
                    data.Title = (string)emailDic["strTitle"];
                    item.SetData(data.Time, data.Title, data.Index, data.Type, data.State, data.Sender, data.LeftDay, false);
                    mEmailItemList.Add(item);
                    mItemIndex++;
                    break;
                }
            }
        }
        // Uses the literal 7 rather than theFisrtClone to decide that enough rows exist for Update
        // to start paging.
        if (mItemIndex >= 7)
        {
            isLoadEnd = true;
        }

        // This checks the whole data list rather than the incoming title. Once lastindex belongs
        // to a listed mail, any title arrival hides the indicator.
        foreach (EmailData data in mEmailDataList)
        {
            if (data.Index == lastindex)
            {
                _uiMsgRec.JiaZai.transform.localPosition = Vector3.zero;
                _uiMsgRec.JiaZai.SetActive(false);
                LeftLoading = false;
                break;
            }
        }
    }


    /// <summary>
    /// Shows a mail's content, either from a server reply or from ClickEmail for a local mail. It
    /// finds the matching row and either removes it (state 100) or fills the sender, time,
    /// selection and reward icons. ClickEmail has already destroyed the old reward icons, so new
    /// ones are added to an empty parent.
    /// </summary>
    public void GetEmailContent(object param)
    {
        mContentUIPanel.enabled = true;
        mContentUIPanel.GetComponent<UIScrollView>().restrictWithinPanel = true;

        mRewardList.Clear();
        Dictionary<string, object> mailDic = (Dictionary<string, object>)param;
        if (mailDic != null)
        {
            float tempX = 0f;
            bool b = false;
            //设置选择框。
            foreach (Transform child in mEmailListTran)
            {
                EmailItem tempItem = child.GetComponent<EmailItem>();
                if (tempItem != null)
                {
                    if (tempItem.mIndex == (int)mailDic["index"])
                    {
                        // State 100 removes the row and raises an alert. b stays true, so the loop
                        // goes on and moves later rows that sit below the removed one up by 65.
                        if ((int)mailDic["istate"] == 100)
                        {
                            mItemIndex--;
                            tempX = child.localPosition.y;
                            b = true;
                            mEmailContentPanel.SetActive(false);
                            mEmailItemList.Remove(tempItem);
                            Destroy(child.gameObject);
                            mSelect.SetActive(false);
                            Global.Alert("该邮件不存在，打开失败！");
                        }
                        else
                        {
                            string tempStr = (string)mailDic["strContent"];
                            mEmailContentLab.text = HandleEmailContent(tempStr);
                            UIFont localFont = mEmailContentSender.bitmapFont;
                            // When the sender label has no font, one is loaded from Resources; the
                            // same font is assigned back in either case.
                            if (localFont == null)
                            {
                                localFont = Resources.Load("GameController/Font/A750-14", typeof(UIFont)) as UIFont;
                            }
                            mEmailContentSender.bitmapFont = localFont;
                            string tempSender = (string)mailDic["strSender"];
                            string tempString = string.Empty;
                            if (tempSender == string.Empty)
                            {
                                tempString = "系统";
                            }
                            else
                            {
                                tempString = tempSender;
                            }
                            mEmailContentSender.text = "[9a8c7d]发件人：[-][fff59f]" + tempString + "[-]";
                            // The selection used by the delete buttons is recorded only while rows
                            // exist.
                            if (mEmailItemList.Count > 0)
                            {
                                int nIndex = (int)mailDic["index"];
                                int nIstate = (int)mailDic["istate"];
                                GetSelectEmailID(nIndex, nIstate);
                            }
                            // recivetime is seconds after the Unix epoch, shown in local time;
                            // 3600 gives one hour after the epoch. ToLocalTime treats the
                            // unspecified-kind epoch as UTC.
                            System.DateTime tempTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0).ToLocalTime().AddSeconds((int)mailDic["recivetime"]);
                            mEmailContentTimeLab.text = "[9a8c7d]时间：[-][fff59f]" + tempTime.ToString("yyyy-MM-dd HH:mm:ss");
                            // Marks the shown row as selected with its new state, then clears the
                            // first other row still marked as selected.
                            tempItem.SetData(tempItem.mTime, tempItem.mTitle, tempItem.mIndex, tempItem.mType, (int)mailDic["istate"], tempItem.mSender, tempItem.mLeftDay, true);
                            foreach (EmailItem other in mEmailItemList)
                            {
                                if (other.mIsSelected && other.mIndex != tempItem.mIndex)
                                {
                                    other.SetData(other.mTime, other.mTitle, other.mIndex, other.mType, other.mState, other.mSender, other.mLeftDay, false);
                                    break;
                                }
                            }
                            //设置奖励
                            if (mailDic.ContainsKey("items"))
                            {
                                // Rewards are drawn only for states 0 and 1. An empty or null item
                                // list hides the loading indicator, schedules SetContentClick and
                                // returns early, which skips the collider toggle at the end.
                                if (tempItem.mState == 0 || tempItem.mState == 1)
                                {
                                    List<Dictionary<string, int>> itemList = (List<Dictionary<string, int>>)mailDic["items"];
                                    if (itemList != null)
                                    {
                                        if (itemList.Count == 0)
                                        {
                                            _uiMsgRec.JiaZai.SetActive(false);
                                            CancelInvoke("SetContentClick");
                                            Invoke("SetContentClick", 0.5f);
                                            return;
                                        }

                                        mRewardList = itemList;

                                        float startPos = 80;
                                        // At most 21 icons are drawn (k from 0 to 20), 80 units
                                        // apart: the icon at k=3 sits at x 240.
                                        for (int k = 0; k < itemList.Count; k++)
                                        {
                                            if (k > 20)
                                            {
                                                break;
                                            }

                                            RewardItem item = Instantiate(mEmailRewardItem) as RewardItem;
                                            if (item != null)
                                            {
                                                item.transform.parent = mRewardTran;
                                                item.transform.localPosition = new Vector3(startPos * k, 0, -1);
                                                item.transform.localScale = Vector3.one;
                                                UIButtonMessage itemButton = item.GetComponent<UIButtonMessage>();
                                                if (itemButton != null)
                                                {
                                                    itemButton.target = gameObject;
                                                }
                                                int id = itemList[k]["type_id"];
                                                int num = itemList[k]["num"];
                                                int flag = itemList[k]["flag"];
                                                item.AutoSetData(id, num.ToString(), flag == 1);
                                            }
                                        }
                                    }
                                    else
                                    {
                                        _uiMsgRec.JiaZai.SetActive(false);
                                        CancelInvoke("SetContentClick");
                                        Invoke("SetContentClick", 0.5f);
                                        return;
                                    }
                                }
                            }
                        }
                        // A normal match ends the scan. After a removal the scan continues so that
                        // the rows below can be moved.
                        if (!b)
                        {
                            break;
                        }
                    }
                    else
                    {
                        if (b)
                        {
                            if (child.localPosition.y < tempX)
                            {
                                child.localPosition += new Vector3(0, 65f, 0f);
                            }
                        }
                    }
                }
            }
            _uiMsgRec.JiaZai.SetActive(false);
        }

        // CancelInvoke first, so repeated clicks leave only one pending SetContentClick.
        CancelInvoke("SetContentClick");
        Invoke("SetContentClick", 0.5f);
        // Uses the size Update last assigned: the collider, which lets the content be dragged, is
        // enabled only for content taller than 240.
        if (mContentBoxCol.size.y > 240f)
        {
            mContentBoxCol.enabled = true;
        }
        else
        {
            mContentBoxCol.enabled = false;
        }
    }

    /// <summary>
    /// Turning the label's object off and on makes Unity run its OnDisable and OnEnable handlers
    /// again.
    /// </summary>
    private void SetContentClick()
    {
        mEmailContentLab.gameObject.SetActive(false);
        mEmailContentLab.gameObject.SetActive(true);
    }

    /// <summary>
    /// Handles a new-mail notice. The mail goes first in the data list with state 0 and LeftDay 15,
    /// and a matching record goes first in saveEmailDic, so LoadEmail must have run before. Every
    /// existing row moves down 100 and the new row takes the top slot at y 234.
    /// </summary>
    public void AddEmail(object param)
    {
        Dictionary<string, object> mailDic = (Dictionary<string, object>)param;
        if (mailDic == null)
        {
            return;
        }

        EmailData item = new EmailData();
        item.Index = (int)mailDic["index"];
        item.Type = (int)mailDic["content_type"];
        item.Title = (string)mailDic["strTitle"];
        item.State = 0;
        item.LeftDay = 15;
        mEmailDataList.Insert(0, item);

        // The insert at position 0 shifted every entry by one. Incrementing keeps mInsIndex on the
        // same next-unrequested mail.
        mInsIndex++;

        Dictionary<string, object> saveLocalEmailDic = new Dictionary<string, object>();
        saveLocalEmailDic.Add("index", (int)mailDic["index"]);
        saveLocalEmailDic.Add("mailtime", 0);
        saveLocalEmailDic.Add("content_type", (int)mailDic["content_type"]);
        saveLocalEmailDic.Add("istate", 0);
        saveLocalEmailDic.Add("strSender", string.Empty);
        saveLocalEmailDic.Add("leftDay", 0);
        saveEmailDic.Insert(0, saveLocalEmailDic);

        foreach (Transform child in mEmailListTran)
        {
            child.transform.localPosition -= new Vector3(0, 100f, 0f);
        }

        EmailItem mailItem = Instantiate(mItem) as EmailItem;
        if (mailItem != null)
        {
            mailItem.transform.parent = mEmailListTran;
            mailItem.transform.localScale = Vector3.one;
            mailItem.transform.localPosition = new Vector3(-261, 234, -1);
            mailItem.transform.localPosition = new Vector3(-261, 234, -1);
            UIButtonMessage itemButton = mailItem.GetComponent<UIButtonMessage>();
            if (itemButton != null)
            {
                itemButton.target = gameObject;
            }
            item.Title = (string)mailDic["strTitle"];
            mailItem.SetData(item.Time, item.Title, item.Index, item.Type, item.State, item.Sender, item.LeftDay, false);
            if (item.State == 0)
            {
                unread++;
            }
            mEmailItemList.Add(mailItem);
            mItemIndex++;
        }
        // Puts the list's scroll view back at its start, so the new top row can be seen.
        mEmailListDragPanl.ResetPosition();
    }

    /// <summary>
    /// Handles the server's delete reply, whose "index" value is a list of mail indices. For each
    /// one, the mail's row, data entry and record are removed, its object is destroyed, and rows
    /// below it move up 100. Paging stays off while this runs. With an empty list only the alert is
    /// shown, and isLoadEnd stays false.
    /// </summary>
    public void DeleteEmail(object param)
    {
        Dictionary<string, object> dict = (Dictionary<string, object>)param;
        if (dict == null)
        {
            return;
        }

        isLoadEnd = false;
        List<int> indexList = (List<int>)dict["index"];
        if (indexList.Count == 0)
        {
            Global.Alert("没有可删除的邮件");
        }
        if (indexList != null && indexList.Count > 0)
        {
            for (int i = 0; i < indexList.Count; i++)
            {
                // Only mails that already have a row are removed here; a mail whose title never
                // arrived stays in the data list and the records.
                for (int j = 0; j < mEmailItemList.Count; j++)
                {
                    if (mEmailItemList[j].mIndex == indexList[i])
                    {
                        List<EmailData> dataList = mEmailDataList;
                        List<Dictionary<string, object>> saveList = saveEmailDic;
                        for (int k = 0; k < saveList.Count; k++)
                        {
                            if (mEmailItemList[j].mIndex == (int)saveList[k]["index"])
                            {
                                saveEmailDic.Remove(saveList[k]);
                            }
                        }
                        for (int k = 0; k < mEmailDataList.Count; k++)
                        {
                            if (mEmailItemList[j].mIndex == dataList[k].Index)
                            {
                                mEmailDataList.Remove(dataList[k]);
                                // mInsIndex and mItemIndex go down once per removed entry, since
                                // both count positions in lists that have just become shorter.
                                mInsIndex--;
                            }
                        }
                        mEmailItemList.Remove(mEmailItemList[j]);
                        mItemIndex--;
                        break;
                    }
                }

                bool b = false;
                float tempX = 0f;
                //设置选择框。
                foreach (Transform child in mEmailListTran)
                {
                    EmailItem tempItem = child.GetComponent<EmailItem>();
                    if (tempItem != null && tempItem.mIndex == indexList[i])
                    {
                        tempX = child.transform.localPosition.y;
                        b = true;
                        Destroy(child.gameObject);
                    }
                    else
                    {
                        if (b)
                        {
                            if (child.transform.localPosition.y < tempX)
                            {
                                child.transform.localPosition += new Vector3(0, 100f, 0f);
                            }
                        }
                    }
                }
            }

            mEmailListDragPanl.ResetPosition();
            InitEmptyPanel();
            mContentUIPanel.enabled = false;
            isLoadEnd = true;
        }
    }

    /// <summary>
    /// Handles a claim reply holding int values under openstate, index and mailnewstate; only
    /// openstate 100 is acted on. The mail becomes state 2 in the row, the data entry, the record
    /// and the current selection. The row is then redrawn with mailnewstate, and the reward icons
    /// are hidden if that row is selected.
    /// </summary>
    public void SuccessLingqu(object param)
    {
        Dictionary<string, int> emailDic = (Dictionary<string, int>)param;
        if (emailDic != null && emailDic["openstate"] == 100)
        {
            foreach (Transform child in mEmailListTran)
            {
                EmailItem tempItem = child.GetComponent<EmailItem>();
                if (tempItem != null && tempItem.mIndex == emailDic["index"])
                {
                    mIstateEmail = 2;
                    tempItem.mState = 2;
                    foreach (EmailData data in mEmailDataList)
                    {
                        if (data.Index == tempItem.mIndex)
                        {
                            data.State = 2;
                            break;
                        }
                    }
                    foreach (Dictionary<string, object> recordDict in saveEmailDic)
                    {
                        if (recordDict["index"].Equals(emailDic["index"]))
                        {
                            recordDict["istate"] = 2;
                            break;
                        }
                    }
                    tempItem.SetData(tempItem.mTime, tempItem.mTitle, tempItem.mIndex, tempItem.mType, emailDic["mailnewstate"], tempItem.mSender, tempItem.mLeftDay, tempItem.mIsSelected);
                    if (tempItem.mIsSelected)
                    {
                        foreach (Transform reward in mRewardTran)
                        {
                            reward.gameObject.SetActive(false);
                        }
                        break;
                    }
                }
            }
        }
    }

    /// <summary>
    /// Runs when a row's button message arrives with the row's object. It stops any content spring
    /// or title tween left over, clears old rewards, shows the loading indicator next to the
    /// content, and moves the highlight to the row's height plus 3. It then asks for or builds the
    /// content.
    /// </summary>
    private void ClickEmail(GameObject sender)
    {
        mContentUIPanel.GetComponent<UIScrollView>().restrictWithinPanel = false;
        SpringPanel spring = mContentUIPanel.GetComponent<SpringPanel>();
        if (spring != null)
        {
            Destroy(spring);
        }
        iTween.Stop(mEmailContentTitleLab.gameObject);
        mQianWangMsg.Clear();
        if (sender == null)
        {
            return;
        }

        foreach (Transform reward in mRewardTran)
        {
            Destroy(reward.gameObject);
        }

        Transform loadingTran = _uiMsgRec.JiaZai.transform;
        loadingTran.position = mEmailContentLab.transform.position;
        // Moves the indicator 220 right and 200 down from the content label's position.
        loadingTran.localPosition = new Vector3(loadingTran.localPosition.x + 220f, loadingTran.localPosition.y - 200f, 0f);
        _uiMsgRec.JiaZai.SetActive(true);
        mContentUIPanel.transform.localPosition = vectorEmailContent;
        mSelect.SetActive(true);
        mEmailContentPanel.SetActive(true);
        mSelect.transform.localPosition = new Vector3(-3f, sender.transform.localPosition.y + 3f, -7f);

        EmailItem clickItem = sender.GetComponent<EmailItem>();
        if (clickItem == null)
        {
            return;
        }
        mIndex = clickItem.mIndex;

        //本地邮件的前往事件。
        if (clickItem.mType != 1 && clickItem.mIndex > 10000)
        {
            foreach (EmailData data in mEmailDataList)
            {
                if (data.Index == clickItem.mIndex)
                {
                    if (!string.IsNullOrEmpty(data.Event) && clickItem.mState != 2)
                    {
                        mQianWangMsg.Add(data.Index, data.Event);
                    }
                    break;
                }
            }
        }

        //未读邮件设为已读。
        if (clickItem.mState == 0)
        {
            for (int i = 0; i < UIMsgReceive.mLocalEmail.Count; i++)
            {
                if (clickItem.mIndex != i + 10001)
                {
                    continue;
                }

                string[] parts = UIMsgReceive.mLocalEmail[i].Split('#');
                if (parts[0] == "0")
                {
                    // The rebuild adds '#' after each field, so "0#a#b" becomes "1#a#b#"; the
                    // empty trailing field still keeps at least four fields.
                    string readMsg = "1#";
                    for (int j = 1; j < parts.Length; j++)
                    {
                        readMsg = readMsg + parts[j] + "#";
                    }
                    UIMsgReceive.mLocalEmail[i] = readMsg;

                    string fileStr = string.Empty;
                    for (int k = 0; k < UIMsgReceive.mLocalEmail.Count; k++)
                    {
                        fileStr = fileStr + UIMsgReceive.mLocalEmail[k] + "@";
                    }

                    string file = InterSource.StaticData.SavePath + "/cache/data/email/" + Global.mInterClient.mMainCharacter.mName + ".txt";
                    Global.WriteBytes(file, System.Text.Encoding.UTF8.GetBytes(fileStr.ToCharArray(), 0, fileStr.Length));

                    clickItem.mState = 1;
                    foreach (EmailData data in mEmailDataList)
                    {
                        if (data.Index == clickItem.mIndex)
                        {
                            data.State = 1;
                            break;
                        }
                    }
                    break;
                }
            }

            if (_uiMsgRec != null)
            {
                int emailNum = mEmailNum;
                if (emailNum > 0)
                {
                    emailNum--;
                    mEmailNum = emailNum;
                    Dictionary<string, bool> tipDic = new Dictionary<string, bool>();
                    // The tip stays on while the count is above zero.
                    tipDic.Add("EMail", emailNum != 0);
                    MsgDispatch.SendMsg((int)UIMESSAGEID.UPDATE_FUNCTION_TIPS, tipDic);
                }
            }
        }

        mEmailContentTitleLab.text = "[9a8c7d]主   题：[-][fff59f]" + clickItem.mTitle + "[-]";
        // A server mail is requested, and its reply arrives through GetEmailContent; its record is
        // marked state 1 straight away. A local mail's content is built from its data entry and
        // passed to GetEmailContent directly, with Time used as the receive time.
        if (clickItem.mIndex < 10001)
        {
            Global.mInterClient.GetMailData(clickItem.mIndex);
            foreach (Dictionary<string, object> recordDict in saveEmailDic)
            {
                if (recordDict["index"].Equals(clickItem.mIndex))
                {
                    recordDict["istate"] = 1;
                    break;
                }
            }
        }
        else
        {
            foreach (EmailData data in mEmailDataList)
            {
                if (data.Index == clickItem.mIndex)
                {
                    Dictionary<string, object> contentDic = new Dictionary<string, object>();
                    contentDic.Add("index", data.Index);
                    contentDic.Add("istate", data.State);
                    contentDic.Add("strContent", data.Content);
                    contentDic.Add("strSender", data.Sender);
                    contentDic.Add("recivetime", data.Time);
                    GetEmailContent(contentDic);
                    break;
                }
            }
        }
        mRewardTran.GetComponent<UIScrollView>().ResetPosition();
    }
#endregion

#region 功能函数

    /// <summary>
    /// Scrolls a title wider than 500 to the left by width - 500 + 56 at 20 units per second: a
    /// width of 644 moves 200 units in 10 seconds. MoveOver then calls MoveTitle again after 3
    /// seconds, which snaps back to 0 and repeats. A narrower title is centered with integer
    /// division: width 401 gives an offset of 49.
    /// </summary>
    private void MoveTitle()
    {
        UIFont titleFont = mEmailContentTitleLab.bitmapFont;
        if (titleFont == null)
        {
            titleFont = Resources.Load("GameController/Font/A750-14", typeof(UIFont)) as UIFont;
        }
        if (titleFont == null)
        {
            return;
        }

        int titleWidth = mEmailContentTitleLab.width;
        if (titleWidth > 500)
        {
            mEmailContentTitleLab.transform.localPosition = Vector3.zero;
            int moveLength = titleWidth - 500 + 56;
            float moveTime = moveLength / 20f;
            iTween.MoveTo(mEmailContentTitleLab.gameObject, iTween.Hash(
                "position", new Vector3(-moveLength, 0f, 0f),
                "time", moveTime,
                "islocal", true,
                "EaseType", iTween.EaseType.linear,
                "oncomplete", "MoveOver",
                "oncompletetarget", gameObject));
        }
        else
        {
            int space = 500 - titleWidth;
            mEmailContentTitleLab.transform.localPosition = new Vector3(space / 2, 0f, 0f);
        }
    }

    private void MoveOver()
    {
        CancelInvoke("MoveTitle");
        Invoke("MoveTitle", 3f);
    }

    /// <summary>
    /// Resets the content panel to its empty look: blank labels and five empty reward slots at x 0,
    /// 80, 160, 240 and 320, with no selection highlight.
    /// </summary>
    private void InitEmptyPanel()
    {
        mEmailContentLab.text = string.Empty;
        NGUITools.DestroyChildren(mRewardTran);
        mEmailContentPanel.SetActive(true);
        mEmailContentSender.text = "[9a8c7d]发件人：[-]";
        mEmailContentTitleLab.text = "[9a8c7d]主   题：[-]";
        mEmailContentTimeLab.text = "[9a8c7d]时间：[-]";

        float startPos = 80f;
        for (int i = 0; i < 5; i++)
        {
            RewardItem item = Instantiate(mEmailRewardItem) as RewardItem;
            item.transform.parent = mRewardTran;
            item.transform.localPosition = new Vector3(startPos * i, 0f, -1f);
            item.transform.localScale = Vector3.one;
            item.setEmpty();
        }
        mSelect.SetActive(false);
        mContentUIPanel.transform.localPosition = vectorEmailContent;
        mRewardTran.GetComponent<UIScrollView>().ResetPosition();
    }

    public void GetSelectEmailID(int nIndex, int nIstate)
    {
        mIndexEmailID = nIndex;
        mIstateEmail = nIstate;
    }

    /// <summary>
    /// Shows the "no mail" alert only when there are neither server nor local mails. With a row
    /// selected, state 2 deletes at once, states 0 and 1 ask for confirmation first, and any other
    /// state (such as -1 after a delete) does nothing. Rows are removed later, when the reply
    /// reaches DeleteEmail.
    /// </summary>
    public void DeleteOneEmail()
    {
        if (mEmailDataList.Count == 0 || mEmailDataList.Count <= UIMsgReceive.mLocalEmail.Count)
        {
            if (UIMsgReceive.mLocalEmail.Count <= 0)
            {
                Global.Alert("当前没有邮件");
                return;
            }
        }

        if (mSelect.activeSelf)
        {
            if (mIstateEmail == 2)
            {
                MakeDeleteOneEmail();

            }
            else if (mIstateEmail == 0 || mIstateEmail == 1)
            {
                DeleteEmailTip((ok) =>
                {
                    if (ok)
                    {
                        MakeDeleteOneEmail();
                    }
                });
            }
            else
            {
                return;
            }
        }
        else
        {
            Global.Alert("你没有选中邮件");
        }
    }

    /// <summary>
    /// 打开关闭声音。
    /// </summary>
    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// The confirm window is requested through MsgDispatch, and onConfirm gets whether the player
    /// accepted.
    /// </summary>
    public void DeleteEmailTip(ConfirmWindow.OKorCancle onConfirm)
    {
        ConfirmWindowParam tipparam;
        tipparam = new ConfirmWindowParam();
        tipparam.clickbutton = onConfirm;
        tipparam.text = "你是否确定删除该邮件？";
        tipparam.needSelelctTipControl = false;
        MsgDispatch.SendMsg((int)UIMESSAGEID.INITCONFIRMWINDOW, tipparam);
    }

    /// <summary>
    /// Resetting mIstateEmail to -1 makes further presses do nothing until another mail's content
    /// is shown.
    /// </summary>
    public void MakeDeleteOneEmail()
    {
        Mail.Msg_C_S_Del_A_Mail msg = new Mail.Msg_C_S_Del_A_Mail();
        msg.nIndex = mIndexEmailID;
        Global.SendLuaMsg<Mail.Msg_C_S_Del_A_Mail>("MailSystem", (int)Mail.MailMsgSubType.Msg_C_S_Del_A_Mail,msg);

        mIstateEmail = -1;
    }

    /// <summary>
    /// "a[br]b[spc]c" becomes "a", a line break, then "b c".
    /// </summary>
    private string HandleEmailContent(string content)
    {
        return content.Replace("[br]", "\n").Replace("[spc]", " ");
    }


    /// <summary>
    /// With no local event stored, the server is asked for the attachments of the last clicked
    /// mail. Otherwise the first stored event is run, which is the only one, since ClickEmail
    /// clears the map each time. The matching local mail's leading "1" then becomes "2", and the
    /// local mail file is rewritten.
    /// </summary>
    public void Lingqu()
    {
        if (mEmailItemList.Count <= 0)
        {
            Global.Alert("当前没有邮件");
            return;
        }
        if (mSelect.activeSelf == true)
        {
            if (mQianWangMsg.Count == 0)
            {
                Global.mInterClient.GetMailItem(mIndex);
            }
            else
            {
                foreach (int id in mQianWangMsg.Keys)
                {
                    Global.mInterClient.ServerScript(mQianWangMsg[id]);
                    foreach (EmailItem item in mEmailItemList)
                    {
                        if (item.mIndex == id)
                        {
                            for (int i = 0; i < UIMsgReceive.mLocalEmail.Count; i++)
                            {
                                if (item.mIndex == i + 10001)
                                {
                                    string msg = UIMsgReceive.mLocalEmail[i];
                                    string state = msg.Split('#')[0];
                                    if (state == "1")
                                    {
                                        string tempMsg = "2#";
                                        for (int j = 1; j < UIMsgReceive.mLocalEmail[i].Split('#').Length; j++)
                                        {
                                            tempMsg = tempMsg + UIMsgReceive.mLocalEmail[i].Split('#')[j] + "#";
                                        }
                                        UIMsgReceive.mLocalEmail[i] = tempMsg;

                                        string filaStr = string.Empty;
                                        for (int k = 0; k < UIMsgReceive.mLocalEmail.Count; k++)
                                        {
                                            filaStr = filaStr + UIMsgReceive.mLocalEmail[k] + "@";
                                        }

                                        string file = InterSource.StaticData.SavePath + "/cache/data/email/" + Global.mInterClient.mMainCharacter.mName + ".txt";
                                        Global.WriteBytes(file, System.Text.Encoding.UTF8.GetBytes(filaStr.ToCharArray(),
                                                           0, filaStr.Length));
                                        break;
                                    }
                                }
                            }
                            break;
                        }
                    }
                    break;
                }
            }
        }
        else
        {
            Global.Alert("你没有选中邮件");
        }
    }

    public void OnGetAll()
    {
        // Passes -1 in place of a single mail index.
        Global.mInterClient.GetMailItem(-1);
    }

    public void DeleteReadEmail()
    {
        // The payload is an empty string; the removals that result arrive through DeleteEmail.
        Global.SendLuaMsg<string>("MailSystem", (int)Mail.MailMsgSubType.Msg_C_S_Del_Email_Read_List, string.Empty);
    }

#endregion
}
