/*
 * A protobuf-net message from the server carrying a ShenQi type and its current experience as two
 * required 32-bit ints under tags 1 and 2. The extension object keeps any fields the contract does
 * not list.
 */
using System;
using ProtoBuf;

namespace ShenQi
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_ShenQi_Exp
	// Desc		: 神器经验

	[Serializable, ProtoContract(Name = @"Msg_S_C_ShenQi_Exp")]
	public partial class Msg_S_C_ShenQi_Exp : IExtensible
	{
		private int _nShenQiType;
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it is 0. TwosComplement writes a
		/// negative value as a ten-byte varint.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nShenQiType", DataFormat = DataFormat.TwosComplement)]
		public int nShenQiType
		{
			get { return _nShenQiType; }
			set { _nShenQiType = value; }
		}

		private int _nNowExp;
		[ProtoMember(2, IsRequired = true, Name = @"nNowExp", DataFormat = DataFormat.TwosComplement)]
		public int nNowExp
		{
			get { return _nNowExp; }
			set { _nNowExp = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
