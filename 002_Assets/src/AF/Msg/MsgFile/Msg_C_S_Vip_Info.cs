/*
 * A protobuf-net message with one required field, nVipLevel, under tag 1, written as a plain
 * varint, so a negative level takes ten bytes; the extension object keeps unknown fields read from
 * the stream.
 */
using System;
using ProtoBuf;

namespace VipPackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Vip_Info
	// Desc		: 请求VIP等级信息

	[Serializable, ProtoContract(Name = @"Msg_C_S_Vip_Info")]
	public partial class Msg_C_S_Vip_Info : IExtensible
	{
		private int _nVipLevel;
		[ProtoMember(1, IsRequired = true, Name = @"nVipLevel", DataFormat = DataFormat.TwosComplement)]
		public int nVipLevel
		{
			get { return _nVipLevel; }
			set { _nVipLevel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
