/*
 * Builds an NPC dialog panel from one tagged message string and sends the chosen button's talk
 * text back to the NPC. Init consumes the message section by section with getBeginText: title,
 * text, item, two more text sections, then buttons, so the order is fixed. The item section sets
 * the consumed and rewarded items and their counts. A later section holds the two coin prices. The
 * two paid buttons compare the main character's mVCoin with those prices and, when it falls short,
 * open a recharge confirm dialog.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;

public class PhantomPanel : CustomBehavior {
	
	public UILabel title;
	public UILabel content;
	public UILabel content2;
	public UILabel content3;
	
	public UILabel buttonLable1;
	public UILabel buttonLable2;
	public UILabel buttonLable3;

	public GameObject consume;
	public UILabel cNum;
	
	public GameObject reward;
	public UILabel rNum;
	
	private const int ConfirmWindowMsgId = 32879;
	
	private int mNpcId;
	private string mButtonTalkContent = string.Empty;
	private string mButtonTalkContent2 = string.Empty;
	private string mButtonTalkContent3 = string.Empty;
	private int yuanbao1;
	private int yuanbao2;
	
	private int cN;
	private int rN;
	
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		// These labels are rebuilt every frame, so they pick up RewardItem.mName once AutoSetData
		// has filled it. For example, cN 3 gives the item name followed by " x3" in color.
		cNum.text = consume.GetComponent<RewardItem>().mName + "[D59F59FF] x" + cN;
		rNum.text = reward.GetComponent<RewardItem>().mName + "[00FF00FF] x" + rN;
	}
	
	public override void Init(object param)
	{
		Dictionary<object, object> dic = (Dictionary<object, object>)param;
        // srcid is stored boxed as uint, so it is unboxed as uint first and then converted.
        // Unboxing it straight to int would throw.
        mNpcId = (int)(uint)dic["srcid"];
        string msgStr = (string)dic["msg"];
		// Each call removes its section from the front of msgStr. The title keeps only the part
		// before the first underscore.
		title.text = getBeginText(ref msgStr, "[/panel]").Split("_"[0])[0];
		content.text = getBeginText(ref msgStr, "[/text]");
		
		// The item section has the form consumeId_consumeCount_rewardId_rewardCount and is parsed
		// by GetReward.
		string msgReward = getBeginText(ref msgStr, "[/item]");
		GetReward(msgReward);
		content3.text = getBeginText(ref msgStr, "[/text]");
		
		// The price section holds two underscore-separated integers, the costs checked by
		// DoubleGetReward and FourfoldGetReward. Fewer than two parts, or parts that are not
		// integers, make this throw.
		string[] temp = getBeginText(ref msgStr, "[/text]").Split("_"[0]);
		content2.text = "花费" + temp[0] + "元宝";
		content3.text = "花费" + temp[1] + "元宝";
        
		yuanbao1 = int.Parse(temp[0]);
		yuanbao2 = int.Parse(temp[1]);
		getButtonList(msgStr);
	}
	
	/// <summary>
	/// Expects at least four underscore-separated integers. The two ids go to the RewardItem
	/// components, and the two counts go to cN and rN for Update.
	/// </summary>
	void GetReward(string msgStr)
	{
		string[] msg = msgStr.Split("_"[0]);
		consume.GetComponent<RewardItem>().AutoSetData(int.Parse(msg[0]), string.Empty, false);
		reward.GetComponent<RewardItem>().AutoSetData(int.Parse(msg[2]), string.Empty, false);
		
		cN = int.Parse(msg[1]);
		rN = int.Parse(msg[3]);
	}
	
	/// <summary>
	/// Returns the text between an opening tag and the closing tag target, then cuts everything up
	/// to and including target from msg. It assumes msg starts with an opening tag exactly one
	/// character shorter than target. Trace: msg "[text]Hi[/text]rest" with target "[/text]" (7
	/// chars) gives _idx 8 and prefix "[text]Hi[/text]". Dropping 6 chars leaves "Hi[/text]", and
	/// dropping the last 7 leaves "Hi"; msg becomes "rest". If target is absent, the last Substring
	/// gets a negative length and throws.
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
	
	/// <summary>
	/// The button section holds three label_talk pairs in the order free, double, fourfold. Fewer
	/// than six parts throws.
	/// </summary>
	private void getButtonList(string msg)
    {
        string[] text = getBeginText(ref msg, "[/button]").Split("_"[0]);
        buttonLable1.text = text[0];
        mButtonTalkContent = text[1];

        buttonLable2.text = text[2];
        mButtonTalkContent2 = text[3];

        buttonLable3.text = text[4];
        mButtonTalkContent3 = text[5];

    }
	
	public void FreeGetReward()
	{
		// The free option sends its talk text without any coin check.
		Global.mInterClient.NpcTalk(mNpcId, mButtonTalkContent);
	}
	
	public void DoubleGetReward()
	{
		// The check uses >=, so an exact balance is enough. A shortfall goes to OnNotEnough
		// instead of the NPC.
		if (Global.mInterClient.mMainCharacter.mVCoin >= yuanbao1) 
		{
			Global.mInterClient.NpcTalk(mNpcId, mButtonTalkContent2);
		}
		else
		{
			OnNotEnough();
		}
	}
	
	public void FourfoldGetReward()
	{
		if ((Global.mInterClient.mMainCharacter.mVCoin) >= yuanbao2) 
		{
			Global.mInterClient.NpcTalk(mNpcId, mButtonTalkContent3);
		}
		else
		{
			OnNotEnough();
		}
	}
	
	void OnNotEnough()
	{
        // When Global.HasRecharge is false, a shortfall shows nothing.
        if (!Global.HasRecharge())
        {
            return;
        }
		ConfirmWindowParam param = new ConfirmWindowParam();
		param.text = "很抱歉，您的元宝不足";
		param.clickbutton = RechargeButton;
		param.needSelelctTipControl = false;
		param.enterTitle = "充值";

		// The confirm window calls RechargeButton with the player's answer.
		MsgDispatch.SendMsg(ConfirmWindowMsgId, param, false);
	}	
	
	public void RechargeButton(bool result)
	{
		// Only a confirmed answer opens the recharge menu.
		if (result)
		{
			AFUIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"), null, false, false);
		}
	}

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
