/*
 * Drives a daily sign-in window from text messages. Awake registers for message 13314 and sends an
 * IconTalk request. Replies for window 43 are routed by talkid: SetData builds one grid cell per
 * day, ButtonState animates the tick on the claimed day, and RightParam sets the progress text,
 * the claim button and the extra reward icons. Clicks send stored message strings back through
 * IconTalk, and each cell loads its icon through GetItemTexture and LoadDone.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System;

/// <summary>
/// Describes one labelled entry; RoundType shows Title and uses Key to choose the function whose
/// level gates it.
/// </summary>
public class mLabelDate
{
	public string Key = string.Empty;
	public string Title = string.Empty;
	public int TitleSize;
	public string Text = string.Empty;
	public int TextSize;
	public string Tip = string.Empty;

	/// <summary>
	/// 0表示左侧Tip，1表示文字下方Tip
	/// </summary>
	public string EventText0 = string.Empty;
	public string EventText1 = string.Empty;
	public int EventSize;

	/// <summary>
	/// 格式 sec#id|param_label,hide_str
	///		sec事件类型:0,1,2... id事件ID，param:参数列表,label:待替换内容，hide_str:格式3|10|24替换的内容
	/// </summary>
	public string Event = string.Empty;
}

public class SignIn : MonoBehaviour
{
	public UIScrollBar mScrollBar;
	public Transform mItemsTran;
	public Transform SpecialTran;
	public UIGrid mGrid;
	public UILabel LQButtonFont;
	public UILabel PercentLabel;
	public UISprite HelpButton;
	public UISprite SelectedEffect;
	public UISprite LQButtonBG;
	public ButtonEffect mEffect;

	public GameObject ItemPrefab;

	private List<SevenDayItem> mAllItems = new List<SevenDayItem> ();
	private List<SevenDayItem> mSpecialItems = new List<SevenDayItem> ();
	/// <summary>
	/// Frame number from 1 to 4, cycled by SetSelectedEffect into the sprite names 0001 to 0004.
	/// </summary>
	private int SelectedState = 1;
	/// <summary>
	/// CurShowItem and LingQuMSG are set together for the claimable cell and cleared together after
	/// its claim is sent.
	/// </summary>
	private SevenDayItem CurShowItem;
	private string LingQuMSG = string.Empty;
	/// <summary>
	/// Message from the third '#' field of RightParam, sent by LingQu_Click.
	/// </summary>
	private string ButtonMSG = string.Empty;

	private void Awake ()
	{
		LQButtonFont.text = string.Empty;
		LQButtonFont.gameObject.SetActive (false);
		LQButtonBG.gameObject.SetActive (false);
		// The listener is in place before the request goes out, so a reply to it can reach
		// OnNpcTalkWindow.
		ZalvaNo.MsgDispatch.AddListener (13314, OnNpcTalkWindow);
		Global.mInterClient.IconTalk ("meiriqiandao", string.Empty, "100");
	}

	private void Start ()
	{
		mScrollBar.barSize = 0.14724f;
		mScrollBar.Karl_IsChange = true;
	}

	private void OnDestroy ()
	{
		ZalvaNo.MsgDispatch.RemoveListener (13314, OnNpcTalkWindow);
		CancelInvoke ("SetSelectedEffect");
	}

	private void OnNpcTalkWindow (object param)
	{
		// The payload must be a dictionary holding windowid and talkid as int and msg as string,
		// or the casts throw.
		Dictionary<object,object> dict = (Dictionary<object, object>)param;
		int windowid = (int)dict ["windowid"];
		int talkid = (int)dict ["talkid"];
		string msg = (string)dict ["msg"];
		if (windowid == 43) {
			switch (talkid) {
			case 0:
				SetData (msg);
				break;
			case 1:
				ButtonState (msg);
				break;
			case 3:
				RightParam (msg);
				break;
			}
		}
	}

	private void SetSelectedEffect ()
	{
		SelectedState++;
		// State 4 wraps to 1, so the names run 0001, 0002, 0003, 0004 and then repeat.
		if (SelectedState > 4) {
			SelectedState = 1;
		}
		SelectedEffect.spriteName = "000" + SelectedState.ToString ();
	}

	/// <summary>
	/// 总体表示：7_1_10000_10_0:9_0_10001_89_0:9_0_10004_89_0:14_0_20117_50_0:9_0_10005_89_0|2014-9-26 19:36:48#0:0.5:0.9:0.7:1
	///  左侧参数  (#分割)       7:累积天数_1:是否双倍_10000:道具编号_10:道具数量_0:道具状态
	///  右侧参数  (?分割)       10_0:累积天数_已领取状态（领取成功后变为1）_领取后调用的Ipcrs方法
	///  奖品显示参数（?分割）   大部入_0.5_0.9_0.7_1:文本信息(字符串中\n为换行) _ 百分比位置 _ 进度条参数（0：start头，1：mid默认，2：end尾） _ 按钮类型（1：灰色LQButtonFont.gameObject不显示 2：有效 3：黄色，不可领取） _ 领取后调用的Ipcrs方法
	///  如果有道具特别显示  大部入?16712,16712,16712,16712|,#0:0.5:0.9:0.7:1
	/// </summary>
	/// 
	private void SetData (string mmsg)
	{
		int Day = 0;
		// Day is the second '_' field before the first '#'; for "7_5#..." it is 5.
		int.TryParse (mmsg.Split ('?') [0].Split ('#') [0].Split ('_') [1], out Day);		//当前累计登录天数
		// The text after '#', up to the first '?', holds one ':'-separated entry per day.
		string[] itemall = mmsg.Split ('?') [0].Split ('#') [1].Split (':');
		mAllItems.Clear ();
		CurShowItem = null;
		for (int i = 0; i < itemall.Length; i++) {
			// An empty entry, such as one after a trailing ':', ends the loop and skips every
			// later entry.
			if (string.IsNullOrEmpty (itemall [i])) {
				return;
			}
			GameObject newItem = GameObject.Instantiate (ItemPrefab)as GameObject;
			newItem.name = i.ToString () + "_" + itemall [i].Split ('_') [2];
			newItem.transform.parent = mItemsTran;
			newItem.transform.localScale = Vector3.one;
			// Five cells per row, 140 units apart across and 120 down; cell 7 lands at (280,
			// -120).
			float PosX = (i % 5) * 140;
			float PosY = -(i / 5) * 120;
			newItem.transform.localPosition = new Vector3 (PosX, PosY, 0);

			SevenDayItem mItem = newItem.GetComponent<SevenDayItem> ();
			mItem.init (this.gameObject);
			if (mItem.ItemBG != null) {
				mItem.ItemBG.gameObject.SetActive (true);
				mItem.ItemBG.autoResizeBoxCollider = false;
				mItem.ItemBG.GetComponent<BoxCollider> ().size = new Vector3 (150, 150, 0);
			}

			int typeid = 0;										//道具ID
			// Each entry needs at least six '_' fields: 0 is the day required, 2 the item id, 3
			// the count, 4 the claim message, 5 the state, and an optional 6 the double flag.
			int.TryParse (itemall [i].Split ('_') [2], out typeid);
			mItem.TypeID = typeid;
			mItem.Num.text = itemall [i].Split ('_') [3];
			mItem.mDay = i + 1;													//对应累积天数
			mItem.Day.text = "第" + (i + 1).ToString () + "天";		//当前（格子前面）是第几天;

			int daynum = 0;
			int.TryParse (itemall [i].Split ('_') [0], out daynum);
			// Days already reached show the mask and tick; a 'k' state below overrides this.
			if (daynum > Day) {																	//未达成
				mItem.ZheZhao.SetActive (false);
				mItem.Gou.SetActive (false);
			} else {																			//达成
				mItem.ZheZhao.SetActive (true);
				mItem.Gou.SetActive (true);
			}
			switch (itemall [i].Split ('_') [5]) {
			case "k":														//可领取
				// If several entries are 'k', the last one keeps the claim message and
				// CurShowItem.
				LingQuMSG = itemall [i].Split ('_') [4];
				CurShowItem = mItem;
				mItem.ZheZhao.SetActive (false);							//取消灰色显示
				mItem.Gou.SetActive (false);

				// Scrolls by groups of eight cells: cell 17 gives 17 / 8 = 2 and value 0.5, while
				// cells from 40 on leave the bar unchanged.
				switch (i / 8) {
				case 0:
				case 1:
					mScrollBar.value = 0;
					break;
				case 2:
					mScrollBar.value = 0.5f;
					break;
				case 3:
				case 4:
					mScrollBar.value = 1;
					break;
				}
				break;
			case "w":														//无关
				mItem.Gou.SetActive (false);
				break;
			case "y":													//已领取
				mItem.Gou.SetActive (true);
				break;
			}
			if (itemall [i].Split ('_').Length > 6) {
				if (itemall [i].Split ('_') [6] == "1") {
					mItem.Double.SetActive (true);
				} else {
					mItem.Double.SetActive (false);
				}
			}
			mAllItems.Add (mItem);
			StartCoroutine (GetItemTexture (mItem));
			mItemsTran.localPosition = new Vector3 (-345, -1, 0);
			UIPanel panel = mItemsTran.GetComponent<UIPanel> ();
			panel.clipOffset = new Vector2 (0, -10);
			panel.baseClipRegion = new Vector4 (274, -120, 690, 412);
			panel.clipSoftness = new Vector2 (1, 1);
			mItemsTran.gameObject.SetActive (true);
		}
	}

	private void ButtonState (string mmsg)
	{
		int Day = 0;
		// Day here is the first '_' field, and it is matched against mDay, which is the cell's
		// position plus one, not the day field of the entry.
		int.TryParse (mmsg.Split ('?') [0].Split ('_') [0], out Day);				//当前累计登录天数
		foreach (SevenDayItem Item in mAllItems) {
			if (Item.mDay == Day) {
				SelectedEffect.gameObject.SetActive (false);
				Item.ZheZhao.SetActive (true);												//取消灰色显示
				Item.Gou.transform.localScale = Vector3.zero;
				Item.Gou.SetActive (true);
				// The tick grows from zero to full size in 0.3 seconds, and StopTween then stops
				// iTween on it.
				iTween.ScaleTo (Item.Gou, iTween.Hash ("scale", Vector3.one, "time", 0.3f, "easeType", iTween.EaseType.linear,
				"islocal", true, "oncomplete", "StopTween", "oncompleteparams", Item.Gou, "oncompletetarget", this.gameObject));
				break;
			}
		}
	}

	/// <summary>
	/// 总体表示：7_1_10000_10_0:9_0_10001_89_0:9_0_10004_89_0:14_0_20117_50_0:9_0_10005_89_0|2014-9-26 19:36:48#0:0.5:0.9:0.7:1
	///  左侧参数（#分割）：7:累积天数_1:是否双倍_10000:道具编号_10:道具数量_0:道具状态
	///  右侧参数（?分割）：10_0:累积天数_已领取状态（领取成功后变为1）_领取后调用的Ipcrs方法
	/// 右下奖品显示参数（?分割）   大部入_0.5_0.9_0.7_1:文本信息(字符串中\n为换行) _ 百分比位置 _ 进度条参数（0：start头，1：mid默认，2：end尾）
	/// _ 按钮类型（1：灰色LQButtonFont.gameObject不显示 2：有效 3：黄色，不可领取） _ 领取后调用的Ipcrs方法
	/// 如果有道具特别显示  大部入?16712,16712,16712,16712|,#0:0.5:0.9:0.7|3?
	/// </summary>
	private void RightParam (string mmsg)
	{
		string Param = mmsg.Split ('?') [0];
		// Fields after the '#' split: 0 is the progress text, 1 the button state D, E or O, 2 the
		// claim message, and 3 the extra reward list.
		string[] Param1 = Param.Split ('#');
		if (Param1.Length > 0) {
			PercentLabel.text = Param1 [0];
			if (Param1.Length > 1) {
				switch (Param1 [1]) {
				// D and O both hide the button and its effect; only E shows the white text on the
				// active button with the red effect.
				case "D":
					LQButtonFont.text = "领取";
					LQButtonFont.spacingX = 24;
					LQButtonFont.color = Color.gray;
					LQButtonBG.spriteName = "anniu_hui";
					LQButtonFont.gameObject.SetActive (false);
					LQButtonBG.gameObject.SetActive (false);
					mEffect.SetActive (false);
					break;
				case "E":
					LQButtonFont.text = "领取";
					LQButtonFont.spacingX = 24;
					LQButtonFont.color = Color.white;
					LQButtonBG.spriteName = "anniu";
					LQButtonFont.gameObject.SetActive (true);
					LQButtonBG.gameObject.SetActive (true);
					mEffect.ChangeColor (ButtonEffect.ButtonColor.RED);
					mEffect.SetActive (true);
					break;
				case "O":
					LQButtonFont.text = "已领";
					LQButtonFont.spacingX = 24;	
					LQButtonFont.color = Color.gray;
					LQButtonBG.spriteName = "anniu_hui";
					LQButtonFont.gameObject.SetActive (false);
					LQButtonBG.gameObject.SetActive (false);
					mEffect.SetActive (false);
					break;
				}
				if (Param1.Length > 2) {
					ButtonMSG = Param1 [2];
					if (Param1.Length > 3) {
						// All pooled icons are hidden first, so pooled icons beyond the new list
						// stay hidden.
						foreach (SevenDayItem Item in mSpecialItems) {
							Item.gameObject.SetActive (false);
						}
						string[] MyItems = Param1 [3].Split (',');
						for (int i = 0; i < MyItems.Length; i++) {
							if (!string.IsNullOrEmpty (MyItems [i])) {
								// The pool grows only when this list has more entries than any
								// earlier one.
								if (mSpecialItems.Count < i + 1) {
									GameObject newItem = GameObject.Instantiate (ItemPrefab)as GameObject;
									newItem.transform.parent = SpecialTran;
									newItem.transform.localScale = Vector3.one;
									newItem.transform.localPosition = Vector3.zero;
									SevenDayItem mItem = newItem.GetComponent<SevenDayItem> ();
									mItem.init (this.gameObject);
									mSpecialItems.Add (mItem);
								}
								mSpecialItems [i].gameObject.SetActive (true);
								if (mSpecialItems [i].Day != null) {
									mSpecialItems [i].Day.transform.parent.gameObject.SetActive (false);
								}
								// Entries are an id and a count joined by 'x': "16712x3" gives
								// TypeID 16712 and count text 3, and an entry without 'x' throws.
								int.TryParse (MyItems [i].Split ('x') [0], out mSpecialItems [i].TypeID);
								mSpecialItems [i].Num.text = MyItems [i].Split ('x') [1];
								StartCoroutine (GetItemTexture (mSpecialItems [i]));
							}
						}
						Invoke ("Reposition", 0.1f);
					}
				}
			}
		}
	}

	private void Reposition ()
	{
		mGrid.Reposition ();
	}

	private void StopTween (GameObject obj)
	{
		if (obj != null) {
			iTween.Stop (obj);
		}
	}

	public void LingQu_Click ()
	{
		if (!string.IsNullOrEmpty (ButtonMSG)) {
			Global.mInterClient.IconTalk ("meiriqiandao", string.Empty, ButtonMSG);
		}
	}

	public void HelpOrBack_Click ()
	{
		string help = "1、依据累计签到的天数，可领取相应的签到奖励。" +
		"\n2、VIP玩家可以领取到部分特定的双倍奖励。" +
		"\n3、非VIP玩家的第二份奖励也可在当日内升级VIP后补领。" +
		"\n4、每日签到奖励将在每天的 00:00 计算至隔天，前一天未领取的奖励不能被领取。";
		PubHelp.Instance.ShowHelp ("签到规则", help, 93, "Default", 792, 412);
	}

	private void Selected_Click (GameObject obj)
	{
		SevenDayItem mItem = obj.GetComponent<SevenDayItem> ();
		if (mItem != null) {
			if (mItem.TypeID != 0) {
				// Clicking the claimable cell sends its message once; clearing both fields makes
				// the next click show the item tip instead.
				if (mItem == CurShowItem && !string.IsNullOrEmpty (LingQuMSG)) {
					Global.mInterClient.IconTalk ("meiriqiandao", string.Empty, LingQuMSG);
					CurShowItem = null;
					LingQuMSG = string.Empty;
				} else {
					ItemTipPanel.Instance.Init (null, mItem.TypeID);
				}
			}
		}
	}

	IEnumerator GetItemTexture (SevenDayItem Item, float waitCount = 0)
	{
		yield return new WaitForSeconds (waitCount);
		if (Item != null) {
			lock (Global.mInterClient.mItemDesp2) {
				// If the item description is not yet cached, it is requested and this coroutine
				// starts again after 0.5 seconds, repeating until the description arrives.
				if (!Global.mInterClient.mItemDesp2.ContainsKey (Item.TypeID)) {
					Global.mInterClient.GetItemDesp (Item.TypeID, string.Empty);
					StartCoroutine (GetItemTexture (Item, 0.5f));
					yield break;
				}
				Item.OpenEffect = true;
				Item.StartLoading = true;
				// Random.Range with int bounds excludes the maximum, so the effect id is 0 to 3.
				Item.mEffectID = UnityEngine.Random.Range (0, 4);
				int quality = Global.mInterClient.mItemDesp2 [Item.TypeID].mQuality;
				Item.EffectColor = EquipUtil.GetEffectColor (quality);
				if (Item.EffectColor.Equals (string.Empty)) {
					Item.OpenEffect = false;
				}
				string strIcoID = ToolsID2String.tran (Global.mInterClient.mItemDesp2 [Item.TypeID].mIconID);
				string icoPath = "data/i/" + strIcoID + ".png";
				// The cell is passed as the load parameter so LoadDone knows which texture to
				// fill.
				Global.netload.LoadData (icoPath, LoadDone, Item, false);
			}
		}
	}

	private void LoadDone (object retValue, object param)
	{
		if (param != null) {
			SevenDayItem mItem = (SevenDayItem)param;
			if (mItem != null) {
				byte[] buffer = (byte[])retValue;
				if (buffer != null) {
					Texture2D tex = Global.byte2texture (buffer);
					if (tex != null) {
						mItem.ItemTex.mainTexture = tex;
						tex = null;
					}
					buffer = null;
				}
			}
		}
	}

	/// <summary>
	/// 播放按钮音效
	/// </summary>
	public void PlaySound ()
	{
		Global.OpenCloseSound ();
	}
}
