/*
 * Push message of sTreasureLogInfo entries, the same entry type the other treasure log messages
 * use.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Add_Self_Log
	// Desc		: 新增个人寻宝记录

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Add_Self_Log")]
	public partial class Msg_S_C_Treasure_Add_Self_Log : IExtensible
	{
		/// <summary>
		/// Entries arrive as repeated field 1, each one length-prefixed under tag 0x0A; when none
		/// are sent the list is empty rather than null.
		/// </summary>
		private readonly List<sTreasureLogInfo> _selfLogInfo = new List<sTreasureLogInfo>();
		[ProtoMember(1, Name = @"selfLogInfo", DataFormat = DataFormat.Default)]
		public List<sTreasureLogInfo> selfLogInfo
		{
			get { return _selfLogInfo; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
