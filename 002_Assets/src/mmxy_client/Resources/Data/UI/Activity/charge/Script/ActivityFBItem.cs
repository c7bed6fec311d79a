/*
 * Shows one row of the activity list. fn_SetItemParm stores the row data with the source id,
 * writes the name, text, button label and remaining count, and fills the reward preview. The
 * button sends an NPC-talk event with that source id and then calls the controller's OpenFB.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using InterMsg;

public class ActivityFBItem : MonoBehaviour {
    public ActivityFBItemUI itemUI;
    private ActivityFBItemParam itemparam;
    public RewardItem PreItem;
    
    private Dictionary<object, object> dic = new Dictionary<object, object>();

    private string tempPanelParam = "[panel]元神殿堂_dilaofengmo[/panel][text][FFA500]开启等级:[-]25\n[FFA500]时间需求:[-]5分钟内通关\n[FFA500]消耗道具:[-]副本卷轴[00ff00]1[-]个[/text][item]10846[/item][text][FCF476]\n\n完成次数:[-][FF0000]0[-][FFFFFF]/2[-][/text][text][00ff00]小提示：若副本通关后没有领取奖励，奖励会自动发放到邮箱中哦[-][/text][button] 开始挑战_jrcbfb_1[/button]?_";

    void Start () 
    {
    }

    public void fn_SetItemParm( int srcid,ActivityFBItemParam param)
    {
        itemparam = param;
        itemparam.srcid = srcid;
        fnu_SetLabels();
        fn_SetIconAndNumAndEffect();
    }

    private void fnu_SetLabels()
    {
        string context = "[FF0000]";
        // Remaining uses are total minus used: any non-zero value is shown green, zero red; e.g.
        // total 2 and used 2 shows a red 0.
        if ((itemparam.totalTimes - itemparam.useTimes)!= 0)
        {
            context = "[00FF00]"; 
        }
        
        itemUI.u_itmeName.text = itemparam.itmeName;
        itemUI.u_context.text = itemparam.context;
        itemUI.u_btnText.text = itemparam.btn_text;
        itemUI.u_surplusNum.text = "剩余次数:    " + context + (itemparam.totalTimes - itemparam.useTimes).ToString() + "[-]  次";
    }

    //设置图标 和特效
    public void fn_SetIconAndNumAndEffect()
    {
        //添加了特效和物品的数量
        PreItem.AutoSetData(itemparam.ItemID, itemparam.ItemNum.ToString(), false);
    }

    private static InterMsg.InterItemDef GetItemDef(string name)
    {
        // Searches the shared item table linearly under a lock and returns the first name match;
        // throws when nothing matches.
        lock (Global.mInterClient.mItemDesp2)
        {
            Dictionary<int, InterMsg.InterItemDef> itemDesp = Global.mInterClient.mItemDesp2;
            foreach (int key in itemDesp.Keys)
            {
                if (itemDesp[key].mName == name)
                {
                    return itemDesp[key];
                }
            }
        }
        throw new System.Exception("Item Not Found " + name);
    }

    private void SetIcon(int mIconID)
    {
        MountAndWing.SetICON(itemUI.u_itemIcon, ToolsID2String.tran(mIconID), 32889);
    }

    public void OnButtonClick()
    {
        // The talk event is sent before OpenFB is called.
        Global.mInterClient.NpcTalk(itemparam.srcid, itemparam.btn_event);
        ActivityFBController.Instance.OpenFB();
    }

    //播放声音
    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
