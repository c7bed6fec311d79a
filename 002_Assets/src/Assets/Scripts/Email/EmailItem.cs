/*
 * Displays one mail in a list. SetData copies the mail fields into public members and writes NGUI
 * colour-tagged text into the title, sender and remaining-days labels, and SetIstate changes only
 * the state and selection. Both methods then call IsState, which toggles the gift marker, sets the
 * read or unread label and icon, and picks the title width limit. MoveTitle reads that limit and
 * resets the title position, and MoveOver schedules it by name three seconds later.
 */
using System.Collections.Generic;
using UnityEngine;

public class EmailItem : MonoBehaviour
{
	public UILabel mTitleLab;
	public UILabel mSenderLab;
	public UILabel mLeftDayLab;
	public UILabel mRead;
	public GameObject mGiftState;
	
	public List<UISprite> mItemBgSpList;
	
	public GameObject mTextTitlePanel;
	
	public GameObject huangSprite;
	public GameObject huiSprite;
	
	public bool mIsSelected;//是否选中
	public int mTime;				//邮件时间
	public int mIndex;				//邮件id

	public string mTitle = string.Empty;				//邮件标题

	public int mState;				//邮件状态
	public int mType;				//邮件类型
	public string mSender = string.Empty;			// 邮件的发件人
	public int mLeftDay;	// 邮件剩余时间
	
	private int mTextLimitLength; // 设置文字长度
	
	public void SetIstate(int state, bool is_selected = false)
	{
		this.mState = state;
		this.mIsSelected = is_selected;
		this.IsState();
	}
	public void SetData(int time, string title, int index, int type, int state, string sender, int leftDay, bool is_selected = false)
	{
		this.mTitle = title;
		this.mTime = time;
		this.mIndex = index;
		this.mState = state;
		this.mType = type;
		this.mSender = sender;
		this.mLeftDay = leftDay;
		// [rrggbb]…[-] is NGUI colour markup around the text.
		this.mTitleLab.text = "[fff59f]" + title + "[-]";
		UIFont mFont = Resources.Load("GameController/Font/A750-14", typeof(UIFont)) as UIFont;
		this.mSenderLab.bitmapFont = mFont;
		this.mLeftDayLab.bitmapFont = mFont;
		string NewsSender = string.Empty;
		// Only an exact empty string shows the system sender label; a null sender falls through
		// and is shown as blank.
		if (sender == string.Empty)
		{
			NewsSender = "系统";
		}
		else
		{
			NewsSender = sender;
		}
		this.mSenderLab.text = "[" + "9a8c7d" + "]发件人：" + NewsSender + "[-]";
		this.mLeftDayLab.text = "[" + "9a8c7d" + "]剩余天数：" + leftDay + "天[-]";
		
		this.IsState();
		this.mIsSelected = is_selected;
	}
	// 查看邮件是否有礼物
	private void IsState()
	{
		Vector3 pos = mGiftState.transform.localPosition;
		pos.y = -5f;
		// The gift marker appears only for type 1 mails whose state is not 2. The title limit is
		// 430 while the marker is visible and 484 otherwise.
		if (mType == 1 && this.mState != 2)
		{
			this.mGiftState.SetActive(true);
			this.mTextLimitLength = 430;
		}
		else
		{
			this.mGiftState.SetActive(false);
			this.mTextLimitLength = 484;
		}
		
		// State 0 counts as unread; every other state, 2 included, shows as read.
		if (this.mState == 0)
		{
			this.mRead.text = "[" + "00ff00" + "]（未读）[-]";
			this.huangSprite.GetComponent<UISprite>().spriteName = "yj_1";
		}
		else
		{
			this.mRead.text = "[" + "7d7d7d" + "]（已读）[-]";
			this.huangSprite.GetComponent<UISprite>().spriteName = "yj_2";
		}
		huangSprite.SetActive(true);
	}
	
	public void SetItemBg()
	{
	}
	
	//邮件标题文本移动
	private void MoveTitle()
	{
		UIFont mFont = this.mTitleLab.bitmapFont;
		if (mFont == null)
		{
			mFont = Resources.Load("GameController/Font/A750-14", typeof(UIFont)) as UIFont;
		}
		if (mFont != null)
		{
			int lableWidth = this.mTitleLab.width;
			// Example: with a title width of 450, the title snaps back to the origin when the gift
			// limit of 430 applies, but not under the 484 limit.
			if (lableWidth > this.mTextLimitLength)
			{
				this.mTitleLab.transform.localPosition = Vector3.zero;
			}
		}
	}
	
	private void MoveOver()
	{
		// Cancelling first keeps at most one pending MoveTitle, so repeated calls restart the 3 s
		// delay.
		CancelInvoke("MoveTitle");
		Invoke("MoveTitle", 3f);
	}
	
	public void SetUIDragPanel()
	{
	}
	
}
