/*
 * Manages a two-page ring of skill and item shortcut buttons. It rotates the ring between pages,
 * finds empty slots and places dragged or chosen skills and items on buttons. It also starts
 * cooldowns on buttons when dispatched messages arrive. Every change to a button ends in SaveSet,
 * which writes each button's id, type, position, icon and flag as semicolon-separated numbers to a
 * file named after the main character under the cache folder. Init forces page index 1, and
 * waitLoadSet then waits for the character's name before loadSet reads that file back. Placing by
 * choice runs in two steps: ReadyButtonSelect parks the ReadySkillTexture highlight on a button,
 * and EnterButtonSelect commits the pending target to it.
 */
using UnityEngine;
using System;
using System.IO;
using System.Text;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using DG.Tweening;

public class RotaryContrillers : MonoBehaviour
{
    //组件对象
    public static RotaryContrillers mInstance;

    public enum Dir
    {
        Left, Right
    }
    /// <summary>
    /// Static, so the chosen side outlives any one instance; ChangeJoyDir toggles it and
    /// RotarySlider reads it to choose which swipe angles switch pages.
    /// </summary>
    public static Dir JoyDir = Dir.Left;

    /// <summary>
    /// Holds the text last written by SaveSet or read by loadSet, in the same layout of five fields
    /// per button.
    /// </summary>
    public static string RotaryDetailString = string.Empty;

    /// <summary>
    /// Extra button stored after the ButtonTrans groups as one more group of five fields; when null
    /// it is neither written nor read.
    /// </summary>
    public RotaryButton quickButton;
    public Transform SkillPanelRotateAni;

    public Shader button_shader;
    public Texture2D yuanMask;

    public GameObject ReadyEffect;

    public GameObject AttackButton;

    public Texture2D defaultTexture;

    public GameObject SkillTip;

    public GameObject SkillEffect;

    public UIPanel RotaryPanel_UIPanel;

    public UILabel tip1Lbl;

    public GameObject ReadySkillTexture;
    /// <summary>
    /// Cleared by beginReadySkill after the pending skill has been used.
    /// </summary>
    public static bool isAllTargetReady = false;

    [HideInInspector]
    public int ReadyButtonID;
    [HideInInspector]
    public int ReadyFlagID;
    
    /// <summary>
    /// Slots 0-3 and 4-7 are the two groups TryGetEmptyButton searches, and slot 8 is given id 100
    /// by loadSet and ResetAllRotaryButton, so the list needs at least nine entries.
    /// </summary>
    public List<RotaryButton> ButtonTrans = new List<RotaryButton>();
    public List<RotaryButtonRing> mButtonRingList = new List<RotaryButtonRing>();

    [HideInInspector]
    public int RotaryStatus = 1;

    /// <summary>
    /// True for 0.3 s after a page change, during which SliderPanel ignores new requests.
    /// </summary>
    private bool sliding = false;
    /// <summary>
    /// Current page, 0 or 1; RotateSkillPanleAni maps 0 to rotate1 and 1 to rotate2.
    /// </summary>
    private int curIndex = 0;

    /// <summary>
    /// Carries the target position, slot and skill id through the loader callback LoadDone1.
    /// </summary>
    private class LoadParam1
    {
        public Vector3 desPos;
        public int ButtonPos;
        public int SkillID;
    }

    /// <summary>
    /// Item chosen by SetQuickItem(int); EnterButtonSelect uses its mPosition as the button
    /// position when it commits an item.
    /// </summary>
    private InterMsg.InterItem mQuickItem = null;

    /// <summary>
    /// Skill or item id waiting for EnterButtonSelect, set by SetKuaijiejian.
    /// </summary>
    private int ReadyTargetID = 0;
    private RotaryButton ReadySkillSelectButton = null;

    public UISprite UpSpriteTip = null;
    public UISprite DownSpriteTip = null;

    /// <summary>
    /// Page 0 and page 1 rotations; the panel turns 90 degrees about Z between them.
    /// </summary>
    Vector3 rotate1 = new Vector3(0f, 0f, 0f);
    Vector3 rotate2 = new Vector3(0f, 0f, 90f);
    private void Awake()
    {
        mInstance = this;

        // OnDestroy removes these same three id and handler pairs, so a listener added here needs
        // a matching removal there.
        MsgDispatch.AddListener(16136, UpdateRotary);
        MsgDispatch.AddListener(32815, OnBeginSkillCD);
        MsgDispatch.AddListener(33059, OnBeginItemCD);
    }

    void OnDestroy()
    {
        MsgDispatch.RemoveListener(16136, UpdateRotary);
        MsgDispatch.RemoveListener(32815, OnBeginSkillCD);
        MsgDispatch.RemoveListener(33059, OnBeginItemCD);
    }

    /// <summary>
    /// Only the first button holding buttonID is changed, because the loop breaks on the first
    /// match.
    /// </summary>
    public void SetBeChoseLight(int buttonID, bool active)
    {
        foreach(RotaryButton button in ButtonTrans)
        {
            if(button.ButtonID == buttonID)
            {
                button.SetUsingLightActive(active);
                break;
            }
        }
    }

    /// <summary>
    /// Returns mCDBegin of the first button holding buttonID, or false when no button holds it.
    /// </summary>
    public bool CheckSkillCD(int buttonID)
    {
        foreach (RotaryButton button in ButtonTrans)
        {
            if (button.ButtonID == buttonID)
            {
                return button.mCDBegin;
            }
        }
        return false;
    }
    
    /// <summary>
    /// Sends 32891 with 501; RotarySlider sends the same message and values when the big button is
    /// swiped.
    /// </summary>
    public void TabClickPlayer()
    {
        MsgDispatch.SendMsg(32891, 501);
    }

    public void TabClickMonster()
    {
        MsgDispatch.SendMsg(32891, 502);
    }

    /// <summary>
    /// Locks SliderPanel for 0.3 s, which outlasts the 0.2 s rotation tween, so a second page
    /// change cannot start mid-turn.
    /// </summary>
    IEnumerator DelayToResetSliding()
    {
        sliding = true;
        yield return new WaitForSeconds(0.3f);
        sliding = false;
    }

    /// <summary>
    /// moveDire is the page wanted. A call is dropped while sliding or when that page is already
    /// shown. For moveDire 0 or 1 the toggle below lands on it, e.g. curIndex 1 with moveDire 0
    /// gives 0.
    /// </summary>
    public void SliderPanel(int moveDire, bool playsound = true)
    {
        if (sliding)
        {
            return;
        }

        if (curIndex == moveDire)
        {
            return;
        }

        // StartCoroutine runs the coroutine up to its first yield at once, so sliding is already
        // true when this call returns.
        StartCoroutine(DelayToResetSliding());

        //播放切换声音
        if(playsound)
        {
            Global.PlaySkillPageSound();
        }

        curIndex = (curIndex == 0 ? 1 : 0);
        // Both the rotation and the tip sprites read curIndex, so they must run after the toggle.
        RotateSkillPanleAni();
        TipBecomeBig();
    }

    void RotateSkillPanleAni()
    {
        if (curIndex == 0)
        {
            // 0.2 s linear tween; RotateMode.Fast takes the shortest way between the two angles.
            SkillPanelRotateAni.DOLocalRotate(rotate1, 0.2f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(RotateOver);
        }
        else
        {
            SkillPanelRotateAni.DOLocalRotate(rotate2, 0.2f, RotateMode.Fast).SetEase(Ease.Linear).OnComplete(RotateOver);
        }
    }

    void RotateOver()
    {
    }

    public void Init()
    {
        if (curIndex == 0)
        {
            SliderPanel(1,false);
        }
        // Set directly as well, because SliderPanel returns early while sliding and would then
        // leave curIndex unchanged.
        curIndex = 1;

        tip1Lbl.text = string.Empty;

        // The load waits for the main character's name, which names the cache file.
        StartCoroutine(waitLoadSet());
    }

    /// <summary>
    /// Flips the static side and passes OperationPanel.Reversal false when the side becomes Right
    /// and true when it becomes Left.
    /// </summary>
    public void ChangeJoyDir()
    {
        if (JoyDir == Dir.Left)
        {
            JoyDir = Dir.Right;
            OperationPanel.Instance.Reversal(false);
        }
        else if (JoyDir == Dir.Right)
        {
            JoyDir = Dir.Left;
            OperationPanel.Instance.Reversal(true);
        }
    }

    /// <summary>
    /// An empty slot has ButtonID 0. Page 0 tries slots 4-7 first and page 1 tries slots 0-3 first;
    /// then slots 0-7 are scanned in order, and -1 means every slot is taken. For example, on page
    /// 1 with slots 0-3 full and slot 5 free, the first loop finds nothing and the second returns
    /// 5. Slot 8 is never returned.
    /// </summary>
    public int TryGetEmptyButton(int skillID)
    {
        int index = -1;
        switch (curIndex)
        {
            case 0:
                {
                    for (index = 4; index <= 7; index++)
                    {
                        if (ButtonTrans[index].ButtonID == 0)
                        {
                            return index;
                        }
                    }
                }
                break;
            case 1:
                {
                    for (index = 0; index <= 3; index++)
                    {
                        if (ButtonTrans[index].ButtonID == 0)
                        {
                            return index;
                        }
                    }
                }
                break;
        }

        for (index = 0; index <= 7; index++)
        {
            if (ButtonTrans[index].ButtonID == 0)
            {
                return index;
            }
        }
        return -1;
    }

    /// <summary>
    /// Opens the "afmenu" window with init type 2 and the item and position wrapped in its
    /// parameter objects; no button is changed here.
    /// </summary>
    public void SetQuickItem(int itemID, int position)
    {
        SkillSettingPanel.SetQuickItemParam param = new SkillSettingPanel.SetQuickItemParam();
        param.itemID = itemID;
        param.position = position;

        SkillSettingPanel.InitParam initParam = new SkillSettingPanel.InitParam();
        initParam.type = 2;
        initParam.param = param;

        UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("快捷设置", null, initParam));
    }

    /// <summary>
    /// Runs both placement steps at once: it records target and flag, picks the item at itempos
    /// when flag is 0, parks the highlight on ButtonTrans[position] and commits. position must be a
    /// valid index.
    /// </summary>
    public void SetKuaijiejian(int targetid, int position, int flag, int itempos = -1)
    {
        ReadyFlagID = flag;
        ReadyTargetID = targetid;
        if (flag == 0)
        {
            SetQuickItem(itempos);
        }

        ReadyButtonSelect(ButtonTrans[position]);
        EnterButtonSelect();
    }

    /// <summary>
    /// Empties a slot with the same values ResetAllRotaryButton uses, id 0 and flag -1, then saves.
    /// </summary>
    public void ClearButton(int position)
    {
        ButtonTrans[position].SetButton(0, 0, 0, 0, -1, false);
        SaveSet();
    }

    public void ReadyButtonSelect(RotaryButton rotaryButton)
    {
        if (!ReadySkillTexture.gameObject.activeSelf)
        {   
            string path = string.Empty;
            if (ReadyFlagID == 0)
            {
                if (Global.mInterClient != null)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(ReadyTargetID))
                    {
                        InterMsg.InterItemDef targetDef = Global.mInterClient.mItemDesp2[ReadyTargetID];
                        if (targetDef != null)
                        {
                            path = "data/i/" + ToolsID2String.tran(targetDef.mIconID) + ".png";
                        }
                    }
                    else
                    {
                        // The definition is not cached, so GetDespOver is passed to
                        // EquipUtil.GetDesp with this button as its parameter; it calls back into
                        // this method with that button.
                        EquipUtil.GetDesp(ReadyTargetID, GetDespOver, rotaryButton);
                    }
                }
            }
            else
            {
                path = "data/s/skill" + ReadyTargetID + ".jpg";
            }
        }

        // Hides the mask of the first button that already holds the target; EnterButtonSelect
        // turns it back on.
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            if (ButtonTrans[i].ButtonID == ReadyTargetID)
            {
                ButtonTrans[i].Maskbg.gameObject.SetActive(false);
                break;
            }
        }

        ReadySkillSelectButton = rotaryButton;
        // The highlight is reparented onto the chosen button and sized to it: 147 units for a big
        // button and 104 otherwise, each with its own negative local z offset.
        ReadySkillTexture.transform.parent = rotaryButton.gameObject.transform;
        if(ReadySkillSelectButton.isBigButton)
        {
            ReadySkillTexture.transform.localScale = new Vector3(147, 147, 0);
            ReadySkillTexture.transform.localPosition = new Vector3(0, 0, -1.1f);
        }
        else
        {
            ReadySkillTexture.transform.localScale = new Vector3(104, 104, 0);
            ReadySkillTexture.transform.localPosition = new Vector3(0, 0, -0.07f);
        }
        // Copies the mask's world rotation so the highlight lines up with the turned page.
        ReadySkillTexture.transform.eulerAngles = ReadySkillSelectButton.Maskbg.transform.eulerAngles;
        ReadySkillTexture.gameObject.SetActive(true);
    }

    /// <summary>
    /// Re-enters ReadyButtonSelect only when both the definition and the button are non-null.
    /// </summary>
    void GetDespOver(InterMsg.InterItemDef itemDef, object param)
    {
        if (itemDef != null && param != null)
        {
            RotaryButton rotaryButton = (RotaryButton)param;
            if (rotaryButton != null)
            {
                ReadyButtonSelect(rotaryButton);
            }
        }
    }

    /// <summary>
    /// Places _id on the first button whose world x/y lies within 0.1 units of position. For
    /// example, a drop at (1.05, 2) hits a button at (1, 2), since the distance is 0.05. The item's
    /// icon is used when _id has a cached definition, and icon 0 otherwise. Returns false for id 0
    /// or no hit, and saves in every case except id 0.
    /// </summary>
    public bool CheckTrans(Vector3 position, int _id, int type, int pos)
    {
        bool result = false;
        if (_id == 0)
        {
            return result;
        }
        for (int i = 0; i < ButtonTrans.Count; i++)
        {
            // Plain 2D distance; z is ignored.
            float xpo = Mathf.Abs(ButtonTrans[i].transform.position.x - position.x);
            xpo *= xpo;
            float ypo = Mathf.Abs(ButtonTrans[i].transform.position.y - position.y);
            ypo *= ypo;
            float sum = Mathf.Sqrt(xpo + ypo);
            if (sum < 0.1f)
            {
                if (Global.mInterClient.mItemDesp2.ContainsKey(_id))
                {
                    lock (Global.mInterClient.mItemDesp2)
                    {
                        InterMsg.InterItemDef targetDef = Global.mInterClient.mItemDesp2[_id];
                        ButtonTrans[i].SetButton(_id, type, pos, targetDef.mIconID, -1
                            , false);
                        result = true;
                    }
                }
                else
                {
                    ButtonTrans[i].SetButton(_id, type, pos, 0, -1, false);
                    result = true;
                }
                
                //计算同名快捷键个数
                int count = 0;
                int taihao = 10000;
                for (int j = 0; j < ButtonTrans.Count; j++)
                {
                    if (ButtonTrans[j].ButtonID == _id)
                    {
                        if (ButtonTrans[j].ButtonFlag < taihao)
                        {
                            taihao = ButtonTrans[j].ButtonFlag;
                        }
                        count++;
                    }
                }
            }

            // For ids 103 and 104, placing also fires the skill once if the character has it, its
            // mParam1 is non-zero and its skillAutoPlay entry is 1. During auto fight it is queued
            // through mOneSkill with mSkillState 2; otherwise it is cast at once at the current
            // target's logic position.
            if (result && (_id == 103 || _id == 104))
            {
                lock (Global.mInterClient.mMainCharacter.mSkills)
                {
                    if (Global.mInterClient.mMainCharacter.mSkills.ContainsKey(_id))
                    {
                        InterMsg.InterSkill skill_110 = (InterMsg.InterSkill)Global.mInterClient.mMainCharacter.mSkills[_id];
                        if (skill_110 != null && skill_110.mParam1 != 0)
                        {
                            if (SkillParam.skillAutoPlay[_id] == 1)
                            {
                                int posX = DisplayMap.mTarget.mLogicPositionX;
                                int posY = DisplayMap.mTarget.mLogicPositionY;
                                uint att_target = DisplayMap.mTarget.mParam;
                                DisplayMap.mOneAttack = true;

                                if (DisplayMap.mStartAutoFight == true)
                                {
                                    DisplayMap.mOneSkill = _id;
                                    DisplayMap.mSkillState = 2;
                                }
                                else
                                {
                                    Global.mInterClient.UseSkill(_id, posX, posY, att_target, 0);
                                }
                            }
                        }
                    }
                }
            }

            // Stops at the first hit, so one drop fills at most one slot.
            if (result)
            {
                break;
            }
        }
        SaveSet();
        return result;
    }

    /// <summary>
    /// Casts ReadyButtonID at the given coordinates against the current target, then clears the
    /// ready flag and hides ReadyEffect.
    /// </summary>
    public void beginReadySkill(int x, int y)
    {
        uint att_target = DisplayMap.mTarget.mParam;
        DisplayMap.mOneAttack = true; 
        Global.mInterClient.UseSkill(ReadyButtonID, x, y, att_target, 0);

        isAllTargetReady = false;
        ReadyEffect.SetActive(false);
    }

    /// <summary>
    /// The payload must be a SkillCDMsg, since the cast throws for any other type.
    /// </summary>
    void OnBeginSkillCD(object param)
    {
        DisplayEffectFactory.SkillCDMsg skillCD = (DisplayEffectFactory.SkillCDMsg)param;

        BeginSkillCD(skillCD.skillType, skillCD.cdTime);
    }

    /// <summary>
    /// The payload must map "type_id" to an int. Only 1045, 1046 and ids in ItemUser.AllHPItemID
    /// start a 1-second cooldown, on the first button holding that id.
    /// </summary>
    void OnBeginItemCD(object param)
    {
        Dictionary<string, int> args = param as Dictionary<string, int>;

        int typeID = args["type_id"];
        if(typeID == 1045 || typeID == 1046 || ItemUser.AllHPItemID.Contains(typeID))
        {
            foreach (RotaryButton button in ButtonTrans)
            {
                if (button.ButtonID == typeID)
                {
                    button.BeginCD(1);
                    break;
                }
            }
        }
    }

    /// <summary>
    /// The payload must be an object-keyed dictionary holding an int under "skill_type".
    /// </summary>
    private void UpdateRotary(object param)
    {
        Dictionary<object, object> args = (Dictionary<object, object>)param;

        int skillType = (int)args["skill_type"];
    }

    /// <summary>
    /// buttonType is curIndex + 1, so 2 means page 1, which shows UpSpriteTip; page 0 shows
    /// DownSpriteTip.
    /// </summary>
    void TipBecomeBig()
    {
        int buttonType = curIndex + 1;
        if (buttonType == 2)
        {
            UpSpriteTip.gameObject.SetActive(true);
            DownSpriteTip.gameObject.SetActive(false);
        }
        else
        {
            UpSpriteTip.gameObject.SetActive(false);
            DownSpriteTip.gameObject.SetActive(true);
        }
    }

    /// <summary>
    /// Each loop runs four times (count 0 to 3), so the label grows by 0.4 per axis from 1 to 2.6
    /// at steps about 1/60 s apart, then shrinks back the same way. The final assignment makes the
    /// scale exactly 1, whatever rounding left behind.
    /// </summary>
    IEnumerator PlayLabelAnimation()
    {
        tip1Lbl.transform.localScale = Vector3.one;

        int count = 0;
        while (count <= 3)
        {
            count++;
            Vector3 scale = tip1Lbl.transform.localScale;
            scale.x += 0.4f;
            scale.y += 0.4f;
            tip1Lbl.transform.localScale = scale;
            yield return new WaitForSeconds(1f / 60f);
        }


        count = 0;
        while (count <= 3)
        {
            count++;
            Vector3 scale = tip1Lbl.transform.localScale;
            scale.x -= 0.4f;
            scale.y -= 0.4f;
            tip1Lbl.transform.localScale = scale;
            yield return new WaitForSeconds(1f / 60f);
        }

        tip1Lbl.transform.localScale = Vector3.one;
    }

    /// <summary>
    /// Acts only when SkillID appears in column 0 of SkillParam.data; a skill listed in several
    /// rows is written to the slot once per row.
    /// </summary>
    public void ShowAddSkillEffect(int ButtonPos, int SkillID, Vector3 desPos)
    {
        for (int i = 0; i < SkillParam.data.GetLength(0); i++)
        {
            int skillid = SkillParam.data[i, 0];
            if (skillid == SkillID)
            {
                FlyStarEffect(desPos, ButtonPos, SkillID);
            }
        }
    }

    /// <summary>
    /// Loader callback; a null byte array ends it, and otherwise it hands the stored parameters to
    /// FlyStarEffect.
    /// </summary>
    void LoadDone1(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        LoadParam1 _param = (LoadParam1)param;

        if (bytes == null)
        {
            return;
        }
        Texture2D tex = Global.byte2texture(bytes);
        if (tex != null)
        {
            FlyStarEffect(_param.desPos, _param.ButtonPos, _param.SkillID);
        }
        else
        {
            FlyStarEffect(_param.desPos, _param.ButtonPos, _param.SkillID);
        }
    }

    /// <summary>
    /// Packs the skill id and slot into the two-element array FlyOver reads and calls it directly.
    /// </summary>
    private void FlyStarEffect(Vector3 StartPos, int ButtonPos, int SkillID)
    {
        int[] args = new int[2];
        args[0] = SkillID;
        args[1] = ButtonPos;

        FlyOver(args);
    }

    private void FlyOver(int[] arr)
    {
        int skillid = arr[0];
        int buttonPos = arr[1];
        // Type 32807 is the value EnterButtonSelect also gives non-item targets; the slot is then
        // saved.
        ButtonTrans[buttonPos].SetButton(skillid, 32807, 0, 0, -1, true);
        SaveSet();
    }

    private void OnSkillEffectOver()
    {
        if (SkillEffect != null)
        {
            Destroy(SkillEffect);
        }
    }

    /// <summary>
    /// Writes id, type, position, icon and flag, each followed by ';', for every ButtonTrans entry
    /// but the last, then the same five fields for quickButton. For example, id 5, type 32807,
    /// position -1, icon 5 and flag -1 add "5;32807;-1;5;-1;". loadSet reads the same Count - 1
    /// entries, so both sides stay aligned. The main character must exist, since the path uses its
    /// name.
    /// </summary>
    public void SaveSet()
    {
        int i;
        string msg = string.Empty;
        for (i = 0; i < ButtonTrans.Count - 1; i++)
        {
            msg += ButtonTrans[i].ButtonID + ";";
            msg += ButtonTrans[i].ButtonType + ";";
            msg += ButtonTrans[i].ButtonPos + ";";
            msg += ButtonTrans[i].ButtonIcon + ";";
            msg += ButtonTrans[i].ButtonFlag + ";";
        }

        if (quickButton != null)
        {
            msg += quickButton.ButtonID + ";";
            msg += quickButton.ButtonType + ";";
            msg += quickButton.ButtonPos + ";";
            msg += quickButton.ButtonIcon + ";";
            msg += quickButton.ButtonFlag + ";";
        }

        string path = Global.APP_Path + "/cache/" + Global.mInterClient.mMainCharacter.mName + ".txt";
        byte[] bytes = System.Text.Encoding.UTF8.GetBytes((msg).ToCharArray(), 0, msg.Length);
        RotaryDetailString = msg;
        Global.WriteBytes(path, bytes);
        bytes = null;
    }

    /// <summary>
    /// Polls once per frame until the client, the main character and its name all exist.
    /// </summary>
    IEnumerator waitLoadSet()
    {
        while (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null || Global.mInterClient.mMainCharacter.mName == null)
        {
            yield return null;
        }
        ReadyEffect.SetActive(false);
        loadSet();

        yield return null;
    }

    /// <summary>
    /// Rebuilds the buttons in SaveSet's order; a missing file resets every slot and writes a fresh
    /// one.
    /// </summary>
    private void loadSet()
    {
        if (Global.mInterClient == null || Global.mInterClient.mMainCharacter == null)
        {
            return;
        }
        string path = Global.APP_Path + "/cache/" + Global.mInterClient.mMainCharacter.mName + ".txt";
        if (!System.IO.File.Exists(path))
        {
            ResetAllRotaryButton();
            return;
        }

        // The loop below reaches only index Count - 2, so this value survives unless the list has
        // ten or more buttons.
        ButtonTrans[8].SetButton(100, 32807, 0, 0, -1, false);

        byte[] bytes = Global.ReadBytes(path);
        if (bytes != null)
        {
           RotaryDetailString = System.Text.Encoding.UTF8.GetString(bytes, 0, bytes.Length);
            // RemoveEmptyEntries drops the empty piece after the trailing ';'. Fields that are
            // missing or fail to parse become 0, because TryParse writes 0 on failure.
            string[] detail = RotaryDetailString.Split(new char[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
            int count = 0;
            for (int i = 0; i < ButtonTrans.Count - 1; i++)
            {
                int _id = 0;
                int type = 0;
                int pos = 0;
                int icon = 0;
                int flagid = 0;
                if (detail.Length > count)
                {
                    int.TryParse(detail[count], out _id);
                }
                if (detail.Length > count + 1)
                {
                    int.TryParse(detail[count + 1], out type);
                }
                if (detail.Length > count + 2)
                {
                    int.TryParse(detail[count + 2], out pos);
                }
                if (detail.Length > count + 3)
                {
                    int.TryParse(detail[count + 3], out icon);
                }
                if (detail.Length > count + 4)
                {
                    int.TryParse(detail[count + 4], out flagid);
                }

                ButtonTrans[i].SetButton(_id, type, pos, icon, flagid, false);
                count += 5;
            }

            // quickButton is read only when at least one field remains after the ButtonTrans
            // groups.
            if (quickButton != null && detail.Length > count)
            { 
                int _id = 0;
                int type = 0;
                int pos = 0;
                int icon = 0;
                int flagid = 0;
                if (detail.Length > count)
                {
                    int.TryParse(detail[count], out _id);
                }
                if (detail.Length > count + 1)
                {
                    int.TryParse(detail[count + 1], out type);
                }
                if (detail.Length > count + 2)
                {
                    int.TryParse(detail[count + 2], out pos);
                }
                if (detail.Length > count + 3)
                {
                    int.TryParse(detail[count + 3], out icon);
                }
                if (detail.Length > count + 4)
                {
                    int.TryParse(detail[count + 4], out flagid);
                }

                quickButton.SetButton(_id, type, pos, icon, flagid, false);
                count += 5;
            }

        }
    }

    /// <summary>
    /// Clears slots 0-8, gives slot 8 id 100 with type 32807, and creates the cache folder so
    /// SaveSet has a directory to write into.
    /// </summary>
    private void ResetAllRotaryButton()
    {
        for (int i = 0; i <= 8; i++)
        {
            ButtonTrans[i].SetButton(0, 0, 0, 0, -1, false);
        }

        ButtonTrans[8].SetButton(100, 32807, 0, 0, -1, false);

        if (!Directory.Exists(Global.APP_Path + "/cache"))
        {
            Directory.CreateDirectory(Global.APP_Path + "/cache");
        }
        SaveSet();
    }

    //计算技能CD时间
    private void CheckActive(int skilltype)
    {
        foreach (RotaryButton button in ButtonTrans)
        {
            if (button.ButtonType == 32807)
            {
                if (button.ButtonID == skilltype)
                {
                    button.CheckActive();
                }
            }
        }
    }

    /// <summary>
    /// A position of -1, or one where the character has no item, leaves mQuickItem unchanged, so it
    /// may still hold an earlier item.
    /// </summary>
    private void SetQuickItem(int Postiton)
    {
        if (Postiton == -1)
        {
            return;
        }
        if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(Postiton))
        {
            return;
        }

        mQuickItem = (InterMsg.InterItem)Global.mInterClient.mMainCharacter.mItems[Postiton];
    }

    /// <summary>
    /// Applies the decoded texture as _MainTex and yuanMask as _Mask; null or undecodable bytes
    /// leave the material as it was.
    /// </summary>
    void LoadIconDone(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        Material material = (Material)param;

        if (bytes == null)
        {
            return;
        }
        Texture2D mMainCameraTexture = Global.byte2texture(bytes);

        if (mMainCameraTexture == null)
        {
            return;
        }

        material.SetTexture("_MainTex", mMainCameraTexture);
        material.SetTexture("_Mask", yuanMask);
    }

    /// <summary>
    /// Commits only while the highlight is shown, so ReadyButtonSelect must run first. An item is
    /// written with type 32805, mQuickItem's position and its definition's icon, so mQuickItem must
    /// be set when the definition is cached. A skill is written with type 32807, position -1 and
    /// its own id as icon. SaveSet runs even when nothing was committed.
    /// </summary>
    private void EnterButtonSelect()
    {
        if (ReadySkillTexture.gameObject.activeSelf)
        {
            foreach (RotaryButton button in ButtonTrans)
            {
                if (button.ButtonID == ReadyTargetID)
                {
                    button.Maskbg.gameObject.SetActive(true);
                    break;
                }
            }
            if (ReadyFlagID == 0)
            {
                if (Global.mInterClient != null)
                {
                    if (Global.mInterClient.mItemDesp2.ContainsKey(ReadyTargetID))
                    {
                        ReadySkillSelectButton.SetButton(ReadyTargetID, 32805, mQuickItem.mPosition, Global.mInterClient.mItemDesp2[ReadyTargetID].mIconID
                            , -1, false);
                    }
                    else
                    {
                        Debug.Log(ReadyTargetID);
                    }
                }
            }
            else
            {
                int count = 0;
                int taihao = 10000;
                for (int j = 0; j < ButtonTrans.Count; j++)
                {
                    if (ButtonTrans[j].ButtonID == ReadyTargetID)
                    {
                        if (ButtonTrans[j].ButtonFlag < taihao)
                        {
                            taihao = ButtonTrans[j].ButtonFlag;
                        }
                        count++;
                    }
                }

                ReadySkillSelectButton.SetButton(ReadyTargetID, 32807, -1, ReadyTargetID, -1, false);
            }

            ReadySkillTexture.gameObject.SetActive(false);
        }
        SaveSet();
    }

    /// <summary>
    /// Starts CDTime only on the first button holding skillID; the same skill on another slot gets
    /// no cooldown.
    /// </summary>
    private void BeginSkillCD(int skillID, float CDTime)
    {
        foreach (RotaryButton button in ButtonTrans)
        {
            if (button.ButtonID == skillID)
            {
                button.BeginCD(CDTime);
                break;
            }
        }
    }
    
    //显示开启自动技能引导
    public void ShowOpenSkillGuide()
    {
        int index = curIndex == 0 ? 0 : 4;
        Transform tgt = ButtonTrans[index].transform;
        if (GuideTip.Instance != null)
        {
            GuideTip.Instance.ShowGuide(tgt, "yuan", 72, 72, GuideTip.GuideLayout.ROTATE_180, gameObject, "ShowOpenSkillGuideOver", null, "点击后开启自动释放", 99, 0, true);
        }
    }

    //显示开启自动技能引导
    private void ShowOpenSkillGuideOver()
    {
        int index = curIndex == 0 ? 0 : 4;
        if (GuideTip.Instance != null)
        {
            GuideTip.Instance.CloseGuide(true);
        }
    }
}
