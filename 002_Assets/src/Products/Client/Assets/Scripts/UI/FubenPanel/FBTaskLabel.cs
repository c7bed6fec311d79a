/*
 * Renders one line of a dungeon task panel in one of three modes picked by SetData: a plain
 * title:value line, a remaining-time line fed by a timer message, or a boss respawn countdown. The
 * mode flags are never cleared once set. The timer message is only heard while enabled. The boss
 * countdown drops one second per accumulated second of frame time. Clicking the label in boss mode
 * sends a server script command built from the parsed click event.
 */
using UnityEngine;
using System.Text;
using ZalvaNo;

public class FBTaskLabel : FBTaskWidget {

    private const int MSG_UPDATE_FB_TIME = 32810;

    public UILabel label;

    private bool isOverTimeModel = false;

    private bool isForBossCD = false;

    /// <summary>
    /// boss 信息
    /// </summary>
    private string bossInfo;

    /// <summary>
    /// boss cd 秒级
    /// </summary>
    private int bossCD;

    private float bossCDAdd = 0f;

    /// <summary>
    /// boss cd点击事件
    /// </summary>
    private string bossCDClickEvent;

    /// <summary>
    /// Plain content must split on ':' into at least two parts, otherwise indexing throws.
    /// </summary>
    public override void SetData(string content)
    {
        if (content.Contains("local_undercity_cd"))
        {
            ForOverTime();
            return;
        }
        else if (content.Contains("local_boss_cd"))
        {
            ForBossCD(content);
            return;
        }

        string[] tempString = Global.SplitString(content, ':');

        label.text = "[deb608]" + tempString[0] + ":[-]" + tempString[1];
    }

    void OnEnable()
    {
        MsgDispatch.AddListener(MSG_UPDATE_FB_TIME, UpdateFBTime);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(MSG_UPDATE_FB_TIME, UpdateFBTime);
    }

    void Update()
    {
        CutBossCD();
    }

    private void ForOverTime()
    {
        label.text = "[deb608]剩余时间:   [-]";
        isOverTimeModel = true;
    }

    private void UpdateFBTime(object param)
    {
        // Timer messages are ignored until SetData has chosen the remaining-time mode.
        if (!isOverTimeModel) { return; }
        FBCOUNTTIME.FBTimeParam fbTimeParam = (FBCOUNTTIME.FBTimeParam)param;
        label.text = "[deb608]剩余时间:   [-]" + fbTimeParam.text;
    }

    private void ForBossCD(string content)
    {
        // Example: "local_boss_cd_7>Boss12,300" gives click event "7", boss text "Boss" and a
        // 300-second countdown.
        string ClickEvent = Global.SplitString(content, '>')[0];
        ParseBossClickEvent(ClickEvent);

        string BossInfo = Global.SplitString(content, '>')[1];

        string[] info = Global.SplitString(BossInfo, ',');

        bossInfo = "[00ff00][u]" + ReplaceBossInfo(info[0]) + "[/u][-]";

        bossCD = int.Parse(info[1]);

        isForBossCD = true;

        UpdateBossCD();
    }

    private void ParseBossClickEvent(string eventStr)
    {
        string[] ss = Global.SplitString(eventStr, '_');
        // Fewer than four '_' parts leave the previous click event unchanged.
        if (ss.Length >= 4)
        {
            bossCDClickEvent = ss[3];
        }
    }

    private string ReplaceBossInfo(string info)
    {
        // Strips every digit 0-9, so "Boss12" becomes "Boss".
        info = info.Replace("0", string.Empty);
        info = info.Replace("1", string.Empty);
        info = info.Replace("2", string.Empty);
        info = info.Replace("3", string.Empty);
        info = info.Replace("4", string.Empty);
        info = info.Replace("5", string.Empty);
        info = info.Replace("6", string.Empty);
        info = info.Replace("7", string.Empty);
        info = info.Replace("8", string.Empty);
        info = info.Replace("9", string.Empty);

        return info;
    }

    private void CutBossCD()
    {
        if (!isForBossCD) { return; }

        // Subtracting 1 rather than zeroing keeps the leftover fraction, and the countdown stops
        // at 0 while the label keeps refreshing each second.
        bossCDAdd += Time.deltaTime;

        if (bossCDAdd >= 1f)
        {
            bossCDAdd -= 1f;
            if (bossCD >= 1) { bossCD -= 1; }
            UpdateBossCD();
        }
    }

    private void UpdateBossCD()
    {
        StringBuilder builder = new StringBuilder();

        builder.Append(bossInfo);
        builder.Append("   ");
        builder.Append(BuildCDTime(bossCD));

        label.text = builder.ToString();
    }

    private string BuildCDTime(int second)
    {
        // Zero shows the refreshed text; otherwise 3725 becomes "01:02:05".
        if (second == 0) 
        {
            return "[00ff00]已刷新[-]"; 
        }

        StringBuilder builder = new StringBuilder();
        int hours = 0;
        int minutes = 0;

        hours = second / 3600;
        if (hours > 0)
        {
            second = second - (hours * 3600);
        }

        minutes = second / 60;
        if (minutes > 0)
        {
            second = second - (minutes * 60);
        }

        builder.Append(hours.ToString("#00"));
        builder.Append(":");
        builder.Append(minutes.ToString("#00"));
        builder.Append(":");
        builder.Append(second.ToString("#00"));

        return builder.ToString();
    }

    public void OnLabelClick()
    {
        if (isForBossCD)
        {
            // With click event "7" this sends "gotomon7"; without a parsed event it sends just
            // "gotomon".
            string tempCDEvent = "gotomon" + bossCDClickEvent;
            Global.mInterClient.ServerScript(tempCDEvent);
        }
    }
}
