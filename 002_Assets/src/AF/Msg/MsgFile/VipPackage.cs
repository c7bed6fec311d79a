/*
 * Declares three protobuf-net contracts whose properties map onto numbered wire fields.
 * Msg_S_C_Vip_Info carries levels, pay totals, a description, an award list, an award status and
 * two more ints, while Msg_C_S_Give_Award and Msg_C_S_Mult_Exp each carry a single nVipLevel. The
 * classes hold no logic: a serializer reads and fills them through their properties. Each instance
 * keeps any fields it does not declare in its own extension object.
 */
using System;
using System.ComponentModel;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// VipPackageMsg
/// VIP礼包消息协议
/// </summary>
namespace VipPackageMsg
{
	//--------------------------------------------------------------------------

	// Message: Msg_S_C_Vip_Info

	// Desc	:当前VIP等级信息

	[Serializable, ProtoContract(Name=@"Msg_S_C_Vip_Info")]
	public partial class Msg_S_C_Vip_Info : IExtensible
	{
		
		/// <summary>
		/// The ProtoMember number is the wire tag the receiving side decodes by, so renaming the
		/// property is harmless but changing the tag breaks decoding. IsRequired = true makes
		/// protobuf-net write the value even when it is 0.
		/// </summary>
		private int _nMaxLevel;
		[ProtoMember(1, IsRequired = true, Name=@"nMaxLevel", DataFormat = DataFormat.TwosComplement)]
		public int nMaxLevel
		{
			get { return _nMaxLevel; }
			set { _nMaxLevel = value; }
		}

		private int _nNowVipLevel;
		[ProtoMember(2, IsRequired = true, Name=@"nNowVipLevel", DataFormat = DataFormat.TwosComplement)]
		public int nNowVipLevel
		{
			get { return _nNowVipLevel; }
			set { _nNowVipLevel = value; }
		}

		private int _nSumPay;
		[ProtoMember(3, IsRequired = true, Name=@"nSumPay", DataFormat = DataFormat.TwosComplement)]
		public int nSumPay
		{
			get { return _nSumPay; }
			set { _nSumPay = value; }
		}

		private int _nNextNeedPay;
		[ProtoMember(4, IsRequired = true, Name=@"nNextNeedPay", DataFormat = DataFormat.TwosComplement)]
		public int nNextNeedPay
		{
			get { return _nNextNeedPay; }
			set { _nNextNeedPay = value; }
		}

		private string _strDepict;
		[ProtoMember(5, IsRequired = true, Name=@"strDepict", DataFormat = DataFormat.Default)]
		public string strDepict
		{
			get { return _strDepict; }
			set { _strDepict = value; }
		}

		/// <summary>
		/// The list is get-only and readonly, so it is never null; deserialization appends decoded
		/// entries to this same list, and an empty list puts nothing on the wire for tag 6.
		/// </summary>
		private readonly List<sAwardItemInfo> _AwardItemList = new List<sAwardItemInfo>();
		[ProtoMember(6, Name=@"AwardItemList", DataFormat = DataFormat.Default)]
		public List<sAwardItemInfo> AwardItemList
		{
				get { return _AwardItemList; }
		}

		private int _nAwardStatus;
		[ProtoMember(7, IsRequired = true, Name=@"nAwardStatus", DataFormat = DataFormat.TwosComplement)]
		public int nAwardStatus
		{
			get { return _nAwardStatus; }
			set { _nAwardStatus = value; }
		}

		/// <summary>
		/// The nullable backing value tells a missing tag 8 apart from a received 0. The getter
		/// returns 0 in both cases, and any assignment, even of 0, marks the field present.
		/// </summary>
		private int? _nParam1;
		[ProtoMember(8, IsRequired = false, Name=@"nParam1", DataFormat = DataFormat.TwosComplement)]
		public int nParam1
		{
			get { return _nParam1 ?? default(int); }
			set { _nParam1 = value; }
		}
		[XmlIgnore]
		[Browsable(false)]
		public bool nParam1Specified
		{
			get { return _nParam1 != null; }
			set
			{
				bool useValue = value;

				// Acts only when the requested presence differs from the current one. Turning
				// presence on stores the current getter value, which is 0 because the field was
				// null; turning it off resets the field to null.
				if (useValue != (_nParam1 == null))
					_nParam1 = useValue ? nParam1 : default(int?);
			}
		}
		/// <summary>
		/// protobuf-net looks these two up by name to decide whether to write tag 8 and to clear
		/// it, so presence always follows the null check in nParam1Specified.
		/// </summary>
		private bool ShouldSerializenParam1() { return nParam1Specified; }
		private void ResetnParam1() { nParam1Specified = false; }

		private int _nReqVipLevel;
		[ProtoMember(9, IsRequired = true, Name=@"nReqVipLevel", DataFormat = DataFormat.TwosComplement)]
		public int nReqVipLevel
		{
			get { return _nReqVipLevel; }
			set { _nReqVipLevel = value; }
		}
		/// <summary>
		/// Holds fields whose tags this class does not declare; GetExtensionObject creates the
		/// holder lazily, and only when createIfMissing is true, so unknown data read in can be
		/// written back out.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Give_Award
	// Desc		: WM_自动领取VIP礼包发送

	[Serializable, ProtoContract(Name = @"Msg_C_S_Give_Award")]
	public partial class Msg_C_S_Give_Award : IExtensible
	{
		private int _nVipLevel;
		[ProtoMember(1, IsRequired = true, Name = @"nVipLevel", DataFormat = DataFormat.TwosComplement)]
		public int nVipLevel
		{
			get { return _nVipLevel; }
			set { _nVipLevel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	//--------------------------------------------------------------------------

	// Message	: Msg_C_S_Mult_Exp
	// Desc		: 请求VIP多倍经验

	[Serializable, ProtoContract(Name = @"Msg_C_S_Mult_Exp")]
	public partial class Msg_C_S_Mult_Exp : IExtensible
	{
		/// <summary>
		/// This has the same layout as Msg_C_S_Give_Award, so a given level encodes to identical
		/// bytes in both classes and the bytes alone do not show which message was sent.
		/// </summary>
		private int _nVipLevel;
		[ProtoMember(1, IsRequired = true, Name = @"nVipLevel", DataFormat = DataFormat.TwosComplement)]
		public int nVipLevel
		{
			get { return _nVipLevel; }
			set { _nVipLevel = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
