/*
 * Defines a protobuf-net message with one required boolean, bState, as field 1, encoded as a
 * varint 0 or 1, so true is written as 0x08 0x01. Fields in the stream that the contract does not
 * declare are held in the extension object.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace FirstPay
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_FirstPay_Tip")]
	public class Msg_S_C_FirstPay_Tip : global::ProtoBuf.IExtensible
	{
		public Msg_S_C_FirstPay_Tip()
		{
		}

		private bool _bState;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"bState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bState
		{
			get { return _bState; }
			set { _bState = value; }
		}

		#region Implementation of IExtensible

		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}

		#endregion
	}
}
