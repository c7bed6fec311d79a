/*
 * Shows a full-screen popup for a newly gained item, chosen by the string passed to AFUIInit: a
 * wing or mount drawn frame by frame from a loaded animation, or a bobbing medal. Init sets the
 * name sprite and image, closes any open dialog, begins a fade-in and starts a pulsing scale on
 * mTips. Update spins the loading icon, raises panel alpha and moves the medal. Instance holds the
 * live popup between Awake and OnDestroy, and a MSG_LOGIN message received while enabled destroys
 * it. DestroyTheEnd releases both animations, closes the window by name and notifies chat and the
 * mount effect.
 */
using UnityEngine;
using System.Collections;
using ZalvaNo;
using System.Collections.Generic;
using ZalvaNo.InterSource;

public class NewFunctionTipsSpecial : AFUI {

    public static NewFunctionTipsSpecial Instance;

    public UISprite mName;
    public tk2dSprite mMountSprite;
    public tk2dSprite mWing2D;
    public UISprite mMedal;
    public GameObject mTips;
    public BoxCollider mCollider;
    public Transform mLoading;
    public UISprite[] mWingSprites;
    private UIPanel mPanel;
    private bool isBeginToShow = false;
    private string mTargetName;
    private UIMsgReceive mUiMsgReceive;
    private NetLoaderAnimation mLoader;
    private DisplayAnim mAnim;
    private float mSp_time;
    private float mTick;
    /// <summary>
    /// How far the medal moves above and below its starting height.
    /// </summary>
    private const int SHAKE_OFFSET = 10;
    /// <summary>
    /// The per-frame medal movement; with a 10-unit offset each half swing takes 40 frames.
    /// </summary>
    private const float SHAKE_SPEED = 0.5f;
    private float mOldY;
    private bool isUp = false;
    private int mFrame = 1;
    /// <summary>
    /// The seconds per animation frame; about eight frames play each second.
    /// </summary>
    private float mGap = 0.12f;
    

    /// <summary>
    /// The parameter must be a string, because the cast throws for any other type.
    /// </summary>
    public override void AFUIInit(object param)
    {
        Init((string)param);
    }

    void OnEnable()
    {
        MsgDispatch.AddListener((int)MSG_RECV.MSG_LOGIN, OnMapEnter);

    }
    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)MSG_RECV.MSG_LOGIN, OnMapEnter);
    }
    /// <summary>
    /// Entering a map destroys the popup, so it never outlives the scene in which it was raised.
    /// </summary>
    void OnMapEnter(object param)
    {
        Destroy(this.gameObject);
    }


    void OnDestroy()
    {
        Instance = null;
        // Stopping the tween here ends the endless ping-pong scale started in Init before its
        // target object goes away.
        iTween.Stop(mTips);
    }

    void Awake()
    {
        Instance = this;
    }

    void Start()
    {
        mPanel = this.GetComponent<UIPanel>();
        // The panel starts fully transparent, and Update raises alpha by frame time once Init has
        // set isBeginToShow.
        mPanel.alpha = 0f;
        isUp = true;
    }

    public void Init(string _name)
    {
        mTargetName = _name;
        mLoader = DisplayMap.mAnimLoader;
        // Twice the screen size in each direction, so the collider covers the whole screen
        // wherever the popup sits.
        mCollider.size = new Vector3(Screen.width * 2, Screen.height * 2, 1);

        SetTargetName();  
        SetTargetImage();
        mUiMsgReceive = GameObject.Find("UI").GetComponent<UIMsgReceive>();
        if (mUiMsgReceive == null)
        {
            return;
        }
        // An open dialog of either kind is closed before the popup starts showing.
        if (mUiMsgReceive._dialogController.gameObject.activeSelf || mUiMsgReceive._NewDialogControllerSpecial.gameObject.activeSelf)
        {
            MsgDispatch.SendMsg((int)UI_MSG.UI_DIALOG_CLOSE, null);
        }
        isBeginToShow = true;
        // A linear ping-pong between the current scale and 1.1 over 0.5 seconds, which repeats
        // until stopped.
        iTween.ScaleTo(mTips, iTween.Hash("scale", new Vector3(1.1f, 1.1f, 1f), "time", 0.5f, "islocal", true, "EaseType", iTween.EaseType.linear,"LoopType",iTween.LoopType.pingPong));
    }


    /// <summary>
    /// 从特殊功能图标位置消失
    /// </summary>
   public void DestroyTheEnd()
   {
       // Both animation keys are released whichever item was shown; they match the keys loaded in
       // SetTargetImage.
       mLoader.DestroyedAnim("mount/" + 1);
       mLoader.DestroyedAnim("in/" + 310001);
       UIManager.GetInstance().Close("newfunctiontipsspecial");
       mUiMsgReceive._ChatMessage.GetNewFunctionItemMessage(mTargetName);
       DisplayEffectLaunchedMount.PlayMountEffect(Global.mInterClient.mMainCharacter.mID);
    }

    void Update()
    {
        if (mLoading.gameObject.activeSelf)
        {
            // Turns the loading icon 8 degrees each frame while it is visible.
            mLoading.Rotate(new Vector3(0, 0, -8));
        }
        
        // Alpha rises by frame time, so the fade-in takes about one second.
        if (isBeginToShow && mPanel.alpha < 1f)
        {
            mPanel.alpha += Time.deltaTime;
        }

        switch (mTargetName)
        { 
            case "勋章":
                Vector3 mvector3 = mMedal.gameObject.transform.localPosition;
                mvector3 = ChangePos(mvector3);
                mMedal.gameObject.transform.localPosition = mvector3;
                break;
        }
    }

    /// <summary>
    /// Bounces between mOldY plus and minus SHAKE_OFFSET, reversing direction once a limit is
    /// reached or passed.
    /// </summary>
    Vector3 ChangePos(Vector3 pos)
    {
        if (isUp)
        {
            pos.y+=SHAKE_SPEED;
            if (pos.y >= (mOldY + SHAKE_OFFSET))
            {
                isUp = false;
            }
        }
        else
        {
            pos.y -= SHAKE_SPEED;
            if (pos.y <= (mOldY - SHAKE_OFFSET))
            {
                isUp = true;
            }
        }

        return pos;
    }


    /// <summary>
    /// Only the three names handled here change the sprite, and any other name keeps the current
    /// one.
    /// </summary>
    void SetTargetName()
    {
        switch (mTargetName)
        {
            case "翅膀":
                mName.spriteName = "chibang";
                break;
            case "勋章":
                mName.spriteName = "xunzhang";
                break;
            case "坐骑":
                mName.spriteName = "zuoqi";
                break;
        }
        mName.MakePixelPerfect();
    }
    /// <summary>
    /// Wing and mount show the spinner until the first animation frame can be drawn.
    /// </summary>
    void SetTargetImage()
    {
        switch (mTargetName)
        {
            case "翅膀":
                mLoading.gameObject.SetActive(true);
                string str1 = "in/" + 310001;
                mAnim = mLoader.LoadAnim(str1,false,false);
                mWing2D.transform.localScale = new Vector3(120, 120, 1f);
                StartCoroutine(UpdateWing());
                break;
            case "勋章":
                mMedal.gameObject.SetActive(true);
                // The starting height is recorded here, and ChangePos bounces around it.
                mOldY = mMedal.gameObject.transform.localPosition.y;
                break;
            case "坐骑":
                mLoading.gameObject.SetActive(true);
                string str = "mount/" + 1;
                mAnim = mLoader.LoadAnim(str,false,false);
                mMountSprite.transform.localScale = new Vector3(120, 120, 1f);
                StartCoroutine(UpdateMount());
                break;
            
        }
    }
    

    /// <summary>
    /// Runs once per frame for as long as the object lives and is active.
    /// </summary>
    private IEnumerator UpdateMount()
    {

        while (true)
        {
            drawMount();
            yield return null;
        }
        

    }

    private IEnumerator UpdateWing()
    {

        while (true)
        {
            DrawWing();
            yield return null; 
        }


    } 
    private void DrawWing()
    {
        // Dividing by timeScale turns frame time back into real time, so the animation speed does
        // not change with the game's time scale.
        mSp_time += Time.deltaTime / Time.timeScale;
        // One frame advances for each mGap of time that has built up, so a slow frame catches up
        // on several. mTick grows even when no animation is loaded, so the loop always ends.
        while (mTick < mSp_time)
        {

            if (mAnim != null)
            {
                tk2dSpriteCollectionData tkcd = mAnim.GetGameObject();

                if (tkcd != null)
                {

                    // The first time the loaded collection is used, the spinner is hidden because
                    // loading is done.
                    if (mWing2D.Collection != tkcd)
                    {
                        mLoading.gameObject.SetActive(false);
                    }
                    mWing2D.SetSprite(tkcd, (mFrame).ToString());

                    mWing2D.gameObject.transform.localPosition = new Vector3(
                       55,-57, -0.002f);

                    // The frame starts at 1, runs to 3 and wraps to 0, so the sprite name cycles
                    // 1, 2, 3, 0.
                    mFrame++;
                    if (mFrame > 3)
                    {
                        mFrame = 0;
                    }
                }
                tkcd = null;
            }
            mTick += mGap;
             

           
        }
    }
    private void drawMount()
    {
        mSp_time += Time.deltaTime / Time.timeScale;
        while (mTick < mSp_time)
        {

            if (mAnim != null)
            {
                tk2dSpriteCollectionData tkcd = mAnim.GetGameObject();

                if (tkcd != null)
                {

                    if (mMountSprite.Collection != tkcd)
                    {
                        mLoading.gameObject.SetActive(false);
                    }
                    mMountSprite.SetSprite(tkcd, (mFrame).ToString());
                    
                    int px = mAnim.mVDD.getPX(mFrame);
                    int py = mAnim.mVDD.getPy(mFrame);

                        // The two expressions reduce to px and py, so with px 4 and py -2 the
                        // sprite sits at (59, -59).
                        int _temp_fz_px = 24 - (24 - px);
                        int _temp_fz_py = 16 - (16 - py);

                    mMountSprite.gameObject.transform.localPosition = new Vector3(
                        55 + _temp_fz_px, -57+_temp_fz_py,-0.002f);

                    mFrame++;
                    // Mount sprite names cycle 0 to 5 after the first pass, which starts at 1.
                    if (mFrame > 5)
                    {
                        mFrame = 0;
                    }
                }
                tkcd = null;
            }
            mTick += mGap;
             

           
        }
    }
}
