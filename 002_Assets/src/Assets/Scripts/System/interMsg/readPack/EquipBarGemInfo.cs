namespace InterMsg
{
	/// <summary>
	/// Describes one equip position's four gem slots. Each numbered level field pairs with the type
	/// field of the same number.
	/// </summary>
	public class EquipBarGemInfo
	{
		public int mPosID;         //宝石栏物品位置
		public int mJobType;      //可用宝石职业类型
		public int mOpenLevel;     //开启等级
		public int mHoldLevel1;    //宝石栏格子1等级
		public int mHoldLevel2;    //宝石栏格子2等级
		public int mHoldLevel3;    //宝石栏格子3等级
		public int mHoldLevel4;    //宝石栏格子4等级
		public int mHoldType1;    //宝石栏格子1类型
		public int mHoldType2;    //宝石栏格子2类型
		public int mHoldType3;    //宝石栏格子3类型
		public int mHoldType4;    //宝石栏格子4类型
	}
}
