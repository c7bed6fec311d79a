/*
 * Holds the client-side state of one map entity: identity, looks, position, stats, guild, team and
 * display data. mType is compared with the GHOST_TYPE constants. DDX and DDY return the map
 * position, or -10000 when the entity is hidden. mLevelWithReborn keeps a single Level object in
 * step with mLevel and mRebornLevel.
 */
using System;
using System.Collections.Generic;

namespace InterMsg
{
	/// <summary>
    /// 机带小地图显示ghost类型
    /// 在InterGhost.mType和AIManager也会用到.
    /// </summary>
    /// 
    public class InterGhost
    {
		public const int GHOST_TYPE_NPC = 500;
		public const int GHOST_TYPE_PLAYER = 501;
		public const int GHOST_TYPE_MONSTER = 502;
		public const int GHOST_TYPE_MAP_ITEM = 503;
		public const int GHOST_TYPE_SLAVE = 504;
		public const int GHOST_TYPE_NEUTRAL = 505;
		public const int GHOST_TYPE_PLANT = 507;
		public const int GHOST_TYPE_GHOST_ITEM = 509;
		/// <summary>
		/// Marks the local player; DDX and DDY never hide this type.
		/// </summary>
		public const int GHOST_TYPE_THIS = 999;
			
			public uint mID;
			public int monid;
			
			public int mType;
			public string mName;
            public string TargetName;
			public int mSaveClothItemID;
			public int mSaveWeaponItemID;
			public int mCloth;
			public int mWeapon;
			public int mHair;	//解析出发型
			public int mGhostGender;
			public int mGhostJob;
			public int mVip;
			public int mVipDraw;
			public int mWing;
			public int mMount;
			
			public int mX;
			public int mY;
			public int mDir;
			
			public int mHp;				// 生命值
			public int mMp;				// 魔法值
			public int mNeiGong;		// 内功值
			public int mCritical;		// 暴击
			public int mSuitMark;		// 套装标志
			public int timelevel;		// 吉时镜等级
			public int yuanshenlevel;                  // 所有等级平均值达到了300，开启一转2转专用 远古神石 buff
            public int yuanshenhplevel;                 // 最高血量    装备强化为：生命 效果增加 mMaxHp
            public int yuanshenmaclevel;                // 最小魔抗    装备强化为：魔抗  效果增加 mMAC
            public int yuanshenmacmaxlevel;             // 最大魔抗    装备强化为：魔抗  效果增加 mMAC
            public int yuanshenaclevel;                 // 最小防御    装备强化为：防御  效果增加 mAC
            public int yuanshenacmaxlevel;              // 最大防御    装备强化为：防御  效果增加 mAC
            public int yuanshenpower1level;             //道术    装备强化为： 道术  效果增加 mSC
            public int yuanshenpower2level;             //攻击    装备强化为： (物理-魔法) 增加  效果增加 mDC
			public int mRemainTimeTipEquipt;			//绝版时装剩余时间
			
			public int mAnger;		// 怒气
			public int mAngerMax;	// 怒气最大值
			public int mShenshi;	// 魂力：用于培养神饰
			public int mZhenqi;
			
			// 属性
			public int mMaxHp;
			public int mMaxMp;
			public int mMaxNeiGong;
			public int mMaxAC;
			public int mAC;
			public int mMaxMAC;
			public int mMAC;
			public int mMaxDC;
			public int mDC;
			public int mMaxMC;
			public int mMC;
			public int mMaxSC;
			public int mSC;
			public int mAccuracy;
			public int mDodge;
			public int mCritRate;		// 暴击参数
			public int mLuckyValue;		// 幸运
					
			public string mGuildName = String.Empty;
			public int mGuildTitle;		//行会称谓
			public string mGroupName=string.Empty;
			public string mGroupLeader=string.Empty;
			
			public int GuildDonation = 0;	// 行会贡献
			public int MemberDonation = 0;	// 行会成员当周贡献
			
			public uint mGuildSet;		//权限掩码
			/// <summary>
			/// Keyed by status id, with values expected to be InterStatus. DDX, DDY and
			/// InterCharacter.IsStatus look keys up as boxed int, so an id stored as another
			/// numeric type will not match.
			/// </summary>
			public Dictionary<object, object> mStatus   = new Dictionary<object, object> ();
			public Dictionary<object, object> mInfoItems= new Dictionary<object, object>();
			
			public int mGroupMemberNum=0;
			public int mGroupID;
			public string mNamePre=string.Empty;
			public string mNamePro= string.Empty;
			public string mTeamName=string.Empty;
			public Dictionary<object, object> mModel    = new Dictionary<object, object> ();
			public Dictionary<object, object> mAchAttrib= new Dictionary<object, object>();
			
			public int mNameColor;
			
			public int mNpcGoodPage;
			public List<InterGoods> mNpcGoods;	// npc 物品
			public int mNpcShowFlags;			// npc 掩码
			public int mShowFlags;		// 掩码
			
			public int mMapItemOwner;	// 物品拥有者
			public int mMapItemType;	// 物品类型
			
			public int mPKState;	// PK状态
			public int mPKValue;
			public int mDead;		// 死亡
			public int mLevel;			//等级
			public int mRebornLevel;	//转生等级
			private Level levelWithReborn;
			/// <summary>
			/// Creates the Level on the first read, then refreshes the same instance on each later
			/// read. Callers holding an earlier result therefore see it change.
			/// </summary>
			public Level mLevelWithReborn
			{
				get { if(levelWithReborn == null)
					{
						levelWithReborn = new Level(mLevel, mRebornLevel);
						return levelWithReborn;
					}
					else
					{
						levelWithReborn.SetLevel(mLevel, mRebornLevel);
						return levelWithReborn;
					}
				}
			}
			
			public int mClientDoAction;	// 动作
			public string mAI = string.Empty;
			
			public int mEquipEffect;//装备特效8107
			
			public int mVcoinAccu;		// 累计充值金额 => 坐骑模块 用到
			public InterMount mInfoMounts;
			
			public Dictionary<int, object> mAchList = new Dictionary<int, object>();
			public int mIconAdd;
			
			public string mNpcTalk = String.Empty;
			public long mGameMoney;
			public int mTeamID;
			
			public int mNameHeight = 108;
			
			public Dictionary<int, object> mTitleDic = new Dictionary<int, object>();
			//佩戴的称号
			public short[] mUsedTitles = new short[4];
			public Dictionary<object, object> mTitleAttributeDic=new Dictionary<object, object>();
			
			/// <summary>
			/// Set by DDX and DDY, which then return -10000 until some other code clears it.
			/// </summary>
			public bool mHide = false;	// 是否显示

            //npc 聊天的时间
            public int mNpcTalkTime = 0;

			public int mAllce;		//结盟ID

			public Dictionary<int, EquipGemInfo> mEquipGemInfoDic = new Dictionary<int, EquipGemInfo>();			//keymPosID
			
			public int mGemStone;//宝石栏
			public int mInsignia;//伏魔纹章等级
			
			public int mUpgradeCount;//增幅次数
			public int mZhanShenSpecial;//战神特修
			public bool mSpecialMonster; //是否特定怪
			public bool mIsMars;//是否火星人
			public uint petID;

			public int DDColor() { return mNameColor; }
			public int DDType() { return mType; }
			
        /// <summary>
        /// Scans status ids 0 through 36. If id 16 has dura above 0 and this is not
        /// GHOST_TYPE_THIS, the entity is hidden and -10000 is returned; otherwise mX is returned.
        /// For example, a monster with status 16 at dura 3 gives -10000 from this call onward.
        /// </summary>
        public int DDX()
        {
			if (mHide)
            {
                return -10000;
            }

            // max_flag stays 0, so the test is simply dura > 0.
            int max_flag = 0;
			for(int i=0; i<37; ++i)	//buff
			{
				if(mStatus.ContainsKey(i) == false)
					continue;
				
				InterStatus status = mStatus[i] as InterStatus;
				if( status.dura > max_flag )
				{
					if(i == 16)	// 感知
					{
						if(mType != GHOST_TYPE_THIS )
						{
							// Latching mHide lets later DDX and DDY calls return at once without
							// scanning.
							mHide = true;
							return -10000;
						}
					}
				}
			}
			return mX;
        }
        /// <summary>
        /// Mirrors DDX for the Y coordinate, sharing the same mHide latch.
        /// </summary>
        public int DDY()
        {
			if (mHide)			//buff
			{
				return -10000;
			}

            int max_flag = 0;
			for(int i=0; i<37; ++i)	//buff
			{
				if(mStatus.ContainsKey(i) == false)
					continue;
				
				InterStatus status = mStatus[i] as InterStatus;
				if( status.dura > max_flag )
				{
					if(i == 16)	// 感知
					{
						if( mType != GHOST_TYPE_THIS )
						{
							mHide = true;
							return -10000;
						}
					}
				}
			}
            return mY;
        }
    }
}
