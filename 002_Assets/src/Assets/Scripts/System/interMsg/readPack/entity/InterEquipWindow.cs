/*
 * Holds the extra stats of one equipment slot, plus the slot position constants.
 */
namespace InterMsg
{
	public class InterEquipWindow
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
			
			/// <summary>
			/// Equipment slot positions are negative, and paired slots such as rings and gloves
			/// take adjacent values. They are static fields that can be reassigned, not constants.
			/// </summary>
			public static int ITEM_WEAPON_POSITION = -4;
			public static int ITEM_CLOTH_POSITION  = -6;
			public static int ITEM_HAT_POSITION = -8;
			public static int ITEM_RING1_POSITION = -10;
			public static int ITEM_RING2_POSITION = -11;
			public static int ITEM_GLOVE1_POSITION = -12;
			public static int ITEM_GLOVE2_POSITION = -13;
			public static int ITEM_NICKLACE_POSITION = -14;
			public static int ITEM_BELT_POSITION = -18;
			public static int ITEM_BOOT_POSITION = -20;
	}
}
