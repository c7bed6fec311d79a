using System.Linq;
using UnityEngine;
using Xunit;

/// <summary>The activity panels as the server's lua replies fill them.</summary>
public class ActivityTests
{
    static Qrkh.sTaskInfo Task(int id, string name, int state)
    {
        return new Qrkh.sTaskInfo { nTaskId = id, strTaskName = name, nAwardGet = state, nNeedNum = 3, nHaveNum = state == 0 ? 1 : 3, nItemId = 5001, nCound = 2 };
    }

    [Fact]
    public void The_carnival_tasks_come_from_the_server_taken_first_and_a_task_to_take_claims_its_award()
    {
        GameFixture.Scene();
        using (var loopback = new LoopbackClient())
        {
            var panel = GameFixture.Panel<QiRiKuangHuang>(p =>
            {
                var row = GameFixture.Panel<SevenDayCzObj>(r => r.reward = r.gameObject.AddComponent<EquipSpr>());
                p.sevendayItem = row.gameObject;
            });
            GameObject go = panel.gameObject;
            try
            {
                var info = new Qrkh.Msg_S_C_Class_Info();
                info.TaskAllList.Add(Task(11, "Kill 3", 0));
                info.TaskAllList.Add(Task(12, "Level 30", 1));
                info.TaskAllList.Add(Task(13, "Join a guild", 2));
                loopback.SendLua(10040, 3, info);
                SevenDayCzObj[] rows = null;
                Assert.True(GameFixture.FramesUntil(() => (rows = panel.taskGrid.GetComponentsInChildren<SevenDayCzObj>(true)).Length == 3));
                Assert.Equal(new[] { "Level 30", "Kill 3", "Join a guild" }, rows.Select(r => r.taskName.text));
                Assert.Equal(new[] { "已领取", "未达成", "领取" }, rows.Select(r => r.getButtonLabel.text));
                Assert.Equal("1/3", rows[1].progress.text);

                rows[2].GetClick();
                string system;
                int id;
                System.IO.Stream body;
                do
                {
                    body = loopback.ReadLua(out system, out id);   // after the panel's opening requests (100, 104...)
                }
                while (id != 103);
                Assert.Equal(("qrkh", 13), (system, Global.ProtoDeserialize<Qrkh.Msg_C_S_Give_Award>(body).nTypeId));
            }
            finally
            {
                Object.Destroy(go);
            }
        }
    }
}
