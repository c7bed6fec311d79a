/*
 * Drives a small panel that shows unlock levels for several feature entries and the main
 * character's mAllce value, and opens the matching window when an entry's button is clicked. On
 * Start it clears every label, scales the content to the screen, writes the unlock level on each
 * entry the character has not reached yet, and shifts the value text left as it gets longer.
 * Clicks go through OnButtonClick, which reads the entry key from the sender's name and asks
 * CheckLevel for level-gated entries before OpenWindow sends the request to UIManager. A reborn
 * level above zero skips both the level labels and the level checks.
 */
using UnityEngine;
using System.Collections.Generic;
using SPacket = InterMsg;

public class SmallAssistantPanel : MonoBehaviour {
	public List<UILabel> labelList;
	public GameObject powerPre;
	public UILabel powerLabel;
	public GameObject bgAndContent;
	#region constant field
	/// <summary>
	/// Indices into labelList used by ShowLevel when it writes unlock levels.
	/// </summary>
	private const int ZhuangBei = 0;
	private const int XunZhang  = 1;
	private const int YuanShen  = 2;
	private const int DuanZao   = 3;
	private const int ZuoQi     = 4;
	private const int ChiBang   = 5;
	private const int ShenQi    = 6;
	#endregion
	
	void Start () 
	{
		Init();	
		ShowLevel();
		ShowPower();
	}
	
	private void Init()
	{
		foreach(UILabel label in labelList)
		{
			label.text = string.Empty;
		}
		AdjustScreen ();
	}
	private void AdjustScreen()
	{
		bgAndContent.transform.localScale = DisplayMap.UICameraSize * Vector3.one;
		
		// Only screens narrower than 16:9 shrink further: at 1024x768 the 16:9 width for that
		// height is 768/720*1280 = 1365.3, so scale = 1024/1365.3 = 0.75.
		if( ((float) Screen.width / Screen.height) < 16f / 9f)
		{
			float value = (Screen.height / 720f ) * 1280f;
			float scale = Screen.width / value;
			bgAndContent.transform.localScale = bgAndContent.transform.localScale * scale;
		} 
	}

	/// <summary>
	/// 显示等级
	/// </summary>
	private void ShowLevel()
	{
		int xunzhang = DisplayGround.FunctionLevel["勋章"];
		int yuanshen = DisplayGround.FunctionLevel["元神"];
		int duanzao = DisplayGround.FunctionLevel["锻造"];
		int zuoqi = DisplayGround.FunctionLevel["坐骑"];
		int chibang = DisplayGround.FunctionLevel["翅膀"];
		
		HandleLabel(xunzhang, XunZhang);
		HandleLabel(yuanshen, YuanShen);
		HandleLabel(duanzao, DuanZao);
		HandleLabel(zuoqi, ZuoQi);
		HandleLabel(chibang, ChiBang);
	}
	
	private void HandleLabel(int targetLv, int labelIndex)
	{
		if(Global.mInterClient.mMainCharacter.mRebornLevel > 0)
			return;
		
		int lv = Global.mInterClient.mMainCharacter.mLevel;
		// Only locked entries get text; reached ones keep the empty text Init set, so Init must
		// run first.
		if(lv < targetLv)
		{
			labelList[labelIndex].text = "Lv." + targetLv;
		}
	}
	private void ShowPower()
	{
		string power = Global.mInterClient.mMainCharacter.mAllce.ToString();
		powerLabel.text = power;
		
		int defaultWidth = -5;
		if(power.Length > 5)
		{
			// Each digit beyond five moves both labels 7.5 units left, truncated: "12345678" gives
			// -5 - (int)22.5 = -27.
			defaultWidth -= (int)((power.Length - 5) * 7.5f);
		}
		
		Vector3 pos =  powerPre.transform.localPosition;
		pos.x = defaultWidth;
		powerPre.transform.localPosition = pos;
		
		pos =  powerLabel.transform.localPosition;
		pos.x = defaultWidth;
		powerLabel.transform.localPosition = pos;
	}
	public void OnClose()
	{
		Global.OpenCloseSound();
		UIManager.GetInstance().Close("smallassistant");
	}
	
	public void OnButtonClick(GameObject sender)
	{
		Global.OpenCloseSound();
		// Index 2 is the third underscore-separated segment, e.g. "btn_x_xunzhang" gives
		// "xunzhang"; shorter names and unknown segments do nothing after the sound.
		if(sender != null && sender.name.Contains("_") && sender.name.Split('_').Length > 2)
		{
			switch(sender.name.Split('_')[2])
			{
				case "zhuangbei" : OpenWindow("装备获取"); break;
				case "xunzhang" : if(CheckLevel("勋章")){OpenWindow("勋章");} break;
				case "yuanshen" : if(CheckLevel("元神")){OpenWindow("元神");} break;
				case "duanzao" : if(CheckLevel("锻造")){OpenWindow("锻造");} break;
				case "zuoqi" : if(CheckLevel("坐骑")){OpenWindow("坐骑");} break;
				case "chibang" : if(CheckLevel("翅膀")){OpenWindow("翅膀");} break;
				case "shenqi" : OpenWindow("神器"); break;
			}
		}
	}
	
	private bool CheckLevel(string typeName)
	{
		// 转生检查
		if(Global.mInterClient.mMainCharacter.mRebornLevel > 0)
		{
			return true;
		}
		
		int level = Global.mInterClient.mMainCharacter.mLevel;
		int funLevel = DisplayGround.FunctionLevel[typeName];
		if(level >= funLevel)
		{
			return true;
		}
		else
		{
			Global.Alert(typeName + "功能" + funLevel + "级开启，赶快去升级吧!");
			return false;
		}
	}
	
	private void OpenWindow(string name)
	{
		FullShieldWindowMsg msg = new FullShieldWindowMsg("装备获取", null, name);
		UIManager.GetInstance().Open("afmenu", msg);
	}
}
