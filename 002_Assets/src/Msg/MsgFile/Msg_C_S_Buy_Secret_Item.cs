/*
 * Purchase request holding a single required shop id, which protobuf-net serializes as field 1.
 */
using System;
using ProtoBuf;

namespace WonderfulAct
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Buy_Secret_Item
	// Desc		: 购买神秘商店物品

	[Serializable, ProtoContract(Name = @"Msg_C_S_Buy_Secret_Item")]
	public partial class Msg_C_S_Buy_Secret_Item : IExtensible
	{
		private int _nShopId;
		/// <summary>
		/// Plain varint encoding: an id of 150 takes two bytes after the tag, giving 0x08 0x96
		/// 0x01.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nShopId", DataFormat = DataFormat.TwosComplement)]
		public int nShopId
		{
			get { return _nShopId; }
			set { _nShopId = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
