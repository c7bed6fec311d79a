/*
 * Shows the four gem icons and quality effects for one equipment position. Start hides all effect
 * sprites and, for the local player, loads right away. For another player, SetTargetID supplies
 * the target and triggers the load. Init gets the EquipGemInfo, then asks EquipUtil.GetDesp for
 * each gem slot, passing a GetDespParam that pairs that slot's texture and effect sprite.
 * OnGetDesp starts the icon download and sets the effect sprite.
 */
using UnityEngine;
using InterMsg;

public class EquipGemBar : MonoBehaviour {
    public int position;
	public bool isOtherPlayer;
    public UITexture texture1;
    public UITexture texture2;
    public UITexture texture3;
    public UITexture texture4;
    public UISprite spriteEffect1;
    public UISprite spriteEffect2;
    public UISprite spriteEffect3;
    public UISprite spriteEffect4;
    /// <summary>
    /// -10 means the local player; any other value makes Init read that target's gems.
    /// </summary>
    private int targetID = -10;

    /// <summary>
    /// Setting a target reloads immediately with the current position.
    /// </summary>
    public void SetTargetID(int targetID)
    {
        this.targetID = targetID;
        Init(position);
    }
    void Start () {
        ClearData();
        if (!isOtherPlayer)
        {
            Init(position);
        }
	}
	
    private void ClearData()
    {
        spriteEffect1.gameObject.SetActive(false);
        spriteEffect2.gameObject.SetActive(false);
        spriteEffect3.gameObject.SetActive(false);
        spriteEffect4.gameObject.SetActive(false);
    }
    public void Init(int position){
        EquipGemInfo gemInfo = null;
        if (targetID == -10)
        {
            gemInfo = EquipUtil.GetEquipGemInfo(position); 
        }
        else
        {
            gemInfo = EquipUtil.GetEquipGemInfo(position, targetID);  
        }
        // Gem slots 0 to 3 feed texture1 to texture4 and spriteEffect1 to spriteEffect4 in order.
        EquipUtil.GetDesp(gemInfo.GetGem(0), OnGetDesp, new GetDespParam(texture1, spriteEffect1));
        EquipUtil.GetDesp(gemInfo.GetGem(1), OnGetDesp, new GetDespParam(texture2, spriteEffect2));
        EquipUtil.GetDesp(gemInfo.GetGem(2), OnGetDesp, new GetDespParam(texture3, spriteEffect3));
        EquipUtil.GetDesp(gemInfo.GetGem(3), OnGetDesp, new GetDespParam(texture4, spriteEffect4));

    }

    void OnGetDesp(InterMsg.InterItemDef itemDef, object param)
    {
        if (param == null)
        {
            return;
        }
        GetDespParam p = (GetDespParam)param;
        // A definition is used only if it is in the mItemDesp2 cache; the icon id is read from
        // that cache entry.
        if (p != null && Global.mInterClient != null && Global.mInterClient.mItemDesp2.ContainsKey(itemDef.mTypeID))
        {
            int iconId = Global.mInterClient.mItemDesp2[itemDef.mTypeID].mIconID;
            string tranPath  = "data/i/" + ToolsID2String.tran(iconId) + ".png";
            if(p.texture != null)
            {
                UITexture texture = p.texture;
                // The texture travels as the load parameter so LoadDone knows where to put the
                // image.
                Global.netload.LoadData(tranPath, LoadDone, texture);
            }
            if (p.spriteEffect != null && itemDef != null)
            {
				UISprite spriteEffect = p.spriteEffect;
				SetItemEffect(spriteEffect, itemDef.mQuality);
            }
        }
    }
	/// <summary>
	/// 设置物品特效
	/// </summary>
	void SetItemEffect(UISprite sprite, int quality){
		// An empty sprite name hides the effect object, so unknown qualities show no effect.
		string spriteName = GetEffect(quality);
        sprite.spriteName = spriteName;
        sprite.gameObject.SetActive(!string.IsNullOrEmpty(spriteName));//这个地方必须要有
	}
	/// <summary>
	/// 物品等级对应品质图片
	/// </summary>
	string GetEffect(int quality){
		// Qualities 1 to 5 map to coloured effects, e.g. 4 gives "Orange3"; 0 or 6 give empty and
		// are hidden.
		switch(quality){
		case 1:
			return "Blue3";
		case 2:
			return "Purple3";
		case 3:
			return "Yellow3";
		case 4:
			return "Orange3";
		case 5:
			return "Red3";
		default:
			return string.Empty;		
		}
	}
	
    void LoadDone(System.Object retValue, System.Object param)
    {
        byte[] data = (byte[])retValue;
        UITexture texture = (UITexture)param;
        Texture2D img = Global.byte2texture(data);
        // A failed decode keeps whatever texture was shown before.
        if (img == null)
        {
            return;
        }
        texture.mainTexture = img;
    }

    /// <summary>
    /// Pairs one gem slot's icon texture with its effect sprite through the async callback.
    /// </summary>
    private class GetDespParam{
        public UITexture texture;
        public UISprite spriteEffect;

        public GetDespParam(UITexture texture,UISprite spriteEffect){
            this.texture = texture;
            this.spriteEffect = spriteEffect;
        }
    }
}
