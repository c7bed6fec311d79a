/*
 * Defines a protobuf-net item entry with three required integers, nId, nNum and bBind, as fields 1
 * to 3, and sLimitAwardsList.listItem holds these. It shares its contract name with
 * FirstPay.sItemList but has no field 4.
 */
using System;
using System.Xml.Serialization;
using ProtoBuf;

namespace FuLiPackageMsg
{
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sItemList")]
	public class sItemList : global::ProtoBuf.IExtensible
	{
		public sItemList()
		{
		}

		private int _nId;

		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nId
		{
			get { return _nId; }
			set { _nId = value; }
		}

		private int _nNum;

		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nNum
		{
			get { return _nNum; }
			set { _nNum = value; }
		}

		/// <summary>
		/// bBind is an int, so values other than 0 and 1 pass through unchanged.
		/// </summary>
		private int _bBind;

		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"bBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int bBind
		{
			get { return _bBind; }
			set { _bBind = value; }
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
