/*
 * Defines a protobuf-net entry held in Msg_S_C_QiaoDao_View.listLimit: a required nCount integer,
 * a required strBtn string and a repeated list of FuLiPackageMsg.sItemList as field 3. In this
 * type the declaration order matches the field numbers, 1 to 3.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sLimitAwardsList")]
	public class sLimitAwardsList : global::ProtoBuf.IExtensible
	{
		public sLimitAwardsList()
		{
		}

		private int _nCount;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount; }
			set { _nCount = value; }
		}

		/// <summary>
		/// Starts as null until it is set or read from the stream.
		/// </summary>
		private string _strBtn;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}

		/// <summary>
		/// Created with the entry and get-only, so it is never null. An entry with 2 items writes
		/// two separate field 3 submessages, each starting with 0x1A.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sItemList>
			_listItem = new global::System.Collections.Generic.List<FuLiPackageMsg.sItemList>();

		[global::ProtoBuf.ProtoMember(3, Name = @"listItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sItemList> listItem
		{
			get { return _listItem; }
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
