using UnityEngine;

/// <summary>
/// A button of the seven-day targets panel: a day on the left ("LB", its content "id,top buttons"), a category
/// on top ("TB", its content "id;..."), or a box on the points bar ("Box", its content "points,id"). The number
/// is the points got under it; a click hands the panel the button, or asks the server for the box.
/// </summary>
public class SDTButton : MonoBehaviour
{
    public UILabel m_lbl_name;
    public UILabel m_lbl_num;
    public UISprite m_spt_bg;
    public int mIndex;
    public int mID;
    public int BoxPoint;
    public string mContent = string.Empty;
    private string mKind = string.Empty;
    private SevenDayTarget mPanel;
    private int mNum;

    public void SetDate(int index, SevenDayTarget panel, string kind, string content, string state)
    {
        mIndex = index;
        mPanel = panel;
        mKind = kind;
        mContent = content;
        string[] fields = content.Split(',', ';');
        if (kind == "Box")
        {
            int.TryParse(fields[0], out BoxPoint);
            int.TryParse(fields.Length > 1 ? fields[1] : fields[0], out mID);
            SetBoxState(state);
            return;
        }
        int.TryParse(fields[0], out mID);
        m_lbl_name.text = kind == "LB" ? string.Format("第{0}天", index + 1) : (fields.Length > 1 ? fields[1] : fields[0]);
        m_spt_bg.spriteName = state == "1" ? "button_lock" : "button_off";
    }

    public void GetNum(int num)
    {
        mNum = num;
        m_lbl_num.text = num > 0 ? num.ToString() : string.Empty;
    }

    public void FreshNum(int point)
    {
        GetNum(mNum + point);
    }

    /// <summary>A box's state: "D" not reached, "K" to take, "O" taken.</summary>
    public void SetBoxState(string state)
    {
        m_spt_bg.spriteName = state == "O" ? "box_open" : state == "K" ? "box_light" : "box_close";
    }

    /// <summary>The panel's chosen day or category changed: this button shows whether it is the one.</summary>
    public void ChangeLTBState()
    {
        int chosen = mKind == "LB" ? mPanel.LButtonState : mPanel.TButtonState;
        m_spt_bg.spriteName = chosen == mIndex ? "button_on" : "button_off";
    }

    void OnClick()
    {
        if (mKind == "LB")
        {
            mPanel.Click_LButton(this);
        }
        else if (mKind == "TB")
        {
            mPanel.Click_TButton(this);
        }
        else
        {
            Global.mInterClient.IconTalk("daygoals", string.Empty, mID + "3");
        }
    }
}
