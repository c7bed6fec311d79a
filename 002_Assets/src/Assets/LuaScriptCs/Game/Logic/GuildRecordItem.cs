/*
 * Shows one prepared guild record line by writing it to its Desc label.
 */
using UnityEngine;

public class GuildRecordItem : MonoBehaviour
{
    public UILabel Desc;

    public void UpdateInfo(string desc)
    {
        Desc.text = desc;
    }
}
