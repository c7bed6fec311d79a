/*
 * A protobuf-net message holding one int, nTask, under tag 1, with any fields this class does not
 * declare kept in the extension object.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_TeJie_Task_Award
	// Desc		: 领取特戒任务奖励

	[Serializable, ProtoContract(Name = @"Msg_C_S_TeJie_Task_Award")]
	public partial class Msg_C_S_TeJie_Task_Award : IExtensible
	{
		private int _nTask;
		/// <summary>
		/// IsRequired makes the serializer write nTask even when it is 0, and TwosComplement sends
		/// it as a plain varint.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nTask", DataFormat = DataFormat.TwosComplement)]
		public int nTask
		{
			get { return _nTask; }
			set { _nTask = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
