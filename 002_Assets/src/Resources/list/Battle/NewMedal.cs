/*
 * Drives a panel for four upgradeable equipment kinds, keyed by menu names such as "血符" and "护盾"
 * and sent to the server as "xuefu", "anqi", "hudun" and "hunzhu". Requestor stores the menu name
 * and sends an IconTalk request with "100". The server answers through the IconChatWindow message,
 * which ReceiveTalkWindow takes only for window 82. The reply string is parsed twice: first the
 * current item, either from the character's items or from the message when locked, then the next
 * level and its material cost. Upgrade and unlock buttons send "1000", and a talk id of 10 plays
 * the success effect and sound.
 */
using System.Collections.Generic;
using UnityEngine;
using ZalvaNo;
using InterMsg;
using System;
using DG.Tweening;

/// <summary>
/// Fields hold the inspector-bound widgets for the current and next level, plus state shared
/// between the parse steps: the item type IDs, owned and needed material counts, and the label
/// prefix.
/// </summary>
public class NewMedal : CustomBehavior {
    public UITexture bGTexture;
    public GameObject suo;
    public Shader bGSharder;
    public RewardItem curPic;
    public UILabel nowAttr;
    public UILabel nowName;
    public UILabel nowPower;
    public RewardItem NextPic;
    public UILabel updateAttr;
    public UILabel updateName;
    public UILabel updatePower;

    //材料数量
    private int ownMaterial;  //已有材料
    /// <summary>
    /// Parsed per reply from the cost field of the matching entry, and compared with ownMaterial to
    /// choose a red or green label and which button is active.
    /// </summary>
    private int consumeMaterial; //消耗材料

    /// <summary>
    /// Built by SetMaterialTitle before the parse steps run, because the cost label text is
    /// assembled from it.
    /// </summary>
    private string onsumeMaterialTitle;     //消耗材料前名称
    public UILabel consumeMaterialLable;  //消耗材料前名称

    public GameObject upgradeShow;  //显示升级的东西
    public GameObject maxShow;      //显示最高级的东西
    public GameObject attributeShow;    //属性
    public GameObject upBut;
    public GameObject notEnoughBut;
    public GameObject kaiTongBut;
    public GameObject notKaiTongBut;

    private InterItemDef interItemDef;   //当前等级的物品
    private InterItemDef interItemDefNext;   //下一等级的物品
    /// <summary>
    /// Taken as currentItemTypeID + 1 in ParseNextAttribute, so the next level is assumed to be the
    /// type ID just above the current one.
    /// </summary>
    private int nextItemTypeID;   //下一个物品类别
    private int currentItemTypeID;  //当前物品Id
    //护盾没有解锁时
    public GameObject fullShield;
    private string menuName;    //窗体名称

    /// <summary>
    /// Set by Init from the window parameter; while true, every parsed reply calls StartGuide.
    /// </summary>
    private bool HasGuide;              //是否有引导

    //购买材料的
    public UILabel goumaitujing;

    public GameObject Texiao;   //成功特效
    public AudioSource Aduio;   //成功音效

    public UITexture bg;
    /// <summary>
    /// Set true by OnUpdateClick and reset to false by every SetMsgToServer call.
    /// </summary>
    private bool PlayUpdateEffect;

    public override void Requestor(FullShieldWindowMsg menu)
    {
        // The name is kept because later upgrade and unlock requests, and the purchase link text,
        // all switch on it.
        menuName = menu.menu;
        SetMsgToServer(menuName);
    }

    public override void Init(object param)
    {
        // A null parameter leaves HasGuide at its current value; any other value must be a boxed
        // bool, or the cast throws.
        if (param == null) return;
        HasGuide = (bool)param;
    }

    /// <summary>
    /// 向后台发消息
    /// </summary>
    /// <param name="name"></param>
    private void SetMsgToServer(string name)
    {
        // Maps the menu name to its request key and sends "100", which asks for the attribute
        // reply. Names outside the four cases send nothing but still reset the effect flag.
        switch (name)
        {
            case "血符":
                //111通过Talk窗口获取属性
                Global.mInterClient.IconTalk("xuefu", string.Empty, "100");
                break;
            case "暗器":
                //111通过Talk窗口获取属性
                Global.mInterClient.IconTalk("anqi", string.Empty, "100");
                break;
            case "护盾":
                //111通过Talk窗口获取属性
                Global.mInterClient.IconTalk("hudun", string.Empty, "100");
                break;
            case "魂珠":
                Global.mInterClient.IconTalk("hunzhu", string.Empty, "100");
                break;
        }

        PlayUpdateEffect = false;
    }

    /// <summary>
    /// Subscribes while the panel is active, and OnDisable removes the same delegate, so a hidden
    /// panel gets no replies.
    /// </summary>
    private void OnEnable() {
        MsgDispatch.AddListener((int) MsgId.IconChatWindow, ReceiveTalkWindow);
    }

    private void OnDisable() {
        MsgDispatch.RemoveListener((int) MsgId.IconChatWindow, ReceiveTalkWindow);
    }

    /// <summary>
    /// 收到talk窗口返回
    /// </summary>
    /// <param name="param"></param>
    public void ReceiveTalkWindow(object param)
    {
        // The payload must be a dictionary holding "windowid", "talkid" and "msg". Messages for
        // any other window are ignored before the other keys are read.
        Dictionary<object, object> dicData = (Dictionary<object, object>)param;
        int windowid = (int)dicData["windowid"];
        if (windowid != 82) return;
        int talkid = (int)dicData["talkid"];
        string message = (string)dicData["msg"];
        // Talk ids 0–3 each select a kind: the item slot key passed as pos, the menu name for the
        // labels, and the background asset name. Id 10 only plays the success feedback.
        switch (talkid)
        {
            case 0:   //护盾
                {
                    ParseAttribute(message, -76, "护盾");
                    SetBg("hudun");
                }
                break;
            case 1:   //暗器
                {
                    ParseAttribute(message, -70, "暗器");
                    SetBg("anqi");
                }
                break;
            case 2:   //血符
                {
                    ParseAttribute(message, -72, "血符");
                    SetBg("xuefu");
                }
                break;
            case 3:   //魂珠
                {
                    ParseAttribute(message, -74, "魂珠");
                    SetBg("hunzhu");
                }
                break;
            case 10:   //成功
                {
                    SetSucessAine();
                }
                break;
        }

        if (PlayUpdateEffect)
        {
        }
    }


    /// <summary>
    /// 解析属性
    /// </summary>
    /// <param name="msg"></param>
    /// <param name="pos"></param>
    /// <param name="name"></param>
    private void ParseAttribute(string msg, int pos, string name)
    {
        // The title has to exist before the cost label is written, and the current type ID has to
        // be set before the next level is worked out from it, so these three steps must run in
        // this order.
        SetMaterialTitle(name);
        ParseCurrentAttribute(pos, name, msg);
        ParseNextAttribute(pos, msg);
        if (HasGuide)
        {
            StartGuide();
        }
    }


    /// <summary>
    /// The id is only tested for zero; the lookup reads the currentItemTypeID field, which holds
    /// the same value at both call sites. A zero id clears interItemDef and leaves the widgets
    /// showing their previous contents.
    /// </summary>
    private void SetNowAttrbute(int id)
    {
        interItemDef = null;
        if (id == 0) return;

        interItemDef = Global.mInterClient.mItemDesp2[currentItemTypeID];
        curPic.Img.mainTexture = null;
        curPic.AutoSetData(interItemDef.mTypeID);
        string color = Global.GetNameColor(interItemDef.mQuality);
        // The quality colour tag from GetNameColor is closed with "[-]", so only the name is
        // tinted.
        nowName.text = color + interItemDef.mName + "[-]";
        nowPower.text = "$" + interItemDef.mComatEffectiveness;
        var attr = Global.mInterClient.GetItemAttribute(interItemDef);
        nowAttr.text = Global.TipStringHander(attr);
    }

    /// <summary>
    /// Mirrors SetNowAttrbute for the next level and reads the nextItemTypeID field. Zero clears
    /// interItemDefNext.
    /// </summary>
    private void SetNextAttrbute(int id)
    {
        interItemDefNext = null;
        if (id == 0) return;

        interItemDefNext = Global.mInterClient.mItemDesp2[nextItemTypeID];
        NextPic.Img.mainTexture = null;
        NextPic.AutoSetData(interItemDefNext.mTypeID);
        updateName.text = interItemDefNext.mName;
        string color = Global.GetNameColor(interItemDefNext.mQuality);
        updateName.text = color + interItemDefNext.mName + "[-]";
        updatePower.text = "$" + interItemDefNext.mComatEffectiveness;
        var attr = Global.mInterClient.GetItemAttribute(interItemDefNext);
        updateAttr.text = Global.TipStringHander(attr);
    }

    /// <summary>
    /// Chooses locked or owned by whether the character's item table holds the slot key. When
    /// locked, the current type comes from the first entry of the message list, so the panel shows
    /// the first level as the one to unlock.
    /// </summary>
    private void ParseCurrentAttribute(int pos, string name, string msg)
    {
        if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
        {
            fullShield.SetActive(true);
            attributeShow.SetActive(false);
            suo.SetActive(true);
            // The message is split on '?', and only the first part is used. That part splits on
            // '#' into the owned material count and an '_' separated list.
            var str = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
            var str2 = str[0].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
            ownMaterial = int.Parse(str2[0]);  //拥有Material数量
            var arr = str2[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);

            currentItemTypeID = int.Parse(arr[0]);                 //当前Item类型
            SetNowAttrbute(currentItemTypeID);
        }
        else
        {
            fullShield.SetActive(false);
            attributeShow.SetActive(true);
            suo.SetActive(false);

            InterItem variantItem = (InterItem)Global.mInterClient.mMainCharacter.mItems[pos];
            currentItemTypeID = variantItem.mTypeID;               //当前Item类型
            SetNowAttrbute(currentItemTypeID);
        }
    }

    /// <summary>
    /// The list is read as groups of four fields: type ID first, cost at offset 3. Example: own 7,
    /// list "101_1_1_5_102_1_1_9", current 101. Because arr[4] is 102, not 101, the item is
    /// upgradeable and the next type is 102.
    /// </summary>
    private void ParseNextAttribute(int pos, string msg)
    {
        var str = msg.Split(new char[] { '?' }, StringSplitOptions.RemoveEmptyEntries);
        var str2 = str[0].Split(new char[] { '#' }, StringSplitOptions.RemoveEmptyEntries);
        ownMaterial = int.Parse(str2[0]);  //拥有Material数量

        var arr = str2[1].Split(new char[] { '_' }, StringSplitOptions.RemoveEmptyEntries);
        // Max level is shown either for a literal "maxlevel" marker or when the current type
        // equals the first field of the last group of four.
        if (arr[0] == "maxlevel" || currentItemTypeID == int.Parse(arr[arr.Length - 4]))
        {
            upgradeShow.SetActive(false);   //不显示升级
            maxShow.SetActive(true);        //显示最高级
            consumeMaterialLable.gameObject.SetActive(false);
        }
        else
        {
            upgradeShow.SetActive(true);   //显示升级
            nextItemTypeID = currentItemTypeID + 1;

            // When the slot is still locked, the cost is looked up for the current type and the
            // unlock buttons are shown. When it is owned, the cost is looked up for the next type
            // and the upgrade buttons are shown.
            if (!Global.mInterClient.mMainCharacter.mItems.ContainsKey(pos))
            {
                goumaitujing.text = "[u]购买" + menuName + "碎片[/u]";

                // Every field before the match is parsed as an integer, so fields in the groups
                // ahead of it must be numeric. In the example, 101 matches at i=0 and the cost is
                // arr[3]=5; 7 ≥ 5 gives a green label and the unlock button.
                for (var i = 0; i < arr.Length; i++)
                {
                    if (int.Parse(arr[i]) == currentItemTypeID)
                    {
                        consumeMaterial = int.Parse(arr[i + 3]);
                        if (consumeMaterial > ownMaterial)
                        {
                            consumeMaterialLable.text = "[FFD800FF]" + onsumeMaterialTitle + "[-][ff0000]" + ownMaterial + "[-]/" + consumeMaterial;
                        }
                        else
                        {
                            consumeMaterialLable.text = "[FFD800FF]" + onsumeMaterialTitle + "[-][00ff00]" + ownMaterial + "[-]/" + consumeMaterial;
                        }
                        break;
                    }
                }
                // If no entry matched, consumeMaterial keeps its value from an earlier reply.
                if (consumeMaterial > ownMaterial)
                {
                    kaiTongBut.SetActive(false);
                    notKaiTongBut.SetActive(true);
                }
                else
                {
                    kaiTongBut.SetActive(true);
                    notKaiTongBut.SetActive(false);
                }

                upBut.SetActive(false);
                notEnoughBut.SetActive(false);
            }
            else
            {
                for (var i = 0; i < arr.Length; i++)
                {
                    // In the example, 102 matches at i=4 and the cost is arr[7]=9. Since 7 < 9,
                    // the label shows the owned count in red, and the not-enough button replaces
                    // the upgrade button.
                    if (int.Parse(arr[i]) == nextItemTypeID)
                    {
                        consumeMaterial = int.Parse(arr[i + 3]);    //消耗Material数量
                        if (consumeMaterial > ownMaterial)
                        {
                            consumeMaterialLable.text = "[FFD800FF]" + onsumeMaterialTitle + "[-][ff0000]" + ownMaterial + "[-]/" + consumeMaterial;
                        }
                        else
                        {
                            consumeMaterialLable.text = "[FFD800FF]" + onsumeMaterialTitle + "[-][00ff00]" + ownMaterial + "[-]/" + consumeMaterial;
                        }
                        break;
                    }
                }
                if (consumeMaterial > ownMaterial)
                {
                    notEnoughBut.SetActive(true);
                    upBut.SetActive(false);
                }
                else
                {
                    upBut.SetActive(true);
                    notEnoughBut.SetActive(false);
                }
                kaiTongBut.SetActive(false);
                notKaiTongBut.SetActive(false);
            }

            // Runs only on the upgrade branch, so at max level the next-level widgets are not
            // refreshed.
            SetNextAttrbute(nextItemTypeID);
        }
    }

    /// <summary>
    /// 根据分支的不同名字不同
    /// </summary>
    /// <param name="name"></param>
    private void SetMaterialTitle(string name)
    {
        // Builds the prefix used before the owned/needed counts in the cost label.
        onsumeMaterialTitle = "消耗" + name + "碎片 : ";
    }

    private void TitleNameColor(InterItemDef def)
    {
    }

    /// <summary>
    /// 插入所用的标夹
    /// </summary>
    /// <param name="desp"></param>
    /// <returns></returns>
    private string TipStringHander(string desp)
    {
        // Converts HTML-style markup to NGUI tags. For example, "<font color='#ff0000'>+5</font>"
        // becomes "[ff0000]5". Every '+' is removed, not only ones inside tags.
        if ((desp != null) && desp.Length > 0)
        {
            desp = desp.Replace("<br>", "\n");
            desp = desp.Replace("<br/>", "\n");
            desp = desp.Replace("</br>", string.Empty);
            desp = desp.Replace("<font color='#", "[");
            desp = desp.Replace("'>", "]");
            desp = desp.Replace("</font>", string.Empty);
            desp = desp.Replace("+", string.Empty);
        }

        return desp;
    }

    /// <summary>
    /// 设置背景图
    /// </summary>
    private void SetBg(string name)
    {
        // Loads the background bytes as a TextAsset from Resources, decodes them to a texture and
        // wraps it in a new material using bGSharder on each call.
        string str = "data/b/" + name + "";
        TextAsset assetDesp = Resources.Load(str, typeof(TextAsset)) as TextAsset;
        byte[] bytes = assetDesp.bytes;
        if (bytes != null)
        {
            Texture2D texture = Global.byte2texture(bytes);
            Material material = new Material(bGSharder);
            material.mainTexture = texture;
            bGTexture.material = material;
            bGTexture.MakePixelPerfect();
        }
    }

    /*------------------------------引导---------------------------*/
    private void StartGuide()
    {
    }

    private void SetingClickGuide()
    {
        // The flag is cleared first so that the reply triggered by the request below does not
        // restart the guide.
        HasGuide = false;
        OnKaiTongClick();
    }

    /// <summary>
    /// 商店关闭按钮
    /// </summary>			
    private void ShopGuideClose_Click()
    {

    }

    private void JieSuoAnimation()
    {
    }

    private void AnimationNext()
    {
    }

    private void AnimationFinish()
    {
        // Sends the "1000" request for the current menu, then moves the attribute panel to its
        // opened position.
        switch (menuName)
        {
            case "血符":
                Global.mInterClient.IconTalk("xuefu", string.Empty, "1000");
                break;
            case "暗器":
                Global.mInterClient.IconTalk("anqi", string.Empty, "1000");
                break;
            case "护盾":
                Global.mInterClient.IconTalk("hudun", string.Empty, "1000");
                break;
            case "魂珠":
                Global.mInterClient.IconTalk("hunzhu", string.Empty, "1000");
                break;
        }

        attributeShow.transform.localPosition = new Vector3(0f, -90f, 0f);
    }

    /// <summary>
    /// 发送升级请求
    /// </summary>
    public void OnUpdateClick()
    {
        // Sends the "1000" upgrade request for the current kind and marks that an update effect is
        // pending.
        switch (menuName)
        {
            case "血符":
                Global.mInterClient.IconTalk("xuefu", string.Empty, "1000");
                break;
            case "暗器":
                Global.mInterClient.IconTalk("anqi", string.Empty, "1000");
                break;
            case "护盾":
                Global.mInterClient.IconTalk("hudun", string.Empty, "1000");
                break;
            case "魂珠":
                Global.mInterClient.IconTalk("hunzhu", string.Empty, "1000");
                break;
        }

        PlayUpdateEffect = true;
    }

    /// <summary>
    /// 解锁的点击按钮
    /// </summary>
    public void OnJieSuoClicl()
    {
        JieSuoAnimation();

    }

    /// <summary>
    /// 开通当前形象
    /// </summary>
    public void OnKaiTongClick()
    {
        SetMsgToServer(menuName);
    }

    public void GoToMall()
    {
        // Opens the shop list through the client with both arguments zero.
        Global.mInterClient.VcoinShopList(0, 0);
    }

    private void MakeBgSize()
    {
        // Fixed size 1072×594 at (71, -38).
        bg.width = 744 + 328;
        bg.height = 418 + 176;
        bg.transform.localPosition = new Vector3(71f, -38f, 0);
        bg.transform.localScale = Vector3.one;
        bg.MakePixelPerfect();
    }

    /// <summary>
    /// 播放成功的音乐和特效
    /// </summary>
    private void SetSucessAine()
    {
        // Shows the effect object, starts the sound, then hides the effect after 3 seconds.
        if (!Aduio.isPlaying)
        {
            Aduio.Stop();
        }

        if (!Texiao.activeSelf)
        {
            Texiao.gameObject.SetActive(true);
        }

        Aduio.Play();
        // Invoke finds the method by its name string, so renaming HideSuceesAine would stop the
        // effect from being hidden.
        Invoke("HideSuceesAine", 3f);
    }

    /// <summary>
    /// 关闭特效
    /// </summary>
    private void HideSuceesAine()
    {
        Texiao.gameObject.SetActive(false);
    }

    /*------------------------文字动画（开启动画）-----------------------------*/

    public void TextAnimation()
    {
    }

    private void TextAnimationNext()
    {
    }

    private void TextAnimationFinish()
    {
        // Ends the opening animation with the same final state an owned item gets: lock hidden,
        // attributes shown at (0, -90).
        suo.SetActive(false);
        attributeShow.SetActive(true);
        attributeShow.transform.localPosition = new Vector3(0f, -90f, 0f);
    }
}
