/*
 * Fills one row of the friend list from a dictionary of player fields and forwards clicks to the
 * owning Friends panel. Init looks up the head sprite and job label from gender and job codes, and
 * the online state recolors the row. SetFriendsPanel must run before any click, since OnItemClick
 * calls the panel directly.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using System;
public class FriendItem : MonoBehaviour
{
	public UISprite spriteHead;
	public UISprite spriteVip;
	public UILabel labelName;
	public UILabel labelLevel;
	public UILabel labelJobName;
	public UILabel labelPower;
	public UILabel labelGuildName;
	public UILabel labelState;
	public GameObject selectBorder;
	
	public string playerName;
	
	private Friends friendsPanel;
	
	/// <summary>
	/// Head sprite names by job code, used for gender code 200; the next table serves gender code
	/// 201.
	/// </summary>
	private Dictionary<int, string> boyJobHead = new Dictionary<int, string> { { 100, "nanzhan" }, { 101, "nanfa" }, { 102, "nandao" } };
	private Dictionary<int, string> girlJobHead = new Dictionary<int, string> { { 100, "nvzhan" }, { 101, "nvfa" }, { 102, "nvdao" } };
	
	public void SetFriendsPanel(Friends panel)
	{
		friendsPanel = panel;
	}

	public void Init(Dictionary<object, object> item)
	{
		// Gender, job and online_state are read as boxed ints. ToString is called on
		// comat_effectiveness, level and guildName, so each key must exist with a non-null value
		// or Init throws.
		SetJobName((int)item["gender"],(int)item["job"]);
		SetHead((int)item["gender"],(int)item["job"]);
		SetName(item);
		SetLevel(item);
		labelPower.text = item["comat_effectiveness"].ToString();
		SetGuildName(item["guildName"].ToString());
		SetState((int)item["online_state"]);
		ShowSelect(false);
	}

	public void OnItemClick()
	{
		PlaySound();
		friendsPanel.OnOperation(this);
	}

	public void PlaySound()
	{
		Global.OpenCloseSound();
	}

	private void SetState(int state)
	{
		switch (state)
		{
			// State 0 greys the text at 127 on each channel, and state 1 tints it 235, 220, 184;
			// any other value leaves text and colors as they were.
			case 0:
				labelState.text = "离线";
				labelState.color = new Color(127f/255, 127f/255, 127f/255);
				labelName.color = new Color(127f/255, 127f/255, 127f/255);
				labelLevel.color = new Color(127f/255, 127f/255, 127f/255);
				labelJobName.color = new Color(127f/255, 127f/255, 127f/255);
				labelGuildName.color = new Color(127f/255, 127f/255, 127f/255);
				break;
			case 1:
				labelState.text = "在线";
				labelState.color = new Color(235f/255, 220f/255, 184f/255);
				labelName.color = new Color(235f / 255, 220f / 255, 184f / 255);
				labelLevel.color = new Color(235f / 255, 220f / 255, 184f / 255);
				labelJobName.color = new Color(235f / 255, 220f / 255, 184f / 255);
				labelGuildName.color = new Color(235f / 255, 220f / 255, 184f / 255);
				break;
		}
	}

	private void SetName(Dictionary<object, object> item)
	{
		string name = (string)item["name"];
	   // playerName keeps the raw name, while the label shows it after Global.ChangeAreaNumber.
	   playerName =  (string)item["name"];
		labelName.text = Global.ChangeAreaNumber(name);
	}

	private void SetLevel(Dictionary<object, object> item)
	{
		labelLevel.text = item["level"].ToString();
	}

	private void SetVip(int vipUtcTime)
	{
		// A positive value picks the vip sprite; zero or less picks vip_an.
		spriteVip.spriteName = vipUtcTime > 0 ? "vip" : "vip_an";
	}

	private void SetHead(int gender, int job)
	{
		// An unknown gender, or a job missing from the table, leaves the current sprite unchanged.
		switch (gender)
		{
			case 200:
				if (boyJobHead.ContainsKey(job))
				{
					spriteHead.spriteName = boyJobHead[job];
				}
				break;
			case 201:
				if (girlJobHead.ContainsKey(job))
				{
					spriteHead.spriteName = girlJobHead[job];
				}
				break;
		}
	}

	public void ShowSelect(bool isShow)
	{
		selectBorder.SetActive(isShow);
	}

	private void SetJobName(int gender, int job)
	{
		// Both gender branches give the same three job labels; unmatched codes leave the text
		// unchanged.
		switch (gender)
		{
			case 200:
				switch (job)
				{
					case 100:
						labelJobName.text = "战士";
						break;
					case 101:
						labelJobName.text = "法师";
						break;
					case 102:
						labelJobName.text = "道士";
						break;
				}
				break;
			case 201:
				switch (job)
				{
					case 100:
						labelJobName.text = "战士";
						break;
					case 101:
						labelJobName.text = "法师";
						break;
					case 102:
						labelJobName.text = "道士";
						break;
				}
				break;
		}
	}

	private void SetGuildName(string guildName)
	{
		// An empty name shows a placeholder instead of going through ChangeAreaNumber.
		if (String.IsNullOrEmpty(guildName))
		{
			labelGuildName.text = "无";
			return;
		}

		labelGuildName.text = Global.ChangeAreaNumber(guildName);
	}
}
