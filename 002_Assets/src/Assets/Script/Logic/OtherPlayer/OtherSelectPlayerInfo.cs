/*
 * Shows a selected player's job icon, head, level, name, and HP and MP bars. InitInfo sets the
 * fixed parts once, and UpdateHpMp refreshes the bars, labels and head on every call from
 * OtherPlayerStatus.
 */
using UnityEngine;
using ZalvaNo;
using InterMsg;

public class OtherSelectPlayerInfo : MonoBehaviour
{
    public UISprite spriteHead;
    public UILabel labelName;
    public UILabel labelLevel;
    public UISprite spriteHp;
    public UISprite spriteMp;
    public UILabel labelCurrentHp;
    public UILabel labelMaxHp;
    public UILabel labelCurrentMp;
    public UILabel labelMaxMp;
    public UISprite JobSprite;

    public void InitInfo(DisplayObjectPlayer player, InterGhost interGhost)
    {
        // In that mode the level and name are masked, but the job icon and bars are still shown.
        if (Global.isInDominateTheWorld)
        {
            labelLevel.text = "?";
            labelName.text = "神秘人";
        }
        else
        {
            labelLevel.text = player.mLevel.ToString();
            labelName.text = Global.ChangeAreaNumber(interGhost.mName);
        }
        JobSprite.spriteName = Global.GetRoleJobSpriteName(player.mGhostJob);
        UpdateHpMp(player, interGhost);
    }

    /// <summary>
    /// HP comes from the display object and MP from the network ghost. Each bar is current divided
    /// by max. A zero max gives an empty bar and avoids a division by zero, and a negative ratio is
    /// clamped to 0. Example: 250 of 1000 HP gives a fillAmount of 0.25.
    /// </summary>
    public void UpdateHpMp(DisplayObjectPlayer player, InterGhost interGhost)
    {
        if (player.mMaxHp == 0)
        {
            spriteHp.fillAmount = 0;
        }
        else
        {
            float lProcess = ((float)player.mCurHp) / ((float)player.mMaxHp);
            if (lProcess < 0)
            {
                lProcess = 0;
            }
            spriteHp.fillAmount = lProcess;
        }

        labelCurrentHp.text = player.mCurHp.ToString();
        labelMaxHp.text = player.mMaxHp.ToString();

        int lCurMp = interGhost.mMp;
        int lMaxMp = interGhost.mMaxMp;

        if (lMaxMp == 0)
        {
            spriteMp.fillAmount = 0;
        }
        else
        {
            float lMpProcess = ((float)lCurMp) / ((float)lMaxMp);
            if (lMpProcess < 0)
            {
                lMpProcess = 0;
            }
            spriteMp.fillAmount = lMpProcess;
        }

        labelCurrentMp.text = lCurMp.ToString();
        labelMaxMp.text = lMaxMp.ToString();

        SetHead(interGhost);
    }
    /// <summary>
    /// Chooses the head from the dictionary for the ghost's gender, keyed by job. For any other
    /// gender value the sprite is left as it was, but it is still resized.
    /// </summary>
    private void SetHead(InterGhost ig)
    {
        if (ig.mGhostGender == (int)AppMsgName.Char_Gender.CG_BOY)
        {
            spriteHead.spriteName = Global.boyHeadDic[ig.mGhostJob];
        }
        else if (ig.mGhostGender == (int)AppMsgName.Char_Gender.CG_GIRL)
        {
            spriteHead.spriteName = Global.girlHeadDic[ig.mGhostJob];
        }
        spriteHead.MakePixelPerfect();
    }
}
