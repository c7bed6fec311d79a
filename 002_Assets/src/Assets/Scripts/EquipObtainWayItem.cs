/*
 * Fills one route cell from a text record split on '_'. The first field goes to the upper label
 * and the third to the lower label. The fourth and fifth fields are colour specs that AnalyzeColor
 * turns into label colours. The second field is parsed as an integer and passed to the base
 * AutoSetData.
 */
using UnityEngine;
using System;

public class EquipObtainWayItem : RewardItem
{
	public UILabel labelUp;
	public UILabel labelDown;
	public GameObject spriteArrow;
	public UIDragScrollView dragView;

	//占位符 _ 作为分隔符
	public void Init(string content)
	{
		// Empty entries are dropped, so doubled underscores shift the later fields; fewer than
		// five fields throws IndexOutOfRangeException.
		string[] split = content.Split(new char[] {'_'}, StringSplitOptions.RemoveEmptyEntries);
		string name = split[0];
		string typeId = split[1];
		string downLabelStr = split[2];
		string upColorStr = split[3];
		string downColorStr = split[4];

		ShowUpAndDownLabel(name, downLabelStr, upColorStr, downColorStr);
		HandleTypeId(typeId);
	}

	public void HideArrow()
	{
		spriteArrow.SetActive(false);
	}

	public void SetDragView(UIScrollView view)
	{
		dragView.scrollView = view;
	}

	private void ShowUpAndDownLabel(string name, string lvStr, string upColorStr, string downColorStr)
	{
		labelUp.text = name;
		labelDown.text = lvStr;

		Color upColor = AnalyzeColor(upColorStr);
		Color downColor = AnalyzeColor(downColorStr);

		// The upper label fades from the first colour to the second, and the lower label takes the
		// first colour.
		labelUp.gradientTop = upColor;
		labelUp.gradientBottom = downColor;
		labelDown.color = upColor;
	}

	private Color AnalyzeColor(string colorStr)
	{
		// Parses a spec of a leading character, red, 'G', green, 'B', blue: "R200G100B50" gives
		// blue "50", then green "100", then red "200" after the first character is dropped, so the
		// colour is (200/255, 100/255, 50/255).
		string[] split = colorStr.Split(new char[] {'B'}, StringSplitOptions.RemoveEmptyEntries);
		string blue = split[1];
		split = split[0].Split(new char[] {'G'}, StringSplitOptions.RemoveEmptyEntries);
		string green = split[1];
		string red = split[0].Substring(1);
		return new Color(float.Parse(red) / 255.0f, float.Parse(green) / 255.0f, float.Parse(blue) / 255.0f);
	}

	private void HandleTypeId(string typeIdStr)
	{
		int typeId = int.Parse(typeIdStr);
		AutoSetData(typeId, "0", false);
	}
}
