/*
 * A protobuf-net message carrying a repeated list of sTeJieInfo entries under tag 1, which may be
 * empty.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TeJie_SYS_Info
	// Desc		: 全部特戒信息

	[Serializable, ProtoContract(Name = @"Msg_S_C_TeJie_SYS_Info")]
	public partial class Msg_S_C_TeJie_SYS_Info : IExtensible
	{
		/// <summary>
		/// Readonly with a getter only: protobuf-net fills this same list when reading, appending
		/// entries in wire order; an empty list writes nothing and reads back as empty, not null.
		/// </summary>
		private readonly List<sTeJieInfo> _TeJieSYSInfo = new List<sTeJieInfo>();
		[ProtoMember(1, Name = @"TeJieSYSInfo", DataFormat = DataFormat.Default)]
		public List<sTeJieInfo> TeJieSYSInfo
		{
			get { return _TeJieSYSInfo; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
