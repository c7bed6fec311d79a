/*
 * Drives a two-tab panel for special rings: one tab lists the rings with their stats, skill and
 * upgrade cost, and the other lists ring tasks. Awake sends three requests through the Lua
 * channel. Replies arrive as common-information messages, are filtered by window ID and routed by
 * talk ID to parsers. The parsers deserialize protobuf streams into RingDetail and RingTaskDetail
 * objects and push them into pooled list items. SwitchRing makes one ring current and fills the
 * detail labels, effect and cost, and ActiveRing and the skill handlers read that current ring.
 * Red-point state is held in a set of ring types and in a task counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using System.IO;

public class SpecialRing : MonoBehaviour {

    public GameObject ringInfoPanel;
    public GameObject getPanel;

    /// <summary>
    /// Pools of list items. Element 0 is the template that gets cloned when a reply has more
    /// entries than the pool holds, so each pool needs at least one element.
    /// </summary>
    public List<RingList> ringListPool;
    public List<RingTask> ringTaskPool;

    public UIGrid mGrid;
    public UILabel consumeLab;
    public UILabel curRingNameLab;
    public UILabel curRingAttLab;
    public UILabel nextRingAttLab;
    public UITexture curRingSkillTexture;
    public GameObject consumeObj;
    public UISprite specialButtonSprite;
    public UISprite specialTaskButtonSprite;
    public UISprite activeBtnSprite;
    public UILabel activeBtnLabel;

    public GameObject RingSkillInfoPanel;
    public UITexture skillTexture;
    public UILabel skillName;
    public UILabel curSkillDescripe;
    public UILabel nextLevel;
    public UILabel upgradConditon;
    public UILabel nextSkillDescripe;
    public UISprite skillBgSprite;

    public Transform ringEffectParent;

    public UISprite GetSprite;

    public GameObject ringPanelRedpoint;
    public GameObject ringTaskRedpoint;
    public RingTaskList ringTaskList;

    /// <summary>
    /// Counts item-description requests made by GetConsume across all items. Nothing in this class
    /// resets it, so it caps retries for the whole life of the panel.
    /// </summary>
    private int RequstItemNum = 0;
    /// <summary>
    /// Number of true reports received by SetRingTaskRedpoint since the last task list arrived;
    /// ParaseRingTask sets it back to 0.
    /// </summary>
    private int requstOpenTaskRedpointNum = 0;

    private RingDetail curRing;
    private RingTaskDetail curRingTask;
    private string mTaskHelp;

    /// <summary>
    /// Maps each ring type to its instantiated effect object. SwitchRing creates the map lazily and
    /// LoadDone1 fills it.
    /// </summary>
    private Dictionary<int, GameObject> ringEffectDic;

    /// <summary>
    /// Ring types whose latest parsed info had the red-point flag set, with no duplicates.
    /// </summary>
    private List<int> hasRedpointNum;

    [HideInInspector]
    public int currentRingType = -1;
    /// <summary>
    /// Stays true until the first full list arrives; that list selects the first ring and the ring
    /// tab, and it does so only once.
    /// </summary>
    private bool firstOpen = true;

    void Awake() {
        // 打开创建面板就获取数据
        Global.SendLuaMsg<string>("TeJie", 100, string.Empty);
        Global.SendLuaMsg<string>("TeJie", 200, string.Empty);
        Global.SendLuaMsg<string>("TeJie", 201, string.Empty);

        // Hides the pooled items so that none show before data arrives.
        SetRingListPoolDisactive();
        SetRingTaskPoolDisactive();
    }

    private void SetRingListPoolDisactive() {
        if (ringListPool == null || ringListPool.Count <= 0)
        {
            return;
        }

        foreach (RingList ring in ringListPool)
        {
            ring.gameObject.SetActive(false);
        }
    }

    private void SetRingTaskPoolDisactive() {
        if (ringTaskPool == null || ringTaskPool.Count <= 0)
        {
            return;
        }

        foreach (RingTask task in ringTaskPool)
        {
            task.gameObject.SetActive(false);
        }
    }

    void OnEnable() {
        // The listener is tied to enable and disable, so replies are handled only while the panel
        // is active.
        MsgDispatch.AddListener((object)16406, this.Process_Common_INFORMATION);
    }

    void OnDisable() {
        MsgDispatch.RemoveListener((object)16406, this.Process_Common_INFORMATION);
    }

    private void Process_Common_INFORMATION(object param) {
        Dictionary<object, object> data = param as Dictionary<object, object>;
        // Both keys must be present and hold boxed ints. Messages for any other window fall
        // through and are ignored.
        int windowID = (int)data[(object)"windowid"];
        int talkID = (int)data[(object)"talkid"];
        if (windowID == 10047) {
            switch (talkID) {
                case 1:
                    object msg1;
                    if (data.TryGetValue((object)"msg", out msg1)) {
                        Stream stream = (Stream)msg1;
                        ShowSpecialRingPanel(stream);
                    }
                    break;
                case 2:
                    if (data.TryGetValue((object)"msg", out msg1)) {
                        Stream stream = (Stream)msg1;
                        ActiveOneRing(stream);
                    }
                    break;
                case 21:
                    if (data.TryGetValue((object)"msg", out msg1)) {
                        Stream stream = (Stream)msg1;
                        ParaseRingTask(stream);
                    }
                    break;
                case 22:
                    if (data.TryGetValue((object)"msg", out msg1)) {
                        Stream stream = (Stream)msg1;
                        ParaseRingTaskHelp(stream);
                    }
                    break;
                case 23:
                    if (data.TryGetValue((object)"msg", out msg1)) {
                        Stream stream = (Stream)msg1;
                    }
                    break;
            }
        }
    }

    /// <summary>
    /// 显示特戒面板
    /// </summary>
    /// <param name="stream"></param>
    private void ShowSpecialRingPanel(Stream stream) {
        // If the reply has no rings this stays an empty RingDetail, and the first-open SwitchRing
        // call receives it as is.
        RingDetail firstRing = new RingDetail();

        TeJiePackageMsg.Msg_S_C_TeJie_SYS_Info msg = Global.ProtoDeserialize<TeJiePackageMsg.Msg_S_C_TeJie_SYS_Info>(stream);
        List<TeJiePackageMsg.sTeJieInfo> _ringInfoList = msg.TeJieSYSInfo;

        RingDetail curRing;
        RingList ringItem;
        for (int i = 0; i < _ringInfoList.Count; i++) {
            if (i < ringListPool.Count)
            {
                ringItem = ringListPool[i];
            }
            else
            {
                // Extra items are cloned from the first pooled item, parented to the grid at unit
                // scale, and added to the pool for reuse; Reposition below lays them out.
                ringItem = (RingList)Instantiate(ringListPool[0]);
                ringItem.transform.parent = mGrid.transform;
                ringItem.transform.localScale = Vector3.one;

                ringListPool.Add(ringItem);
            }

            curRing = ParasRingInfo(_ringInfoList[i]);
            ringItem.Show(curRing);

            if (i == 0)
            {
                firstRing = curRing;
                // The first ring's type is recorded on every full list, not only on the first
                // open.
                currentRingType = curRing.ringType;
            }
        }

        if (firstOpen) {
            SwitchRing(firstRing);
            SpecialPanelClick();

            firstOpen = false;
        }

        mGrid.Reposition();
        // Called after all rings are parsed, because each ParasRingInfo call may have added a type
        // to or removed it from hasRedpointNum.
        SetRingRedpoint();
    }
    /// <summary>
    /// 激活特戒
    /// </summary>
    /// <param name="stream"></param>
    private void ActiveOneRing(Stream stream) {
        TeJiePackageMsg.Msg_S_C_TeJie_Info msg = Global.ProtoDeserialize<TeJiePackageMsg.Msg_S_C_TeJie_Info>(stream);
        TeJiePackageMsg.sTeJieInfo _ringInfo = msg.TeJieInfo;
        // Parsing updates hasRedpointNum first, so the SetRingRedpoint call below already sees
        // this ring's new flag.
        RingDetail curRing = ParasRingInfo(_ringInfo);
        SetRingRedpoint();
        // Finds the pooled item with the same ring type and shows the new data, stopping at the
        // first match. It calls that item's click handler only when the ring is currentRingType.
        foreach (RingList item in ringListPool) {
            if (item.RingType == curRing.ringType)
            {
                item.Show(curRing);
                if (item.RingType == currentRingType)
                {
                    item.OnClick();
                }
                break;
            }
        }
    }

    /// <summary>
    /// 解析Ring属性
    /// </summary>
    /// <param name="ringInfo"></param>
    private RingDetail ParasRingInfo(TeJiePackageMsg.sTeJieInfo ringInfo) {
        if (hasRedpointNum == null)
        {
            hasRedpointNum = new List<int>();
        }

        RingDetail ringDetail = new RingDetail();

        ringDetail.ringName = ringInfo.strName;
        ringDetail.ringType = ringInfo.nType;
        ringDetail.curLevel = ringInfo.nCurLevel;
        ringDetail.maxLevel = ringInfo.nMaxlevel;
        ringDetail.ringSkillID = ringInfo.nBuffID;
        ringDetail.isActive = ringInfo.bAF;
        ringDetail.getWay = ringInfo.strDes;
        ringDetail.materialID = ringInfo.nMaterials;
        ringDetail.materialNum = ringInfo.nMaterials_num;
        ringDetail.isRedpoint = ringInfo.bRedPoint;

        // Keeps the set in step with each ring's latest flag. If type 3 is flagged and later
        // arrives unflagged, it is added and then removed, and the panel dot clears once no type
        // remains.
        if (ringDetail.isRedpoint) {
            if (!hasRedpointNum.Contains(ringDetail.ringType))
            {
                hasRedpointNum.Add(ringDetail.ringType);
            }
        }
        else {
            if (hasRedpointNum.Contains(ringDetail.ringType)) {
                hasRedpointNum.Remove(ringDetail.ringType);
            }
        }

        string curAtt, nextAtt;
        List<TeJiePackageMsg.sAttInfo> listAttr = ringInfo.listAttr;

        // Jobs 100, 101 and 102 select the DC, MC and SC ranges respectively. Any other job gets
        // no attack line, so its text starts with the HP line.
        switch(Global.mInterClient.mMainCharacter.mJob) {
            case 100:
                // listAttr[0] holds current-level values and listAttr[1] holds next-level values.
                // For these jobs both entries are read even at max level. The [rrggbb]...[-] tags
                // are NGUI colour markup.
                curAtt = "[fff59f]物理攻击：[-]" + listAttr[0].nMinDC + "-" + listAttr[0].nMaxDC;
                nextAtt = "[fff59f]物理攻击：[-]" + listAttr[1].nMinDC + "-" + listAttr[1].nMaxDC;
                break;
            case 101:
                curAtt = "[fff59f]魔法攻击：[-]" + listAttr[0].nMinMC + "-" + listAttr[0].nMaxMC;
                nextAtt = "[fff59f]魔法攻击：[-]" + listAttr[1].nMinMC + "-" + listAttr[1].nMaxMC;
                break;
            case 102:
                curAtt = "[fff59f]道术攻击：[-]" + listAttr[0].nMinSC + "-" + listAttr[0].nMaxSC;
                nextAtt = "[fff59f]道术攻击：[-]" + listAttr[1].nMinSC + "-" + listAttr[1].nMaxSC;
                break;
            default:
                curAtt = string.Empty;
                nextAtt = string.Empty;
                break;
        }

        curAtt += "\n[fff59f]生命上限：[-]" + listAttr[0].nHp + "\n[fff59f]物理防御：[-]" + 
            listAttr[0].nMinAC + "-" + listAttr[0].nMaxAC + "\n[fff59f]魔法防御：[-]" +
            listAttr[0].nMinMAC + "-" + listAttr[0].nMaxMAC;
        // At max level the next-level text is replaced entirely by a fixed notice, which drops the
        // attack line built above.
        if (ringDetail.curLevel < ringDetail.maxLevel)
        {
            nextAtt += "\n[fff59f]生命上限：[-]" + listAttr[1].nHp + "\n[fff59f]物理防御：[-]" +
            listAttr[1].nMinAC + "-" + listAttr[1].nMaxAC + "\n[fff59f]魔法防御：[-]" +
            listAttr[1].nMinMAC + "-" + listAttr[1].nMaxMAC;
        }
        else
        {
            nextAtt = "        已满级";
        }

        ringDetail.curAtt = curAtt;
        ringDetail.nextAtt = nextAtt;

        TeJiePackageMsg.sTeJieBuffInfo ringBuffInfo = ringInfo.listBuffInfo;
        ringDetail.skillName = ringBuffInfo.strName;
        ringDetail.curSkillDescripe = ringBuffInfo.strCurLvlDes;
        ringDetail.nextLevel = ringBuffInfo.strNextLvl;
        ringDetail.upgradCondition = ringBuffInfo.strNeedLvl;
        ringDetail.nextSkillDescripe = ringBuffInfo.strNextLvlDes;

        return ringDetail;
    }
    /// <summary>
    /// 解析Ring任务信息
    /// </summary>
    /// <param name="stream"></param>
    private void ParaseRingTask(Stream stream) {
        // Closes any open task detail and resets the task red-point counter before the list is
        // rebuilt.
        ringTaskList.isClickSameObj = true;
        ringTaskList.CloseTaskInfo(false);
        requstOpenTaskRedpointNum = 0;
        foreach (var item in ringTaskPool)
        {
            item.CloseTaskInfoPanel(false);
        }

        TeJiePackageMsg.Msg_S_C_TeJie_Task_Info msg = Global.ProtoDeserialize<TeJiePackageMsg.Msg_S_C_TeJie_Task_Info>(stream);
        List<TeJiePackageMsg.sTaskInfo> _ringTaskList = msg.listTask;

        RingTaskDetail curRingTask;
        RingTask ringTaskItem;
        for (int i = 0; i < _ringTaskList.Count; i++) {
            curRingTask = new RingTaskDetail();

            if (i < ringTaskPool.Count)
            {
                ringTaskItem = ringTaskPool[i];
            }
            else
            {
                ringTaskItem = (RingTask)Instantiate(ringTaskPool[0]);
                ringTaskItem.transform.parent = ringTaskPool[0].transform.parent;
                ringTaskItem.transform.localScale = Vector3.one;

                ringTaskPool.Add(ringTaskItem);
            }

            // Items are laid out in one row 264 units apart, so the third task (i = 2) sits at x =
            // 528.
            ringTaskItem.transform.localPosition = new Vector3(264*i, 0f, 0f);


            // taskIndex is 1-based, and RefreshRingTask matches items on it.
            curRingTask.taskIndex = i + 1;
            curRingTask.needLevel = _ringTaskList[i].nNeedLevel;
            curRingTask.taskName = _ringTaskList[i].strTaskName;
            curRingTask.taskDescripe = _ringTaskList[i].strDes;
            curRingTask.items = _ringTaskList[i].listAward;
            curRingTask.bossInfo = _ringTaskList[i].listBossInfo;
            curRingTask.buttonState = _ringTaskList[i].strButtonState;

            // The first nCurTask tasks are open. With nCurTask = 2, indices 0 and 1 (tasks 1 and
            // 2) are open and the rest are closed.
            if (i < msg.nCurTask)
            {
                curRingTask.isOpen = true;
            }
            else
            {
                curRingTask.isOpen = false;
            }
            
            ringTaskItem.SetTask(curRingTask);
        }
    }
    /// <summary>
    /// 刷新当前点击的ringTask
    /// </summary>
    /// <param name="stream"></param>
    private void RefreshRingTask(Stream stream) {
        TeJiePackageMsg.Msg_S_C_TeJie_Task_Up msg = Global.ProtoDeserialize<TeJiePackageMsg.Msg_S_C_TeJie_Task_Up>(stream);
        TeJiePackageMsg.sTaskInfo taskInfo = msg.Task;

        // Updates only the pooled item whose taskIndex equals that of the task last passed to
        // GetCurRingTask. That task's index and open state are kept, because the reply does not
        // carry them. GetCurRingTask must run first.
        foreach (RingTask ringTask in ringTaskPool)
        {
            if (ringTask.mRingTaskDetail.taskIndex == curRingTask.taskIndex)
            {
                RingTaskDetail ringTaskDetail = new RingTaskDetail();
                ringTaskDetail.taskIndex = curRingTask.taskIndex;
                ringTaskDetail.needLevel = taskInfo.nNeedLevel;
                ringTaskDetail.taskName = taskInfo.strTaskName;
                ringTaskDetail.taskDescripe = taskInfo.strDes;
                ringTaskDetail.items = taskInfo.listAward;
                ringTaskDetail.bossInfo = taskInfo.listBossInfo;
                ringTaskDetail.buttonState = taskInfo.strButtonState;
                ringTaskDetail.isOpen = curRingTask.isOpen;

                ringTask.SetTask(ringTaskDetail);
                break;
            }
        }
    }

    /// <summary>
    /// 加载贴图
    /// </summary>
    public void LoadTexture(string textureName, UITexture texture) 
    {
        // For example, "r/tejie_skill_7" becomes "data/r/tejie_skill_7.png". The target texture is
        // passed as the callback parameter so LoadDone knows where to put the image.
        string fullName = "data/" + textureName + ".png";
        Global.netload.LoadData(fullName, LoadDone, texture, true);
    }

    private void LoadDone(object retValue, object param)
    {
        byte[] imageBuffer = (byte[])retValue;
        UITexture targetTexture = (UITexture)param;

        // A null buffer or a failed conversion leaves the texture unchanged.
        if (imageBuffer != null)
        {
            Texture2D tex = Global.byte2texture(imageBuffer);
            if (tex != null)
            {
                targetTexture.mainTexture = tex;
                tex = null;
            }
            imageBuffer = null;
        }
    }

    private void LoadDone1(object retval, object param)
    {
        UnityEngine.Object obj = retval as UnityEngine.Object;
        // A type that already has an effect is skipped. This can happen when a ring is selected
        // again before its first load finishes.
        if (obj == null || ringEffectDic.ContainsKey((int)param))
            return;

        GameObject content = Instantiate(obj) as GameObject;
        content.transform.parent = ringEffectParent;
        content.transform.localScale = Vector3.one * 1.35f;
        content.transform.localPosition = Vector3.zero;

        // Loading is asynchronous, so the effect is shown only if its ring is still the current
        // one when it arrives.
        content.SetActive(curRing.ringType == (int)param);
        ringEffectDic.Add((int)param, content);
    }

    public void SwitchRing(RingDetail ringDetail) {
        if (ringEffectDic == null)
        {
            ringEffectDic = new Dictionary<int, GameObject>();
        }

        curRing = ringDetail;

        // Hides only the first active effect it finds, which assumes at most one effect is active
        // at a time.
        foreach (var item in ringEffectDic.Values)
        {
            if (item.activeSelf)
            {
                item.SetActive(false);
                break;
            }
        }

        foreach (RingList ring in ringListPool)
        {
            // Pooled items are matched by GameObject name equal to the ring type as text, not by
            // their RingType property.
            if (ring.name == curRing.ringType.ToString())
            {
                ring.buttonBeChose.SetActive(true);

                if (ringEffectDic.ContainsKey(curRing.ringType))
                {
                    ringEffectDic[curRing.ringType].SetActive(true);
                }
                else
                {
                    // The effect is not cached yet, so it is requested with the ring type as the
                    // parameter; LoadDone1 adds it to the map when it arrives.
                    string path = "data/SpecialRingEffect/jiezhi_" + curRing.ringType + ".winner";
                    Global.netload.LoadNetResource(path, LoadDone1, curRing.ringType, true);
                }
            }
            else
            {
                ring.buttonBeChose.SetActive(false);
            }
        }

        curRingNameLab.text = GetSpecialRingName(curRing.ringName);
        curRingAttLab.text = curRing.curAtt;
        nextRingAttLab.text = curRing.nextAtt;

        LoadTexture("r/tejie_skill_" + curRing.ringSkillID, curRingSkillTexture);

        // Three states. An inactive ring offers activation. An active ring below max level offers
        // an upgrade and shows its cost. An active ring at max level gets a darkened button and no
        // cost row.
        if (curRing.isActive)
        {
            GetSprite.spriteName = "yinzhang_1";
            if (curRing.curLevel < curRing.maxLevel)
            {
                activeBtnSprite.color = Color.white;
                activeBtnLabel.text = "升级";
                GetConsume(curRing.materialID);
                consumeObj.SetActive(true);
            }
            else
            {
                activeBtnSprite.color = Color.black;
                activeBtnLabel.text = "已满级";

                consumeObj.SetActive(false);
            }
        }
        else {
            GetSprite.spriteName = "yinzhang_2";

            activeBtnSprite.color = Color.white;
            activeBtnLabel.text = "激活";
            consumeObj.SetActive(false);
        }
    }

    private string GetSpecialRingName(string target) {
        // Cuts the name at the first "L" when that "L" is not at the start: "AbcL5" gives "Abc",
        // while "L5" or a name with no "L" is returned unchanged.
        int index = target.IndexOf("L");
        if (index > 0)
        {
            return target.Substring(0, index);
        }
        else
        {
            return target;
        }
    }

    public void GetCurRingTask(RingTaskDetail ringTask) {
        curRingTask = ringTask;
    }

    /// <summary>
    /// 获取升级特戒需要的材料
    /// </summary>
    /// <param name="itemID"></param>
    private void GetConsume(int itemID) {
        lock (Global.mInterClient.mItemDesp2)
        {
            // If the item's description is not cached, it is requested and GetItemName retries
            // this method after 0.5 s.
            if (!Global.mInterClient.mItemDesp2.ContainsKey(itemID))
            {
                Global.mInterClient.GetItemDesp(itemID, string.Empty);
                RequstItemNum++;
                StartCoroutine("GetItemName", itemID);
            }
            else
            {
                InterMsg.InterItemDef itemDef = Global.mInterClient.mItemDesp2[itemID];
                int _haveItemNum = ItemUtil.CountItemNumber(itemID);
                
                // The cost label is red when fewer items are owned than required and green
                // otherwise, so 3 owned of 5 needed shows red "3 / 5".
                if (_haveItemNum < curRing.materialNum)
                {
                    consumeLab.text = "[ff0000]" + itemDef.mName + "  " + _haveItemNum + " / " + curRing.materialNum + "[-]";
                }
                else
                {
                    consumeLab.text = "[00ff00]" + itemDef.mName + "  " + _haveItemNum + " / " + curRing.materialNum + "[-]";
                }
            }
        }      
    }
    private IEnumerator GetItemName(int itemID) {
        yield return new WaitForSeconds(0.5f);
        // RequstItemNum is incremented before each wait, so requests 1 to 5 lead to a retry and
        // the sixth leads to the log: at most six requests in total.
        if (RequstItemNum <= 5)
        {
            GetConsume(itemID);
        }
        else
        {
            Debug.LogError("服务端没有该物品ID" + itemID + "请求" + RequstItemNum + "次");
        }
    }
    /// <summary>
    /// 特戒按钮点击
    /// </summary>
    public void SpecialPanelClick() {
        // Unlike SpecialTaskClick, this also closes any open task detail before switching tabs.
        ringTaskList.isClickSameObj = true;
        ringTaskList.CloseTaskInfo(false);
        foreach (var item in ringTaskPool)
        {
            item.CloseTaskInfoPanel(false);
        }

        Global.OpenCloseSound();
        specialButtonSprite.spriteName = "button_1";
        specialTaskButtonSprite.spriteName = "button_3";
        ringInfoPanel.SetActive(true);
        getPanel.SetActive(false);
    }
    /// <summary>
    /// 特戒任务按钮点击
    /// </summary>
    public void SpecialTaskClick() {
        Global.OpenCloseSound();
        specialButtonSprite.spriteName = "button_3";
        specialTaskButtonSprite.spriteName = "button_1";
        ringInfoPanel.SetActive(false);
        getPanel.SetActive(true);
    }

    /// <summary>
    /// 激活或升级按钮点击
    /// </summary>
    public void ActiveRing() {
        Global.OpenCloseSound();
        // Activation and upgrade send the same request, and only the level check decides whether
        // it is sent. At max level an alert is shown instead.
        if (curRing.curLevel < curRing.maxLevel)
        {
            TeJiePackageMsg.Msg_C_S_TeJie_UpLevel msg = new TeJiePackageMsg.Msg_C_S_TeJie_UpLevel();
            msg.nType = curRing.ringType;
            Global.SendLuaMsg<TeJiePackageMsg.Msg_C_S_TeJie_UpLevel>(
                "TeJie",
                101,
                msg);
        }
        else {
            Global.Alert("该特戒已满级");
        }
    }

    /// <summary>
    /// 刷新特戒红点
    /// </summary>
    private void SetRingRedpoint() {
        if (hasRedpointNum != null && hasRedpointNum.Count > 0)
        {
            ringPanelRedpoint.SetActive(true);
        }
        else
        {
            ringPanelRedpoint.SetActive(false);
        }
    }
    /// <summary>
    /// 刷新任务红点
    /// </summary>
    /// <param name="result"></param>
    public void SetRingTaskRedpoint(bool result) {
        // Only true increments the counter and false never lowers it, so once lit the dot stays on
        // until ParaseRingTask resets the count.
        if (result)
        {
            requstOpenTaskRedpointNum++;
        }

        if (requstOpenTaskRedpointNum > 0)
        {
            ringTaskRedpoint.SetActive(true);
        }
        else
        {
            ringTaskRedpoint.SetActive(false);
        }
    }

    public void ShowRingSkillInfoPress() {
        RingSkillInfoPanel.SetActive(true);
        LoadTexture("r/tejie_skill_" + curRing.ringSkillID, skillTexture);
        skillName.text = curRing.skillName;
        curSkillDescripe.text = curRing.curSkillDescripe;
        nextLevel.text = "下一等级：" + curRing.nextLevel;
        // Max level is detected by comparing the server's next-level text with a fixed string. In
        // that case the background uses height 257 and the upgrade fields are blanked; otherwise
        // it uses 349 and they are filled.
        if (curRing.nextLevel == "已满级")
        {
            skillBgSprite.height = 257;
            upgradConditon.text = string.Empty;
            nextSkillDescripe.text = string.Empty;
        }
        else
        {
            skillBgSprite.height = 349;
            upgradConditon.text = curRing.upgradCondition;
            nextSkillDescripe.text = curRing.nextSkillDescripe;
        }
    }
    public void ShowRingSkillInfoRelease() {
        RingSkillInfoPanel.SetActive(false);
    }

    /// <summary>
    /// 解析Ring任务帮助信息
    /// </summary>
    /// <param name="stream"></param>
    private void ParaseRingTaskHelp(Stream stream) {
        TeJiePackageMsg.Msg_S_C_TeJie_Task_Help msg = Global.ProtoDeserialize<TeJiePackageMsg.Msg_S_C_TeJie_Task_Help>(stream);
        // mTaskHelp stays null until talk ID 22 arrives, and QuestionmarkPress passes whatever it
        // holds at that moment.
        mTaskHelp = msg.strHelpVar;
    }
    public void QuestionmarkPress() {
        PubHelp.Instance.ShowHelp("特戒任务", mTaskHelp, 99, "Default", 792, 412, 1f);
    }
    public void QuestionmarkRelease() {
        PubHelp.Instance.Close();
    }
    
}
