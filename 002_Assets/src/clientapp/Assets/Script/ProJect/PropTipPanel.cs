/*
 * Fills an item tooltip from an item instance, which may be null, and its definition. SetPanelShow
 * first destroys separator lines left from the last show, then sets the name and binding marker,
 * level, description and type. After that it refreshes the reward icon and resizes the background
 * and its collider to fit the description text.
 */
using System.Collections.Generic;
using System.Text;
using UnityEngine;
using InterMsg;

public class PropTipPanel : MonoBehaviour 
{
    public UILabel nameLabel;
    public UILabel itemType;
    public UILabel needLevel;
    public UILabel introduce;
    public UISprite mBG;
    public GameObject binding;

    public RewardItem mRewardItem;

    public UISprite m_lineObj = null;
    List<Transform> m_lines = new List<Transform>();

    public void SetPanelShow(InterItem item, InterItemDef itemDef, bool ISbinding = false)
    {
        // Must run before SetItemIntroduce, which can add a new line to m_lines.
        Init();
        SetNameBinding(item, itemDef, ISbinding);
        SetLv(itemDef);
        SetItemIntroduce(itemDef);
        SetShowType(itemDef);

        mRewardItem.ClearData();
        mRewardItem.AutoSetData(itemDef.mTypeID, "0");

        // Height is integer: a description 100 high gives 275, and the collider is 360 by 275 with
        // its centre at (-180, -137), so it covers the area left of and below the origin.
        mBG.height = 175 + introduce.height;
        mBG.GetComponent<BoxCollider>().size = new Vector3(360, mBG.height);
        mBG.GetComponent<BoxCollider>().center = new Vector3(-180, -mBG.height / 2);
    }

    void Init()
    {
        foreach (Transform t in m_lines)
        {
            Destroy(t.gameObject);
        }
        m_lines.Clear();
    }

	void SetNameBinding(InterItem item, InterItemDef itemDef, bool ISbinding = false)
	{
		string name = itemDef.mName;

		nameLabel.text = Global.GetNameColor(itemDef.mQuality) + name + "[-]";

        // Without an instance, the caller's ISbinding flag alone decides the marker.
        if (item == null)
        {
            binding.SetActive(ISbinding);
            return;
        }

        // Bit 1 always shows the marker. Bit 2 shows it only for items that IsDissipative rejects,
        // and all other cases hide it.
        if ((1 & item.mItemFlags) != 0 || !InterItemDef.IsDissipative(item.mTypeID))
		{
            if ((1 & item.mItemFlags) != 0)
            {
                binding.SetActive(true);
            }
            else if ((item.mItemFlags & 2) != 0)
            {
                binding.SetActive(true);
            }
            else
            {
                binding.SetActive(false);
            }
        }
		else
		{
			binding.SetActive(false);
		}
	}

	void SetLv(InterItemDef itemDef)
	{
		// Zero or negative requirements show the "不限" text.
		if (itemDef.mNeedParam > 0)
		{
			needLevel.text = itemDef.mNeedParam.ToString() + "级";
		}
		else
		{
			needLevel.text = "不限";
		}
	}

	void SetShowType(InterItemDef itemDef)
	{
		itemType.text = ItemUtil.GetItemTypeName(itemDef.mItemType);
	}

    void DrawLine(int y)
    {
        // Clones the template line under the same parent at the template's x; the two-argument
        // Vector3 puts z at 0. Each clone is kept in m_lines so Init can destroy it on the next
        // show.
        Transform line_t = (Instantiate(m_lineObj) as UISprite).transform;
        line_t.parent = m_lineObj.transform.parent;
        line_t.localScale = Vector3.one;
        line_t.localPosition = new Vector3(
            m_lineObj.transform.localPosition.x,
            y
            );
        
        m_lines.Add(line_t);
    }

	void SetItemIntroduce(InterItemDef itemDef)
	{
		StringBuilder sb = new StringBuilder();
        // Only gems with a definition get the stat text, a line at y = -47 and the experience
        // line; all others get just the heading before the description.
        if (ItemUtil.IsGem(itemDef.mTypeID))
        {
            InterGemDef gemDef = InterGemDef.GetData(itemDef.mTypeID);
            if (gemDef != null)
            {
                sb.Append(GemSystem.GetPropText(gemDef,0));
                DrawLine(-47);
                sb.AppendLine();
                sb.AppendLine();
                sb.Append("[ff8400]物品描述[-]\n");
                sb.AppendFormat("吞噬可获得[00ff00]{0}[-]点{1}经验\n", gemDef.give_exp, GemSystem.GetGemTypeName(gemDef.type));
            }
        }
		else
		{
			sb.Append("[ff8400]物品描述[-]\n");
        }
		// Turns the two-character sequence \n stored in the description into real line breaks.
		sb.Append(itemDef.mDesp.Replace("\\n", "\n"));
		introduce.text = sb.ToString();
 	}
}
