/*
 * A protobuf-net contract pairing a required integer (tag 1) with a repeated list of sShopItemInfo
 * entries (tag 2).
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Shop
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Shop_Send_Item
	// Desc		: 商店物品列表

	[Serializable, ProtoContract(Name = @"Msg_S_C_Shop_Send_Item")]
	public partial class Msg_S_C_Shop_Send_Item : IExtensible
	{
		private int _nType;
		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}

		/// <summary>
		/// The list is readonly and has only a getter, so protobuf-net appends decoded entries to
		/// it; it is never null, just empty when no tag-2 entries arrive.
		/// </summary>
		private readonly List<sShopItemInfo> _itemList = new List<sShopItemInfo>();
		[ProtoMember(2, Name = @"itemList", DataFormat = DataFormat.Default)]
		public List<sShopItemInfo> itemList
		{
			get { return _itemList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
