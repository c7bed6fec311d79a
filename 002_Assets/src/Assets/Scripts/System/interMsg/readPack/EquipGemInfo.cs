/*
 * Maps gem-slot index to gem id for one item position; GetGem returns 0 for an empty slot.
 */
using System.Collections.Generic;

namespace InterMsg
{
	public class EquipGemInfo
	{
		    public int mPosID;                //物品位置
			public Dictionary<int, int> mHoldItemIds = new Dictionary<int, int>();	//镶有宝石的 key:宝石栏位置 1/2/3/4(对应key id)  value:宝石id
		
			public int GetGem(int index)
			{
				if(mHoldItemIds.ContainsKey(index))
					return mHoldItemIds[index];
				return 0;
			}	
	}
}
