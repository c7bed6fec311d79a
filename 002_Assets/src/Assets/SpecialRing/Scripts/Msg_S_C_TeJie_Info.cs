/*
 * A protobuf-net message that wraps one sTeJieInfo as an optional nested message under tag 1.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TeJie_Info
	// Desc		: 特戒信息

	[Serializable, ProtoContract(Name = @"Msg_S_C_TeJie_Info")]
	public partial class Msg_S_C_TeJie_Info : IExtensible
	{
		private sTeJieInfo _TeJieInfo = null;
		/// <summary>
		/// Optional and null by default: when tag 1 is absent from the bytes, TeJieInfo stays null,
		/// so a reader must check it before use.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"TeJieInfo", DataFormat = DataFormat.Default)]
		public sTeJieInfo TeJieInfo
		{
			get { return _TeJieInfo; }
			set { _TeJieInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
