/*
 * Shows one star item from "sprite_name_count": the picture sprite, the name label, and how many
 * star sprites are lit.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

public class EquipObtainWayStarItem : MonoBehaviour
{
	public UISprite spritePicture;
	public List<UISprite> starList;
	public UILabel labelName;
	//占位符 _ 作为分隔符
	public void Init(string content)
	{
		string[] split = content.Split(new char[] {'_'}, StringSplitOptions.RemoveEmptyEntries);
		string spriteName = split[0];
		string name = split[1];
		int number = int.Parse(split[2]);
		ShowPicture(spriteName);
		ShowName(name);
		ShowStar(number);
	}

	private void ShowPicture(string spriteName)
	{
		spritePicture.spriteName = spriteName;
	}

	private void ShowName(string name)
	{
		labelName.text = name;
	}

	private void ShowStar(int number)
	{
		for (int i = 0; i < starList.Count; i++)
		{
			// The first number sprites get "xingL" and the rest "xingH"; with five sprites and
			// number 3, indices 0-2 get "xingL" and 3-4 get "xingH".
			starList[i].spriteName = i < number ? "xingL" : "xingH";
		}
	}
}
