/*
 * Shows the result screen of a timed event. Init deserializes the result through
 * Global.ProtoDeserialize, fills the player's own rank and score, starts a countdown from nOutTime
 * and instantiates one RankList row per ranked player under mGrid. Update counts down in real
 * seconds and refreshes the label twice a second. Message 16128, heard only while enabled, closes
 * the "afmenu" window, and OnSure calls Fly on the client. RankList tints the top three rows and
 * shows a medal sprite instead of their number.
 */
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using ZalvaNo;

public class FightDragonCityOnNight : CustomBehavior
{
    public GameObject mRankList;
    public Transform mGrid;
    public UILabel mMyRankingLab;
    public UILabel mMyIntergralLab;
    public UILabel mLeftTimeLab;

    /// <summary>
    /// Fractional seconds left; curTime holds the rounded-up whole value shown in the label.
    /// </summary>
    private float timeCounter = 0f;
    private int curTime = 0;
    /// <summary>
    /// Seconds until the next label refresh.
    /// </summary>
    private float dealTime = 0.5f;


    void OnEnable()
    {
        ZalvaNo.MsgDispatch.AddListener(16128, this.OnMapEnter);
    }

    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener(16128, this.OnMapEnter);
    }

    private void OnMapEnter(object param = null)
    {
        UIManager.GetInstance().Close("afmenu");
    }

    void Update()
    {
        // Counting stops once curTime is 0 or less, so a result with nOutTime 0 never counts down.
        if (curTime > 0)
        {
            // Dividing by timeScale turns scaled delta time back into real seconds, so slowed or
            // sped-up game time doesn't change the countdown.
            timeCounter -= Time.deltaTime / Time.timeScale;
            dealTime -= Time.deltaTime / Time.timeScale;
            if (dealTime <= 0)
            {
                dealTime = 0.5f;
                // Rounded up: starting from 30, the label still reads 30 after 0.5 s and reads 29
                // after 1 s.
                curTime = Mathf.CeilToInt(timeCounter);
                mLeftTimeLab.text = curTime.ToString() + "秒";
            }
        }
    }

    public override void Init(object param)
    {
        Stream value = (Stream)param;
        Copy.Msg_S_C_Copy_Yzbl_Result stream_result = Global.ProtoDeserialize<Copy.Msg_S_C_Copy_Yzbl_Result>(value);

        mMyRankingLab.text = stream_result.nSelfRank.ToString();
        mMyIntergralLab.text = stream_result.nSelfScore.ToString();

        // Both counters start at the result's nOutTime seconds.
        timeCounter = curTime = stream_result.nOutTime;
        mLeftTimeLab.text = curTime.ToString() + "秒";

        List<Copy.sCopyMsgYzblRankInfo> rankInfo = stream_result.rankList;

        // Each row copies the mRankList template 70 units below the previous one, so the third row
        // (i = 2) sits at y = -140.
        for (int i = 0; i < rankInfo.Count; i++)
        {
            GameObject newRank = GameObject.Instantiate(mRankList) as GameObject;
            RankList rankList = newRank.GetComponent<RankList>();
            newRank.transform.parent = mGrid;
            newRank.transform.localScale = Vector3.one;
            newRank.transform.localPosition = new Vector3(0, -70 * i, 0);
            rankList.SetData(rankInfo[i].nRank, rankInfo[i].strPlayerName, rankInfo[i].nLevel, rankInfo[i].nJob, rankInfo[i].nScore);
        }

    }

    public void OnSure()
    {
        Global.mInterClient.Fly("any", 0, 0, 1, string.Empty, 10);
    }
}

public class RankList : MonoBehaviour
{
    public UISprite mRankSprite;
    public UILabel mRankLabel;
    public UILabel mPlayerName;
    public UILabel mLevel;
    public UILabel mJob;
    public UILabel mIntergral;

    public void SetData(int rank, string playerName, int level, int job, int intergral)
    {
        // Ranks 1, 2 and 3 hide the number label, show the matching medal sprite and tint every
        // text in their own colour. Other ranks show the plain number and untinted text.
        if (rank == 1)
        {
            mRankLabel.gameObject.SetActive(false);
            mRankSprite.gameObject.SetActive(true);
            mRankSprite.spriteName = "rank_num_1";
            mPlayerName.text = "[ff0000]" + playerName + "[-]";
            mLevel.text = "[ff0000]" + level.ToString() + "[-]";
            mIntergral.text = "[ff0000]" + intergral.ToString() + "[-]";
            // Jobs 100, 101 and 102 each have a label; any other value leaves mJob as it was.
            switch (job)
            {
                case 100:
                    mJob.text = "[ff0000]战士[-]";
                    break;

                case 101:
                    mJob.text = "[ff0000]法师[-]";
                    break;

                case 102:
                    mJob.text = "[ff0000]道士[-]";
                    break;
            }
        }
        else if (rank == 2)
        {
            mRankLabel.gameObject.SetActive(false);
            mRankSprite.gameObject.SetActive(true);
            mRankSprite.spriteName = "rank_num_2";
            mPlayerName.text = "[ff8400]" + playerName + "[-]";
            mLevel.text = "[ff8400]" + level.ToString() + "[-]";
            mIntergral.text = "[ff8400]" + intergral.ToString() + "[-]";
            switch (job)
            {
                case 100:
                    mJob.text = "[ff8400]战士[-]";
                    break;

                case 101:
                    mJob.text = "[ff8400]法师[-]";
                    break;

                case 102:
                    mJob.text = "[ff8400]道士[-]";
                    break;
            }
        }
        else if (rank == 3)
        {
            mRankLabel.gameObject.SetActive(false);
            mRankSprite.gameObject.SetActive(true);
            mRankSprite.spriteName = "rank_num_3";
            mPlayerName.text = "[f100ff]" + playerName + "[-]";
            mLevel.text = "[f100ff]" + level.ToString() + "[-]";
            mIntergral.text = "[f100ff]" + intergral.ToString() + "[-]";
            switch (job)
            {
                case 100:
                    mJob.text = "[f100ff]战士[-]";
                    break;

                case 101:
                    mJob.text = "[f100ff]法师[-]";
                    break;

                case 102:
                    mJob.text = "[f100ff]道士[-]";
                    break;
            }
        }
        else
        {
            mRankLabel.gameObject.SetActive(true);
            mRankSprite.gameObject.SetActive(false);
            mRankLabel.text = rank.ToString();
            mPlayerName.text = playerName;
            mLevel.text = level.ToString();
            mIntergral.text = intergral.ToString();
            switch (job)
            {
                case 100:
                    mJob.text = "战士";
                    break;

                case 101:
                    mJob.text = "法师";
                    break;

                case 102:
                    mJob.text = "道士";
                    break;
            }
        }
    }
}
