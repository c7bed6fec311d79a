/*
 * Quick chat panel with seven preset phrases plus buttons that repeat the last words and whisper
 * to the last name. Each click sends the text through the Chat given to Init and closes the panel.
 * Phrases are kept in PlayerPrefs under Label0 to Label6 and seeded from the defaults.
 */
using ZalvaNo;
using UnityEngine;

public class HighSpeed : MonoBehaviour
{
    //重复
    public BoxCollider RepeatButton;
    //密聊
    public BoxCollider PersonalButton;
    string[] text = new[]
    {
        "跟我来！",
        "集合，集合！",
        "危险！快跑！",
        "无兄弟不传奇！",
        "组我，一起打BOSS！",
        "兄弟，我先行一步，告辞！",
        "大恩不言谢，自当铭记于心！",
    };
    public UILabel[] ShowLabel;
    Chat _chat;

    void Awake()
    {
        // GetInt returns 0 while isFirst has never been set, so only the first run writes the
        // defaults; later runs read the saved labels. Both loops are fixed at 7, so ShowLabel
        // needs at least seven entries.
        if (PlayerPrefs.GetInt("isFirst") == 0)
        {
            for (int i = 0; i < 7; i++)
            {
                ShowLabel[i].text = text[i];
                PlayerPrefs.SetString("Label" + i, text[i]);
            }
            PlayerPrefs.SetInt("isFirst", 1);
        }
        else
        {
            for (int i = 0; i < 7; i++)
            {
                ShowLabel[i].text = PlayerPrefs.GetString("Label" + i);
            }
        }
    }
    public void Init(Chat chat)
    {
        _chat = chat;
        // Disabling the collider keeps the button from being clicked while there are no last words
        // to repeat.
        if (string.IsNullOrEmpty(Global.saveLastWords))
        {
            RepeatButton.enabled = false;
        }
        else
        {
            RepeatButton.enabled = true;
        }


        if (string.IsNullOrEmpty(Global.saveLastName))
        {
            PersonalButton.enabled = false;
        }
        else
        {
            PersonalButton.enabled = true;
        }

        // Refills empty saved entries and empty labels from the defaults. ShowLabel must not have
        // more than seven entries, since text is indexed with the same i.
        for (int i = 0; i < ShowLabel.Length; i++)
        {
            if (PlayerPrefs.GetString("Label" + i) == string.Empty)
            {
                PlayerPrefs.SetString("Label" + i, text[i]);
            }
            if (ShowLabel[i].text == string.Empty)
            {
                ShowLabel[i].text = text[i];
            }

        }
    }

    public void Personal_Click()
    {
        // Switches to a private chat with the last name, then closes the panel.
        _chat.SelectTalkChanel(false, Global.saveLastName);
        _chat.CloseHighSpeed();
    }

    public void Repeat_Click()
    {
        _chat.HighSpeedTalk(Global.saveLastWords);
        _chat.CloseHighSpeed();
    }

    public void Label1_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[0].text);
        _chat.CloseHighSpeed();
    }

    public void Label2_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[1].text);
        _chat.CloseHighSpeed();
    }

    public void Label3_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[2].text);
        _chat.CloseHighSpeed();
    }

    public void Label4_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[3].text);
        _chat.CloseHighSpeed();
    }

    public void Label5_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[4].text);
        _chat.CloseHighSpeed();
    }

    public void Label6_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[5].text);
        _chat.CloseHighSpeed();
    }

    public void Label7_Click()
    {
        _chat.HighSpeedTalk(ShowLabel[6].text);
        _chat.CloseHighSpeed();
    }


    public void ButtonSound()
    {
        Global.OpenCloseSound();
    }


    void OtherClick()
    {
        //聊天互动模拟需要主动关闭
        _chat.CloseHighSpeed();
    }
}
