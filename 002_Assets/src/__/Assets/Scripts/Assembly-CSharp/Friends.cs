/*
 * Shows the social lists listFriend, listEnemy and listBlack (title codes 100, 50 and 20) as a
 * scrolling grid of FriendItem rows, and sends changes to those lists through Global.mInterClient.
 * Requestor picks the list and asks for fresh data. SetInitData then splits the main character's
 * mFriends entries by title and sorts each list online-first by level. SetData builds rows only
 * for the list chosen by ShowStat. Clicking a row calls OnOperation, which opens the shared
 * operation panel and stores the player in operationName for the action buttons. A
 * SocialInfoChange message rebuilds the grid through Refresh.
 */
using ZalvaNo;
using DG.Tweening;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using InterMsg;

public class Friends : CustomBehavior
{
    /// <summary>
    /// The three "move to list" buttons on the operation panel; ShowOperationPanel hides the one
    /// whose target is the list already shown.
    /// </summary>
    public GameObject buttonToFriend;
    public GameObject buttonToChouRen;
    public GameObject buttonToHeiMingDan;
    public UIGrid buttonGrid;
    public FriendItem itemPrefab;
    public UIGrid itemGrid;
    public UIScrollView itemScroll;
    public UILabel ChouRen;
    public UIScrollBar itemScrollBar;
    public BoxCollider bgBoxCollider;
    public UIToggle toggle;
    public UILabel deleteLabel;
    public UILabel inputSearch;
    public UILabel friendCount;
    public UILabel friendName;
    public GameObject operationPanel;
    public GameObject oneKeyAddButton;
    private GameObject itemGO;
    private MenuInfo[] munuArr;
    /// <summary>
    /// Player chosen by the last OnOperation; every action button reads it, and OtherClick leaves
    /// it set after closing the panel.
    /// </summary>
    private string operationName;
    /// <summary>
    /// True while the operation panel is open, so a second click on the same row closes it instead
    /// of reopening it.
    /// </summary>
    private bool operationActive;
    /// <summary>
    /// Title codes found in each entry's "title" field and passed to FriendChange;
    /// DeleteButton_Click passes -1 instead.
    /// </summary>
    public const int FRIENDS = 100;
    public const int ENEMY = 50;
    public const int BLACKLIST = 20;
    /// <summary>
    /// Row last handed to OnOperation; OtherClick clears its highlight.
    /// </summary>
    private FriendItem mItem;
    public List<Dictionary<object, object>> listFriend = new List<Dictionary<object, object>>();
    public List<Dictionary<object, object>> listEnemy = new List<Dictionary<object, object>>();
    public List<Dictionary<object, object>> listBlack = new List<Dictionary<object, object>>();
    /// <summary>
    /// Which list SetData, AddFriend and ShowOperationPanel work on; Requestor only ever sets it to
    /// 100, 50 or 20, and panelType is the matching text used in alerts.
    /// </summary>
    private int ShowStat = 100;
    private string panelType = "好友";

    /// <summary>
    /// Paired with OnDestroy; a new delegate built on the same instance and method compares equal,
    /// so RemoveListener finds this registration.
    /// </summary>
    private void Awake()
    {
        MsgDispatch.AddListener(MsgID.SocialInfoChange, new Action<object>(this.Refresh));
    }

    /// <summary>
    /// Unity runs Destroy at the end of the frame, so the old rows still count as children until
    /// then; this is why OnSearch delays SetData.
    /// </summary>
    private void ClearData()
    {
        foreach (Transform transform in this.itemGrid.transform)
        {
            UnityEngine.Object.Destroy(transform.gameObject);
        }
    }

    /// <summary>
    /// Indexing by GetChild stays valid while looping because Destroy does not remove the child at
    /// once.
    /// </summary>
    private void ClearItem()
    {
        for (int i = 0; i < this.itemGrid.transform.childCount; i++)
        {
            UnityEngine.Object.Destroy(this.itemGrid.transform.GetChild(i).gameObject);
        }
        this.itemGrid.Reposition();
    }

    /// <summary>
    /// Does nothing until a row has been chosen, since operationName starts as null.
    /// </summary>
    public void InviteTeam()
    {
        if (this.operationName == null)
        {
            return;
        }
        this.OtherClick();
        MsgDispatch.SendMsg(MsgID.RequestTeamOrNot, this.operationName, false);
        Global.Alert("已发送组队请求！");
    }

    public void ChangeToggle()
    {
        Global.isAutoAgreeFriendRequest = UIToggle.current.value;
    }

    /// <summary>
    /// Sends the typed name to the list shown, unless the field is empty or still holds the
    /// placeholder prompt.
    /// </summary>
    public void AddFriend()
    {
        this.OtherClick();
        if (((this.inputSearch != null) && !string.IsNullOrEmpty(this.inputSearch.text)) && (this.inputSearch.text != "请输入玩家名字..."))
        {
            // The limit counts visible rows: with 49 rows the request goes out, with 50 the
            // "maximum reached" alert shows instead.
            if (this.itemGrid.transform.childCount < 50)
            {
                switch (this.ShowStat)
                {
                    case 100:
                        Global.mInterClient.FriendChange(this.inputSearch.text, 100);
                        break;

                    case 50:
                        Global.mInterClient.FriendChange(this.inputSearch.text, 50);
                        break;

                    case 20:
                        Global.mInterClient.FriendChange(this.inputSearch.text, 20);
                        break;
                }
                Global.Alert("已将 " + this.inputSearch.text + " 添加至" + this.panelType + "!!");
            }
            else
            {
                Global.Alert(this.panelType + "数量已达到最大值!!");
            }
        }
    }

    public void CheckButton_Click()
    {
        this.OtherClick();
        Ranking.CheckPlayer(this.operationName);
    }

    public void DeleteButton_Click()
    {
        this.OtherClick();
        Global.mInterClient.FriendChange(this.operationName, -1);
        Global.Alert("已删除好友 " + this.operationName);
    }

    public void DragToBlackListButton_Click()
    {
        this.OtherClick();
        Global.mInterClient.FriendChange(this.operationName, 20);
        Global.Alert("已将 " + this.operationName + " 拉至黑名单");
    }

    public void DragToEnemyButton_Click()
    {
        this.OtherClick();
        Global.mInterClient.FriendChange(this.operationName, 50);
        if (config.SongShen)
        {
            Global.Alert("已将 " + this.operationName + " 加入屏蔽列表");
        }
        else
        {
            Global.Alert(this.operationName + " 现在是您的对手");
        }
    }

    public void DragToFriendsButton_Click()
    {
        this.OtherClick();
        Global.mInterClient.FriendChange(this.operationName, 100);
        Global.Alert("已将 " + this.operationName + " 添加为好友");
    }

    public override void Init(object param)
    {
        if (GuideTip.Instance != null)
        {
            GuideTip.Instance.ShowGuide(this.oneKeyAddButton.transform, "kuang", 178, 85, 2, base.gameObject, "OneKeyAdd", null, string.Empty, 99, 0, true);
        }
    }

    /// <summary>
    /// Rebuilds the list in place as online entries (online_state 1), then offline ones (0), each
    /// sorted by level; an entry with any other online_state is dropped from the list.
    /// </summary>
    private void ListSort(List<Dictionary<object, object>> list)
    {
        List<Dictionary<object, object>> listOnline = new List<Dictionary<object, object>>();
        List<Dictionary<object, object>> listOffline = new List<Dictionary<object, object>>();
        for (int i = 0; i < list.Count; i++)
        {
            // A missing "online_state" key throws KeyNotFoundException, and a boxed value that is
            // not an int throws InvalidCastException.
            if (((int) list[i]["online_state"]) == 1)
            {
                listOnline.Add(list[i]);
            }
            else if (((int) list[i]["online_state"]) == 0)
            {
                listOffline.Add(list[i]);
            }
        }
        this.Sortlist(listOnline);
        this.Sortlist(listOffline);
        list.Clear();
        list.AddRange(listOnline);
        list.AddRange(listOffline);
    }

    /// <summary>
    /// Creates one row, links it back to this panel, fills it from the entry, then parents it under
    /// itemGrid and resets its local scale to one.
    /// </summary>
    private void MakeFriendItem(Dictionary<object, object> item)
    {
        FriendItem item2 = UnityEngine.Object.Instantiate(this.itemPrefab);
        item2.SetFriendsPanel(this);
        item2.Init(item);
        this.itemGrid.AddChild(item2.transform);
        item2.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Toggles the operation panel for a row and refuses to act on the player's own name. If the
    /// panel is closed, it opens for this row. If it is open for another player, it moves to this
    /// row. If it is open for the same player, it stays closed.
    /// </summary>
    public void OnOperation(FriendItem item)
    {
        if (Global.mInterClient.mMainCharacter.mName.Equals(item.playerName))
        {
            Global.Alert("无法对自己进行操作");
        }
        else
        {
            this.mItem = item;
            Vector3 pos = item.transform.position;
            if (!this.operationActive)
            {
                this.ShowOperationPanel(pos, item.playerName);
                item.ShowSelect(true);
            }
            else
            {
                // mItem already points at the clicked row here, so OtherClick hides the panel and
                // clears this row's highlight before the branch below.
                this.OtherClick();
                if (this.operationName != item.playerName)
                {
                    this.ShowOperationPanel(pos, item.playerName);
                    item.ShowSelect(true);
                }
                else
                {
                    this.OtherClick();
                    item.ShowSelect(false);
                }
            }
        }
    }

    private void OnClick()
    {
        this.OtherClick();
    }

    /// <summary>
    /// The guide shown in Init points at the button that calls this.
    /// </summary>
    public void OneKeyAdd()
    {
        Global.mInterClient.IconTalk("friendrecomm", string.Empty, "100");
    }

    /// <summary>
    /// Rows are destroyed at the end of the frame, so SetData runs 0.01 s later, after the old rows
    /// are gone, and Reposition lays out only the new ones.
    /// </summary>
    public void OnSearch()
    {
        this.operationPanel.SetActive(false);
        this.ClearData();
        base.Invoke("SetData", 0.01f);
    }

    public void OtherClick()
    {
        this.operationPanel.SetActive(false);
        this.operationActive = false;
        if (this.mItem != null)
        {
            this.mItem.ShowSelect(false);
        }
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    public void PrivateChatButton_Click()
    {
        this.OtherClick();
        OtherCharacterOption.Whisper(this.operationName);
    }

    /// <summary>
    /// Waits about one 60 fps frame before moving the bar, so the value is applied after SetData's
    /// Reposition has run.
    /// </summary>
    private IEnumerator DelayToSetScrollBar()
    {
        yield return new WaitForSeconds(0.01666667f);
        this.itemScrollBar.value = 0.01f;
    }

    private void newData(Dictionary<object, object> item)
    {
        string str = (string) item["name"];
        this.MakeFriendItem(item);
    }

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener(MsgID.SocialInfoChange, new Action<object>(this.Refresh));
    }

    /// <summary>
    /// Both "屏蔽" and "对手" open the 50 list. In every case the auto-agree toggle stays hidden.
    /// </summary>
    public override void Requestor(FullShieldWindowMsg menu)
    {
        switch (menu.menu)
        {
            case "屏蔽":
            case "对手":
                this.ShowStat = 50;
                this.panelType = "对手";
                this.toggle.gameObject.SetActive(false);
                break;

            case "好友":
                this.ShowStat = 100;
                this.panelType = "好友";
                this.toggle.gameObject.SetActive(false);
                break;

            case "黑名单":
                this.ShowStat = 20;
                this.panelType = "黑名单";
                this.toggle.gameObject.SetActive(false);
                break;
        }
        // The grid is built at once from the local data. A later SocialInfoChange message rebuilds
        // it through Refresh.
        Global.mInterClient.FriendFresh();
        this.SetInitData();
    }

    private void Refresh(object param = null)
    {
        this.ClearData();
        this.SetInitData();
    }

    /// <summary>
    /// Rebuilds all three lists from scratch so that no entry is duplicated across refreshes, then
    /// shows only the list selected by ShowStat.
    /// </summary>
    public void SetInitData()
    {
        this.listFriend.Clear();
        this.listEnemy.Clear();
        this.listBlack.Clear();
        this.OtherClick();
        // Locks the shared friends dictionary while enumerating it, so no code that takes the same
        // lock changes it during the loop.
        lock (Global.mInterClient.mMainCharacter.mFriends)
        {
            foreach (Dictionary<object, object> dictionary in Global.mInterClient.mMainCharacter.mFriends.Values)
            {
                // Entries with any other title are left out of all three lists.
                switch (((int) dictionary["title"]))
                {
                    case 100:
                        this.listFriend.Add(dictionary);
                        break;

                    case 50:
                        this.listEnemy.Add(dictionary);
                        break;

                    case 20:
                        this.listBlack.Add(dictionary);
                        break;
                }
            }
        }
        this.ListSort(this.listFriend);
        this.ListSort(this.listEnemy);
        this.ListSort(this.listBlack);
        this.SetData();
    }

    /// <summary>
    /// Adds one row per entry of the selected list and writes the count against a fixed 50, the
    /// same cap that AddFriend checks.
    /// </summary>
    private void SetData()
    {
        switch (this.ShowStat)
        {
            case 100:
            {
                for (int i = 0; i < this.listFriend.Count; i++)
                {
                    Dictionary<object, object> item = this.listFriend[i];
                    this.newData(item);
                }
                this.friendCount.text = string.Format("[9a8c7d]当前好友数量：[-]{0}/{1}", this.listFriend.Count, 50);
                break;
            }
            case 50:
            {
                for (int i = 0; i < this.listEnemy.Count; i++)
                {
                    Dictionary<object, object> item = this.listEnemy[i];
                    this.newData(item);
                }
                this.friendCount.text = string.Format("[9a8c7d]当前对手数量：[-]{0}/{1}", this.listEnemy.Count, 50);
                break;
            }
            case 20:
            {
                for (int i = 0; i < this.listBlack.Count; i++)
                {
                    Dictionary<object, object> item = this.listBlack[i];
                    this.newData(item);
                }
                this.friendCount.text = string.Format("[9a8c7d]当前黑名单数量：[-]{0}/{1}", this.listBlack.Count, 50);
                break;
            }
        }
        this.itemGrid.Reposition();
        base.StartCoroutine(this.DelayToSetScrollBar());
    }

    /// <summary>
    /// Sets up the panel for the list shown. For example, in the 100 list the "to friend" button is
    /// hidden while the enemy and blacklist buttons show. It then fixes the panel's position and
    /// stores the chosen name.
    /// </summary>
    private void ShowOperationPanel(Vector3 pos, string name)
    {
        switch (this.ShowStat)
        {
            case 100:
                this.buttonToHeiMingDan.SetActive(true);
                this.buttonToFriend.SetActive(false);
                this.buttonToChouRen.SetActive(true);
                this.deleteLabel.text = "删除好友";
                break;

            case 50:
                this.buttonToChouRen.SetActive(false);
                this.buttonToFriend.SetActive(true);
                this.buttonToHeiMingDan.SetActive(true);
                this.deleteLabel.text = "删除对手";
                break;

            case 20:
                this.buttonToHeiMingDan.SetActive(false);
                this.buttonToFriend.SetActive(true);
                this.buttonToChouRen.SetActive(true);
                this.deleteLabel.text = "删除黑名单";
                break;
        }
        // Re-lays out the button grid after the active states above have changed.
        this.buttonGrid.enabled = true;
        this.buttonGrid.Reposition();
        this.friendName.text = Global.ChangeAreaNumber(name);
        this.operationPanel.transform.localPosition = new Vector3(20f, 187f, 0f);
        this.operationPanel.SetActive(true);
        this.operationActive = true;
        this.operationName = name;
    }

    /// <summary>
    /// Exchange sort by descending "level", not stable. Example, levels [3,7,5]: i=0 swaps 3 and 7
    /// to give [7,3,5], and i=1 swaps 3 and 5 to give [7,5,3].
    /// </summary>
    private void Sortlist(List<Dictionary<object, object>> list)
    {
        Dictionary<object, object> dictionary = new Dictionary<object, object>();
        for (int i = 0; i < (list.Count - 1); i++)
        {
            for (int j = i + 1; j < list.Count; j++)
            {
                if (((int) list[i]["level"]) < ((int) list[j]["level"]))
                {
                    dictionary = list[i];
                    list[i] = list[j];
                    list[j] = dictionary;
                }
            }
        }
    }

    /// <summary>
    /// Copies the saved auto-agree flag into the toggle, hides the toggle, and primes the scroll
    /// bar. config.SongShen picks the caption on the enemy button.
    /// </summary>
    private void Start()
    {
        this.toggle.value = Global.isAutoAgreeFriendRequest;
        this.toggle.gameObject.SetActive(false);
        this.itemScrollBar.value = 0.01f;
        this.itemScrollBar.barSize = 0.1f;
        this.itemScrollBar.Velvovan_IsChange = true;
        if (config.SongShen)
        {
            this.ChouRen.text = "加入屏蔽";
        }
        else
        {
            this.ChouRen.text = "转至对手";
        }
        this.operationPanel.SetActive(false);
    }
}
