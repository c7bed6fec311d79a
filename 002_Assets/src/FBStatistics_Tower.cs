/*
 * Tower result sub-panel inside the dungeon result window. ResultHandler shows a win with rewards
 * or a loss, picks one or two buttons and starts a five-second countdown. When the countdown ends
 * the default button fires. Each button sends a tower request and closes the parent window through
 * the reference set by Init.
 */
using UnityEngine;
using ZalvaNo;
using Boss;
using DG.Tweening;
using System.Collections.Generic;

public class FBStatistics_Tower : MonoBehaviour
{
	public RewardItem m_prefab_item;
	public UIButton m_button0;
	public UIButton m_button1;
	public UILabel m_lbl_time;
	public Transform m_rewardRoot;
	public GameObject m_failedTips;

	protected List<RewardItem> m_items;
	protected FBStatistics m_panel;
	private float m_time;
	private bool m_oneButton;

	private void Awake()
	{
		m_button0.onClick.Add(new EventDelegate(OnButton0Click));
		m_button0.onPress.Add(new EventDelegate(Global.OpenCloseSound));
        m_button1.onClick.Add(new EventDelegate(OnButton1Click));
        m_button1.onPress.Add(new EventDelegate(Global.OpenCloseSound));
	}

	/// <summary>
	/// Counts down with scaled frame time and shows the rounded-up seconds; at zero it presses
	/// fight if two buttons are shown, otherwise leave.
	/// </summary>
	private void Update()
	{
		if (m_time > 0f)
		{
			m_time -= Time.deltaTime * Time.timeScale;
			int leftT = Mathf.CeilToInt(m_time);
			m_lbl_time.text = string.Format("({0})", leftT);
			if (m_time <= 0f)
			{
				if (!m_oneButton)
					OnButton1Click();
				else
					OnButton0Click();
			}
		}
	}

	public void Init(FBStatistics panel)
	{
		m_panel = panel;
	}

	public void SetRewards()
	{
		UIUtils.SetUIItemList<int, RewardItem>(m_rewardRoot, m_prefab_item, new List<int>(), ref m_items,
		(data, item, index) =>
			{
				item.AutoSetData(data, data.ToString(), false);
			});
	}

	public void ResultHandler(bool win, System.IO.Stream stream)
	{
		gameObject.SetActive(true);
		m_time = 5;
		if (win)
		{
			TongTianTa.Msg_S_C_TongTianTaSuccessChallenge msg = Global.ProtoDeserialize<TongTianTa.Msg_S_C_TongTianTaSuccessChallenge>(stream);
			// At the top floor only the leave button remains, centered with the timer; otherwise
			// leave sits at x -90 and the timer at x 90, beside the fight button.
			if (msg.bMaxFloor)
			{
				m_button0.transform.localPosition = new Vector3(0f, m_button0.transform.localPosition.y);
				m_lbl_time.transform.localPosition = new Vector3(0f, m_lbl_time.transform.localPosition.y);
				m_button1.gameObject.SetActive(false);
				m_oneButton = true;
			}
			else
			{
				m_button0.transform.localPosition = new Vector3(-90f, m_button0.transform.localPosition.y);
				m_lbl_time.transform.localPosition = new Vector3(90f, m_lbl_time.transform.localPosition.y);
				m_button1.gameObject.SetActive(true);
				m_oneButton = false;
			}

			UIUtils.SetUIItemList<TongTianTa.sItemList, RewardItem>(m_rewardRoot, m_prefab_item, msg.listItem, ref m_items, (data, item, index) =>
				{
					item.AutoSetData(data.nId, data.nNum.ToString(), false);
				});
		}
		else
		{
			m_button0.transform.localPosition = new Vector3(0f, m_button0.transform.localPosition.y);
			m_lbl_time.transform.localPosition = new Vector3(0f, m_lbl_time.transform.localPosition.y);
			m_button1.gameObject.SetActive(false);
			m_oneButton = true;
			// A loss shows only the leave button and hides the parent window's title.
			m_panel.ShowTitle(false);
		}
		// The reward list shows only on a win, the failure tips only on a loss.
		m_rewardRoot.gameObject.SetActive(win);
		m_failedTips.gameObject.SetActive(!win);
	}

	public void Clear()
	{
		// Zeroing the timer stops Update from firing a button while the panel is hidden.
		m_time = 0f;
		gameObject.SetActive(false);
	}

	private void OnButton0Click()
	{
		TowerSystem.Req_Leave();
		m_panel.Close();
	}

	private void OnButton1Click()
	{
		TowerSystem.Req_Fight();
		m_panel.Close();
	}
}
