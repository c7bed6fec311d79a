/*
 * Fills one row with a title from an mLabelDate and a strength icon. SetState first asks
 * CheckLevel whether the main character may use the function behind date.Key. If not, CheckLevel
 * shows the required level in red with the lvyuan sprite, and SetState stops there. Otherwise the
 * number before any ';' in param picks one of three sprites.
 */
using UnityEngine;
using System.Collections.Generic;
using System;

public class RoundType : MonoBehaviour
{
	public UILabel mLevelLabel;
	public UILabel NameLabel;
	public UISprite StateSprite;

	/// <summary>
	/// 用数字代替相应的功能名
	/// </summary>
	private static Dictionary<string, int> functionIndex;

	/// <summary>
	/// 设置固定文本信息
	/// </summary>
	public void SetState (mLabelDate date, string param)
	{
		NameLabel.text = date.Title;
		if (CheckLevel (date)) {
			mLevelLabel.text = string.Empty;
			if (!string.IsNullOrEmpty (param)) {
				int num = 0;
				if (param.Contains (";")) {
					int.TryParse (param.Split (';') [0], out num);
				} else {
					int.TryParse (param, out num);
				}
				// For example "120;3" parses to 120 and shows chaoqiang, exactly 100 shows qiang,
				// and an unparsable value stays 0 and shows ruo.
				if (num < 100) {
					StateSprite.spriteName = "ruo";
				} else if (num > 100) {
					StateSprite.spriteName = "chaoqiang";
				} else {
					StateSprite.spriteName = "qiang";
				}
				StateSprite.MakePixelPerfect ();
			}
		}
	}

	/// <summary>
	/// 检查等级
	/// </summary>
	private bool CheckLevel (mLabelDate date)
	{
		// Returning false here leaves the level label and sprite as they were.
		if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null) {
			return false;
		}
		// Any reborn character passes without a level check.
		if (Global.mInterClient.mMainCharacter.mRebornLevel > 0) {
			return true;
		}
		int roldLevel = Global.mInterClient.mMainCharacter.mLevel;
		// Keys outside 5 to 11, or names missing from FunctionLevel, leave the required level at
		// 0, so any level passes.
		int funLevel = 0;
		switch (date.Key) {
		case "5":
			if (DisplayGround.FunctionLevel.ContainsKey ("锻造")) {
				funLevel = DisplayGround.FunctionLevel ["锻造"];
			}
			break;
		case "6":
            if (DisplayGround.FunctionLevel.ContainsKey ("翅膀")) {
				funLevel = DisplayGround.FunctionLevel ["翅膀"];
			}
			break;
		case "7":
			if (DisplayGround.FunctionLevel.ContainsKey ("镶嵌")) {
				funLevel = DisplayGround.FunctionLevel ["镶嵌"];
			}
			break;
		case "8":
			if (DisplayGround.FunctionLevel.ContainsKey ("坐骑")) {
				funLevel = DisplayGround.FunctionLevel ["坐骑"];
			}
			break;
		case "9":
			if (DisplayGround.FunctionLevel.ContainsKey ("元神")) {
				funLevel = DisplayGround.FunctionLevel ["元神"];
			}
			break;
		case "10":
			if (DisplayGround.FunctionLevel.ContainsKey ("勋章")) {
				funLevel = DisplayGround.FunctionLevel ["勋章"];
			}
			break;
		case "11":
			if (DisplayGround.FunctionLevel.ContainsKey ("洗炼")) {
				funLevel = DisplayGround.FunctionLevel ["洗炼"];
			}
			break;
		}
		if (roldLevel >= funLevel) {
			return true;
		}
		mLevelLabel.text = "[ff0000]Lv." + funLevel.ToString () + "[-]";
		StateSprite.spriteName = "lvyuan";
		StateSprite.MakePixelPerfect ();
		return false;
	}
}
