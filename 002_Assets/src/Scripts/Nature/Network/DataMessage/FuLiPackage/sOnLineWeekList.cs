/*
 * Defines a protobuf-net entry held in Msg_S_C_Online_View.listWeek, with a required strBtn string
 * as field 1 and two required integers, nLastWeek and nCurWeek, as fields 2 and 3. It has no
 * nested list, so each entry is a flat submessage.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sOnLineWeekList")]
	public class sOnLineWeekList : global::ProtoBuf.IExtensible
	{
		public sOnLineWeekList()
		{
		}

		/// <summary>
		/// Starts as null. As field 1 with wire type 2, its key byte is 0x0A.
		/// </summary>
		private string _strBtn;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}

		private int _nLastWeek;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nLastWeek", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nLastWeek
		{
			get { return _nLastWeek; }
			set { _nLastWeek = value; }
		}

		/// <summary>
		/// Field 3 with the varint wire type gives key 0x18, so nCurWeek = 5 is written as 0x18
		/// 0x05.
		/// </summary>
		private int _nCurWeek;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nCurWeek", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurWeek
		{
			get { return _nCurWeek; }
			set { _nCurWeek = value; }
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
