/*
 * Defines a protobuf-net entry held in Msg_S_C_Fund_View.listLimit, with three required integers,
 * nLevel, nRebornLevel and nNum, as fields 1 to 3 and a required strBtn string as field 4. Unlike
 * sLimitAwardsList and sOnLineAwardsList, it has no nested item list, so each entry is a flat
 * submessage.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sFundAwardsList")]
	public class sFundAwardsList : global::ProtoBuf.IExtensible
	{
		public sFundAwardsList()
		{
		}

		private int _nLevel;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nLevel
		{
			get { return _nLevel; }
			set { _nLevel = value; }
		}

		private int _nRebornLevel;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nRebornLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nRebornLevel
		{
			get { return _nRebornLevel; }
			set { _nRebornLevel = value; }
		}

		private int _nNum;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNum
		{
			get { return _nNum; }
			set { _nNum = value; }
		}

		/// <summary>
		/// strBtn starts as null. As field 4 its key byte is 0x22, followed by the length-prefixed
		/// UTF-8 text.
		/// </summary>
		private string _strBtn;

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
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
