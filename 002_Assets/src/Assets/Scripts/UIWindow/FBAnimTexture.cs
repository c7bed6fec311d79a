/*
 * Animates the UITexture on its own GameObject once StartAnim has fetched it and set IsStart.
 * AnimType 1 rotates the texture half a degree each frame. Other types swap frames from AllTexture
 * every FreshTime seconds, then loop, clear the texture or hold the last frame. Setting RePlay
 * restarts a non-looping sequence on the next Update, and SetScale gives each type its starting
 * size.
 */
using UnityEngine;
using System.Collections.Generic;

public class FBAnimTexture : MonoBehaviour
{
	public FBStatistics mFBStatistics;
	public int AnimType;
	public bool Loop;
	public bool EndHide;
	public bool RePlay;
	public List<Texture> AllTexture = new List<Texture> ();

	public int CurIndex = -1;
	public float FreshTime = 0.1F;

	private bool IsStart = false;
	private UITexture mTexture;
	private float mTime = 0;

	private void Update ()
	{
		if (Loop) {
			EndHide = false;	//不是一次的动画，无法隐藏
		}
		if (mTexture != null && IsStart) {
			if (AnimType == 1) {
				if (mFBStatistics.AnimCount > 0) {
					mFBStatistics.AnimCount--;
				}
				mTexture.transform.Rotate (new Vector3 (0, 0, -0.5f));
			} else {//组CG动画
				mTime += Time.deltaTime;
				if (mTime > FreshTime) {
					mTime = 0;
					CurIndex++;
					// With three textures, index 3 passes the end: looping returns to 0, EndHide
					// clears the texture and stops, and otherwise frame 2 stays shown.
					if (CurIndex > AllTexture.Count - 1) {					//动画播放完
						if (Loop) {//循环播放
							CurIndex = 0;
						} else {
							if (EndHide) {
								IsStart = false;
								CurIndex = -1;
								mTexture.mainTexture = null;
								return;
							} else {//不循环，不隐藏，保持最终动画
								CurIndex = AllTexture.Count - 1;
							}
						}
					}
					if (AllTexture [CurIndex] != null) {
						mTexture.mainTexture = AllTexture [CurIndex];
						mTexture.MakePixelPerfect ();
					}
					// Type 2 gets its scale only in StartAnim, so its shrink tween runs once
					// instead of restarting on every frame change.
					if (AnimType != 2) {
						SetScale ();
					}
				}
			}
		}
		if (RePlay) {
			RePlay = false;
			if (!Loop) {
				IsStart = false;
				StartAnim (); //重新播放一次
			}
		}
	}

	/// <summary>
	/// 播放
	/// </summary>
	public void StartAnim ()
	{
		mTexture = GetComponent<UITexture> ();
		CurIndex = 0;
		if (AllTexture.Count > 0 && AllTexture [CurIndex] != null) {
			mTexture.mainTexture = AllTexture [CurIndex];
			mTexture.MakePixelPerfect ();
		}
		SetScale ();
		IsStart = true;
	}

	/// <summary>
	/// 设置显示效果
	/// </summary>
	private void SetScale ()
	{
		switch (AnimType) {
		case 1:
			mTexture.transform.localScale = new Vector3 (1.5f, 1.5f, 1);
			break;
		case 2:
			mTexture.transform.localScale = new Vector3 (2.5f, 2.5f, 1);
			iTween.ScaleTo (mTexture.gameObject, iTween.Hash ("scale", Vector3.one, "time", 0.3f, "easeType", iTween.EaseType.easeOutBack, "islocal", true));
			break;
		case 3:
			mTexture.transform.localScale = new Vector3 (1.25f, 1.25f, 1);
			break;
		}
	}
}
