/*
 * A protobuf-net message pairing an int, nCurTask (tag 1), with a repeated list of sTaskInfo
 * entries (tag 2); nothing here ties nCurTask to a position in that list.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TeJie_Task_Info
	// Desc		: 特戒任务

	[Serializable, ProtoContract(Name = @"Msg_S_C_TeJie_Task_Info")]
	public partial class Msg_S_C_TeJie_Task_Info : IExtensible
	{
		private int _nCurTask;
		[ProtoMember(1, IsRequired = true, Name = @"nCurTask", DataFormat = DataFormat.TwosComplement)]
		public int nCurTask
		{
			get { return _nCurTask; }
			set { _nCurTask = value; }
		}

		/// <summary>
		/// Readonly getter-only list: decoding appends into it, so merging bytes into an instance
		/// already holding tasks adds to the old entries rather than replacing them.
		/// </summary>
		private readonly List<sTaskInfo> _listTask = new List<sTaskInfo>();
		[ProtoMember(2, Name = @"listTask", DataFormat = DataFormat.Default)]
		public List<sTaskInfo> listTask
		{
			get { return _listTask; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
