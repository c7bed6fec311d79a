/*
 * Drives the guild red-packet panel: it shows the server's limits and remaining packet count,
 * counts down the time left, lists send and grab logs, and checks a send request before passing it
 * to GuildUtil. UpdateMainInfo stores the latest info message, which RodRedPackage and
 * SendRedPackage read later, so it has to arrive before either is used. The log methods clone one
 * label per entry into the table. Each table reposition restarts a coroutine that sets the scroll
 * bar from how many labels exist.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using System.Text;

public class GuildRedPacket : MonoBehaviour
{
    public UILabel mSendRedPackageMomeyInput;
    public UILabel mSendRedPackageNumInput;
    public UITable Table;
    public UIScrollBar ScrollBar;

    /// <summary>
    /// Cached in Start; the log methods parent new labels to it.
    /// </summary>
    Transform tableTf;


    public UILabel RedPackageLablePrefab;

    public UIWidget HaveRedPackage;

    public UILabel RedpackageCountDown;


    public UILabel RedPackageNum;

    public GameObject HelpButton;

    /// <summary>
    /// Seconds left, set from nRemainTime and decremented once per second by BeginCD.
    /// </summary>
    int CDTime;

    /// <summary>
    /// Reused by SetCDTime, which empties it on each tick.
    /// </summary>
    StringBuilder sb = new StringBuilder();

    /// <summary>
    /// Every label created by the two log methods; its count decides the scroll bar state.
    /// </summary>
    List<UILabel> RedPackageLables = new List<UILabel>();

    GRedPacketMsg.Msg_S2C_GRedPacket_Update_Info GRedPacketUpdateInfo;

    WaitForEndOfFrame waitforendframe = new WaitForEndOfFrame();

    WaitForSeconds waitForSeconds = new WaitForSeconds(0.02f);

    void Start()
    {
        // Hooking onRepositionTable here means every table relayout triggered by the log methods
        // also updates the scroll bar.
        Table.onReposition += onRepositionTable;
        tableTf = Table.transform;

        UIEventListener.Get(HelpButton).onPress = Btn_InfoPress;
    }

    public void UpdateMainInfo(GRedPacketMsg.Msg_S2C_GRedPacket_Update_Info data)
    {
        GRedPacketUpdateInfo = data;

        // The limits are written into the inputs only when they are empty, so text the player has
        // typed survives later updates.
        if (string.IsNullOrEmpty(mSendRedPackageMomeyInput.text))
        {
            mSendRedPackageMomeyInput.text = data.nMinMoney + "元宝起";
        }

        if (string.IsNullOrEmpty(mSendRedPackageNumInput.text))
        {
            mSendRedPackageNumInput.text = data.nMinCount + "-" + data.nMaxCount + "个红包";
        }

        RedPackageNum.text = "[00ff00]" + data.nCurCount + "[-][fff59f]个[-]";

        CDTime = data.nRemainTime;
        // A coroutine started by name can only be stopped by name, so stopping it first keeps a
        // single countdown running when updates repeat.
        StopCoroutine("BeginCD");
        StartCoroutine("BeginCD");
    }

    void onRepositionTable()
    {
        StopCoroutine("UpdateScrollBar");
        StartCoroutine("UpdateScrollBar");
    }

    /// <summary>
    /// Waits to the end of the frame and then another 0.02 s so the table layout has settled. With
    /// fewer than 15 labels it sets value and bar size to 0; otherwise it sets both to 1.
    /// </summary>
    IEnumerator UpdateScrollBar()
    {
        yield return waitforendframe;
        yield return new WaitForSeconds(0.02f);
        if (RedPackageLables.Count < 15)
        {
            ScrollBar.value = 0;
            ScrollBar.barSize = 0;
        }
        else
        {
            ScrollBar.value = 1;
            ScrollBar.barSize = 1;
        }
    }
    IEnumerator BeginCD()
    {
        if (!HaveRedPackage.gameObject.activeSelf)
        {
            HaveRedPackage.gameObject.SetActive(true);
        }
        while (true)
        {
            // Decrements before checking, so the first label shows one second less than received;
            // a received value of 1 or less hides the panel at once.
            CDTime--;
            if (CDTime > 0)
            {
                SetCDTime();
                yield return new WaitForSeconds(1);
            }
            else
            {
                if (HaveRedPackage.gameObject.activeSelf)
                {
                    HaveRedPackage.gameObject.SetActive(false);
                }
                break;
            }
        }
    }

    void SetCDTime()
    {
        // Example: 3725 s gives h = 1, m = 125 / 60 = 2 and s = 5, shown as 01:02:05. The format
        // "#00" pads to two digits but does not truncate, so 100 hours shows as 100.
        int h = CDTime / 3600;
        int m = (CDTime % 3600) / 60;
        int s = CDTime % 60;

        sb.Remove(0, sb.Length);

        sb.Append("[00ff00]");
        sb.Append(h.ToString("#00"));
        sb.Append(":");
        sb.Append(m.ToString("#00"));
        sb.Append(":");
        sb.Append(s.ToString("#00"));
        sb.Append("[-]");

        RedpackageCountDown.text = sb.ToString();
    }

    /// <summary>
    /// Adds one label per entry, its text chosen by bSend. An empty list adds nothing but still
    /// repositions the table, which restarts UpdateScrollBar through onRepositionTable.
    /// </summary>
    public void UpdateAnswerLog(GRedPacketMsg.Msg_S2C_RedPacket_Answer_Log data)
    {
        int LogCount = data.logList.Count;
        for (int i = 0; i < LogCount; i++)
        {
            UILabel lable = GameObject.Instantiate(RedPackageLablePrefab) as UILabel;
            lable.transform.parent = tableTf;
            lable.transform.localPosition = Vector3.zero;
            lable.transform.localScale = Vector3.one;
            lable.gameObject.SetActive(true);
            RedPackageLables.Add(lable);

            if (data.logList[i].bSend)
            {
                lable.text = AFUtils.BuildString(new string[]{ "[ff8400]", data.logList[i].strPlayerName, "[-]发了[00ff00]", data.logList[i].nMoney.ToString(), "[-]元宝" });
            }
            else 
            {
                lable.text = AFUtils.BuildString(new string[] { "[ff8400]", data.logList[i].strPlayerName, "[-]抢了[ffd800]", data.logList[i].nMoney.ToString(), "[-]元宝" });
            }

        }
        Table.repositionNow = true;
    }

    /// <summary>
    /// Same flow as UpdateAnswerLog; the two differ only in the verb used for entries whose bSend
    /// is false.
    /// </summary>
    public void UpdateAddLog(GRedPacketMsg.Msg_S2C_RedPacket_Add_Log data)
    {
        int LogCount = data.logList.Count;
        for (int i = 0; i < LogCount; i++)
        {
            UILabel lable = GameObject.Instantiate(RedPackageLablePrefab) as UILabel;
            lable.transform.parent = tableTf;
            lable.transform.localPosition = Vector3.zero;
            lable.transform.localScale = Vector3.one;
            lable.gameObject.SetActive(true);
            RedPackageLables.Add(lable);

            if (data.logList[i].bSend)
            {
                lable.text = AFUtils.BuildString(new string[] { "[ff8400]", data.logList[i].strPlayerName, "[-]发了[00ff00]", data.logList[i].nMoney.ToString(), "[-]元宝" });
            }
            else
            {
                lable.text = AFUtils.BuildString(new string[] { "[ff8400]", data.logList[i].strPlayerName, "[-]领了[ffd800]", data.logList[i].nMoney.ToString(), "[-]元宝" });
            }
        }

        Table.repositionNow = true;
    }
    public void Explain()
    {
        PubHelp.Instance.ShowHelp("公会红包", "1、所有公会成员可发红包，所有会员可参与抢红包；\n2、每次红包金额1000元宝起，可发送10~50个红包数；\n3、发送的红包若在24小时后没有领取完，则会通过邮件返还。", 150, "Default", 792, 412, 1);
    }

    /// <summary>
    /// Shows the help text while the button is held down and closes it on release.
    /// </summary>
    public void Btn_InfoPress(GameObject g, bool State)
    {
        if (State)
        {
            PubHelp.Instance.ShowHelp("公会红包", "1、所有公会成员可发红包，所有会员可参与抢红包；\n2、每次红包金额1000元宝起，可发送10~50个红包数；\n3、发送的红包若在24小时后没有领取完，则会通过邮件返还。", 150, "Default", 792, 412, 1);
            Global.OpenCloseSound();
        }
        else
        {
            PubHelp.Instance.Close();
        }
    }

    /// <summary>
    /// Does nothing until UpdateMainInfo has stored info. With no packets left it shows an alert;
    /// otherwise it asks the server to grab one.
    /// </summary>
    public void RodRedPackage()
    {
        Debug.Log("RodRedPackage");

        if (GRedPacketUpdateInfo != null)
        {
            if (GRedPacketUpdateInfo.nCurCount <= 0)
            {
                Global.Alert("无可领取红包");
            }
            else
            {
                GuildUtil.ReqGuildRobRedPackage();
            }
        }
    }

    public void RedPackageMomeyChangeOrSubmit()
    {

    }

    public void RedPackageCountChangeOrSubmit()
    {

    }

    public void SendRedPackage()
    {
        int Momey = 0;
        // A failed parse leaves 0, so the prefilled hint text, which is not a number, fails the
        // minimum-money check below whenever nMinMoney is positive.
        bool ret = int.TryParse(mSendRedPackageMomeyInput.text, out Momey);

        int num = 0;
        bool ret1 = int.TryParse(mSendRedPackageNumInput.text, out num);

        StringBuilder sb = new StringBuilder();
        // Checks run in this order: money minimum, count minimum, count maximum, then balance; the
        // first failure shows an alert and returns. For example, with limits 10 to 50, a count of
        // 60 passes the first two checks and stops at the maximum.
        if (Momey < GRedPacketUpdateInfo.nMinMoney)
        {
            sb.Append("至少发送");
            sb.Append(GRedPacketUpdateInfo.nMinMoney);
            sb.Append("元宝");
            Global.Alert(sb.ToString());
            return;
        }

        if (num < GRedPacketUpdateInfo.nMinCount)
        {
            sb.Append("红包数量不能小于");
            sb.Append(GRedPacketUpdateInfo.nMinCount);
            sb.Append("个");
            Global.Alert(sb.ToString());
            return;
        }

        if (num > GRedPacketUpdateInfo.nMaxCount)
        {
            sb.Append("红包数量不能大于");
            sb.Append(GRedPacketUpdateInfo.nMaxCount);
            sb.Append("个");
            Global.Alert(sb.ToString());
            return;
        }

        // When the amount exceeds the character's mVCoin, a confirm window is sent instead of the
        // request, and its button runs ConfirmRecharge.
        if (Momey > Global.mInterClient.mMainCharacter.mVCoin)
        {
            ConfirmWindowParam param = new ConfirmWindowParam();
            param.text = "很遗憾，您的元宝不足";
            param.enterTitle = "充值";
            param.clickbutton = ConfirmRecharge;
            ZalvaNo.MsgDispatch.SendMsg(32879, param, false);
            return;
        }

        GuildUtil.ReqGuildSendRedPackage(Momey, num);
    }

    /// <summary>
    /// Opens the recharge menu only when the player confirmed.
    /// </summary>
    public void ConfirmRecharge(bool choose)
    {
        if (!choose) return;

        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("开服活动", null, "充值"));
    }

    public void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
