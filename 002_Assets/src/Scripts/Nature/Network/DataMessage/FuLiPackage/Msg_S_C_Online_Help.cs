/*
 * Defines a protobuf-net message holding a single required string, strVar, as field 1. It is
 * written as key 0x0A, a varint byte length and then the UTF-8 bytes, so "ab" becomes 0x0A 0x02
 * 0x61 0x62.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Online_Help")]
	public class Msg_S_C_Online_Help : global::ProtoBuf.IExtensible
	{
		public Msg_S_C_Online_Help()
		{
		}

		private string _strVar;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strVar", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strVar
		{
			get { return _strVar; }
			set { _strVar = value; }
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
