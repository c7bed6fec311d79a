/*
 * Holds the client's player-facing Chinese text as public static string fields on one class,
 * grouped by screen or feature in regions, so other code reads them by name. Most fields are
 * complete messages, but some are fragments meant to be joined around a number or a name. Besides
 * text, the class keeps two lookup tables that start empty and fill on demand. Tooltip colors
 * keyed by role names are filled by InitTipsColor and read through GetTipsColor, and suit
 * descriptions keyed by id are loaded from a Unity resource by ParseSuitDespJson. Both fillers
 * return early once their table has content, so repeated calls are harmless, but readers see empty
 * tables until the filler has run.
 */
using System;
using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
	/// Holds only static members and uses no instance state, so every field is read as
	/// PromptString.cX. The fields are mutable statics, not const or readonly, so any assignment
	/// elsewhere changes the text for every later reader in the process.
	/// </summary>
	public class PromptString
	{
        //系统登出提示
        public static string cChinaLimited = "当前账号未及时填写身份信息,已纳入防沉迷系统,3小时内收益经验正常，3小时后将强制下线休息禁止登陆。";
        //系统登出提示
        public static string cChinaLimiting = "您已进入不健康游戏时间,请您暂离游戏进行适当休息和运动,合理安排您的游戏时间,点击确定退出游戏,10秒后自动断开连接.(下线后5小时内不允许登录,请及时填写身份信息)";
        //游戏退出提示
        public static string cGameExiting = "游戏退出中...";
        //任务窗口
        public static string cTaksPanel = "任务窗口<br>点击任务名称可以获得详细的任务描述<br>点击任务描述中的连接可以帮你自动寻路到相应的NPC或地点";
        //道具清洗成功
        public static string cItemCleanSucc = "装备清洗成功.";
        //道具强化成功
        public static string cItemUpgradeSucc = "装备强化成功.";
        //道具强化失败    
        public static string cItemUpgradeFail = "装备强化失败.";  
        //已达到最大强化次数
        public static string cItemUpgradeFailNoTimes = "此装备已无强化次数,装备强化失败.";
        //金币不足
        public static string cItemUpgradeFailNoGold = "金币不足,装备强化失败.";
        //元宝不足
        public static string cItemUpgradeFailNoVCoin = "元宝不足,装备强化失败.";

        //玄铁合成成功
        public static string cItemMergeSteelSucc = "玄铁合成成功.";
        //玄铁合成失败
        public static string cItemMergeSteelFail = "玄铁合成失败.";

        //炼魄成功
        public static string cItemExchangeUpdSucc = "装备熔合成功.";
        //炼魄失败
        public static string cItemExchangeUpdFail = "装备熔合失败.";

        //神佑成功
        public static string cItemProtectSucc = "装备神佑成功";
        //神佑失败
        public static string cItemProtectFail = "装备神佑失败";

        //申请交易提示
        public static string cTradeInviteMsg = "申请交易，是否同意？（通过关闭快捷栏上方的交易状态可以自动拒绝所有交易申请）";
        //要求组队信息
        public static string cInviteGroupToMemberMsg = "邀请你入队，是否同意？（去掉组队窗口中的允许组队勾选项可以自动拒绝所有组队邀请）";
        //申请加入队伍
        public static string cJoinGroupToLeader = "申请入队，是否同意？（去掉组队窗口中的允许组队勾选项可以自动拒绝所有组队邀请）";

        //获得经验
        public static string cGetExp = "获得经验";
        //失去经验
        public static string cLostExp = "失去经验";
        //获得物品
        public static string cGetItem = "获得";
        //获得金币
        public static string cGetGameMoney = "获得金币";
        //失去金币
        public static string cLostGameMoney = "失去金币";
        //获得元宝
        public static string cGetVcoin = "获得元宝";
        //失去元宝
        public static string cLostVcoin = "失去元宝";
        //获得绑定金币
        public static string cGetGameMoneyBind = "获得绑定金币";
        //失去绑定金币
        public static string cLostGameMoneyBind = "失去绑定金币";
        //获得绑定元宝
        public static string cGetVcoinBind = "获得绑定元宝";
        //失去绑定元宝
        public static string cLostVcoinBind = "失去绑定元宝";

        //聊天系统消息
        public static string cChatSystem = "系统";
        //加载界面文件
        public static string cLoaderGUI = "正在加载界面文件";
        //加载图片文件
        public static string cLoaderImage = "正在加载图片文件";
        //加载动画文件
        public static string cLoaderAnimVDA = "正在加载动画文件";
        //加载动画文件
        public static string cLoaderAnim = "正在加载动画文件";
        //加载资料
        public static string cLoaderRes = "资料";

        //游戏主循环模块 提示用户网络错误   
        public static string cModeGameNetError = "网络错误,点击确定刷新页面,点击取消退出至登录页面";
        //游戏主循环模块 退出中提示用户网络错误   
        public static string cModeGameLogouting = "系统登出中....";
        //游戏主循环模块 提示用户网络安全错误   
        public static string cModeGameSecError = "网络安全错误,点击确定刷新页面,点击取消退出至登录页面";
        //游戏主循环模块 提示用户与服务器断开连接   
        public static string cModeGameGameClose = "与服务器断开连接,点击确定刷新页面,点击取消退出至登录页面";

        //游戏主循环模块 提示用户等级不足 排行榜开放提示
        public static string cModeGameChartLimit1 = "等级超过";
        //游戏主循环模块 提示用户等级不足 排行榜开放提示
        public static string cModeGameChartLimit2 = "级才可以访问排行榜";

        //队长名称
        public static string cModeGameNameTeamLeader = "队长 ";
        //闲杂名称
        public static string cModeGameNameNull = "闲杂人等";
        //仰慕者名称
        public static string cModeGameNameEntering = "仰慕者";
        //会员名称
        public static string cModeGameNameMember = "成员";
        //长老名称
        public static string cModeGameNameAdv = "大臣";
        //会长名称
        public static string cModeGameNameAdmin = "会长";
        //王族会长名称
        public static string cModeGameNameKingGuild = "王族";

        //提示用户游戏正在载入中
        public static string cMSCLoading = "正在努力加载中...请稍等...";
        //提示用户正在退出游戏
        public static string cMSCLogouting = "正在退出游戏...";
        //提示用户正在进入游戏
        public static string cMSCGameEntering = "正在进入游戏中,请稍等...";
        //提示用户正在接入服务器
        public static string cMSCConnecting = "正在接入服务器，请稍等...";
        //提示用户不能再创建更多的角色
        public static string cMSCNoMoreCreate = "您不能创建更多的角色了.";
        //提示用户正在进行登录
        public static string cMSCLogining = "正在登录,请稍等...";
        //提示用户网络错误
        public static string cMSCNetError = "网络错误,请重新登录";
        //提示用户网络安全错误
        public static string cMSCSecError = "网络安全错误,请重新登录";
        //提示网络连接断开
        public static string cMSCDisconnect = "与服务器连接断开";
        //提示角色列表加载中
        public static string cMSCCharListing = "正在加载角色列表,请稍等...";
        //提示用户认证失败
        public static string cMSCAuthFailSystem = "认证失败,系统错误";
        //提示用户认证失败
        public static string cMSCAuthFailSessionIDError = "验证失败,请充官网重新登录";
        //提示用户认证失败
        public static string cMSCAuthFailReqError = "验证失败,请充官网重新登录";
        //提示用户认证失败
        public static string cMSCAuthFailTypeError = "验证失败,请充官网重新登录";
        //提示用户认证失败
        public static string cMSCAuthFailSessionTimeOut = "验证失败,请重新登录";
        //提示用户被纳入防沉迷系统
        public static string cMSCChinaLimit = "您已被纳入防沉迷系统,您的累计离线时间不足5小时,为了保证您正常游戏,请稍后登陆.(10秒后自动跳转至官方网站)";
        //角色页第n
        public static string cMSCDi = "第 ";
        //角色页第n _Di+String(n)+_Yi
        public static string cMSCYe = " 页";
        //角色页在线状态
        public static string cMSCOnlineStatus = "";
        //角色页未满18岁剩余时间
        public static string cMSCRemainTime = "剩余:";
        //角色页天
        public static string cMSCDay = "天";
        //角色页时 hour
        public static string cMSCHour = "小时";
        //角色页分 minite
        public static string cMSCMinite = "分";
        //角色页秒 second
        public static string cMSCSecond = "秒";
        //防沉迷提示语句
        public static string cMSCChinaLimitOuting1 = "您已被纳入防沉迷系统,您的累计离线时间不足5小时,为了保证您正常游戏,请等候";
        //防沉迷提示语句
        public static string cMSCChinaLimitOuting2 = "后登录<br>如果您是成人用户请进去官方网站填写您的身份认证信息";
        //血战界面PKNotify
        public static string cMSCPKNotifyMsg = "本游戏存在PK内容,您是否同意进入?点击确定进入游戏,点击取消选择其他游戏.";
        //角色创建中输入角色名
        public static string cMSCEnterName = "请输入角色名";
        //角色创建中角色名过长
        public static string cMSCTooLong = "角色名过长";
        //角色创建中角色名包含非法字符
        public static string cMSCNameInvalide = "角色名包含非法字符";
        //角色创建中
        public static string cMSCCharCreate = "角色创建中...";
        //角色创建成功
        public static string cMSCCharCreated = "角色创建成功";
        //角色创建失败，系统错误
        public static string cMSCCharCreateFailSystem = "角色创建失败，系统错误";
        //角色创建失败，角色已满
        public static string cMSCCharCreateFailNomore = "角色创建失败，不能创建更多的人物了。";
        //角色创建失败，角色名字重复
        public static string cMSCCharCreateFailDul = "角色创建失败，名称重复";
        //角色创建失败，角色名字含有非法字符
        public static string cMSCCharCreateFailError = "角色创建失败,名称中包含非法字符";

        //拆分数量输入错误
        public static string SplitNumErroe = "输入数字错误";
        //聊天通道 local
        public static string cChatMap = "喊话";
        //聊天通道 horn
        public static string cChatHorn = "喇叭";
        //聊天通道 world
        public static string cChatWorld = "世界";
        //聊天通道 private
        public static string cChatPrivate = "私聊";
        //聊天通道 guild
        public static string cChatGuild = "行会";
        //聊天通道 normal
        public static string cChatNormal = "普通";
        //聊天通道 group
        public static string cChatGroup = "组队";

        //元宝商店
        public static string cVcoinShop = "元宝商店";

        //Tips 重量
        public static string cItemTipWeight = "重量: ";
        //Tips 已绑定
        public static string cItemTipBind = "已绑定";
        //Tips 绑定在使用后
        public static string cItemTipUseBind = "装备后绑定";
        //Tips 出售给商店
        public static string cItemTipShopSell = "卖给商店: ";
        //Tips 绑定金币
        public static string cItemTipBindGM = "绑定金币";
        //Tips 金币
        public static string cItemTipGM = "金币";
        //Tips 元宝
        public static string cItemTipVcoin = "元宝";
        //Tips 绑定元宝
        public static string cItemTipVcoinBind = "绑定元宝";
        //Tips 装备需求等级
        public static string cItemNeedLevel = "[b5894b]需要等级: [-]";
        //品质
        public static string cItemQuality = "[b5894b]品质: [-]";
        //Tips 装备需求元神境界等级
        public static string cItemNeedYuanshenLevel = "[b5894b]需要元神境界等级: [-]";
        //Tips 装备需求转生等级
        public static string cItemNeedRebornLevel = "[b5894b]需要转生等级: [-]";
        //Tips 装备需求职业
        public static string cItemNeedJob = "[b5894b]职业需求: [-]";
        //职业战士简称
        public static string cItemNeedDC = "战士 ";
        //职业法师简称
        public static string cItemNeedMC = "法师 ";
        //职业道士简称
        public static string cItemNeedSC = "道士 ";
        //Tips 装备需求性别
        public static string cItemNeedGender = "[b5894b]需要性别: [-]";
        //Tips 装备需求性别(男)
        public static string cItemNeedGenderMale = "需要性别: 男";
        //Tips 装备需求性别(女)
        public static string cItemNeedGenderFamale = "需要性别: 女";
        //Tips 装备耐久度
        public static string cItemDura = "[b5894b]耐久: [-]";
        //Tips 物品已破损
        public static string cItemBreak = "已破损,请修理";
        //Tips 物品已失效
        public static string cItemInvidation = "物品已过有效时间";

        //Tips药品 恢复生命值
        public static string cItemHPRevo = "恢复生命值: ";
        //Tips药品 恢复魔法值
        public static string cItemMPRevo = "恢复魔法值: ";
        //Tips药品 剩余使用次数
        public static string cItemStellUse = "还可以使用: ";
        //Tips药品 总个数
        public static string cItemCanUse = "共可以使用: ";
        //Tips药品 总个数
        public static string cItemCi = " 次";
        //Tips药品 瞬间恢复生命值
        public static string cItemHPRevoK = "瞬间恢复生命值: ";
        //Tips药品 瞬间恢复魔法值
        public static string cItemMPRevoK = "瞬间恢复魔法值: ";
        //Tips药品 剩余使用次数
        public static string cItemCanGet = "还可以获得: ";

        //Tips 内含物品
        public static string cItemTipContent = "包裹: ";
        //Tips 物品个数
        public static string cItemTipNumber = "数量: ";
        //Tips 降低PK值
        public static string cItemTipDownPK = "降低PK值: ";
        //Tips 持续恢复
        public static string cItemTipRevo = "持续恢复";
        //Tips 持续恢复(HP 秒恢复)
        public static string cItemTipHPRevoPSec = "秒恢复HP: ";
        //Tips 持续恢复(MP 秒恢复)
        public static string cItemTipMPRevoPSec = "秒恢复MP: ";
        //Tips 持续恢复 持续时间
        public static string cItemTipDuraTime = "持续时间: ";
        //Tips 时间单位点
        public static string cItemTipDian = " 点";
        //Tips 时间单位分
        public static string cItemTipFeng = " 分";
        //Tips 提升品级
        public static string cItemTipPingJi = "品级: ";
        //Tips 可提升品级
        public static string cItemTipAddProb = "提升成功率: ";

        //Tips C.Power 战斗指数
        public static string cItemTipPower = "战斗力";
        //Tips C.AC 物理防御
        public static string cItemTipAC = "物理防御";
        //Tips C.MAC 魔法防御
        public static string cItemTipMAC = "魔法防御";
        //Tips C.DC 物理攻击
        public static string cItemTipDC = "物理攻击";
        //Tips C.MC 魔法攻击
        public static string cItemTipMC = "魔法攻击";
        //Tips C.SC 道术攻击
        public static string cItemTipSC = "道术攻击";
        //Tips A.AC1 可激活物防
        public static string cItemTipActivateAC = "物防";
        //Tips A.MAC1 可激活魔防
        public static string cItemTipActivateMAC = "魔防";
        //Tips A.DC1 可激活物攻
        public static string cItemTipActivateDC = "物攻";
        //Tips A.MC1 可激活魔攻
        public static string cItemTipActivateMC = "魔攻";
        //Tips A.SC1 可激活道攻
        public static string cItemTipActivateSC = "道攻";

        //Tips X.Luck_Curse X.Luck 幸运
        public static string cItemTipLuck = "幸运";
        //Tips X.Luck_Curse X.Curse 诅咒
        public static string cItemTipUnluck = "诅咒";
        //Tips X.Dodge 闪避
        public static string cItemTipDodge = "闪避";
        //Tips X.Vampire 吸血
        public static string cItemTipVampire = "吸血百分比";
        //Tips X.VampireTrigger 吸血触发概率
        public static string cItemTipVampireTrigger = "吸血概率";
        //Tips X.Acc 精准
        public static string cItemTipAcc = "精准";
        //Tips X.MDodge 魔法闪避
        public static string cItemTipMDodge = "魔法闪避";
        //Tips X.PosionDodge 中毒闪避
        public static string cItemTipPosionDodge = "中毒闪避";
        //Tips X.HpRecover 生命恢复
        public static string cItemTipHpRecover = "生命恢复";
        //Tips X.MPRecover 魔法恢复
        public static string cItemTipMPRecover = "魔法恢复";
        //Tips X.PosionRecover 中毒恢复
        public static string cItemTipPosionRecover = "中毒恢复";
        //Tips X.MaxHp 最大生命值
        public static string cItemTipMaxHp = "生命上限";
        //Tips X.MaxMp 最大魔法值
        public static string cItemTipMaxMp = "魔法上限";

        /// <summary>
        /// Sits among the tooltip labels but is a complete instruction sentence shown as it is,
        /// unlike the labels around it that expect a value appended after them.
        /// </summary>
        public static string cSplitInfo = "按住Shift点击物品可拆解物品";

        //装备tips——最大物理防御
        public static string cItemTipMaxAC = "最大物理防御";
        //装备tips——最大魔法防御
        public static string cItemTipMaxMAC = "最大魔法防御";
        //装备tips——最大物理攻击
        public static string cItemTipMaxDC = "最大物理攻击";
        //装备tips——最大魔法攻击
        public static string cItemTipMaxMC = "最大魔法攻击";
        //装备tips——最大道术攻击
        public static string cItemTipMaxSC = "最大道术攻击";
        //装备tips——极品属性
        public static string cItemTipAddProp = "极品属性";
        //Tips 强化属性
        public static string cItemTipUpdProp = "强化属性";
		//Tips 自动挂机选项
		public static string cItemTipAutoFight = "自动挂机选项";

		#region Chat tips
		/// <summary>
		/// cChatYouTo and cChatSay are the two ends of one phrase with a name between them; for
		/// example cChatYouTo + "X" + cChatSay gives "你对X说". cChatToYouSay instead follows a name
		/// directly.
		/// </summary>
		public static string cChatYouTo = "你对";
		public static string cChatSay = "说";
		public static string cChatToYouSay = "对你说";  
		/// <summary>
		/// A complete rejection sentence, with no slot for the offending message text.
		/// </summary>
		public static string cChatMsgInvalide = "消息包含欺骗性信息,请修改后发送";
        #endregion
		#region Chinalimit tips
		/// <summary>
		/// Ends with a colon, so the accumulated time is appended after it.
		/// </summary>
		public static string cOnlineTimeMsg = "您的累计在线时间:";
		/// <summary>
		/// This and the next two prompts cover an empty name, a name that is too long and an empty
		/// ID number in the identity form.
		/// </summary>
		public static string cChinaLimitEnterName = "请填写姓名";
		public static string cChinaLimitTooLong = "名称过长";
		public static string cChinaLimitEnterID = "请填写身份证号码";
		/// <summary>
		/// The required length of 18 is written into the sentence itself, so it does not adjust to
		/// whatever length rule is enforced on the input.
		/// </summary>
		public static string cChinaLimitErrorIDlen = "身份证号码长度不正确,请填写18位身份证号码";
		public static string cChinaLimit18Age = "您未满18岁,您将被纳入防沉迷系统.";
		public static string cChinaLimitErrorID = "身份证号码信息错误,请检查重新填写.";
		/// <summary>
		/// cChinaLimitDepotUpgrade1 + cost + cChinaLimitDepotUpgrade2 forms one confirmation; for a
		/// cost of 200 the result reads 升级仓库需要200元宝,是否确认升级?
		/// </summary>
		public static string cChinaLimitDepotUpgrade1 = "升级仓库需要";
		public static string cChinaLimitDepotUpgrade2 = "元宝,是否确认升级?";
		#endregion
		#region ExchangeUpd tips
		/// <summary>
		/// Has the same text as cMergeSteelNotEnouphGM and cUpgradeEquipNotEnouphGM. They are
		/// separate fields, so editing one leaves the others unchanged.
		/// </summary>
		public static string cExchangeUpdNotEnouphGM = "金币不足";
		public static string cExchangeUpdNotEnouphVB = "绑定元宝不足";
		/// <summary>
		/// cExchangeUpdDownMsg1, a percentage, cExchangeUpdDownMsg2, a level count and
		/// cExchangeUpdDownMsg3 join into one warning. With 20 and 2 it reads
		/// 有20%的几率会降低强化品级，最多可能降低2级，是否继续？ followed by the protection hint. The percent sign is
		/// already part of the second piece, so only the digits are inserted.
		/// </summary>
		public static string cExchangeUpdDownMsg1 = "有";
		public static string cExchangeUpdDownMsg2 = "%的几率会降低强化品级，最多可能降低";
		public static string cExchangeUpdDownMsg3 = "级，是否继续？（可以通过放入神符保护不降级）";
		public static string cExchangeUpdNeedHighStone = "请放入更高级的保护神符";
		public static string cExchangeUpdInputEquipFirst = "请先放入装备";
		/// <summary>
		/// cExchangeUpdNeedLeveledEquip and cExchangeUpdNeedUnlevelEquip ask for opposite equipment
		/// states: upgraded and not upgraded.
		/// </summary>
		public static string cExchangeUpdNeedLeveledEquip = "请放入强化过的装备";
		public static string cExchangeUpdNeedSameEquip = "请放入同类装备";
		public static string cExchangeUpdNeedUnlevelEquip = "请放入未经过强化的装备";
		public static string cExchangeUpdPanel = "装备融合窗口";
		#endregion
		#region Friend tips
		/// <summary>
		/// Labels for the three friend-list categories: friends, enemies and blocked players.
		/// </summary>
		public static string cFriendFriend = "好友";
		public static string cFriendEnemy = "仇人";
		public static string cFriendBlock = "黑名单";
		#endregion
		#region Group tips
		/// <summary>
		/// Member state labels for offline, online and dead; the last is a third state beside the
		/// online pair.
		/// </summary>
		public static string cGroupOffline = "离线";
		public static string cGroupOnline = "在线";
		public static string cGroupDead = "死亡";
		public static string cGroupPanel = "组队窗口";
		#endregion
		#region Guild tips
		/// <summary>
		/// These guild rank titles are worded differently from cModeGameNameNull through
		/// cModeGameNameAdmin, which name similar ranks more briefly. The two sets are independent
		/// fields.
		/// </summary>
		public static string cGuildTitleOut = "局外人";
		public static string cGuildTitleEntering = "申请加入中";
		public static string cGuildTitleMember = "行会会员";
		public static string cGuildTitleAdv = "行会长老";
		public static string cGuildTitleAdmin = "行会会长";
		/// <summary>
		/// Begins with a comma and ends with a colon, so it continues a sentence started by other
		/// text, and the typed name follows it.
		/// </summary>
		public static string cGuildEnterGuildName = ",请输入行会名字：";
		public static string cGuildNameProhibitedChar = "行会名包含非法字符";
		public static string cGuildLeaveConfirm = "是否确认要退出行会？";
		/// <summary>
		/// A general not-yet-open notice kept in the guild region, but its wording fits any system.
		/// </summary>
		public static string cSystemOut = "系统暂未开放";
		/// <summary>
		/// cGuildChuanweiConfirm1 + a member name + either cGuildChuanweiConfirm2 or
		/// cGuildChuanweiConfirm3 forms the handover confirmation. The two endings differ only in
		/// the rank the current leader drops to, honorary elder or ordinary member, and both begin
		/// with the question mark.
		/// </summary>
		public static string cGuildChuanweiConfirm1 = "是否传位给";
		public static string cGuildChuanweiConfirm2 = "? 传位后你将变成荣誉长老职位";
		public static string cGuildChuanweiConfirm3 = "? 传位后你将变成行会会员职位";
		public static string cGuildPanel = "行会窗口";
		#endregion
		#region Item Strings
		/// <summary>
		/// Ends with &lt;br&gt;, so the item's own tooltip starts on a new line after it.
		/// </summary>
		public static string cItemTipEquiped = "已装备的道具<br>";
		public static string cItemTipHorn = "选择喇叭聊天通道发送消息即可使用喇叭道具";
		public static string cItemBindConfirm = "使用后将自动绑定,是否确认使用?";
		/// <summary>
		/// Ends with &lt;br&gt;, which puts the quantity entry below the prompt.
		/// </summary>
		public static string cItemSplitConfirm = "请输入物品拆分物品的数量：<br>";
		public static string cItemDestroyConfirm = "物品销毁将永久消失，不可以找回，是否销毁该物品？";
		/// <summary>
		/// A title padded with spaces before the first &lt;br&gt;, followed by usage lines that are
		/// also split by &lt;br&gt;. cShopPanel, cShopVcoinPanel and cShowPanel use the same
		/// layout.
		/// </summary>
		public static string cItemPanel = "包裹窗口                        <br>装备类物品左键双击使用，也可以拖拽至人物属性窗口中使用<br>消耗类物品左键双击使用，也可以拖拽至快捷栏后通过相应的快捷键使用<br>拖拽物品至聊天窗口可以在聊天内容中展示物品<br>按下Ctrl键后鼠标左键点击物品可以在聊天内容中展示物品"; 
		#endregion
		#region ItemExchange
		public static string cItemExchangeCanNotExchange = "该物品不可以兑换";
		public static string cItemExchangePanel = "装备兑换窗口";
		#endregion
		#region ItemProtect
		public static string cItemProtectPanel = "装备神佑窗口";
		#endregion
		#region ItemTalk
		/// <summary>
		/// Has the same text as cPlayerTalkPanel.
		/// </summary>
		public static string cItemTalk = "对话窗口";
		#endregion
		#region MergeSteel
		public static string cMergeSteelNotEnouphGM = "金币不足";
		/// <summary>
		/// cMergeSteelCofirm1 + rate + cMergeSteelCofirm2: for a rate of 30 this gives
		/// 成功率只有30%,如果失败所有玄铁将消失, followed by the rest of the warning. The percent sign belongs to
		/// the second piece.
		/// </summary>
		public static string cMergeSteelCofirm1 = "成功率只有";
		public static string cMergeSteelCofirm2 = "%,如果失败所有玄铁将消失，是否继续？（可以通过放入天工神符提高成功率）";
		public static string cMergeSteelNeedSameLevelSteel = "请放入同品级的玄铁！";
		public static string cMergeSteelPanel = "玄铁合成窗口";
		#endregion
		#region MergeEquip
		public static string cMergeEquipPanel = "装备合成窗口";
		#endregion
        #region MiniMap
        public static string cCurrentFindTarget = "当前寻路目标";
        #endregion
		#region NPC
		public static string cPlayerTalkPanel = "对话窗口";
		#endregion
		#region MainSprite_Relive
		/// <summary>
		/// cReliveNeed1 opens a cost phrase, and cReliveNeedFree is a suffix that follows a level
		/// number.
		/// </summary>
		public static string cReliveNeed1 = "需要";
		public static string cReliveNeedFree = "级前免费";
		#endregion
		#region RerandAdd
		/// <summary>
		/// The two stone prompts ask for opposite grades, high and low.
		/// </summary>
		public static string cRerandAddNeedHighLevelStone = "请放入高级祈灵玉";
		public static string cRerandAddNeedLowLevelStone = "请放入低级祈灵玉";
		public static string cRerandAddNeedEquip = "请先放入装备";
		public static string cRerandAddPanel = "装备祈灵窗口";
		#endregion
		#region Shop(ShopOpenPanel,ShopPanel,ShopAsset)
		/// <summary>
		/// Has no colon or trailing space, unlike most tooltip labels, so it carries no separator
		/// of its own.
		/// </summary>
		public static string cShopPrice = "价格";
		public static string cShopSelectItem = "请先选择商品!";
		/// <summary>
		/// Has the same text as cShopVcoinPanel. They are separate fields, so editing one does not
		/// change the other.
		/// </summary>
		public static string cShopPanel = "商店窗口                        <br>购买方式:<br>    1.双击要购买的物品<br>    2.拖拽物品至包裹窗口中<br>出售方式:<br>    从包裹窗口拖拽物品至商店窗口"; 
		public static string cShopVcoinPanel = "商店窗口                        <br>购买方式:<br>    1.双击要购买的物品<br>    2.拖拽物品至包裹窗口中<br>出售方式:<br>    从包裹窗口拖拽物品至商店窗口";
		#endregion
		#region Shortcut
        public static string cShortcutText = "快捷键：";
		#endregion
		#region Show
		/// <summary>
		/// Uses the same title-then-&lt;br&gt; layout as the item and shop panels and lists the
		/// ways to equip and unequip.
		/// </summary>
		public static string cShowPanel = "人物装备窗口                    <br>使用装备方式:<br>    1.双击物品栏中要使用的装备<br>    2.拖拽装备至相应种类位置<br>卸载装备方式:<br>    1.双击要卸载的装备<br>    2.拖拽装备至物品栏或仓库";
		/// <summary>
		/// These job and gender names lack the trailing space that cItemNeedDC, cItemNeedMC and
		/// cItemNeedSC carry.
		/// </summary>
		public static string cShowJobZhanshi = "战士";
		public static string cShowJobFashi = "法师";
		public static string cShowJobDaoshi = "道士";
		public static string cShowGenderMan = "男";
		public static string cShowGenderFamale = "女";
		/// <summary>
		/// Has the same text as cItemBindConfirm.
		/// </summary>
		public static string cShowUseBindConfirm = "使用后将自动绑定,是否确认使用?";
		public static string cShowRebornClearPropLackAttrPoint = "你没有分配过属性点，不需要清洗属性。";
		public static string cShowRebornLackVcoin = "元宝不足，请充值。";
		public static string cShowRebornLackGameMoney = "金币不足！打怪可以获得金钱的哦亲~~";
		public static string cShowRebornLackLevel = "你的等级不足，加油升级哦亲！~~";
		public static string cShowRebornConfirmPropFailNoChange = "属性未改变!";		
		public static string cShowRebornFailMaxLevelLimit = "你已不能转生到更高等级！";
		#endregion
		#region Skill
		/// <summary>
		/// The passive-skill label includes a note that no shortcut key is needed; the active label
		/// has no such note.
		/// </summary>
		public static string cSkillTypeZhudong = "主动技能";
		public static string cSkillTypeBeidong = "被动技能(无需快捷键)";
		/// <summary>
		/// A level label followed by a number, with cSkillUnit as the level unit after that number.
		/// </summary>
		public static string cSkillCurLevel = "等级:";
		public static string cSkillUnit = "级";
		public static string cSkillUnlearn = "未修炼";
		public static string cSkillCurAttr = "当前等级属性:";
		//熟练度
		public static string cSkillTrainPres = "熟 练 度";
		public static string cSkillNextLevel = "下一级等级属性:";
		public static string cSkillNeedLevel = "下一修炼等级 ";
		public static string cSkillPanel = "技能窗口                        <br>已学习技能彩色显示<br>未学习技能以灰色显示<br>设置快捷键方式:<br>    1.点击技能在弹出框中设置<br>    2.拖拽技能至快捷栏";
		#endregion
		#region SnsChart
		/// <summary>
		/// cChartLevelLimitAlert1 + level + cChartLevelLimitAlert2. The closing piece matches
		/// cModeGameChartLimit2, but the opening differs from cModeGameChartLimit1 in wording: one
		/// says reach, the other says exceed.
		/// </summary>
		public static string cChartLevelLimitAlert1 = "等级达到";
		public static string cChartLevelLimitAlert2 = "级才可以访问排行榜";
		#endregion
		#region Stat
		public static string cStatePanel = "人物属性窗口";
		#endregion
		#region Status
		/// <summary>
		/// Buff and status names. Entries that end in a colon or in 几率 expect a value appended
		/// after them.
		/// </summary>
		public static string cStatusFashenlindun = "魔法盾";
		public static string cStatusYingshen = "群体隐遁术";
		public static string cStatusMoshenpihu = "魔法防御增强";
		public static string cStatusDoushenpihu = "提升魔法防御和物理防御";
		public static string cStatusZhongdu = "群体腐蚀术";
		public static string cStatusZhongduJianshaofangyu = "中毒，防御降低";
		public static string cStatusHuifuHPMP = "生命魔法恢复加速";
		public static string cStatusHuifuHP = "每秒生命恢复";
		public static string cStatusHuifuMP = "每秒魔法恢复";
		/// <summary>
		/// Ends mid-phrase, so the amount gained follows it.
		/// </summary>
		public static string cStatusExpMul = "击败怪物获得";
		public static string cStatusACAdd = "物理防御提升";
		public static string cStatusMACAdd = "魔法防御提升";
		public static string cStatusDCAdd = "物理攻击提升";
		public static string cStatusMCAdd = "魔法攻击提升";
		public static string cStatusSCAdd = "道术攻击提升";
		public static string cStatusMonDropAddProb = "怪物掉极品几率提升";
		public static string cStatusPaoDian = "经验持续增长中~~";
		public static string cStatusWudi = "无敌状态,忽略所有伤害,几率";
		public static string cStatusYingshengBig = "全隐身模式";
		public static string cStatusSiwangwupingbaohu = "死亡时包裹物品不会掉落,几率";
		/// <summary>
		/// cStatusPKDown1 + factor + cStatusPKDown2; with a factor of 2 it reads PK值下降速度提升,提升2倍.
		/// </summary>
		public static string cStatusPKDown1 = "PK值下降速度提升,提升";
		public static string cStatusPKDown2 = "倍";
		//特效buff
		public static string cStatusQiseshendan = "七色神丹";
		public static string cStatusQiseshendanAC = "物理防御提升:";
		public static string cStatusQiseshendanMAC = "魔法防御提升:";
		public static string cStatusQiseshendanDC = "攻击属性提升:";
		public static string cStatusQiseshendanMC = "魔法属性提升:";
		public static string cStatusQiseshendanSC = "道术属性提升:";
		public static string cStatusQiseshendanHPMax = "HP最大值提升:";
		public static string cStatusQiseshendanMPMax = "MP最大值提升:";
		public static string cStatusMabi = "麻痹";
		public static string cStatusYuanshenhuti = "元神护体";
		#endregion
		#region SteelEquip
		public static string cSteelEquipPanel = "装备拆解窗口";
		/// <summary>
		/// A complete confirmation with no slot. It warns that upgrade properties vanish when the
		/// item is dismantled.
		/// </summary>
		public static string cSteelEquipConfirm = "装备拆解获得对应玄铁的同时,装备的强化属性也会消失,是否确认拆解?";
		#endregion
		#region System
		/// <summary>
		/// Three logout progress notices that differ by destination: login, character select, and
		/// character select with a new job.
		/// </summary>
		public static string cSystemLogouting = "正在退出至登录,请稍等...";
		public static string cSystemLogoutToSelect = "正在退出至选择角色,请稍等...";
		public static string cSystemLogoutToSelectNewJob = "正在退出至选择角色,准备选择您的新职业吧!请稍等...";
		#endregion
		#region NPCTalk
		public static string cNPCTalk = "NPC对话窗口";
		#endregion
		#region Target
		/// <summary>
		/// Each of these texts reports a request that has been sent and is waiting for a reply.
		/// </summary>
		public static string cTargetAddFriend = "交易请求已发送,等待对方回复";
		public static string cTargetJoinGroup = "组队申请已发送,等待队长回复";
		public static string cTargetInviteGroup = "组队邀请已发送,等待对方回复";
		#endregion
		#region Umeng
		public static string cNoDownLoad = "请使用微端登陆游戏后领取奖励";
		#endregion
		#region Task Strings
		/// <summary>
		/// Task category labels for main and side tasks.
		/// </summary>
		public static string cTaskMainTask = "主线任务";
		public static string cTaskSecTask = "支线任务";
		#endregion
		#region Trade
		/// <summary>
		/// Input prompts that end with a colon, followed by the amount.
		/// </summary>
		public static string cTradeInputGM = "请输入您要交易的金币数量:";
		public static string cTradeInputVcoin = "请输入您要交易的元宝数量:";
		/// <summary>
		/// Multi-line help joined by &lt;br&gt;, without the title padding that the item and shop
		/// panels use.
		/// </summary>
		public static string cTradePanel = "交易窗口<br>交易对象的物品和金币等信息在上方，你的下方<br>拖拽物品至本窗口进行交易<br>点击放入金币按钮增加交易金币<br>点击放入元宝按钮增加交易元宝<br>为了交易安全，放入交易的物品不可取会，如需取会请重新开启交易<br>对方确认后会显示已确认字样";
		#endregion
		#region UpgradeEquip
		public static string cUpgradeEquipPanel = "装备升级窗口";
		public static string cUpgradeEquipNotEnouphGM = "金币不足";
		/// <summary>
		/// cUpgradeEquipConfirm1 + rate + cUpgradeEquipConfirm2. The first piece is identical to
		/// cMergeSteelCofirm1, and the percent sign sits in the second piece.
		/// </summary>
		public static string cUpgradeEquipConfirm1 = "成功率只有";
		public static string cUpgradeEquipConfirm2 = "%,如果失败除装备外所有材料将消失，是否继续？（可以通过放入天工神符提高成功率）";
		#endregion
		#region WorldMap(MapInfo,WorldMap,WorldState)
		/// <summary>
		/// Loading text with no progress value; cWorldMapLoadPres is the variant that is followed
		/// by a progress figure.
		/// </summary>
		public static string cMapInfoLoading = "地图素材加载中";
		#endregion
		#region CS_Message(cs_auth,cs_myself,cs_social )
		/// <summary>
		/// Authentication failure texts, one per failure kind, and each names its cause. Most of
		/// the cMSCAuthFail fields above share a single sentence instead.
		/// </summary>
		public static string cRecverAuthFailSystem = "认证失败,系统错误";
		public static string cRecverAuthSessionIDError = "认证失败,会话编号错误";
		public static string cRecverAuthReqError = "认证失败,请求信息错误";
		public static string cRecverAuthAuthTypeError = "认证失败,认证类型错误"; 
		public static string cRecverAuthSessionTimeOut = "认证失败,会话过期,请重新登录";
		public static string cRecverEGFailSystem = "系统错误,请重新登录";
		public static string cRecverEGFailAuth = "认证系统错误,请重新登录.";
		public static string cRecverEGFailWaiting = "";
		public static string cRecverEGFailLoad = "您的用户数据加载失败,请联系客服.";
		public static string cRecverEGFailDeny = "您的帐户已被禁止登录.";
		public static string cRecverAutoRelive = "自动复活，请稍等...";
		/// <summary>
		/// The price of 999 per extra rebirth is written into the text. The &lt;br&gt; puts the
		/// question about the count on its own line.
		/// </summary>
		public static string cRebornAddTimes = "增加一次转生次数需要999元宝<br>请输入你要增加的转生次数？";
		/// <summary>
		/// Attack mode names. cRecverAttackModeCur ends with a colon, so a mode name is appended
		/// after it.
		/// </summary>
		public static string cAttackModeAll = "全体";
		public static string cAttackModePeace = "和平";
		public static string cAttackModeGroup = "组队";
		public static string cAttackModeGuild = "行会";
		public static string cAttackModePK = "善恶";
		public static string cAttackModeTeam = "阵营";
		public static string cRecverAttackModeCur = "当前攻击模式为:";
		#endregion
		#region WorldMap(MapInfo,WorldMap,WorldState)
		/// <summary>
		/// cWorldMapLoadPres ends with a space, so a progress value can follow it directly.
		/// </summary>
		public static string cWorldMapLoading = "地图加载中";
		public static string cWorldMapLoadPres = "地图文件加载进度 ";
		#endregion
		#region QuickbarController
		//丢弃提示
		public static string cDropItemConfirm = "是否丢弃物品?";
		//出售提示
		public static string cSellItemConfirm = "是否出售物品?";
		//强化提示
		public static string cUpgradeItemConfirm = "是否强化该物品?";
		/// <summary>
		/// Labels that end with a colon, with the amount following.
		/// </summary>
		public static string cNeedVcion = "需要元宝:";
		public static string cCurProtectValue = "当前神佑值:";
		#endregion
		#region SkillTootipController
		/// <summary>
		/// cSkillTipA through cSkillTipAH and cSkillTipCA hold skill names, and cSkillTipAI through
		/// cSkillTipBP hold description sentences. Nothing in this class maps a name to its
		/// description.
		/// </summary>
		public static string cSkillTipA = "普通攻击";
		public static string cSkillTipB = "基础剑法";
		public static string cSkillTipC = "攻杀剑法";
		public static string cSkillTipD = "刺杀剑法";
		public static string cSkillTipE = "半月斩";
		public static string cSkillTipF = "野蛮冲击";
		public static string cSkillTipG = "烈火斩";
		public static string cSkillTipH = "小火球";
		public static string cSkillTipI = "抗拒之环";
		/// <summary>
		/// Several names end with a hyphen, so any text appended after them follows the hyphen
		/// directly.
		/// </summary>
		public static string cSkillTipJ = "迷幻诱惑-";
		public static string cSkillTipK = "黑狱之火-";
		public static string cSkillTipL = "闪电术";
		public static string cSkillTipM = "瞬间移动";
		public static string cSkillTipN = "火焰飞轮-";
		public static string cSkillTipO = "爆裂烈焰";
		public static string cSkillTipP = "火墙术";
		public static string cSkillTipQ = "疾光闪电";
		public static string cSkillTipR = "地狱雷霆";
		public static string cSkillTipS = "魔法护盾";
		public static string cSkillTipT = "魔神指引-";
		public static string cSkillTipU = "大冰咆哮";
		public static string cSkillTipV = "治疗术";
		public static string cSkillTipW = "道术精通";
		public static string cSkillTipX = "施毒道术";
		public static string cSkillTipY = "灵魂道符";
		public static string cSkillTipZ = "召唤术";
		public static string cSkillTipAA = "单体隐身术";
		public static string cSkillTipAB = "群体隐身术";
		public static string cSkillTipAC = "神圣物防术";
		public static string cSkillTipAD = "幽灵魔防术";
		public static string cSkillTipAE = "心灵启示-";
		public static string cSkillTipAF = "困魔诅咒-";
		public static string cSkillTipAG = "群体治疗术";
		public static string cSkillTipAH = "无极召唤-";
		/// <summary>
		/// Named CA but placed among the names ahead of the descriptions, so the letters in the
		/// field names do not follow the order of the text.
		/// </summary>
		public static string cSkillTipCA = "群体施毒术";
		public static string cSkillTipAI = "根据修炼等级不同，攻击命中率将会得到提高。";
		public static string cSkillTipAJ = "根据修炼等级的不同，攻击命中率和破坏力将会得到提高。";
		public static string cSkillTipAK = "攻击前方一条直线上的敌人，无视相距一格的敌人防御。";
		public static string cSkillTipAL = "";
		public static string cSkillTipAM = "前方180度的敌人，都是此技能喋血的祭品。";
		public static string cSkillTipAN = "";
		public static string cSkillTipAO = "迅速冲锋到目标身边，并造成一次伤害。";
		public static string cSkillTipAP = "";
		public static string cSkillTipAQ = "能够召唤火精灵附在剑上，从而造成额外伤害。";
		public static string cSkillTipAR = "";
		public static string cSkillTipAS = "杀伤力会随着训练等级的提高而提升。";
		public static string cSkillTipAT = "允许英雄将身边的人或者怪兽驱逐开，但没有伤害力。";
		public static string cSkillTipAU = "召唤黑狱火焰依次攻击前方5格目标。";
		public static string cSkillTipAV = "从空中召唤一道雷电攻击怪物。";
		public static string cSkillTipAW = "随机传送的法术，通过传送术返回城镇的可能性，会随着训练等级的提高而提高。";
		public static string cSkillTipAX = "召唤火焰飞轮对目标生物进行攻击。";
		public static string cSkillTipAY = "一种能够产生高热火焰的法术，这种法术的攻击范围可以达到3X3。";
		public static string cSkillTipAZ = "攻击范围是2X2，火墙中受到攻击的生物都将受到平常两到三倍强的伤害。随着训练等级的提高，火墙的燃烧时间也将会延长。";
		public static string cSkillTipBA = "打出一条耀眼强光，使所有波及的物体受伤。";
		public static string cSkillTipBB = "伤害所有围在身边的敌人，单人伤害能力比较低，非常消耗魔法值的技能。";
		public static string cSkillTipBC = "可以产生一个魔法盾来减低物理攻击和魔法攻击对施法者的伤害。";
		public static string cSkillTipBD = "这个法术召唤强力的暴风雪，可以极大的伤害法术区域内的任何生物。";
		public static string cSkillTipBE = "根据修炼等级的不同，可以恢复自己或者他人的HP。";
		public static string cSkillTipBF = "根据修炼等级的不同，可以提高战斗时的命中率。";
		public static string cSkillTipBG = "根据修炼等级的不同，可以延长毒药的有效时间。";
		public static string cSkillTipBH = "和火球术一样的远程法术，通过驱使护身符来攻击敌人。";
		public static string cSkillTipBI = "召唤出的异空间生物成为道士最忠诚的跟随者。";
		public static string cSkillTipBJ = "隐身术使怪物无法察觉英雄的存在。";
		public static string cSkillTipBK = "更加强大的隐身术，能够隐藏3X3范围内的全体玩家。";
		public static string cSkillTipBL = "能够提高魔法防御力。它的有效时间随着训练等级的提高而延长。";
		public static string cSkillTipBM = "能够提高物理防御力，它的有效时间随训练等级的提高。";
		public static string cSkillTipBN = "能够恢复自己和周围所有玩家的体力，治疗效果随等级增长。";
		public static string cSkillTipBO = "召唤烈焰神兽并肩战斗";
		public static string cSkillTipBP = "对3*3范围内的敌人进行毒术攻击，减缓移动速度并造成伤害。";
		/// <summary>
		/// The same unit as cItemTipDian, but without its leading space.
		/// </summary>
		public static string cSkillTipDian = "点";
		#endregion
		
		#region VipGift
		/// <summary>
		/// The required six free slots are written into the text itself.
		/// </summary>
		public static string cItemGifTip = "您背包空格不足6格,请先清理背包再领取";  
		public static string cGiftInputTip = "请输入领奖号码:"; 
		#endregion

		#region GemStone
		//您没有足够的该类型宝石哦
		public static string cNotEnoughGemStone="您没有足够的该类型宝石哦.";
		public static string cAlreadyLevelTenGemStone="该宝石已经是顶级宝石了，无需再合成.";
		public static string cItemIsNotGemStone="换一个吧!该物品不是宝石哦.";
		public static string cItemHasNoGemStone="连宝石都没有就想让给你合成额.";
		public static string cItemHasNoGemStoneToInlay="连宝石木有哎，肿么镶嵌呢?.";
		public static string cItemHasNoEquipmentToInlay="装备呢?这木有装备不能镶嵌的额.";
		public static string cItemInlayIsNoMatchRule="当前宝石和等级和装备中已经嵌入的宝石等级不符合镶嵌规则哦.";
		public static string cItemFusionIsNoMatchRule="选择的宝石不符合合成规则哦.";
		public static string cItemInlay="镶嵌";
		/// <summary>
		/// Ends with a plus sign, so only the number is appended; a value of 5 reads 相应属性点增加:+5.
		/// </summary>
		public static string cItemAddAttribute="相应属性点增加:+";
		public static string cItemOneGemStone="镶嵌一颗宝石.";
		/// <summary>
		/// Carries its own color tag, so it is inserted as text that is already colored.
		/// </summary>
		public static string cItemNullGemStone="[ffff00]未镶嵌[-]";
		public static string cItemCriteRate="暴击率";
		public static string mCritValue="暴击力";
		#endregion

		#region ItemTip
		/// <summary>
		/// Section headers for tooltip blocks. Each is wrapped in a color tag and ends with
		/// &lt;br&gt;; cTipGemInaly ends with two, which leaves a blank line after its heading.
		/// </summary>
		public static string cTipBaseAttribute="[fdf7dd][基础属性][-]<br>";
		public static string cTipActivateAtrribute="[fdf7dd][可激活属性][-]<br>";
		public static string cTipWash="[fdf7dd][洗炼属性][-]<br>";
		public static string cTipGemInaly="[fdf7dd][宝石镶嵌][-]<br><br>";
		public static string cTipEquipMent="[fdf7dd][强化][-]<br>";
		public static string cTipItemDescription="[fdf7dd][物品说明][-]<br>";
		#endregion
		#region Inheritage
		public static string cInheritageNotSame="擦,传承装备和被传承装备不能一样额.";
		#endregion
		#region ItemTipColor
		/// <summary>
		/// Empty until InitTipsColor runs. GetTipsColor reads it and falls back to the key itself
		/// for any missing entry.
		/// </summary>
		public static Dictionary<string, string> cTipsColorList = new Dictionary<string, string>();
		/// <summary>
		/// Standalone color values. cColorValueAdv equals the i_value_add entry, and
		/// cColorStrongAndGem equals i_domain_base and i_value_upgrade. They are separate literals,
		/// so changing one does not update the table.
		/// </summary>
		public static string cColorValueBaseNew="fcebc6";
		public static string cColorValueAdv="d80bd6";
		public static string cColorEquipMentTips="ffcc00";
		public static string cColorStrongAndGem="87ba55";
		/// <summary>
		/// Fills cTipsColorList with the color for each named tooltip role. Assignment through the
		/// indexer overwrites instead of throwing, so a rerun would be harmless, but the guard
		/// skips it anyway.
		/// </summary>
		public static void  InitTipsColor()
		{
			// Only i_name is checked. Once that key exists the whole block is skipped, even if
			// other keys were removed or never set.
			if(cTipsColorList.ContainsKey("i_name") == false)
			{
				// Values are bare hex digits with no brackets, unlike the color tags embedded in
				// the strings above.
				cTipsColorList["i_name"]="fedc33"; 
				cTipsColorList["i_name_upgrade_lv"]="ffffff"; 	
				cTipsColorList["i_weight"]="ffffff"; 	 			
				cTipsColorList["i_flag"]="ccbb77"; 	 		
				cTipsColorList["i_sell_price"]="dc9855"; 	
				cTipsColorList["i_desp"]="ffff00"; 	
				// i_need_ok and i_need_fail form the pair for a requirement that is met and one
				// that is not.
				cTipsColorList["i_need_ok"]="00ff00"; 
				cTipsColorList["i_need_fail"]="ff0000"; 
				cTipsColorList["i_duration"]="ffffff"; //耐久度	
				cTipsColorList["i_domain_base"]="87ba55"; 
				cTipsColorList["i_value_base"]="ffffff"; 		
				cTipsColorList["i_validate"]="ffffff"; // 有效
				cTipsColorList["i_upgrade_star"]="ffff00"; 
				cTipsColorList["i_value_add"]="d80bd6"; 
				cTipsColorList["i_domain_adv"]="ed6655"; 
				cTipsColorList["i_value_jiping"]="3386b9"; 
				cTipsColorList["i_value_upgrade"]="87ba55"; 
				cTipsColorList["i_title_upgrade"]="ccbb77"; 
				cTipsColorList["i_title_jiping"]="ccbb77"; 
				// Success and failure variants come in pairs for title, value and domain, and
				// every failure variant uses the same gray value.
				cTipsColorList["i_title_plus_succ"]="ffff00"; 	
				cTipsColorList["i_title_plus_fail"]="aaaaaa"; 	
				cTipsColorList["i_value_plus_succ"]="ffffff"; 	
				cTipsColorList["i_value_plus_fail"]="aaaaaa"; 	
				cTipsColorList["i_domain_plus_succ"]="ffff00"; 
				cTipsColorList["i_domain_plus_fail"]="aaaaaa"; 
				cTipsColorList["i_invalidate"]="ffffff"; 
				cTipsColorList["i_gray"]="666666"; 
			}
		}
		#endregion
		#region ParseSuitDespJson()
		/// <summary>
		/// A plain holder for one suit entry's name and desp texts, both taken as strings from the
		/// JSON.
		/// </summary>
		public class SuitDesp
		{
			public string name;
			public string desp;
		}
		/// <summary>
		/// Keyed by each JSON entry's id field, not by its position. ParseSuitDespJson fills it
		/// once.
		/// </summary>
		public static Dictionary<int, SuitDesp> mSuitDesp = new Dictionary<int, SuitDesp>();
		
		/// <summary>
		/// Loads the suit description table from the Resources asset PlayEquipment/suit_set_desp
		/// into mSuitDesp.
		/// </summary>
		public static void  ParseSuitDespJson()
		{
			// Any existing entry ends the call, so the asset is parsed only while the table is
			// empty. If the asset yields zero entries, every call loads it again.
			if (mSuitDesp.Count > 0)
			{
				return;
			}
			// Resources.Load returns null when the asset is missing, and the as cast yields null
			// for an asset that is not text. In either case, reading text on the next line throws.
			UnityEngine.TextAsset textAsset = UnityEngine.Resources.Load("PlayEquipment/suit_set_desp", typeof(UnityEngine.TextAsset)) as UnityEngine.TextAsset;
			JsonData jd = JsonMapper.ToObject(textAsset.text);
			string _num;
			SuitDesp suitDesp;
			// The root is read as an object whose keys are the decimal strings 0, 1, 2 and so on,
			// up to Count minus one. For three entries, the keys 0, 1 and 2 are fetched, so the
			// loop expects numbering without gaps.
			for (var i = 0; i < jd.Count; i++)
			{
				_num = i.ToString();
				suitDesp = new SuitDesp();
				JsonData itemData = jd[_num];
				// id must parse as an int; a value that is not numeric makes int.Parse throw.
				int _id = int.Parse(itemData["id"].ToString());
				suitDesp.name = itemData["name"].ToString();
				suitDesp.desp = itemData["desp"].ToString();
				// Dictionary.Add throws on a repeated id. An exception partway through leaves the
				// earlier entries in place, and the early return then keeps that partial table on
				// later calls.
				mSuitDesp.Add(_id,suitDesp);
			}
		}
		#endregion
		/// <summary>
		/// Maps a role key to its color and returns an unknown key unchanged. After InitTipsColor,
		/// GetTipsColor("i_need_fail") gives ff0000, but before it runs the same call gives
		/// i_need_fail. A raw value such as ff0000 passes through as it is.
		/// </summary>
		public static string GetTipsColor(string colorKey)
		{
			string color = colorKey;
			if(cTipsColorList.ContainsKey(colorKey))
			{
				color = cTipsColorList[colorKey];
			}
			return color;
		}
			
		private static string processLan(string lan)
		{
			return null;
		}
	}
}
