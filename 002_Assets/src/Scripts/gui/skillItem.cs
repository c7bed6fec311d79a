/*
 * Shows one skill in a skill list. Init fills in the name, level and proficiency from a
 * SkillDetail and loads the icon asynchronously; for skills not yet usable it shows and remembers
 * the reason. OnClick either alerts that reason or forwards the click to the assigned Skill
 * together with the detail and the icon.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class skillItem : MonoBehaviour
{
    public UILabel labelName;
    public UILabel labelLevel;
    public UILabel labelAutoType;
    public UILabel mActiveCondition;
    public UITexture skillIcon;
    public Shader Item_Shader;
    public Texture2D maskTex;
    public GameObject mLoading;
    public GameObject selectLight;
    public GameObject mAutoType;
    public UIDragScrollView dragView;
    public GameObject mProficiencyWhole;
    public UILabel mProficiencyLab;
    public Transform mProficiencyBarTran;

    /// <summary>
    /// Set from code rather than in the inspector; OnClick forwards learned clicks to it.
    /// </summary>
    [HideInInspector]
    public Skill skill;
    [HideInInspector]
    public SkillDetail mSkillDetail;

    private bool beLearned = false;
    /// <summary>
    /// Message shown when an unlearned entry is clicked. It stays empty until one of the
    /// requirement branches sets it.
    /// </summary>
    private string notLearnedReason = string.Empty;

    public void SetDragView(UIScrollView scrollView)
    {
        dragView.scrollView = scrollView;
    }
	public void Init(SkillDetail skillDetail)
	{
		mLoading.SetActive(true);
		mSkillDetail = skillDetail;
        // Must follow the mSkillDetail assignment, because it reads the skill id from there.
        SetSkillAutoType();
		labelName.text = skillDetail.mSkillName;
		
        string iconName = "data/s/skill" + skillDetail.mSkillID + ".jpg";
		Global.netload.LoadData(iconName,new ZalvaNo.LoadCallback(LoadDone1),null, true);

        if (skillDetail.mIsActive)
        {
            beLearned = true;
            labelLevel.gameObject.SetActive(true);
            labelLevel.text = "Lv." + skillDetail.mSkillLevel;
            if (skillDetail.IsMax)
            {
                mActiveCondition.text = "[9abc7d]已满级[-]";
                mProficiencyWhole.SetActive(false);
            }
            else
            {
                mProficiencyLab.text = skillDetail.mCurExp + "/" + skillDetail.mMaxExp;
                // Float ratio for the bar; for example, 30/120 gives 0.25 and a bar at quarter
                // width. With mMaxExp 0 the ratio is infinite or NaN, neither of which is below 1,
                // so the requirement branch runs.
                float percentage = (float)skillDetail.mCurExp / (float)skillDetail.mMaxExp;
                if (percentage < 1.0)
                {
                    mProficiencyWhole.SetActive(true);
                    mProficiencyBarTran.localScale = new Vector3(percentage, 1.0f, 1.0f);
                } 
                else
                {
                    mProficiencyWhole.SetActive(false);
                    // At full proficiency, shows the next level requirement if the character's
                    // level is too low, and otherwise the book needed.
                    if (Global.mInterClient.mMainCharacter.mLevel < skillDetail.mNextNeedLevel)
                    {
                        mActiveCondition.text = "[ff0000]下级人物需达到" + skillDetail.mNextNeedLevel + "级[-]";
                    }
                    else
                    {
                        SetNeedBook(skillDetail.mNeedItemID);
                    }
                }
            }
        }
        else
        {
            // Not learned yet: the level requirement is shown first, otherwise the required book.
            beLearned = false;
            if (Global.mInterClient.mMainCharacter.mLevel < skillDetail.mCurLevel)
            {
                mActiveCondition.text = "[ff0000]人物需达到" + skillDetail.mCurLevel + "级[-]";
                notLearnedReason = "人物需达到" + skillDetail.mCurLevel;
            }
            else
            {
                SetNeedBook(skillDetail.mNeedItemID);                
            }
            labelLevel.gameObject.SetActive(false);
            mAutoType.SetActive(false);
        }
	}
    /// <summary>
    /// On a null byte array or a failed conversion, the loading indicator stays visible. Otherwise
    /// a new material with the mask becomes the icon's material.
    /// </summary>
    private void LoadDone1(object retValue, object param)
    {
        byte[] bytes = (byte[])retValue;
        Material material = (Material)param;

        if (bytes == null) return;
        Texture2D tx = Global.byte2texture(bytes);

        if (tx == null)
            return;

        Material material1 = new Material(Item_Shader);
        material1.mainTexture = tx;
        material1.SetTexture("_Mask", maskTex);
        skillIcon.material = material1;
        mLoading.SetActive(false);
    }

    /// <summary>
    /// Retries after half a second. SetNeedBook starts it by name, so the name must stay.
    /// </summary>
    IEnumerator GetItemName(int itemID)
    {
        yield return new WaitForSeconds(0.5f);
        SetNeedBook(itemID);
    }
    /// <summary>
    /// Locks the shared description table while reading it. Until the item's description arrives,
    /// it requests it and retries every 0.5 s, and the text stays unchanged meanwhile.
    /// </summary>
    public void SetNeedBook(int itemID)
    {
        lock (Global.mInterClient.mItemDesp2)
        {
            if (!Global.mInterClient.mItemDesp2.ContainsKey(itemID))
            {
                Global.mInterClient.GetItemDesp(itemID, string.Empty);
                StartCoroutine("GetItemName", itemID);     //随机ID可能不存在 数据库里没有那条消息，updateItemData不会返回
                return;
            }

            InterMsg.InterItemDef itemDef = Global.mInterClient.mItemDesp2[itemID];
            mActiveCondition.text = "[ff0000]需" + itemDef.mName + "技能书[-]";
            notLearnedReason = "需" + itemDef.mName + "技能书";
        }
    }

    /// <summary>
    /// Looks up the skill id in skillAutoPlay: 1 shows on, 2 shows off, and any other value hides
    /// the toggle.
    /// </summary>
    public void SetSkillAutoType()
    {
        if (SkillParam.skillAutoPlay[mSkillDetail.mSkillID] == 1)
        {
            labelAutoType.text = "[00ff00]开启[-]";
        }
        else if (SkillParam.skillAutoPlay[mSkillDetail.mSkillID] == 2)
        {
            labelAutoType.text = "[9a8c7d]关闭[-]";
        }
        else
        {
            mAutoType.SetActive(false);
        }
    }

    /// <summary>
    /// Unlearned entries only alert; learned ones pass the transform, detail and icon to the Skill.
    /// </summary>
    public void OnClick()
    {
        if (!beLearned)
        {
            Global.Alert(notLearnedReason);
        }
        else 
        {
            skill.ClickSkill(transform, mSkillDetail, skillIcon);
        }
    }
}
