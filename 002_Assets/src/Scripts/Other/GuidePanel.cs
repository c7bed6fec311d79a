/*
 * Draws one guide overlay: a highlight frame sized to a target, an arrow on one side that bobs
 * back and forth, a tip label and an optional collider on the background. ShowGuide sets all of
 * this up and activates the object. Update keeps the frame over a tracked Transform, GuideClick
 * forwards a click to a stored target through SendMessage, and CloseGuide clears that callback and
 * hides the panel. Awake must run before ShowGuide, because it caches the panel and colliders that
 * ShowGuide uses.
 */
using UnityEngine;

public class GuidePanel : MonoBehaviour
{
	public UISprite BG;

	public UISprite SelectFrame;

	public UISprite SelectFrameAni;

	/// <summary>
	/// Transform of SelectFrame; ShowGuide moves it to the target and scales it.
	/// </summary>
	private Transform SelectFrameObj;

	public Transform mAniTran;

	public Transform mArrowTranParent;

	public Transform mArrowTran;

	/// <summary>
	/// 0 places the arrow left of the frame, 1 above, 2 right and 3 below, as laid out by SetDir.
	/// StartArrowAnim reads it to choose the tween direction.
	/// </summary>
	public int mArrowDirect;

	private UIPanel SelfPanel;

	private BoxCollider BgBoxCollider;

	private BoxCollider SelectFrameBoxCollider;

	/// <summary>
	/// Receiver, method name and optional argument that GuideClick uses; CloseGuide clears all
	/// three.
	/// </summary>
	private GameObject mTarget;

	private string CallBackMethod = string.Empty;

	private object CallBackParam;

	/// <summary>
	/// Followed by Update every frame. It stays null for the Vector3 overload, so the frame does
	/// not move.
	/// </summary>
	private Transform TargetPositionTf;

	public UILabel mTipLabel;

	public AnimationCurve animationCurve;

	private int GuideID;

	/// <summary>
	/// Local offset added again after each snap in Update.
	/// </summary>
	private float mlocaOffsetlx;

	private float mlocaOffsetly;

	/// <summary>
	/// BG and SelectFrame are expected to carry BoxColliders. BgBoxCollider is used without a null
	/// check; SelectFrameBoxCollider is checked.
	/// </summary>
	private void Awake()
	{
		SelfPanel = GetComponent<UIPanel>();
		BgBoxCollider = BG.GetComponent<BoxCollider>();
		SelectFrameObj = SelectFrame.gameObject.transform;
		SelectFrameBoxCollider = SelectFrame.GetComponent<BoxCollider>();
	}

	/// <summary>
	/// The world position is reset from the target before the offset is added, so the offset does
	/// not build up over frames. A moving target carries the frame with it, still offset by
	/// mlocaOffsetlx and mlocaOffsetly.
	/// </summary>
	private void Update()
	{
		if (TargetPositionTf != null)
		{
			SelectFrameObj.position = TargetPositionTf.position;
			SelectFrameObj.localPosition = new Vector3(SelectFrameObj.localPosition.x + mlocaOffsetlx, SelectFrameObj.localPosition.y + mlocaOffsetly, SelectFrameObj.localPosition.z);
		}
	}

	/// <summary>
	/// Sets up and activates the panel, and sets TargetPositionTf so Update keeps following
	/// parentPosition. The frame is scaled by uiFactor times the camera's orthographic size. The
	/// depth is one above the value from ChangeCurWindowPanel. showFrame only swaps the animated
	/// sprite for a transparent one, and spiritname is not read.
	/// </summary>
	public void ShowGuide(int guideID, Transform parentPosition, string spiritname, int width, int height, int arrowdirect, GameObject target = null, string method = "", object param = null, string tip = "", int locaOffsetlx = 0, int locaOffsetly = 0, bool needCollider = false, bool showFrame = true)
	{
		TargetPositionTf = null;
		GuideID = guideID;
		SelectFrameObj.position = parentPosition.position;
		TargetPositionTf = parentPosition;
		mlocaOffsetlx = locaOffsetlx;
		mlocaOffsetly = locaOffsetly;
		SelectFrameObj.localPosition = new Vector3(SelectFrameObj.localPosition.x + (float)locaOffsetlx, SelectFrameObj.localPosition.y + (float)locaOffsetly, SelectFrameObj.localPosition.z);
		TransformUtil.SetScale(SelectFrameObj, Global.uiFactor * UICamera.mainCamera.orthographicSize);
		mTarget = target;
		CallBackMethod = method;
		CallBackParam = param;
		mArrowDirect = arrowdirect;
		mTipLabel.text = tip;
		SelectFrame.width = width;
		SelectFrame.height = height;
		SelectFrameAni.width = width;
		SelectFrameAni.height = height;
		BgBoxCollider.enabled = needCollider;
		SetDir(arrowdirect, width, height);
		int depth = AfWindowMgr.Instance.ChangeCurWindowPanel(base.gameObject) + 1;
		SetDepth(depth, 0);
		if (showFrame)
		{
			SelectFrameAni.spriteName = "kuang";
		}
		else
		{
			SelectFrameAni.spriteName = "transparency";
		}
		base.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Same setup at a fixed world point. TargetPositionTf stays null, so Update leaves the frame
	/// where it was placed.
	/// </summary>
	public void ShowGuide(int guideID, Vector3 parentPosition, string spiritname, int width, int height, int arrowdirect, GameObject target = null, string method = "", object param = null, string tip = "", int locaOffsetlx = 0, int locaOffsetly = 0, bool needCollider = false, bool showFrame = true)
	{
		TargetPositionTf = null;
		GuideID = guideID;
		SelectFrameObj.position = parentPosition;
		mlocaOffsetlx = locaOffsetlx;
		mlocaOffsetly = locaOffsetly;
		SelectFrameObj.localPosition = new Vector3(SelectFrameObj.localPosition.x + (float)locaOffsetlx, SelectFrameObj.localPosition.y + (float)locaOffsetly, SelectFrameObj.localPosition.z);
		TransformUtil.SetScale(SelectFrameObj, Global.uiFactor * UICamera.mainCamera.orthographicSize);
		mTarget = target;
		CallBackMethod = method;
		CallBackParam = param;
		mArrowDirect = arrowdirect;
		mTipLabel.text = tip;
		SelectFrame.width = width;
		SelectFrame.height = height;
		SelectFrameAni.width = width;
		SelectFrameAni.height = height;
		BgBoxCollider.enabled = needCollider;
		SetDir(arrowdirect, width, height);
		int depth = AfWindowMgr.Instance.ChangeCurWindowPanel(base.gameObject) + 1;
		SetDepth(depth, 0);
		if (showFrame)
		{
			SelectFrameAni.spriteName = "kuang";
		}
		else
		{
			SelectFrameAni.spriteName = "transparency";
		}
		base.gameObject.SetActive(value: true);
	}

	/// <summary>
	/// Both values go straight to the UIPanel. ShowGuide passes sortingOrder 0, which overrides the
	/// default of 1.
	/// </summary>
	public void SetDepth(int depth = 999, int sortingOrder = 1)
	{
		SelfPanel.depth = depth;
		SelfPanel.sortingOrder = sortingOrder;
	}

	/// <summary>
	/// Places the arrow outside the frame. With width 200 and dir 0, its parent sits at x = -(100 +
	/// 120) = -220 and the arrow is turned to point right. width / 2 and height / 2 are integer
	/// divisions, so odd sizes lose half a unit. Other dir values leave the arrow transforms
	/// unchanged. The frame collider is then resized to the frame and the tween restarts.
	/// </summary>
	private void SetDir(int dir, int width, int height)
	{
		switch (dir)
		{
		case 0:
			mArrowTran.localPosition = new Vector3(90f, 0f, 0f);
			mArrowTran.localEulerAngles = new Vector3(0f, 0f, 90f);
			mArrowTranParent.localEulerAngles = Vector3.zero;
			mArrowTranParent.localPosition = new Vector3(-(width / 2 + 120), 0f, 0f);
			break;
		case 1:
			mArrowTran.localPosition = new Vector3(0f, -40f, 0f);
			mArrowTran.localEulerAngles = new Vector3(0f, 0f, 0f);
			mArrowTranParent.localEulerAngles = Vector3.zero;
			mArrowTranParent.localPosition = new Vector3(0f, height / 2 + 60, 0f);
			break;
		case 2:
			mArrowTran.localPosition = new Vector3(-90f, 0f, 0f);
			mArrowTran.localEulerAngles = new Vector3(0f, 0f, -90f);
			mArrowTranParent.localEulerAngles = Vector3.zero;
			mArrowTranParent.localPosition = new Vector3(width / 2 + 120, 0f, 0f);
			break;
		case 3:
			mArrowTran.localPosition = new Vector3(0f, 40f, 0f);
			mArrowTran.localEulerAngles = new Vector3(0f, 0f, 180f);
			mArrowTranParent.localEulerAngles = Vector3.zero;
			mArrowTranParent.localPosition = new Vector3(0f, -(height / 2 + 60), 0f);
			break;
		}
		if (SelectFrameBoxCollider != null)
		{
			SelectFrameBoxCollider.size = new Vector3(SelectFrame.width, SelectFrame.height, 0f);
		}
		StartArrowAnim();
	}

	/// <summary>
	/// Clears the callback, so a later click on the hidden panel cannot call it.
	/// </summary>
	public void CloseGuide()
	{
		mTarget = null;
		CallBackMethod = string.Empty;
		CallBackParam = null;
		base.gameObject.SetActive(value: false);
	}

	/// <summary>
	/// Does nothing unless both a target and a method name are set. DontRequireReceiver means a
	/// missing method is ignored without error, and the argument is passed only when it is not
	/// null.
	/// </summary>
	public void GuideClick()
	{
		if (!(mTarget != null) || string.IsNullOrEmpty(CallBackMethod))
		{
			return;
		}
		Debug.Log(mTarget.name + " > " + CallBackMethod);
		if (CallBackParam != null)
		{
			mTarget.SendMessage(CallBackMethod, CallBackParam, SendMessageOptions.DontRequireReceiver);
			return;
		}
		mTarget.SendMessage(CallBackMethod, SendMessageOptions.DontRequireReceiver);
	}

	public void BG_Click()
	{
	}

	/// <summary>
	/// Moves the arrow parent 30 units horizontally or 40 vertically away from the frame and back,
	/// using animationCurve and a 0.02 second delay. For a direction outside 0 to 3 both ends stay
	/// at zero, so the arrow is tweened to the origin and does not bob.
	/// </summary>
	private void StartArrowAnim()
	{
		Vector3 value = Vector3.zero;
		Vector3 to = Vector3.zero;
		switch (mArrowDirect)
		{
		case 0:
			value = mArrowTranParent.localPosition;
			to = new Vector3(mArrowTranParent.localPosition.x - 30f, mArrowTranParent.localPosition.y, mArrowTranParent.localPosition.z);
			break;
		case 1:
			value = mArrowTranParent.localPosition;
			to = new Vector3(mArrowTranParent.localPosition.x, mArrowTranParent.localPosition.y + 40f, mArrowTranParent.localPosition.z);
			break;
		case 2:
			value = mArrowTranParent.localPosition;
			to = new Vector3(mArrowTranParent.localPosition.x + 30f, mArrowTranParent.localPosition.y, mArrowTranParent.localPosition.z);
			break;
		case 3:
			value = mArrowTranParent.localPosition;
			to = new Vector3(mArrowTranParent.localPosition.x, mArrowTranParent.localPosition.y - 40f, mArrowTranParent.localPosition.z);
			break;
		}
		TweenPosition tweenPosition = TweenPosition.Begin(mArrowTranParent.gameObject, 0.6f, value);
		tweenPosition.from = value;
		tweenPosition.to = to;
		tweenPosition.delay = 0.02f;
		tweenPosition.animationCurve = animationCurve;
		tweenPosition.style = UITweener.Style.PingPong;
	}

	public void PlaySound()
	{
		Global.OpenCloseSound();
	}
}
