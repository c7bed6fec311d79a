/*
 * Request message with one required integer, the type, which protobuf-net serializes as field 1.
 */
using System;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Treasure_Notify_Goods
	// Desc		: 请求积分兑换物品

	[Serializable, ProtoContract(Name = @"Msg_C_S_Treasure_Notify_Goods")]
	public partial class Msg_C_S_Treasure_Notify_Goods : IExtensible
	{
		private int _nType;
		/// <summary>
		/// IsRequired writes the type even when it is 0, so a type of 2 encodes as 0x08 0x02.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
