/*
 * Turns keyboard input into movement, skill casts and menu toggles for the locally controlled
 * character. A message with id 0x8034 carrying a bool arms or disarms the handling through
 * ChangeState. While armed, Update polls Unity's Input each frame: first WASD movement, then a
 * rebuild of the number-key skill slots through HotKeyEnable whenever the character's job changes,
 * then number keys and Space into ClickHander, then letter keys into menu pages. ClickHander uses
 * the skill id and the job to decide where a skill is aimed: at the attack target, at the
 * character itself, at the nearest found target, or through the ready-effect flow. It either casts
 * at once or queues the skill in DisplayMap's shared auto-fight state.
 */
using ZalvaNo;
using System;
using UnityEngine;

public class VMHotkey : MonoBehaviour
{
    /// <summary>
    /// Gate for all polling in Update. Only ChangeState sets it; ChangeState clears it, and so does
    /// HotKeyEnable when given a job type it has no layout for.
    /// </summary>
    private bool OpenHotkey;
    /// <summary>
    /// Skill ids bound to number keys 1 through 9 (Key1..Key9) and 0 (Key0). An unbound slot holds
    /// 0, and that 0 is still passed to ClickHander when its key is pressed.
    /// </summary>
    private int Key1;
    private int Key2;
    private int Key3;
    private int Key4;
    private int Key5;
    private int Key6;
    private int Key7;
    private int Key8;
    private int Key9;
    private int Key0;
    /// <summary>
    /// Job last used to build the key layout. It starts at 0, so the first armed frame with a
    /// nonzero job triggers HotKeyEnable, while a job of 0 leaves every slot at its default 0.
    /// </summary>
    private int Key_Job;

    /// <summary>
    /// The subscription follows the component's enabled state, so a disabled component gets no arm
    /// or disarm messages. OnDisable removes a newly built delegate with the same target and
    /// method.
    /// </summary>
    private void OnEnable()
    {
        MsgDispatch.AddListener(0x8034, new Action<object>(this.ChangeState));
    }

    private void OnDisable()
    {
        MsgDispatch.RemoveListener(0x8034, new Action<object>(this.ChangeState));
    }

    /// <summary>
    /// Reads the payload as a bool. A null payload skips the cast. A payload that is not a boxed
    /// bool makes the cast throw, and the throw is swallowed. Both cases leave flag false and so
    /// disarm the hotkeys.
    /// </summary>
    private void ChangeState(object param)
    {
        bool flag = false;
        if (param != null)
        {
            try
            {
                flag = (bool) param;
            }
            catch
            {
            }
        }
        // Clearing first means any failed condition below disarms, even if the hotkeys were armed
        // before. Arming needs a true payload, a present map target not in state 7, no loading
        // screen, and a client with a main character.
        this.OpenHotkey = false;
        if (((flag && (DisplayMap.mTarget != null)) && ((DisplayMap.mTarget.mState != 7) && !Global.uiMsgReceive.GameCameraEffect.showLoading)) && ((Global.mInterClient != null) && (Global.mInterClient.mMainCharacter != null)))
        {
            this.OpenHotkey = true;
            return;
        }
    }

    private void Update()
    {
        if (this.OpenHotkey)
        {
            // These conditions are checked again every frame because they can change after
            // ChangeState armed the hotkeys. Any of them skips the whole frame, including menu
            // keys.
            if ((DisplayMap.mTarget == null) || ((DisplayMap.mTarget.mState == 7) || Global.uiMsgReceive.GameCameraEffect.showLoading))
            {
                return;
            }
            // GetKey is true on every frame a key is held. So while any of WASD is down and the
            // target is not mIrremovable, this block stops the current move, clears each
            // auto-fight and auto-task flag, and sends both messages again on every frame.
            if (Input.GetKey(KeyCode.W) || Input.GetKey(KeyCode.S) || Input.GetKey(KeyCode.A) || Input.GetKey(KeyCode.D))
            {
                if ((DisplayMap.mTarget != null) && !DisplayMap.mTarget.mIrremovable)
                {
                    DisplayMap.mTarget.StopMove();
                    DisplayMap.mStartAutoFight = false;
                    DisplayMap.mIsDoTask = false;
                    DisplayMap.mIsDoingTask = false;
                    DisplayMap.mIsCrossAuto = false;
                    DisplayMap.mAutoFightState = 0;
                    MsgDispatch.SendMsg(0x8029, 7, false);
                    // Direction codes run from W as 0: D+W 1, D 2, D+S 3, S 4, A+S 5, A 6, A+W 7.
                    // Diagonals are tested first so two held keys win over one. Opposing keys
                    // resolve by test order: A with D gives 6, W with S gives 4, and A+W+S gives
                    // 7.
                    int type = 0;
                    if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.W))
                    {
                        type = 7;
                    }
                    else if (Input.GetKey(KeyCode.A) && Input.GetKey(KeyCode.S))
                    {
                        type = 5;
                    }
                    else if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.S))
                    {
                        type = 3;
                    }
                    else if (Input.GetKey(KeyCode.D) && Input.GetKey(KeyCode.W))
                    {
                        type = 1;
                    }
                    else if (Input.GetKey(KeyCode.A))
                    {
                        type = 6;
                    }
                    else if (Input.GetKey(KeyCode.S))
                    {
                        type = 4;
                    }
                    else if (Input.GetKey(KeyCode.D))
                    {
                        type = 2;
                    }
                    else if (Input.GetKey(KeyCode.W))
                    {
                        type = 0;
                    }
                    MsgDispatch.SendMsg(0x8015, type, false);
                }
            }
            // Rebuilds the slot layout only when the job differs from the last one seen, and
            // passes an empty alert so no message shows. If HotKeyEnable has no layout for the job
            // it disarms. Because Key_Job now matches, a later re-arm keeps the all-zero slots
            // without rebuilding.
            if (this.Key_Job != Global.mInterClient.mMainCharacter.mJob)
            {
                this.Key_Job = Global.mInterClient.mMainCharacter.mJob;
                this.HotKeyEnable(this.Key_Job, string.Empty);
            }
            // GetKeyDown fires only on the frame the key goes down, so holding a number key casts
            // once per press.
            if (Input.GetKeyDown(KeyCode.Alpha1))
            {
                this.ClickHander(this.Key1);
            }
            if (Input.GetKeyDown(KeyCode.Alpha2))
            {
                this.ClickHander(this.Key2);
            }
            if (Input.GetKeyDown(KeyCode.Alpha3))
            {
                this.ClickHander(this.Key3);
            }
            if (Input.GetKeyDown(KeyCode.Alpha4))
            {
                this.ClickHander(this.Key4);
            }
            if (Input.GetKeyDown(KeyCode.Alpha5))
            {
                this.ClickHander(this.Key5);
            }
            if (Input.GetKeyDown(KeyCode.Alpha6))
            {
                this.ClickHander(this.Key6);
            }
            if (Input.GetKeyDown(KeyCode.Alpha7))
            {
                this.ClickHander(this.Key7);
            }
            if (Input.GetKeyDown(KeyCode.Alpha8))
            {
                this.ClickHander(this.Key8);
            }
            if (Input.GetKeyDown(KeyCode.Alpha9))
            {
                this.ClickHander(this.Key9);
            }
            if (Input.GetKeyDown(KeyCode.Alpha0))
            {
                this.ClickHander(this.Key0);
            }
            // Space always sends the fixed id 100 whatever the job. In ClickHander only the
            // job-100 branch singles out 100, where it is excluded and passes on to the later
            // branches.
            if (Input.GetKeyDown(KeyCode.Space))
            {
                this.ClickHander(100);
            }
            // F9 calls the hook controller on the map target directly rather than sending a
            // message.
            if (Input.GetKeyDown(KeyCode.F9))
            {
                DisplayMap.mTarget._hookController.Hook();
            }
            // Tab and LeftAlt send the same message id with different payloads.
            if (Input.GetKeyDown(KeyCode.Tab))
            {
                MsgDispatch.SendMsg(0x807b, 0x1f6, false);
            }
            if (Input.GetKeyDown(KeyCode.LeftAlt))
            {
                MsgDispatch.SendMsg(0x807b, 0x1f5, false);
            }
            // C only closes the menu when its named page is the one showing; it never opens it.
            if (Input.GetKeyDown(KeyCode.C) && ((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("属性"))))
            {
                UIManager.GetInstance().Close("afmenu");
            }
            // I, T, L and O toggle a page of the window registered as afmenu. If the current main
            // menu already equals that key's page name the window closes; otherwise it opens on
            // that page.
            if (Input.GetKeyDown(KeyCode.I))
            {
                if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("背包"))))
                {
                    UIManager.GetInstance().Close("afmenu");
                }
                else
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("背包", null, null));
                }
            }
            if (Input.GetKeyDown(KeyCode.T))
            {
                if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("组队"))))
                {
                    UIManager.GetInstance().Close("afmenu");
                }
                else
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("组队", null, null));
                }
            }
            if (Input.GetKeyDown(KeyCode.L))
            {
                bool flagOpen = (AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("聊天"));
                if (flagOpen)
                {
                    UIManager.GetInstance().Close("afmenu");
                }
                else
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("聊天", null, null));
                }
            }
            if (Input.GetKeyDown(KeyCode.O))
            {
                if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("设置"))))
                {
                    UIManager.GetInstance().Close("afmenu");
                }
                else
                {
                    UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("设置", null, null));
                }
            }
            // M closes the menu when its page is showing. Otherwise it opens no window itself and
            // calls VcoinShopList(0, 0) on the client instead.
            if (Input.GetKeyDown(KeyCode.M))
            {
                if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("商城"))))
                {
                    UIManager.GetInstance().Close("afmenu");
                }
                else
                {
                    Global.mInterClient.VcoinShopList(0, 0);
                }
            }
            // These ten letters, F, K, N, J, P, B, G, X, Z and V, each match one key name in the
            // loop below. A letter whose key name is absent from DisplayGround.FunctionLevel does
            // nothing. Every matched branch ends in break, so at most one page is handled per
            // frame, and if two letters go down together, dictionary order picks which one.
            if (Input.GetKeyDown(KeyCode.K) || (Input.GetKeyDown(KeyCode.J) || (Input.GetKeyDown(KeyCode.P) || (Input.GetKeyDown(KeyCode.B) || (Input.GetKeyDown(KeyCode.G) || (Input.GetKeyDown(KeyCode.X) || (Input.GetKeyDown(KeyCode.Z) || (Input.GetKeyDown(KeyCode.V) || (Input.GetKeyDown(KeyCode.F) || Input.GetKeyDown(KeyCode.N))))))))))
            {
                foreach (string key in DisplayGround.FunctionLevel.Keys)
                {
                    // The level is read for every key visited, including those that do not match
                    // the pressed letter.
                    int level = DisplayGround.FunctionLevel[key];
                    if ((key == "好友") && Input.GetKeyDown(KeyCode.F))
                    {
                        // The level gate only applies at reborn level 0; any other reborn level
                        // skips it. Example: a required level of 30 stops a level-25 character at
                        // reborn level 0 with an alert naming 30, but lets the same character
                        // through at reborn level 1.
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("好友功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                            break;
                        }
                        if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("好友"))))
                        {
                            UIManager.GetInstance().Close("afmenu");
                            break;
                        }
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("好友", null, null));
                        break;
                    }
                    if ((key == "技能") && Input.GetKeyDown(KeyCode.K))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("技能功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                            break;
                        }
                        if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("技能"))))
                        {
                            UIManager.GetInstance().Close("afmenu");
                            break;
                        }
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("技能", null, null));
                        break;
                    }
                    if ((key == "炼器") && Input.GetKeyDown(KeyCode.N))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("炼器功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                            break;
                        }
                        if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("炼器"))))
                        {
                            UIManager.GetInstance().Close("afmenu");
                            break;
                        }
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("炼器", null, null));
                        break;
                    }
                    // J matches this key name but opens and closes a page with a different name,
                    // so the open check compares against the page name, not the key.
                    if ((key == "锻造") && Input.GetKeyDown(KeyCode.J))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("锻造功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                            break;
                        }
                        if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("强化"))))
                        {
                            UIManager.GetInstance().Close("afmenu");
                            break;
                        }
                        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("强化", null, null));
                        break;
                    }
                    // From here the branches alert in one arm and toggle in the other, then reach
                    // a shared break. The effect is the same as the earlier branches that break
                    // inside each arm.
                    if ((key == "元神") && Input.GetKeyDown(KeyCode.P))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("元神功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                        }
                        else
                        {
                            if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("元神"))))
                            {
                                UIManager.GetInstance().Close("afmenu");
                                break;
                            }
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("元神", null, null));
                        }
                        break;
                    }
                    // As with J, B and later V open a page whose name differs from their
                    // FunctionLevel key.
                    if ((key == "排行") && Input.GetKeyDown(KeyCode.B))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("排行功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                        }
                        else
                        {
                            if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("等级榜"))))
                            {
                                UIManager.GetInstance().Close("afmenu");
                                break;
                            }
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("等级榜", null, null));
                        }
                        break;
                    }
                    // The guild key uses Global.CheckFunActive instead of the level comparison, so
                    // the level read above goes unused here. The window counts as open when any of
                    // four guild pages is showing, and it always opens on the list page.
                    if ((key == "公会") && Input.GetKeyDown(KeyCode.G))
                    {
                        if (!Global.CheckFunActive(key, true))
                        {
                            break;
                        }
                        if ((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && (AfWindowMgr.Instance.curWindow.curMainMenu.Equals("我的公会") || (AfWindowMgr.Instance.curWindow.curMainMenu.Equals("成员列表") || (AfWindowMgr.Instance.curWindow.curMainMenu.Equals("申请列表") || AfWindowMgr.Instance.curWindow.curMainMenu.Equals("公会列表"))))))
                        {
                            UIManager.GetInstance().Close("afmenu");
                        }
                        else
                        {
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("公会列表", null, null));
                        }
                        break;
                    }
                    if ((key == "勋章") && Input.GetKeyDown(KeyCode.X))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("勋章功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                        }
                        else
                        {
                            if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("勋章"))))
                            {
                                UIManager.GetInstance().Close("afmenu");
                                break;
                            }
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("勋章", null, null));
                        }
                        break;
                    }
                    if ((key == "坐骑") && Input.GetKeyDown(KeyCode.Z))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("坐骑功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                        }
                        else
                        {
                            if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("坐骑"))))
                            {
                                UIManager.GetInstance().Close("afmenu");
                                break;
                            }
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("坐骑", null, null));
                        }
                        break;
                    }
                    if ((key == "翅膀") && Input.GetKeyDown(KeyCode.V))
                    {
                        if ((Global.mInterClient.mMainCharacter.mLevel < level) && (Global.mInterClient.mMainCharacter.mRebornLevel == 0))
                        {
                            Global.Alert("翅膀功能 " + level.ToString() + " 级开启，赶快去升级吧！");
                        }
                        else
                        {
                            if (((AfWindowMgr.Instance != null) && ((AfWindowMgr.Instance.curWindow != null) && AfWindowMgr.Instance.curWindow.curMainMenu.Equals("翅膀升阶"))))
                            {
                                UIManager.GetInstance().Close("afmenu");
                                break;
                            }
                            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("翅膀升阶", null, null));
                        }
                        break;
                    }
                }
                // Ends the frame after the letter handling. Since this is the last block, no later
                // checks are skipped.
                return;
            }
        }
        return;
    }

    //按钮触发选择技能
    public void ClickHander(int SkillID)
    {
        if ((((DisplayMap.mTarget == null) || (DisplayMap.mTarget.mState == 7)) || (Global.uiMsgReceive.GameCameraEffect.showLoading)) || DisplayMap.mIsCollecting)
        {
            return;
        }
        if ((DisplayMap.mTarget.AttackTarget != null) && (DisplayMap.mTarget.AttackTarget.mObjectType == 0x1fb))
        {
            return;
        }
        // Mana is checked only for ids found both in the skill definitions and in the character's
        // learned skills. Unknown or unlearned ids, and the pick-up id 800, skip the check. Cost
        // is spell_def plus spell times skill level: with spell_def 10, spell 2 and level 3 the
        // cost is 16, so 15 mana alerts and returns while 16 passes.
        if ((SkillID != 800) && (Global.mInterClient.mSkillDesp.ContainsKey(SkillID) && Global.mInterClient.mMainCharacter.mSkills.ContainsKey(SkillID)))
        {
            InterMsg.InterSkillDef def = Global.mInterClient.mSkillDesp[SkillID] as InterMsg.InterSkillDef;
            InterMsg.InterSkill skill = Global.mInterClient.mMainCharacter.mSkills[SkillID] as InterMsg.InterSkill;
            if (Global.mInterClient.mMainCharacter.mMp < (def.spell_def + (def.spell * skill.mLevel)))
            {
                Global.Alert("您的魔法值不足。");
                return;
            }
        }
        // A running plant-loading bar is stopped first. Pick-up is cleared before the branch, so
        // it stays off for every id except a successful 800.
        if ((DisplayMap.mPlantLoading != null) && DisplayMap.mPlantLoading.mShowLoading)
        {
            DisplayMap.mPlantLoading.StopLoading();
        }
        XmlDataParse.BeginPickUp = false;
        if (SkillID == 800)
        {
            // With a full bag, pick-up only alerts; movement and the current target are left as
            // they were.
            if (Global.checkBagFull())
            {
                Global.Alert("包裹已满，不能拾取");
            }
            else
            {
                // Pick-up drops the current movement and attack target, and clears the last-found
                // target id and name before setting BeginPickUp.
                DisplayMap.mTarget.StopMove();
                DisplayMap.mTarget.AttackTarget = null;
                DisplayMap.mLastFindTargetID = 0;
                DisplayMap.mLastFindTargetName = string.Empty;
                XmlDataParse.BeginPickUp = true;
                DisplayMap.mIsPickUpItem = false;
            }
        }
        else
        {
            // Ids 0x69 and 0x1f7 aim at the attack target when there is one, then return. With no
            // attack target they fall through to the next block, which lists both ids and aims
            // them at the character's own position with mSkillState 2.
            if ((SkillID == 0x69) || (SkillID == 0x1f7))
            {
                if (DisplayMap.mTarget.AttackTarget != null)
                {
                    int mLogicPositionX = DisplayMap.mTarget.AttackTarget.mLogicPositionX;
                    int mLogicPositionY = DisplayMap.mTarget.AttackTarget.mLogicPositionY;
                    uint mParam = DisplayMap.mTarget.AttackTarget.mParam;
                    if (DisplayMap.mStartAutoFight)
                    {
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mSkillState = 1;
                    }
                    else
                    {
                        LeftTopController.Instance.AttackModePrompt(SkillID);
                        if (SkillID == 0x69)
                        {
                            // When cast by hand, 0x69 makes two UseSkill calls at the same target:
                            // first 0x6a, then 0x69 itself. Under auto-fight only 0x69 is queued.
                            Global.mInterClient.UseSkill(0x6a, mLogicPositionX, mLogicPositionY, mParam, 0);
                        }
                        Global.mInterClient.UseSkill(SkillID, mLogicPositionX, mLogicPositionY, mParam, 0);
                    }
                    return;
                }
            }
            // These ten ids aim at the character's own position, except 0x1f5, which uses the
            // attack target's position when that target's object type is also 0x1f5. Across this
            // method, mSkillState 1 goes with coordinates taken from the attack target and 2 with
            // the character's own; only id 0x199 below departs from this.
            if (((SkillID == 0x1f9) || (SkillID == 0x19c)) || ((SkillID == 0x19b) || ((SkillID == 0x196) || ((SkillID == 0x192) || ((SkillID == 0x65) || ((SkillID == 0x69) || ((SkillID == 0x1fa) || ((SkillID == 0x1f5) || (SkillID == 0x1f7)))))))))
            {
                if (SkillID == 0x1f5)
                {
                    if (DisplayMap.mTarget.AttackTarget != null)
                    {
                        DisplayObjectPlayer target = (DisplayObjectPlayer) DisplayMap.mTarget.AttackTarget;
                        // A matching target gives target coordinates with state 1; any other
                        // attack target falls back to the character's own position with state 2.
                        if ((target != null) && (target.mObjectType == 0x1f5))
                        {
                            int posX = DisplayMap.mTarget.AttackTarget.mLogicPositionX;
                            int posY = DisplayMap.mTarget.AttackTarget.mLogicPositionY;
                            uint objParam = DisplayMap.mTarget.AttackTarget.mParam;
                            if (DisplayMap.mStartAutoFight)
                            {
                                DisplayMap.mOneSkill = SkillID;
                                DisplayMap.mSkillState = 1;
                            }
                            else
                            {
                                LeftTopController.Instance.AttackModePrompt(SkillID);
                                Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                            }
                        }
                        else
                        {
                            int posX = DisplayMap.mTarget.mLogicPositionX;
                            int posY = DisplayMap.mTarget.mLogicPositionY;
                            uint objParam = DisplayMap.mTarget.mParam;
                            if (DisplayMap.mStartAutoFight)
                            {
                                DisplayMap.mOneSkill = SkillID;
                                DisplayMap.mSkillState = 2;
                            }
                            else
                            {
                                LeftTopController.Instance.AttackModePrompt(SkillID);
                                Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                            }
                        }
                    }
                    else
                    {
                        int posX = DisplayMap.mTarget.mLogicPositionX;
                        int posY = DisplayMap.mTarget.mLogicPositionY;
                        uint objParam = DisplayMap.mTarget.mParam;
                        if (DisplayMap.mStartAutoFight)
                        {
                            DisplayMap.mOneSkill = SkillID;
                            DisplayMap.mSkillState = 2;
                        }
                        else
                        {
                            LeftTopController.Instance.AttackModePrompt(SkillID);
                            Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                        }
                    }
                }
                else
                {
                    int posX = DisplayMap.mTarget.mLogicPositionX;
                    int posY = DisplayMap.mTarget.mLogicPositionY;
                    uint objParam = DisplayMap.mTarget.mParam;
                    if (DisplayMap.mStartAutoFight)
                    {
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mSkillState = 2;
                    }
                    else
                    {
                        LeftTopController.Instance.AttackModePrompt(SkillID);
                        Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                    }
                }
            }
            else if (((Global.mInterClient.mMainCharacter != null) && (Global.mInterClient.mMainCharacter.mJob == 100)) && (SkillID != 100))
            {
                if ((SkillID == 0x68) || (SkillID == 0x67))
                {
                    int posX = DisplayMap.mTarget.mLogicPositionX;
                    int posY = DisplayMap.mTarget.mLogicPositionY;
                    uint objParam = DisplayMap.mTarget.mParam;
                    if (DisplayMap.mStartAutoFight)
                    {
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mSkillState = 2;
                    }
                    else
                    {
                        LeftTopController.Instance.AttackModePrompt(SkillID);
                        Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                    }
                }
                else if (DisplayMap.mTarget.AttackTarget != null)
                {
                    int posX = DisplayMap.mTarget.AttackTarget.mLogicPositionX;
                    int posY = DisplayMap.mTarget.AttackTarget.mLogicPositionY;
                    uint objParam = DisplayMap.mTarget.AttackTarget.mParam;
                    if (DisplayMap.mStartAutoFight)
                    {
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mSkillState = 1;
                    }
                    else
                    {
                        LeftTopController.Instance.AttackModePrompt(SkillID);
                        Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                    }
                }
                else
                {
                    int posX = DisplayMap.mTarget.mLogicPositionX;
                    int posY = DisplayMap.mTarget.mLogicPositionY;
                    uint objParam = DisplayMap.mTarget.mParam;
                    if (DisplayMap.mStartAutoFight)
                    {
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mSkillState = 2;
                    }
                    else
                    {
                        LeftTopController.Instance.AttackModePrompt(SkillID);
                        Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                    }
                }
            }
            else if ((DisplayMap.mTarget.AttackTarget != null) && (((SkillID != 0x1fb) && (SkillID != 0x1fc)) && ((SkillID != 0x1fd) && (SkillID != 0x200))))
            {
                if (SkillID == 0x199)
                {
                    // Id 0x199 aims at the target pointer's local position, cast to int by
                    // truncation toward zero: 123.7 becomes 123 and -4.6 becomes -4. The object
                    // parameter still comes from the attack target.
                    int posX = (int) XmlDataParse.mInstance.mTargetPointer.transform.localPosition.x;
                    int posY = (int) XmlDataParse.mInstance.mTargetPointer.transform.localPosition.y;
                    uint objParam = DisplayMap.mTarget.AttackTarget.mParam;
                    // Under auto-fight, a present map queues the skill with mSkillState 1 and a
                    // missing map or client queues it with 0. Manual casting sends the same
                    // UseSkill either way.
                    if (CheckMapSet())
                    {
                        if (DisplayMap.mStartAutoFight)
                        {
                            DisplayMap.mOneSkill = SkillID;
                            DisplayMap.mSkillState = 1;
                        }
                        else
                        {
                            LeftTopController.Instance.AttackModePrompt(SkillID);
                            Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                        }
                    }
                    else if (DisplayMap.mStartAutoFight)
                    {
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mSkillState = 0;
                    }
                    else
                    {
                        LeftTopController.Instance.AttackModePrompt(SkillID);
                        Global.mInterClient.UseSkill(SkillID, posX, posY, objParam, 0);
                    }
                }
                else
                {
                    // Every other id with an attack target is queued as a one-shot attack and
                    // passed to autoAttack(false), whether or not auto-fight is on.
                    DisplayMap.mOneSkill = SkillID;
                    DisplayMap.mOneAttack = true;
                    DisplayMap.mTarget.autoAttack(false);
                }
            }
            else if (!this.AllTarget(SkillID))
            {
                if (DisplayMap.mTarget != null)
                {
                    DisplayObjectPlayer target = DisplayMap.mTarget.FindNearestTarget();
                    if (target != null)
                    {
                        DisplayMap.mTarget.AttackTarget = DisplayMap.mLayerMid.find_object(target.mParam);
                        DisplayMap.mOneSkill = SkillID;
                        DisplayMap.mOneAttack = true;
                        DisplayMap.mStartFindTarget = true;
                    }
                    else
                    {
                        int mLogicPositionX = DisplayMap.mTarget.mLogicPositionX;
                        int mLogicPositionY = DisplayMap.mTarget.mLogicPositionY;
                        uint mParam = DisplayMap.mTarget.mParam;
                        DisplayMap.mOneAttack = true;
                        if (DisplayMap.mStartAutoFight)
                        {
                            DisplayMap.mOneSkill = SkillID;
                            DisplayMap.mSkillState = 2;
                        }
                        else
                        {
                            LeftTopController.Instance.AttackModePrompt(SkillID);
                            Global.mInterClient.UseSkill(SkillID, mLogicPositionX, mLogicPositionY, mParam, 0);
                        }
                    }
                }
            }
            else
            {
                // Ids that AllTarget accepts and that no earlier branch took go to the
                // ready-effect flow. The ready effect is moved under this component's GameObject,
                // and the id is stored as the ready button.
                RotaryContrillers.isAllTargetReady = true;
                Global.uiMsgReceive.Rotary.ReadyEffect.transform.parent = base.gameObject.transform;
                Global.uiMsgReceive.Rotary.ReadyButtonID = SkillID;
            }
        }
    }

    /// <summary>
    /// True only when both the client and its map exist; ClickHander uses it to choose the
    /// auto-fight mSkillState for id 0x199.
    /// </summary>
    private bool CheckMapSet()
    {
        return ((Global.mInterClient != null) && (Global.mInterClient.mMap != null));
    }

    /// <summary>
    /// Returns true for exactly eight ids. These ids reach ClickHander's ready-effect flow when no
    /// earlier branch takes them.
    /// </summary>
    private bool AllTarget(int SkillID)
    {
        switch (SkillID)
        {
            case 0x1fb:
            case 0x1fc:
            case 0x1fd:
            case 0x200:
            case 0x202:
            case 0x198:
            case 0x199:
            case 0x19e:
                return true;
        }
        return false;
    }

    /// <summary>
    /// Rebinds the ten number-key slots for a job type, first showing alert when it is non-empty.
    /// All slots are zeroed before the switch, so job 100 fills only keys 1 to 4 and leaves 5
    /// through 0 at 0, while 0x65 and 0x66 fill all ten. Any other type keeps every slot at 0 and
    /// disarms the hotkeys until ChangeState arms them again.
    /// </summary>
    public void HotKeyEnable(int type, string alert = "")
    {
        if (!string.IsNullOrEmpty(alert))
        {
            Global.Alert(alert);
        }
        this.Key0 = this.Key1 = this.Key2 = this.Key3 = this.Key4 = this.Key5 = this.Key6 = this.Key7 = this.Key8 = this.Key9 = 0;
        switch (type)
        {
            case 100:
                this.Key1 = 0x67;
                this.Key2 = 0x68;
                this.Key3 = 0x69;
                this.Key4 = 0x6b;
                return;

            case 0x65:
                this.Key1 = 0x191;
                this.Key2 = 0x195;
                this.Key3 = 0x198;
                this.Key4 = 0x199;
                this.Key5 = 410;
                this.Key6 = 0x19b;
                this.Key7 = 0x19e;
                this.Key8 = 0x192;
                this.Key9 = 0x196;
                this.Key0 = 0x19c;
                return;

            case 0x66:
                this.Key1 = 0x1f8;
                this.Key2 = 0x1f7;
                this.Key3 = 0x1f9;
                this.Key4 = 0x1f5;
                this.Key5 = 0x1fa;
                this.Key6 = 0x202;
                this.Key7 = 0x200;
                this.Key8 = 0x1fb;
                this.Key9 = 508;
                this.Key0 = 0x1fd;
                return;
        }
        // Reached only when the switch has no layout for the type, because each case returns.
        this.OpenHotkey = false;
    }
}
