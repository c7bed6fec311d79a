using System.Collections.Generic;
using UnityEngine;

/// <summary>The list of buttons beside the power display: one per name.</summary>
public class PowerBg_right_SubBtnPanel : MonoBehaviour
{
    public List<string> mNames = new List<string>();

    public void Show(List<string> names)
    {
        mNames = new List<string>(names);
        gameObject.SetActive(mNames.Count > 0);
    }
}
