/*
 * Shows one selectable item row and forwards its tick clicks to the owning panel. Init stores the
 * row index and panel and reloads visuals only when the id changes. StartInit blanks the row and
 * takes the item definition from the mItemDesp2 cache or asks EquipUtil.GetDesp, which calls
 * SetDesp. Initing then sets the quality sprite and name and starts the icon download, and
 * LoadDone hides Loading. The panel decides the tick state and reports it through
 * Btn_GouClickResult.
 */
using UnityEngine;

public class EquipCanSelectLibaoPanel_Item : MonoBehaviour
{
	public UITexture ICO;
	public GameObject Bind;
	public UILabel NameLabel;
	public UISprite Quality;

	public GameObject Gou;
	bool ISGou;

	public GameObject Loading;

	[HideInInspector]
	public int id;
	int index;

	EquipCanSelectLibaoPanel equipcanselectlibaopanel;

	public void Init(int id, int index,EquipCanSelectLibaoPanel equipcanselectlibaopanel)
	{
		this.index = index;
		this.equipcanselectlibaopanel = equipcanselectlibaopanel;
		// Same id skips the reload; the index and panel are still updated.
		if (this.id == id)
		{
			return;
		}
		else
		{
			this.id = id;
			StartInit();
		}
	}
	InterMsg.InterItemDef itemdef;
	void StartInit()
	{
		Loading.SetActive(true);
		Quality.spriteName = string.Empty;
		ICO.mainTexture = null;
		NameLabel.text = string.Empty;
		// Keeps the stored tick state visible while the row reloads.
		Gou.SetActive(ISGou);
        if (Global.mInterClient.mItemDesp2 == null || !Global.mInterClient.mItemDesp2.ContainsKey(id))
        {
            EquipUtil.GetDesp(id, SetDesp);
        }
        else
        {
            itemdef = Global.mInterClient.mItemDesp2[id];
            Initing();
        }
	}
	void Initing()
	{
		// Quality picks the frame sprite, e.g. mQuality 3 gives "eq3".
		Quality.spriteName="eq" + itemdef.mQuality;
		string id = ToolsID2String.tran(itemdef.mIconID);
		string tranPath = "data/i/" + id + ".png";
        if (NameLabel != null)
        {
            NameLabel.text = EquipUtil.GetEffectColorCode(itemdef.mQuality) + itemdef.mName;
        }
        Global.netload.LoadData(tranPath, this.LoadDone, null);
	}

	void InitFinish()
	{
		Loading.SetActive(false);
	}

	void LoadDone(object retValue, object param)
	{
		byte[] data = (byte[])retValue;
        // Loading hides only after the texture decodes; a failed load leaves it showing.
        if (data != null)
        {
            Texture2D texture = Global.byte2texture(data);
            if (texture != null)
            {
                ICO.mainTexture = texture;
                texture = null;
                InitFinish();
            }
            data = null;
        }
	}

	void SetDesp(InterMsg.InterItemDef itemDef,object param)
	{
		// A null definition is ignored, so the row stays blank with Loading on.
		if(itemDef!=null)
		{
			itemdef = itemDef;
			Initing();
		}
	}

	public void Btn_ItemClick()
	{
		Global.OpenCloseSound();
		ItemTipPanel.Instance.Init(null, id, string.Empty, true, true, -1, Bind.activeInHierarchy);
	}

	public void Btn_GouClick()
	{
		// The row does not flip its own state; the panel answers through Btn_GouClickResult.
		equipcanselectlibaopanel.Btn_SelectClick(index,ISGou);
	}

	public void Btn_GouClickResult(bool result)
	{
		ISGou = result;
		Gou.SetActive(ISGou);
	}
}
