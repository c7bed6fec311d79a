/*
 * Defines a protobuf-net contract with five required numeric fields, nVcoin, nExp, nNewLevel,
 * nCount and nLeftTime, numbered 1 to 5 and written as plain varints. The serializer reads and
 * sets the properties directly, and any fields in the stream that the contract does not declare
 * are kept in the extension object so they survive a round trip.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace ExpRef
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Exp_Ref_View")]
	public class Msg_S_C_Exp_Ref_View : global::ProtoBuf.IExtensible
	{
		
		private int _nVcoin;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nVcoin", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nVcoin
		{
			get { return _nVcoin;}
			set { _nVcoin = value;}
		}

		
		private long _nExp;

		/// <summary>
		/// nExp is the only 64-bit field. As a TwosComplement varint under field 2 its key byte is
		/// 0x10, and it can hold values beyond int range.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public long nExp
		{
			get { return _nExp;}
			set { _nExp = value;}
		}

		
		private int _nNewLevel;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNewLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNewLevel
		{
			get { return _nNewLevel;}
			set { _nNewLevel = value;}
		}

		
		private int _nCount;

		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCount
		{
			get { return _nCount;}
			set { _nCount = value;}
		}

		
		private int _nLeftTime;

		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nLeftTime
		{
			get { return _nLeftTime;}
			set { _nLeftTime = value;}
		}

		#region Implementation of IExtensible

		/// <summary>
		/// Starts null and is created by Extensible.GetExtensionObject only when createIfMissing is
		/// true.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;

		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		#endregion
	}
}
