/*
 * Award claim request with two required integers, a type and a value, sent as fields 1 and 2.
 */
using System;
using ProtoBuf;

namespace WonderfulAct
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Get_Award
	// Desc		: 领取活动奖励

	[Serializable, ProtoContract(Name = @"Msg_C_S_Get_Award")]
	public partial class Msg_C_S_Get_Award : IExtensible
	{
		private int _nType;
		/// <summary>
		/// A type of 3 with a value of 5 encodes as 0x08 0x03 0x10 0x05; both fields are sent even
		/// when they are 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType; }
			set { _nType = value; }
		}

		private int _nValue;
		[ProtoMember(2, IsRequired = true, Name = @"nValue", DataFormat = DataFormat.TwosComplement)]
		public int nValue
		{
			get { return _nValue; }
			set { _nValue = value; }
		}
		/// <summary>
		/// Holds fields not declared here, so decoding and then re-encoding keeps them.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
