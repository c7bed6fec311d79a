/*
 * Shows a reward item list for a gift from the GS2U_MSG_VOUCHER message while enabled. Start picks
 * the top banner texture from config.SongShen and sends an IconTalk call. Each message clears the
 * grid, takes the comma list after the first '#' in "itemname" while ignoring the first field, and
 * spawns one widget per "IDxCount" token. GetItemTexture then waits for the item's definition in
 * the shared table, asking for it and retrying every half second, before downloading its icon. LQ
 * requests the gift of the stored type, and Selected_Click opens the tip for a widget's type id.
 */
using UnityEngine;
using System.Collections;

using System;
using System.Collections.Generic;
using ZalvaNo;

public class ZZHY : MonoBehaviour {

	public UISprite SelectedEffect;
	public UITexture TopBG;
	public UnityEngine.GameObject ItemPrefab;	
	public UnityEngine.Transform Item;
	
	public ButtonEffect mEffect;
	
	
	private int type;
	private int SelectedState = 1;

    #region Unity 周期函数[OnEnable,OnDisable,Start,Update]
    void OnEnable()
    {
        MsgDispatch.AddListener((uint)GS2U_MsgID.GS2U_MSG_VOUCHER, RecieveMessage);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((uint)GS2U_MsgID.GS2U_MSG_VOUCHER, RecieveMessage);
    }

    void Start()
    {
        //加载图片
        if (config.SongShen)
            TopBG.mainTexture = Global.TextAssetToTexture("LiBaoTexture/libao_vip_ss");
        else
            TopBG.mainTexture = Global.TextAssetToTexture("LiBaoTexture/libao_vip");
		
		Global.mInterClient.IconTalk("svip",string.Empty,"100");
		
    }
    #endregion

    /// <summary>
    /// Assigns a decoded banner only when param converts to SongShen or Nomal; other values, or
    /// null bytes, leave TopBG unchanged.
    /// </summary>
    private void LoadPicDown(System.Object retValue, System.Object param)
    {
        byte[] tex = (byte[])retValue;
        if (tex != null)
        {
            string str = Convert.ToString(param);
            
            Texture2D newTexture =  Global.byte2texture(tex);
            switch (str)
            {
                case "SongShen":
                     TopBG.mainTexture = newTexture;
                     // Logs through Global.AFDebug when the SongShen bytes decode to no texture.
                     if (TopBG.mainTexture == null)
                         Global.AFDebug("File Not Found" + "\nAssets/Resources/" + tex);
                    break;
                case "Nomal":
                    TopBG.mainTexture = newTexture;
                    break;
            }
        }
    }

    void SetSelectedEffect()
    {
        // Cycles the highlight sprite name through 0001 to 0004, one step per call.
        SelectedState++;
        if (SelectedState > 4)
            SelectedState = 1;
        SelectedEffect.spriteName = "000" + SelectedState.ToString();
    }
	private void ClearDate()
	{	
		foreach (UnityEngine.Transform child in Item.transform)
		{
			if (child.name != "Selected")
                Destroy(child.gameObject);
		}
	}
	
	private void RecieveMessage(System.Object msg)
	{
		ClearDate();
		Dictionary<object,object> data = (Dictionary<object,object>)msg;
		type = (int)data["type"];
		// Needs at least two '#' fields; tokens follow the same IDxCount form, where a missing x
		// gives id 0 and count 1.
		var items = ((string)data["itemname"]).Split('#')[1].Split(',');
		for(int i = 0;i<items.Length;i++)
		{
			if(string.IsNullOrEmpty(items[i]))
				continue;
			GameObject _item = (GameObject)Instantiate(ItemPrefab);
			_item.transform.parent = Item.transform;
			_item.transform.localScale = Vector3.one;
			// All widgets start at the origin; the delayed Reposition lets the UIGrid lay them out
			// after destroyed children are gone.
			_item.transform.localPosition = Vector3.zero;
			SevenDayItem _itemScript = _item.GetComponent<SevenDayItem>();
			_itemScript.init(this.gameObject,int.MaxValue);
			string itemID = "0";
			string itemCount = "1";
			if(items[i].Contains("x"))
			{
				itemID = items[i].Split('x')[0];
				itemCount = items[i].Split('x')[1];
			}
			int.TryParse(itemID,out _itemScript.TypeID);
			_itemScript.Num.text = itemCount;

            StartCoroutine(GetItemTexture(_itemScript));
		}
        Invoke("Reposition", 0.05f);
	}

    void Reposition()
    {
        Item.GetComponent<UIGrid>().Reposition();
    }

    IEnumerator GetItemTexture(SevenDayItem Item, float waitCount = 0)
    {

        yield return new WaitForSeconds(waitCount);
        // Destroyed widgets compare equal to null, so a widget cleared by a newer message stops
        // its retries.
        if (Item != null)
        {
            lock (Global.mInterClient.mItemDesp2)
            {
                if (!Global.mInterClient.mItemDesp2.ContainsKey(Item.TypeID))
                {
                    Global.mInterClient.GetItemDesp(Item.TypeID);
                    // If the definition is missing, it is requested by type id and this coroutine
                    // runs again after 0.5 s, repeating until the definition arrives.
                    StartCoroutine(GetItemTexture(Item, 0.5f));
                }
                else
                {
                    Item.OpenEffect = true;
                    Item.StartLoading = true;
                    // The effect id is a random int from 0 to 3; a quality with no effect colour
                    // turns the effect off.
                    Item.mEffectID = UnityEngine.Random.Range(0, 4);
                    int mQuality = Global.mInterClient.mItemDesp2[Item.TypeID].mQuality;
                    Item.EffectColor = EquipUtil.GetEffectColor(mQuality);

                    if (Item.EffectColor.Equals(string.Empty))
                        Item.OpenEffect = false; 

                    string texName = ToolsID2String.tran(Global.mInterClient.mItemDesp2[Item.TypeID].mIconID);
                    string fileName = "data/i/" + texName + ".png";
                    Global.netload.LoadData(fileName, new LoadCallback(LoadDone), Item, false);
                }
            }
        }       
    }

    private void LoadDone(System.Object retValue, System.Object param)
	{
        // Unlike ZGBQ there is no material cache: the decoded texture goes straight onto the
        // widget, and null bytes leave it as it is.
        if (param == null)
            return;
        SevenDayItem _item = (SevenDayItem)param;
        if (_item == null)
            return;
		byte[] tex =(byte[])retValue;
		if(tex != null)
		{
			Texture2D newTexture = Global.byte2texture(tex);
			if(null !=newTexture)
			{
                _item.ItemTex.mainTexture = newTexture;
				newTexture = null;
			}
			tex = null;
		}
	}
	
	
	public void LQ()
	{
		Global.mInterClient.GetGift(type);
	}
	
	void Selected_Click(GameObject obj)
	{
		SevenDayItem _itemScript = obj.GetComponent<SevenDayItem>();
		
		ItemTipPanel.Instance.Init(null,_itemScript.TypeID);
	}
	
	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
