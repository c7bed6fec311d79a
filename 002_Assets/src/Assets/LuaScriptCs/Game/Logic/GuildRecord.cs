/*
 * Turns guild event-log messages into rows of a grid. While enabled, it listens for message 14260
 * and passes the payload to RefreshGuildRecord. That method formats each entry of type 1 or 2 as a
 * colour-tagged line, clones the row prefab under the grid, hands the line to the new
 * GuildRecordItem and finally asks the grid to lay itself out again.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using System.Text;
using ZalvaNo;

public class GuildRecord : MonoBehaviour
{
    public UIGrid Grid;
    public GuildRecordItem GuildRecordPref;

    public UIScrollView ScrollView;
    /// <summary>
    /// Registering here and removing in OnDisable keeps the handler attached only while the panel
    /// is active, so a hidden panel receives no rows.
    /// </summary>
    void OnEnable()
    {
        MsgDispatch.AddListener(14260, RefreshGuildRecord);
    }

    void OnDisable()
    {
        MsgDispatch.RemoveListener(14260, RefreshGuildRecord);
    }

    void Update()
    {
        // testcode
        if (Input.GetKeyUp(KeyCode.L))
        {
            List<InterMsg.stResGuildEventLog> test = new List<InterMsg.stResGuildEventLog>();

            InterMsg.stResGuildEventLog log = new InterMsg.stResGuildEventLog();
            log.nType = 1;
            log.nParam1 = 1000;
            log.szName1 = "【100区】分三大件开";
            log.szName2 = "装备大的地";
            log.nTime = AFUtils.ConvertDateTimeInt(DateTime.Now);
            test.Add(log);

            InterMsg.stResGuildEventLog log1 = new InterMsg.stResGuildEventLog();
            log1.nType = 2;
            log1.nParam1 = 22200;
            log1.szName1 = "【100区】你好对付萨发";
            log1.szName2 = "装备大的地";
            log1.nTime = AFUtils.ConvertDateTimeInt(DateTime.Now);
            test.Add(log1);

            ScrollView.ResetPosition();
            RefreshGuildRecord(test);
        }
    }

    /// <summary>
    /// The payload must be a List of stResGuildEventLog: null does nothing and any other type makes
    /// the cast throw. Rows are only added, never removed, so each call appends to what the grid
    /// already holds.
    /// </summary>
    void RefreshGuildRecord(object param)
    {
        if (param != null)
        {
            List<InterMsg.stResGuildEventLog> recordData = (List<InterMsg.stResGuildEventLog>)param;
            int recordCount = recordData.Count;
            for (int i = 0; i < recordCount; i++)
            {
                StringBuilder sb = new StringBuilder();
                DateTime time = AFUtils.GetTime(recordData[i].nTime);
                // Type 2 reads as spending nParam1 contribution on item szName2, and type 1 as
                // donating szName2 for nParam1 contribution; bracketed hex codes colour each part
                // and [-] ends a colour.
                if (recordData[i].nType == 2)
                {
                    sb.Append(time.ToString("MM/dd hh:mm"));
                    sb.Append("    玩家[ff8400]");
                    sb.Append(recordData[i].szName1);
                    sb.Append("[-]消耗[00ff00]");
                    sb.Append(recordData[i].nParam1);
                    sb.Append("[-]贡献度兑换装备[ff0000]");
                    sb.Append(recordData[i].szName2);
                    sb.Append("[-]");
                }
                else if (recordData[i].nType == 1)
                {
                    sb.Append(time.ToString("MM/dd hh:mm"));
                    sb.Append("    玩家[ff8400]");
                    sb.Append(recordData[i].szName1);
                    sb.Append("[-]捐赠装备[ff0000]");
                    sb.Append(recordData[i].szName2);
                    sb.Append("[-]获得[00ff00]");
                    sb.Append(recordData[i].nParam1);
                    sb.Append("[-]贡献度");
                }
                else
                {
                    // Entries of any other type produce no row.
                    continue;
                }

                GuildRecordItem item = UnityEngine.Object.Instantiate(GuildRecordPref) as GuildRecordItem;
                item.transform.parent = Grid.transform;
                item.transform.localScale = Vector3.one;
                item.transform.localPosition = Vector3.zero;

                item.UpdateInfo(sb.ToString());
            }
            // Set once after the loop so the grid rearranges all new rows together.
            Grid.repositionNow = true;
        }
    }
}
