namespace InterMsg
{
	/// <summary>
	/// mRoleID is a long, while InterGhost.mID is a uint.
	/// </summary>
	public class InterChar
	{
		public string mName;
		public long mRoleID;
		public int mLevel;
		public int mJob;				// 职业 1.战  2.魔  3.猎  
		public int mGender;			// 性别 0女性 1男性
		public int mOnline;		// 角色是否在线
			
	}
}
