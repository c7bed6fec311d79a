/*
 * Drives one loading overlay in two modes chosen by mType. StartLoadProcess shows it, resets the
 * progress bar and sets the texts for the mode. Update then grows the bar, spins the icon and
 * fades in the tip. When the bar is full, the loading mode hides itself once Hide is set, and the
 * reconnect mode closes the loading UI and sends a message. UpdateTips picks a random tip that
 * differs from the one shown last.
 */
using UnityEngine;
using ZalvaNo;
public class LoadingPanel : MonoBehaviour 
{
	public static LoadingPanel Instance;
	public MyType mType = MyType.LoadingPanel;
	public enum MyType
	{
		LoadingPanel = 0,ConnectAgainTips
	}
    //气泡锚点
    public Transform DownAnchor;
    //右面锚点
    public Transform RightAnchor;
    //左面锚点
    public Transform LeftTopAnchor;
    //提示文字
    public UILabel Tips;
    //加载显示的文字
    public UILabel LoadingType;
    //加载图标的GO
    public GameObject mLoadingObj;
    //加载图标
    public UISprite mLoading;
    //背景
    public UITexture mLoadTexture;
    //LOGO
    public UITexture mLogo;
    //Loading进度条
    public UITexture ProcessBar;
    //提示文字的随机数
    private int tipsRandom = 0;
    //提示当前的的是哪个提示
    private int CurShowtips = 1;
    //给进度条每次加的长度
    private int AddWidth = 0;
    //进度条增长的计时
    private float LoadTime = 0;

    //切换透明度的时间
    private bool IsChangeAlphe = false;

    /// <summary>
    /// While true, Update keeps growing the bar or, once it is full, keeps checking whether it can
    /// finish.
    /// </summary>
    private bool StartProcess = false;

    public bool Hide = false;
    public GameObject ShowPanelEffect;
    /// <summary>
    /// Instance is set in Awake, before any Start runs.
    /// </summary>
    void Awake() 
	{
		Instance = this;
	}
    // Use this for initialization
    void Start ()
    {
		// Puts the tip 280 units above the bottom anchor.
		Tips.transform.localPosition = new Vector3(Tips.transform.localPosition.x,DownAnchor.localPosition.y+280,0);
		// Moves the spinner to the bottom-right anchor corner, then 102 units (times its x scale)
		// left and up from there.
		mLoadingObj.transform.position = new Vector3(RightAnchor.position.x,DownAnchor.position.y,0);
		mLoadingObj.transform.localPosition = new Vector3(mLoadingObj.transform.localPosition.x-102*mLoadingObj.transform.localScale.x,mLoadingObj.transform.localPosition.y+102*mLoadingObj.transform.localScale.x,0);
		mLogo.MakePixelPerfect();
        mLogo.transform.localPosition = new Vector3(-600, 358, 0);
        Global.AdjustBGSize(mLoadTexture,720);
	}
	
	// Update is called once per frame
	void Update ()
    {
        //文字的渐变效果
        if (IsChangeAlphe)
		{
			// Goes up by 0.1 each frame, so a tip starting at alpha 0 is fully shown after ten
			// frames.
			Tips.alpha += 0.1f;
			if (Tips.alpha >= 1)
			{
				Tips.alpha = 1;	
				IsChangeAlphe = false;
			}
		}


        //加载转圈效果
        if (gameObject.activeSelf)
        {
            mLoading.transform.eulerAngles -= new Vector3(0, 0, 16);
        }
        //进度条效果
        if (StartProcess == true)
        {
            LoadTime += Time.deltaTime;
            // Each tick needs at least 0.05 s, and any leftover time is dropped. Going from width
            // 2 in steps of 4, the bar reaches 990 after 247 ticks, and the 248th tick clamps it
            // to 992, about 12.4 s or more in all.
            if (LoadTime >= 0.05f)
            {
                LoadTime = 0;
                if (ProcessBar.width+AddWidth <= 992)
                {
                    ProcessBar.width += AddWidth;             
                }
                else
                {
                    ProcessBar.width = 992;
					// With Hide still false the bar stays full and StartProcess stays true, so
					// this check runs again each tick and the panel hides on the first tick after
					// Hide is set.
					if (mType == MyType.LoadingPanel && Hide == true)
					{
						StartProcess = false;
						gameObject.SetActive(false);
					} 
					else if (mType == MyType.ConnectAgainTips)
					{
						StartProcess = false;
						UIManager.GetInstance().Close("loading");
						MsgDispatch.SendMsg(32872, null, false);
					}
                }
            }
        }
    }

    //开始滚动进度条
    public void StartLoadProcess(int Type = 0,bool hide = false)
    {
        gameObject.SetActive(true);
		
		// Both modes restart the bar at width 2 with steps of 4; only the labels and messages
		// differ.
		switch (mType)
		{
			case MyType.LoadingPanel:
		        LoadingType.gameObject.SetActive(false);
				Tips.gameObject.SetActive(true);
		        ProcessBar.width = 2;
		        AddWidth = 4;
		        StartProcess = true;
				Tips.alpha = 0;
					UpdateTips();
				break;
			case MyType.ConnectAgainTips:
				LoadingType.gameObject.SetActive(true);
				Tips.gameObject.SetActive(false);
				LoadingType.text = "连接已断开,正在重新连接 ...";
				LoadingType.transform.localPosition = new Vector3(0,-80,0);
				Tips.text = string.Empty;
		        ProcessBar.width = 2;
		        AddWidth = 4;
		        StartProcess = true;
				MsgDispatch.SendMsg(32915, null, false);
				break;
		}
    }

    public void UpdateTips()
    {
        SetCurShowtips();
        switch (CurShowtips)
        {
            case 1:
                Tips.text = "温馨提示：主线任务结束后，完成“封魔领”副本，多倍经验领取，升级贼快！";
                break;
            case 2:
                Tips.text = "温馨提示：召唤高级神将可提高打怪效率。";
                break;
            case 3:
                Tips.text = "温馨提示：在游戏内使用语音聊天功能，交流沟通会更加方便哦！";
                break;
            case 4:
                Tips.text = "温馨提示：有空多“寻宝”，会有意想不到的惊喜喔！";
                break;
            case 5:
                Tips.text = "温馨提示：皇城战开始时，不要各自为战，团结才是力量。";
                break;
            case 6:
                Tips.text = "温馨提示：请保管好账号密码，不要告诉他人，以免受骗上当。";
                break;
            case 7:
                Tips.text = "温馨提示：更换装备时，不要忘记公会捐献和回收哦！";
                break;
            case 8:
                Tips.text = "温馨提示：人物和界面的缩放比例可以在设置里调整，四周一览无遗更有安全感。 ";
                break;
            case 9:
                Tips.text = "温馨提示：点击右下角的攻击键区域可进行攻击，向下滑动可锁定怪物，向右上滑动可锁定选择人物。";
                break;
            case 10:
                Tips.text = "温馨提示：为保障您流畅的游戏体验，请使用4G/WIFI网络。";
                break;
            case 11:
                Tips.text = "温馨提示：每天参加各种副本与限时活动是提高战力的快捷途径。";
                break;
            case 12:
                Tips.text = "温馨提示：游戏内任何一个怪物都有机会掉落极品装备，只要有耐心，屌丝也能逆袭。";
                break;
        }
        // Tips are drawn at 80% size on iPad-shaped screens.
        if (Global.IsIpadScreen())
		{
			Tips.transform.localScale = new Vector3(0.8f,0.8f,1);
		}
		else
		{
			Tips.transform.localScale = new Vector3(1,1,1);
		}
        // Update fades the tip in from its current alpha, which the loading mode sets to 0 first.
        IsChangeAlphe = true;
    }

    //设置本次加载画面对应的提示语
    void SetCurShowtips()
    {
        // Random.Range with ints gives 1 to 12. Equal picks are retried, and since CurShowtips
        // starts at 1, the first tip shown is never tip 1.
        tipsRandom = Random.Range(1, 13);//大于等于min小于max

        if (CurShowtips == tipsRandom)
        {
            SetCurShowtips();
        }
        else
        {
            CurShowtips = tipsRandom;
        }
    }
}
