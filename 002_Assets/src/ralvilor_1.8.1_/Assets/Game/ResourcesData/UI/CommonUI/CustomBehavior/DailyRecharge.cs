/*
 * Shows a daily recharge panel with three pay tiers and a reward list for the tier that is
 * selected. Start requests the data through the "EveryDayPay" Lua channel. The reply on message
 * 16406 (window 10037, talk 11) is deserialized into mRewardsList. SelectItem then rebuilds the
 * rewards and the button state for one tier, and LQ1 to LQ3 switch between tiers.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
using System.IO;

public class DailyRecharge : MonoBehaviour
{
    public Transform Item;

    public GameObject ItemPrefab;

    public GameObject CZbutton;

    public GameObject tipLB;

    public List<UILabel> JiaZhi = new List<UILabel>();

    public List<UISprite> LQButtonBG = new List<UISprite>();

    private List<EveryDayPay.sLimitRewardsList> mRewardsList;

    /// <summary>
    /// Index of the selected tier, or -1 before the first reply. It stops LQ1 to LQ3 from
    /// rebuilding the tier that is already shown.
    /// </summary>
    private int curNum = -1;

	private void Awake()
	{
		MsgDispatch.AddListener(16406, Onfn_SetData);
	}

    private void OnDestroy()
    {
        MsgDispatch.RemoveListener(16406, Onfn_SetData);
    }

    private void Start()
	{
		Global.SendLuaMsg("EveryDayPay", 200, string.Empty);
	}

	private void Update()
	{
    }

    private void Onfn_SetData(object param)
	{
        Dictionary<object, object> d = param as Dictionary<object, object>;
		int windowid = (int)d["windowid"];
		int talkid = (int)d["talkid"];
		if (windowid != 10037)
		{
			return;
		}
		switch (talkid)
		{
		case 11:
			object obj;
			// A missing or null message body is ignored.
			if (d.TryGetValue("msg", out obj))
			{
				if (obj == null)
				{
					return;
				}
				Stream msgRunTime = obj as Stream;
				EveryDayPay.Msg_S_C_EveryDayPay_View msg = Global.ProtoDeserialize <EveryDayPay.Msg_S_C_EveryDayPay_View >(msgRunTime);
				mRewardsList = msg.listLimit;
				// The three labels read entries 0 to 2, so the reply is expected to hold at least
				// three tiers.
				JiaZhi[0].text = mRewardsList[0].nPaySize + string.Empty;
				JiaZhi[1].text = mRewardsList[1].nPaySize + string.Empty;
				JiaZhi[2].text = mRewardsList[2].nPaySize + string.Empty;
				SelectItem(0);
			}
			break;
		}
	}

	/// <summary>
	/// Rebuilds the panel for tier id. The old reward objects are destroyed and new ones are made
	/// from the prefab, so nothing is pooled here. Only the selected button gets the "_1" sprite.
	/// </summary>
	private void SelectItem(int id)
	{
		curNum = id;
		NGUITools.DestroyChildren(Item);
		for (int i = 0; i < LQButtonBG.Count; i++)
		{
			if (i == id)
			{
				LQButtonBG[i].spriteName = "button_charge_1";
			}
			else
			{
				LQButtonBG[i].spriteName = "button_charge_2";
			}
		}
		for (int j = 0; j < mRewardsList[id].listItem.Count; j++)
		{
			GameObject item = Object.Instantiate(ItemPrefab) as GameObject;
			item.transform.parent = Item;
			item.transform.localScale = Vector3.one;
			item.GetComponent<RewardItem>().AutoSetData(mRewardsList[id].listItem[j].nId, mRewardsList[id].listItem[j].nNum + string.Empty, mRewardsList[id].listItem[j].bBind == 1);
		}
		// The grid is enabled again so that it lays out the new children.
		Item.GetComponent<UIGrid>().enabled = true;
		// "O" shows the tip and hides the recharge button, and "D" does the reverse. Any other
		// value leaves both as they were.
		switch (mRewardsList[id].strBtn)
		{
		case "O":
			tipLB.SetActive(true);
			CZbutton.SetActive(false);
			break;
		case "D":
			tipLB.SetActive(false);
			CZbutton.SetActive(true);
			break;
		}
	}

	public void CZ()
	{
		PlaySound();
		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
	}

	private void LQ1()
	{
		if (curNum != 0)
		{
			PlaySound();
			SelectItem(0);
		}
	}

	private void LQ2()
	{
		if (curNum != 1)
		{
			PlaySound();
			SelectItem(1);
		}
	}

	private void LQ3()
	{
		if (curNum != 2)
		{
			PlaySound();
			SelectItem(2);
		}
	}

	public void Close()
	{
		Global.UICloseSound();
		UIManager.GetInstance().Close("afmenu");
	}

	private void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
