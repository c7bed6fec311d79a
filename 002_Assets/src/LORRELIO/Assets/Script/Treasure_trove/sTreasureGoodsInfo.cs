/*
 * Entry type of Msg_S_C_Treasure_Answer_Goods.goodsList, with five required fields (four integers
 * and one string) that protobuf-net decodes by number.
 */
using System;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: sTreasureGoodsInfo
	// Desc		: 积分兑换物品

	[Serializable, ProtoContract(Name = @"sTreasureGoodsInfo")]
	public partial class sTreasureGoodsInfo : IExtensible
	{
		private int _nIndex;
		/// <summary>
		/// Field 1 uses tag 0x08, so an index of 2 is written as 0x08 0x02.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nIndex", DataFormat = DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
		}

		private int _nItemID;
		[ProtoMember(2, IsRequired = true, Name = @"nItemID", DataFormat = DataFormat.TwosComplement)]
		public int nItemID
		{
			get { return _nItemID; }
			set { _nItemID = value; }
		}

		private int _nCostItemID;
		/// <summary>
		/// nItemID and nCostItemID are fields 2 and 3, with tags 0x10 and 0x18, and both are plain
		/// varints.
		/// </summary>
		[ProtoMember(3, IsRequired = true, Name = @"nCostItemID", DataFormat = DataFormat.TwosComplement)]
		public int nCostItemID
		{
			get { return _nCostItemID; }
			set { _nCostItemID = value; }
		}

		private string _nCostItemName;
		/// <summary>
		/// Field 4 is a string, written as tag 0x22, then a varint byte length, then the UTF-8
		/// bytes.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"nCostItemName", DataFormat = DataFormat.Default)]
		public string nCostItemName
		{
			get { return _nCostItemName; }
			set { _nCostItemName = value; }
		}

		private int _nCostScore;
		/// <summary>
		/// Field 5 uses tag 0x28; it is required, so a cost of 0 is still sent.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"nCostScore", DataFormat = DataFormat.TwosComplement)]
		public int nCostScore
		{
			get { return _nCostScore; }
			set { _nCostScore = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
