/*
 * Lists one shop's goods. Start requests shop 1, and while the component is enabled it listens for
 * message 16406. A talk-1 reply for window 10006 is deserialized and passed to InitBuy, which
 * hides the loading spinner, creates one BagPortableShopItem row per entry under the grid and
 * schedules StartGuide. The first row is kept for the guide, which points at its buy button.
 * PortableShopBuy_Guide buys that row, and CloseGuide runs on disable or after the guided
 * purchase.
 */
using System;
using UnityEngine;
using InterMsg;
using System.Collections.Generic;
using ZalvaNo;


public class BagPortableShop : MonoBehaviour {
	
	public GameObject Res_BuyItem;
	public UIGrid Grid;
	public GameObject mLoadingPanel;
	public Shader Res_ItemShader;
	
	private uint mShopID;
	private bool mInitFlag;
	private float mLoadingTime = 0;
	public Transform mLoadingRound;
	
	bool hasGuide = false;
	BagPortableShopItem BagPortableShopItemGuide;
	
	string ImageFormat = ".png";
	List<GameObject> cacheList = new List<GameObject>();
	
	void Start()
	{
		Global.RequestShopItem(1);
	}
	
	void OnEnable()
	{
		ZalvaNo.MsgDispatch.AddListener(16406, CommonLuaMsg);
	}
	void OnDisable()
	{
		ZalvaNo.MsgDispatch.RemoveListener(16406, CommonLuaMsg);
		CloseGuide();
	}
	
	void CommonLuaMsg(object param)
	{
		Dictionary<object, object> dic = param as Dictionary<object, object>;
		int window = (int)dic["windowid"];
		int talkid = (int)dic["talkid"];
		System.IO.Stream stream = (System.IO.Stream)dic["msg"];
		// Other windows and null streams are ignored. A deserialization error is logged by message
		// only and swallowed.
		if (window == 10006 && stream != null)
		{				
			try
			{
				switch (talkid)
				{
					case 1:
					{
						Shop.Msg_S_C_Shop_Send_Item msgItem = Global.ProtoDeserialize<Shop.Msg_S_C_Shop_Send_Item>(stream);
						
						//解析发送过来的商品数据
						InitBuy(msgItem);
						break;
					}
				}
			}
			catch (Exception e)
			{
				Debug.LogError(e.Message);
			}
		}
	}
	
	void Update()
	{
		if (this.mLoadingPanel.activeSelf)
		{
			// Dividing by timeScale counts real time, so a slowed game does not slow the spinner;
			// at a timeScale of 0.5 each frame adds twice deltaTime.
			this.mLoadingTime += Time.deltaTime / Time.timeScale;
			if (this.mLoadingTime >= 0.01f)
			{
				this.mLoadingTime = 0f;
				this.mLoadingRound.transform.Rotate(new Vector3(0, 0, -8f));
			}
		}
	}
	
	//根据服务器发的数据生成商品列表
	public void InitBuy(Shop.Msg_S_C_Shop_Send_Item shopInfo)
	{
		this.mLoadingPanel.SetActive(false);
		// Rows are appended; earlier children of the grid are not removed, so a repeated reply
		// adds more rows.
		for (int i = 0; i < shopInfo.itemList.Count; i++)
		{
			GameObject go = UnityEngine.Object.Instantiate<GameObject>(this.Res_BuyItem);
			go.transform.parent = Grid.transform;
			go.transform.localScale = Vector3.one;
			go.transform.localPosition = Vector3.zero;
			go.gameObject.SetActive(true);
			var portShopItem = go.GetComponent<BagPortableShopItem>();
			portShopItem.Init(shopInfo.itemList[i] , this);
			
			if(i == 0)
				BagPortableShopItemGuide = portShopItem;
		}
		
		// UIGrid lays out its children on its next update.
		Grid.repositionNow = true;
		
		// The delay means StartGuide reads the buy button position after the grid has been asked
		// to reposition.
		Invoke("StartGuide" , 0.1f);
	}
	
	public void ItemTip(int itemType , GameObject shine)
	{
		ItemTipPanel.Instance.Init(null , itemType , "" , true);
	}
	
	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
	
	#region 向导
	/// <summary>
	/// Does nothing once guides are finished. Otherwise it shows the guide only when the guide is
	/// triggered and its next step is 2, and it names PortableShopBuy_Guide on this object as the
	/// callback.
	/// </summary>
	void StartGuide()
	{
		if (GuideManager.GuideEnd)
			return;
		int guideID = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType , GuideManager.GuideIdentify.Task751);
		int nextID = 0;
		if (GuideManager.Instance().IsTriggerGuideID(guideID , ref nextID))
		{
			if (nextID == 2)
			{
				hasGuide = true;
				GuideManager.Instance().ShowGuide(guideID, BagPortableShopItemGuide.BuyButton.position, "", 140, 60, 2, gameObject
				                                  ,"PortableShopBuy_Guide", null, "", 0, 0);
			}
			else
			{
				hasGuide = false;
			}
			
		}
		else
		{
			BagPortableShopItemGuide = null;
			hasGuide = false;
		}

	}
	/// <summary>
	/// Called by name when the guide is clicked: it buys the first row once and then closes the
	/// guide.
	/// </summary>
	void PortableShopBuy_Guide()
	{
		BagPortableShopItemGuide.Buy();
		CloseGuide();
		BagPortableShopItemGuide = null;
	}
	void CloseGuide()
	{
		// Only a guide that StartGuide actually showed gets closed.
		if (!hasGuide)
			return;
		
		if (BagPortableShopItemGuide != null)
		{
			int guideID = GuideManager.Instance().GetGuideID(GuideManager.GuideType.IntType , GuideManager.GuideIdentify.Task751);
			GuideManager.Instance().CloseGuide(guideID, true);
		}
	}
	#endregion
}
