/*
 * Request message carrying two required integers, a type and an index, which protobuf-net writes
 * by field number.
 */
using System;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Treasure_Notify_Exchange
	// Desc		: 积分兑换

	[Serializable, ProtoContract(Name = @"Msg_C_S_Treasure_Notify_Exchange")]
	public partial class Msg_C_S_Treasure_Notify_Exchange : IExtensible
	{
		private int _nType;
		/// <summary>
		/// Written as tag byte 0x08 followed by the varint; IsRequired keeps a type of 0 on the
		/// wire instead of dropping it.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}

		private int _nIndex;
		/// <summary>
		/// Field 2 uses tag byte 0x10; under plain varint encoding a negative index would take ten
		/// bytes.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"nIndex", DataFormat = DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
