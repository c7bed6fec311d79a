using UnityEngine;

/// <summary>
/// One item slot of the reward and forge panels: the item's texture, frame, name, count and marks.
/// A click on it is handed to the panel that init() names, as Item_Click(slot) (a pick) and Selected_Click(slot) (a
/// reward's tip or claim): each panel takes the one it has.
/// </summary>
public class SevenDayItem : MonoBehaviour
{
    public int TypeID;
    public int Pos = int.MaxValue;
    public int mDay;
    public int mEffectID;
    public bool OpenEffect;
    public bool StartLoading;
    public string EffectColor = string.Empty;

    public UITexture ItemTex;
    public UISprite ItemBG;
    public UISprite ItemEffect;
    public UISprite Tips;
    public UILabel Name;
    public UILabel Num;
    public UILabel UpGradeCount;
    public UILabel Day;
    public GameObject Loading;
    public GameObject DianJiLabel;
    public GameObject HideSelect;
    public GameObject Gou;
    public GameObject ZheZhao;
    public GameObject Double;
    public GameObject Suo;

    private GameObject mTarget;

    /// <summary>Binds the slot to the panel that takes its clicks, and to a bag position (int.MaxValue: none).</summary>
    public void init(GameObject target, int pos = int.MaxValue)
    {
        mTarget = target;
        Pos = pos;
        UIEventListener.Get(gameObject).onClick = OnItemClick;
    }

    void OnItemClick(GameObject go)
    {
        if (mTarget != null)
        {
            mTarget.SendMessage("Item_Click", gameObject, SendMessageOptions.DontRequireReceiver);
            mTarget.SendMessage("Selected_Click", gameObject, SendMessageOptions.DontRequireReceiver);
        }
    }

    /// <summary>Empties the slot: no item, no texture, no marks.</summary>
    public void ClearItemObj()
    {
        TypeID = 0;
        Pos = int.MaxValue;
        OpenEffect = false;
        StartLoading = false;
        EffectColor = string.Empty;
        if (ItemTex != null)
        {
            ItemTex.mainTexture = null;
        }
        if (Num != null)
        {
            Num.text = string.Empty;
        }
        if (UpGradeCount != null)
        {
            UpGradeCount.text = string.Empty;
        }
        if (Name != null)
        {
            Name.text = string.Empty;
        }
        if (Loading != null)
        {
            Loading.SetActive(false);
        }
    }
}
