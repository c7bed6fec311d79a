/*
 * Drives a cycle-of-rebirth upgrade window: it asks a Lua-side "RoundSystem" for data and renders
 * the replies. The replies reach On_SetData, which deserializes them into three message kinds.
 * Window info fills labels and the road and floor art. A success message either plays a rise
 * animation or only redraws road and floor. An attribute reply finishes a tooltip whose heading
 * SetTipsPos wrote first. Button handlers send requests back. The floor art, rune and effect lists
 * are indexed in parallel, so they must line up.
 */
using UnityEngine;
using System.Collections.Generic;
using System.IO;
using System.Text;
using DG.Tweening;

public class LunHui : MonoBehaviour {

    public UISprite mCurRoadSprite;

    public UISprite mCurFloorSprite;

    public GameObject mCurFloor;

    public UILabel mNeedCultivationLab;

    public GameObject mNeedCultivationObj;

    public UILabel mHadCultivationLab;

    public UILabel mCurLevelLab;

    public UILabel mNextLevelLab;

    public UILabel mGetCultivationLab;

    public UILabel mCoastMoney;

    public UILabel mStartLevelLab;

    public GameObject mStartLevel;

    public BoxCollider mRoundButtonBox;

    public UILabel mAcLab;
    public UILabel mMcLab;
    public UILabel mDcLab;

    public UILabel mNeiGongLab;

    public UISprite mRoundButtonSprite;

    public UILabel mRoundButtonLabel;

    public List<GameObject> floorButton;

    public List<UISprite> floorSprite;

    public List<GameObject> fuWen;

    public List<GameObject> effect;

    public UILabel mCheckContentLab;

    public UILabel mIsActive;

    [HideInInspector]
    public bool canShow;
    public GameObject tips;

    public GameObject mSuccessEffect;


    /// <summary>
    /// One saved local position per effect object, captured before the success tween and restored
    /// afterwards; it has six slots.
    /// </summary>
    Vector3[] effectPos = new Vector3[6];

    /// <summary>
    /// Road used for the last floor-button renaming; starts at 0, so the first
    /// SetRoadAndFloorSprite call renames unless the road is 0.
    /// </summary>
    private int mCurRoad;

    /// <summary>
    /// Tooltip text shared between SetTipsPos, which clears it and writes the heading, and
    /// ChekRoundAttr, which appends the stats when the reply arrives.
    /// </summary>
    private StringBuilder title = new StringBuilder();

	/// <summary>
	/// Subscribing here rather than in Start means the listener is already in place when Start
	/// sends its first request.
	/// </summary>
	void OnEnable ()
	{
        ZalvaNo.MsgDispatch.AddListener((int)MiscDef.ClientMsgIdToLua.SET_ROUND_RECOVER, On_SetData);
    }

    void OnDisable()
    {
        ZalvaNo.MsgDispatch.RemoveListener((int)MiscDef.ClientMsgIdToLua.SET_ROUND_RECOVER, On_SetData);
    }

	void Start () {

        mCurFloorSprite.spriteName = string.Empty;
        mCurRoadSprite.spriteName = string.Empty;

        mCurFloor.SetActive(false);
        // Asks for the initial window data; the answer comes back asynchronously through
        // On_SetData with the OPEN_WINDOW_ROUND_RECOVER talk id.
        Global.SendLuaMsg<string>("RoundSystem", (int)MiscDef.LuaMsgId.OPEN_WINDOW_ROUND_RECOVER, string.Empty);
    }

    /// <summary>
    /// Expects a dictionary with int "windowid" and "talkid" entries and an optional Stream under
    /// "msg". Messages for other windows, unknown talk ids or a missing "msg" are ignored.
    /// </summary>
    public void On_SetData(object param)
    {
        Dictionary<object, object> dict = (Dictionary<object, object>)param;

        int windowid = (int)dict["windowid"];
        int talkid = (int)dict["talkid"];

        if (windowid == (int)MiscDef.LuaClientWinID.ROUND)
        {
            switch (talkid)
            {
                case (int)MiscDef.ClientTalkIdToLua.OPEN_WINDOW_ROUND_RECOVER:

                    object objMsg;
                    if (dict.TryGetValue("msg", out objMsg))
                    {
                        Stream steam = (Stream)objMsg;
                        this.ParaseMsg(steam);
                    }
                    break;

                case (int)MiscDef.ClientTalkIdToLua.ROUND_RECOVER_SUCCESS_:
                    if (dict.TryGetValue("msg", out objMsg))
                    {
                        Stream steam = (Stream)objMsg;
                        this.ParaseRoundSuccess(steam);
                    }
                    break;

                case (int)MiscDef.ClientTalkIdToLua.ROUND_RECOVER_SUCCESS_CHECK:
                    if (dict.TryGetValue("msg", out objMsg))
                    {
                        Stream steam = (Stream)objMsg;

                        this.ChekRoundAttr(steam);
                    }
                    break;
            }
        }

    }

    void ParaseMsg(Stream stream)
    {
        Round.Msg_S_C_RoundInfo protocol_S_C = Global.ProtoDeserialize<Round.Msg_S_C_RoundInfo>(stream);

        this.SetRoadAndFloorSprite(protocol_S_C.nCurRoad, protocol_S_C.nCurFloor);

        Round.sRoundAttr curAttr = protocol_S_C.curRoundAttr;

        mAcLab.text = curAttr.strPhysicAttack;
        mMcLab.text = curAttr.strMagicAttack;
        mDcLab.text = curAttr.strDaoistAttack;

        mNeiGongLab.text = curAttr.strNeiGong;

        mNeedCultivationLab.text = protocol_S_C.nNeedCultivation.ToString();

        // Only a strictly larger balance is drawn plain; equal or smaller is wrapped in red
        // markup, so 500 held against 500 needed still shows red.
        if (protocol_S_C.nNeedCultivation < protocol_S_C.nHadCultivation)
        {
            mHadCultivationLab.text = protocol_S_C.nHadCultivation.ToString();
        }
        else
        {
            mHadCultivationLab.text = "[ff0000]" + protocol_S_C.nHadCultivation.ToString() + "[-]";
        }

        mCurLevelLab.text = protocol_S_C.nCurLevel.ToString();

        mNextLevelLab.text = protocol_S_C.nAfterLevel.ToString();

        mGetCultivationLab.text = protocol_S_C.nCanGetCultivation.ToString();

        // The price is shown green with a 万 unit suffix, so a value of 3 reads as 3万.
        mCoastMoney.text = "[00ff00]" + protocol_S_C.nExchangePrice.ToString() + "[-]万";

       
        // The level notice hides only when the character's level is strictly above the threshold;
        // at level 60 with a threshold of 60 the red notice still shows.
        if (Global.mInterClient.mMainCharacter.mLevel > protocol_S_C.nCanExchangeLevel)
        {
            mStartLevel.SetActive(false);
        }
        else
        {
            if (!mStartLevel.activeSelf)
            {
                mStartLevel.SetActive(true);
            }
            mStartLevelLab.text = "[ff0000]" + protocol_S_C.nCanExchangeLevel.ToString() + "级[-]" + "以上才能使用";
        }        
    }

    void ParaseRoundSuccess(Stream stream)
    {
        Round.Msg_S_C_RoundSuccess protocol_S_C = Global.ProtoDeserialize<Round.Msg_S_C_RoundSuccess>(stream);

        // The first effect mode plays the full animation, which ends by requesting fresh window
        // data; the other mode redraws road and floor directly; any other value does nothing.
        if (protocol_S_C.nPlayEffect == (int)MiscDef.RoundEffectPlay.SEND_REWAED_IN_FIRST_WAY)
        {
            this.PlaySuccessFx();
        }
        else if(protocol_S_C.nPlayEffect == (int)MiscDef.RoundEffectPlay.NEED_WAY)
        {
            this.SetRoadAndFloorSprite(protocol_S_C.nCurRoad, protocol_S_C.nCurFloor);
        }
    }

    /// <summary>
    /// Builds the tooltip body on top of the heading SetTipsPos wrote, so CheckRoundAttr must run
    /// first for the text to start fresh.
    /// </summary>
    void ChekRoundAttr(Stream stream)
    {
        Round.Msg_S_C_RoundAttr protocol_S_C = Global.ProtoDeserialize<Round.Msg_S_C_RoundAttr>(stream);

        Round.sRoundAttr curAttr = protocol_S_C.curRoundAttr;

        // Attack values are split on '-' and a line is added only when the second part is not "0",
        // so "0-0" is left out while "10-25" is shown.
        string[] acStr = curAttr.strPhysicAttack.Split('-');

        if (acStr[1] != "0")
        {
            title.Append("\n[beb3a7]物理攻击：[-]");
            title.Append("[00ff00]" + curAttr.strPhysicAttack + "[-]");
        }

        string[] mcStr = curAttr.strMagicAttack.Split('-');
        if (mcStr[1] != "0")
        {
            title.Append("\n[beb3a7]魔法攻击：[-]");
            title.Append("[00ff00]" + curAttr.strMagicAttack + "[-]");
        }
        string[] dcStr = curAttr.strDaoistAttack.Split('-');
        if (dcStr[1] != "0")
        {
            title.Append("\n[beb3a7]道术攻击：[-]");
            title.Append("[00ff00]" + curAttr.strDaoistAttack + "[-]");
        }
        if (curAttr.strNeiGong != "0")
        {
            title.Append("\n[beb3a7]内  功  值：[-]");
            title.Append("[00ff00]" + curAttr.strNeiGong + "[-]");
        }

        // A nonzero cultivation cost means the node is not yet active, and the cost is listed in
        // red; zero marks it active.
        if (protocol_S_C.nNeedCultivation != 0)
        {
            title.Append("\n[beb3a7]消耗修为：[-]");
            title.Append("[ff0000]" + protocol_S_C.nNeedCultivation.ToString() + "[-]");
            mIsActive.text = "[ff0000][未激活][-]";
        }
        else
        {
            mIsActive.text = "[00ff00][已激活][-]";
        }


        mCheckContentLab.text = title.ToString();

        // The tooltip text is always updated, but the panel only opens when canShow is set.
        if (canShow)
        {
            tips.SetActive(true);
        }
    }

    void SetRoadAndFloorSprite(int curRoad, int curFloor)
    {
        // Road 6 together with floor 6 is the cap: the cost block is hidden and the button
        // switches to the full-level look; every other pair shows the rebirth button.
        if (curRoad == ((int)MiscDef.RoundMaxRoad.ROAD_6) && curFloor == ((int)MiscDef.RoundMaxFloor.FLOOR_6))
        {
            mNeedCultivationObj.SetActive(false);
            mRoundButtonLabel.text = "已满级";
            mRoundButtonSprite.spriteName = "button_3";
        }
        else
        {
            mNeedCultivationObj.SetActive(true);
            mRoundButtonLabel.text = "轮  回";
            mRoundButtonSprite.spriteName = "button_1";
        }
        switch (curRoad)
        {
            case (int)MiscDef.CurRound.DAO_1:
                mCurRoadSprite.spriteName = "dao_1";
                break;
            case (int)MiscDef.CurRound.DAO_2:
                mCurRoadSprite.spriteName = "dao_2";
                break;
            case (int)MiscDef.CurRound.DAO_3:
                mCurRoadSprite.spriteName = "dao_3";
                break;
            case (int)MiscDef.CurRound.DAO_4:
                mCurRoadSprite.spriteName = "dao_4";
                break;
            case (int)MiscDef.CurRound.DAO_5:
                mCurRoadSprite.spriteName = "dao_5";
                break;
            case (int)MiscDef.CurRound.DAO_6:
                mCurRoadSprite.spriteName = "dao_6";
                break;
            default:
                break;
        }
        // Re-enabled on each redraw because EffectMoveComplete hides it after the success
        // animation.
        if (! mSuccessEffect.activeSelf)
        {
            mSuccessEffect.SetActive(true);
        }
        switch (curFloor)
        {
            case (int)MiscDef.RoundFloorMsg.UNACTIVATE:
                mCurFloor.SetActive(false);
                break;
            case (int)MiscDef.RoundFloorMsg.ACTIVATE_1:
                this.SetFloorUI("lh_lv1");
                break;
            case (int)MiscDef.RoundFloorMsg.ACTIVATE_2:
                this.SetFloorUI("lh_lv2");
                break;
            case (int)MiscDef.RoundFloorMsg.ACTIVATE_3:
                this.SetFloorUI("lh_lv3");
                break;
            case (int)MiscDef.RoundFloorMsg.ACTIVATE_4:
                this.SetFloorUI("lh_lv4");
                break;
            case (int)MiscDef.RoundFloorMsg.ACTIVATE_5:
                this.SetFloorUI("lh_lv5");
                break;
            case (int)MiscDef.RoundFloorMsg.ACTIVATE_6:
                this.SetFloorUI("lh_lv6");
                break;
        }

        // Renames the buttons to "road_floor" with 1-based floors, so road 2 gives "2_1", "2_2"
        // and so on. The loop exits at once when the road has not changed since the last call.
        for(int i = 1; i <= floorButton.Count; i++)
        {
            if(curRoad == mCurRoad)
            {
                break;
            }
            floorButton[i - 1].name = curRoad + "_" + i;
        }

        this.SetActivityFloor(curFloor);
        // Stored after the renaming loop so the comparison above sees the previous road.
        mCurRoad = curRoad;

    }

    void SetFloorUI(string spriteName)
    {
        if (!mCurFloor.activeSelf)
        {
            mCurFloor.SetActive(true);
        }
        mCurFloorSprite.spriteName = spriteName;
    }

    /// <summary>
    /// Lights entries below the floor count and dims the rest: floor 3 lights indices 0 to 2. At
    /// the first dimmed index whose rune and effect are both already hidden the method returns,
    /// leaving later sprites untouched.
    /// </summary>
    void SetActivityFloor(int floor)
    {
        for (int i=0; i<floorSprite.Count; i++)
        {
            if (i < floor)
            {
                floorSprite[i].spriteName = "lh_light_on";
                fuWen[i].SetActive(true);
                effect[i].SetActive(true);
            }
            else
            {
                floorSprite[i].spriteName = "lh_light_off";
                if (fuWen[i].activeSelf || effect[i].activeSelf)
                {
                    fuWen[i].SetActive(false);
                    effect[i].SetActive(false);
                }
                else
                {
                    return;
                }
                
            }
        }
    }

    /// <summary>
    /// Runs by Invoke one second after PlaySuccessFx. It stops the tweens, hides and repositions
    /// the effects, re-enables the button and asks for fresh window data.
    /// </summary>
    void EffectMoveComplete()
    {
        for(int i=0; i<effect.Count; i++)
        {
            effect[i].transform.DOPause();
            effect[i].SetActive(false);
            effect[i].transform.localPosition = effectPos[i];
        }

        mSuccessEffect.SetActive(false);
        UIMsgReceive.instance.PlaySucceedEffect(new Vector3(-145, 0, 0));
        mRoundButtonBox.enabled = true;
        Global.SendLuaMsg<string>("RoundSystem", (int)MiscDef.LuaMsgId.OPEN_WINDOW_ROUND_RECOVER, string.Empty);
        
    }

    public void ExchangeCultivation()
    {
        Global.SendLuaMsg<string>("RoundSystem", (int)MiscDef.LuaMsgId.ROUND_EXCHANGE_CULTIVATION, string.Empty);
        this.PlaySound();
    }

    public void Round()
    {
        Global.SendLuaMsg<string>("RoundSystem", (int)MiscDef.LuaMsgId.ROUND_RECOVER, string.Empty);
        this.PlaySound();
    }

    void PlaySound()
    {
        Global.OpenCloseSound();
    }

    /// <summary>
    /// Lights the sixth entry by fixed index 5, saves each effect's position and tweens it to (0,
    /// 20, 0) over one second. The button collider stays off until EffectMoveComplete.
    /// </summary>
    void PlaySuccessFx()
    {
        mRoundButtonBox.enabled = false;
        floorSprite[5].spriteName = "lh_light_on";
        fuWen[5].SetActive(true);
        effect[5].SetActive(true);
        this.SetFloorUI("lh_lv6");
        for (int i = 0; i < effect.Count; i++)
        {
            effectPos[i] = effect[i].transform.localPosition;
            effect[i].transform.DOLocalMove(new Vector3(0, 20, 0), 1);
        }
        // Cancelling first keeps a repeated success from scheduling a second completion call.
        this.CancelInvoke("EffectMoveComplete");
        this.Invoke("EffectMoveComplete", 1);

    }

    /// <summary>
    /// Both strings are parsed as integers for the request, but SetTipsPos matches the raw strings,
    /// so only "1" to "6" produce a heading and a position.
    /// </summary>
    public void CheckRoundAttr(string road, string floor)
    {
        Round.Msg_C_S_RoundAttr protocol_C_S = new Round.Msg_C_S_RoundAttr();
        protocol_C_S.nRoad = int.Parse(road);
        protocol_C_S.nFloor = int.Parse(floor);
        SetTipsPos(road, floor);
        Global.SendLuaMsg<Round.Msg_C_S_RoundAttr>("RoundSystem", (int)MiscDef.LuaMsgId.ROUND_CHECK_ATTR, protocol_C_S);
    }

    /// <summary>
    /// Clears the shared text, writes the yellow road name and floor tag, and moves the tooltip
    /// beside the chosen floor; unmatched values add nothing and leave the panel where it was.
    /// </summary>
    void SetTipsPos(string road, string floor)
    {
        title.Length = 0;
        switch (road)
        {
            case "1":
                title.Append("[ffd800]地狱道");
                break;
            case "2":
                title.Append("[ffd800]饿鬼道");
                break;
            case "3":
                title.Append("[ffd800]畜生道");
                break;
            case "4":
                title.Append("[ffd800]人间道");
                break;
            case "5":
                title.Append("[ffd800]修罗道");
                break;
            case "6":
                title.Append("[ffd800]天神道");
                break;
        }
        switch (floor)
        {
            case "1":
                tips.transform.localPosition = new Vector3(45, 166, 0);
                title.Append("[一层][-]");
                break;
            case "2":
                tips.transform.localPosition = new Vector3(180, -12, 0);
                title.Append("[二层][-]");
                break;
            case "3":
                tips.transform.localPosition = new Vector3(180, -166, 0);
                title.Append("[三层][-]");
                break;
            case "4":
                tips.transform.localPosition = new Vector3(45, -247, 0);
                title.Append("[四层][-]");
                break;
            case "5":
                tips.transform.localPosition = new Vector3(-80, -166, 0);
                title.Append("[五层][-]");
                break;
            case "6":
                tips.transform.localPosition = new Vector3(-80, -12, 0);
                title.Append("[六层][-]");
                break;
        }
    }

}
