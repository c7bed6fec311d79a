/*
 * Message with a single required integer, the remaining count, sent as field 1.
 */
using System;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TongTianTaRemainTimes
	// Desc		: 通天塔副本剩余时间

	[Serializable, ProtoContract(Name = @"Msg_S_C_TongTianTaRemainTimes")]
	public partial class Msg_S_C_TongTianTaRemainTimes : IExtensible
	{
		private int _nRemainTimes;
		/// <summary>
		/// IsRequired keeps a count of 0 on the wire as 0x08 0x00; decoding gives 0 either way,
		/// because the field starts at 0.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nRemainTimes", DataFormat = DataFormat.TwosComplement)]
		public int nRemainTimes
		{
			get { return _nRemainTimes; }
			set { _nRemainTimes = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
