/*
 * Runs a panel that shows a tower's cleared count, animates a progress bar up to that count,
 * cycles fire sprite frames, and sends the player into the instance when they stand near the
 * entrance. Init unpacks a dictionary into ShowSpriteTower, which parses the message and arms the
 * bar animation that Update then plays frame by frame. GotoTheFb checks the player's distance to a
 * matching map entity before talking to the NPC stored in mSrcid.
 */
using UnityEngine;
using System.Collections.Generic;

public class SpriteTower : CustomBehavior
{

    public Transform mTextPanel;
    public UILabel mTongguanLabel;
    public UILabel mSpriteLabel;
    public int mSrcid;

    public List<UISprite> mFireList = new List<UISprite>();
    public int mUpdateID = 0;
    public float mFireUpdateTime = 0;

    public bool mShowSpriteTowerUI = false;

    public UIPanel mFloorProcessPanel;
    public GameObject mProcessLine;
    private float mProcessWidth;
    private float mAddNum = 0;
    private bool mMoveProcessFlag = false;

    private void Update()
    {
        if (mMoveProcessFlag)
        {
            if (mFloorProcessPanel.baseClipRegion.z < mProcessWidth)
            {
                mFloorProcessPanel.baseClipRegion += new Vector4(0, 0, mAddNum, 0);
                mProcessLine.transform.localPosition = new Vector3(mFloorProcessPanel.baseClipRegion.z / 2 - 5, 0, -1);
            }
            else
            {
                mMoveProcessFlag = false;
            }
        }


        if (mFireUpdateTime < 0.2f)
        {
            // Dividing by timeScale makes the fire frames advance at a steady real-time pace even
            // when the game's time scale changes.
            mFireUpdateTime += Time.deltaTime / Time.timeScale;
        }
        else
        {
            mFireUpdateTime = 0;
            mUpdateID++;
            for (int i = 0; i < mFireList.Count; i++)
            {
                // Only the last character of each sprite name is replaced, so names must end in a
                // single-digit frame number. The suffixes cycle from 1 to 6 because the counter
                // drops to 0 after frame 6 is applied.
                mFireList[i].spriteName = mFireList[i].spriteName.Substring(0, mFireList[i].spriteName.Length - 1) + mUpdateID;
            }

            if (mUpdateID == 6)
            {
                mUpdateID = 0;
            }
        }
    }

    public override void Init(object param)
    {
        Dictionary<object, object> data = param as Dictionary<object, object>;
        // srcid must be boxed as a uint, because the unboxing cast fails for any other numeric
        // type.
        ShowSpriteTower((uint)data["srcid"], (string)data["msg"]);
		AfMenuController.SetTitleLabelSpacingX(0);
    }

    public void ShowSpriteTower(uint srcid, string msg)
    {
        mSrcid = (int)srcid;
        // The text before the first '?' is split on '_'. The third field is shown and parsed as
        // the count, and the fourth fills mSpriteLabel, so "x_y_12_3?z" gives "12" and "3".
        string[] result = msg.Split('?');
		string[] results = result[0].Split('_');
        mTongguanLabel.text = results[2];

        int count = 0;
        int.TryParse(results[2], out count);
        if (count == 0)
        {
            // A zero or unparseable count collapses the clip region to width 1 and starts no
            // animation.
            mFloorProcessPanel.baseClipRegion = new Vector4(1, 0, 1, 60);
        }
        else
        {
            // The step is a fixed fraction of the target width, so the bar always takes about
            // 1136/20 ≈ 57 frames: count 25 gives width 568 and a step of 10.
            mProcessWidth = 1136 * (count / 50.0f);
            mAddNum = (count / 50.0f) * 20f;
            mMoveProcessFlag = true;

        }


        mSpriteLabel.text = results[3];
    }

    public void CloseSpriteTower()
    {

    }

    public void GotoTheFb()
    {
        bool isencounter = false;
        lock (Global.mInterClient.mMap.mGhosts)
        {
            foreach (InterMsg.InterGhost ghost in Global.mInterClient.mMap.mGhosts.Values)
            {
                if (ghost.mType == 500 && !string.IsNullOrEmpty(ghost.mName) && ghost.mName.Contains("元神殿堂"))
                {
                    isencounter = true;
                    // Only the first matching entity is checked. A gap of more than 5 logic units
                    // on either axis stops with an alert.
                    if (Mathf.Abs(DisplayMap.mTarget.mLogicPositionX - ghost.mX) > 5 || Mathf.Abs(DisplayMap.mTarget.mLogicPositionY - ghost.mY) > 5)
                    {
                        Global.Alert("少侠，您离入口NPC太远了！");
                        return;
                    }
                    break;
                }
            }
        }

        if (!isencounter)
        {
            Global.Alert("少侠，您离入口NPC太远了！");
            return;
        }

        ClosePublicPanel();
        Global.mInterClient.NpcTalk(mSrcid, "ry101");

        DisplayMap.mFlyToFight = true;
        XmlDataParse xmlData = GameObject.Find("Game").GetComponent<XmlDataParse>();
        if (xmlData != null)
        {
            xmlData.PlayFlyEffect();
        }
    }

    public static void ClosePublicPanel()
    {
        UIManager.GetInstance().Close("afmenu");
    }

    public void OtherClick()
    {

    }

    private void PlaySound()
    {
        Global.OpenCloseSound();
    }
}
