/*
 * An intro screen that fills in the character name, a fixed story text and a hint, and blocks
 * touches behind it. StartGame starts a fade-out, and once alpha reaches zero Update sends
 * UI_WINDOW_CLOSE.
 */
using UnityEngine;
using ZalvaNo;

public class NewPlayerTips : MonoBehaviour {
    public UILabel mNameLabel;
    public UILabel mDesp;
    public UILabel mTips;
    public UITexture mLogo;
    public BoxCollider mBgBoxCollider;
    public Transform mContent;
    private float mTime = 0f;
    private int ShinePicState = 0;

    private bool mIsQuit;
    private UIPanel mUiPanel;

	// Use this for initialization
    void Awake()
    {
        mUiPanel = GetComponent<UIPanel>();
        // Four times the screen size in each direction, so no touch reaches anything behind the
        // screen.
        mBgBoxCollider.size = new Vector3(Screen.width * 4, Screen.height * 4, 1);
        mNameLabel.text = Global.mInterClient.mMainCharacter.mName;
        mDesp.text = "在生灵的哀嚎中，妖皇蚩尤觉醒所带来的恐惧降临了" +
         "\n无双城。英雄时代已来临，去创出你的传奇吧！";
        mTips.text = "点击按钮 - 开始游戏\n";
    }
    void Start()
    {
        mLogo.MakePixelPerfect();
        mLogo.transform.localScale = new Vector3(0.65f, 0.65f, 1);
        mLogo.transform.localPosition = new Vector3(169f,203f,0);
    }
	// Update is called once per frame
    void Update()
    {
        if (mIsQuit)
        {
            if (mUiPanel != null)
            {
                // Alpha falls by frame time, so a fully visible panel fades out in about one
                // second.
                mUiPanel.alpha -= Time.deltaTime;
                if (mUiPanel.alpha <= 0)
                {
                    mUiPanel.alpha = 0;
                    // Clearing the flag makes the close message go out only once.
                    mIsQuit = false;
                    MsgDispatch.SendMsg((int)UI_MSG.UI_WINDOW_CLOSE, null);
                }

            }
        }
    }

    public void StartGame()
    {
        mIsQuit = true;
    }
}
