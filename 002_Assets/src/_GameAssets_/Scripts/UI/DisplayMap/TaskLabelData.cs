using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The task trace beside the map: one label a task of TaskManager (its name and progress), in order; a click on
/// a label's link (go to, talk to) runs it as the dialogs' links do; the do-task notice (36865) brings a task up.
/// </summary>
public class TaskLabelData : MonoBehaviour
{
    public const float LABEL_HEIGHT = 50f;

    public UILabel mPrefab;
    public List<UILabel> tasklabels = new List<UILabel>();
    public List<int> mTaskIDs = new List<int>();
    public int currentIndex;

    /// <summary>One label a task, in the order TaskManager holds them.</summary>
    public void RefreshTasks()
    {
        Clear();
        foreach (TaskData task in TaskManager.Instance.mTaskMap.Values)
        {
            RefreshTaskLabel(task.mTaskID, task.mDesp);
        }
    }

    /// <summary>Sets a task's label, adding one for a new task.</summary>
    public void RefreshTaskLabel(int id, string desp)
    {
        UILabel label = FindLabelById(id);
        if (label == null)
        {
            label = mPrefab != null ? Instantiate(mPrefab) as UILabel : new GameObject("task" + id).AddComponent<UILabel>();
            label.transform.parent = transform;
            label.transform.localScale = Vector3.one;
            label.transform.localPosition = new Vector3(0, -LABEL_HEIGHT * tasklabels.Count, 0);
            label.gameObject.SetActive(true);
            label.gameObject.AddComponent<BoxCollider>();
            UIEventListener.Get(label.gameObject).onClick = OnLabelClick;
            tasklabels.Add(label);
            mTaskIDs.Add(id);
        }
        label.text = DialogController.ToLabelText(desp ?? string.Empty);
    }

    void OnLabelClick(GameObject go)
    {
        string link = go.GetComponent<UILabel>().GetUrlAtPosition(UICamera.lastWorldPosition);
        if (!string.IsNullOrEmpty(link))
        {
            XmlDataParse.mInstance.ParseLinkText(link, string.Empty);
        }
    }

    public UILabel FindLabelById(int id)
    {
        int index = mTaskIDs.IndexOf(id);
        return index < 0 ? null : tasklabels[index];
    }

    /// <summary>A task's label and where it stands in the list (0 the top, 1 the bottom).</summary>
    public UILabel CalculateTaskLabelPositon(int id, out float position)
    {
        int index = mTaskIDs.IndexOf(id);
        position = tasklabels.Count > 1 && index >= 0 ? (float)index / (tasklabels.Count - 1) : 0f;
        return index < 0 ? null : tasklabels[index];
    }

    /// <summary>The task being done (its id) comes to the top of the trace.</summary>
    public void OnDoTask(object param)
    {
        int index = mTaskIDs.IndexOf((int)param);
        if (index >= 0)
        {
            currentIndex = index;
        }
    }

    public void Clear()
    {
        foreach (UILabel label in tasklabels)
        {
            if (label != null)
            {
                Destroy(label.gameObject);
            }
        }
        tasklabels.Clear();
        mTaskIDs.Clear();
        currentIndex = 0;
    }
}
