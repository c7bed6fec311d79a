/// <summary>
/// 离线挂机系统
/// </summary>

using System;
using UnityEngine;
using Object = UnityEngine.Object;
using LxgjMsg;

public class OfflineHookSystem
{
	private const String HOOK_INDEX = "OFFLINE_HOOK_INDEX_DATA";
	public const String SYSTEM = "Lxgj";

	/// <summary>
	/// Returns the main character's name. It returns an empty string when the client object is
	/// missing or destroyed (the Object cast uses Unity's lifetime check) or no character is
	/// loaded.
	/// </summary>
	private static String ID
	{
		get
		{
			return (Object)Global.mInterClient && Global.mInterClient.mMainCharacter != null ? Global.mInterClient.mMainCharacter.mName : String.Empty;
		}
	}

	public static
	void Req_GetRewards()
	{
		// Claims the offline rewards on the Lxgj system. OfflineHookUIPanel answers the talk 102
		// reply by requesting fresh view data.
		Global.SendLuaMsg<String>(SYSTEM, 102, String.Empty);
	}

	public static
	void Req_CheckRewards()
	{
		Global.SendLuaMsg<String>(SYSTEM, 104, String.Empty);
	}

	public static
	void ShowOfflineHookPanel(bool closeOther = true)
	{
		if (closeOther)
		{
			UIManager.GetInstance().CloseAllAfwindow();
		}

		UIManager.GetInstance().Open("afmenu", new FullShieldWindowMsg("离线挂机", null, null));
	}

	/// <summary>
	/// OfflineHookUIPanel sets this to true when the view data lists rewards. It is reset only
	/// through Clear.
	/// </summary>
	public static
	bool HasRewards = false;

	public static
	void Clear()
	{
		HasRewards = false;
	}
}
