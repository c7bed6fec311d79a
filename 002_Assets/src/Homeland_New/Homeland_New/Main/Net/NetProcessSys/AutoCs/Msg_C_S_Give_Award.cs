/*
 * Protobuf contract for the request that claims an achievement reward, carrying one required int
 * id in field 1, encoded as a two's-complement varint.
 */
using System;
using ProtoBuf;

namespace Achieve
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Give_Award
	// Desc		: 领取成就奖励

	[Serializable, ProtoContract(Name = @"Msg_C_S_Give_Award")]
	public partial class Msg_C_S_Give_Award : IExtensible
	{
		private int _nId;
		[ProtoMember(1, IsRequired = true, Name = @"nId", DataFormat = DataFormat.TwosComplement)]
		public int nId
		{
			get { return _nId; }
			set { _nId = value; }
		}
		/// <summary>
		/// protobuf-net keeps fields the contract does not name here, and creates this object only
		/// when asked to.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
