/*
 * Tracks red-dot notice counts in a tree of nodes keyed by slash-separated paths, and keeps
 * registered GameObjects and listeners in step with them. NoticeSystem maps numeric ids or leaf
 * names to full paths through KeyMap and writes a leaf's status or extra into NoticeTree. It then
 * walks from that path up to its first segment, recomputing each level's total, toggling any
 * object registered for that level and sending an UPDATE_RED_POINT_TIP message with an EventData.
 * A level's total counts only when Global.CheckFunActive reports its function active. Reading a
 * path creates any missing nodes along it.
 */
using UnityEngine;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using ZalvaNo;

public class NoticeTree {
	/// <summary>
	/// Top node with no meaning of its own; every path is resolved from here, so a path's first
	/// segment becomes a direct child of it.
	/// </summary>
	private NoticeNode root;

	public NoticeTree() {
		this.root = new NoticeNode("root");
	}

	public NoticeNode Root {
		get { return root; }
	}

	/// <summary>
	/// Uses create=true, so asking about an unknown path adds empty nodes for it and yields 0 from
	/// them.
	/// </summary>
	public int GetTotalStatus(string keyStr) {
		NoticeNode node = root.GetChild(keyStr, true);
		if (node != null) {
			return node.TotalStatus;
		}
		return 0;
	}

	public int GetExtraStatus(string keyStr) {
		NoticeNode node = root.GetChild(keyStr, true);
		if (node != null) {
			return node.Extra;
		}
		return 0;
	}

	public void SetStatus(int status, string keyStr) {
		SetStatus(root, status, false, keyStr);
	}

	public void SetExtra(int status, string keyStr) {
		SetStatus(root, status, true, keyStr);
	}

	/// <summary>
	/// Resolves or creates the node at the full path and overwrites either its own status or its
	/// extra; a null or empty path does nothing. Writing status on a node that has children does
	/// not change its totals, since those come from the children.
	/// </summary>
	public static void SetStatus(NoticeNode node, int status, bool isExtra, string keyStr) {
		if (!string.IsNullOrEmpty(keyStr)) {
			string[] keys = keyStr.Split('/');
			int keySize = keys.Length;
			NoticeNode child = node.GetChild(keyStr, true);
			if (child != null) {
				if (isExtra) {
					child.SetExtraStatus(status);
				} else {
					child.SetStatus(status);
				}
			}
		}
	}
}

public class NoticeNode {
	public string key;
	/// <summary>
	/// Cache for TotalStatus, recomputed on every read of a node that has children.
	/// </summary>
	protected int m_totalStatus;
	/// <summary>
	/// Own status for a leaf; for a node with children, the Status getter overwrites it with the
	/// children's sum.
	/// </summary>
	protected int m_status;
	/// <summary>
	/// Added on top of the node's total whether or not it has children.
	/// </summary>
	protected int m_extra;
	protected NoticeNode parent;
	private Dictionary<string, NoticeNode> childMap = new Dictionary<string, NoticeNode>();

	public NoticeNode(string key) {
		this.key = key;
	}

	public void SetStatus(int status) {
		m_status = status;
	}

	public void SetExtraStatus(int status) {
		m_extra = status;
	}

	/// <summary>
	/// A child whose key is already present is ignored, so the first node added under a key is
	/// kept.
	/// </summary>
	public void AddChild(NoticeNode n) {
		if (!childMap.ContainsKey(n.key)) {
			childMap.Add(n.key, n);
			n.SetParent(this);
		}
	}

	public void AddChild(string key) {
		if (!childMap.ContainsKey(key)) {
			NoticeNode n = new NoticeNode(key);
			childMap.Add(key, n);
			n.SetParent(this);
		}
	}

	/// <summary>
	/// Resolves one segment per call. For "a/b/c" it resolves "a" here, strips the leading "a/"
	/// with the regex and asks that child for "b/c". With create false, the first missing segment
	/// makes the whole lookup return null; with create true, missing nodes are built and linked to
	/// their parent on the way.
	/// </summary>
	public NoticeNode GetChild(string keyStr, bool create = true) {
		if (!string.IsNullOrEmpty(keyStr)) {
			string[] keys = keyStr.Split('/');
			if (keys.Length > 0) {
				if (keys.Length == 1) {
					if (!childMap.ContainsKey(keyStr)) {
						if (create) {
							NoticeNode child = new NoticeNode(keyStr);
							childMap.Add(keyStr, child);
							child.SetParent(this);
						} else {
							return null;
						}
					}
					return childMap[keyStr];
				} else {
					NoticeNode n = GetChild(keys[0], create);
					if (n != null) {
						return n.GetChild(Regex.Replace(keyStr, @"^[^/]+/", string.Empty), create);
					}
				}
			}
		}
		return null;
	}

	/// <summary>
	/// For a leaf, returns its own status plus its extra. For a node with children, returns the sum
	/// of each child's TotalStatus plus its own extra, ignoring its own status. Example: children
	/// with totals 1 and 2 and an own extra of 1 give 4.
	/// </summary>
	public int TotalStatus {
		get {
			if (childMap.Count > 0) {
				m_totalStatus = 0;
				foreach (NoticeNode child in childMap.Values) {
					m_totalStatus += child.TotalStatus;
				}
				return m_totalStatus + m_extra;
			}
			return m_status + m_extra;
		}
	}

	/// <summary>
	/// Sums leaf statuses without extras, storing each inner node's sum back into its m_status.
	/// </summary>
	public int Status {
		get {
			if (childMap.Count > 0) {
				m_status = 0;
				foreach (NoticeNode child in childMap.Values) {
					m_status += child.Status;
				}
			}
			return m_status;
		}
	}

	public int Extra {
		get { return m_extra; }
	}

	public NoticeNode Parent {
		get { return parent; }
	}

	void SetParent(NoticeNode parent) {
		this.parent = parent;
	}
}

public class NoticeSystem {
	public class Event {
		public const int STATUS_OFF = 0;
		public const int STATUS_ON = 1;
	}

	NoticeTree m_Nt = new NoticeTree();
	KeyMap m_Km = new KeyMap();
    /// <summary>
    /// Maps a path to the one GameObject shown for that level.
    /// </summary>
    private Dictionary<string, GameObject> m_key2obj = new Dictionary<string, GameObject>();

    //PC端红点提示数据
    public Dictionary<string, int> RedPointDatas = new Dictionary<string, int>();
    //非工会红点数据
    public Dictionary<string, int> RedPointDatas1 = new Dictionary<string, int>();

    #region unused
    //通过数字ID来设置红点提示
    [System.Obsolete]
    private string[] RedPointsName = new string[]{ string.Empty,"头像","VIP","背包","神器","神符","神盾","神剑",
                                                     "神珠","转生","轮回","内功","公会","成就1","成就","勋章","邮件","首充豪礼",
                                                     "福利","签到奖励","在线奖励","超值理财","离线奖励","等级礼包","每日任务",
                                                     "七日登录","开服狂欢","每日累充","循环消费","累计消费","特惠礼包","击杀BOSS",
                                                     "等级竞技","翅膀竞技","神剑竞技","神珠竞技","精彩活动","寻宝","皇城战",
                                                     "日常活动","神将","BOSS积分","VIP1","VIP2","VIP3","VIP4","VIP5","VIP6",
														 "VIP7","VIP8","VIP9","VIP10","VIP11","VIP12","角色1","BOSS","首充第一天","首充第二天",
																						 "首充第三天","单笔充值","单笔充值1","七日狂欢",
																						 "申请列表","公会红包","1元礼包","超级投资","尊贵特权","VIP0",
																						 "红包提取","私聊1","私聊2","特戒","累计充值","翅膀","坐骑","VIP13","VIP14","VIP15","VIP16",
																						 "VIP17","VIP18","VIP19","VIP20"
                                                   };
    #endregion

    /// <summary>
    /// Looks up the path by its last segment; unknown names give 0.
    /// </summary>
    public int GetStatusByName(string funName)
    {
        NameKey keyItem = m_Km.Get(funName);
        if (keyItem != null)
        {
            return GetTotalStatus(keyItem.keyStr);
        }
        return 0;
    }

	private int GetTotalStatus(string keyStr) {
		int status;
		int extra;
		return GetTotalStatus(keyStr, out status, out extra);
	}

    /// <summary>
    /// Resolves the node, creating it if needed, so its raw Status and Extra are reported through
    /// the out parameters even when its function is inactive. The returned total is 0 unless
    /// CheckActive passes.
    /// </summary>
    private int GetTotalStatus(string keyStr, out int status, out int extra) {
        NoticeNode n = m_Nt.Root.GetChild(keyStr, true);
        status = n.Status;
        extra = n.Extra;
        if (CheckActive(keyStr)) {
            return m_Nt.GetTotalStatus(keyStr);
        }
        return 0;
    }

    //通过数字ID来设置红点提示
	public void DataHandler(int type, int status) {
		NameKey keyItem = m_Km.Get(type);
		if (keyItem != null) {
			SetStatus(status, keyItem.keyStr, false);
		}
	}

	/// <summary>
	/// Re-broadcasts current values without changing any status. Example: "a/b/c" is reported, then
	/// trimmed by the regex to "a/b", then to "a", which has no slash left, so the loop stops; at
	/// most 10 levels are visited.
	/// </summary>
	public void DataUpdate(string funName) {
		NameKey keyItem = m_Km.Get(funName);
		if (keyItem != null) {
        	Regex r = new Regex(@"/\w+$");
            string keyStr = keyItem.keyStr;
			for (int i = 0; i < 10; i++) {
				int status;
				int status2;
				int totalStatus = GetTotalStatus( keyStr, out status, out status2 );
				UpdateObject( keyStr, totalStatus );
				MsgDispatch.SendMsg((int)LocalMsgType.UPDATE_RED_POINT_TIP, new EventData(keyStr, totalStatus, status, status2));
	            Match match = r.Match(keyStr);
	            if (!string.IsNullOrEmpty(match.Value)) {
	                keyStr = keyStr.Remove(match.Index, keyStr.Length - match.Index);
	            } else {
	                break;
	            }
            }
		}
	}

	/// <summary>
	/// Only the first object registered for a path is stored, but the object passed in is still
	/// switched on or off from the current total.
	/// </summary>
	public void Register(string keyStr, GameObject obj) {
		string[] keys = keyStr.Split('/');
		if (obj != null && !m_key2obj.ContainsKey(keyStr)) {
			m_key2obj.Add(keyStr, obj);
		}
		obj.SetActive(GetTotalStatus(keyStr) > 0);
	}

	public void RegisterByName(string name, GameObject obj) {
		NameKey keyItem = m_Km.Get(name);
		if (keyItem != null) {
			Register(keyItem.keyStr, obj);
		}
	}

	/// <summary>
	/// Only stops future updates; the object keeps whatever active state it last had.
	/// </summary>
	public void Cancel(string keyStr) {
		if (m_key2obj.ContainsKey(keyStr)) {
			m_key2obj.Remove(keyStr);
		}
	}

	public void CancelByName(string name) {
		NameKey keyItem = m_Km.Get(name);
		if (keyItem != null) {
			Cancel(keyItem.keyStr);
		}
	}

    #region private

    //设置功能状态 true：有更新 可用 false: 无更新 不可用
    public void SetStatus(int status, string keyStr, bool isExtra = false) {
		// Writes first, then propagates: ancestors' totals are computed from their children, so
		// the upward walk must follow the write.
		if (isExtra) {
			m_Nt.SetExtra(status, keyStr);
		} else {
			m_Nt.SetStatus(status, keyStr);
		}
		string[] keys = keyStr.Split('/');

        Regex r = new Regex(@"/\w+$");
        string keyStr1 = keyStr;
        // Walks from the full path up to its first segment, at most 10 levels. Each level
        // refreshes its own object and sends its own message.
        for (int i = 0; i < 10; i++) {
            int totalStatus, status2, extra;
            totalStatus = GetTotalStatus(keyStr1, out status2, out extra);
			UpdateObject( keyStr1, totalStatus );
			MsgDispatch.SendMsg((int)LocalMsgType.UPDATE_RED_POINT_TIP, new EventData(keyStr1, totalStatus, status2, extra));
            Match match = r.Match(keyStr1);
            if (!string.IsNullOrEmpty(match.Value)) {
                keyStr1 = keyStr1.Remove( match.Index, keyStr1.Length - match.Index );
            } else {
                break;
            }
        }
    }

	/// <summary>
	/// Does nothing unless an object is registered for this exact path and still exists.
	/// </summary>
	private void UpdateObject( string keyStr, int status ) {
		if( m_key2obj.ContainsKey( keyStr ) && m_key2obj[keyStr] != null ) {
            // Paths whose last segment is that literal show a count on the object's UILabel
            // instead of a plain dot. At 8 or less, the object and its parent are shown and the
            // label reads the number, or a fixed text at 0; above 8, the parent is hidden.
            // Example: 3 shows "3", while 9 hides the parent.
            if (Regex.IsMatch(keyStr, @"(^|/)背包$"))
            {
                if(status <= 8)
                {
					m_key2obj[keyStr].SetActive(true);
                    m_key2obj[keyStr].transform.parent.gameObject.SetActive(true);
                    m_key2obj[keyStr].GetComponent<UILabel>().text = status == 0 ? "满" : status.ToString();
                }
                else
                {
                    m_key2obj[keyStr].transform.parent.gameObject.SetActive(false);
                }
            }
            else
            {
				m_key2obj[keyStr].SetActive(status > 0);
            }         
		}
	}

	/// <summary>
	/// A grouped entry counts as active if any one of its listed functions is active; any other
	/// path checks its own last segment by name.
	/// </summary>
	private bool CheckActive( string keyStr ) {
		string[] keyArray = keyStr.Split( '/' );
		if( keyArray.Length > 0 ) {
			string text = keyArray[keyArray.Length-1];
			switch( text ) {
                case "福利":
                    {
                        string[] funNames = new string[] { "签到奖励", "在线奖励", "超值理财", "离线奖励", "等级礼包", "七日登录" };
                        for (int i = 0; i < funNames.Length; i++)
                        {
                            if (Global.CheckFunActive(funNames[i], false))
                                return true;
                        }
                        return false;
                    }
                case "开服狂欢":
                    {
                        string[] funNames = new string[] { "每日累充", "循环消费", "累计消费", "特惠礼包", "击杀BOSS", "等级竞技", "翅膀竞技", "神剑竞技", "神珠竞技", "单笔充值" };
                        for (int i = 0; i < funNames.Length; i++)
                        {
                            if (Global.CheckFunActive(funNames[i], false))
                                return true;
                        }
                        return false;
                    }
                case "成就1":
                    {

                        return Global.CheckFunActive("成就", false);
                    }
                default:
                    return Global.CheckFunActive(text, false);
			}
		}
		return false;

	}

	/// <summary>
	/// Two-way index from numeric ids and from leaf names to the same path entries. The leaf name
	/// is the path's last segment, so leaf names must be unique across the table.
	/// </summary>
	private class KeyMap {
		private Dictionary<int, NameKey> type2Item = new Dictionary<int, NameKey>();
		private Dictionary<string, NameKey> name2Item = new Dictionary<string, NameKey>();
		public KeyMap() {
			Add(5, "头像/神器/神符");
			Add(6, "头像/神器/神盾");
			Add(7, "头像/神器/神剑");
			Add(8, "头像/神器/神珠");
			Add(9, "头像/角色/转生");
			Add(10, "头像/角色/轮回");
			Add(11, "头像/角色/内功");
			Add(12, "头像/公会/公会");
			Add(62, "头像/公会/申请列表");
			Add(63, "头像/公会/公会红包");
			Add(14, "头像/成就/成就");
			Add(15, "头像/成就/勋章");
			Add(16, "头像/邮件");
			Add(73, "头像/翅膀");
			Add(74, "头像/坐骑");

			Add(17, "首充豪礼");
			Add(19, "福利/签到奖励");
			Add(20, "福利/在线奖励");
			Add(21, "福利/超值理财");
			Add(22, "福利/离线奖励");
			Add(23, "福利/等级礼包");
			Add(25, "福利/七日登录");
			Add(24, "每日必做/每日任务");
			Add(39 ,"每日必做/日常活动");
			Add(27, "开服狂欢/每日累充");
			Add(28, "开服狂欢/循环消费");
			Add(29, "开服狂欢/累计消费");
			Add(30, "开服狂欢/特惠礼包");
			Add(31, "开服狂欢/击杀BOSS");
			Add(32, "开服狂欢/等级竞技");
			Add(33, "开服狂欢/翅膀竞技");
			Add(34, "开服狂欢/神剑竞技");
			Add(35, "开服狂欢/神珠竞技");
			Add(60, "开服狂欢/单笔充值");
            Add(83, "开服狂欢/坐骑竞技");
			Add(36, "精彩活动");
			Add(37, "寻宝");
			Add(38, "皇城战");
			Add(40, "神将");
			Add(67, "VIP/VIP0");
			Add(42, "VIP/VIP1");
			Add(43, "VIP/VIP2");
			Add(44, "VIP/VIP3");
			Add(45, "VIP/VIP4");
			Add(46, "VIP/VIP5");
			Add(47, "VIP/VIP6");
			Add(48, "VIP/VIP7");
			Add(49, "VIP/VIP8");
			Add(50, "VIP/VIP9");
			Add(51, "VIP/VIP10");
			Add(52, "VIP/VIP11");
			Add(53, "VIP/VIP12");
			Add(75, "VIP/VIP13");
			Add(76, "VIP/VIP14");
			Add(77, "VIP/VIP15");
			Add(78, "VIP/VIP16");
			Add(79, "VIP/VIP17");
			Add(80, "VIP/VIP18");
			Add(81, "VIP/VIP19");
			Add(82, "VIP/VIP20");
			Add(55, "BOSS/BOSS积分");
			Add(56, "首充第一天");
			Add(57, "首充第二天");
			Add(58, "首充第三天");
			Add(61, "七日狂欢");
			Add(64, "1元礼包");
			Add(65, "超级投资");
			Add(66, "尊贵特权");
			Add(68, "红包提取");
			Add(69, "私聊1");
			Add(70, "私聊2");
			Add(71, "特戒");
			Add(72, "累计充值");

            Add(10001, "头像/角色/魂石");
            Add(10002, "经验炼制");
		}

		/// <summary>
		/// A repeated id or a repeated leaf name is logged and the entry skipped, leaving the first
		/// mapping in place; ids are checked before names.
		/// </summary>
		private void Add(int type, string keyStr) {
			if (!type2Item.ContainsKey(type)) {
				NameKey keyItem = new NameKey(keyStr);
				if (!name2Item.ContainsKey(keyItem.name)) {
					type2Item.Add(type, keyItem);
					name2Item.Add(keyItem.name, keyItem);
				} else {
					Debug.LogError("name exist! name : " + keyItem.name);
				}
			} else {
				Debug.LogError("type exist! type : " + type);
			}
		}

		public NameKey Get(int type) {
			if (type2Item.ContainsKey(type)) {
				return type2Item[type];
			}
			return null;
		}
		public NameKey Get(string name) {
			if (name2Item.ContainsKey(name)) {
				return name2Item[name];
			}
			return null;
		}
	}
	private class NameKey {
		public string name;
		public string keyStr;

		public NameKey(string keyStr) {
			this.keyStr = keyStr;
			string[] keys = keyStr.Split('/');
			if (keys.Length > 0) {
				name = keys[keys.Length - 1];
			} else {
				name = string.Empty;
			}
		}
	}

    #endregion

    /// <summary>
    /// Payload of UPDATE_RED_POINT_TIP: one level's path, its last segment as name, its
    /// active-gated total, its raw Status and its Extra.
    /// </summary>
    public class EventData
    {
        public string keyStr;
		public string name;
        public int totalStatus; //该节点的总更新状态 0:无可用该节点功能 1:有可用该节点功能
        public int status;  //该节点的子节点更新状态 0:无可用子节点 1:有可用子节点
		public int extraStatus;// 该节点额外的可用数量

        public EventData(string keyStr, int totalStatus, int status, int extraStatus)
        {
            this.keyStr = keyStr;
            this.totalStatus = totalStatus;
            this.status = status;
			this.extraStatus = extraStatus;
			string[] keys = keyStr.Split('/');
			if (keys.Length > 0) {
				name = keys[keys.Length - 1];
			}
        }
    }
}
