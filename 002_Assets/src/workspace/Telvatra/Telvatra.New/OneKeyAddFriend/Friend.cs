/*
 * Renders one player row for OneKeyAddFriends. DataInject writes the name, the job label and the
 * level, and ShowCheck shows or hides the toggle that the window reads. SetLabelColorByJobCode
 * maps job codes "100", "101" and "102" to a color and a job name. Any other code logs an error
 * and leaves the label unchanged.
 */
using System;
using UnityEngine;

public class Friend : MonoBehaviour
{
	public UILabel nameLebel;
	public UILabel job;
	public UILabel level;
	public UIToggle toggle;
	public static Color SOLDIER_TXT_COLOR = new Color(1f, 0f, 0f);
	public static Color MAGE_TXT_COLOR = new Color(99f/255f, 202f/255f, 247f/255f);
	public static Color TOAST_TXT_COLOR = new Color(247f/255f, 190f/255f, 0f);

	public
	void ShowCheck(bool requested)
	{
		this.toggle.gameObject.SetActive(requested);
	}

	public
	void DataInject(friendDetail detail)
	{
		this.nameLebel.text = detail.name;
		Friend.SetLabelColorByJobCode(this.job, detail.job);
		this.level.text = detail.level;
	}

	public static
	void SetLabelColorByJobCode(UILabel label, string job)
	{
		switch (job)
		{
			case "100":
				label.color = SOLDIER_TXT_COLOR;
				label.text =  "战士";
				break;
			case "101":
				label.color = MAGE_TXT_COLOR;
				label.text = "法师";
				break;
			case "102":
				label.color = TOAST_TXT_COLOR;
				label.text = "道士";
				break;
			default:
				Debug.LogError("Undefine Job Type ID: " + job);
				break;
		}
	}
}
