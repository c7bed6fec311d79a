/*
 * Defines a protobuf-net message with a required nCount integer as field 1, a required bState
 * boolean as field 2 and a repeated list of sLimitAwardsList entries as field 3. Each entry
 * carries its own item list.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_QiaoDao_View")]
	public class Msg_S_C_QiaoDao_View : global::ProtoBuf.IExtensible
	{
		public Msg_S_C_QiaoDao_View()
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
		/// A bool under DataFormat.Default is a varint. Because IsRequired keeps the default from
		/// being skipped, false goes out as 0x10 0x00.
		/// </summary>
		private bool _bState;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"bState", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bState
		{
			get { return _bState; }
			set { _bState = value; }
		}

		/// <summary>
		/// Filled in place and never null. Decoded entries are appended to it.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sLimitAwardsList>
			_listLimit = new global::System.Collections.Generic.List<FuLiPackageMsg.sLimitAwardsList>();

		[global::ProtoBuf.ProtoMember(3, Name = @"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sLimitAwardsList> listLimit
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
