/*
 * Draws one recharge tier row: SetData fills the price, button mode and reward icons, and LingQu
 * acts on the button mode. A claimable tier sends a reward request with this row's number; any
 * other tier opens the recharge page of the opening-event menu.
 */
using UnityEngine;
using System.Collections.Generic;
using ZalvaNo;
using MessagePack;
public class DBTHObj : MonoBehaviour
{
    public GameObject rewardItme;
    public UILabel rightZiLbl;
    public UISprite LQButtonBG;
    public Transform ItemTran;
    public UIGrid mGrid;
    string ButtonStr = string.Empty;
    int buttonItem;
    public UILabel buttonLB;
    //物品奖励
    List<GameObject> rewardList = new List<GameObject>();
    GameObject go;
    public GameObject btnEffect;
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    void OnDestroy()
    {
        rewardList.Clear();
    }

    public void SetData(int i, int price, string msg, List<itemList> item)
    {
        // The row number given by DBTH is kept and sent as nIndex when claiming.
        buttonItem = i;
        rightZiLbl.text = price.ToString() + "元";
        // Only "E" makes the row claimable and shows the button effect; any other value shows the
        // recharge button.
        if (msg == "E")
        {
            buttonLB.text = "领取";
            ButtonStr = "领取";
            btnEffect.SetActive(true);
        }
        else
        {
            buttonLB.text = "充值";
            ButtonStr = "充值";
            btnEffect.SetActive(false);
        }
        for (int j = 0; j < item.Count; j++)
        {
            // Existing reward children are reused when their count already matches the item count;
            // otherwise new ones are added to rewardList.
            if (ItemTran.childCount != item.Count)
            {
                go = (GameObject)Instantiate(rewardItme);
                go.transform.parent = ItemTran;
                go.transform.localScale = Vector3.one;
                rewardList.Add(go);
            }
            RewardItem mrewarditem = rewardList[j].GetComponent<RewardItem>();
            int ItemID = item[j].nId;
            itemList ll = item[j];
            // bBind is an int from the server; only a value of 1 is passed on as bound.
            mrewarditem.AutoSetData(ItemID, ll.nNum.ToString(), item[j].bBind == 1);
        }
        mGrid.Reposition();
    }

    void Selected_Click(GameObject obj)
    {

    }
    public struct itemList
    {
        public int nId;
        public int nNum;
        public int bBind;
    }

    public void LingQu()
    {
        // The mode comes from the text stored by SetData, so before SetData runs neither case
        // matches and a click does nothing.
        switch (ButtonStr)
        {
            case "领取":
                SinglePay.Msg_C_S_SinglePay_GetRewards msg = new SinglePay.Msg_C_S_SinglePay_GetRewards();
                msg.nIndex = buttonItem;
                Global.SendLuaMsg("SinglePay", 201, msg);
                break;
            case "充值":
                UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", (string)null, (object)"充值"));
                break;
        }
    }

    public void RefreshButton(int num)
    {
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
