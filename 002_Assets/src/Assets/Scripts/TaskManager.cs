/*
 * Keeps a map of task records keyed by id and drives automatic task running from it. GetTaskData
 * is the entry point for task updates. It creates or updates a record, reorders the map by
 * mParam_4 and broadcasts message 32809 with either a refresh code or a per-task payload. When the
 * tracked task changes, it hands the record to a handler chosen by task id. Handlers either start
 * a collect, flag a target search, clear mIsDoingTask or call ContinueDoTask, whose coroutine ends
 * in DoTaskImmediately. The field current is the task id that all these paths read and set;
 * Instance is set in Awake.
 */
using System.Collections;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

public class TaskManager : MonoBehaviour {
	
	/// <summary>
	/// Assigned in Awake, so Instance is null until one TaskManager has awoken, and a later
	/// instance replaces an earlier one.
	/// </summary>
	private static TaskManager m_instance;
	public Dictionary<int, TaskData> mTaskMap = new Dictionary<int, TaskData>();
	

	/// <summary>
	/// Id of the tracked task, or -1 for none; Clear resets it to -1.
	/// </summary>
	private int current = -1;
	private int next = -1;
	private GameObject dialogPanel;
	private GameObject dialogPanelSpecial;
	
	public static TaskManager Instance {
		get { return m_instance; }
	}

	void Awake() {
		m_instance = this;
	}
	
	public bool IsMainLine {
		get { return current == TaskType.MainLine; }
	}

	public int Current {
		// Reports -1 whenever no task is running, even though current may still hold an id.
		get { return DisplayMap.mIsDoingTask ? current : -1; }
	}

	public void GetTaskData(string desp, string name, int id, int state, int param_1, int param_2, int param_3, int param_4, int flag) {
		TaskData task = null;

		XmlDataParse.GetName(ref desp, ref name);
		if (mTaskMap.ContainsKey(id) == false) {
			task = new TaskData();
			task.SetTaskData(desp, name, id, state, param_1, param_2, param_3, param_4);
			XmlDataParse.mInstance.HtmlPaser(task);
			mTaskMap.Add(id, task);
			TaskSort();
			MsgDispatch.SendMsg(32809, 4, false);
		}
		else {
			// An update with an empty description is treated as state 4.
			if (string.IsNullOrEmpty(desp)) {
				state = 4;
			}
			task = mTaskMap[id];
			// These flags must be taken before SetTaskData, which overwrites mState and mParam_4
			// with the new values.
			bool firstCompleted		= task.mState == 4 && state != 4;
			bool waitForSubmit		= task.mState == 2 && state == 3;
			bool taskStateChange	= task.mState != state;
			bool taskParamChange	= task.mParam_4 != param_4;

			task.SetTaskData(desp, name, id, state, param_1, param_2, param_3, param_4);
			if (taskParamChange) {
				TaskSort();
			}
			XmlDataParse.mInstance.HtmlPaser(task);
			// Sends either the whole-list refresh code 4 or a MiniTaskParam describing this one
			// task.
			if (firstCompleted || taskParamChange) {
				MsgDispatch.SendMsg(32809, 4, false);
			}
			else {
				MiniTaskParam param = new MiniTaskParam();
				param.TaskID = id;
				param.TaskDesp = task.mDesp;
				param.TaskState = state;
				
				MsgDispatch.SendMsg(32809, param, false);
			}
			// While running, the main line reacts only to a state change, and other tasks react
			// only when they are the tracked one.
			if (DisplayMap.mIsDoingTask) {
				if (id == TaskType.MainLine && taskStateChange) {
					current = TaskType.MainLine;
					MainLineTaskHandler(task);
				}
				else if (id != TaskType.MainLine && current == id) {
					switch (current) {
						case TaskType.Collect: {
							CollectTaskHandler(task);
							break;
						}
						default: {
							OtherTaskHandler(task);
							break;
						}
					}
				}
			}
			else {
				// For example, a stored state of 2 followed by an update to 3 runs the task after
				// 0.5 seconds.
				if (waitForSubmit) {
					DoTaskDelay(id, 0.5f);
				}
				else if (task.mTaskID == TaskType.MainLine && taskStateChange) {
					current = TaskType.MainLine;
					MainLineTaskHandler(task);
				}
			}
		}
		// Every call ends with code 0 for an empty map or 1 otherwise.
		if (mTaskMap.Count == 0) {
			MsgDispatch.SendMsg(32809, 0, false);
		}
		else {
			MsgDispatch.SendMsg(32809, 1, false);
		}
	}

	public void DoTaskImmediately(int taskID) {
		// Does nothing for unknown ids, tasks in state 0, or while mIsFreezing is set.
		if (mTaskMap.ContainsKey(taskID) && mTaskMap[taskID].mState != 0 && DisplayMap.mIsFreezing == false) {
			current = taskID;
			TaskData task = mTaskMap[taskID];
			XmlDataParse.mInstance.ParseAndDoTask(task.mDesp);
			DisplayMap.mIsDoingTask = true;
			MsgDispatch.SendMsg(36865, taskID, false);
		}
	}

	/// <summary>
	/// Sets current and mIsDoingTask at once; the checks in DoTaskImmediately apply only when the
	/// delay ends.
	/// </summary>
	public void DoTaskDelay(int taskid, float delay) {
		current = taskid;
		DisplayMap.mIsDoingTask = true;
		StartCoroutine(DoingTaskDelay(taskid, delay));
	}

	public void SetCurrentTask(int taskid) {
		if (mTaskMap.ContainsKey(taskid) && DisplayMap.mIsFreezing == false) {
			current = taskid;
			DisplayMap.mIsDoingTask = true;
			MsgDispatch.SendMsg(36865, taskid, false);
		}
	}
	
	public string GetCurrentTaskTarget() {
		string target = string.Empty;
		
		if (mTaskMap.ContainsKey(current)) {
			target = XmlDataParse.mInstance.FindTaskTargetName(mTaskMap[current].mDesp);
		}
		
		return target;
	}
	
	public void Clear() {
		current = -1;
		mTaskMap.Clear();
		MsgDispatch.SendMsg(32809, 9, false);
	}

	/// <summary>
	/// Returns without scheduling when there is no tracked task or it is not in the map. It also
	/// returns when the map has no connections, unless the description holds the leave-button
	/// event, or when mIsCrossAuto is set. mOneAttack likewise stops it, but also clears
	/// mIsDoingTask and sends code 7.
	/// </summary>
	private void ContinueDoTask(float time = 0F) {
		if (current == -1) {
			return;
		}
		if (!mTaskMap.ContainsKey(current)) {
			return;
		}
		if (DisplayMap.mOneAttack){
			DisplayMap.mIsDoingTask = false;
			ZalvaNo.MsgDispatch.SendMsg(32809, 7, false);
			return;
		}
		if(Global.mInterClient != null)
			if((Global.mInterClient.mMap != null) && (Global.mInterClient.mMap.mConn.Count == 0) &&
			 !(mTaskMap[current].mDesp.Contains(@"event:local_guide_leavebutton"))) 
				return;
		if (DisplayMap.mIsCrossAuto) {
			return;
		}
		DisplayMap.mIsDoingTask = true;
		// Copies the id so the coroutine acts on this task even if current changes meanwhile.
		int taskid = current;
		StartCoroutine(WaitAndDoTask(taskid, time));
	}

	private IEnumerator WaitAndDoTask(int taskid, float time) {
		yield return new WaitForSeconds(time);
		// Polls every half second while an item can be picked up and the run was not cancelled.
		while (XmlDataParse.mInstance.CanPickUpItem(false) && DisplayMap.mIsDoingTask) {
			yield return new WaitForSeconds(0.5F);
		}
		DisplayMap.mAutoFightState = 0;
		// A pending one-shot stop consumes this run, and nothing further is done.
		if (GuideManager.ForceStopMoveOneTime) {
			GuideManager.ForceStopMoveOneTime = false;
		}
		else {
			if (DisplayMap.mIsDoingTask) {
				DoTaskImmediately(taskid);
			}
			else {
				XmlDataParse.mInstance.ServerStopMove();
			}
		}
	}

	private IEnumerator DoingTaskDelay(int taskid, float delay) {
		yield return new WaitForSeconds(delay);
		DoTaskImmediately(taskid);
	}

	/// <summary>
	/// Rebuilds the map with values sorted ascending by mParam_4, so 5 and 2 give the order 2, 5;
	/// the field then points to a new dictionary.
	/// </summary>
	void TaskSort() {
		if (mTaskMap != null && mTaskMap.Count > 1) {
			List<TaskData> list = new List<TaskData>(mTaskMap.Values);
			list.Sort(delegate(TaskData a, TaskData b) {
				return a.mParam_4 - b.mParam_4;
			});
			Dictionary<int, TaskData>  temp = new Dictionary<int, TaskData>();
			for (int i = 0; i < list.Count; i++) {
				temp.Add(list[i].mTaskID, list[i]);
			}
			mTaskMap = temp;	
		}
	}

	private IEnumerator DoCollect(float time, string taskHtml) {
		yield return new WaitForSeconds(time);
		DisplayMap.mLastFindTargetName = XmlDataParse.mInstance.FindTaskTargetName(taskHtml);
		DisplayMap.mPlantLoading.StartToCollectPlant();
	}

	/// <summary>
	/// Stops any showing collect loading before parsing the link.
	/// </summary>
	private void DoFindTarget(string link_text) {
		if (DisplayMap.mPlantLoading.mShowLoading) {
			DisplayMap.mPlantLoading.StopLoading();
			DisplayMap.mIsCollecting = false;
		}
		XmlDataParse.mInstance.ParseLinkText(link_text, string.Empty, false, 0, false);
	}

	private bool CanAutoDoTask(TaskData data) {
		// Tasks whose description contains a sublist event are never run automatically.
		if (data.mDesp.Contains("event:sublist_")) {
			return false;
		}
		return true;
	}

	void MainLineTaskHandler(TaskData taskData) {
		// Matches both 4 and 14. After auto-fight state 2 the state is reset and the next step
		// waits 1 second; otherwise it waits 0.2 seconds.
		if (taskData.mState % 10 == 4) {
			if (DisplayMap.mAutoFightState == 2) {
				DisplayMap.mAutoFightState = 0;
				ContinueDoTask(1.0F);
			}
			else {
				ContinueDoTask(0.2F);
			}
		}
		else {
			if (CanAutoDoTask(taskData)) {
				if (DisplayMap.mAutoFightState == 2) {
					DisplayMap.mStartFindTarget = true;
				}
				else {
					if(DisplayMap.mIsCollecting) {
						StartCoroutine(DoCollect(0.8F, mTaskMap[current].mDesp));
					}
					else{
						ContinueDoTask(0.3F);
					}
				}
			}
			else {
				DisplayMap.mIsDoingTask = false;
			}
		}
	}
	
	void OtherTaskHandler(TaskData taskData) {
		if (DisplayMap.mAutoFightState == 2) {
			DisplayMap.mStartFindTarget = true;
		}
		else {
			if (DisplayMap.mIsCollecting) {
				StartCoroutine(DoCollect(1F, mTaskMap[current].mDesp));
			}
			else {
				// Only an exact state of 3 continues here, whereas CollectTaskHandler also accepts
				// 13 through its modulo test.
				if (taskData.mState == 3) {
					ContinueDoTask(0F);	
				}
				else {
					DisplayMap.mIsDoingTask = false;
				}
			}
		}
	}
	
	void CollectTaskHandler(TaskData taskData) {
		if (taskData.mState % 10 == 4) {
			ContinueDoTask(0F);
		}
		else {
			if (DisplayMap.mIsCollecting) {
				StartCoroutine(DoCollect(1F, mTaskMap[current].mDesp));
			}
			else {
				if (taskData.mState % 10 == 3) {
					ContinueDoTask(0F);
				}
				else {
					DisplayMap.mIsDoingTask = false;
				}
			}
		}
	}
}
