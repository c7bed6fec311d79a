/*
 * Draws one reward row of an activity page. Init picks the layout from the activity id: tally rows
 * (1, 3, 13) show two labels, and competition rows (6 to 9, 14) show a downloaded icon and a
 * description. Init then fills the pooled award icons and sets the button from the state code.
 * LingQuOnClick uses the same state: "D" on a tally row opens the recharge menu, and "E" calls the
 * parent's delegate with 102 to claim.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

public class PayEveryDayItem : MonoBehaviour
{
    public GameObject typeObj1;

    public GameObject typeObj2;

    public UILabel type1Left;

    public UILabel type1Right;

    public UITexture type2Ico;

    public UILabel type2Label;

    public UIButton bttLingqu;

    public UILabel bttStatus;

    public UISprite bttSprite;

    public GameObject bttEffct;

    public UILabel surplusNum;

    public UIGrid itemGrid;

    public GameObject itemPre;

    private string url;

    /// <summary>
    /// Callback set by the parent page, called as (102, talkid, index) to claim this row.
    /// </summary>
    private ShowEventHander LingQu;

    private int talkid;

    private int index;

    private string bttState;

    private List<GameObject> itemList = new List<GameObject>();

    /// <summary>
    /// bttTip defaults to -1, which means there is no remaining count to show, as on tally rows.
    /// The button state is set last, so an "O" state also clears the remaining-count label set
    /// here.
    /// </summary>
    public void Init(ShowEventHander show, int talkid, int index, string strLeft, string strRight, List<OpenServerActPacketMsg.sActAward> awardList, string bttState, int bttTip = -1)
	{
		LingQu = show;
		this.talkid = talkid;
		this.index = index;
		this.bttState = bttState;
		SetUIType(talkid);
		switch (talkid)
		{
		case 1:
			type1Left.text = "充值";
			type1Right.text = strRight + "元";
			break;
		case 13:
			type1Left.text = "充值";
			type1Right.text = strRight + "元";
			break;
		case 3:
			type1Left.text = "消费";
			type1Right.text = strRight + "元宝";
			break;
		case 6:
		case 7:
		case 8:
		case 9:
		case 14:
			url = "/data/subassembly/" + strLeft + ".png";
			Global.netload.LoadData(url, LoadDone);
			type2Label.text = strRight;
			break;
		}
		if (bttTip != -1)
		{
			surplusNum.text = "[00ff00]剩余奖励：" + bttTip + "[-]";
		}
		else
		{
			surplusNum.text = string.Empty;
		}
		SetAward(awardList);
		SetButtonState(bttState, talkid);
	}

	private void SetUIType(int type)
	{
		switch (type)
		{
		case 1:
		case 3:
		case 13:
			typeObj1.SetActive(true);
			typeObj2.SetActive(false);
			break;
		case 6:
		case 7:
		case 8:
		case 9:
		case 14:
			typeObj1.SetActive(false);
			typeObj2.SetActive(true);
			break;
		}
	}

	/// <summary>
	/// Same pooling as the parent page: all award icons are hidden, the first awardList.Count are
	/// reused or made, and any extras stay hidden.
	/// </summary>
	private void SetAward(List<OpenServerActPacketMsg.sActAward> awardList)
	{
		foreach (GameObject item in itemList)
		{
			item.SetActive(false);
		}
		for (int i = 0; i < awardList.Count; i++)
		{
			GameObject obj;
			if (itemList.Count > i && itemList[i] != null)
			{
				obj = itemList[i];
			}
			else
			{
				obj = Object.Instantiate(itemPre) as GameObject;
				itemList.Add(obj);
			}
			obj.SetActive(true);
			obj.transform.parent = itemGrid.transform;
			obj.transform.localScale = Vector3.one;
			RewardItem ui = obj.GetComponent<RewardItem>();
			ui.AutoSetData(awardList[i].nId, awardList[i].nNum.ToString(), awardList[i].nBind == 1);
		}
		itemGrid.Reposition();
	}

	private void SetButtonState(string state, int talkid)
	{
		switch (state)
		{
		// On tally rows, "D" leaves the collider as it is, so a click can still open the recharge
		// menu. On competition rows, "D" greys out the button and makes it unclickable.
		case "D":
			switch (talkid)
			{
			case 1:
			case 3:
			case 13:
				bttStatus.text = "充值";
				break;
			case 6:
			case 7:
			case 8:
			case 9:
			case 14:
				bttStatus.text = "领取";
				bttSprite.spriteName = "button_3";
				bttLingqu.GetComponent<BoxCollider>().enabled = false;
				break;
			}
			bttEffct.SetActive(false);
			break;
		case "E":
			bttStatus.text = "领取";
			bttSprite.spriteName = "button_1";
			bttEffct.SetActive(true);
			bttLingqu.GetComponent<BoxCollider>().enabled = true;
			break;
		case "O":
			bttStatus.text = string.Empty;
			bttSprite.spriteName = "icon_complete";
			surplusNum.text = string.Empty;
			bttEffct.SetActive(false);
			bttLingqu.GetComponent<BoxCollider>().enabled = false;
			break;
		}
		// The sprite was changed above, so it is resized to the new sprite's native size.
		bttSprite.MakePixelPerfect();
	}

	private void LoadDone(object retValue, object param)
	{
		byte[] data = retValue as byte[];
		if (data == null)
		{
			return;
		}
		Texture2D tex = Global.byte2texture(data);
		if (tex == null)
		{
			return;
		}
		type2Ico.mainTexture = tex;
		type2Ico.MakePixelPerfect();
	}

	/// <summary>
	/// Acts only on states "D" and "E". Completed rows have their collider turned off.
	/// </summary>
	public void LingQuOnClick()
	{
		switch (bttState)
		{
		case "D":
			switch (talkid)
			{
			case 1:
			case 13:
			case 3:
				UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
				break;
			}
			break;
		case "E":
			LingQu(102, talkid, index);
			break;
		}
	}
}
