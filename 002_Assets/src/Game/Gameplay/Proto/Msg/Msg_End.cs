/*
 * Declares a protobuf-net contract pairing a repeated string field with a required integer. Each
 * string travels as UTF-8 with a length prefix, one tag-1 entry per list element.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;


namespace DefenseCattle
{
	//游戏结束协议（客户端结束）
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_End")]
	public class Msg_S_C_End : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly and never null: decoding appends each incoming string here, and an absent field
		/// leaves the list empty.
		/// </summary>
		private readonly global::System.Collections.Generic.List<string> _strEndInfo = new global::System.Collections.Generic.List<string>();
		[global::ProtoBuf.ProtoMember(1, Name=@"strEndInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<string> strEndInfo
		{
			get { return _strEndInfo; }
		}

		private int _nLeftTime;
		/// <summary>
		/// IsRequired makes nLeftTime be written even when zero, as the bytes 10 00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nLeftTime
		{
			get { return _nLeftTime; }
			set { _nLeftTime = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
