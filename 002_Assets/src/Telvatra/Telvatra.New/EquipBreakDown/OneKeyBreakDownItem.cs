/*
 * Shows one selectable item cell in the one-key equipment breakdown view. Init stores the item,
 * fills the slot from its type and stack count, and syncs the toggle. The selection is kept in
 * isSelected, and the toggle only mirrors that field through RefreshGray.
 */
using UnityEngine;
using InterMsg;

public class OneKeyBreakDownItem : RewardItem
{

    public GameObject gray;
    public UIToggle toggle;

    private InterItem it;
    private bool isSelected;

    public void Init(InterItem it)
    {
        this.it = it;
        SetData(it.mTypeID);
        RefreshGray();
    }

    public Transform GetGuideTran(){
        return gray.transform;
    }

    public void SetSelected(bool selected)
    {
        this.isSelected = selected;
        RefreshGray();
    }

    public
    void InitEmpty()
    {
        toggle.gameObject.SetActive(false);
        setEmpty();
    }

    public
    InterItem GetInterItem()
    {
        return this.it;
    }

    public
    bool IsSelected()
    {
        return this.isSelected;
    }

    private void SetData(int typeID)
    {
        AutoSetData(typeID, it.mZipNum.ToString(), false);
    }
		
	public void OnItemClick()
	{
		// A cell that was never given an item through Init has no item, so clicks on it leave the
		// selection unchanged.
		if (it == null)
		{
			return;
		}
		isSelected = !isSelected;
		RefreshGray();
	}

    private void RefreshGray()
    { 
        toggle.value = isSelected;
    }
}
