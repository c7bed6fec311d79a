/*
 * A protobuf-net message holding one int, nType, as tag 1, with unknown fields kept in the
 * extension object so they survive a decode.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_TeJie_UpLevel
	// Desc		: 特戒升级

	[Serializable, ProtoContract(Name = @"Msg_C_S_TeJie_UpLevel")]
	public partial class Msg_C_S_TeJie_UpLevel : IExtensible
	{
		private int _nType;
		/// <summary>
		/// Required, so an nType of 0 is still written; a negative value costs ten bytes as a
		/// TwosComplement varint.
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
