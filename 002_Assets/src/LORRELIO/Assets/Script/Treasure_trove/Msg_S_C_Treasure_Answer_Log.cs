/*
 * Reply message with two separate lists of the same sTreasureLogInfo type, told apart only by
 * their field numbers.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TreasureMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Treasure_Answer_Log
	// Desc		: 寻宝记录

	[Serializable, ProtoContract(Name = @"Msg_S_C_Treasure_Answer_Log")]
	public partial class Msg_S_C_Treasure_Answer_Log : IExtensible
	{
		/// <summary>
		/// Field 1, with each entry tagged 0x0A; either list may be empty independently of the
		/// other.
		/// </summary>
		private readonly List<sTreasureLogInfo> _selfLogList = new List<sTreasureLogInfo>();
		[ProtoMember(1, Name = @"selfLogList", DataFormat = DataFormat.Default)]
		public List<sTreasureLogInfo> selfLogList
		{
			get { return _selfLogList; }
		}

		/// <summary>
		/// Field 2, with entries tagged 0x12; swapping the numbers of the two lists would put each
		/// list's entries into the other.
		/// </summary>
		private readonly List<sTreasureLogInfo> _serverLogList = new List<sTreasureLogInfo>();
		[ProtoMember(2, Name = @"serverLogList", DataFormat = DataFormat.Default)]
		public List<sTreasureLogInfo> serverLogList
		{
			get { return _serverLogList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
