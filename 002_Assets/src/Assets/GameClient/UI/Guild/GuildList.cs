/*
 * Builds the scrollable list of guilds a player can browse and apply to, using the client's cached
 * guild dictionary. SetGuildListData clears the grid and then defers SetData. SetData copies each
 * cached guild into a GuildType entry in arr, and Sort orders arr by Level, then Fanrong, then
 * Renshu, each descending. Sort then schedules ReGrid, which creates one row per entry and fills
 * its labels and apply button. GuildSearch filters that already-sorted arr by name and rebuilds
 * the rows without ranks. Init must run first, because ReGrid and GuildSearch toggle DUQUZHONG,
 * and JoinReq and Unapply forward to the Guild passed there.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class GuildList : MonoBehaviour
{
    public GameObject GuildListItem;
    /// <summary>
    /// Prefab cloned for every row by ReGrid and GuildSearch; it must carry a guildData component
    /// because each row's labels are filled through it.
    /// </summary>
    public GameObject GuildListPref;
    public UIScrollBar mScrollBar;
    public UIScrollView mDragPanel;
    public UIGrid Grid;
    /// <summary>
    /// Set by Init; it is shown while rows are being created and hidden afterwards, so it must be
    /// assigned before ReGrid or GuildSearch runs.
    /// </summary>
    GameObject DUQUZHONG;
    int PullCount;
    /// <summary>
    /// Sorted snapshot of all cached guilds, rebuilt by SetData; GuildSearch filters this list
    /// rather than the client dictionary, so a search only sees the last loaded data.
    /// </summary>
    private List<GuildType> arr = new List<GuildType>();
    /// <summary>
    /// Written by ReGrid as arr.Count / pagenum; 0 means every guild fits on one page.
    /// </summary>
    int index = -1;
    [HideInInspector]
    public bool isLastPage = true;

    /// <summary>
    /// Page size: with 450 guilds, index is 450 / 200 = 2, so ReGrid builds only the first 200
    /// rows; with 150, index is 0 and all 150 are built.
    /// </summary>
    int pagenum = 200;

    bool IsSearch;
    /// <summary>
    /// Last search term; GuildSearch returns early when a non-empty term equals it, so typing the
    /// same query again does not rebuild the rows.
    /// </summary>
    string searchText = string.Empty;

	Guild mGuild;
    #region fontcolor

    /// <summary>
    /// NGUI colour tags; ReGrid wraps the current and maximum member counts in them only on its
    /// single-page path.
    /// </summary>
    string NUM_COLOR = "[ffffff]";
    string NUM_MAX_COLOR = "[fcf476]";
    string COLOR_END = "[-]";

    #endregion


	/// <summary>
	/// Stores the loading object and the owning Guild; both are read later by ReGrid, GuildSearch,
	/// JoinReq and Unapply.
	/// </summary>
	public void Init(GameObject target, Guild guild)
	{
		DUQUZHONG = target;
		mGuild = guild;
    }
	
    public void SetGuildListData()
    {
        IsSearch = false;
        ClearGuildListData();
        // Invoke looks the method up by its name string, so renaming SetData silently stops the
        // list from loading.
        Invoke("SetData", 0.01f);
    }
    /// <summary>
    /// Clears arr before the checks, so when the client or its guild dictionary is missing the list
    /// ends up empty rather than stale.
    /// </summary>
    public void SetData()
    {
        arr.Clear();

        if (Global.mInterClient == null)
        {
            return;
        }
        var guildList = Global.mInterClient.mGuildList;

        if (guildList == null)
        {
            return;
        }

        // Keys are copied to a list so entries can be read by index; the dictionary's order does
        // not matter because Sort reorders everything.
        List<string> l = new List<string>(guildList.Keys);
        for (int i = 0; i < l.Count; i++)
        {
            var guild = guildList[l[i]];
            var guildType = new GuildType(guild.mName,
                guild.mLevel, guild.mDonation,
                guild.mMemberNumber,
                guild.Member_Max, 0, guild.mMasterName, guild.guild_set);
            arr.Add(guildType);
        }
        // Sort also clears the rows and schedules ReGrid, so SetData never builds rows itself.
        Sort();
    }

    public void ClearGuildListData()
    {
        // Removes every existing row under the grid; Reposition then lays out whatever children
        // remain.
        NGUITools.DestroyChildren(Grid.transform);
        if (Grid != null)
        {
            Grid.Reposition();
        }
    }

    /// <summary>
    /// In-place bubble sort that swaps only when the right neighbour ranks strictly higher, so
    /// guilds tied on all three keys keep their relative order. Example: Level 5/Fanrong 10
    /// followed by Level 5/Fanrong 20 are swapped, and Level 3 followed by Level 5 are swapped.
    /// </summary>
    private void Sort()
    {
        for (int i = 0; i < arr.Count - 1; i++)
        {
            for (int j = 0; j < arr.Count - i - 1; j++)
            {
                if (arr[j].Level < arr[j + 1].Level)
                {
                    var temp = arr[j];
                    arr[j] = arr[j + 1];
                    arr[j + 1] = temp;
                }
                else if (arr[j].Level == arr[j + 1].Level
                    && arr[j].Fanrong < arr[j + 1].Fanrong)
                {
                    var temp = arr[j];
                    arr[j] = arr[j + 1];
                    arr[j + 1] = temp;
                }
                else if (arr[j].Level == arr[j + 1].Level
                    && arr[j].Fanrong == arr[j + 1].Fanrong
                    && arr[j].Renshu < arr[j + 1].Renshu)
                {
                    var temp = arr[j];
                    arr[j] = arr[j + 1];
                    arr[j + 1] = temp;
                }
            }
        }

        ClearGuildListData();
        Invoke("ReGrid", 0.01f);
    }

    /// <summary>
    /// The two branches differ only in how many rows they build and in whether the member count is
    /// coloured.
    /// </summary>
    public void ReGrid()
    {
        index = arr.Count / pagenum;
        if (index == 0)
        {
            DUQUZHONG.SetActive(true);
            // Dragging is disabled while rows are added and re-enabled after the final Reposition.
            this.mDragPanel.enabled = false;
            for (int i = 0; i < arr.Count; i++)
            {
                GameObject item = GameObject.Instantiate(GuildListPref) as GameObject;

                item.name = "NO." + (i + 1);
                item.transform.parent = this.Grid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, -1f);
                var data = item.GetComponent<guildData>();
                data.Init(gameObject);
                // The 1-based rank is written both to the arr entry and to the row.
                arr[i].Paiming = data.PAIMING = (i + 1);
                data.mGuildName = arr[i].Name;
                data.GUILDNUMB.text = NUM_COLOR + arr[i].Renshu.ToString() + COLOR_END + "/" + NUM_MAX_COLOR + arr[i].MaxRenshu.ToString() + COLOR_END;
                data.GUILDLEVEL.text = arr[i].Level.ToString();
                data.GUILDHUIZHANG.text = Global.ChangeAreaNumber(arr[i].Mastername);
                SetApplyButton(data, arr[i].Name);

                data.GUILDHUIZHANG.text = Global.ChangeAreaNumber(arr[i].Mastername);
                data.GUILDNAME.text = Global.RemoveAreaNumber(arr[i].Name);
                // A Guildset of 1 appends a green note to the displayed name saying that
                // applications are approved automatically.
                if (arr[i].Guildset == 1)
                {
                    data.GUILDNAME.text += "[00ff00](自动批准)[-]";
                }
            }
            // Sets repositionNow and also calls Reposition, so the layout is applied immediately
            // as well as on the grid's next update.
            this.Grid.repositionNow = true;
            this.Grid.Reposition();
            DUQUZHONG.SetActive(false);
            this.mDragPanel.enabled = true;
        }
        else
        {
            DUQUZHONG.SetActive(true);
            this.mDragPanel.enabled = false;
            // The index is at least 1 here, which means arr.Count is at least 200, so arr[0]
            // through arr[199] all exist.
            for (int i = 0; i < pagenum; i++)
            {
                GameObject item = GameObject.Instantiate(GuildListPref) as GameObject;

                item.name = "NO." + (i + 1);
                item.transform.parent = this.Grid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, -1f);
                var data = item.GetComponent<guildData>();
                data.Init(gameObject);
                arr[i].Paiming = data.PAIMING = (i + 1);
                data.mGuildName = arr[i].Name;
                data.GUILDNUMB.text = arr[i].Renshu.ToString() + "/" + arr[i].MaxRenshu.ToString();
                data.GUILDLEVEL.text = arr[i].Level.ToString();
                data.GUILDHUIZHANG.text = Global.ChangeAreaNumber(arr[i].Mastername);
                SetApplyButton(data, arr[i].Name);

                data.GUILDHUIZHANG.text = Global.ChangeAreaNumber(arr[i].Mastername);
                data.GUILDNAME.text = Global.RemoveAreaNumber(arr[i].Name);
                if (arr[i].Guildset == 1)
                {
                    data.GUILDNAME.text += "[00ff00](自动批准)[-]";
                }
            }
            this.Grid.repositionNow = true;
            this.Grid.Reposition();
            DUQUZHONG.SetActive(false);
            this.mDragPanel.enabled = true;
        }
    }

    /// <summary>
    /// An empty term always rebuilds the rows, and because every name contains "", it shows every
    /// guild. A repeated non-empty term does nothing.
    /// </summary>
    public void GuildSearch(string temp)
    {
        if (string.IsNullOrEmpty(temp))
        {
            searchText = temp;
        }
        else
        {
            if (searchText.Equals(temp))
            {
                return;
            }
            else
            {
                searchText = temp;
            }
        }

        IsSearch = true;
        ClearGuildListData();
        var arr1 = new List<GuildType>();
        foreach (var item in arr)
        {
            // Matching is a case-sensitive substring test on the name with its area number
            // removed.
            string name = Global.RemoveAreaNumber(item.Name);

            if (name.Contains(temp))
            {
                arr1.Add(item);
            }
        }
        DUQUZHONG.SetActive(true);
        for (int i = 0; i < arr1.Count; i++)
        {
            // Search rows are not given a row name or rank, unlike the rows built by ReGrid.
            GameObject item = GameObject.Instantiate(GuildListPref) as GameObject;

            item.transform.parent = this.Grid.transform;
            item.transform.localScale = Vector3.one;
            item.transform.localPosition = new Vector3(item.transform.localPosition.x, item.transform.localPosition.y, -1f);
            var data = item.GetComponent<guildData>();
            data.Init(gameObject);
            data.mGuildName = arr1[i].Name;
            data.GUILDNUMB.text = arr1[i].Renshu.ToString() + "/" + arr1[i].MaxRenshu.ToString();
            data.GUILDLEVEL.text = arr1[i].Level.ToString();
            data.GUILDHUIZHANG.text = Global.ChangeAreaNumber(arr1[i].Mastername);
            SetApplyButton(data, arr1[i].Name);

            data.GUILDHUIZHANG.text = Global.ChangeAreaNumber(arr1[i].Mastername);
            data.GUILDNAME.text = Global.RemoveAreaNumber(arr1[i].Name);
            if (arr1[i].Guildset == 1)
            {
                data.GUILDNAME.text += "[00ff00](自动批准)[-]";
            }
        }
        DUQUZHONG.SetActive(false);

        // The coroutine lays out the grid, waits 0.02 seconds, then returns the scrollbar to value
        // 0.
        StartCoroutine(Reposition());
    }

    /// <summary>A row's button: cancel the application to a guild applied to, else apply.</summary>
    void SetApplyButton(guildData data, string guildName)
    {
        if (GuildUtil.IsApplyingGuild(guildName))
        {
            data.SetButtonInfo("取消申请", "button_2");
        }
        else
        {
            data.SetButtonInfo("申请加入", "button_1");
        }
    }

    IEnumerator Reposition()
    {
        Grid.Reposition();
        yield return new WaitForSeconds(0.02f);
        mScrollBar.value = 0;
    }

	/// <summary>
	/// Does nothing when Init was given no Guild.
	/// </summary>
	public void JoinReq(string name)
	{
		if (mGuild != null)
		{
			mGuild.CheckReq(name);
		}
    }

	public void Unapply(string name)
	{
		if (mGuild != null)
		{
			mGuild.Unapply(name);
		}
	}

    /// <summary>
    /// Plays the click sound, then asks the client to leave the player's guild.
    /// </summary>
    public void CancelReq()
    {
        PlaySound();
        Global.mInterClient.LeaveGuild();
    }

    public void queding()
    {
        PlaySound();

    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

    public void OtherClick()
    {

    }
}
