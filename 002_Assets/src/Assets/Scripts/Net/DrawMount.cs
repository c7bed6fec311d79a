/*
 * Plays a looping sprite animation on a given tk2dSprite. StartDraw stores the target sprite, url,
 * id and offset, and each Update advances a fixed-step clock that first reloads the animation and
 * then cycles its frames. A frame is drawn only once the loaded sprite collection is available; at
 * that point the loading object is hidden and the optional callback fires a single time.
 */
using System;
using UnityEngine;

public class DrawMount : MonoBehaviour
{
	private bool _loadMount;

	private bool _reLoadMount;

	private int _mountFrame = 1;

	private float _sp_time;

	private float _tick;

	private float _gap = 0.12f;

	private InterSource.DisplayAnim _mountAnim;

	private tk2dSpriteCollectionData _tk2dSpriteDefault;

	private InterSource.NetLoaderAnimation _mLoader;

	private tk2dSprite wing2D;

	private Vector3 scale = new Vector3(100f, 100f, 1f);

	private string _url;

	private int wingID;

	private Vector3 offset;

	private WingYDicLoader wingYDicLoader = new WingYDicLoader();

	private bool loadJsonOver;

	public GameObject mLoading;

	private Action<bool> LoadCallback;

	private void Update()
	{
		this.Draw();
	}

	private void Draw()
	{
		if (!this._loadMount || this._tk2dSpriteDefault == null)
		{
			return;
		}
		if (Time.timeScale > 0f)
		{
			// Dividing by timeScale keeps playback at real-time speed; for example, deltaTime 0.01
			// at timeScale 0.5 adds 0.02, and at timeScale 0 no time is added.
			this._sp_time += Time.deltaTime / Time.timeScale;
		}
		// Runs one step for every 0.12 s of accumulated time, so a long frame plays several steps
		// to catch up.
		while (this._tick < this._sp_time)
		{
			// The reload runs on the first step after StartDraw and shows the default sprite until
			// the loaded frames are ready.
			if (this._reLoadMount)
			{
				this.wing2D.SetSprite(this._tk2dSpriteDefault, "default");
				this._mountAnim = null;
				string url = this._url;
				this._reLoadMount = false;
				this._mountAnim = this._mLoader.LoadAnim(url, false, false);
				this.ScaleForWing();
				this.wing2D.transform.localScale = this.scale;
			}
			if (this._mountAnim != null)
			{
				tk2dSpriteCollectionData gameObject = this._mountAnim.GetGameObject();
				if (gameObject != null)
				{
					this.mLoading.SetActive(false);
					this.wing2D.SetSprite(gameObject, this._mountFrame.ToString());
					this.wing2D.gameObject.transform.localPosition = new Vector3(this.offset.x, this.offset.y, this.offset.z);
					if (this.wingYDicLoader.wingYDic.ContainsKey(this.wingID))
					{
						TransformUtil.SetY(this.wing2D.transform, this.wingYDicLoader.wingYDic[this.wingID]);
					}
					// Cleared after the first call, so the callback runs only once per StartDraw.
					if (this.LoadCallback != null)
					{
						this.LoadCallback(true);
						this.LoadCallback = null;
					}
					// Frames cycle 1, 2, 3, 0 and advance only while the collection is loaded.
					this._mountFrame++;
					if (this._mountFrame > 3)
					{
						this._mountFrame = 0;
					}
				}
				gameObject = null;
			}
			this._tick += this._gap;
		}
	}

	private void ScaleForWing()
	{
		this.scale = new Vector3(100f, 100f, 1f);
	}

	public void SetLoadParam()
	{
		this._reLoadMount = true;
		this._loadMount = true;
	}

	public void AnimateLoadeinit()
	{
		this._mLoader = DisplayMap.mAnimLoader;
		this._tk2dSpriteDefault = DisplayMap.GameItem;
	}

	public void StartDraw(string url, tk2dSprite target, int id, Vector3 offset, Action<bool> loadCallback = null)
	{
		this.LoadCallback = loadCallback;
		this._url = url;
		this.wing2D = target;
		this.wingID = id;
		this.offset = offset;
		this.AnimateLoadeinit();
		this.SetLoadParam();
	}
}
