/*
 * Drives the talisman refinement panel: Start asks the server for data, and replies come in
 * through message 13314 for window 58. Each reply is routed by talk id to a handler that parses
 * '?', '#', '_' and '=' separated strings into labels, sprites and the experience bar. A cooldown
 * in seconds is kept in CDTime and counted down once per second by the BeginCD coroutine, which
 * every data or time reply restarts. Buttons send command strings back through the same IconTalk
 * call, and the confirm button sends the command last stored by TipsData. FaBaoUtil draws a level
 * up to 100 as three sprites and is shared with FaBaoSF.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class FaBao : MonoBehaviour {
    public GameObject TipsPanel;
    public GameObject ExpTex;

    public UILabel ZDL;
    public UILabel Exp;
    public UILabel CritPoint;
    public UILabel TipsText;
    public UILabel CommonJLButtonDesc;
    public UILabel ProJLButtonDesc;
    public UILabel mLabelCoolTime;
    public GameObject mLoading;
    public GameObject mFaBao;

    public List<UILabel> CurParam = new List<UILabel>();
    public List<UILabel> NextParam = new List<UILabel>();
    public List<UISprite> FaBaoName = new List<UISprite>();
    public List<UISprite> FaBaoTex = new List<UISprite>();
    public List<UISprite> CurLevel = new List<UISprite>();
    public List<UISprite> NextLevel = new List<UISprite>();
    public List<GameObject> JobAttack = new List<GameObject>();

    /// <summary>
    /// Cooldown seconds left; it is set from server replies and decremented by BeginCD.
    /// </summary>
    private int CDTime = 0;
    /// <summary>
    /// Command taken from the last tips reply; YesButton sends it back unchanged.
    /// </summary>
    private string ButtonMSG = string.Empty;

    /// <summary>
    /// Stays true until the first data reply has sized the bar and stored mExpSave and nextExpSave.
    /// Later replies only compare against those stored values and update ExpPercent; they don't
    /// resize the bar here.
    /// </summary>
    private bool FirstOpenFaBao = true;
    private int mExpSave = 0;
    private int nextExpSave = 0;
    private float ExpPercent = 0;

    private const string HELP_TEXT = "1.可选择消耗金币进行普通祭炼,或花费元宝进行高级祭炼\n2.祭炼基础经验为[ff0000] 50 [-],有一定几率出现暴击,获得多倍法宝经验\n(普通祭炼有几率出现[ff0000] 2 [-]倍暴击)\n(高级祭炼有几率出现[ff0000] 2 - 5 [-]倍暴击)\n3.每次祭炼增加一定冷却时间,当冷却时间超过[ff0000] 4 [-]小时后,才进入疲惫状态\n4.在疲惫状态时,无法祭炼,需要等待疲惫冷却时间归零后才可继续祭炼\n5.可花费元宝重置冷却时间,当日消除冷却时间需要花费的元宝随重置次数\n逐渐增加,每天最多重置[ff0000] 5 [-]次冷却时间,优先扣除绑定元宝";

    private void Awake()
    {
        // Paired with the removal in OnDestroy, so the listener lasts for the component's whole
        // life rather than only while it is enabled.
        ZalvaNo.MsgDispatch.AddListener(13314, OnNpcTalkWindow);
    }

    private void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener(13314, OnNpcTalkWindow);
    }

    private void Start()
    {
        // Requests the panel data; the reply comes back with talk id 0, whose handler hides
        // mLoading.
        Global.mInterClient.IconTalk("TalismanSystem", string.Empty, "100");
        mLabelCoolTime.text = "冷却 [fcf476]00:00:00[-]";
        CheckHasFaBao();
    }

    private void OnNpcTalkWindow( object param )
    {
        Dictionary<object, object> info = (Dictionary<object, object>)param;
        int windowid = (int)info["windowid"];
        int talkid = (int)info["talkid"];
        string talkmsg = (string)info["msg"];
        talkmsg = talkmsg.Split(new char[] { '?' }, System.StringSplitOptions.RemoveEmptyEntries)[0];

        // Only window 58 belongs to this panel. Every handler gets the full original message and
        // splits off the part before '?' itself.
        if (windowid != 58) return;
        switch (talkid)
        {
            case 0: FaBaoInit((string)info["msg"]); break;

            case 1: TipsData((string)info["msg"]); break;

            case 2: TimeChange((string)info["msg"]); break;

            case 10: CritData((string)info["msg"]); break;
        }
    }

    private void CheckHasFaBao()
    {
        // Item key -100 holds the talisman; without it the default sprites stay.
        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-100) && Global.mInterClient != null && Global.mInterClient.mMainCharacter != null)
        {
            switch (Global.mInterClient.mMainCharacter.mJob)
            {
                // Each job value picks its sprite set and shows just one of the three JobAttack
                // rows; any other job leaves the sprites and rows as they were.
                case 100:
                    FaBaoName[0].spriteName = FaBaoName[1].spriteName = "100_0";
                    FaBaoTex[0].spriteName = FaBaoTex[1].spriteName = "100";
                    JobAttack[0].SetActive(true);
                    JobAttack[1].SetActive(false);
                    JobAttack[2].SetActive(false);
                    break;

                case 101:
                    FaBaoName[0].spriteName = FaBaoName[1].spriteName = "101_0";
                    FaBaoTex[0].spriteName = FaBaoTex[1].spriteName = "101";
                    JobAttack[0].SetActive(false);
                    JobAttack[1].SetActive(true);
                    JobAttack[2].SetActive(false);
                    break;

                case 102:
                    FaBaoName[0].spriteName = FaBaoName[1].spriteName = "102_0";
                    FaBaoTex[0].spriteName = FaBaoTex[1].spriteName = "102";
                    JobAttack[0].SetActive(false);
                    JobAttack[1].SetActive(false);
                    JobAttack[2].SetActive(true);
                    break;
            }
            FaBaoName[0].MakePixelPerfect();
            FaBaoName[1].MakePixelPerfect();
            FaBaoTex[0].MakePixelPerfect();
            FaBaoTex[1].MakePixelPerfect();
        }
    }

    public void FaBaoInit( string msg )
    {
        mLoading.SetActive(false);
        // This reply is checked before mFaBao is shown, so the panel stays hidden. The error codes
        // below show the panel first and then alert.
        if (msg == "-1?_||")                       //炼器系统未开启
        {
            Global.Alert("炼器系统尚未开启");
            return;
        }
        mFaBao.SetActive(true);
        if (msg == "-1")                                 //没炼器或未正确穿戴
        {
            Global.Alert("无炼器或未正确穿戴炼器");
            return;
        }
        if (msg == "-2")                                  //等级错误
        {
            Global.Alert("炼器等级出现错误");
            return;
        }
        if (msg == "-3")                                  //无法获取属性
        {
            Global.Alert("无法获取炼器的属性");
            return;
        }
        if (msg == "0")                                     //炼器已满级
        {
            Global.Alert("您的炼器已满级");
            return;
        }
        // The part before '?' is split by '#' into current data and next-level data. The current
        // part reads level_exp_nextExp_commonText_proText_cooldownSeconds; for example
        // "12_30_100_a_b_600#..." gives level 12, 30 of 100 exp and 600 seconds of cooldown.
        string OwnParam = msg.Split('?')[0];
        string BaseMSG = OwnParam.Split('#')[0];
        string NextMSG = OwnParam.Split('#')[1];
        int CurLvl = 0;
        // A field that fails to parse leaves 0, because TryParse writes the default on failure.
        int.TryParse(BaseMSG.Split('_')[0], out CurLvl);
        int NextLvl = CurLvl + 1;
        // Both levels are capped at 100, the highest that FaBaoUtil.SetLevel draws, so at level
        // 100 the next level also shows 100.
        if (CurLvl > 100)
        {
            CurLvl = 100;
        }
        if (NextLvl > 100)
        {
            NextLvl = 100;
        }
        FaBaoUtil.SetLevel(CurLevel, CurLvl);
        FaBaoUtil.SetLevel(NextLevel, NextLvl);
        int currntExp = 0;
        int nextExp = 0;

        int.TryParse(BaseMSG.Split('_')[1], out currntExp);
        int.TryParse(BaseMSG.Split('_')[2], out nextExp);

        if (FirstOpenFaBao)
        {
            // The bar width is 117 scaled by the fraction done: 30 of 100 gives 35.1. The 0.001
            // floor keeps the scale above zero.
            ExpPercent = (float)currntExp / (float)nextExp;
            if (ExpPercent < 0.001f)
            {
                ExpPercent = 0.001f;
            }
            ExpTex.transform.localScale = new Vector3(117 * ExpPercent, 1, 1);
            mExpSave = currntExp;
            nextExpSave = nextExp;
            FirstOpenFaBao = false;
        }
        else
        {
            // With the same next-level target, only a changed exp updates ExpPercent and mExpSave.
            // A new target updates ExpPercent but leaves nextExpSave, which onAnimationHalf sets.
            if (nextExpSave == nextExp)
            {
                if (mExpSave != currntExp)
                {
                    ExpPercent = (float)currntExp / (float)nextExp;
                    mExpSave = currntExp;
                }
            }
            else
            {
                ExpPercent = (float)currntExp / (float)nextExp;
            }
        }

        Exp.text = BaseMSG.Split('_')[1] + " / " + BaseMSG.Split('_')[2];
        CommonJLButtonDesc.text = BaseMSG.Split('_')[3];
        ProJLButtonDesc.text = BaseMSG.Split('_')[4];
        // CDTime is replaced by the reply's seconds. Restarting BeginCD by name stops the running
        // countdown, so only one coroutine decrements CDTime.
        int.TryParse(BaseMSG.Split('_')[5], out CDTime);

        StopCoroutine("BeginCD");
        StartCoroutine("BeginCD");

        SetCurParam();
        // Next-level values follow the '=' in the part after '#'.
        SetNextParam(NextMSG.Split('=')[1]);

        // The combat value shown is the item type's base value from mItemDesp2 plus the item's own
        // value.
        if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-100))
        {
            InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[-100];
            ZDL.text = (Global.mInterClient.mItemDesp2[item.mTypeID].mComatEffectiveness + item.mComat_effectiveness).ToString();
        }
    }

    public void TipsData( string msg )
    {
        TipsText.text = msg.Split('?')[0];
        // Reply form is text?…_command#…; the command is the second '_' field of the part between
        // '?' and '#', kept for YesButton.
        ButtonMSG = msg.Split('?')[1].Split('#')[0].Split('_')[1];
        TipsPanel.SetActive(true);
    }

    public void TimeChange( string msg )
    {
        // Only the first '_' field before '?' is read, as seconds.
        int.TryParse(msg.Split('?')[0].Split('_')[0], out CDTime);
        StopCoroutine("BeginCD");
        StartCoroutine("BeginCD");
    }

    public void CritData( string msg )
    {
        CritPoint.text = msg.Split('?')[0];
        // Pops the crit panel up at scale 5. CancelInvoke resets the timer, so a new crit keeps
        // the panel visible for 3 seconds from the latest one.
        CritPoint.transform.parent.gameObject.transform.localScale = new Vector3(5, 5, 1);
        CritPoint.transform.parent.gameObject.SetActive(true);
        CancelInvoke("HideCritPanel");
        Invoke("HideCritPanel", 3);
    }

    private void HideCritPanel()
    {
        CritPoint.transform.parent.gameObject.SetActive(false);
    }

    private void onAnimationHalf( int nextexp )
    {
        // Shrinks the bar to nearly empty and records the new next-level target.
        ExpTex.transform.localScale = new Vector3(0.01f, 1, 1);
        nextExpSave = nextexp;
    }

    private void SetCurParam()
    {
        // Takes the description-table lock before the character item lock; code that takes both
        // should keep this order.
        lock (Global.mInterClient.mItemDesp2)
        {
            lock (Global.mInterClient.mMainCharacter.mItems)
            {
                if (Global.mInterClient.mMainCharacter.mItems.ContainsKey(-100))
                {
                    InterMsg.InterItem item = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[-100];
                    // Slots: 0 is hp, 2 and 3 are the ac and mac ranges, and 4 to 6 hold one job's
                    // attack range each. Slot 1 is not written here.
                    CurParam[0].text = item.mTalisman_hp.ToString();
                    CurParam[2].text = item.mTalisman_ac.ToString() + "-" + item.mTalisman_acm.ToString();
                    CurParam[3].text = item.mTalisman_mac.ToString() + "-" + item.mTalisman_macm.ToString();
                    switch (Global.mInterClient.mMainCharacter.mJob)
                    {
                        case 100:
                            CurParam[4].text = item.mTalisman_dc.ToString() + "-" + item.mTalisman_dcm.ToString();
                            break;

                        case 101:
                            CurParam[5].text = item.mTalisman_mc.ToString() + "-" + item.mTalisman_mcm.ToString();
                            break;

                        case 102:
                            CurParam[6].text = item.mTalisman_sc.ToString() + "-" + item.mTalisman_scm.ToString();
                            break;
                    }
                }
            }
        }
    }

    private void SetNextParam( string param )
    {
        // Fields are hp, the job attack pair (1 and 2), the ac pair (3 and 4) and the mac pair (5
        // and 6), written into the same label slots as SetCurParam.
        NextParam[0].text = param.Split('_')[0];
        NextParam[2].text = param.Split('_')[3] + "-" + param.Split('_')[4];
        NextParam[3].text = param.Split('_')[5] + "-" + param.Split('_')[6];
        switch (Global.mInterClient.mMainCharacter.mJob)
        {
            case 100:
                NextParam[4].text = param.Split('_')[1] + "-" + param.Split('_')[2];
                break;

            case 101:
                NextParam[5].text = param.Split('_')[1] + "-" + param.Split('_')[2];
                break;

            case 102:
                NextParam[6].text = param.Split('_')[1] + "-" + param.Split('_')[2];
                break;
        }
    }

    private IEnumerator BeginCD()
    {
        while (true)
        {
            // Decrements before showing, so a start of 3 shows 2, then 1, then zeros two seconds
            // later, which ends the coroutine.
            CDTime--;
            if (CDTime > 0)
            {
                SetCDTime();
                yield return new WaitForSeconds(1);
            }
            else
            {
                mLabelCoolTime.text = "冷却 [fcf476]00:00:00[-]";
                yield break;
            }
        }
    }

    private void SetCDTime()
    {
        // 3725 seconds gives 01:02:05; hours above 99 simply show more digits.
        int Hours = CDTime / 3600;
        int Minute = (CDTime % 3600) / 60;
        int Second = CDTime % 60;
        string HoursStr = Hours < 10 ? "0" + Hours : Hours.ToString();
        string MinuteStr = Minute < 10 ? "0" + Minute : Minute.ToString();
        string SecondStr = Second < 10 ? "0" + Second : Second.ToString();
        mLabelCoolTime.text = "冷却 [fcf476]" + HoursStr + ":" + MinuteStr + ":" + SecondStr + "[-]";
    }

    #region 按钮事件

    public void CoolTimeButtonClick()
    {
        Global.mInterClient.IconTalk("TalismanSystem", string.Empty, "restcd");
    }

    public void CommonJLButtonClick()
    {
        Global.mInterClient.IconTalk("TalismanSystem", string.Empty, "nup");
    }

    public void ProJLButtonClick()
    {
        Global.mInterClient.IconTalk("TalismanSystem", string.Empty, "suppre");
    }

    public void YesButton()
    {
        // Sends the command stored by the last TipsData call, or an empty string if none has
        // arrived yet.
        Global.mInterClient.IconTalk("TalismanSystem", string.Empty, ButtonMSG);
        TipsPanel.SetActive(false);
    }

    public void NoButton()
    {
        TipsPanel.SetActive(false);
    }

    public void HelpButtonClick()
    {
        PubHelp.Instance.ShowHelp("炼器说明", HELP_TEXT, 99, "Default", 792, 412, 1f);
    }

    #endregion

    public void ClickSound()
    {
        Global.OpenCloseSound();
    }

}

/// <summary>
/// Draws a level with three sprites: [0] a leading tens digit, [1] the ten mark or a round tens
/// digit, and [2] the units, ten or "bai" at 100.
/// </summary>
public class FaBaoUtil
{
    /// <summary>
    /// Traces: 7 shows only [2]="7"; 15 shows [1]="10", [2]="5"; 20 shows [1]="2", [2]="10"; 35
    /// shows "3", "10", "5"; 100 shows [1]="1", [2]="bai".
    /// </summary>
    public static void SetLevel( List<UISprite> levelSpriteList, int level )
    {
        if (level != 100)
        {
            // The units digit goes in [2]; zero maps to "10", so 10, 20 … 90 end in that sprite.
            switch (level % 10)
            {
                case 0: levelSpriteList[2].spriteName = "10"; break;
                case 1: levelSpriteList[2].spriteName = "1"; break;
                case 2: levelSpriteList[2].spriteName = "2"; break;
                case 3: levelSpriteList[2].spriteName = "3"; break;
                case 4: levelSpriteList[2].spriteName = "4"; break;
                case 5: levelSpriteList[2].spriteName = "5"; break;
                case 6: levelSpriteList[2].spriteName = "6"; break;
                case 7: levelSpriteList[2].spriteName = "7"; break;
                case 8: levelSpriteList[2].spriteName = "8"; break;
                case 9: levelSpriteList[2].spriteName = "9"; break;
            }
        }
        else
        {
            levelSpriteList[2].spriteName = "bai";
        }

        // For round tens, [1] gets the tens digit (10 gets none, 100 gets "1"). For any other
        // level above 10 it gets "10".
        if (level % 10 == 0)
        {
            switch (level / 10)
            {
                case 2: levelSpriteList[1].spriteName = "2"; break;
                case 3: levelSpriteList[1].spriteName = "3"; break;
                case 4: levelSpriteList[1].spriteName = "4"; break;
                case 5: levelSpriteList[1].spriteName = "5"; break;
                case 6: levelSpriteList[1].spriteName = "6"; break;
                case 7: levelSpriteList[1].spriteName = "7"; break;
                case 8: levelSpriteList[1].spriteName = "8"; break;
                case 9: levelSpriteList[1].spriteName = "9"; break;
                case 10: levelSpriteList[1].spriteName = "1"; break;
            }
        }
        else if (level > 10)
        {
            levelSpriteList[1].spriteName = "10";
        }

        // [0] gets a tens digit only above 20 and off round tens, as in 35 → "3".
        if (level % 10 != 0 && level > 20)
        {
            switch (level / 10)
            {
                case 2: levelSpriteList[0].spriteName = "2"; break;
                case 3: levelSpriteList[0].spriteName = "3"; break;
                case 4: levelSpriteList[0].spriteName = "4"; break;
                case 5: levelSpriteList[0].spriteName = "5"; break;
                case 6: levelSpriteList[0].spriteName = "6"; break;
                case 7: levelSpriteList[0].spriteName = "7"; break;
                case 8: levelSpriteList[0].spriteName = "8"; break;
                case 9: levelSpriteList[0].spriteName = "9"; break;
            }
        }

        // Up to 10 only [2] shows; 11 to 20 and round tens show [1] and [2]; all others show all
        // three. Sprites not set above keep their old names but are hidden in these cases.
        if (level < 11)
        {
            levelSpriteList[0].gameObject.SetActive(false);
            levelSpriteList[1].gameObject.SetActive(false);
            levelSpriteList[2].gameObject.SetActive(true);
        }
        else if (level < 21 || level % 10 == 0)
        {
            levelSpriteList[0].gameObject.SetActive(false);
            levelSpriteList[1].gameObject.SetActive(true);
            levelSpriteList[2].gameObject.SetActive(true);
        }
        else
        {
            levelSpriteList[0].gameObject.SetActive(true);
            levelSpriteList[1].gameObject.SetActive(true);
            levelSpriteList[2].gameObject.SetActive(true);
        }

        levelSpriteList[0].MakePixelPerfect();
        levelSpriteList[1].MakePixelPerfect();
        levelSpriteList[2].MakePixelPerfect();
    }
}
