/*
 * Fills one slot in a character list: either a class choice on the creation screen or an existing
 * character from the client's list. Init must run first because it stores the CharacterPanel that
 * the click handlers call back into. Slots past the end of the character list become "create
 * character" entries. BtnState swaps the button and icon look, and deletion goes through a confirm
 * window whose callback removes the character at Index.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;

/// <summary>
/// Index is the slot position. It picks the class on the creation screen and the character entry
/// otherwise.
/// </summary>
public class CharacterPanel_SelectStruct:MonoBehaviour
{	
	public GameObject Btn_normal;

	public GameObject Btn_Select;

	public GameObject Btn_delete;

	public UISprite WorkMark;

	public GameObject CreateWork;

	public UILabel NameORWorkLabel;

	public UILabel LVLabel;

	private CharacterPanel characterpanel;

	public int Index;

	public bool ISCreate = false;

	public bool CanCreate = false;

	public void Init(CharacterPanel characterpanel)
	{		
		this.characterpanel = characterpanel;

		// In create mode, Index 0 to 2 maps to the three class icons and labels; any other Index
		// leaves them unchanged.
		if(ISCreate)
		{
			WorkMark.gameObject.SetActive(true);

			CreateWork.SetActive(false);

			switch (Index) 
			{
				case 0:
					{
						NameORWorkLabel.text = "[ffffff]战士";
						WorkMark.spriteName = "icon_zs";
						break;
					}
				case 1:
					{
						NameORWorkLabel.text = "[ffffff]法师";
						WorkMark.spriteName = "icon_fs";
						break;
					}
				case 2:
					{
						NameORWorkLabel.text = "[ffffff]道士";
						WorkMark.spriteName = "icon_ds";
						break;
					}
				default:
					{
						break;
					}
			}			
			LVLabel.text = "";
		}
		else
		{
			if(Global.mInterClient.mCharList.Count >= Index + 1)
			{
				CanCreate = false;
				int job = Global.mInterClient.mCharList[Index].mJob;
				int lv = Global.mInterClient.mCharList[Index].mLevel;
				string name = Global.mInterClient.mCharList[Index].mName;
				// Parses the stored name, for example "s12-Bob": the first dash is at 3, so
				// removing through it leaves "Bob", and the match "s12-" is then removed from what
				// remains. With no dash, IndexOf gives -1 and nothing is removed.
				Regex regex = new Regex("s(.*?)-");
				Match match = regex.Match(name);
				int lastindex = name.IndexOf("-", 0);
				name = name.Remove(0, lastindex + 1);
				if (match != null && !string.IsNullOrEmpty(match.Value))
				{
					name = name.Replace(match.Value, "");
				}
				// The low 16 bits hold the level and the high 16 bits a second count, for example
				// 131077 shows as 5 and 2.
				if ((lv >> 16) <= 0)
					LVLabel.text = (lv).ToString() + "级";
				else
					LVLabel.text = (lv & 65535).ToString() + "级 [" + (lv >> 16).ToString() + "转]";
				NameORWorkLabel.text = "[ffffff]" + name;
				WorkMark.gameObject.SetActive(true);
				
				CreateWork.SetActive(false);

				switch (job)
				{
					case 100:
						{							
							WorkMark.spriteName = "icon_zs";
							break;
						}
					case 101:
						{
							WorkMark.spriteName = "icon_fs";
							break;
						}
					case 102:
						{						
							WorkMark.spriteName = "icon_ds";
							break;
						}
					default:
						{
							break;
						}
				}
			}
			else
			{
				CanCreate = true;
				CreateWork.SetActive(true);
				WorkMark.gameObject.SetActive(false);
				NameORWorkLabel.text = "[fff59f]创建角色";	
				LVLabel.text = "";
			}
		}

		ActiveStateUpdate(true);
	}

	public void BtnState(int state)
	{
		Btn_normal.SetActive(state == 0);
		Btn_Select.SetActive(state == 1);
		Btn_delete.SetActive(state == 2);
		// Strips any "_select" before adding it again for nonzero states, so repeated calls never
		// stack the suffix.
		WorkMark.spriteName = WorkMark.spriteName.Replace("_select","")+(state!=0?"_select":"");
	}

	public void ActiveStateUpdate(bool state)
	{
		gameObject.SetActive(state);
	}

	public void Btn_NormalClick()
	{
		if (ISCreate)
		{
			// 100 plus Index gives the same job codes 100 to 102 that Init uses to pick icons.
			characterpanel.mJob = 100 + Index;
			characterpanel.SelectInbdex = Index;
			characterpanel.Btn_NormalClick();
		}
		else
		{
			if (Global.mInterClient.mCharList.Count >= Index + 1)
			{
				characterpanel.SelectInbdex = Index;
				characterpanel.Btn_NormalClick();

			}
			else
			{
				characterpanel.AFUIInit(0);
			}
		}
	}

	public void Btn_DeleteClick()
	{
		Global.OpenCloseSound();
		ConfirmWindowParam param = new ConfirmWindowParam();
		param.text = "[beb3a7]角色一旦删除则不可恢复\n" +
				"\t确定要删除吗？[-]";
		param.clickbutton = DeleteResult;
		param.needSelelctTipControl = false;
		param.selectKey = "CharacterPanel_SelectStruct";
		param.enterTitle = "点错了";
		param.closeTitle = "确定删除";
		ZalvaNo.MsgDispatch.SendMsg((int)ZalvaNo.eMsgType.MB_ConfirmWindow, param);
	}

	private void DeleteResult(bool reslut)
	{
		// Deletion runs only when the callback receives false.
		if (reslut) return;
		Global.mInterClient.DeleteCharacter(Global.mInterClient.mCharList[Index].mName);
	}
}
