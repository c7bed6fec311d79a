/*
 * Defines a protobuf-net message with a required nRemainCount integer, a required bFlag string and
 * a repeated list of sFundAwardsList entries. The fields are declared in a different order from
 * their numbers: listLimit is field 3 and bFlag is field 2, and only the numbers matter on the
 * wire.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Fund_View")]
	public class Msg_S_C_Fund_View : global::ProtoBuf.IExtensible
	{
		public Msg_S_C_Fund_View()
		{
		}

		private int _nRemainCount;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nRemainCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nRemainCount
		{
			get { return _nRemainCount; }
			set { _nRemainCount = value; }
		}

		/// <summary>
		/// Never null and filled in place. Each sFundAwardsList is written as a length-delimited
		/// submessage with key 0x1A.
		/// </summary>
		private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sFundAwardsList>
			_listLimit = new global::System.Collections.Generic.List<FuLiPackageMsg.sFundAwardsList>();

		[global::ProtoBuf.ProtoMember(3, Name = @"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<FuLiPackageMsg.sFundAwardsList> listLimit
		{
			get { return _listLimit; }
		}

		/// <summary>
		/// Despite the b prefix this is a string, written length-prefixed as field 2. It starts as
		/// null.
		/// </summary>
		private string _bFlag;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"bFlag", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string bFlag
		{
			get { return _bFlag; }
			set { _bFlag = value; }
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
