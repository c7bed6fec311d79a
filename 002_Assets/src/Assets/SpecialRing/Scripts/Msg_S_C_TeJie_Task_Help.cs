/*
 * A protobuf-net message with one string, strHelpVar, as tag 1.
 */
using System;
using ProtoBuf;

namespace TeJiePackageMsg
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TeJie_Task_Help
	// Desc		: 特戒任务说明

	[Serializable, ProtoContract(Name = @"Msg_S_C_TeJie_Task_Help")]
	public partial class Msg_S_C_TeJie_Task_Help : IExtensible
	{
		private string _strHelpVar;
		/// <summary>
		/// The backing field starts null; the text goes on the wire as a length-prefixed UTF-8
		/// string, as protobuf encodes every string.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"strHelpVar", DataFormat = DataFormat.Default)]
		public string strHelpVar
		{
			get { return _strHelpVar; }
			set { _strHelpVar = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
