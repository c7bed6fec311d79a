using UnityEngine;

/// <summary>
/// A target of the seven-day targets panel's right side: its content "id,text" (the id the server's awards name),
/// and its reward state ("O;" taken, "K;" to take, else not reached; isYLQ orders the taken ones last).
/// </summary>
public class SDTDragObj : MonoBehaviour
{
    public UILabel m_lbl_text;
    public GameObject m_go_taken;
    public UIButton m_btn_take;
    public string ButtonMSG = string.Empty;
    public int isYLQ;

    public void SetDate(string param)
    {
        string[] fields = param.Split(',');
        ButtonMSG = fields[0];
        m_lbl_text.text = fields.Length > 1 ? fields[1] : string.Empty;
    }

    public void ChangeRBState(string state)
    {
        isYLQ = state.StartsWith("O") ? 1 : 0;
        m_go_taken.SetActive(isYLQ == 1);
        m_btn_take.isEnabled = state.StartsWith("K");
    }

    /// <summary>The take button: the target's award.</summary>
    public void TakeClick()
    {
        Global.mInterClient.IconTalk("daygoals", string.Empty, ButtonMSG);
    }
}
