using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;

/// <summary>
/// The character panel of the login: the account's characters (one Char a slot), the chosen one, and the
/// switch between choosing a character and creating one (with its job buttons).
/// </summary>
public class NewCharacter : MonoBehaviour
{
    public enum CharType
    {
        Main = 0,
        Create = 1,
    }

    public enum CharPanelType
    {
        Select = 0,
        Creat = 1,
    }

    public CharType mType = CharType.Main;
    public int SelectChar;
    public List<Char> mChars = new List<Char>();
    public List<UISprite> ShowJobButton = new List<UISprite>();
    public GameObject mSelectPanel;
    public GameObject mCreatePanel;

    /// <summary>Shows the choice of characters or the creation of one.</summary>
    public void InitType(CharPanelType type)
    {
        // Any value but Creat means choosing; a missing panel is skipped.
        mType = type == CharPanelType.Creat ? CharType.Create : CharType.Main;
        if (mSelectPanel != null)
        {
            mSelectPanel.SetActive(mType == CharType.Main);
        }
        if (mCreatePanel != null)
        {
            mCreatePanel.SetActive(mType == CharType.Create);
        }
    }

    /// <summary>Chooses a character: the slots show which one is chosen.</summary>
    public void Char_Click(Char ch)
    {
        // Every non-null slot is refreshed after SelectChar changes, so the slot chosen before is
        // refreshed too, not only the clicked one.
        SelectChar = ch.mIndex;
        foreach (Char c in mChars)
        {
            if (c != null)
            {
                c.ChangeState();
            }
        }
    }
}
