/*
 * Shows a suit description popup while this object is pressed, and hides it on release. The text
 * is chosen by the GameObject's name: "0" to "5" and "000" to "300" select description entries.
 * Names "0" and "000" mark entries 1 and 100 as not active, and the other listed names mark their
 * entry active.
 */
using UnityEngine;

public class ShowSuitAttribute : MonoBehaviour
{

    public UILabel mDespContent;

    public GameObject mDesp;

    private const string activeStr = "  [00ff00][已激活]";

    private const string inactiveStr = "  [ff0000][未激活]";



    private void OnPress(bool result)
    {
        if (result)
        {
            // Called on every press, before the lookups below, so mSuitDesp is filled before it is
            // indexed.
            InterMsg.PromptString.ParseSuitDespJson();   // the sets' descriptions, read once
            switch (transform.name)
            {
                case "0":
                    // Names "0" and "1" share entry 1; only the status tag differs.
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[1].name + inactiveStr + "\n" + InterMsg.PromptString.mSuitDesp[1].desp;
                    break;
                case "1":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[1].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[1].desp;
                    break;
                case "2":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[2].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[2].desp;
                    break;
                case "3":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[3].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[3].desp;
                    break;
                case "4":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[4].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[4].desp;
                    break;
                case "5":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[5].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[5].desp;
                    break;
                case "000":
                    // Names "000" and "100" share entry 100 in the same way.
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[100].name + inactiveStr + "\n" + InterMsg.PromptString.mSuitDesp[100].desp;
                    break;
                case "100":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[100].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[100].desp;
                    break;
                case "200":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[200].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[200].desp;
                    break;
                case "300":
                    mDespContent.text = InterMsg.PromptString.mSuitDesp[300].name + activeStr + "\n" + InterMsg.PromptString.mSuitDesp[300].desp;
                    break;
                // An unlisted name leaves the previous text in place, and the popup is still
                // shown.
                default:
                    break;
            }
            mDesp.SetActive(true);
        }
        else
        {
            mDesp.SetActive(false);
        }
    }
}
