/*
 * Shows acquisition routes for the function name given to Init. Start uses that name to pick a
 * layout mode and to send an IconTalk request. While enabled, the panel handles message 13314,
 * keeps only window id 68, and builds item cells, star items and clickable rows from the reply
 * text. The reply is split into '@' sections, each section into '#' entries, and each entry is
 * parsed by its own cell class.
 */
using UnityEngine;
using ZalvaNo;
using System;
using System.Collections.Generic;

public class EquipObtainWayPanel : CustomBehavior
{
	public GameObject upTitleBg;
	public GameObject upTitle;
    public UILabel downTitle;
	public UIGrid starItemGrid;
    public Transform itemPanel;
	public Transform rowPanel;
	public UIGrid rowGrid;
	public EquipObtainWayStarItem starItemPrefab;
	public EquipObtainWayItem itemResource;
	public EquipObtainWayRow rowResource;
	public UIScrollBar rowScrollBar;
	/// <summary>
	/// Gives the third IconTalk argument sent from Start; a function name missing here makes Start
	/// throw KeyNotFoundException.
	/// </summary>
	private Dictionary<string, string> iconTalkDictionary = new Dictionary<string, string>
	{
		{"装备获取", "100"},
		{"元神", "200"},
		{"勋章", "300"},
		{"锻造", "400"},
		{"坐骑", "500"},
		{"翅膀", "600"},
        { "神器", "700" },
	};
	/// <summary>
	/// Layout mode per function name: 1 hides the star grid, and 2 hides the top title and the item
	/// strip.
	/// </summary>
	private Dictionary<string, int> modelDictionary = new Dictionary<string, int>()
	{
		{"装备获取", 1},
		{"勋章", 2},
		{"元神", 2},
		{"锻造", 2},
		{"坐骑", 2},
		{"翅膀", 2},
		{"神器", 2},
	};
	private string functionName;
	private bool isClickRow = false;
	public override void Init(object param)
	{
		// Must run before Start, because Start uses functionName as a key into both dictionaries.
		functionName = (string)param;
	}

	public void ClickRow()
	{
		isClickRow = true;
	}

	void Start()
	{
		rowScrollBar.barSize = 0.17f;
		rowScrollBar.Karl_IsChange = true;
		EnterModel(modelDictionary[functionName]);
        Global.mInterClient.IconTalk("getweapon", string.Empty, iconTalkDictionary[functionName]);
	}

	void OnEnable()
	{
		MsgDispatch.AddListener(13314, OnNpcTalkWindow);
	}

	void OnDisable()
	{
		MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
	}

	void OnDestroy()
	{
		if (isClickRow)
		{
			return;
		}
	}

	private void EnterModel(int model)
	{
		// Modes other than 1 and 2 change nothing.
		switch (model)
		{
			case 1:
				starItemGrid.gameObject.SetActive(false);
				break;
			case 2:
				upTitleBg.SetActive(false);
				upTitle.SetActive(false);
				itemPanel.gameObject.SetActive(false);
				break;
		}
	}

	/// <summary>
	/// Expects a Dictionary&lt;object, object&gt; with int "windowid" and "talkid" and a string
	/// "msg"; missing keys or other value types throw.
	/// </summary>
	private void OnNpcTalkWindow(object param)
	{
		//分析参数
		Dictionary<object, object> ret = (Dictionary<object, object>)param;
		int windowid = (int)ret["windowid"];
		int talkid = (int)ret["talkid"];
		if (windowid != 68)
		{
			return;
		}
		string msg = (string)ret["msg"];
		// Only the text before the first '?' is used.
		msg = msg.Split(new char[] {'?'}, StringSplitOptions.RemoveEmptyEntries)[0];

		// Talk ids other than 0 and 1 are ignored.
		switch (talkid)
		{
			case 0:
				HandleTalkId0(msg);
				break;
			case 1:
				HandleTalkId1(msg);
				break;
		}
	}

	private void HandleTalkId0(string msg)
	{
		// Layout is "items@rows"; both titles are fixed strings.
		string[] split = msg.Split(new char[] {'@'}, StringSplitOptions.RemoveEmptyEntries);
		SetWindosName("装备获取");
		SetDownTitle("装备获取途径");
		HandleItem(split[0]);
		HandleRow(split[1]);
	}

	private void HandleTalkId1(string msg)
	{
		// Layout is "title@stars@lowerTitle@rows"; fewer than four sections throws.
		string[] split = msg.Split(new char[] {'@'}, StringSplitOptions.RemoveEmptyEntries);
		SetWindosName(split[0]);
		HandleStarItem(split[1]);
		SetDownTitle(split[2]);
		HandleRow(split[3]);
	}

	private void HandleItem(string content)
	{
		List<EquipObtainWayItem> itemList = new List<EquipObtainWayItem>();
		string[] split = content.Split(new char[] {'#'}, StringSplitOptions.RemoveEmptyEntries);
		foreach (string text in split)
		{
			EquipObtainWayItem item = Instantiate(itemResource) as EquipObtainWayItem;
            // Setting parent keeps the world transform, so local scale is reset to one afterwards.
            item.transform.parent = itemPanel;
			item.transform.localScale = Vector3.one;
			item.Init(text);
			item.SetDragView(itemPanel.GetComponent<UIScrollView>());
			itemList.Add(item);
		}
		AdjustItemsPosition(itemList);
	}

	private void AdjustItemsPosition(List<EquipObtainWayItem> itemList)
	{
		for (int i = 0; i < itemList.Count; i++)
		{
			EquipObtainWayItem item = itemList[i];
			// Cells are placed by hand instead of by a grid, at x = -504 + i * 305 and y 38; the
			// third cell (i = 2) lands at x 106.
			item.transform.localPosition = new Vector3(-504 + i * 305, 38, 0);
		}
		// The last cell loses its arrow; an empty list makes index -1 throw.
		itemList[itemList.Count - 1].HideArrow();
	}


	private void HandleStarItem(string content)
	{
		string[] split = content.Split(new char[] {'#'}, StringSplitOptions.RemoveEmptyEntries);
		for (int i = 0; i < split.Length; i++)
		{
			EquipObtainWayStarItem starItem = Instantiate(starItemPrefab) as EquipObtainWayStarItem;
			starItem.transform.parent = starItemGrid.transform;
			starItem.transform.localScale = Vector3.one;
			starItem.Init(split[i]);
		}
		starItemGrid.Reposition();
	}

	private void HandleRow(string content)
	{
		string[] split = content.Split(new char[] {'#'}, StringSplitOptions.RemoveEmptyEntries);
		foreach (string rowStr in split)
		{
			EquipObtainWayRow row = Instantiate(rowResource) as EquipObtainWayRow;
			row.transform.parent = rowGrid.transform;
			row.transform.localScale = Vector3.one;
			row.Init(rowStr);
			row.SetDragView(rowPanel.GetComponent<UIScrollView>());
			// Each row keeps this panel so its OnClick can call ClickRow.
			row.SetEquipObtainWayPanel(this);
		}
		rowGrid.Reposition();
	}

	private void SetDownTitle(string title)
	{
		downTitle.text = title;
		downTitle.gameObject.SetActive(true);
	}

	private void SetWindosName(string name)
	{
		
		AfMenuController.InstanceSetTitle(name);
		
	}
}
