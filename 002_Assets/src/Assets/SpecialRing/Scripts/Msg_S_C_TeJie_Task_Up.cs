/*
 * A protobuf-net message wrapping one optional sTaskInfo, Task, under tag 1.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TeJie_Task_Up
	// Desc		: 特戒任务更新

	[Serializable, ProtoContract(Name = @"Msg_S_C_TeJie_Task_Up")]
	public partial class Msg_S_C_TeJie_Task_Up : IExtensible
	{
		private sTaskInfo _Task = null;
		/// <summary>
		/// Null by default; when tag 1 is absent from the bytes, Task stays null, so a handler must
		/// check it before reading.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"Task", DataFormat = DataFormat.Default)]
		public sTaskInfo Task
		{
			get { return _Task; }
			set { _Task = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
