/*
 * Shows a selected monster's head texture, name, level, HP and owner name, along with its drop
 * list. InitInfo fills the panel, starts an asynchronous texture load, and sends the boss id to
 * the Lua side. The drop list reply comes back through MsgRecive into the award slots. Owner-name
 * updates arrive on their own event and are looked up again through the stored Monsterid.
 */
using UnityEngine;
using ZalvaNo;
using System;
using InterMsg;
using Common;
using System.Collections.Generic;
using System.IO;

public class OtherSelectMonsterInfo : MonoBehaviour
{
    public UISprite spriteHead;
    public UITexture monsterHead;
    public UILabel labelName;
    public UILabel labelTargetName;
    public UILabel labelLevel;
    public UISprite spriteHp;
    public UILabel labelCurrentHp;
    public UILabel labelMaxHp;
    public RewardItem[] awards;
    /// <summary>
    /// Set in InitInfo and used later as the mGhosts key when an owner-name update arrives.
    /// </summary>
    private int Monsterid;

    void Awake()
    {
        // This listener stays registered for the whole object lifetime, so updates are handled
        // even while the panel is hidden.
        ZalvaNo.MsgDispatch.AddListener((int)(AppMsgName.EventType.ON_TARGET_BOSS_ASCRIPTION_UPDATE), BossAscriptionUpdate);
    }

    void OnDestroy()
    {
        ZalvaNo.MsgDispatch.RemoveListener((int)(AppMsgName.EventType.ON_TARGET_BOSS_ASCRIPTION_UPDATE), BossAscriptionUpdate);
    }

    void OnEnable()
    {
        // Lua replies are only handled while the panel is enabled.
        ZalvaNo.MsgDispatch.AddListener((int)AppMsgName.Action.AN_CLIENTLUA, MsgRecive);
    }

    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener((int)AppMsgName.Action.AN_CLIENTLUA, MsgRecive);
    }
    /// <summary>
    /// Expects a dictionary with windowid, talkid and msg. Only a COMMON_WINDOW message with
    /// BOSS_AWARD is deserialized as a drop list; all others are ignored.
    /// </summary>
    private void MsgRecive(object param)
    {
        Dictionary<object, object> param1 = (Dictionary<object, object>)param;
        int windowID = (int)param1["windowid"];
        int talkid = (int)param1["talkid"];
        Stream stream = (Stream)param1["msg"];
        if (windowID == (int)AppMsgName.LuaWindowID.COMMON_WINDOW)
        {
            if (talkid == (int)AppMsgName.LuaTalkID.BOSS_AWARD)
            {
                Msg_S_C_Boss_Drop_List data = Global.ProtoDeserialize<Msg_S_C_Boss_Drop_List>(stream);
                MonsterAwardInit(data.droplist);
            }
        }
    }
    /// <summary>
    /// Reads the owner name again from the ghost table. Any exception, such as the monster no
    /// longer being in mGhosts, clears the label instead of failing.
    /// </summary>
    void BossAscriptionUpdate(object param)
    {
        try
        {

            string TargetName = Global.mInterClient.mMap.mGhosts[Monsterid.ToString()].TargetName;
            if (TargetName == string.Empty)
            {
                labelTargetName.text = string.Empty;
            }
            else
            {
                labelTargetName.text = "(" + Global.GetNameNOAreaCode(TargetName) + ")";
            }
        }
        catch
        {
            labelTargetName.text = string.Empty;
        }
    }
    /// <summary>
    /// Also hides the award slots of the previous monster before the new drop list request is sent,
    /// so old rewards are not shown while the reply is pending.
    /// </summary>
    public void InitInfo(DisplayObjectPlayer player, InterGhost interGhost)
    {
        labelLevel.text = player.mLevel.ToString();

        //*****添加boss头像
        Monsterid = (int)interGhost.mID;
        string name = Global.RemoveLastNum(interGhost.mName);
        labelName.text = name;
        string TargetName = interGhost.TargetName;
        if (TargetName == null || TargetName == string.Empty)
        {
            labelTargetName.text = string.Empty;
        }
        else
        {
            labelTargetName.text = "(" + Global.GetNameNOAreaCode(TargetName) + ")";
        }
        SetTexture(interGhost.mCloth);
        UpdateHpMp(player, interGhost);
        MonsterAwardHide();
        Msg_C_S_Send_Boss_Id data = new Msg_C_S_Send_Boss_Id();
        data.nMonId = interGhost.monid;
        // The reply to this request is handled in MsgRecive.
        Global.SendLuaMsg("Common", (int)AppMsgName.CommonLuaCode.Msg_C_S_Send_BossDropList, data);
    }

    private void MonsterAwardHide()
    {
        if (awards != null)
        {
            for (int i = 0; i < awards.Length; i++)
            {
                awards[i].gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Shows one slot per drop entry in order and hides the rest. Example: 3 drops with 5 slots
    /// shows slots 0 to 2 and hides slots 3 and 4.
    /// </summary>
    void MonsterAwardInit(List<sBossDropList> awarddata)
    {
        for (int i = 0; i < awarddata.Count; i++)
        {
            awards[i].gameObject.SetActive(true);
            awards[i].AutoSetData(awarddata[i].nItemId, "0");
        }
        for (int i = awarddata.Count; i < awards.Length; i++)
        {
            awards[i].gameObject.SetActive(false);
        }
    }

    /// <summary>
    /// Builds the path from the cloth id. Example: 1203 gives "data/moster/1203.png". The texture
    /// arrives later in LoadTextureDone.
    /// </summary>
    private void SetTexture(int id)
    {
        string url = "data/moster/" + id + ".png";
        Global.netload.LoadData(url, LoadTextureDone, null, true);
    }

    /// <summary>
    /// A null result or a failed conversion leaves the previous texture in place.
    /// </summary>
    private void LoadTextureDone(object retValue, object param)
    {
        byte[] result = (byte[])retValue;

        if (null != result)
        {
            Texture2D t = Global.byte2texture(result);
            if (t != null)
            {
                monsterHead.mainTexture = t;
                monsterHead.MakePixelPerfect();
            }
        }
    }

    /// <summary>
    /// Same HP bar rule as the player panel: a zero max gives an empty bar and a negative ratio is
    /// clamped to 0. Monsters have no MP bar.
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
    }
}
