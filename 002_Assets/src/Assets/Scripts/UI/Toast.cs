/*
 * A fire panel with three tabs. setData splits the NPC message on '?' and '_' to fill the point,
 * time and exp labels, and uses the control flags to choose the start or stop button and whether
 * to run a countdown. FixedUpdate sends "101" to the NPC every 10 seconds. While the countdown
 * runs, it also rewrites TIME once per second with the limit minus the whole seconds elapsed. The
 * button handlers send fixed command strings to the stored NPC id, and the tab handlers switch the
 * tab sprites and panels.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using InterMsg;

public class Toast : MonoBehaviour
{
	/// <summary>
	/// The selected tab index, matching the three constants. It starts at 0, so the first
	/// kaohuo_click does nothing.
	/// </summary>
	private int ShowStat;
	public const int KAOHUO = 0;
	public const int JIATAN = 1;
	public const int POSHUI = 2;
	
	private string mtoastdata;
	/// <summary>
	/// The NPC id from the last setData call. It is 0 before that, and the polling in FixedUpdate
	/// still sends to id 0.
	/// </summary>
	private int mtoast;
	
	public UILabel POINT;
	public UILabel EXP;
	public UILabel TIME;
	
	private int limittime;
	private bool initflag = false;
	private float counttime;
	private float dealtime;
	private float refreshtime;
	private int lefttime;
	
	public UISprite KAOHUOButtonBG;
	public UISprite JIATANButtonBG;
	public UISprite POSHUIButtonBG;
	public UISprite STARTButtonBG;
	
	public GameObject KAOHUOPanel;
	public GameObject JIATANPanel;
	public GameObject POSHUIPanel;
	
	// Use this for initialization
	void Start ()
	{
		// Only the first panel stays visible, matching ShowStat 0.
		JIATANPanel.SetActive(false);
		POSHUIPanel.SetActive(false);
	}
	
	void FixedUpdate ()
	{
		// Dividing by timeScale counts unscaled seconds: at timeScale 0.5, a 0.02 step adds 0.04.
		refreshtime += Time.deltaTime / Time.timeScale;
		// Polling runs even before setData and while the countdown is off.
		if(refreshtime >= 10){
			refreshtime = 0;
			Global.mInterClient.NpcTalk(mtoast,"101");
		}
		if (!initflag)
		{
			return;
		}
		counttime += Time.deltaTime / Time.timeScale;
		dealtime += Time.deltaTime / Time.timeScale;
			
		// With a limit of 60, at 12.4 s elapsed TIME shows 48. At exactly 60 it shows 0. Past 61
		// the countdown stops and 0 stays on screen.
		if (dealtime >= 1.0f)
		{
			dealtime = 0;
			if(limittime >= (int)counttime)
			{
				lefttime = limittime - (int)counttime;
				if(lefttime < 0){
				  lefttime = 0;
				}
				TIME.text = lefttime.ToString();
			}
			else
			{
				initflag = false;
			}
		}
	}
	
	/// <summary>
	/// The first '?' segment is "point_limit_exp", so "5_60_200?..." gives POINT 5, a limit of 60
	/// and EXP 200. The first '_' field of the second segment holds the control flags. A message
	/// without '?' or with fewer than three '_' fields throws.
	/// </summary>
	public void setData(string msg,uint srcid)
	{
		mtoastdata = msg.Split(new char[] { '?' })[0];
		string mtoasttime = msg.Split(new char[] { '?' })[1];
		
		string[] td;
		td = mtoastdata.Split(new char[]{'_'});
		int.TryParse(td[1],out limittime);
		
		string mtoaststat = mtoasttime.Split(new char[] { '_' })[0];
		List<int> ControlList = Global.ControlList(mtoaststat);
		int CkControl = Global.getControlList(ControlList, 10, 1);
		// When the flag check with arguments 10 and 1 returns 1, the stop sprite is shown. The
		// countdown restarts from zero only if the limit is positive.
		if (CkControl == 1)
		{
			STARTButtonBG.spriteName = "guanbikaohuo";
			STARTButtonBG.gameObject.transform.localScale = Vector3.one;
			if(limittime > 0)
			{
				counttime = 0;
				dealtime = 0;
				initflag = true;
			}
			else
			{
				initflag = false;
			}
		}
		else
		{
			STARTButtonBG.spriteName = "kaishikaohuo";
			STARTButtonBG.gameObject.transform.localScale = Vector3.one;
			initflag = false;
		}
		// Resizes the widget to the newly chosen sprite after the scale reset.
		STARTButtonBG.MakePixelPerfect();
		POINT.text = td[0];
		EXP.text = td[2];
		// The raw limit text is shown first and overwritten by the per-second ticks.
		TIME.text = td[1];
		mtoast = (int)srcid;
	}
	void PlaySound ()
	{
		Global.OpenCloseSound();
	}
	void CloseToast ()
	{
		UIManager.GetInstance().Close("toastpanel");
	}

	void kaohuo_click ()
	{
		if (this.ShowStat == 0)
		{
			return;
		}
		this.ShowStat = 0;
		ChangeTopBg();
	}
	void jiatan_click ()
	{
		if (this.ShowStat == 1)
		{
			return;
		}
		this.ShowStat = 1;
		ChangeTopBg();
	}
	void poshui_click ()
	{
		if (this.ShowStat == 2)
		{
			return;
		}
		this.ShowStat = 2;
		ChangeTopBg();
	}
	
	void store_click()
	{
		//打开寄售商城
		Global.mInterClient.NpcShop((uint)mtoast,0);
	}
	
	void OtherClick ()
	{
	}
	
	/// <summary>
	/// Sends the command that matches the current sprite but keeps the same sprite name. The button
	/// only changes when a later setData arrives.
	/// </summary>
	void start_click()
	{
		switch(STARTButtonBG.spriteName){
		case "kaishikaohuo":
			Global.mInterClient.NpcTalk(mtoast,"kaishi");//开始
			STARTButtonBG.spriteName = "kaishikaohuo";
			STARTButtonBG.gameObject.transform.localScale = Vector3.one;
			break;
		case "guanbikaohuo":
			Global.mInterClient.NpcTalk(mtoast,"guanbi");//关闭
			STARTButtonBG.spriteName = "guanbikaohuo";
			STARTButtonBG.gameObject.transform.localScale = Vector3.one;
			break;
		}
		STARTButtonBG.MakePixelPerfect();
	}
	
	/// <summary>
	/// These six handlers each send one fixed command string to the stored NPC and change no local
	/// state.
	/// </summary>
	void sc_click()
	{
		Global.mInterClient.NpcTalk(mtoast, "jiaxt"); //加t
	}
	
	
	void mc_click()
	{
		Global.mInterClient.NpcTalk(mtoast, "jiazt"); //加t
		
	}
	
	void lc_click()
	{
		Global.mInterClient.NpcTalk(mtoast, "jiadt"); //加t
	}
	
	void sb_click()
	{
		Global.mInterClient.NpcTalk(mtoast, "jiaoxs"); //加s
	}
	void mb_click()
	{
		Global.mInterClient.NpcTalk(mtoast, "jiaozs"); //加s
	}
	
	void lb_click()
	{
		Global.mInterClient.NpcTalk(mtoast, "jiaods"); //加s
	}
	
	/// <summary>
	/// The selected tab gets the "_a" background and the other two get "_b". Only the matching
	/// panel stays active, and every background is resized to its sprite.
	/// </summary>
	private void ChangeTopBg ()
	{
		switch (this.ShowStat)
		{
		case 0:
			this.KAOHUOButtonBG.spriteName = "biapqian_a";
			this.KAOHUOButtonBG.gameObject.transform.localScale = Vector3.one;
			this.JIATANButtonBG.spriteName = "biapqian_b";
			this.JIATANButtonBG.gameObject.transform.localScale = Vector3.one;
			this.POSHUIButtonBG.spriteName = "biapqian_b";
			this.POSHUIButtonBG.gameObject.transform.localScale = Vector3.one;
			this.KAOHUOPanel.SetActive(true);
			this.JIATANPanel.SetActive(false);
			this.POSHUIPanel.SetActive(false);
			break;
		case 1:
			this.KAOHUOButtonBG.spriteName = "biapqian_b";
			this.KAOHUOButtonBG.gameObject.transform.localScale = Vector3.one;
			this.JIATANButtonBG.spriteName = "biapqian_a";
			this.JIATANButtonBG.gameObject.transform.localScale = Vector3.one;
			this.POSHUIButtonBG.spriteName = "biapqian_b";
			this.POSHUIButtonBG.gameObject.transform.localScale = Vector3.one;
			this.KAOHUOPanel.SetActive(false);
			this.JIATANPanel.SetActive(true);
			this.POSHUIPanel.SetActive(false);
			break;
		case 2:
			this.KAOHUOButtonBG.spriteName = "biapqian_b";
			this.KAOHUOButtonBG.gameObject.transform.localScale = Vector3.one;
			this.JIATANButtonBG.spriteName = "biapqian_b";
			this.JIATANButtonBG.gameObject.transform.localScale = Vector3.one;
			this.POSHUIButtonBG.spriteName = "biapqian_a";
			this.POSHUIButtonBG.gameObject.transform.localScale = Vector3.one;
			this.KAOHUOPanel.SetActive(false);
			this.JIATANPanel.SetActive(false);
			this.POSHUIPanel.SetActive(true);
			break;
		}
		KAOHUOButtonBG.MakePixelPerfect();
		JIATANButtonBG.MakePixelPerfect();
		POSHUIButtonBG.MakePixelPerfect();
	}
}
