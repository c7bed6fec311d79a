/*
 * Shows two reward rows, each with a claim button and item icons, built from a text message. Init
 * stores a message string, and Start sends it once through IconTalk. NPC talk messages for the
 * misc window, talk 1, are passed to SetUI, which parses the string, fills icons and counts, and
 * stores the two button event ids that the claim buttons later send back through IconTalk. Icons
 * whose item description is not yet cached are filled by a retrying coroutine.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using System.Collections;
using ZalvaNo;

public class HuangchengJiangli : CustomBehavior {
    public List<EquipItem> upItemList = new List<EquipItem>();
    public List<EquipItem> downItemList = new List<EquipItem>();
    public UISprite lingquBtn1;
    public UISprite lingquBtn2;
    public GameObject yilingqu1;
    public GameObject yilingqu2;

    public UILabel title1;
    public UILabel title2;
    public List<UILabel> shuliangUp = new List<UILabel>();
    public List<UILabel> shuliangDown = new List<UILabel>();

    string buttonEvent1Id;
    string buttonEvent2Id;
    /// <summary>
    /// Set only by Init. Start sends it once, and only if it is not null.
    /// </summary>
    string msg;

    // Use this for initialization
    void Start()
    {
        if (msg != null)
        {
            Global.mInterClient.IconTalk("WarKing",string.Empty, msg);
        }
    }

    void OnEnable()
    {
        // Listens only while enabled, so updates sent while the panel is disabled are not
        // received.
        MsgDispatch.AddListener((int)MessageID.NpcTlak, InterUpdateUI);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener((int)MessageID.NpcTlak, InterUpdateUI);
    }

    void InterUpdateUI(object msgParam)
    {
       System.Collections.Generic.Dictionary<object, object> MsgParam = (System.Collections.Generic.Dictionary<object, object>)msgParam;
        int _windowid = (int)MsgParam["windowid"];
        // Only the misc window, talk id 1, carries the reward string handled here.
        if (_windowid != (int)E_NPCWINDOWID.E_NPCWIN_MISC)
        {
            return;
        }
        int talkid = (int)MsgParam["talkid"];
        switch (talkid)
        {
            case 1:
                UpdateUI((string)MsgParam["msg"]);
                break;
        }
    }

    void UpdateUI(string msg)
    {
        SetUI(msg);
    }
    public override void Init(object param)
    {
        if (param == null)
        {
            return;
        }
        // A param that is not a string leaves msg null, so Start sends nothing.
        msg = param as string;
    }

    public void LingquBtn1Click()
    {
        // Stays empty until SetUI has parsed a message, so earlier clicks do nothing.
        if (string.IsNullOrEmpty(buttonEvent1Id))
        {
            return;
        }
        Debug.Log("lingqu1 " + buttonEvent1Id);
        Global.mInterClient.IconTalk("WarKing",string.Empty, buttonEvent1Id);
    }

    public void LingquBtn2Click()
    {
        // Same as LingquBtn1Click, for the lower row.
        if (string.IsNullOrEmpty(buttonEvent2Id))
        {
            return;
        }
        Debug.Log("lingqu2 " + buttonEvent2Id);
        Global.mInterClient.IconTalk("WarKing",string.Empty, buttonEvent2Id);
    }

    /// <summary>
    /// Expected format is upper:lower, each part eventId_state#itemId_count#... For
    /// ev1_E#1001_5#1002_1:ev2_O#2001_3, the upper button sends ev1 and is clickable, and its icons
    /// show 1001 with 5 and 1002 with no number. The lower row shows the claimed marker and item
    /// 2001 with 3.
    /// </summary>
    public void SetUI(string msg)
    {
        //先全部设置为不显示，等有需要显示的再显示
        for (int j = 0; j < upItemList.Count; j++)
        {
            upItemList[j].gameObject.SetActive(false);
        }
        for (int k = 0; k < downItemList.Count; k++)
        {
            downItemList[k].gameObject.SetActive(false);
        }

        //临时变量
        int id = 0;
        int num = 0;
        string buttonStr1 = null;
        string buttonStr2 = null;

        ///先把低面的ICON质量切出来
        int tipStartIndex = 0;
        // Everything from the first '?' on is dropped, but only when '?' is not the first
        // character.
        tipStartIndex = msg.IndexOf("?");
        if (tipStartIndex > 0)
        {
            msg = msg.Split('?')[0];
        }

        // Needs at least one ':' and a '_' in each row's first token, or the indexing below
        // throws.
        string[] split = msg.Split(':');
        string str1 = split[0];
        string str2 = split[1];
        split = str1.Split('#');

        //上面两个标题
        buttonEvent1Id = split[0].Split('_')[0];
        buttonStr1 = split[0].Split('_')[1];


        //切后面4个字符串，分别是物品ID和物品的数量
        if (split.Length > 1)
        {
            for (int i = 1; i < split.Length;i++)
            {
                // Only tokens 1 to 4 fill icons, each going to slot i - 1; later tokens are
                // ignored.
                if (i <= 4)
                {
                    try
                    {
                        id = Convert.ToInt32(split[i].Split('_')[0]);
                        num = Convert.ToInt32(split[i].Split('_')[1]);
                    }
                    catch (Exception e)
                    {
                        // A malformed token ends that row. Icons already set keep their values,
                        // and the remaining slots stay hidden.
                        Debug.Log(e.ToString());
                        break;
                    }
                    //设置上方ICON
                    SetIconInfo(upItemList[i - 1], id, shuliangUp[i - 1], num);
                }
            }
        }

        //下面两个标题
        split = str2.Split('#');
        buttonEvent2Id = split[0].Split('_')[0];
        buttonStr2 = split[0].Split('_')[1];

        //切后面4个数字
        if (split.Length > 1)
        {
            for (int i = 1; i < split.Length; i++)
            {
                if (i <= 4)
                {
                    try
                    {
                        id = Convert.ToInt32(split[i].Split('_')[0]);
                        num = Convert.ToInt32(split[i].Split('_')[1]);
                    }
                    catch (Exception e)
                    {
                        Debug.Log(e.ToString());
                        break;
                    }
                    //设置下方ICON
                    SetIconInfo(downItemList[i - 1], id, shuliangDown[i - 1], num);
                }
            }
        }
        //设置按钮状态
        SetBtnState(buttonStr1, yilingqu1, lingquBtn1);
        SetBtnState(buttonStr2, yilingqu2, lingquBtn2);
    }

    ///<summary>
    ///设置按钮状态
    ///</summary>
    void SetBtnState(string btnState, GameObject yilingqu, UISprite lingquBtn)
    {
        // O shows the claimed marker and hides the button. Any text other than E, D or O hides
        // both.
        switch (btnState)
        {
            //可点击的按钮
            case "E":
                yilingqu.SetActive(false);
                lingquBtn.spriteName = "lvanniu";
                lingquBtn.gameObject.SetActive(true);
                break;
            //不可点击的按钮
            case "D":
                yilingqu.SetActive(false);
                lingquBtn.spriteName = "huianniu";
                lingquBtn.gameObject.SetActive(true);
                break;
            //已领取
            case "O":
                yilingqu.SetActive(true);
                lingquBtn.gameObject.SetActive(false);
                break;
            default:
                yilingqu.SetActive(false);
                lingquBtn.gameObject.SetActive(false);
                break;
        }
    }

    ///<summary>
    ///设置显示ICON情况
    ///</summary>
    void SetIconInfo(EquipItem equipItem, int id, UILabel lbl, int num)
    {
        // An id of 0 or below hides the slot. A count of 1 or less shows no number.
        if (id > 0)
        {
            equipItem.gameObject.SetActive(true);
            StartCoroutine(Hczb_LoadIcon(equipItem, id));
        }
        else
        {
            equipItem.gameObject.SetActive(false);
        }
        if (num > 1)
        {
            lbl.text = num.ToString();
        }
        else
        {
            lbl.text = string.Empty;
        }
    }

    /// <summary>
    /// Waits one frame, then checks the item description cache. If the entry is missing, it
    /// requests it, waits half a second and starts a fresh copy of itself, so the check repeats
    /// until the entry is cached. Only then is the icon filled.
    /// </summary>
    IEnumerator Hczb_LoadIcon(EquipItem equipItem, int id)
    {
        yield return null;
        if (!Global.mInterClient.mItemDesp2.ContainsKey(id))
        {
            Global.mInterClient.GetItemDesp(id,string.Empty);
            yield return new WaitForSeconds(0.5f);
            StartCoroutine(Hczb_LoadIcon(equipItem, id));
            yield break;
        }
        equipItem.SetEquipInfo(id);
    }
}
