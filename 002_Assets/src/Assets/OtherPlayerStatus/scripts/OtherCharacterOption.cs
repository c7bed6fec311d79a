/*
 * Fills a player card with name, level, job and guild, plus a portrait chosen by gender and job.
 * It also offers friend, whisper, team and trade actions. SetData stores the name that these
 * actions send, so it must run before any of them.
 */
using UnityEngine;
using InterMsg;
using ZalvaNo;
using System.Collections.Generic;

public class OtherCharacterOption : MonoBehaviour
{
    public UILabel nameLbl;
    public UILabel level;
    public UILabel job;
    public UILabel guildName;
    public UISprite touxiang;


    /// <summary>
    /// Empty until SetData runs; every action sends this name.
    /// </summary>
    public string characterName = string.Empty;
    public void SetPortrait(InterGhost interGhost)
    {
        SetGuildName(interGhost);
        int job = interGhost.mGhostJob;
        touxiang.gameObject.SetActive(true);
        int gender = interGhost.mGhostGender;
        // Gender values other than the two tested, or an unknown job, leave the previous portrait
        // sprite while still activating it.
        if (gender == Global.GENDER_MALE)
        {
            switch (job)
            {
                case Global.JOB_WARRIOR:
                    touxiang.spriteName = "MaleSoldiers";
                    break;
                case Global.JOB_MAGICOR:
                    touxiang.spriteName = "MaleMaster";
                    break;
                case Global.JOB_TAOIST:
                    touxiang.spriteName = "MalePriests";
                    break;
                default:
                    break;
            }
        }
        else if (gender == Global.GENDER_FEMALE)
        {
            switch (job)
            {
                case Global.JOB_WARRIOR:
                    touxiang.spriteName = "FemaleSoldiers";
                    break;
                case Global.JOB_MAGICOR:
                    touxiang.spriteName = "FemaleMaster";
                    break;
                case Global.JOB_TAOIST:
                    touxiang.spriteName = "FemalePriests";
                    break;
                default:
                    break;
            }
        }

    }

    public void SetData(InterGhost interGhost)
    {
        characterName = interGhost.mName;
        nameLbl.text = interGhost.mName;
        string levelText = interGhost.mLevel + "级";
        // The reborn count goes in front, so reborn 2 at level 85 gives "[2转]85级".
        if (interGhost.mRebornLevel > 0)
        {
            levelText = "[" + interGhost.mRebornLevel + "转]" + levelText;
        }
        level.text = levelText;

        switch (interGhost.mGhostJob)
        {
            case Global.JOB_WARRIOR:
                job.text = "战士";
                job.color = Color.red;
                break;
            case Global.JOB_MAGICOR:
                job.text = "法师";
                job.color = Color.cyan;
                break;
            case Global.JOB_TAOIST:
                job.text = "道士";
                job.color = Color.green;
                break;
            default:
                break;

        }
        SetPortrait(interGhost);
    }

    private void SetGuildName(InterGhost interGhost)
    {
        // An empty guild name shows "无"; a null name throws on Equals.
        guildName.text = interGhost.mGuildName.Equals(string.Empty) ? "无" : interGhost.mGuildName;
    }
    public void InFriend(GameObject obj)
    {
        MsgDispatch.SendMsg(32804, characterName, false);
    }
    public void PrivateTask(GameObject obj)
    {
        Whisper(characterName);
    }
    public void Team(GameObject obj)
    {
        // A stored group value of 0 means teaming was switched off, so an alert is shown instead
        // of an invite; with no stored key the invite is sent.
        if (PlayerPrefs.HasKey("group") && PlayerPrefs.GetInt("group") == 0)
        {
            Global.Alert("已关闭组队,请前往队伍界面勾选允许组队");
            return;
        }
        Global.mInterClient.FastTeam(characterName);
    }

    public void TransactionClick(GameObject obj)
    {
        Global.mInterClient.TradeInvite(characterName);
    }

    /// <summary>
    /// Static so other panels can open a private chat with a given name; it opens the chat window
    /// through the "afmenu" entry, with way and name in the extra properties.
    /// </summary>
    public static void Whisper(string name)
    {
        Dictionary<string, string> extendProp = new Dictionary<string, string>();
        extendProp["way"] = "私聊";
        extendProp["name"] = name;
        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, extendProp));
    }


}
