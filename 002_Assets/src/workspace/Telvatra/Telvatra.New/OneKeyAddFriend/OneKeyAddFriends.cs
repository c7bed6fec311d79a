/*
 * Lists players parsed from the "msg" entry of the init parameter and builds one Friend row for
 * each. The player can then add or accept the checked rows. AFUIInit parses the data and starts in
 * add mode, and Show swaps between the add button and the request buttons. Guide points the
 * tutorial at the add button. AddFriendsAndCloseGuide adds the checked players, hides the window
 * and points the guide at the close button. Rows are kept in _friends, which ClearRequests empties
 * together with the grid children.
 */
using System;
using System.Collections.Generic;
using ZalvaNo;
using UnityEngine;

public class OneKeyAddFriends : AFUI
{
	public UIGrid grid;
	public UISprite title;
	public GameObject friendPrefab;
	public GameObject oneKeyAdd;
	public GameObject agree;
	public GameObject clear;
	public GameObject refuse;
	private List<Friend> _friends = new List<Friend>();

	public
	override void AFUIInit(object param)
	{
		InitParam(param);
		ShowAddFriends();
	}

	public
	void Close()
	{
		UIManager.GetInstance().Close("onekeyaddfriendspanel");
	}

	public
	void ShowRequest()
	{
		Show(true);
		title.spriteName = "jiaoyouqingqiu";
	}

	public
	void ShowAddFriends()
	{
		Show(false);
		title.spriteName = "yijianzhengyou";
	}

	private
	void Show(bool isRequest)
	{
		oneKeyAdd.SetActive(!isRequest);
		agree.SetActive(isRequest);
		clear.SetActive(isRequest);
		refuse.SetActive(isRequest);
	}

	public
	void InitParam(object param)
	{
		Dictionary<object, object> dictionary = param as Dictionary<object, object>;

		if (dictionary == null)
		{
			return;
		}

		// The cast throws if the "msg" key is missing or does not hold a string.
		string players = (string)dictionary[((object)"msg")];
		List<friendDetail> fdetails = StringToDetailList(players);
		InitFriends(fdetails);
		Guide();
	}

	public
	void Guide()
	{
		if (GuideTip.Instance != null)
		{
			// Passes this object and the name of AddFriendsAndCloseGuide to the guide, along with
			// the add button as the target.
			GuideTip.Instance.ShowGuide(oneKeyAdd.transform, "kuang", 178, 86, 2, gameObject, "AddFriendsAndCloseGuide", null, String.Empty, 110, 0, true);
		}
	}

	public
	void AddFriendsAndCloseGuide()
	{
		AddSelectFriend();
		gameObject.SetActive(false);
		GuideToClose();
	}

	private
	void GuideToClose()
	{
		GuideTip.Instance.ShowGuide(AfWindowMgr.Instance.GetCloseTransform(), "yuan", 90, 90, 2, AfWindowMgr.Instance.gameObject, "CloseGuide", null, "点击关闭", 99, 0, true);
	}

	private
	List<friendDetail> StringToDetailList(string players)
	{
		List<friendDetail> list = new List<friendDetail>();

		// Entries are separated by ':' and fields by '*'. Entries containing "||" are skipped.
		// Example: "abc*1*101*30" gives name abc, job 101 and level 30.
		foreach (string current in players.Split(new char[]
		                                         {
			':'
			                                         }, StringSplitOptions.RemoveEmptyEntries))
		{
			if (current.Contains("||"))
				continue;

			string[] playerInfo = current.Split(new char[]
			                                    {
				'*'
			                                    }, StringSplitOptions.RemoveEmptyEntries);
			friendDetail item = this.ConstructFriendDetail(playerInfo);
			list.Add(item);
		}

		return list;
	}

	private
	friendDetail ConstructFriendDetail(string[] playerInfo)
	{
		friendDetail result;
		// Field 1 is ignored. An entry with fewer than four fields throws
		// IndexOutOfRangeException.
		result.name = playerInfo[0];
		result.job = playerInfo[2];
		result.level = playerInfo[3];
		return result;
	}

	public
	void AddSelectFriend()
	{
		foreach (Friend current in this._friends)
		{
			// The row's displayed name is used as the player name. The window closes after the
			// loop, even when no row is checked.
			if (current.toggle.value)
			{
				Ranking.AddFriend(current.nameLebel.text);
			}
		}

		this.Close();
	}

	public
	void AgreeRequests()
	{
		foreach (Friend current in this._friends)
		{
			if (current.toggle.value)
			{
				this.AgreeRequest(current.nameLebel.text);
			}
		}

		this.Close();
	}

	private
	void AgreeRequest(string text)
	{
	}

	public
	void InitFriends(List<friendDetail> fdetails)
	{
		this.CreateFriendList(fdetails);
		this.grid.Reposition();
	}

	private
	void CreateFriendList(List<friendDetail> fdetails)
	{
		foreach (friendDetail current in fdetails)
		{
			GameObject gameObject = NewGameObject(this.friendPrefab, this.grid.transform);
			Friend component = gameObject.GetComponent<Friend>();
			this._friends.Add(component);
			component.DataInject(current);
		}
	}

	public static
	GameObject NewGameObject(GameObject prefab, Transform parent)
	{
		// The clone is created at Vector3.one and then reparented, and its scale is reset to one
		// under the grid.
		GameObject gameObject = UnityEngine.Object.Instantiate<GameObject>(prefab, Vector3.one, Quaternion.identity);
		gameObject.transform.parent = parent;
		gameObject.transform.localScale = Vector3.one;
		gameObject.SetActive(true);
		return gameObject;
	}

	public
	void RefuseRequests()
	{
		this.Close();
	}

	public
	void ClearRequests()
	{
		foreach (Transform transform in this.grid.transform)
		{
			// Unity destroys the objects at the end of the frame, but _friends is cleared at once,
			// so later loops skip these rows.
			UnityEngine.Object.Destroy(transform.gameObject);
		}

		this._friends.Clear();
	}
}
