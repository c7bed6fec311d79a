/*
 * Tracks tutorial guide progress sent by the server and drives an on-screen guide panel. Init
 * loads the server's guide IDs and steps into a local cache. Task updates arrive through
 * UpdateTaskGuideTip, which splits the task state into a guide ID and a step, checks
 * IsTriggerGuideIDServer, and advances steps with UpdateGuideStateCondition and SendGuideState.
 * SendGuideState writes the cache before it messages the server, so later CheckGuideState calls
 * see the new step at once. ShowGuide and CloseGuide reuse one lazily created GuidePanel, while
 * ShowIndependentGuide builds a separate panel that the caller hands back to
 * CloseIndependentGuide; a step of 999 makes a guide untriggerable.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

public partial class GuideManager : MonoBehaviour
{
	/// <summary>
	/// Guide IDs. Each value equals the number in its name (0x1FF is 511, 0x3E9 is 1011), except
	/// StartGame, which is 1, and T150Do, which is 40. NewGuide copies every value into GuideID, so
	/// an ID missing from this enum can never trigger, and Init drops server entries for such IDs.
	/// </summary>
	public enum GuideIdentify
	{
		StartGame = 1,
		T150Do = 0x28,
		Task153 = 0x99,
		Task511 = 0x1FF,
		Task521 = 0x209,
		Task541 = 0x21D,
		Task671 = 0x29F,
		Task691 = 0x2B3,
		Task751 = 0x2F9,
		Task781 = 0x30D,
		Task791 = 0x317,
		Task801 = 0x321,
		Task821 = 0x335,
		Task991 = 0x3DF,
		Task1011 = 0x3E9,
		Task1021 = 1021,
		Task1031 = 1031,
		Task1041 = 1041,
		Task1071 = 1071,
		Task1081 = 1081,
		Task1101 = 1101,
		Task1111 = 1111,
		Task1131 = 1131,
		Task1141 = 1141,
		Task1161 = 1161,
		Task1171 = 1171,
		Task1191 = 1191,
		Task1201 = 1201,
		Task1221 = 1221,
		Task9999 = 0x270F
	}

	/// <summary>
	/// Chooses how the string overload of GetGuideID reads its argument: a lookup in
	/// LevelAndTaskDic or an integer parse.
	/// </summary>
	public enum GuideType
	{
		StringType = 1,
		IntType
	}

	private static GuideManager instance = null;

	/// <summary>
	/// Every GuideIdentify value as an int, filled by NewGuide. IsTriggerGuideID rejects any ID
	/// that is not in this list.
	/// </summary>
	private List<int> GuideID = new List<int>();

	/// <summary>
	/// Name-to-ID table used by GetGuideID with StringType. Its one entry maps to 40, the same
	/// value as GuideIdentify.T150Do.
	/// </summary>
	private Dictionary<string, int> LevelAndTaskDic = new Dictionary<string, int>
	{
		{
			"T150Do",
			40
		}
	};

	/// <summary>
	/// Shared panel object created by NewGuide. It stays inactive until GuidePanel.ShowGuide
	/// activates it, and while it is active ShowGuide refuses a second guide.
	/// </summary>
	private GameObject GuideTips;

	private GuidePanel GuideTipsFun;

	/// <summary>
	/// While true, IsTriggerGuideID and IsTriggerGuideIDServer return false for every ID. Init sets
	/// it from the server's bEnd flag.
	/// </summary>
	public static bool GuideEnd;

	/// <summary>
	/// Maps each guide ID to its step as last received or sent. For a missing key, CheckGuideState
	/// falls back to 0 for StartGame and Task153 and to -1 for every other ID.
	/// </summary>
	private Dictionary<int, int> GuideServerDataDic = new Dictionary<int, int>();

	/// <summary>
	/// Panel name queued by UpdateTaskGuideTip for StopMove to open. StopMove clears it after use,
	/// so each queued panel opens only once.
	/// </summary>
	private string OpenPanelName = string.Empty;

	/// <summary>
	/// Set true by StopMove and WaitStopMove; reset by CloseGuide and ClearAllGuideCache.
	/// </summary>
	public static bool ForceStopMoveOneTime;

	/// <summary>
	/// On first access, creates a GameObject that carries the manager and builds its panel. Later
	/// calls return the same instance.
	/// </summary>
	public static GuideManager Instance()
	{
		if (instance == null)
		{
			Debug.Log("GuideManager Instance");
			GameObject gameObject = new GameObject("GuideManager");
			instance = gameObject.AddComponent<GuideManager>();
			instance.NewGuide();
		}
		return instance;
	}

	/// <summary>
	/// Loads the GuidePanel prefab, parents it under the AfWindowMgr transform, scales it by the UI
	/// camera's orthographic size and leaves it inactive. Each call appends all enum values to
	/// GuideID again, and Contains still works with the repeated entries.
	/// </summary>
	private void NewGuide()
	{
		GameObject original = Resources.Load("GuideTips/GuidePanel", typeof(GameObject)) as GameObject;
		GuideTips = UnityEngine.Object.Instantiate(original);
		GuideTipsFun = GuideTips.GetComponent<GuidePanel>();
		GuideTips.transform.parent = AfWindowMgr.Instance.transform;
		GuideTips.transform.localScale = new Vector3(UICamera.mainCamera.orthographicSize, UICamera.mainCamera.orthographicSize, 1f);
		GuideTips.transform.localPosition = Vector3.zero;
		GuideTips.SetActive(value: false);
		GuideIdentify[] array = (GuideIdentify[])Enum.GetValues(typeof(GuideIdentify));
		foreach (GuideIdentify guideIdentify in array)
		{
			GuideID.Add((int)guideIdentify);
		}
	}

	/// <summary>
	/// Builds a new panel at unit scale on each call, separate from the shared one, and returns it.
	/// The caller owns it and passes it to CloseIndependentGuide to destroy it. depth and sorlayer
	/// are applied after ShowGuide, so they replace the depth that ShowGuide takes from
	/// AfWindowMgr.
	/// </summary>
	public GameObject ShowIndependentGuide(int guideID, Transform parentTf, string spiritname, int width, int height, int arrowdirect, GameObject target = null, string method = "", object param = null, string tip = "", int locaOffsetlx = 0, int locaOffsetly = 0, bool needCollider = false, bool showFrame = true, int depth = 999, int sorlayer = 0)
	{
		GameObject original = Resources.Load("GuideTips/GuidePanel", typeof(GameObject)) as GameObject;
		GameObject gameObject = UnityEngine.Object.Instantiate(original);
		GuidePanel component = gameObject.GetComponent<GuidePanel>();
		gameObject.transform.parent = AfWindowMgr.Instance.transform;
		gameObject.transform.localScale = Vector3.one;
		gameObject.transform.localPosition = Vector3.zero;
		gameObject.SetActive(value: false);
		component.ShowGuide(guideID, parentTf, spiritname, width, height, arrowdirect, target, method, param, tip, locaOffsetlx, locaOffsetly, needCollider, showFrame);
		component.SetDepth(depth, sorlayer);
		return gameObject;
	}

	/// <summary>
	/// Does nothing, not even destroying guidePanel, unless the guide can currently trigger. With
	/// updateGuideState set, UpdateGuideStateCondition gives the next step, which is then cached
	/// and sent.
	/// </summary>
	public void CloseIndependentGuide(int guideID, bool updateGuideState = true, GameObject guidePanel = null)
	{
		int step = 0;
		if (!Instance().IsTriggerGuideID(guideID, ref step))
		{
			return;
		}
		if (guidePanel != null)
		{
			UnityEngine.Object.Destroy(guidePanel);
			guidePanel = null;
		}
		if (updateGuideState)
		{
			int state = UpdateGuideStateCondition(guideID);
			SendGuideState(guideID, state);
		}
	}

	/// <summary>
	/// Shows the shared panel and has it follow parentTf every frame. If a guide is already shown,
	/// the request is logged and dropped; it does not replace the current guide.
	/// </summary>
	public void ShowGuide(int guideID, Transform parentTf, string spiritname, int width, int height, int arrowdirect, GameObject target = null, string method = "", object param = null, string tip = "", int locaOffsetlx = 0, int locaOffsetly = 0, bool needCollider = false, bool showFrame = true)
	{
		if (GuideTips == null)
		{
			NewGuide();
		}
		if (GuideTips.activeSelf)
		{
			Debug.LogError("界面上已经有一个指引了？？？？？");
		}
		else
		{
			GuideTipsFun.ShowGuide(guideID, parentTf, spiritname, width, height, arrowdirect, target, method, param, tip, locaOffsetlx, locaOffsetly, needCollider, showFrame);
		}
	}

	/// <summary>
	/// Works like the Transform overload but places the frame at a fixed world position that is not
	/// tracked afterwards.
	/// </summary>
	public void ShowGuide(int guideID, Vector3 parentPosition, string spiritname, int width, int height, int arrowdirect, GameObject target = null, string method = "", object param = null, string tip = "", int locaOffsetlx = 0, int locaOffsetly = 0, bool needCollider = false, bool showFrame = true)
	{
		if (GuideTips == null)
		{
			NewGuide();
		}
		if (GuideTips.activeSelf)
		{
			Debug.LogError("界面上已经有一个指引了？？？？？");
		}
		else
		{
			GuideTipsFun.ShowGuide(guideID, parentPosition, spiritname, width, height, arrowdirect, target, method, param, tip, locaOffsetlx, locaOffsetly, needCollider, showFrame);
		}
	}

	/// <summary>
	/// Hides the shared panel only if the guide can still trigger, then optionally advances its
	/// step. ForceStopMoveOneTime is cleared whether or not the step is updated.
	/// </summary>
	public void CloseGuide(int guideID, bool updateGuideState = true)
	{
		int step = 0;
		if (!Instance().IsTriggerGuideID(guideID, ref step))
		{
			return;
		}
		GuideTipsFun.CloseGuide();
		if (updateGuideState)
		{
			int state = UpdateGuideStateCondition(guideID);
			SendGuideState(guideID, state);
		}
		ForceStopMoveOneTime = false;
	}

	/// <summary>
	/// Clears the cache and hides any shown guide before deserializing, so no state from an earlier
	/// load mixes in. When bEnd is set, nothing is cached and GuideEnd blocks every guide.
	/// Otherwise the state of each defined ID is cached and undefined IDs are only logged.
	/// </summary>
	public void Init(Stream stream)
	{
		ClearAllGuideCache();
		Debug.Log("GuideManager Init Stream");
		GuideMsg.Msg_S_C_Guide_Answer_Info msg_S_C_Guide_Answer_Info = Global.ProtoDeserialize<GuideMsg.Msg_S_C_Guide_Answer_Info>(stream);
		if (msg_S_C_Guide_Answer_Info.bEnd)
		{
			Debug.Log("已经完成所有指引！");
			GuideEnd = true;
		}
		else
		{
			GuideEnd = false;
			for (int i = 0; i < msg_S_C_Guide_Answer_Info.guideList.Count; i++)
			{
				if (Enum.IsDefined(typeof(GuideIdentify), msg_S_C_Guide_Answer_Info.guideList[i].nID))
				{
					UpdateGuideData(msg_S_C_Guide_Answer_Info.guideList[i].nID, msg_S_C_Guide_Answer_Info.guideList[i].nState);
					continue;
				}
				int nID = msg_S_C_Guide_Answer_Info.guideList[i].nID;
				Debug.LogWarning("客户端没有存在指引id或者已经被删除--> " + nID);
			}
		}
	}

	/// <summary>
	/// Inserts or overwrites the local entry only; nothing is sent to the server.
	/// </summary>
	private void UpdateGuideData(int guideID, int state)
	{
		if (GuideServerDataDic.ContainsKey(guideID))
		{
			GuideServerDataDic[guideID] = state;
		}
		else
		{
			GuideServerDataDic.Add(guideID, state);
		}
	}

	/// <summary>
	/// The enum and int overloads ignore type and return the ID unchanged.
	/// </summary>
	public int GetGuideID(GuideType type, GuideIdentify identify)
	{
		return (int)identify;
	}

	public int GetGuideID(GuideType type, int id)
	{
		return id;
	}

	/// <summary>
	/// StringType returns the mapped ID, or -1 when the key is missing. IntType uses int.TryParse,
	/// which leaves 0 on failure, so "abc" gives 0, not -1. Any other type returns -1.
	/// </summary>
	public int GetGuideID(GuideType type, string id)
	{
		int result = -1;
		switch (type)
		{
		case GuideType.StringType:
			if (LevelAndTaskDic.ContainsKey(id))
			{
				result = LevelAndTaskDic[id];
			}
			else
			{
				result = -1;
			}
			break;
		case GuideType.IntType:
			int.TryParse(id, out result);
			break;
		}
		return result;
	}

	/// <summary>
	/// A guide can trigger only when guides have not ended, the ID is known and its step is neither
	/// 999 nor -1. step receives the cached or default state, and it is written even when the
	/// result is false.
	/// </summary>
	public bool IsTriggerGuideID(int id, ref int step)
	{
		if (GuideEnd)
		{
			return false;
		}
		if (!GuideID.Contains(id))
		{
			return false;
		}
		step = CheckGuideState(id);
		if (step == 999)
		{
			return false;
		}
		if (step == -1)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Works like IsTriggerGuideID but also accepts -1, so a guide with no recorded state passes
	/// and UpdateTaskGuideTip can set it to step 0.
	/// </summary>
	private bool IsTriggerGuideIDServer(int id, ref int step)
	{
		if (GuideEnd)
		{
			return false;
		}
		if (!GuideID.Contains(id))
		{
			return false;
		}
		step = CheckGuideState(id);
		if (step == 999)
		{
			return false;
		}
		return true;
	}

	/// <summary>
	/// Reads the cache first; with no cached entry, StartGame and Task153 start at 0 and every
	/// other ID reports -1.
	/// </summary>
	public int CheckGuideState(int identify)
	{
		if (GuideServerDataDic.ContainsKey(identify))
		{
			return GuideServerDataDic[identify];
		}
		switch ((GuideIdentify)identify)
		{
		case GuideIdentify.StartGame:
		case GuideIdentify.Task153:
			return 0;
		default:
			return -1;
		}
	}

	/// <summary>
	/// Uses GuideTipsFun without a null check, so the shared panel must already exist; Instance()
	/// creates it.
	/// </summary>
	public void ClearAllGuideCache()
	{
		GuideTipsFun.CloseGuide();
		ForceStopMoveOneTime = false;
		GuideEnd = false;
		GuideServerDataDic.Clear();
	}

	/// <summary>
	/// The cache is updated before the server message, so UpdateGuideStateCondition and
	/// CheckGuideState read the new step straight away.
	/// </summary>
	public void SendGuideState(int identify, int state)
	{
		UpdateGuideData(identify, state);
		SendGuideStateMsg(identify, state);
		PlaySound(identify, state);
	}

	/// <summary>
	/// A named clip is chosen only when certain guides reach step 1. Task521's clip plays once per
	/// device, guarded by a PlayerPrefs key set here. In every other case the name stays empty and
	/// is still passed to SoundMgr.
	/// </summary>
	private void PlaySound(int identify, int state)
	{
		float fPitch = 0.5f;
		float vol = 1f;
		string name = string.Empty;
		switch ((GuideIdentify)identify)
		{
		case GuideIdentify.Task511:
			if (state == 1)
			{
				name = "guide_rec";
			}
			break;
		case GuideIdentify.Task521:
			if (state == 1 && !PlayerPrefs.HasKey("guide_demon"))
			{
				name = "guide_demon";
				PlayerPrefs.SetInt("guide_demon", 1);
			}
			break;
		case GuideIdentify.Task751:
			if (state == 1)
			{
				name = "guide_quickbuy";
			}
			break;
		case GuideIdentify.Task821:
			if (state == 1)
			{
				name = "guide_forge";
			}
			break;
		case GuideIdentify.Task1011:
			if (state == 1)
			{
				name = "guide_boss";
			}
			break;
		}
		SoundMgr.Instance.PlaySound(SoundLayer.Npc, name, vol, fPitch, loop: false);
	}

	/// <summary>
	/// Computes the next step from the cached one. Most groups add 1 and cap at 999: Task511 goes
	/// from 2 to 3, which becomes 999; Task671 becomes 999 after step 1; the 751, 821/991/1031,
	/// 1011/1041 and 1221 groups do so after step 3. The Task521 group wraps instead (3 becomes 4,
	/// then 1), so it never reaches 999 here. T150Do gives 0 when the main character is level 40 or
	/// below and 999 above that. Unlisted IDs return 999.
	/// </summary>
	private int UpdateGuideStateCondition(int identify)
	{
		GuideIdentify guideIdentify = (GuideIdentify)identify;
		int num = 0;
		switch (guideIdentify)
		{
		case GuideIdentify.StartGame:
			return 999;
		case GuideIdentify.Task153:
			return 998;
		case GuideIdentify.T150Do:
			if (Global.mInterClient.mMainCharacter.mLevel <= 40)
			{
				return 0;
			}
			return 999;
		case GuideIdentify.Task511:
		case GuideIdentify.Task691:
		case GuideIdentify.Task781:
			num = CheckGuideState(identify);
			num++;
			if (num > 2)
			{
				num = 999;
			}
			return num;
		default:
			return 999;
		case GuideIdentify.Task521:
		case GuideIdentify.Task791:
		case GuideIdentify.Task1021:
		case GuideIdentify.Task1071:
		case GuideIdentify.Task1101:
		case GuideIdentify.Task1131:
		case GuideIdentify.Task1161:
		case GuideIdentify.Task1191:
			num = CheckGuideState(identify);
			num++;
			if (num > 3)
			{
				num = 1;
			}
			return num;
		case GuideIdentify.Task1221:
			num = CheckGuideState(identify);
			num++;
			if (num > 3)
			{
				num = 999;
			}
			return num;
		case GuideIdentify.Task671:
			num = CheckGuideState(identify);
			num++;
			if (num > 1)
			{
				num = 999;
			}
			return num;
		case GuideIdentify.Task751:
			num = CheckGuideState(identify);
			num++;
			if (num > 3)
			{
				num = 999;
			}
			return num;
		case GuideIdentify.Task821:
		case GuideIdentify.Task991:
		case GuideIdentify.Task1031:
			num = CheckGuideState(identify);
			num++;
			if (num > 3)
			{
				num = 999;
			}
			return num;
		case GuideIdentify.Task1011:
		case GuideIdentify.Task1041:
			num = CheckGuideState(identify);
			num++;
			if (num > 3)
			{
				num = 999;
			}
			return num;
		}
	}

	/// <summary>
	/// Sends request 100 with an empty payload; 460 below sends 101 the same way.
	/// </summary>
	private void SendGetAllGuideMsg()
	{
		Global.SendLuaMsg("GuideMsg", 100, string.Empty);
	}

	private void SendEndAllGuideMsg()
	{
		Global.SendLuaMsg("GuideMsg", 101, string.Empty);
	}

	/// <summary>
	/// Sends the ID and step as message 102. SendGuideState updates the cache separately.
	/// </summary>
	private void SendGuideStateMsg(int id, int state)
	{
		GuideMsg.Msg_C_S_Guide_Set_State msg_C_S_Guide_Set_State = new GuideMsg.Msg_C_S_Guide_Set_State();
		msg_C_S_Guide_Set_State.nID = id;
		msg_C_S_Guide_Set_State.nState = state;
		Global.SendLuaMsg("GuideMsg", 102, msg_C_S_Guide_Set_State);
	}

	/// <summary>
	/// The task state packs the guide ID and step as mState / 10 and mState % 10, so 5211 gives
	/// guide 521, step 1. Task 153 is a special case that uses the task ID and the raw state as the
	/// step. A guide with no cached state (-1) is first cached as 0, so the step == 0 branches
	/// below open it.
	/// </summary>
	public void UpdateTaskGuideTip(InterMsg.InterTask data)
	{
		if (data != null)
		{
			int guideID = Instance().GetGuideID(GuideType.IntType, data.mState);
			int step = 0;
			int num = data.mState / 10;
			int num2 = data.mState % 10;
			if (data.mTaskID == 153)
			{
				num = data.mTaskID;
				num2 = data.mState;
			}
			if (!Instance().IsTriggerGuideIDServer(num, ref step))
			{
				return;
			}
			if (step == -1)
			{
				step = 0;
				UpdateGuideData(num, step);
			}
			GuideIdentify guideIdentify = (GuideIdentify)num;
			switch (guideIdentify)
			{
			// Copies whatever step the task reports, with no increment, and refreshes the mini
			// task guide only when that step changed.
			case GuideIdentify.Task153:
				step = CheckGuideState(153);
				if (step != num2)
				{
					step = num2;
					SendGuideState(153, step);
					if (MiniTaskController.Instance != null)
					{
						MiniTaskController.Instance.ShowChumoTaskGuide();
					}
				}
				break;
			case GuideIdentify.Task511:
			case GuideIdentify.Task691:
			case GuideIdentify.Task781:
				// Acts only at step 0: it advances the step, queues a panel, and StopMove opens it
				// and halts movement.
				if (step == 0)
				{
					int state2 = UpdateGuideStateCondition(num);
					SendGuideState(num, state2);
					OpenPanelName = "回收";
					StopMove();
				}
				else
				{
					step = 999;
				}
				break;
			case GuideIdentify.Task521:
			case GuideIdentify.Task791:
			case GuideIdentify.Task1021:
				if (step == 0)
				{
					Debug.Log("接受到除魔任务引导: 打开除魔任务" + guideIdentify);
					int state3 = UpdateGuideStateCondition(num);
					SendGuideState(num, state3);
					WindowsMgr.minstance.Open("demonslayerpanel");
					StopMove();
				}
				break;
			case GuideIdentify.Task1071:
			case GuideIdentify.Task1101:
			case GuideIdentify.Task1131:
			case GuideIdentify.Task1161:
			case GuideIdentify.Task1191:
			case GuideIdentify.Task1221:
				// These cases only advance the step; they open no window and do not stop movement.
				if (step == 0)
				{
					Debug.Log("接受到除魔任务引导: 打开除魔任务" + guideIdentify);
					int state4 = UpdateGuideStateCondition(num);
					SendGuideState(num, state4);
				}
				break;
			// Each follow-up ID from here to Task9999 closes the earlier guide of its pair by
			// sending 999 for both; here Task541 closes 521. Nothing is sent when the earlier
			// guide is already at 999.
			case GuideIdentify.Task541:
				step = CheckGuideState(521);
				if (step != 999)
				{
					step = 999;
					SendGuideState(521, step);
					SendGuideState(541, step);
					Debug.Log("关闭除魔任务引导1");
				}
				break;
			case GuideIdentify.Task801:
				step = CheckGuideState(791);
				if (step != 999)
				{
					step = 999;
					SendGuideState(791, step);
					SendGuideState(801, step);
					Debug.Log("关闭除魔任务引导2");
				}
				break;
			case GuideIdentify.Task1081:
				step = CheckGuideState(1071);
				if (step != 999)
				{
					step = 999;
					SendGuideState(1071, step);
					SendGuideState(1081, step);
					Debug.Log("关闭除魔任务引导4");
				}
				break;
			case GuideIdentify.Task1111:
				step = CheckGuideState(1101);
				if (step != 999)
				{
					step = 999;
					SendGuideState(1101, step);
					SendGuideState(1111, step);
					Debug.Log("关闭除魔任务引导5");
				}
				break;
			case GuideIdentify.Task1141:
				step = CheckGuideState(1131);
				if (step != 999)
				{
					step = 999;
					SendGuideState(1131, step);
					SendGuideState(1141, step);
					Debug.Log("关闭除魔任务引导6");
				}
				break;
			case GuideIdentify.Task1171:
				step = CheckGuideState(1161);
				if (step != 999)
				{
					step = 999;
					SendGuideState(1161, step);
					SendGuideState(1171, step);
					Debug.Log("关闭除魔任务引导7");
				}
				break;
			case GuideIdentify.Task1201:
				step = CheckGuideState(1191);
				if (step != 999)
				{
					step = 999;
					SendGuideState(1191, step);
					SendGuideState(1201, step);
					Debug.Log("关闭除魔任务引导8");
				}
				break;
			case GuideIdentify.Task9999:
				step = CheckGuideState(1221);
				if (step != 999)
				{
					step = 999;
					SendGuideState(1221, step);
					SendGuideState(9999, step);
					Debug.Log("关闭除魔任务引导9");
				}
				break;
			// Closes Task1021 first, then opens the panel for its own step 0, as the other
			// panel-opening cases do.
			case GuideIdentify.Task1031:
				int previousStep = CheckGuideState(1021);
				if (previousStep != 999)
				{
					previousStep = 999;
					SendGuideState(1021, previousStep);
					Debug.Log("关闭除魔任务引导3");
				}
				if (step == 0)
				{
					Debug.Log("引导打开强化界面" + guideIdentify);
					int state = UpdateGuideStateCondition(num);
					SendGuideState(num, state);
					OpenPanelName = "强化";
					StopMove();
				}
				break;
			case GuideIdentify.Task671:
				break;
			case GuideIdentify.Task751:
				if (step == 0)
				{
					Debug.Log("引导打开背包界面");
					int state5 = UpdateGuideStateCondition(num);
					SendGuideState(num, state5);
					OpenPanelName = "背包";
					StopMove();
				}
				break;
			case GuideIdentify.Task821:
			case GuideIdentify.Task991:
				if (step == 0)
				{
					Debug.Log("引导打开强化界面" + guideIdentify);
					int state6 = UpdateGuideStateCondition(num);
					SendGuideState(num, state6);
					OpenPanelName = "强化";
					StopMove();
				}
				break;
			case GuideIdentify.Task1011:
			case GuideIdentify.Task1041:
				if (step == 0)
				{
					Debug.Log("引导打开boss界面" + guideIdentify);
					int state7 = UpdateGuideStateCondition(num);
					SendGuideState(num, state7);
					OpenPanelName = "BOSS";
					StopMove();
				}
				break;
			default:
				Debug.Log("没有该引导对应事件: " + num);
				break;
			}
		}
	}

	/// <summary>
	/// Stops the player's movement. When a panel name is queued, it closes all windows, opens
	/// afmenu with that name and clears the name.
	/// </summary>
	private void StopMove()
	{
		ForceStopMoveOneTime = true;
		XmlDataParse.mInstance.ServerStopMove();
		if (!string.IsNullOrEmpty(OpenPanelName))
		{
			UIManager.GetInstance().CloseAllAfwindow();
			UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(OpenPanelName, null, 1));
			OpenPanelName = string.Empty;
		}
	}

	/// <summary>
	/// Coroutine form that waits 0.02 seconds before stopping movement, and opens the queued panel
	/// without closing other windows first.
	/// </summary>
	private IEnumerator WaitStopMove()
	{
		ForceStopMoveOneTime = true;
		yield return new WaitForSeconds(0.02f);
		XmlDataParse.mInstance.ServerStopMove();
		if (!string.IsNullOrEmpty(OpenPanelName))
		{
			UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg(OpenPanelName, null, 1));
			OpenPanelName = string.Empty;
		}
	}

	/// <summary>
	/// Sends step 0 for every enum value through SendGuideState, so each value is cached, sent to
	/// the server and passed to PlaySound.
	/// </summary>
	public void ResetAllState()
	{
		foreach (int value in Enum.GetValues(typeof(GuideIdentify)))
		{
			SendGuideState(value, 0);
		}
	}
}
