/*
 * Reply message listing sTreasureGoodsInfo entries as repeated field 1.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Answer_Goods
	// Desc		: 积分兑换物品列表

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Answer_Goods")]
	public partial class Msg_S_C_Treasure_Answer_Goods : IExtensible
	{
		/// <summary>
		/// Each entry is one length-prefixed sTreasureGoodsInfo under tag 0x0A, decoded in order
		/// into this list; with no entries the list stays empty, not null.
		/// </summary>
		private readonly List<sTreasureGoodsInfo> _goodsList = new List<sTreasureGoodsInfo>();
		[ProtoMember(1, Name = @"goodsList", DataFormat = DataFormat.Default)]
		public List<sTreasureGoodsInfo> goodsList
		{
			get { return _goodsList; }
		}
		/// <summary>
		/// Holds fields not declared here, created on demand when protobuf-net asks with
		/// createIfMissing.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
