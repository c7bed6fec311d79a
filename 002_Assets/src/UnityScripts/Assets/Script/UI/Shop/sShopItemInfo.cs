/*
 * A protobuf-net contract for one entry of the list that Msg_S_C_Shop_Send_Item carries: six
 * required integers tagged 1 to 6, plus an extension slot.
 */
using System;
using ProtoBuf;

namespace Shop
{
	//--------------------------------------------------------------------------

	// Message	: sShopItemInfo
	// Desc		: 商店物品

	[Serializable, ProtoContract(Name = @"sShopItemInfo")]
	public partial class sShopItemInfo : IExtensible
	{
		private int _nID;
		/// <summary>
		/// Tags 1 to 6 must match the peer's schema: renaming a property is harmless, but
		/// renumbering a tag would read values such as the price into the wrong field.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nID", DataFormat = DataFormat.TwosComplement)]
		public int nID
		{
			get { return _nID; }
			set { _nID = value; }
		}

		private int _nItemID;
		[ProtoMember(2, IsRequired = true, Name = @"nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}

		private int _nNum;
		[ProtoMember(3, IsRequired = true, Name = @"nNum", DataFormat = DataFormat.TwosComplement)]
		public int nNum
		{
			get { return _nNum; }
			set { _nNum = value; }
		}

		private int _nPrice;
		[ProtoMember(4, IsRequired = true, Name = @"nPrice", DataFormat = DataFormat.TwosComplement)]
		public int nPrice
		{
			get { return _nPrice; }
			set { _nPrice = value; }
		}

		private int _nCostID;
		[ProtoMember(5, IsRequired = true, Name = @"nCostID", DataFormat = DataFormat.TwosComplement)]
		public int nCostID
		{
			get { return _nCostID; }
			set { _nCostID = value; }
		}

		/// <summary>
		/// This is an int on the wire, not a bool, so any value the server sends, including ones
		/// other than 0 and 1, arrives unchanged.
		/// </summary>
		private int _nIsUse;
		[ProtoMember(6, IsRequired = true, Name = @"nIsUse", DataFormat = DataFormat.TwosComplement)]
		public int nIsUse
		{
			get { return _nIsUse; }
			set { _nIsUse = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
