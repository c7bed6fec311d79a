/*
 * Runs a three-day reward window. Start sends FirstPay message 200, and Onfn_SetData handles
 * H5_RECV data for the GIFT window with talk id 11, deserializing a protobuf FirstPay view whose
 * entries each hold a reward list and a button state "E", "D" or "O". The first day not in state
 * "O" is opened, and SelectDay rebuilds the reward grid and sets the single claim button from that
 * state. CZ reads the button label to either open the recharge menu or send message 201 for
 * curDay. Awake ties three notice keys to the red-point objects, and OnDestroy releases them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using DG.Tweening;
using ProtoBuf;
using UnityEngine;


public class ShouChong : MonoBehaviour {

    public Transform Item;
    private float mTime;
    public GameObject ItemPrefab;

    public GameObject[] RedPoints;
    public Shader Item_Shader;
    public UILabel buttonLable;
    public UISprite buttonBG;
    /// <summary>
    /// Reward entries from the last view message, one per day; index 0 is day 1.
    /// </summary>
    List<FirstPay.sLimitRewardsList> mRewardsList;
    List<GameObject> effectObj = new List<GameObject>();
    public List<GameObject> LQButton = new List<GameObject>();
    public List<UISprite> LQButtonBG = new List<UISprite>();

    int SelectedState = 1;
    /// <summary>
    /// 1-based day currently shown (1 to 3), while SelectDay takes the 0-based index. CZ sends this
    /// value as nIndex.
    /// </summary>
    int curDay;

    ParticleRenderQ ShenqiIcoEffect;
    float Sp_time;
    float mTick;
    InterSource.DisplayAnim WingAnim;
    int WingmFrame;

    List<string> ButtonMsg = new List<string>();

    void Awake()
    {
        // Registering in Awake and cancelling in OnDestroy keeps the listener and red points
        // working while the object is disabled.
        MsgDispatch.AddListener((int)TagMidMsg.H5_RECV, Onfn_SetData);
        Global.uiMsgReceive.mNoticeSystem.Register("首充第一天", RedPoints[0]);
        Global.uiMsgReceive.mNoticeSystem.Register("首充第二天", RedPoints[1]);
        Global.uiMsgReceive.mNoticeSystem.Register("首充第三天", RedPoints[2]);
    }

   



    void OnDestroy()
    {
        MsgDispatch.RemoveListener((int)TagMidMsg.H5_RECV, Onfn_SetData);
        Global.uiMsgReceive.mNoticeSystem.Cancel("首充第一天");
        Global.uiMsgReceive.mNoticeSystem.Cancel("首充第二天");
        Global.uiMsgReceive.mNoticeSystem.Cancel("首充第三天");
        foreach (var each in effectObj)
        {
            // DestroyImmediate removes the effect objects at once rather than at the end of the
            // frame.
            GameObject.DestroyImmediate(each);
        }
        effectObj.Clear();
    }

    void Start () {
        Global.SendLuaMsg<string>("FirstPay", 200, string.Empty);

    }

    void Update()
    {
    }

    bool ReLoadWing;

    private void Onfn_SetData(object param)
    {
        Dictionary<object, object> data = (Dictionary<object, object>)param;
        int windowid = (int)data["windowid"];
        int talkid = (int)data["talkid"];
        
        if (windowid == (int)OPERATION_ACTION.GIFT)
        {
          
            switch (talkid)
		    {
			    case 11:
                    object msg;
                    if (data.TryGetValue("msg", out msg))
                    {
                        if (msg == null)
                        {
                            return;
                        }
                        Stream stream = (Stream)msg;
                        FirstPay.Msg_S_C_FirstPay_View tempMsg = Global.ProtoDeserialize<FirstPay.Msg_S_C_FirstPay_View>(stream);
                        mRewardsList = tempMsg.listLimit;
                        // Opens the first day whose strBtn is not "O". For example, states O, E, D
                        // open index 1 with curDay 2, and if all three are "O", day 1 is shown. At
                        // least three entries are needed when the first two are "O".
                        if (tempMsg.listLimit[0].strBtn == "O")
                        {
                            if (tempMsg.listLimit[1].strBtn == "O")
                            {
                                if (tempMsg.listLimit[2].strBtn == "O")
                                {
                                    SelectDay(0);
                                    curDay = 1;
                                }
                                else
                                {
                                    SelectDay(2);
                                    curDay = 3;
                                }

                            }
                            else
                            {
                                SelectDay(1);
                                curDay = 2;
                            }
                        }
                        else
                        {
                            SelectDay(0);
                            curDay = 1;
                        }
                    }
                    break;
			    
		    }
        }

    }
    

 
    void SelectDay(int day)
    {
        // Removes the previous day's reward icons before the new ones are built.
        NGUITools.DestroyChildren(Item);
        // ReLoadWing is true only for the second day, index 1.
        if (day == 1)
        {
            ReLoadWing = true;
        }
        else
        {
            ReLoadWing = false;
        }
        // Highlights the tab at the selected index and dims the rest.
        for (int i = 0; i < LQButtonBG.Count; ++i)
        {
            if (i == day)
            {
                LQButtonBG[i].spriteName = "button_charge_1";
            }
            else
            {
                LQButtonBG[i].spriteName = "button_charge_2";
            }
        }
		for (int i = 0; i < mRewardsList[day].listItem.Count; ++i)
        {
            GameObject gm = (GameObject)GameObject.Instantiate(ItemPrefab);
            gm.transform.parent = Item;
            gm.transform.localScale = new Vector3(1f, 1f, 1f);
            // Counts of 1 or less are shown with no number.
            String typeNum = mRewardsList[day].listItem[i].nNum > 1 ? mRewardsList[day].listItem[i].nNum.ToString() : String.Empty;
			// A zero nExtraKey means a plain item initialized with its id and bind flag; otherwise
			// the EquipSpr overload taking 3 and the key is used.
			if (mRewardsList[day].listItem[i].nExtraKey == 0)
			{
				gm.GetComponent<EquipSpr>().EquipSprInit(mRewardsList[day].listItem[i].nId, typeNum,
				                                         mRewardsList[day].listItem[i].bBind == 1);
			} else {
				gm.GetComponent<EquipSpr>().EquipSprInit(3, mRewardsList[day].listItem[i].nExtraKey);
			}
        }
        // Enabling UIGrid makes it lay out the newly added children.
        Item.GetComponent<UIGrid>().enabled = true;
        // strBtn sets the button: "E" shows 领取奖励, "D" shows 我要充值 and "O" shows 已领取. Any other
        // value leaves the button as the previously shown day set it.
        switch (mRewardsList[day].strBtn)
        {
            case "E":
                
                // In state "E", the button is active only while this day's red point is shown.
                // Otherwise it gets the same black tint and UIButtonMessage setting as state "O",
                // though the label still reads 领取奖励.
                if (RedPoints[day].activeSelf)
                {
                    buttonBG.GetComponent<UIButton>().enabled = true;
                    buttonBG.GetComponent<UIButtonMessage>().enabled = false;
                    buttonBG.color = new Color(1f,1f,1f,1f);
                }
                else
                {
                    buttonBG.GetComponent<UIButton>().enabled = false;
                    buttonBG.GetComponent<UIButtonMessage>().enabled = true;
                    buttonBG.color = new Color(0f, 0f, 0f, 1f);
                }
                buttonLable.text = "领取奖励";
                
                break;
            case "D":
                buttonBG.GetComponent<UIButton>().enabled = true;
                buttonBG.GetComponent<UIButtonMessage>().enabled = false;
                buttonLable.text = "我要充值";
                buttonBG.color = new Color(1f, 1f, 1f, 1f);
                break;
            case "O":
                buttonBG.GetComponent<UIButton>().enabled = false;
                buttonBG.GetComponent<UIButtonMessage>().enabled = true;
                buttonLable.text = "已领取";
                buttonBG.color = new Color(0f, 0f, 0f, 1f);
                break;
        }
       
    }

    public void Init(string msg)
    {
    }

    public void SetState(string msg)
    {
    }

    private void RefreshItemDef(object tmp)
    {
    }

    public void CZ()
    {
        PlaySound();
        // The label text set by SelectDay acts as the state here. 我要充值 opens afmenu on its
        // recharge page, and both claim labels send message 201 with the 1-based curDay.
        switch (buttonLable.text)
        {
            case "我要充值":
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
                break;
            case "已领取":
            case "领取奖励":
                FirstPay.Msg_C_S_FirstPay_GetRewards tempMsg = new FirstPay.Msg_C_S_FirstPay_GetRewards();
                tempMsg.nIndex = curDay;
                Global.SendLuaMsg<FirstPay.Msg_C_S_FirstPay_GetRewards>("FirstPay", 201, tempMsg);
                break;
        }
    }

    private void LQ1()
    {
        // Clicking the day already shown does nothing: no sound and no rebuild.
        if (curDay == 1)
        {
            return;
        }
        PlaySound();
        SelectDay(0);
        curDay = 1;
    }

    private void LQ2()
    {
        if (curDay == 2)
        {
            return;
        }

        PlaySound();
        SelectDay(1);
        curDay = 2;
    }

    private void LQ3()
    {
        if (curDay == 3)
        {
            return;
        }
        PlaySound();
        SelectDay(2);
        curDay = 3;
    }

    public void Close()
    {
        // Plays the close sound before closing afmenu.
        Global.UICloseSound();
        UIManager.GetInstance().Close("afmenu");
    }


    void PlaySound()
    {
        Global.OpenCloseSound();
    }

}
