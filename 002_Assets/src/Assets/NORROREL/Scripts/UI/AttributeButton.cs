/*
 * Drives one equipment slot. SetItem fills the quality effect, the upgrade, spirit and pray
 * labels, and the bound marker from an item, after ClearData resets what the last item left. Init
 * and SetLabelTipActive show the slot-name label of an empty slot. Update spins a Loading icon
 * while StartLoading is set and no texture has arrived. A click is forwarded to Target as
 * "ShowPanel". Holding the slot while its name label is visible shows a help popup.
 */
using UnityEngine;
using InterMsg;
using ZalvaNo;

public class AttributeButton : MonoBehaviour {

	public GameObject Target;
	public GameObject Loading;
	public GameObject isBound;
	public GameObject positionName;
    public UILabel mUpgradeCount;
    public UILabel mZhuLing;
    public UILabel mPrayLevel;
    public UISprite ItemEffect;
    public UITexture BuiTexture;
    [HideInInspector]
    public bool StartLoading;
    [HideInInspector]
    public int buttonPos;
    private float LoadingTime = 0f;
    private string EffectColor = string.Empty;
    private string ClickMessage = "ShowPanel";
    /// <summary>
    /// Item last passed to SetItem; kept but not read again here.
    /// </summary>
    private InterItem it;
    private UIMsgReceive uiMsgReceive;

    //隐藏装备图片
    public void HideTexture()
    {
        BuiTexture.gameObject.SetActive(false);
        EffectColor = string.Empty;
    }

    //清空装备其他信息
    public void ClearData()
    {
        if (isBound != null)
        {
            isBound.SetActive(false);
        }
        if (ItemEffect != null)
        {
            ItemEffect.gameObject.SetActive(false);
        }
        EffectColor = string.Empty;
        if (Loading != null)
        {
            Loading.SetActive(false);
        }
    }

    private void Awake()
    {
        // Cached once so OnPress can read the help texts in getEquipInfo.
        uiMsgReceive = Global.uiMsgReceive;
    }

    public void Init()
    {
        if(mUpgradeCount != null)
            mUpgradeCount.text = string.Empty;
        if (mZhuLing != null)
            mZhuLing.text = string.Empty;
        // This uses Unity's object-to-bool test, so a destroyed label is treated like a missing
        // one.
        if (mPrayLevel)
            mPrayLevel.text = string.Empty;
        // An empty slot shows its position name; SetItem hides it again once an item is set.
        SetLabelTipActive(true);
    }

    public void SetLabelTipActive(bool isActive)
    {
        if (positionName != null)
        {
            positionName.SetActive(isActive);
        }
    }

    public void SetItem(InterItem it)
    {
        SetLabelTipActive(false);
        // Clearing first stops the effect sprite or bound marker of the previous item from staying
        // on a slot whose new item lacks them.
        ClearData();
        this.it = it;
        int quality = Global.mInterClient.mItemDesp2[it.mTypeID].mQuality;
        EffectColor = EquipUtil.GetEffectColor(quality);
        SetUpgradeCount(it.mUpgradeCount);
        SetZhuLing(it.mSpiritLevel);
        SetPrayLevel(it.mPrayLevel);
        // The effect sprite is turned on only when the quality maps to a non-empty name; otherwise
        // it stays hidden from ClearData.
        if (EquipUtil.GetEffectColorName(quality) != string.Empty)
        {
            ItemEffect.spriteName = EquipUtil.GetEffectColorName(quality);
            ItemEffect.gameObject.SetActive(true);
        }
        SetBinding(it);
    }

    public void SetBinding(InterItem it)
    {
        // Bit 0 of mItemFlags marks a bound item. For example, flags 5 (binary 101) shows the
        // marker and flags 4 (binary 100) hides it.
        if ((it.mItemFlags & 1) != 0)
        {
            isBound.SetActive(true);
        }
        else
        {
            isBound.SetActive(false);
        }
    }

    public void SetUpgradeCount(int upgradeCount)
    {
        if (mUpgradeCount == null)
            return;
        //显示强化等级
        if (upgradeCount > 0)
        {
            // An upgrade count of 3 shows "+3"; zero or less hides the label.
            mUpgradeCount.text = "+" + upgradeCount;
            mUpgradeCount.gameObject.SetActive(true);
        }
        else
        {
            mUpgradeCount.gameObject.SetActive(false);
        }
    }

    public void SetZhuLing(int zhuLing)
    {
        if (mZhuLing == null)
            return;
        //显示铸灵数量
        if (zhuLing > 0)
        {
            mZhuLing.text = zhuLing.ToString();
            mZhuLing.gameObject.SetActive(true);
        }
        else
        {
            mZhuLing.gameObject.SetActive(false);
        }
    }

    public void SetPrayLevel(int level)
    {
        if (mPrayLevel)
        {
            // Unlike the other setters, this keeps the label active and only blanks its text when
            // the level is zero or less.
            if (level > 0)
            {
                mPrayLevel.text = level.ToString();
            }
            else
            {
                mPrayLevel.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// 装备图片加载中时旋转显示Loading
    /// </summary>
    private void Update()
    {
        if (Loading != null)
        {
            if (!BuiTexture.gameObject.activeSelf)
            {
                Loading.SetActive(false);
            }
        }
        if (Loading != null)//显示Loading
        {
            // The spinner runs only while loading is requested and no texture is assigned; once a
            // texture arrives or StartLoading is cleared, the else branch hides it.
            if (StartLoading && BuiTexture.mainTexture == null)
            {
                //播放旋转Loading
                LoadingTime += Time.deltaTime / Time.timeScale;
                // At common frame rates a frame lasts longer than 0.01 s, so this passes every
                // frame. At 60 fps the icon turns 8 degrees per frame, or about 480 degrees per
                // second.
                if (LoadingTime >= 0.01f)
                {
                    //显示加载loading
                    if (!Loading.activeSelf)
                    {
                        Loading.SetActive(true);
                    }
                    LoadingTime = 0f;
                    Loading.transform.Rotate(new Vector3(0, 0, -8));

                }
            }
            else
            {
                if (Loading.activeSelf)
                {
                    Loading.SetActive(false);
                }
            }
        }
    }

    public void OnClick()
    {
        if (Target != null)
        {
            // The receiving component on Target gets this button as the argument; with no Target,
            // clicks do nothing.
            Target.SendMessage(ClickMessage, this);
        }
    }

    //按住显示装备部位说明
    public void OnPress(bool result)
    {
        //----------装备名字--------------
        if (!positionName.activeSelf)
        {
            return;
        }
        string s = positionName.GetComponent<UILabel>().text;
        // The label text must match exactly, including the double space. Face armor reads entry 0,
        // shoulder 1, knee 2 and foot 3 of getEquipInfo. Any other text does nothing, and release
        // closes the popup.
        switch (s)
        {
            case "足  饰":
                if (result)
                {
                    PubHelp.Instance.ShowHelp("足饰说明", uiMsgReceive.getEquipInfo[3], 99, "Default", 792, 412, 1);
                }
                else
                {
                    PubHelp.Instance.Close();
                }
                break;
            case "肩  甲":
                if (result)
                {
                    PubHelp.Instance.ShowHelp("肩甲说明", uiMsgReceive.getEquipInfo[1], 99, "Default", 792, 412, 1);
                }
                else
                {
                    PubHelp.Instance.Close();
                }
                break;
            case "护  膝":
                if (result)
                {
                    PubHelp.Instance.ShowHelp("护膝说明", uiMsgReceive.getEquipInfo[2], 99, "Default", 792, 412, 1);
                }
                else
                {
                    PubHelp.Instance.Close();
                }
                break;
            case "面  甲":
                if (result)
                {
                    PubHelp.Instance.ShowHelp("面甲说明", uiMsgReceive.getEquipInfo[0], 99, "Default", 792, 412, 1);
                }
                else
                {
                    PubHelp.Instance.Close();
                }
                break;
        }
    }
}
