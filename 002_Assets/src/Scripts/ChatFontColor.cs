/*
 * Maps chat message category names to NGUI hex colour tags such as "[ff0000]".
 */
using UnityEngine;
using System.Collections.Generic;

public class ChatFontColor {

	public static Dictionary<string,string> messageColor = new Dictionary<string, string>(){
		{"其他","[fff59f]"},
		{"副本","[00ff00]"},
		{"怪物","[ff0000]"},
		{"物品","[ff0000]"},
		{"玩家","[d59f59]"},
		{"VIP","[ff0064]"},
		{"系统","[ff0000]"},
		{"活动","[00ffff]"}
	};
	

}
