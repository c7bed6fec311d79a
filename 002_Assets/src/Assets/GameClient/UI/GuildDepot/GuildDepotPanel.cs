/*
 * Shows the player's guild contribution, submits coin donations, and filters the depot's item view
 * with two independent toggles. Each combination of the toggles maps to one of four
 * Equip.EquipShowStat modes.
 */
using UnityEngine;

public class GuildDepotPanel : MonoBehaviour
{
	public UILabel ContributionValue;
	public UILabel mGuildDonateInput;

	public GameObject SelectSpriteExchange;
	private bool IsShowExchange;

	public GameObject SelectSpriteJob;
	private bool IsShowJob;

	public Equip GuildDeport;

	void Start()
	{
		UpdateInfo(0);
	}
	
	/// <summary>
	/// The label always shows UIMsgReceive.instance.GuildContribution, whatever value is passed.
	/// </summary>
	public void UpdateInfo(int donation)
	{
		ContributionValue.text = UIMsgReceive.instance.GuildContribution.ToString();
	}

	public void DonateCoin()
	{
		PlaySound();
		int donation = 0;

		// TryParse rejects non-numeric or out-of-range text; any int, including 0 or a negative
		// number, is sent.
		if (int.TryParse(mGuildDonateInput.text, out donation))
		{
			GuildUtil.ReqGuildDonate(donation);
		}
		else
		{
			Global.Alert("请输入有效数字！");
		}
	}

	public void OnChangeExchangeState()
	{
		IsShowExchange = !IsShowExchange;
		SelectSpriteExchange.gameObject.SetActive(IsShowExchange);
		// Both toggles on selects the combined mode, one on selects its own mode, and neither
		// selects all items.
		if (IsShowExchange && IsShowJob)
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.JobAndGuildContributeBuyItem);
		}
		else if (IsShowExchange)
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.GuildContributeBuyItem);
		}
		else if (IsShowJob)
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.JobItem);
		}
		else
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.ALLItem);
		}
	}
	public void OnChangeJobState()
	{
		IsShowJob = !IsShowJob;
		SelectSpriteJob.gameObject.SetActive(IsShowJob);

		// Uses the same mapping as OnChangeExchangeState, so both toggles always agree on the
		// mode.
		if (IsShowExchange && IsShowJob)
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.JobAndGuildContributeBuyItem);
		}
		else if (IsShowExchange)
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.GuildContributeBuyItem);
		}
		else if (IsShowJob)
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.JobItem);
		}
		else
		{
			GuildDeport.RefreshGoods(Equip.EquipShowStat.ALLItem);
		}
	}
	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
