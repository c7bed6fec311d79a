/*
 * Round state message with seven required fields (three integers, then four strings) followed by
 * two repeated lists, all decoded by protobuf-net by field number.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace WonderfulAct
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Luck_Round_Info
	// Desc		: 幸运转盘

	[Serializable, ProtoContract(Name = @"Msg_S_C_Luck_Round_Info")]
	public partial class Msg_S_C_Luck_Round_Info : IExtensible
	{
		private int _nState;
		/// <summary>
		/// nState shares field 1 and the int type with Msg_C_S_Auto_Luck.nState; IsRequired means a
		/// state of 0 is still written.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nState", DataFormat = DataFormat.TwosComplement)]
		public int nState
		{
			get { return _nState; }
			set { _nState = value; }
		}

		private int _nLeftTime;
		/// <summary>
		/// Field 2 uses tag 0x10 and plain varint encoding, so small values stay short; for
		/// example, 300 encodes as 0xAC 0x02.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"nLeftTime", DataFormat = DataFormat.TwosComplement)]
		public int nLeftTime
		{
			get { return _nLeftTime; }
			set { _nLeftTime = value; }
		}

		private int _nCanGetState;
		[ProtoMember(3, IsRequired = true, Name = @"nCanGetState", DataFormat = DataFormat.TwosComplement)]
		public int nCanGetState
		{
			get { return _nCanGetState; }
			set { _nCanGetState = value; }
		}

		private string _strActDesc;
		/// <summary>
		/// Strings are length-prefixed UTF-8, and field 4 starts with tag 0x22.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"strActDesc", DataFormat = DataFormat.Default)]
		public string strActDesc
		{
			get { return _strActDesc; }
			set { _strActDesc = value; }
		}

		private string _strAcrDesc2;
		/// <summary>
		/// The name is kept as spelled; field numbers, not names, decide decoding, so renaming the
		/// property does not change the wire format.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"strAcrDesc2", DataFormat = DataFormat.Default)]
		public string strAcrDesc2
		{
			get { return _strAcrDesc2; }
			set { _strAcrDesc2 = value; }
		}

		private string _strButton;
		[ProtoMember(6, IsRequired = true, Name = @"strButton", DataFormat = DataFormat.Default)]
		public string strButton
		{
			get { return _strButton; }
			set { _strButton = value; }
		}

		private string _strItemDesc;
		[ProtoMember(7, IsRequired = true, Name = @"strItemDesc", DataFormat = DataFormat.Default)]
		public string strItemDesc
		{
			get { return _strItemDesc; }
			set { _strItemDesc = value; }
		}

		/// <summary>
		/// Each sLuckInfo is one length-prefixed entry under tag 0x42; when none are sent the list
		/// stays empty, never null.
		/// </summary>
		private readonly List<sLuckInfo> _lucklist = new List<sLuckInfo>();
		[ProtoMember(8, Name = @"lucklist", DataFormat = DataFormat.Default)]
		public List<sLuckInfo> lucklist
		{
			get { return _lucklist; }
		}

		/// <summary>
		/// Field 9 has the same entry type as Msg_S_C_Add_Server_Log.awardlist, so records from
		/// either message fit one List&lt;sAwardRecord&gt;.
		/// </summary>
		private readonly List<sAwardRecord> _awardlist = new List<sAwardRecord>();
		[ProtoMember(9, Name = @"awardlist", DataFormat = DataFormat.Default)]
		public List<sAwardRecord> awardlist
		{
			get { return _awardlist; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
