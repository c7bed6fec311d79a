/*
 * Shows one mount in the appearance list and keeps its status markers current. Init stores the
 * shop good and owning panel, loads the mount texture, places it and calls Refresh. Refresh runs
 * again whenever message 16374 arrives, and it reads good, so it relies on Init having run first.
 * The equipped marker, the activation sprite and the extra badge are all recomputed from the main
 * character's mount system on each refresh. Clicks are forwarded to the panel, which drives the
 * highlight through SetLightActive.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class MountAppearanceItem : MonoBehaviour {
	
	public  Shader shader;
	public  Shader grayShader;
	
	public  UITexture textureMount;
	public  UISprite spriteActivated;
	public  UIDragScrollView dragView;
	public  GameObject yellowLight;
	public  GameObject equiping;
	public  GameObject huangchengzhuanshu;
	
	private MountAppearancePanel panel;
	private MountShopGood good;
	
	/// <summary>
	/// Per-resource layout for the mount texture: a local offset (z forced to 0) and a uniform
	/// scale.
	/// </summary>
	private class ItemParam {
		public Vector3 position;
		public float scale;

		public ItemParam(Vector2 position, float scale) {
			this.position = new Vector3(position.x, position.y, 0);
			this.scale = scale;
		}
	}
	
	/// <summary>
	/// Keyed by the mount's resource id, not by the shop good's id. Resource ids that are absent
	/// get no layout adjustment at all.
	/// </summary>
	private Dictionary<int, ItemParam> itemParamDic;

	/// <summary>
	/// The table is filled when the component is created, so it is ready before Init calls
	/// SetTexture. Example: resource 5 puts the texture at (0, -2, 0) with scale 0.9.
	/// </summary>
	public MountAppearanceItem() {
		itemParamDic = new Dictionary<int, ItemParam>();
		itemParamDic.Add(1, new ItemParam(new Vector2(8.3f, -4.6f), 0.85f));
		itemParamDic.Add(2, new ItemParam(new Vector2(0.4f, 1.5f), 0.9f));
		itemParamDic.Add(3, new ItemParam(new Vector2(1.9f, -8.5f), 0.8f));
		itemParamDic.Add(4, new ItemParam(new Vector2(-1.4f, -16.3f), 0.77f));
		itemParamDic.Add(5, new ItemParam(new Vector2(0, -2), 0.9f));
		itemParamDic.Add(6, new ItemParam(new Vector2(-5.2f, 7.2f), 0.8f));
		itemParamDic.Add(7, new ItemParam(new Vector2(-2.9f, -5.1f), 0.75f));
		itemParamDic.Add(8, new ItemParam(new Vector2(-8, 5.9f), 0.8f));
		itemParamDic.Add(9, new ItemParam(new Vector2(0.3f, 2.1f), 0.75f));
		itemParamDic.Add(10, new ItemParam(new Vector2(2.3f, 4.7f), 0.85f));
		itemParamDic.Add(20, new ItemParam(new Vector2(-6, 3), 0.75f));
	}
	
	void Awake() {		
		// Subscribed for the component's whole lifetime; OnDestroy removes the same handler so the
		// dispatcher holds no reference to a destroyed item.
		MsgDispatch.AddListener(16374, OnNotifyActivatedMount);
	}
	
	void OnDestroy() {
		MsgDispatch.RemoveListener(16374, OnNotifyActivatedMount);
	}
	
	void Start () {
	}
	
	private void OnNotifyActivatedMount(object param) {
		Refresh();
	}
	
	public void Init(MountShopGood good, MountAppearancePanel panel) {
		this.good = good;
		this.panel = panel;
		
		// The lookup throws if the good's mount definition id is not in the client's mount table.
		InterMountDef mount = Global.mInterClient.mMountDesp[good.mMountDefID];
		
		Texture2D texture2D = MountUtil.LoadMountTexture(mount.mResource_id);
		SetTexture(texture2D);
		// Clears the selection highlight, since a freshly bound item starts unselected.
		yellowLight.SetActive(false);
		Refresh();
	}
	
	/// <summary>
	/// After the texture is assigned, the mount definition is looked up again to apply the
	/// per-resource position and scale.
	/// </summary>
	private void SetTexture(Texture2D texture2D) {
		textureMount.mainTexture = texture2D;
		
	    InterMountDef mount = Global.mInterClient.mMountDesp[good.mMountDefID];
		InitItemParam(mount.mResource_id);
	}
	
	/// <summary>
	/// Load callback. A null byte array or a failed decode leaves the current texture and markers
	/// untouched.
	/// </summary>
	private void LoadPicDown(object retValue, object param)
	{
	    byte[] datas = (byte[])retValue;
	    if (null != datas)
	    {
	        Texture2D texture = Global.byte2texture(datas);
	        if (null != texture) 
	        {
                SetTexture(texture);
				yellowLight.SetActive(false);
				Refresh();
	        }
	    }
	}
	
	public MountShopGood GetGood() {
		return good;
	}
	
	private void Refresh() {
		// The item counts as equipped only when its mount definition id equals the character's
		// activated mount.
		bool equipingMount = (Global.mInterClient.mMainCharacter.mMountSystem.mActivatedMount == good.mMountDefID);
		equiping.SetActive(equipingMount);
		
		ShowJiHuo();
		// Goods whose need type is 10 show the extra badge.
		huangchengzhuanshu.SetActive(good.mNeedType == 10);
	}
	
	/// <summary>
	/// Chooses among three sprites. Owned mounts always win. A type-10 good that is not yet owned
	/// gets the second sprite only while the character is in the king guild and no king war is
	/// running. Every other case gets the third sprite.
	/// </summary>
	private void ShowJiHuo() {
		bool isOwn = Global.mInterClient.mMainCharacter.IsMountActivated(good.mMountDefID);
		
		if(isOwn) {
			spriteActivated.spriteName = "yijihuo";
		}else if(good.mNeedType == 10 && MountUtil.IsMainCharacterInKingGuild() && !MountUtil.IsInKingWar()) {
			spriteActivated.spriteName = "kejihuo";
		}else {
			spriteActivated.spriteName = "weijihuo";
		}
	}
	
	public void SetScrollView(UIScrollView scrollView) {
		dragView.scrollView = scrollView;
	}
	
	public void SetLightActive(bool active) {
		yellowLight.SetActive(active);
	}
	
	private void InitItemParam(int ID)
	{
		if (!itemParamDic.ContainsKey(ID))
		{
			return;
		}
		ItemParam param = itemParamDic[ID];
		
		// Resets the widget to the texture's native size before scaling, so the scale applies to
		// pixel size and not to any earlier size.
		textureMount.MakePixelPerfect();

		textureMount.transform.localPosition = param.position;
		TransformUtil.SetScale(textureMount.transform, param.scale);
	}
	
	public void OnItemClick() {
		panel.ClickItem(this);
	}
}
