/*
 * Pop-up menu of up to five labelled buttons. Show fills the labels, hides buttons with empty text
 * and sizes the background. Each button sends its label back to the caller's Requestor as the
 * submenu of a FullShieldWindowMsg.
 */
using UnityEngine;

/// <summary>
/// 快速组队菜单拓展
/// </summary>
public class TeamSystem_MenuPanel : MonoBehaviour
{

    public UILabel[] Labels;
    public GameObject[] Btns;
    public UISprite BG;

    private CustomBehavior callbackscript;

    /// <summary>
    /// 若目标不够5个则传空
    /// </summary>
    public void Show(CustomBehavior callbackscript, string str1 = "", string str2 = "", string str3 = "", string str4 = "", string str5 = "")
    {
        this.callbackscript = callbackscript;

        // Labels needs at least two entries, and Btns needs at least as many entries as Labels.
        Labels[0].text = str1;
        Labels[1].text = str2;
        if (Labels.Length > 2)
        {
            Labels[2].text = str3;
        }
        if (Labels.Length > 3)
        {
            Labels[3].text = str4;
        }
        if (Labels.Length > 4)
        {
            Labels[4].text = str5;
        }

        // Each visible button adds 56 to the background height, plus 50, so two options give a
        // height of 162.
        int count = 0;
        for (int i = 0; i < Labels.Length; i++)
        {
            if (Labels[i].text == string.Empty)
            {
                Btns[i].SetActive(false);
            }
            else
            {
                count += 56;
                Btns[i].SetActive(true);
            }
        }
        if (BG != null)
        {
            BG.height = count + 50;
        }

        this.gameObject.SetActive(true);
    }

    public void Close()
    {
        this.gameObject.SetActive(false);
        callbackscript = null;
    }

    public void Btn_FristClick()
    {
        Global.OpenCloseSound();
        // The label text is the command, so it must match the case labels in the caller's
        // Requestor.
        callbackscript.Requestor(new FullShieldWindowMsg(null, Labels[0].text));
    }

    public void Btn_SecondClick()
    {
        Global.OpenCloseSound();
        callbackscript.Requestor(new FullShieldWindowMsg(null, Labels[1].text));
    }

    public void Btn_ThreeClick()
    {
        Global.OpenCloseSound();
        callbackscript.Requestor(new FullShieldWindowMsg(null, Labels[2].text));
    }

    public void Btn_FourClick()
    {
        Global.OpenCloseSound();
        callbackscript.Requestor(new FullShieldWindowMsg(null, Labels[3].text));
    }

    public void Btn_FiveClick()
    {
        Global.OpenCloseSound();
        callbackscript.Requestor(new FullShieldWindowMsg(null, Labels[4].text));
    }
}
