/*
 * Builds a one-button NPC activity panel from a tagged message string. It uses the same
 * section-by-section parsing as the phantom panel: title, main text, item, text, then a
 * title2/content2 pair and the button section. Icons are shown according to the main text's
 * height. The content2 collider is sized to its text, and Update enables scrolling once that text
 * grows tall.
 */
using UnityEngine;
using System.Collections.Generic;

public class TimedActivityPanel : CustomBehavior {
	
	public UILabel title;
	public UILabel content;
	public UILabel title2;
	public UILabel content2;
	public UILabel content3;
	public UILabel buttonLable;
	public UIScrollView scroll;
	public BoxCollider co2;
	public GameObject button;
	
	public GameObject icon1;
	public GameObject icon2;
	
	private int mNpcId;
	private string mButtonTalkContent = string.Empty;
	
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Scrolling is switched on once content2 is taller than 120; nothing here switches it off
		// again.
		if (content2.height > 120)
		{
			scroll.enabled = true;
		}
	}
	
	public override void Init(object param)
	{
		// Both icons are reset to hidden first, so state from an earlier Init does not carry over.
		icon1.SetActive(false);
		icon2.SetActive(false);
		
		Dictionary<object, object> dic = (Dictionary<object, object>)param;
        mNpcId = (int)(uint)dic["srcid"];
        string msgStr = (string)dic["msg"];
		title.text = getBeginText(ref msgStr, "[/panel]").Split("_"[0])[0];
		content.text = getBeginText(ref msgStr, "[/text]");
		if (content != null)
		{
			icon1.SetActive(true);
			// The second icon appears only when the main text is at least 56 high.
			if (content.height >= 56)
			{
				icon2.SetActive(true);
			}
		}
		
		string msgReward = getBeginText(ref msgStr, "[/item]");
		content3.text = getBeginText(ref msgStr, "[/text]");
		
		// Split always yields a first part for title2. content2 is set only when a second part
		// exists.
		string[] temp = getBeginText(ref msgStr, "[/text]").Split("_"[0]);
		title2.text = temp[0];
		if (temp.Length >= 2)
		{
        	content2.text = temp[1];
		}
		
		// The center y is minus half the height, so the box spans from 0 down to minus the height.
		// For example, height 200 gives center y -100 and size y 200, with x fixed at 265.
		co2.center = new Vector3(265, -content2.height/2, 0);
		co2.size = new Vector3(content2.width, content2.height, 0);
		
		getButtonList(msgStr);
	}
	
	/// <summary>
	/// Same tag extraction as the phantom panel. It strips an opening tag assumed to be
	/// target.Length - 1 chars long and cuts msg past target; it throws if target is missing.
	/// </summary>
	private string getBeginText(ref string msg, string target)
    {
        int _idx = msg.IndexOf(target);
        string text = msg.Substring(0, _idx + target.Length);
        text = text.Substring(target.Length - 1);
        text = text.Substring(0, text.Length - target.Length);
        msg = msg.Substring(_idx + target.Length);
        return text;
    }
	
	private void getButtonList(string msg)
    {
        string[] text = getBeginText(ref msg, "[/button]").Split("_"[0]);
        // An empty first part hides the button and leaves mButtonTalkContent at its earlier value.
        if (text[0] != string.Empty)
		{
			button.SetActive(true);
        	buttonLable.text = text[0];
			mButtonTalkContent = text[1];
		}
		else
		{
			button.SetActive(false);
		}
    }
	
	public void OnEnterButtonClick()
	{
        // Sends the talk text stored by getButtonList to the NPC id stored by Init.
        Global.OpenCloseSound();
        Global.mInterClient.NpcTalk(mNpcId, mButtonTalkContent);
	}
}
