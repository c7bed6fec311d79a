/*
 * Shows the experience refine offer: remaining activity time, experience and level gained, today's
 * remaining count and cost. Init asks the Lua side for the view. While the panel is enabled,
 * common Lua messages for this window are handled, and the view reply fills every field. The
 * refine button checks count and money, confirms with the player and sends the refine request,
 * whose reply triggers a fresh view query. Update counts the activity time down locally between
 * replies.
 */
using UnityEngine;

using System.Collections.Generic;

public class ExpRefineUIPanel : CustomBehavior {
    public UILabel m_lbl_activityTimeCountDown;
    // 经验
    public UILabel m_lbl_refineGetExp;
    // 等级
    public UILabel m_lbl_refineLevelUp;
    // 当前次数
    public UILabel m_lbl_todayResidue;
    // 花费
    public UILabel m_lbl_refineRequired;
    public UIButton m_btn_refine;
    public UIButton m_btn_close;
    public Transform m_trsf_expParent;
    public Transform m_trsf_expSprite1;

    private float timeLeftSeconds;
    //花费
    int refineRequired = 0;
    // 吃药剩余
    int refineResidue = 0;
    // 经验
    long getExp = 0;

    private const string SYSTEM = "ExpRef";

    // lua - c#通信指令
    private const int REQ_INFO =                100;        ///查询洗练信息
    private const int REQ_ATTR =                101;        ///洗练
    private const int EXP_SPRITE0_WIDTH =       140;        ///经验前景静态宽度
    private const int EXP_SPRITE1_WIDTH =       60;         ///后面的“经验”贴图宽度
    private const int EXP_VALUE_WIDTH_OFFSET =  20;         ///经验值 宽度补充
    private const int EXP_PARENT_OFFSET_X =     20;         ///整体向右偏移

    private const int MSG_COMMON_LUA =          16406;
    private const int MSG_CONFIRM_WINDOW =      32879;
    private const int WINDOW_EXP_REFINE =       10049;
    private const int MONEY_TYPE_VCOIN =        19008;
    private const string PANEL_NAME =           "exprefineuipanel";

    public override void Init(object param){
        // Labels stay unchanged until the view reply arrives through CommonLuaMsg, which only
        // listens while enabled.
        Global.SendLuaMsg(SYSTEM, REQ_INFO, string.Empty);
    }

	// Use this for initialization
	void Start () {
        m_btn_refine.onClick.Add(new EventDelegate(OnRefineClick));
        m_btn_refine.onPress.Add(new EventDelegate(Global.OpenCloseSound));  // part of audio
        m_btn_close.onClick.Add(new EventDelegate(OnCloseClick));
        m_btn_close.onPress.Add(new EventDelegate(Global.OpenCloseSound));  // part of audio
	}
	
	// Update is called once per frame
	public void Update () {
        // The label shows the value before this frame's decrement, so once it reaches zero or
        // below updates stop and the last text stays.
        if (timeLeftSeconds > 0f) {
            m_lbl_activityTimeCountDown.text = GetTimeStr((int)timeLeftSeconds);
            timeLeftSeconds -= Time.deltaTime * Time.timeScale;
        }
	}

    private void OnEnable()
    {
        ZalvaNo.MsgDispatch.AddListener(MSG_COMMON_LUA, CommonLuaMsg);
    }

    private void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(MSG_COMMON_LUA, CommonLuaMsg);
    }

    private void SetExp(long exp)
    {
        getExp = exp;
        
        // "#,###" prints nothing for zero and groups thousands otherwise, e.g. 1234567 gives
        // "1,234,567".
        m_lbl_refineGetExp.text = getExp.ToString("#,###");

        // Centres the row on the label width: width 80 gives sum 300, parent x -150 + 20 = -130
        // and trailing sprite x 140 + 20 + 80 = 240.
        int sum = m_lbl_refineGetExp.width + EXP_SPRITE0_WIDTH + EXP_SPRITE1_WIDTH + EXP_VALUE_WIDTH_OFFSET;
        m_trsf_expParent.localPosition = new Vector3(-sum / 2 + EXP_PARENT_OFFSET_X, -95);
        m_trsf_expSprite1.localPosition = new Vector3(EXP_SPRITE0_WIDTH + EXP_VALUE_WIDTH_OFFSET + m_lbl_refineGetExp.width, 0);
    }

    private void SetLevel(int level)
    {
        m_lbl_refineLevelUp.text = level.ToString();
    }

    private void SetCountResidue(int residue)
    {
        refineResidue = residue;
        m_lbl_todayResidue.text = residue.ToString();
        // With no count left the first UISprite under the button switches sprite and the cost line
        // is hidden.
        m_btn_refine.GetComponentsInChildren<UISprite>()[0].spriteName = residue > 0 ? "button_1" : "button_3";
        m_lbl_refineRequired.parent.gameObject.SetActive(residue > 0);
    }
    

    private void SetTime(int sec)
    {
        timeLeftSeconds = sec;
    }

    private void SetConsume(int required)
    {
        refineRequired = required;
        m_lbl_refineRequired.text = required.ToString();
    }

    protected void CommonLuaMsg(object param)
    {
        Dictionary<object, object> dic = (Dictionary<object, object>)param;
        int windowid = (int)dic["windowid"];
        int talkid = (int)dic["talkid"];
        // The msg entry must be a Stream or null for every window, since this cast runs before the
        // window check.
        System.IO.Stream stream = (System.IO.Stream)dic["msg"];

        if (windowid == WINDOW_EXP_REFINE)
        {
            // Talk ids reuse the request codes: the view reply is deserialised and applied, while
            // a refine result just queries the view again.
            switch (talkid)
            {
                    ///洗练之前 转圈哦！
                case REQ_INFO:
                    {
                    ExpRef.Msg_S_C_Exp_Ref_View response = (ExpRef.Msg_S_C_Exp_Ref_View)Global.ProtoDeserialize<ExpRef.Msg_S_C_Exp_Ref_View>(stream);
                    RefineInfoResp(response);
                    }break;
                    ///洗练结果 停止转圈！
                case REQ_ATTR:
                    Global.SendLuaMsg(SYSTEM, REQ_INFO, string.Empty);
                    break;
                default:break;
            }
        }
    }

    private void RefineInfoResp(ExpRef.Msg_S_C_Exp_Ref_View info)
    {
        SetTime(info.nLeftTime);
        SetLevel(info.nNewLevel);
        SetConsume(info.nVcoin);
        SetExp(info.nExp);
        SetCountResidue(info.nCount);
    }

    protected void OnRefineClick()
    {
        // Count is checked first, then money; the refine request goes out only when the player
        // confirms.
        if (refineResidue > 0)
        {
            if (Global.CheckMoneyEnough(MONEY_TYPE_VCOIN, refineRequired, true))
            {
                ConfirmWindowParam confirmWindowParam = new ConfirmWindowParam();
                confirmWindowParam.text = string.Format("是否使用{0}元宝购买{1}经验？",refineRequired, getExp);
                confirmWindowParam.clickbutton = delegate(bool ok)
                {
                    if (ok)
                    {
                        // 发送洗练命令
                        Global.SendLuaMsg(SYSTEM, REQ_ATTR, string.Empty);
                    }
                };
                ZalvaNo.MsgDispatch.SendMsg(MSG_CONFIRM_WINDOW, confirmWindowParam, false);
            }
        }
        else {
            Global.Alert("今日炼制次数已用完");
        }
    }

    protected void OnCloseClick()
    {
        UIManager.GetInstance().Close(PANEL_NAME);
    }

    private string GetTimeStr(int sec)
    {
        // Example: 3725 seconds gives "1:02:05"; minutes and seconds are padded to two digits,
        // hours are not.
        string s = (sec % 60).ToString("0#");
        string m = (sec / 60 % 60).ToString("0#");
        string h = (sec / 3600).ToString();
        return string.Format("{0}:{1}:{2}", h, m, s);
    }
}
