/*
 * Provides stateless formatting helpers for medal labels, built on NGUI's [rrggbb]text[-] color
 * tags. The job-based methods pick the DC, MC or SC pair by the main character's mJob value: 100,
 * 101 or 102. Any other job leaves the label unchanged.
 */
using UnityEngine;
using InterMsg;

namespace MedalUtil
{
    public class MedalHelper
    {

        public const string HELP_TEXT = "1、当功勋值达到升阶条件后，即可点击【升阶】按钮对勋章进行升级。\n"
                                      + "2、功勋值可以通过参与阵营战、皇城争霸、武林争霸、降妖除魔等活动获得。";

        public void SetMedalDCMCSCTitle(UILabel curTitle, UILabel nextTitle)
        {
            // Both labels get the same title for the character's job.
            switch (Global.mInterClient.mMainCharacter.mJob)
            {
                case 100:
                    curTitle.text = nextTitle.text = "物攻";
                    break;
                case 101:
                    curTitle.text = nextTitle.text = "魔攻";
                    break;
                case 102:
                    curTitle.text = nextTitle.text = "道攻";
                    break;
                default:
                    break;
            }
        }
        public void SetMedalDCMCSC(UILabel DCMCSC, InterItemDef item)
        {
            switch (Global.mInterClient.mMainCharacter.mJob)
            {
                case 100:

                  DCMCSC.text =  item.mDC + " - " + item.mDCMax;
                    break;
                case 101:
                    DCMCSC.text = item.mMC + " - " + item.mMCMax;
                    break;
                case 102:
                    DCMCSC.text = item.mSC + " - " + item.mSCMax;
                    break;

                default: break;

            }
        }
        public void SetMedalDCMCSCUp(UILabel upLabel, InterItemDef next, InterItemDef cur)
        {
            switch (Global.mInterClient.mMainCharacter.mJob)
            {
                case 100:

                    // Shows the gain in the maximum of the job's stat pair. Example: a next max of
                    // 120 and a current max of 100 give "(+20)".
                    upLabel.text = "(+" + (next.mDCMax - cur.mDCMax) + ")";
                    break;
                case 101:

                    upLabel.text = "(+" + (next.mMCMax - cur.mMCMax) + ")";
                    break;
                case 102:

                    upLabel.text = "(+" + (next.mSCMax - cur.mSCMax) + ")";
                    break;

                default: break;

            }
        }


        public void SetMedalName(UILabel label, InterItemDef item) {

            label.text =  BuildMedalNameColor(item.mName, item.mQuality);
        }
        //颜色依次为 蓝、 紫、 黄、 橙、 红。
        public string BuildMedalNameColor(string name,int quality) {
            // Qualities 1 to 5 each get their own color tag; any other quality returns the name
            // without a tag.
            switch (quality) {
                case 1:
                    return  "[00b1ff]" + name + "[-]";
                case 2:
                    return "[f100ff]" + name + "[-]";
                case 3:
                    return "[fffa00]" + name + "[-]";
                case 4:
                    return "[ff8400]" + name + "[-]";
                case 5:
                    return "[ff0000]" + name + "[-]";
            }
            return name;
        }
        public string GetEnoughColor(bool enough)
        {
           // Returns bare hex with no brackets, meant as the color argument to BuildColorStr.
           return enough ? "ffffff" : "ff0000";
        }
        //build color string , such as str[color]
        public string BuildColorStr(string str, string color)
        {
            // Example: BuildColorStr("10", GetEnoughColor(false)) gives "[ff0000]10[-]".
            return "[" + color + "]" + str + "[-]";
        }
    }
}
