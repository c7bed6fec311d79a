/*
 * Runs the recharge panel. Awake lays out the grid, subscribes to server replies and starts
 * building one item per entry of a built-in list. Start then asks the server for VIP progress,
 * card rewards and a first-pay mask. The replies can arrive before or after the items exist.
 * MsgRecive updates items it can find by name, and the item builder applies any values already
 * cached in fields. A scroll arrow is shown while more than eight items remain to scroll. An
 * optional background texture is read from a local cache or downloaded and cached.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using System.IO;
using MessagePack;

public class ChongZhi : MonoBehaviour
{
    //数据显示 
    public UISprite slider;//进度条

    public UILabel DuiHuanLvLabel;//兑换比例label
    public UILabel leftVIPNum;
    public UILabel rightVIPNum;
    public UILabel needNum;

    public Transform rightVIPtran;
    public UITexture BackGround; //背景图

    public Transform RightPanel;
    public GameObject CZPrefab;
    public UIGrid mGrid;

    public UIScrollBar arrowSB;
    public GameObject arrowObj;

	//月卡和周卡元宝
	int itemCount = 0;
    /// <summary>
    /// Reward amounts from the card reply, kept so that items built after the reply can still show
    /// them.
    /// </summary>
    int yuanbao_ZHOUKA;
    int yuanbao_YUEKA;
    /// <summary>
    /// First-pay mask from the server; items check bit positions of it.
    /// </summary>
    int number;

    public void OnSliderChanged()
    {
    }

    void Awake()
    {
        mGrid.cellWidth = 232;
        mGrid.cellHeight = 250;

        // Message 16406 carries the windowid/talkid replies handled in MsgRecive.
        MsgDispatch.AddListener(16406, MsgRecive);
        MsgDispatch.AddListener(13314, OnNpcTalkWindow);

        Init();
    }

    void Start()
    {
        //获取玩家的vip信息
        VipPackageMsg.Msg_C_S_Vip_Info info = new VipPackageMsg.Msg_C_S_Vip_Info();
        info.nVipLevel = Global.mInterClient.mMainCharacter.mVip;
        // A VIP level of 0 is sent as 1.
        if (Global.mInterClient.mMainCharacter.mVip == 0)
        {
            info.nVipLevel = 1;
        }
        Global.SendLuaMsg("Vip_System", 100, info);
        Global.SendLuaMsg("MonthCard", 200, string.Empty);
        Global.SendLuaMsg("Common", 109, string.Empty);
        Global.mInterClient.IconTalk("shopbg", string.Empty, "101");
    }

	void Update()
	{
		// Shows the arrow only when there are more than eight items and the scrollbar is not near
		// its end. With the eight built-in entries, itemCount is 8, so the arrow stays hidden.
		if (arrowSB.value < 0.95f && itemCount > 8)
		{
			arrowObj.SetActive(true);
		}
		else
		{
			arrowObj.SetActive(false);
		}
	}


    void OnDestroy()
    {
        // Removes the listeners added in Awake so they are not called after this panel is gone.
        MsgDispatch.RemoveListener(16406, MsgRecive);
        MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
    }

    void MsgRecive(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];
        // When "msg" holds no stream, the reply is ignored.
        Stream msg = (Stream)dict["msg"];
        if (msg != null)
        {
            if (windowid == 10025)
            {
                if (talkid == 1)
                {
                    //接收到自己vip信息
                    VipPackageMsg.Msg_S_C_Vip_Info retmsg = Global.ProtoDeserialize<VipPackageMsg.Msg_S_C_Vip_Info>(msg);
                    //显示进度条
                    slider.fillAmount = (float)retmsg.nSumPay / (float)retmsg.nNextNeedPay;
                    DuiHuanLvLabel.text = retmsg.nSumPay + "/" + retmsg.nNextNeedPay;
					if (retmsg.nNowVipLevel == retmsg.nMaxLevel)
					{

						needNum.text = "VIP已达最高等级";
						rightVIPtran.gameObject.SetActive(false);
						leftVIPNum.text = rightVIPNum.text = retmsg.nNowVipLevel + "";
					}
					else
					{
						needNum.text = "再充值[00ff00]" + (retmsg.nNextNeedPay - retmsg.nSumPay).ToString() + "元宝[ffffff]可升级为";
						leftVIPNum.text = retmsg.nNowVipLevel.ToString();
						rightVIPNum.text = (retmsg.nNowVipLevel + 1).ToString();
					}

					// Puts the next-level block 40 units past the end of the text, so it follows
					// the label's measured width.
					rightVIPtran.localPosition = new Vector3(needNum.width + 40, 242, 0);
                }
            }
            else if (windowid == 10041)
            {
                if (talkid == 11)
                {
                    MonthCard.Msg_S_C_MonthCard_View retmsg = Global.ProtoDeserialize<MonthCard.Msg_S_C_MonthCard_View>(msg);
                    // Reply entry 0 goes to item 1 and entry 1 to item 0, the same mapping
                    // PostBMPData uses with the cached values.
                    yuanbao_YUEKA = retmsg.listLimit[0].nRewards;
                    yuanbao_ZHOUKA = retmsg.listLimit[1].nRewards;
                    if (Global.FindChildGameObject(mGrid.gameObject, "CZPrefab" + 0) != null)
                    {
                        Global.FindChildGameObject(mGrid.gameObject, "CZPrefab" + 0).GetComponent<CZPrefab>().bangyuan_Lab.text = yuanbao_ZHOUKA.ToString();
                    }
                    if (Global.FindChildGameObject(mGrid.gameObject, "CZPrefab" + 1) != null)
                    {
                        Global.FindChildGameObject(mGrid.gameObject, "CZPrefab" + 1).GetComponent<CZPrefab>().bangyuan_Lab.text = yuanbao_YUEKA.ToString();
                    }
                }
            }
            else if (windowid == 10005)
            {
                if (talkid == 16)
                {
                    Common.Msg_S_C_Common_Answer_If_Pay_Number retmsg = Global.ProtoDeserialize<Common.Msg_S_C_Common_Answer_If_Pay_Number>(msg);
                    number = retmsg.intValue;
                    // Items 0 and 1 are the cards and have no first-pay state, so the loop starts
                    // at 2; item i gets bit position i - 1, so item 2 reads position 1.
                    for (int i = 2; i < RightPanel.childCount; i++)
                    {
                        if (Global.FindChildGameObject(mGrid.gameObject, "CZPrefab" + i) != null)
                        {
                            Global.FindChildGameObject(mGrid.gameObject, "CZPrefab" + i).GetComponent<CZPrefab>().isFirstPay(Global.GetBit(number, i - 1));
                        }
                    }
                }
            }
        }
    }

    void OnNpcTalkWindow(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;
        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];
        string msg = (string)dict["msg"];
    }
    void Loading()
    {
    }

    string ADTexEvent = string.Empty;
    /// <summary>
    /// Input looks like "texture#event?rest". Everything from the first '?' is dropped, the part
    /// before '#' names the texture file and the part after it becomes the click event. Example:
    /// "bg.png#go?x" gives texture "bg.png" and event "go".
    /// </summary>
    void SetBGTex(string msg)
    {
        ADTexEvent = string.Empty;
        msg = msg.Split('?')[0];
        string[] BGTex = msg.Split('#');
        if (BGTex.Length > 0)
        {
            string Tex = BGTex[0];
            if (!string.IsNullOrEmpty(Tex))
            {
                string path = Global.APP_Path + "/cache/" + Tex;
                // The cache path is checked first; on a miss the file is downloaded from the
                // resource server and saved under this path.
                if (File.Exists(path))
                {
                    byte[] bytes = Global.ReadBytes(path);
                    BackGround.mainTexture = Global.byte2texture(bytes);

                    BackGround.MakePixelPerfect();
                    // Fixed 286x610 size replaces the native size set by MakePixelPerfect, and the
                    // collider is resized to match.
                    BackGround.width = 286;
                    BackGround.height = 610;
                    BackGround.autoResizeBoxCollider = true;
                    BackGround.ResizeCollider();
                    CancelInvoke("Loading");
                    BackGround.transform.localEulerAngles = Vector3.zero;
                }
                else
                {
                    // StartCoroutine needs an active object, so an inactive panel skips the
                    // download.
                    if (gameObject.activeInHierarchy)
                    {
                        StartCoroutine(LoadTexture(Global.serverRes + Tex, path));
                    }
                }
            }

            if (BGTex.Length > 1)
            {
                ADTexEvent = BGTex[1];
            }
        }
    }

    public void ADTex_Click()
    {
        if (!string.IsNullOrEmpty(ADTexEvent))
        {
            // Does nothing until SetBGTex has stored an event.
            Global.uiMsgReceive._xmlDataParse.ParseLinkText(ADTexEvent, string.Empty, false, 0, false);
        }
    }

    IEnumerator LoadTexture(string url, string savepath)
    {
        WWW ImgData = new WWW(url);
        //拿到消息后自动中断
        yield return ImgData;

        //下载出错则退出
        if (ImgData.error != null)
        {
            // On a download error only a log is written; the background and the cache stay as they
            // were.
            Debug.Log("DownError:" + url);
        }
        else
        {
            BackGround.mainTexture = Global.byte2texture(ImgData.bytes);
            BackGround.MakePixelPerfect();
            BackGround.width = 286;
            BackGround.height = 610;
            BackGround.autoResizeBoxCollider = true;
            BackGround.ResizeCollider();
            CancelInvoke("Loading");
            BackGround.transform.localEulerAngles = Vector3.zero;
            //保存本地没问题
            Global.WriteBytes(savepath, ImgData.bytes);
        }
    }

    void Init()
    {
        string data = string.Empty;
        // Eight entries separated by ':'. The first two are set up with SetYueKaDate and the rest
        // with SetDate.
        data = "￥_12.00_1200_0:￥_30.00_3000_0:￥_12.00_1200_0_1200:￥_30.00_3000_300_3000:￥_68.00_6800_680_6800:￥_128.00_12800_1580_12800:￥_328.00_32800_4280_32800:￥_648.00_64800_9720_64800";
        StartCoroutine(PostBMPData(data));
    }

    IEnumerator PostBMPData(string msg)
    {
        // Items are built at the end of the frame, not inside Awake.
        yield return new WaitForEndOfFrame();
        if (!string.IsNullOrEmpty(msg))
        {
            string[] singleMsg = msg.Split(':');
			itemCount = singleMsg.Length;
			if(itemCount>8)
			{
				// More than eight items turn on scrolling; eight or fewer keep the view fixed.
				RightPanel.GetComponent<UIScrollView>().enabled=true;
			}
			else
			{
				RightPanel.GetComponent<UIScrollView>().enabled=false;
			}
            for (int i = 0; i < singleMsg.Length; i++)
            {
                // An empty entry is skipped, but the index still counts, so each item keeps its
                // list position in its name.
                if (!string.IsNullOrEmpty(singleMsg[i]))
                {
                    GameObject go = (GameObject)Instantiate(CZPrefab);
                    // Naming by index lets MsgRecive find the item later as "CZPrefab" + i.
                    go.name = "CZPrefab" + i;
                    go.transform.parent = RightPanel;
                    go.transform.localScale = Vector3.one;
                    go.transform.localPosition = Vector3.zero;
                    if (i > 1)
                    {
                        CZPrefab mczrobot = go.GetComponent<CZPrefab>();
                        mczrobot.SetDate(i, singleMsg[i]);
                        // Zero means no mask has been received yet, so the item keeps its own
                        // initial state until MsgRecive applies the mask.
                        if (number != 0)
                        {
                            mczrobot.isFirstPay(Global.GetBit(number, i - 1));
                        }
                    }
                    else
                    {
                        CZPrefab mczrobot = go.GetComponent<CZPrefab>();
                        mczrobot.SetYueKaDate(i, singleMsg[i]);
                        if (i == 0 && yuanbao_ZHOUKA != 0)
                        {
                            mczrobot.bangyuan_Lab.text = yuanbao_ZHOUKA.ToString();
                        }
                        if (i == 1 && yuanbao_YUEKA != 0)
                        {
                            mczrobot.bangyuan_Lab.text = yuanbao_YUEKA.ToString();
                        }
                    }
                }
            }
            // Asks the grid to lay out the new children on its next update.
            mGrid.repositionNow=true;
        }
    }
    void Reposition()
    {
        mGrid.Reposition();
    }

    public void OpenVIP()
    {
        UIManager.GetInstance().Close("afmenu");
        // Closing "afmenu" and opening it again shows the full-screen menu on its VIP page.
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("VIP", (string)null, (object)null));
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
