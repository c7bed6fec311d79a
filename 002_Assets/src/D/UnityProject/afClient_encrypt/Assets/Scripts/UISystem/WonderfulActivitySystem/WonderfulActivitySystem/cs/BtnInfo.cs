/*
 * One left-side tab of the activity window. SetData stores the owning WonderfulActivity and the
 * type id, and a click reports the tab and the id back to that owner.
 */
using UnityEngine;

public class BtnInfo : MonoBehaviour
{
    public UISprite btnBG;
    public UILabel btnLab;
    public GameObject redPointItem;
    WonderfulActivity wonAct;

    private int typeId;
    public void SetData(WonderfulActivity wonderfulAct, string name, int id, int redPoint)
    {
        btnLab.text = name;
        typeId = id;
        wonAct = wonderfulAct;

        // Only a value of 1 shows the red dot; any other value hides it.
        if (redPoint == 1)
        {
            redPointItem.SetActive(true);
        }
        else
        {
            redPointItem.SetActive(false);
        }
    }

	public void BtnClick()
    {
        if (wonAct != null)
            wonAct.OnClickLeftBtn(this,typeId);
	}

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }

}
