/*
 * A protobuf-net contract with a single required integer under tag 1.
 */
using System;
using ProtoBuf;

namespace Shop
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Num_Item
	// Desc		: 购买数量

	[Serializable, ProtoContract(Name = @"Msg_S_C_Num_Item")]
	public partial class Msg_S_C_Num_Item : IExtensible
	{
		private int _nCount;
		/// <summary>
		/// TwosComplement is protobuf's plain int32 varint, so 0 is still sent because the field is
		/// required, and a negative count would take ten bytes.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nCount", DataFormat = DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
