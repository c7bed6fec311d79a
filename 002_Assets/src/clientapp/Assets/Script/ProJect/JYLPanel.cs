/*
 * Keeps a list of at most ten entries and shows it as a scrolling list of clickable rows. Each
 * entry is a '#'-separated content string plus a seed. Entries are stored in a static list, so
 * AddParam can queue them before the panel exists, and Start draws whatever is already stored.
 * AddMsg rebuilds every row after each new entry. Closing without clicking a row sends a cancel
 * link event, and destroying the panel empties the stored list.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class JYLPanel : MonoBehaviour
{
	public static JYLPanel Instance;

	public JYLItem itemPrefab;
	public Transform itemTransform;

	public UILabel labelNumber;
	public UIScrollBar slider;

	/// <summary>
	/// Shared by every panel instance; the oldest entry is at index 0 and the newest at the end.
	/// </summary>
	private static List<LoadJYLPanelParam> paramList = new List<LoadJYLPanelParam>();
	private List<JYLItem> itemList = new List<JYLItem>();

	private bool isClickItem;

	public static LoadJYLPanelParam MakeJYLPanelParam(Dictionary<object, object> MSG, string data)
	{
		int seed = (int)MSG[(object)"seed"];
		return new LoadJYLPanelParam() { content = data , seed = seed };
	}

	public static void AddParam(LoadJYLPanelParam param)
	{
		// Entries count as duplicates when their second '#' field matches, so each content needs
		// at least two non-empty fields. At most one earlier match is removed, and the newer entry
		// then goes to the end.
		for (int i = 0; i < paramList.Count; i++)
		{
			LoadJYLPanelParam tempParam = paramList[i];
			string[] str1 = tempParam.content.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
			string[] str2 = param.content.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
			if (str1[1].Equals(str2[1]))
			{
				paramList.Remove(tempParam);
				break;
			}
		}
		// With ten entries and no duplicate, index 0 is dropped before the add, so the count stays
		// at ten.
		if (paramList.Count == 10)
		{
			paramList.RemoveAt(0);
		}
		paramList.Add(param);
	}

	public static void ClearParam()
	{
		paramList.Clear();
	}

	private void Start()
	{
		Instance = this;
		slider.barSize = 0.16f;
		slider.Velvovan_IsChange = true;

		RefreshView();
	}

	void OnDestroy()
	{
		// OnItemClick sets this flag before closing, so the cancel event is sent only when the
		// panel closes without a row click.
		if (!isClickItem)
		{
			XmlDataParse.mInstance.ParseLinkText("event:clienttalk_cancel10112",string.Empty,false,0,false);
		}
		Instance = null;
		ClearParam();
	}

	public void AddMsg(LoadJYLPanelParam param)
	{
		AddParam(param);
		ClearAll();
		RefreshView();
	}

	void ClearAll()
	{
		foreach (JYLItem item in itemList)
		{
			Destroy(item.gameObject);
		}
		itemList.Clear();
	}

	public void ClickItem()
	{
		isClickItem = true;
	}

	void RefreshView()
	{
		// Walks the list from the end, so the newest entry gets the first row.
		for (int i = paramList.Count - 1; i >= 0; i--)
		{
			LoadJYLPanelParam param = paramList[i];
			HandleParam(param.content, param.seed);
		}

		// NGUI colour markup shows the count in red against the cap of ten.
		labelNumber.text = "[ff0000]" + paramList.Count + "[-]/10";

		slider.value = 0;
	}

	void HandleParam(string content, int seed)
	{
		JYLItem item = MakeItem();
		item.Init(this, content, seed);
		itemList.Add(item);
	}

	JYLItem MakeItem()
	{
		// Rows are spaced 90 units apart from the first one: row 1 at y = -90, row 2 at y = -180.
		int i = itemList.Count+1;
		JYLItem item = Instantiate(itemPrefab) as JYLItem;
		item.transform.parent = itemTransform;
		item.transform.localPosition = new Vector3(0, -(i * 90), 0);
		item.transform.localScale = Vector3.one;
		return item;
	}

	public void OnCloseClick()
	{
		UIManager.GetInstance().Close("jylpanel");
	}

	public class LoadJYLPanelParam
	{
		public string content;
		public int seed;
	}
}

public class JYLItem : MonoBehaviour
{
	public UISprite spriteHead;
	public UILabel labelName;
	public UILabel labelDesc;

	private JYLPanel panel;
	private string buttonEvent;
	private int seed;

	public void Init(JYLPanel panel,string content,int seed)
	{
		this.panel = panel;

		HandleContent(content);

		this.seed = seed;
	}

	/// <summary>
	/// Needs at least six non-empty fields: sprite name, name, level, a value shown in brackets,
	/// description and the click event.
	/// </summary>
	void HandleContent(string content)
	{
		string[] ss = content.Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
		spriteHead.spriteName = ss[0];
		labelName.text = ss[1] + "\nLv." + ss[2] + "[" + ss[3] + "转]";
		labelDesc.text = ss[4];
		buttonEvent = ss[5];
	}

	public void OnItemClick()
	{
		// Marks the panel first so that its OnDestroy does not also send the cancel event.
		panel.ClickItem();
		XmlDataParse.mInstance.ParseLinkText(buttonEvent, string.Empty, false,seed,false);
		UIManager.GetInstance().Close("jylpanel");
	}
}
