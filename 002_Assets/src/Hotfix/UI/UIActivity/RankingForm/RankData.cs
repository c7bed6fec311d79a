using UnityEngine;

/// <summary>
/// A row of the ranking list: order, name, job, guild, level and suit marks. A click selects it and hands the
/// row to the ranking panel as RankingName_Click(Getnameandpos).
/// </summary>
public class RankData : MonoBehaviour
{
    public UISprite Num;
    public UILabel rankOrder;
    public UILabel playerName;
    public UILabel playerClasses;
    public UILabel guild;
    public UILabel level;
    public GameObject obj_TaoZhuang;
    public UIGrid grid_TaoZhuang;
    public UISprite sprite_TZ1;
    public UISprite sprite_TZ2;
    public string playerNameStr = string.Empty;

    private GameObject mTarget;
    private GameObject mTargetBG;

    public void init(GameObject target)
    {
        mTarget = target;
    }

    public void setTargetBG(GameObject bg)
    {
        mTargetBG = bg;
    }

    /// <summary>Puts the selection frame on this row.</summary>
    public void Select()
    {
        if (mTargetBG != null)
        {
            // A single frame is shared by the rows. Moving it under this row takes it from the
            // previous row.
            mTargetBG.transform.parent = transform;
            mTargetBG.transform.localPosition = Vector3.zero;
            mTargetBG.SetActive(true);
        }
    }

    public void UnSelect()
    {
        // Only hides the frame while it is still under this row, since another row may have taken
        // it.
        if (mTargetBG != null && mTargetBG.transform.parent == transform)
        {
            mTargetBG.SetActive(false);
        }
    }

    public void OnClick()
    {
        Select();
        // The row is selected even when no target is set.
        if (mTarget == null)
        {
            return;
        }
        Getnameandpos row = GetComponent<Getnameandpos>();
        if (row == null)
        {
            // Getnameandpos is added once and reused on later clicks. rkData lets the handler
            // reach this row.
            row = gameObject.AddComponent<Getnameandpos>();
        }
        row.name = playerNameStr;
        row.rkData = this;
        // DontRequireReceiver avoids an error if the target has no RankingName_Click.
        mTarget.SendMessage("RankingName_Click", row, SendMessageOptions.DontRequireReceiver);
    }
}
