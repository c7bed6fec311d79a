/*
 * Holds the labels of a spirit panel. On Start it fills in the fixed captions of the help title
 * and the level-details panel with constant text. This class does not write the attribute,
 * owned-item, help-content or not-enough labels.
 */
using UnityEngine;

public class SpiritTextShow : MonoBehaviour {

    public UILabel spiritATNLabel;                  /*攻击力*/

    public UILabel spiritINTLabel;                  /*智力*/

    public UILabel spiritTITLabel;                  /*体质*/

    public UILabel spiritDEFLabel;                  /*防御力*/

    public UILabel spiritRESLabel;                  /*法抗*/

    public UILabel spiritLIFELabel;

    public UILabel curHasLabel;                     /*目前拥有的道具*/

    public UILabel spiritHelpTitle;                 /*元神境界帮助*/

    public UILabel spiritHelpContent;               /*文本显示:元神境界帮助说明*/

    public UILabel descPanelCurLevel;               /*详情面板当前等级*/

    public UILabel descPanelNextLevel;              /*详情面板下一级*/

    public UILabel descPanelLevel1;                 /*详情面板等级1*/

    public UILabel descPanelLevel2;                 /*详情面板等级2*/

    public UILabel descPanelDian1;                  /*详情面板点1*/

    public UILabel descPanelDian2;                  /*详情面板点2*/

    public UILabel buyPanelNotEnough;               /*购买面板不够*/

    // Use this for initialization

    void Start()
    {

        InitializeCharacter();

    }



    /// <summary>
    /// Every label used here must be assigned in the inspector, or Start throws on a null
    /// reference.
    /// </summary>
    private void InitializeCharacter()
    {

        spiritHelpTitle.text = "元神境界帮助说明";

        descPanelCurLevel.text = "当前等级:";

        descPanelNextLevel.text = "下一等级:";

        descPanelLevel1.text = "级";

        descPanelLevel2.text = "级";

        descPanelDian1.text = "点";

        descPanelDian2.text = "点";

    }



}
