/*
 * Displays one item slot: icon, count badge, quality-coloured name and frame, plus a spinning
 * loading marker. AutoSetData asks EquipUtil for the item description, either by type ID or by
 * name. Its callback resolves the icon URL and hands everything to SetData. SetData starts the
 * icon download, formats the count and looks up quality by item name in the shared description
 * table. setEmpty hides the count and spinner and freezes the per-frame work until SetData runs
 * again; clicking opens the item tip panel.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;
using System;
using System.Text.RegularExpressions;

public class RewardItem : MonoBehaviour
{
	public UITexture Img;
	public UILabel NumLab;
	public UISprite mEffectSP;

	public GameObject mLoading;
	public UILabel mNameLabel;
	public UISprite XuanZhong;
	[HideInInspector]
	public string mName = string.Empty;
	[HideInInspector]
	public int mTypeID = 0;
	[HideInInspector]
	public string mUrl = string.Empty;
	float mEffectTime = 0.0f;
	float LoadingTime = 0.0f;
	private float mTime = 0.0f;
	string EffectColor;
	private int ShinePicState = 1;
	bool isEmpty = false;

	public UISprite ItemEffectTex;
    public bool DisableClearTexture;
    public GameObject mLock;

	void FixedUpdate()
	{
		if(isEmpty)
			return;

		// Advances ShinePicState through 1, 2, 3, 4 and back to 1, one step for each 0.2 seconds
		// of accumulated time.
		mTime += Time.deltaTime;
		if (mTime >= 0.2f)
		{
			mTime = 0f;
			ShinePicState++;
			if (ShinePicState > 4)
				ShinePicState = 1;
		}
	} // end private void FixedUpdate()

	void Update()
	{
		if(isEmpty)
			return;

		if(mLoading != null && mLoading.activeSelf)
		{
			LoadingTime += Time.deltaTime;
			// Rotates the spinner 8 degrees clockwise whenever at least 0.01 seconds have built
			// up, so it turns at most one step per frame.
			if (LoadingTime >= 0.01f)
			{
				LoadingTime = 0.0f;
				mLoading.transform.Rotate(new Vector3(0, 0, -8.0f));
			}
		}
	}

	public void OnClick()
	{
		ShowItemTips();
	} // end public void OnClick()

	public void ClearData()
	{
		if(mNameLabel != null)
		{
			mNameLabel.text = null;
		}

        if (NumLab != null && NumLab.text != null)
        {
            NumLab.text = null;
        }

		if(ItemEffectTex != null)
			ItemEffectTex.spriteName = string.Empty;
	}
	public void setEmpty()
	{
		isEmpty = true;

		if(mLoading != null)
			mLoading.SetActive(false);

		if(NumLab != null)
			NumLab.gameObject.SetActive(false);
	}
	/// <summary>
	/// The description request completes later through OnGetDespCallBack, which receives numberStr
	/// back as its param.
	/// </summary>
	public void AutoSetData(int typeID, string numberStr = "1", bool isLock = false)
	{
        if (mLock != null)
            mLock.SetActive(isLock);
        

		if(mLoading != null && !mLoading.activeSelf)
			mLoading.SetActive(true);

		EquipUtil.GetDesp(typeID, OnGetDespCallBack, numberStr);

        
	}
    /// <summary>
    /// Carries the URL and count through the description request's single object parameter; it is
    /// boxed there and unboxed in OnGetDespCallBack2.
    /// </summary>
    private struct param2
    {
        public string url;
        public string numberStr;
    }
    public void AutoSetData(string url,string name, string numberStr)
    {
        param2 tmpParam;
        tmpParam.url = url;
        tmpParam.numberStr = numberStr;

        EquipUtil.GetDesp(name, OnGetDespCallBack2, tmpParam);
    }

	void OnGetDespCallBack(InterItemDef itemDef , object param)
	{
		string numberStr = (string)param; 
		// The icon path is built from the converted icon ID, in the form data/i/<converted
		// id>.png.
		string	url		=	"data/i/" + ToolsID2String.tran(itemDef.mIconID) + ".png";

		SetData(url, itemDef.mName, numberStr, itemDef.mTypeID);
	}

    void OnGetDespCallBack2(InterItemDef itemDef, object param)
    {
        param2 tmpParam = (param as param2?).Value;

        SetData(tmpParam.url, itemDef.mName, tmpParam.numberStr, itemDef.mTypeID);
    }

	#region 贴图处理
	void SetData(string url , string name , string num="1", int typeID = 0)
	{
		// A slot cleared by setEmpty becomes live again here, re-showing the count and restarting
		// the per-frame updates.
		if(isEmpty)
		{
			isEmpty = false;
			NumLab.gameObject.SetActive(true);
		}

		//去掉换行符
		name = Regex.Replace(name, @"\n", string.Empty);
		name = Regex.Replace(name, @"\r", string.Empty);
		name = Regex.Replace(name, @"\t", string.Empty);

		mName = name;
        mTypeID = typeID;

		mUrl = url;

		if(mEffectSP != null)
			mEffectSP.gameObject.SetActive(false);

		if( Img != null && mLoading!=null)
		{
			mLoading.SetActive(true);
	        Global.netload.LoadData(url, LoadTextureDone);
		}

		SetNumber(num);
		int	quality	=	0;
		bool	isEffect	=	false;
			// Quality comes from the first description whose name equals the cleaned name; with no
			// match it stays 0. The table is locked here, as DropDownSubMenu also locks it while
			// reading.
			lock( Global.mInterClient.mItemDesp2 )
			{
		foreach( InterItemDef pItemTmp in Global.mInterClient.mItemDesp2.Values )
		{
					if( pItemTmp.mName == name )
					{
						quality		=	pItemTmp.mQuality;
				        break;
					}
				}
			}

		EffectColor	=	EquipUtil.GetEffectColor( quality );
		// An empty colour string means this quality has no effect frame, so the frame sprite is
		// cleared below.
		if( !EffectColor.Equals( string.Empty ) )
		{
			isEffect	=	true;
		}

		if( ItemEffectTex != null)
		{
			if( isEffect )
			{
				ItemEffectTex.spriteName	=	EquipUtil.GetEffectColorName( quality );
			}
			else
			{
				ItemEffectTex.spriteName	=	string.Empty;
			}
		}
		if( mNameLabel != null )
		{
			mNameLabel.text	=	Global.GetNameColor( quality ) + mName + "[-]";
		}

	} //  end private void SetData(string url , string num="1")

private void SetNumber(string numberStr)
{
	if(NumLab == null)
		return;

	// A count of "0" hides the badge text entirely.
	if(numberStr.Equals("0"))
	{
		NumLab.text = string.Empty;
		return;
	}

	NumLab.text = numberStr;
	int num = 0;
	// Unparseable text leaves num at 0, so the label shows "0". Large counts are truncated: 250000
	// shows 25w, 123456789 shows 1e, and 19999 shows 1w.
	int.TryParse(numberStr, out num);
	if(num >= 100000000)
	{
		NumLab.text = (num / 100000000) +  "e";
	}
	else if(num >= 10000)
	{
		NumLab.text = (num / 10000) + "w";
	}
	else
	{
		NumLab.text = num+"";
	}
}
#endregion

#region 查看物品
void ShowItemTips()
{
	// Empty slots do not open a tip.
	if(isEmpty)
		return;

	ItemTipPanel.Instance.Init(null, mTypeID, mName);
	if(XuanZhong != null)
	{
		// The highlight is shown and registered as the tip panel's target object.
		ItemTipPanel.Instance.mTargetTip = XuanZhong.gameObject;
		XuanZhong.gameObject.SetActive(true);
	}

} // end void ShowItemTips()
#endregion

void LoadTextureDone(object retValue, object param)
{
    if(Img!=null)
    {
		byte[]  texData	= (byte[])retValue;
		// The spinner is hidden only when the texture decodes. On null data the URL is logged and
		// the spinner keeps turning.
		if (texData != null)
		{
			Texture2D tex = Global.byte2texture(texData);
			if (tex != null)
			{
				Img.mainTexture = tex;
				if(mLoading != null)
					mLoading.SetActive(false);
			}
		}
		else
		{
			Global.AFDebug(mUrl);
		}
    }
    else
    {
        Debug.LogWarning("img is null!");
    }

} // end void LoadTextureDone(object retValue, object param)

	void OnDisable()
	{
		// Drops the texture when disabled, only if the inspector flag is set; the next SetData
		// loads it again.
		if(DisableClearTexture)
		{
			Img.mainTexture = null;
		}
	}
}
