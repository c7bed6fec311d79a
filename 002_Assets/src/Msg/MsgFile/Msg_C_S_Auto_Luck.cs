/*
 * Request message carrying one required integer, the state, as field 1.
 */
using System;
using ProtoBuf;

namespace WonderfulAct
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Auto_Luck
	// Desc		: 自动抽奖

	[Serializable, ProtoContract(Name = @"Msg_C_S_Auto_Luck")]
	public partial class Msg_C_S_Auto_Luck : IExtensible
	{
		private int _nState;
		/// <summary>
		/// Same field number and type as Msg_S_C_Luck_Round_Info.nState; a state of 1 is written as
		/// 0x08 0x01.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nState", DataFormat = DataFormat.TwosComplement)]
		public int nState
		{
			get { return _nState; }
			set { _nState = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
