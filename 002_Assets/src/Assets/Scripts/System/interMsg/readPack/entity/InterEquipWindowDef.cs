namespace InterMsg
{
	/// <summary>
	/// Same stat fields as InterEquipWindow, without the slot position constants.
	/// </summary>
	public class InterEquipWindowDef
	{
			public int mPosition;				//物品位置
			public int mLuck;                  //幸运
			public int mLevel;                 //+等级
			
			public int mAddAC;                 //物理防御
			public int mAddACMax;              //物理防御
			public int mAddMAC;                //魔法防御
			public int mAddMACMax;             //魔法防御
			
			public int mAddDC;                 //物理攻击
			public int mAddDCMax;              //物理攻击
			public int mAddMC;                 //魔法攻击
			public int mAddMCMax;              //魔法攻击
			public int mAddSC;                 //道术攻击
			public int mAddSCMax;              //道术攻击
			
			public int mAddHp;                 //hp
			public int mAddMp;                 //mp
	}
}
