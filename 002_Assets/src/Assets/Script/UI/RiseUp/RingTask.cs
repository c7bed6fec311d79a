/*
 * Drives one chapter card in the ring task list. SetTask fills the card from a RingTaskDetail:
 * chapter sprites and background, the level or previous-chapter gate, the button state, reward
 * items and boss entries, with textures loaded asynchronously. The card's info panel slides along
 * x between -540 and 0, while RingTaskList decides which card is open. The action button
 * navigates, sends an award request or only relabels, depending on the state code.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class RingTask : MonoBehaviour
{
    public UISprite chapterNumSprite;
    public UISprite taskNameSprite;
    public UITexture bgTexture;
    public UILabel needLevelLabel;
    public UILabel taskName;
    public UILabel taskDescripe;
    public UILabel buttonLabel;
    public UISprite buttonSprite;

    public List<RewardItem> itemsPool;
    public List<Transform> bossListPool;
    public Shader Item_Shader;
    public Texture2D maskTex;

    public RingTaskList ringTaskList;
    public Transform ringTaskInfo;
    public GameObject mask;
    public GameObject redPoint;
    public SpecialRing specialRing;

    /// <summary>
    /// Duration in seconds of the info panel slide tweens.
    /// </summary>
    private float aniSpeed = 0.3f;

    [HideInInspector]
    public RingTaskDetail mRingTaskDetail;

    /// <summary>
    /// Set by SetTask and read by RingTaskClick, which does nothing while this is false.
    /// </summary>
    private bool canClick;
    void Awake()
    {
        // Parks the info panel at x -540, the same spot CloseTaskInfoPanel returns it to, with the
        // mask hidden.
        ringTaskInfo.localPosition = new Vector3(-540, 0, 0);
        mask.SetActive(false);
    }
    public void SetTask(RingTaskDetail ringTaskDetail)
    {
        mRingTaskDetail = ringTaskDetail;

        // For taskIndex 2 this gives the sprite names tejie_zhang_2 and tejie_btn_2.
        chapterNumSprite.spriteName = "tejie_zhang_" + mRingTaskDetail.taskIndex;
        taskNameSprite.spriteName = "tejie_btn_" + mRingTaskDetail.taskIndex;
        specialRing.LoadTexture("r/tejie_picbg_" + mRingTaskDetail.taskIndex, bgTexture);

        // The level is checked first, so a low level shows the red requirement even for an open
        // chapter. Clicking is enabled only when the level is met and isOpen is set.
        if (Global.mInterClient.mMainCharacter.mLevel < mRingTaskDetail.needLevel)
        {
            needLevelLabel.text = "需要等级：[ff0000]" + mRingTaskDetail.needLevel + "级[-]";
            canClick = false;
        }
        else
        {
            if (mRingTaskDetail.isOpen)
            {
                needLevelLabel.text = "需要等级：[00ff00]" + mRingTaskDetail.needLevel + "级[-]";
                canClick = true;
            }
            else
            {
                needLevelLabel.text = "[ff0000]需要先完成上一章内容[-]";
                canClick = false;
            }
        }

        taskName.text = mRingTaskDetail.taskName;
        taskDescripe.text = mRingTaskDetail.taskDescripe;

        // States D, E and O set the button to go, claim or claimed. Any other code leaves the
        // button text, sprite and red points unchanged.
        if (mRingTaskDetail.buttonState == "D")
        {
            buttonLabel.text = "立即前往";
            buttonSprite.spriteName = "button_1";
            redPoint.SetActive(false);
            specialRing.SetRingTaskRedpoint(false);
        }
        else if (mRingTaskDetail.buttonState == "E")
        {
            buttonLabel.text = "领取";
            buttonSprite.spriteName = "button_1";
            redPoint.SetActive(true);
            specialRing.SetRingTaskRedpoint(true);
        }
        else if (mRingTaskDetail.buttonState == "O")
        {
            buttonLabel.text = "已领取";
            buttonSprite.spriteName = "button_3";
            redPoint.SetActive(false);
            specialRing.SetRingTaskRedpoint(false);
        }
        // Reward slots are filled in order, so itemsPool needs at least as many entries as items.
        // Slots past the count are not hidden here. nBind 1 means bound, and any other value means
        // unbound.
        for (int i = 0; i < mRingTaskDetail.items.Count; i++)
        {
            bool bBind;
            if (mRingTaskDetail.items[i].nBind == 1)
            {
                bBind = true;
            }
            else
            {
                bBind = false;
            }
            itemsPool[i].AutoSetData(mRingTaskDetail.items[i].nId, mRingTaskDetail.items[i].nNum.ToString(), bBind);
            itemsPool[i].gameObject.SetActive(true);
        }
        for (int i = 0; i < mRingTaskDetail.bossInfo.Count; i++)
        {
            // In each boss slot, child 0 is the killed marker, child 1 the portrait texture and
            // child 2 the name label.
            bossListPool[i].GetChild(0).gameObject.SetActive(mRingTaskDetail.bossInfo[i].bKill);
            int monId;
            // If strImage is not numeric, TryParse leaves monId at 0 and the portrait is requested
            // for id 0.
            int.TryParse(mRingTaskDetail.bossInfo[i].strImage, out monId);
            SetTexture(monId, bossListPool[i].GetChild(1).GetComponent<UITexture>());
            bossListPool[i].GetChild(2).GetComponent<UILabel>().text = mRingTaskDetail.bossInfo[i].strName;
            bossListPool[i].gameObject.SetActive(true);
        }
        gameObject.SetActive(true);
    }
    void SetTexture(int id, UITexture texture)
    {
        // For id 1001 this requests data/moster/1001.png, and the target widget travels as the
        // callback parameter.
        string uri = "data/moster/" + id + ".png";
        Global.netload.LoadData(uri, LoadTextureDone, texture, true); 
    }
    void LoadTextureDone(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        UITexture icon = (UITexture)param;
        if (bytes != null)
        {
            Texture2D t = Global.byte2texture(bytes);
            if (t != null)
            {
                // Each loaded portrait gets a new material from Item_Shader with maskTex bound to
                // _Mask. The widget is then resized to the texture's pixel size.
                Material m = new Material(Item_Shader);
                icon.mainTexture = t;
                m.SetTexture("_Mask", maskTex);
                icon.material = m;
                icon.MakePixelPerfect();
            }
        }
    }

    public void OpenTaskInfoPanel()
    {
        mask.SetActive(true);
        ringTaskInfo.DOLocalMoveX(0, aniSpeed, false);
    }

    public void CloseTaskInfoPanel(bool needAni = true)
    {
        if (needAni)
        {
            // The mask hides only after the slide back has finished.
            ringTaskInfo.DOLocalMoveX(-540, aniSpeed, false).OnComplete(
                () => { mask.SetActive(false); }
                );
        }
        else
        {
            ringTaskInfo.localPosition = new Vector3(-540, 0, 0);
            mask.SetActive(false);
        }
    }

    public void RingTaskClick()
    {
        if(!canClick)
        {
            return;
        }
        // The list opens, closes or switches first, and then SpecialRing receives this card's
        // details.
        ringTaskList.SetChoseObject(gameObject);
        specialRing.GetCurRingTask(mRingTaskDetail);
    }
    public void CloseTaskInfoPanelClick()
    {
        CloseTaskInfoPanel();
        ringTaskList.CloseTaskInfo(true);
        // Setting this keeps InitRingTaskListPos from reopening a card once the list has closed.
        ringTaskList.isClickSameObj = true;
    }
    public void GoToDefaultClick()
    {
        Global.OpenCloseSound();
        if (mRingTaskDetail.buttonState == "D") //前往按钮
        {           
            UIManager.GetInstance().CloseAllAfwindow();
            // Closes every open window before opening the menu with the BOSS argument.
            UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("BOSS", null, 0));
        }
        else if (mRingTaskDetail.buttonState == "E") //领取按钮
        {
            TeJiePackageMsg.Msg_C_S_TeJie_Task_Award msg = new TeJiePackageMsg.Msg_C_S_TeJie_Task_Award();
            msg.nTask = mRingTaskDetail.taskIndex;
            // Sends the award request for this chapter's index. The button is not changed here, so
            // it changes only when SetTask runs again.
            Global.SendLuaMsg("TeJie", 202, msg);
        }
        else if (mRingTaskDetail.buttonState == "O")
        {
            buttonLabel.text = "已领取";
        }
    }

    private void OnDrag(Vector2 delta)
    {
        // Dragging turns panel restriction back on after OpenTaskInfo turned it off.
        ringTaskList.scroll.restrictWithinPanel = true;
    }
}
