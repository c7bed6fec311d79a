/// <summary>A material slot: the item, and how many the bag has of how many are needed (red when short).</summary>
public class CommonItemWithNum : CommonItem
{
    private int mNeed;

    public bool IsEnough
    {
        get { return Global.GetItemNum(TypeId) >= mNeed; }
    }

    public void SetItem(int typeId)
    {
        SetItem(typeId, false);
    }

    public void SetNeedNum(int need)
    {
        mNeed = need;
        int have = Global.GetItemNum(TypeId);
        m_lbl_num.text = (have < need ? "[ff0000]" : "[00ff00]") + have + "[-]/" + need;
    }
}
