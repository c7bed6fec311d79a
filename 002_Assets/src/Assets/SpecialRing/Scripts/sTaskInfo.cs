/*
 * A protobuf-net message for one task entry: three strings, an int level requirement, and two
 * repeated nested lists, rewards as sAwardInfo and bosses as sBossInfo. Msg_S_C_TeJie_Task_Info
 * carries a list of these and Msg_S_C_TeJie_Task_Up one; RingTaskDetail has matching fields for
 * the panel.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: sTaskInfo
	// Desc		: 特戒任务

	[Serializable, ProtoContract(Name = @"sTaskInfo")]
	public partial class sTaskInfo : IExtensible
	{
		private string _strTaskName;
		[ProtoMember(1, IsRequired = true, Name = @"strTaskName", DataFormat = DataFormat.Default)]
		public string strTaskName
		{
			get { return _strTaskName; }
			set { _strTaskName = value; }
		}

		private string _strDes;
		[ProtoMember(2, IsRequired = true, Name = @"strDes", DataFormat = DataFormat.Default)]
		public string strDes
		{
			get { return _strDes; }
			set { _strDes = value; }
		}

		private int _nNeedLevel;
		[ProtoMember(3, IsRequired = true, Name = @"nNeedLevel", DataFormat = DataFormat.TwosComplement)]
		public int nNeedLevel
		{
			get { return _nNeedLevel; }
			set { _nNeedLevel = value; }
		}

		private string _strButtonState;
		/// <summary>
		/// strButtonState is a string rather than a number, so any text the peer sends passes
		/// through unchanged and must be compared as text.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"strButtonState", DataFormat = DataFormat.Default)]
		public string strButtonState
		{
			get { return _strButtonState; }
			set { _strButtonState = value; }
		}

		/// <summary>
		/// Both lists are readonly and getter-only: protobuf-net appends decoded entries to them,
		/// and an entry with no rewards or bosses decodes to empty lists, not null.
		/// </summary>
		private readonly List<sAwardInfo> _listAward = new List<sAwardInfo>();
		[ProtoMember(5, Name = @"listAward", DataFormat = DataFormat.Default)]
		public List<sAwardInfo> listAward
		{
			get { return _listAward; }
		}

		private readonly List<sBossInfo> _listBossInfo = new List<sBossInfo>();
		[ProtoMember(6, Name = @"listBossInfo", DataFormat = DataFormat.Default)]
		public List<sBossInfo> listBossInfo
		{
			get { return _listBossInfo; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
