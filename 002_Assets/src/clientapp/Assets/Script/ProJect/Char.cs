/*
 * Sets up one slot of the character-select list from the account's character list: Init fills the
 * slot's name, level and job sprites from entry mIndex of Global.mInterClient.mCharList, or shows
 * an empty "create" slot past the list's end. The owning NewCharacter holds the selection in
 * SelectChar, and Init and ChangeState compare it with mIndex to pick the highlighted or plain
 * sprites and name colour. On_Click hands a filled slot to mChar.Char_Click, or switches the owner
 * to its create panel for an empty one.
 */
using ZalvaNo;
using UnityEngine;
using System.Text.RegularExpressions;
using System;
using System.Security.Cryptography;

/// <summary>
/// 选择职业
/// </summary>
public class Char : MonoBehaviour
{
	public NewCharacter mChar;

	/// <summary>
	/// 角色职业图
	/// </summary>
	public UISprite CharTitle;

	/// <summary>
	/// 头像背景
	/// </summary>
	public UISprite CharBG;

	/// <summary>
	/// 角色等级
	/// </summary>
	public UILabel CharLevel;

	/// <summary>
	/// 角色姓名
	/// </summary>
	public UILabel CharName;

	/// <summary>
	/// 角色姓名
	/// </summary>
	public string mName = string.Empty;
	/// <summary>
	/// 角色索引
	/// </summary>
	public int mIndex;
	/// <summary>
	/// 角色职业
	/// </summary>
	public int mJob;
	/// <summary>
	/// 角色性别
	/// </summary>
	public int mSex;
	/// <summary>
	/// 角色等级
	/// </summary>
	public int mLevel;
	/// <summary>
	/// 当前按钮是否具有角色
	/// </summary>
	public bool HasChar;

	
	/// <summary>
	/// 初始化
	/// </summary>
	public void Init()
	{
		// A slot holds a character only if mIndex is inside the list: with 2 characters, slots 0
		// and 1 are filled and slot 2 shows the create button.
		if (Global.mInterClient.mCharList.Count >= mIndex + 1)
		{
			HasChar = true;

			mJob = Global.mInterClient.mCharList[mIndex].mJob;
			mSex = Global.mInterClient.mCharList[mIndex].mGender;
			mLevel = Global.mInterClient.mCharList[mIndex].mLevel;
			mName = Global.mInterClient.mCharList[mIndex].mName;

			// The lazy pattern finds the first bracketed tag in the name, and every copy of that
			// tag's text is removed; a name with no tag is shown as stored.
			Regex r = new Regex("【(.*?)区】");
			Match m = r.Match(mName);
			if (m != null && !string.IsNullOrEmpty(m.Value))
			{
				CharName.text = mName.Replace(m.Value, string.Empty);
			}
			else
			{
				CharName.text = mName;
			}


			// mLevel packs two numbers: the high 16 bits count the 转 stages and the low 16 bits
			// hold the level. For 0x20032 the high part is 2 and the low part is 50, giving "Lv .
			// 50 [2转]". With a zero high part, the whole value is the level.
			if (mLevel >> 16 <= 0)
			{
				CharLevel.text = "Lv." + mLevel;
			}
			else
			{
				CharLevel.text = "Lv . " + (mLevel & 0xFFFF) + " [" + (mLevel >> 16) + "转]";
			}

			// Sprites ending in 1 and the yellow name mark the selected slot, and those ending in
			// 2 mark the others. A job other than 100, 101 or 102 leaves the title sprite as it
			// was.
			if (mChar.SelectChar == mIndex)
			{
				CharBG.spriteName = "hanniu";
				switch (mJob)
				{
					case 100:
						CharTitle.spriteName = "zhanshizhang1";
						break;
					case 101:
						CharTitle.spriteName = "fashizhang1";
						break;
					case 102:
						CharTitle.spriteName = "daoshizhang1";
						break;
				}

				CharName.color = new Color(243f/255f, 192f/255f, 38f/255f);

				SetEffect();
			}
			else
			{
				CharBG.spriteName = "cjanniu";
				switch (mJob)
				{
					case 100:
						CharTitle.spriteName = "zhanshizhang2";
						break;
					case 101:
						CharTitle.spriteName = "fashizhang2";
						break;
					case 102:
						CharTitle.spriteName = "daoshizhang2";
						break;
				}

				CharName.color = new Color(114f/255f, 101f/255f, 99f/255f);
			}
		}
		else
		{
			// An empty slot keeps whatever mJob it had, so ChangeState later styles only its
			// background and name colour.
			HasChar = false;

			CharBG.spriteName = "cjanniu";
			CharTitle.spriteName = "yuan2";
			CharName.text = "创建角色";
			CharName.color = new Color(114f/255f, 101f/255f, 99f/255f);
			CharLevel.text = string.Empty;
		}

		// Resizes both sprites to the size of the sprite just assigned.
		CharBG.MakePixelPerfect();
		CharTitle.MakePixelPerfect();
		// Slot 0 selects itself during set-up; with no sender, On_Click plays no sound for a
		// filled slot.
		if (mIndex == 0)
		{
			On_Click();
		}
	}
	
	/// <summary>
	/// 更换状态
	/// </summary>
	public void ChangeState()
	{
		// Repeats Init's styling for the current SelectChar, using the mJob that Init stored, so
		// Init must run first.
		if (mChar.SelectChar == mIndex)
		{
			CharBG.spriteName = "hanniu";
			switch (mJob)
			{
				case 100:
					CharTitle.spriteName = "zhanshizhang1";
					break;
				case 101:
					CharTitle.spriteName = "fashizhang1";
					break;
				case 102:
					CharTitle.spriteName = "daoshizhang1";
					break;
			}

			CharName.color = new Color(243f/255f, 192f/255f, 38f/255f);
		}
		else
		{
			CharBG.spriteName = "cjanniu";
			switch (mJob)
			{
				case 100:
					CharTitle.spriteName = "zhanshizhang2";
					break;
				case 101:
					CharTitle.spriteName = "fashizhang2";
					break;
				case 102:
					CharTitle.spriteName = "daoshizhang2";
					break;
			}

			CharName.color = new Color(114f/255f, 101f/255f, 99f/255f);
		}

		CharBG.MakePixelPerfect();
		CharTitle.MakePixelPerfect();
	}

	/// <summary>
	/// 点击当前按钮
	/// </summary>
    public void On_Click(GameObject sender = null)
    {
        if (HasChar)
        {
            // A null sender marks a call from code, which is silent. A click on the slot that is
            // already selected is silent too, but it still goes to Char_Click.
            if (mChar.SelectChar != mIndex && sender != null)
            {
                PlaySound();
            }
            mChar.Char_Click(this);
            SetEffect();
        }
        else
        {
            // An empty slot always plays the sound and opens the create panel, even when On_Click
            // is called from Init.
            PlaySound();
            mChar.InitType(NewCharacter.CharPanelType.Creat);
        }
    }

    /// <summary>
    /// 设置当前特效
    /// </summary>
    private void SetEffect()
    {
        switch (mJob)
        {
            case 100:
                break;
            case 101:
                break;
            case 102:
                break;
        }
    }

    /// <summary>
    /// 播放按钮声音
    /// </summary>
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
