using System.Collections.Generic;
using UnityEngine;
using Xunit;
using ZalvaNo;

public class WorldTests
{
    [Fact]
    public void The_map_finds_a_road_around_blocked_cells_and_none_into_a_closed_room()
    {
        GameFixture.Init();
        DisplayMap.mLogicWidth = 10;
        DisplayMap.mLogicHeight = 10;
        DisplayMap.mBlockData = new bool[10, 10];
        for (int y = 0; y < 9; y++)
        {
            DisplayMap.mBlockData[5, y] = true;
        }

        List<Vector2> road = DisplayMap.FindRoad(new Vector2(1, 1), new Vector2(8, 1));
        Assert.NotNull(road);
        Assert.Equal(new Vector2(8, 1), road[road.Count - 1]);
        Vector2 at = new Vector2(1, 1);
        foreach (Vector2 step in road)
        {
            Assert.True(Mathf.Abs(step.x - at.x) <= 1 && Mathf.Abs(step.y - at.y) <= 1, "a step is one cell");
            Assert.False(DisplayMap.mBlockData[(int)step.x, (int)step.y], "the road crosses a blocked cell");
            at = step;
        }
        Assert.Contains(road, s => s.y == 9);

        DisplayMap.mBlockData[5, 9] = true;
        Assert.Null(DisplayMap.FindRoad(new Vector2(1, 1), new Vector2(8, 1)));
    }

    [Fact]
    public void An_npc_dialog_from_the_server_opens_and_its_task_links_are_read()
    {
        GameFixture.Init();
        GameObject game = new GameObject("Game");
        XmlDataParse parse = game.AddComponent<XmlDataParse>();
        object opened = null;
        System.Action<object> onOpen = p => opened = p;
        MsgDispatch.AddListener(XmlDataParse.MSG_OPEN_DIALOG, onOpen);
        try
        {
            string html = "<font color='#ff0000'>去找</font><a href='event:goto:bq:20:30:铁匠'>铁匠</a>";
            var msg = new Dictionary<object, object> { { "srcid", 7u }, { "time", 0 }, { "title", "仓库" }, { "msg", html } };
            MsgDispatch.SendMsg(Cmd_s2c.cResShowNpcTalk, msg);
            GameFixture.Frames(1);

            Assert.Equal(html, opened);
            Assert.Equal("仓库", parse.mTalkNPCName);
            Assert.Equal("铁匠", parse.FindTaskTargetName(html));

            var task = new TaskData { mDesp = html };
            parse.HtmlPaser(task);
            Assert.StartsWith("[ff0000]去找[-]", task.mDesp);
            Assert.Equal("铁匠", parse.FindTaskTargetName(task.mDesp));
        }
        finally
        {
            MsgDispatch.RemoveListener(XmlDataParse.MSG_OPEN_DIALOG, onOpen);
            Object.Destroy(game);
            GameFixture.Frames(1);
        }
    }

    [Fact]
    public void The_server_map_message_enters_the_map_its_data_is_read_and_the_minimap_names_it()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var enter = new InterMsg.ByteArray();
            enter.writeShort(Cmd_s2c.cNotifyEnterMap);
            foreach (object field in new object[] { "xsc", 20, 21, 4, 1, "xsc", "新手村", 3, 0, 0 })
            {
                if (field is string text)
                {
                    enter.writeBytes(System.Text.Encoding.UTF8.GetBytes(text));
                    enter.writeByte(0);
                }
                else
                {
                    enter.writeInt((int)field);
                }
            }
            DisplayMap.netloaderM = DisplayMap.netloaderM ?? new ZalvaNo.InterSource.NetLoaderMaster();   // the login made it
            loopback.Send(enter);
            LittleMap littleMap = GameObject.Find("UI").GetComponent<UIMsgReceive>().littleMap;
            Assert.True(GameFixture.FramesUntil(() => littleMap.Label_MapName.text == "新手村", 20));
            Assert.Equal("xsc", DisplayMap.mMapName);
            Assert.Equal((20 * 48, 21 * 32), (DisplayMap.mTarget.mPixelPositionX, DisplayMap.mTarget.mPixelPositionY));
            Object.Destroy(DisplayMap.mTarget.gameObject);   // back out of the map for the tests that follow
            DisplayMap.mTarget = null;
        }
    }
}
