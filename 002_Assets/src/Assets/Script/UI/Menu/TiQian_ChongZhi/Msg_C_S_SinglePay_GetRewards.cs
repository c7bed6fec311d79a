/*
 * Defines the protobuf-net request that claims one single-pay reward tier by its index; the
 * extension object keeps fields that this contract doesn't declare.
 */
using System;
using ProtoBuf;

namespace SinglePay
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_SinglePay_GetRewards
	// Desc		: 领取单笔充值奖励

	[Serializable, ProtoContract(Name = @"Msg_C_S_SinglePay_GetRewards")]
	public partial class Msg_C_S_SinglePay_GetRewards : IExtensible
	{
		private int _nIndex;
		/// <summary>
		/// The field is required, so it is written even when the index is zero.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nIndex", DataFormat = DataFormat.TwosComplement)]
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
