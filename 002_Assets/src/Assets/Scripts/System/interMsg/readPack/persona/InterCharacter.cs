/*
 * Extends the entity record with the local character's own data: currency, load, reborn and
 * hunting stats, mounts, items, trade, skills, tasks and friends. The constructor seeds the
 * Incr*Point fields. Small helpers query status durations, the mount tables and the mount training
 * list.
 */
using System.Collections.Generic;

namespace InterMsg
{
    public class InterCharacter : InterGhost
    {
		public long mExperience;			// 经验
		public long mExperienceNext;		// 下级经验
		public long mGameMoneyBind;
		public int mVCoin;
		public int mVCoinBind;		// VCoin
		public int mConsignGameMoney;	// 寄卖游戏币
		public int mConsignVcoin;		// 寄卖价值交易币

		public int mMaxBurden;		// 携带总重量
		public int mBurden;			// 当前重量
		public int mMaxLoad;		// 负载上限
		public int mLoad;			// 当前负载
		public int mMaxBrawn;		// 体力上限
		public int mBrawn;			// 当前体力
		/// <summary>
		/// Read by GetMountTrainAttributeInfo; it is a separate field from the base mGhostJob.
		/// </summary>
		public int mJob;				// 职业 1.战  2.魔  3.猎  
		public int mGender;			// 性别 0女性 1男性

		public int mGhostMode;		// 对战模式
		public int mGroupPickMode;	// Team 拾取模式
		/// <summary>
		/// Each member is an untyped dictionary rather than a typed record.
		/// </summary>
		public List<Dictionary<object, object>> mGroupMembers = new List<Dictionary<object, object>>();			// 组队人员 ghostid roleid name rolejob
		public int mAttackMode;		// 攻击模式
		public int mRebornPropsPoint;          //重生属性点
		public int mDCReb;                     //转生物理攻击
		public int mMCReb;                     //转生魔法攻击
		public int mSCReb;                     //转生道术攻击
		public int mACReb;                     //转生物理防御
		public int mMACReb;                    //转生魔法防御
		public int mAccuracyReb;               //转生准确
		public int mDodgeReb;                  //转生敏捷
		public int mHPMAXReb;                  //转生HP
		public int mMPMAXReb;                  //转生MP
		public int mRebornSuccessProb;			//转生成功几率
		public int mGiftRebornTimes; 			//赠送的转生次数
		public int mRemainRebornTimes;			//角色在转生之后剩余的转生次数 
		public int mRebornNeedGameMoney;		//转生需要消耗金币
		public int mRebornNeedVCoin;			//转生需要消耗元宝
		public int mRebornCul;				//每日赠送的转生培养度
		public int mRoundCul;					//完成每日赠送的转生培养度
		public int mRemainAliveTimes;			//角色永恒不死之后剩余天数
		public int mSpecialDead;				//是否被锁怪
		
		public int mHuntLifeDC;                    //狩猎生涯物理攻击
		public int mHuntLifeDCMAX;                 //狩猎生涯物理攻击上限
		public int mHuntLifeMC;                    //狩猎生涯魔法攻击
		public int mHuntLifeMCMAX;                 //狩猎生涯魔法攻击上限
		public int mHuntLifeSC;                    //狩猎生涯道术攻击
		public int mHuntLifeSCMAX;                 //狩猎生涯道术攻击上限
		public int mHuntLifeAC;                    //狩猎生涯物理防御
		public int mHuntLifeACMAX;                 //狩猎生涯物理防御上限
		public int mHuntLifeMAC;                    //狩猎生涯魔法防御
		public int mHuntLifeMACMAX;                //狩猎生涯魔法防御上限
		public int mHuntLifeHP;                    //狩猎生涯HP
		public int mHuntLifeMP;                    //狩猎生涯MP
		public int mHuntLifeAccuracy;              //狩猎生涯准确
		public int mHuntLifeDodge;                 //狩猎生涯敏捷
		public int mHuntLifeLuck;                  //狩猎生涯幸运
		public int mHuntLifeCritRate;                  //狩猎生涯暴率
		public int mHuntLifeAntiMagic;                    //狩猎生涯魔抗

		public int mNeedLevel;                    //玩家当前角色星级开启对应等级要求         
		public int mDownLevel;                    //玩家当前角色星级开启对应等级要求100%概率降级等级 
		public int mAddAttrPoint;                 //50-69级，需要升星，才能获得正常的属性点 

		public int IncrDCPoint;                        //物理攻击100%增加点数
		public int IncrMCPoint;                        //魔法攻击100%增加点数
		public int IncrSCPoint;                        //道术攻击100%增加点数
		public int IncrACPoint;                        //物理防御100%增加点数
		public int IncrMACPoint;                       //魔法防御100%增加点数
		public int IncrAccuracyPoint;                  //准确100%增加点数
		public int IncrDodgePoint;                     //敏捷100%增加点数
		public int IncrHPMAXPoint;                     //HP100%增加点数
		public int IncrMPMAXPoint;                     //MP100%增加点数

		public Dictionary<int, InterMount> mMountDic = new Dictionary<int, InterMount>();
		/// <summary>
		/// Created with the character; an mActivatedMount of 0 means no mount is active.
		/// </summary>
		public MountSystem mMountSystem = new MountSystem();
        public MountShowInfo mMountShowInfo;

		public Dictionary<int, MountShopInfo> mMountShopInfoDic = new Dictionary<int, MountShopInfo>();	// 坐骑商店

		public List<MountTrainAttributeInfo> mMountTrainAttributeInfoList = new List<MountTrainAttributeInfo>();
		
		/// <summary>
		/// Keys are objects, so a lookup must use the same boxed type the key was stored with.
		/// </summary>
		public Dictionary<object, object> mItems = new Dictionary<object, object> ();	// id => InterItem
		/// <summary>
		/// Type 1 is pre-created, so callers can index it without adding it first.
		/// </summary>
		public Dictionary<int, Dictionary<int, InterItem>> mItemsTypeDic = new Dictionary<int, Dictionary<int, InterItem>>()	// type => itemDefID => InterItem
		{
			{ 1, new Dictionary<int, InterItem>()},
		};

		public Dictionary<long, InterItem> mItemsTypeDic_AuctionHouse = new Dictionary<long, InterItem>();	// uId => InterItem
		
		public Dictionary<object, object> mEquipWindows = new Dictionary<object, object>();	// 装备窗口附加属性
		public Dictionary<object, object> mConsignSellItems = new Dictionary<object, object>();	// 寄卖出售物品
		public Dictionary<object, object> mConsignSellItemsInfo = new Dictionary<object, object>();	// 寄卖出售物品
		public Dictionary<object, object> mConsignBuyItems = new Dictionary<object, object>();	// 寄售回购物品
		public Dictionary<object, object> mSkills = new Dictionary<object, object>();			// 技能
		public Dictionary<object, object> mTasks = new Dictionary<object, object>();			// 任务
		
		public Dictionary<object, object> mFriends = new Dictionary<object, object>();		// 好友
		
		public Dictionary<object, object> mThisTradeItems = new Dictionary<object, object>();		// 交易物品自身
		public Dictionary<object, object> mDesTradeItems = new Dictionary<object, object>();		// 交易物品目标
		public int mTradeGameMoney;					// 交易游戏币自身
		public int mTradeVcoin;						// 交易价值交易币自身
		public int mTradeSubmit;						// 提交交易自身
		public string mTradeTarget = string.Empty;		// 交易目标
		public bool mTradeAllow = true;				// 是否允许交易
		public int mTradeDesGameMoney;				// 交易游戏币目标
		public int mTradeDesVcoin;					// 交易价值交易币目标
		public int mTradeDesSubmit;					// 提交交易目标
		public int mTradeDesLevel;					// 交易等级目标
		
		public Dictionary<int, InterGoods> mGuildGoods = new Dictionary<int, InterGoods>();		// 公会商店商品
		
		public int mBagSlotAdd = 0;
		public int mDepotSlotAdd = 0;
		
		public int mLoadtime = 0;			// 登陆时间
        public uint mCreatTime = 0;            //创角时间
        public uint mLevelUpTime = 0;            //当前等级达到的时间  entity,0

        /// <summary>
        /// Sets starting values only; the fields are public and can be overwritten later.
        /// </summary>
        public InterCharacter()
        {
			IncrDCPoint = 17;
			IncrMCPoint = 20;
			IncrSCPoint = 20;
			IncrACPoint = 40;
			IncrMACPoint = 40;
			IncrAccuracyPoint = 400;
			IncrDodgePoint = 1000;
			IncrHPMAXPoint = 10;
			IncrMPMAXPoint = 20;
        }

        /// <summary>
        /// Needs dura above 1, which is stricter than the dura above 0 test in DDX: a status at
        /// dura 1 gives false here. A missing id also gives false.
        /// </summary>
        public bool IsStatus(int id)
        {
            if (mStatus.ContainsKey(id))
            {
                InterStatus status = mStatus[id] as InterStatus;
                if (status.dura > 1)
                    return true;
            }
            return false;
        }
		
		/// <summary>
		/// 得到激活的坐骑
		/// </summary>
		public InterMount GetActivatedMount()
		{
			if (mMountSystem.mActivatedMount == 0)		// 没有设置等等 控件会自动再取
				return null;

			// An active id with no entry in mMountDic also gives null.
			if (!mMountDic.ContainsKey(mMountSystem.mActivatedMount))
				return null;
				
			return mMountDic[mMountSystem.mActivatedMount];  
		}
		
		/// <summary>
		/// 是不是已激活的坐骑
		/// </summary>
		public bool IsMountActivated(int mountDefID)
		{
			// Checks only that the id is in mMountDic, not whether it is the active mount.
			return mMountDic.ContainsKey(mountDefID);      
		}

        /// <summary>
        /// 获取坐骑培养属性表
        /// </summary>
        public MountTrainAttributeInfo GetMountTrainAttributeInfo(int level)
        {
            // Tries an exact job match first, then falls back to entries with job 0. With mJob 2
            // and level 5, an entry (2,5) is returned ahead of (0,5) whatever the list order. With
            // only (0,5) present, that entry is returned; with neither, the result is null.
            int job = mJob;
            foreach (MountTrainAttributeInfo info in mMountTrainAttributeInfoList)
            {
                if (info.mJob == job && info.mLevel == level)
                {
                    return info;
                }
            }
            //除去职业
            foreach (MountTrainAttributeInfo info in mMountTrainAttributeInfoList)
            {
                if (info.mJob == 0 && info.mLevel == level)
                {
                    return info;
                }
            }
           return null;
        }
    };//end InterCharacter
}
