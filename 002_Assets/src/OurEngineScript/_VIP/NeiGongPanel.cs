/*
 * Drives a leveling panel. On Start it asks the Lua side for interface info, and while the panel
 * is enabled it receives replies through a MSG_UI_INFO listener. The ParseMsg coroutine renders
 * each reply as an experience bar, a tier number built from chong_ sprites, several labels, and a
 * ring of node and line components that is reset at every tenth level. The flags upToggle,
 * isShowNext and isLeveling are shared by ParseMsg, UpLevel and the button handler. Together they
 * let a click animate a line and the bar, then re-render, then chain another one-level request
 * while experience still covers the requirement.
 */
using UnityEngine;
using System.Collections;
using ZalvaNo;
using System.Collections.Generic;
using System.IO;

public class NeiGongPanel : MonoBehaviour {


    public Transform mAcupointTF;
    public Transform mAcupointValueTF;
    public Transform mAcupointLineTF;
    public UIGrid mChongGrid;
    public Transform emptySpace;
    public UISprite mChongSprite1;
    public UISprite mChongSprite2;


    /// <summary>
    /// Filled once in Init from the children of mAcupointTF; ParseMsg indexes it up to 10, so it
    /// needs at least eleven entries.
    /// </summary>
    private NeiGongNode[] acupointArr;
    /// <summary>
    /// Filled from mAcupointLineTF; ParseMsg indexes up to 8 here, which needs at least nine lines.
    /// </summary>
    private NeiGongLine[] acupointLineArr;

    //经验
    public UILabel mLabel_EXP;
    //图
    public UISprite mSlider;
    //升级按钮
    public UIButton mButton;
    public UILabel mLabel_Level;
    public UILabel mLabel_Value;
    public UILabel mLabel_HurtMitigate;



    public GameObject mButtonEffect;

    //是否请求提高内功
    private bool upToggle = false;
    //是否继续进行
    private bool isShowNext = false;
    //是否是连续升级
    private bool isLeveling = false;
    //是否满级
    private bool isMaxLevel = false;

    //请求时间
    private float tempTime = 0f;


    /// <summary>
    /// Passed to NeiGongLine.SetActive when a single line is lit during an animated level-up.
    /// </summary>
    public float lineSpeed = 2f;
    /// <summary>
    /// Scales the step in SlowAugment; at 0.4 each fixed update advances the bar by 4% of its
    /// target, so a fill takes 25 steps.
    /// </summary>
    public float valueSpeed = 0.4f;

    void OnEnable()
    {
        MsgDispatch.AddListener((int)MSG_RECV.MSG_UI_INFO, Onfn_SetData);
        
    }
    void OnDisable()
    {
        // Closing the panel in the middle of a chain sends the all-levels request, so the server
        // finishes what the animation had not reached.
        if (isLeveling)
        {
            UpLevelAll();
        }
        upToggle = false;
        isShowNext = false;
        isLeveling = false;

        // Removing the listener here pairs with OnEnable, so replies that arrive while the panel
        // is hidden are not parsed.
        MsgDispatch.RemoveListener((int)MSG_RECV.MSG_UI_INFO, Onfn_SetData);
    }

    void Start()
    {
        Init();

        EventDelegate.Add(mButton.onClick, UpLevelButtonClick);

        // The first render comes from the reply to this request, routed back through Onfn_SetData.
        Global.SendLuaMsg("NeiGong", (int)NeiGong.NeiGongMsgID.MSG_NEIGONG_INTERFACE_INFO, string.Empty);
    }

    void Update()
    {
    }

    private void Init()
    {
        if (mAcupointTF != null)
        {
            // GetComponentsInChildren returns components in hierarchy order, and that order is the
            // index order ParseMsg uses for nodes.
            acupointArr = mAcupointTF.GetComponentsInChildren<NeiGongNode>();
            if (acupointArr != null && acupointArr.Length > 0)
            {
                for (int i = 0; i < acupointArr.Length; i++)
                {
                    acupointArr[i].SetDefault();
                }
            }
        }

        if (mAcupointLineTF != null)
        {
            acupointLineArr = mAcupointLineTF.GetComponentsInChildren<NeiGongLine>();
            if (acupointLineArr != null && acupointLineArr.Length > 0)
            {
                for (int i = 0; i < acupointLineArr.Length; i++)
                {
                    acupointLineArr[i].SetDefault();
                }
            }
        }
    }

    /// <summary>
    /// 重置所有点和线
    /// </summary>
    void InitNodeAndLine()
    {
        //点
        for (int i = 0; i < acupointArr.Length; i++)
        {
            acupointArr[i].SetDefault();
        }
        //线
        for (int i = 0; i < acupointLineArr.Length; i++)
        {
            acupointLineArr[i].SetDefault();
        }
    }

    /// <summary>
    /// Only a reply whose window and talk ids both match the route constants is parsed; any other
    /// MSG_UI_INFO message is ignored.
    /// </summary>
    public void Onfn_SetData(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;

        int wndID = (int)dict["windowid"];
        int talkID = (int)dict["talkid"];

        if (wndID == (int)MSG_ROUTE_TYPE.MSG_ROUTE_WINDOW)
        {
            if (talkID == (int)MSG_ROUTE_TYPE.MSG_ROUTE_TALK)
            {
                Stream msg = (Stream)dict["msg"];

                // Parsing runs as a coroutine because the level-up branch yields while the line
                // and bar animate.
                StartCoroutine(ParseMsg(msg));
                return;
            }
        }
    }

    public IEnumerator ParseMsg(Stream pStream)
    {
        NeiGong.Msg_S_C_NeiGong_Interface_Info neiGong = Global.ProtoDeserialize<NeiGong.Msg_S_C_NeiGong_Interface_Info>(pStream);


        // Each pass takes one of two branches. The animation branch ends by setting isShowNext and
        // re-enters the render branch, and the render branch always breaks out, so one reply
        // produces at most one animation and one render.
        while (true)
        {
            //非主动请求升级
            if (!upToggle || isShowNext)
            {
                //是否满级
                isMaxLevel = neiGong.nNeiGongNeedExp == 0 && neiGong.nNeiGongLevel != 0;


                // Levels 0, 10, 20 and so on start a new tier, so every node and line is cleared
                // before the lit ones are set again.
                if (neiGong.nNeiGongLevel % 10 == 0)
                {
                    InitNodeAndLine();
                    if (isShowNext)
                    {
                        UIMsgReceive.instance.PlayLevelUPEffect(new Vector3(-170, 68, 0));
                    }
                }

                mLabel_EXP.text = string.Format("{0}/{1}", neiGong.nNeiGongNowExp, neiGong.nNeiGongNeedExp);
                // A requirement of zero also lands here, because current experience is never below
                // zero, which keeps the division below from running on zero.
                if (neiGong.nNeiGongNowExp >= neiGong.nNeiGongNeedExp)
                {
                    mSlider.fillAmount = 1f;
                }
                else
                {
                    mSlider.fillAmount = (float)neiGong.nNeiGongNowExp / (float)neiGong.nNeiGongNeedExp;
                }
                // The button glow needs enough experience and a nonzero requirement, so it stays
                // off at max level.
                if (neiGong.nNeiGongNowExp >= neiGong.nNeiGongNeedExp && neiGong.nNeiGongNeedExp != 0)
                {
                    mButtonEffect.SetActive(true);
                }
                else
                {
                    mButtonEffect.SetActive(false);
                }

                // The tier shown is one more than the tens digit; for example, level 37 gives tier
                // 4.
                int chongNum = neiGong.nNeiGongLevel / 10 + 1;
                if (chongNum <= 21)
                {
                   
                    // Tiers 1 through 10 need one sprite: the second grid child is parked under
                    // emptySpace, and sprite 1 becomes chong_03 for tier 3 or chong_10 for tier
                    // 10.
                    if (chongNum.ToString().Length == 1 || chongNum == 10)
                    {
                        int b = mChongGrid.transform.childCount;
                        if (b > 1)
                        {
                            mChongGrid.transform.GetChild(1).gameObject.SetActive(false);
                            mChongGrid.transform.GetChild(1).parent = emptySpace;
                            
                        }

                        mChongSprite1.spriteName = string.Format("{0}{1:D2}", "chong_", chongNum);
                        mChongSprite1.MakePixelPerfect();
                    }
                    else
                    {
                        // Tiers 11 through 21 need two sprites, so the parked child is moved back
                        // into the grid before both sprites are set.
                        if (emptySpace.childCount > 0)
                        {
                            emptySpace.GetChild(0).gameObject.SetActive(true);
                            emptySpace.GetChild(0).parent = mChongGrid.transform;
                           
                        }
                        // For tiers 11 to 19, sprite 1 is chong_10 and sprite 2 is the units
                        // digit; tier 13 gives chong_10 then chong_03.
                        if (chongNum / 10 == 1)
                        {
                            mChongSprite1.spriteName = string.Format("chong_{0}", 10);
                            mChongSprite2.spriteName = string.Format("{0}{1:D2}", "chong_", chongNum % 10);
                        }
                        // For tiers 20 and 21, sprite 1 is chong_02 and sprite 2 is chong_10.
                        if (chongNum / 10 == 2)
                        {
                            mChongSprite1.spriteName = string.Format("{0}{1:D2}", "chong_", chongNum / 10);
                            mChongSprite2.spriteName = string.Format("chong_{0}", 10);
                        }


                        mChongSprite1.MakePixelPerfect();
                        mChongSprite2.MakePixelPerfect();
                        mChongSprite1.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        mChongSprite2.transform.localScale = new Vector3(0.7f, 0.7f, 0.7f);
                        
                    }
                    // Reposition must follow the reparenting so the grid lays out the one or two
                    // sprites it now holds.
                    mChongGrid.Reposition();

                }
                mLabel_Level.text = string.Format("内功等级：{0}", neiGong.nNeiGongLevel);
                mLabel_Value.text = neiGong.nNeiGongNum.ToString();
                // The cut percentage arrives in tenths, so 125 is shown as 12.5%.
                mLabel_HurtMitigate.text = string.Format("{0}%", neiGong.nCutPercent * 1f / 10f);


                //内功经脉点亮
                int level = neiGong.nNeiGongLevel % 10;

                // Max level means the requirement is zero at a nonzero level. It lights every node
                // by using level 10 and skips the waiting node, whose index would pass the lit
                // range.
                if (isMaxLevel)
                {
                    level = 10;
                    mButton.GetComponent<UISprite>().spriteName = "button_3";
                    Global.FindChildGameObject(mButton.gameObject, "label").GetComponent<UILabel>().text = "已满级";
                }
                else
                {
                    //当前经脉点亮
                    acupointArr[level].SetWaitActive();
                }


                //已经点亮的点
                if (level != 0)
                {
                    // Nodes below the level are lit. For level 23 the units digit is 3, so nodes 0
                    // to 2 are lit and node 3 waits.
                    for (int i = 0; i < level; i++)
                    {
                        acupointArr[i].SetActive();
                    }
                }

                //已经点亮的线
                if (level >= 2)
                {
                    for (int i = 0; i < level - 1; i++)
                    {
                        acupointLineArr[i].SetActive();
                    }
                }




                // isShowNext is only set by the animation branch. If the new experience still
                // covers the requirement, another one-level request is sent and the chain
                // continues; otherwise every flag is cleared.
                if (isShowNext)
                {
                    if (neiGong.nNeiGongNowExp >= neiGong.nNeiGongNeedExp)
                    { 
                        upToggle = true;
                        isShowNext = false;
                        isLeveling = true;
                        //升级
                        UpLevel();
                    }
                    else
                    {
                        isShowNext = false;
                        upToggle = false;
                        isLeveling = false;
                        

                        
                    }
                }
                break;
            }
            else
            {
                //可连续升级
                isLeveling = true;


                int num = neiGong.nNeiGongLevel % 10;
                if ( num >= 2)
                {
                    acupointLineArr[num - 2].SetActive(lineSpeed);
                }else if( neiGong.nNeiGongLevel > 0 && num == 0)
                {
                    acupointLineArr[8].SetActive(lineSpeed);
                }
                else
                {
                    // With units digit 1 or level 0 there is no line to animate, so the loop goes
                    // straight back and renders without the bar animation.
                    isShowNext = true;
                    continue;
                }

                //目标
                float targetNum = neiGong.nNeiGongNowExp < neiGong.nNeiGongNeedExp ? neiGong.nNeiGongNowExp : neiGong.nNeiGongNeedExp;
                //经验
                yield return StartCoroutine(SlowAugment(targetNum, neiGong.nNeiGongNeedExp));

                // Set after the bar animation has finished, so the next pass renders the final
                // state and decides whether to chain.
                isShowNext = true;
            }
        }
    }

    /// <summary>
    /// Returns early while a level-up request is in flight, and otherwise sends an interface
    /// request once at least one second of frame time has built up.
    /// </summary>
    void UpdateInfo()
    {
        if (upToggle)
        {
            return;
        }

        //1秒请求一次
        tempTime += Time.deltaTime;
        if (tempTime >= 1f)
        {
            Global.SendLuaMsg("NeiGong", (int)NeiGong.NeiGongMsgID.MSG_NEIGONG_INTERFACE_INFO, string.Empty);

            tempTime = 0f;
        }
    }

    //经验提高
    IEnumerator SlowAugment(float targetNum, long maxNum)
    {
        // The bar is counted up from zero toward the smaller of current and needed experience.
        float num = 0f;


        //内功经验未满
        if (targetNum != 0)
        {
            // MoveTowards lands exactly on the target, so the loop ends once num equals targetNum.
            while (num < targetNum)
            {
                num = Mathf.MoveTowards(num, targetNum, targetNum / 10f * valueSpeed);

                mLabel_EXP.text = string.Format("{0}/{1}", (int)num, maxNum);
                mSlider.fillAmount = num / maxNum;

                yield return new WaitForFixedUpdate();
            }
        }
        //内功经验满
        else
        {
            // A zero target happens when the requirement is zero, which also avoids dividing by
            // maxNum; the pause stands in for the fill animation.
            yield return new WaitForSeconds(0.7f);
        }

    }
    //升级
    void UpLevel()
    {
        // Setting this first makes the reply to the request below take the animation branch of
        // ParseMsg.
        upToggle = true;

        Global.SendLuaMsg("NeiGong", (int)NeiGong.NeiGongMsgID.MSG_NEIGONG_ONELEVELUP, string.Empty);
    }
    //一键升级
    void UpLevelAll()
    {
        // Sent from OnDisable to finish every pending level at once without animation.
        Global.SendLuaMsg("NeiGong", (int)NeiGong.NeiGongMsgID.MSG_NEIGONG_ALLLEVELUP, string.Empty);
    }

    //升级按钮按下
    void UpLevelButtonClick()
    {
        // The sound plays on every click, but a request is sent only when no chain is already
        // running.
        PlaySound();
        if (!isLeveling)
        {
            UpLevel();
        }
    }

    void PlaySound()
    {
        Global.OpenCloseSound();
    }


}
