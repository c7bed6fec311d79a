/*
 * Shows one clickable route row. Init puts the first two '_' fields into the labels. It also keeps
 * the text after the first '<', minus the final character, as eventText. OnClick tells the owning
 * panel, then passes eventText to XmlDataParse.ParseLinkText.
 */
using UnityEngine;
using ZalvaNo;

public class EquipObtainWayRow : MonoBehaviour
{
	public UILabel labelLeft;
	public UILabel labelMid;
	public UIDragScrollView dragView;
	private XmlDataParse xmlDataParse;
	private string eventText;
	private EquipObtainWayPanel panel;
	//占位符 _ 作为分隔符
	public void Init(string content)
	{
		xmlDataParse = XmlDataParse.mInstance;
		// For "a_b_<c>" this gives left "a", mid "b" and eventText "c"; content without '<' makes
		// Substring(-1) throw.
		int index = content.IndexOf('<');
		string str = content.Substring(index);
		eventText = str.Substring(1, str.Length - 2);

		string[] split = content.Split(new char[] {'_'}, System.StringSplitOptions.RemoveEmptyEntries);
		string left = split[0];
		string mid = split[1];
		ShowLabel(left, mid);
	}

	public void SetDragView(UIScrollView view)
	{
		dragView.scrollView = view;
	}

	public void SetEquipObtainWayPanel(EquipObtainWayPanel panel)
	{
		this.panel = panel;
	}

	private void ShowLabel(string leftStr, string midStr)
	{
		labelLeft.text = leftStr;
		labelMid.text = midStr;
	}

	public void OnClick()
	{
		// SetEquipObtainWayPanel must have been called first, or panel is null here.
		panel.ClickRow();
		xmlDataParse.ParseLinkText(eventText, string.Empty, false, 0, false);
	}
}
