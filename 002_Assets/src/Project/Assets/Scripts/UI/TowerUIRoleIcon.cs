/*
 * Shows one ranked player's name and a portrait sprite chosen from sex and job codes, or a blank
 * placeholder.
 */
using UnityEngine;
using ZalvaNo;
public class TowerUIRoleIcon : MonoBehaviour
{
    public UILabel m_name;
    public UISprite m_icon;

    public void SetData(int job, int sex, string name)
    {
        m_name.text = Global.ChangeAreaNumber(name);
        string strSex = string.Empty;
        switch (sex)
        {
            case 200: strSex = "Male"; break;
            case 201: strSex = "Female"; break;
        }

        string strJob = string.Empty;
        switch (job)
        {
            case 100: strJob = "Soldiers"; break;
            case 101: strJob = "Master"; break;
            case 102: strJob = "Priests"; break;
        }

        // The sprite name joins sex then job, so codes 201 and 101 give FemaleMaster; an unknown
        // code contributes an empty part.
        m_icon.spriteName = strSex + strJob;
    }

    public void SetEmpty()
    {
        m_name.text = "空 缺";
        m_icon.spriteName = "transparency";
    }
}
