/*
 * Defines a protobuf-net entry held in Msg_C_S_FuLi_Qrhl_View.listDay: a required nId integer, a
 * required strBtn string and a repeated listLimit of sQrhlItemList items as field 3. Here
 * listLimit holds item entries, whereas in the view messages the same name holds award or reward
 * entries.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sQrhlDayList")]
	public class sQrhlDayList : global::ProtoBuf.IExtensible
	{
		public sQrhlDayList()
		{
		}

		private int _nId;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nId
		{
			get { return _nId; }
			set { _nId = value; }
		}

		private string _strBtn;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}

		/// <summary>
		/// Never null and filled in place. Each item is its own length-delimited submessage keyed
		/// 0x1A, and items are appended in order when read.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sQrhlItemList>
			_listLimit = new global::System.Collections.Generic.List<FuLiPackageMsg.sQrhlItemList>();

		[global::ProtoBuf.ProtoMember(3, Name = @"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sQrhlItemList> listLimit
		{
			get { return _listLimit; }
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
