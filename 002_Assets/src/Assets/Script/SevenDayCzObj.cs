using UnityEngine;

/// <summary>
/// A task row of the seven-day carnival: its name, progress and reward, and its button by the award state
/// (0 not reached, 1 taken, 2 to take: the button asks the "qrkh" system for the award).
/// </summary>
public class SevenDayCzObj : MonoBehaviour
{
    public UILabel taskName;
    public UILabel progress;
    public EquipSpr reward;
    public UIButton getButton;
    public UILabel getButtonLabel;
    private Qrkh.sTaskInfo mTask;

    public void SetData(Qrkh.sTaskInfo task)
    {
        mTask = task;
        taskName.text = task.strTaskName;
        progress.text = task.nHaveNum + "/" + task.nNeedNum;
        reward.EquipSprInit(task.nItemId, task.nCound > 1 ? task.nCound.ToString() : string.Empty, false);
        getButton.isEnabled = task.nAwardGet == 2;
        getButtonLabel.text = task.nAwardGet == 1 ? "已领取" : task.nAwardGet == 2 ? "领取" : "未达成";
    }

    public void GetClick()
    {
        Global.OpenCloseSound();
        Qrkh.Msg_C_S_Give_Award msg = new Qrkh.Msg_C_S_Give_Award();
        msg.nTypeId = mTask.nTaskId;
        Global.SendLuaMsg("qrkh", 103, msg);
    }
}
