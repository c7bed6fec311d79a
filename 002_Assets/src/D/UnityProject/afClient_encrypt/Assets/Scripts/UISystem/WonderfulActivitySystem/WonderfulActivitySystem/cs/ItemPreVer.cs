/*
 * Draws one reward tier of an activity. SetData fills the labels, rebuilds the reward icons and
 * sets the claim controls, and it stores the type id and needed value. BtnOnClick later uses those
 * values to request the award through a WonderfulAct message. If the button carries the recharge
 * caption, it opens the recharge menu instead. Type 26 maps award states differently from every
 * other type.
 */
using ZalvaNo;
using UnityEngine;

public class ItemPreVer : MonoBehaviour
{
    public UILabel shuoming;
    public UILabel value;
    public UILabel getNum;
    public GameObject rewardPre;
    public GameObject btn;
    public GameObject btnEffect;
    public UILabel btnLab;
    public UISprite finishBG;

    public UIGrid rewardGrid;

    private int mType;
    private int mValue;

    public void SetData(WonderfulAct.sActGradeInfo rewardList, int typeId)
    {
        mType = typeId;
        mValue = rewardList.nNeedValue;

        // The count label appears only when at least one claim is available. For example, 2 shows
        // the green text with 2, and 0 hides the label.
        if(rewardList.nCanGiveAward > 0)
        {
            getNum.text = "[00ff00]当前可领：" + rewardList.nCanGiveAward + "次";
            getNum.gameObject.SetActive(true);
        }
        else
        {
            getNum.gameObject.SetActive(false);
        }

        // strGradeExp is split on underscores. "A_B" gives description A and value B. Text without
        // an underscore gives an empty value, and any parts after the second are ignored.
        var shuomings = rewardList.strGradeExp.Split('_');
        shuoming.text = shuomings[0];
        if (shuomings.Length > 1)
        {
            value.text = shuomings[1];
        }
        else
        {
            value.text = string.Empty;
        }

        // Old icons are destroyed first, so a reused row drops the previous tier's rewards.
        // Reposition then lays out the new children.
        NGUITools.DestroyChildren(rewardGrid.transform);
        for (int i = 0; i < rewardList.awardlist.Count; i++)
        {
            GameObject pre = GameObject.Instantiate(rewardPre) as GameObject;
            pre.transform.parent = rewardGrid.transform;
            pre.transform.localScale = Vector3.one;
            RewardItem item = pre.GetComponent<RewardItem>();
            item.AutoSetData(rewardList.awardlist[i].nItemId, rewardList.awardlist[i].nCount.ToString(), rewardList.awardlist[i].nBind == 1);
        }
        rewardGrid.Reposition();
        if (typeId != 26)
        {
            // States 0, 1 and 2 show the incomplete mark, the claim button with its effect, or the
            // complete mark. Other values leave the widgets as they were.
            switch (rewardList.nAwardState)
            {
                case 0:
                    btn.SetActive(false);
                    finishBG.spriteName = "icon_incomplete";
                    finishBG.gameObject.SetActive(true);
                    btnEffect.SetActive(false);
                    break;
                case 1:
                    btn.SetActive(true);
                    finishBG.gameObject.SetActive(false);
                    btnEffect.SetActive(true);
                    break;
                case 2:
                    btn.SetActive(false);
                    finishBG.spriteName = "icon_complete";
                    finishBG.gameObject.SetActive(true);
                    btnEffect.SetActive(false);
                    break;
            }
        }
        else
        {
            // For type 26, state 0 keeps the button visible with a recharge caption instead of the
            // incomplete mark. State 1 sets the claim caption.
            switch (rewardList.nAwardState)
            {
                case 0:
                    btn.SetActive(true);
                    btnLab.text = "充值";
                    finishBG.gameObject.SetActive(false);
                    btnEffect.SetActive(false);
                    break;
                case 1:
                    btn.SetActive(true);
                    btnLab.text = "领取";
                    finishBG.gameObject.SetActive(false);
                    btnEffect.SetActive(true);
                    break;
                case 2:
                    btn.SetActive(false);
                    finishBG.spriteName = "icon_complete";
                    finishBG.gameObject.SetActive(true);
                    btnEffect.SetActive(false);
                    break;
            }
        }
    }

    public void BtnOnClick()
    {
        Global.OpenCloseSound();

        // The branch is chosen by the caption text, so the caption acts as the button's state.
        if (btnLab.text == "充值")
        {
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
        }
        else
        {
            WonderfulAct.Msg_C_S_Get_Award getAward = new WonderfulAct.Msg_C_S_Get_Award();
            getAward.nType = mType;
            getAward.nValue = mValue;
            Global.SendLuaMsg<WonderfulAct.Msg_C_S_Get_Award>("WonderfulAct", 102, getAward);
        }
    }
}
