/*
 * Push message holding sTreasureLogInfo entries as its single repeated field.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Add_Server_Log
	// Desc		: 新增全服寻宝记录

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Add_Server_Log")]
	public partial class Msg_S_C_Treasure_Add_Server_Log : IExtensible
	{
		/// <summary>
		/// protobuf-net appends decoded entries to this existing list through the getter; a message
		/// with zero entries encodes to zero bytes.
		/// </summary>
		private readonly List<sTreasureLogInfo> _serverLogInfo = new List<sTreasureLogInfo>();
		[ProtoMember(1, Name = @"serverLogInfo", DataFormat = DataFormat.Default)]
		public List<sTreasureLogInfo> serverLogInfo
		{
			get { return _serverLogInfo; }
		}
		/// <summary>
		/// Keeps fields not declared here across a decode and re-encode.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
