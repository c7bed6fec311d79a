using UnityEngine;

/// <summary>
/// The guide frame of the older panels: it stands over a target with an arrow and a tip, and a click on it
/// calls the method the panel named. Instance is null until the guide's prefab is up.
/// </summary>
public class GuideTip : MonoBehaviour
{
    public static GuideTip Instance;

    /// <summary>Where the arrow points from (GuidePanel's directions, 0 to 3; ROTATE_180 turns it over).</summary>
    public class GuideLayout
    {
        public const int LEFT = 0;
        public const int UP = 1;
        public const int RIGHT = 2;
        public const int DOWN = 3;
        public const int ROTATE_180 = 4;
    }

    public UISprite SelectFrame;
    public UILabel mTipLabel;
    public UIPanel SelfPanel;
    public BoxCollider BgBoxCollider;
    public int mArrowDirect;

    private Transform mTargetTf;
    private GameObject mTarget;
    private string CallBackMethod = string.Empty;
    private object CallBackParam;

    void Awake()
    {
        Instance = this;
    }

    void OnDestroy()
    {
        if (Instance == this)
        {
            Instance = null;
        }
    }

    void Update()
    {
        if (mTargetTf != null && SelectFrame != null)
        {
            SelectFrame.transform.position = mTargetTf.position;
        }
    }

    public void ShowGuide(Transform target, string frameName, int width, int height, int arrowDirect, GameObject receiver, string method, object param, string tip, int depth = 99, int sortingOrder = 0, bool needCollider = true)
    {
        mTargetTf = target;
        mTarget = receiver;
        CallBackMethod = method;
        CallBackParam = param;
        mArrowDirect = arrowDirect;
        if (mTipLabel != null)
        {
            mTipLabel.text = tip;
        }
        if (SelectFrame != null)
        {
            SelectFrame.spriteName = frameName;
            SelectFrame.width = width;
            SelectFrame.height = height;
        }
        if (BgBoxCollider != null)
        {
            BgBoxCollider.enabled = needCollider;
        }
        if (SelfPanel != null)
        {
            SelfPanel.depth = depth;
            SelfPanel.sortingOrder = sortingOrder;
        }
        gameObject.SetActive(true);
    }

    /// <summary>Takes the frame down; guideOver says the step is done rather than left.</summary>
    public void CloseGuide(bool guideOver = false)
    {
        mTargetTf = null;
        mTarget = null;
        CallBackMethod = string.Empty;
        CallBackParam = null;
        gameObject.SetActive(false);
    }

    public void GuideClick()
    {
        if (mTarget == null || string.IsNullOrEmpty(CallBackMethod))
        {
            return;
        }
        if (CallBackParam != null)
        {
            mTarget.SendMessage(CallBackMethod, CallBackParam, SendMessageOptions.DontRequireReceiver);
            return;
        }
        mTarget.SendMessage(CallBackMethod, SendMessageOptions.DontRequireReceiver);
    }
}
