/*
 * Shows a no-network panel that closes on a CLOSE_NONETWORKTIPS message and places its logo and
 * tips relative to screen anchors. Awake starts polling every 0.05 s until the login background is
 * showing. Both buttons close the panel first. One then asks for an automatic reconnect; the other
 * returns to the login UI and switches account.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;

public class NoNetworkTips : MonoBehaviour
{
	public Transform mTips;
	public Transform LeftDownAnchor;
	public UITexture mLogo;
    private LoginController mLgoin;

    void Awake()
    {
		MsgDispatch.AddListener( MsgID.CLOSE_NONETWORKTIPS,this.Close );
		mLgoin = Global.uiMsgReceive.Login.GetComponent<LoginController>();
		InvokeRepeating("CheckBG", 0f, 0.05f);
	}
	void Start()
	{
		mLogo.MakePixelPerfect();
		mLogo.transform.localScale = new Vector3(0.7f,0.7f,1);
		mLogo.transform.localPosition = new Vector3(Global.mRTAnchor.transform.localPosition.x - 485f,Global.mRTAnchor.transform.localPosition.y + 20f,0);

		mTips.localPosition = new Vector3(LeftDownAnchor.localPosition.x + 30,LeftDownAnchor.localPosition.y+156f,0);
	}

	/// <summary>
	/// Keeps the UI camera's orthographic size at 1 and asks for the static background again until
	/// it has a texture and is active. After that it cancels its own repeating call.
	/// </summary>
	void CheckBG()
	{
		if(UICamera.mainCamera.orthographicSize != 1f)
		{
			UICamera.mainCamera.orthographicSize = 1f;
		}
        if (mLgoin.StaticBG.mainTexture == null || !mLgoin.mBg.activeSelf)
        {
            mLgoin.ShowStaticBG(null);
        }
        else
        {
            //取消invoke
            CancelInvoke("CheckBG");
        }
	}

	public void ClickToConnect()
	{
		Global.OpenCloseSound();
		Close(null);
		MsgDispatch.SendMsg( MsgID.AUTO_CONNECT_SERVER, null );
	}

	public void ClickToLogin()
	{
		Global.OpenCloseSound();
		// Clears auto-login before showing the login UI, so the return to login is not followed by
		// an automatic login.
		DisplayMap.mIsAutoLogin = false;
		Close(null);
		MsgDispatch.SendMsg( MsgID.LOGINUI_SHOW );

		Recieve temp = GameObject.Find("AF_Recieve").GetComponent<Recieve>();
		if(temp!= null) temp.SwitchAccount();
	}

	void Close(System.Object param)
	{
		UIManager.GetInstance().Close("nonetworktips");
	}
}
