/*
 * Protobuf contract for the medal explanation reply, carrying one required string in field 1.
 */
using System;
using ProtoBuf;

namespace Achieve
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_XunZhang_Explain
	// Desc		: 勋章说明

	[Serializable, ProtoContract(Name = @"Msg_S_C_XunZhang_Explain")]
	public partial class Msg_S_C_XunZhang_Explain : IExtensible
	{
		/// <summary>
		/// Starts as an empty string, so an instance that was never read still returns a non-null
		/// strExplain.
		/// </summary>
		private string _strExplain = "";
		[ProtoMember(1, IsRequired = true, Name = @"strExplain", DataFormat = DataFormat.Default)]
		public string strExplain
		{
			get { return _strExplain; }
			set { _strExplain = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
