using UnityEngine;

/// <summary>An item tip's panel: the item's name in its quality's colour, whether it is bound, and its description.</summary>
public class ExplanationBG : MonoBehaviour
{
    public UILabel mName;
    public UILabel mDesp;
    public GameObject mBinding;

    public void SetPanelShow(InterMsg.InterItem item, InterMsg.InterItemDef def, bool binding)
    {
        if (def == null)
        {
            return;
        }
        if (mName != null)
        {
            mName.text = EquipUtil.GetEffectColorCode(def.mQuality) + def.mName + "[-]";
        }
        if (mDesp != null)
        {
            mDesp.text = def.mDesp;
        }
        if (mBinding != null)
        {
            mBinding.SetActive(binding);
        }
    }
}
