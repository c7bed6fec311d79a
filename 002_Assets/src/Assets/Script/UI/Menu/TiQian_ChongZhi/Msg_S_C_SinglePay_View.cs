/*
 * Defines the protobuf-net message that describes the single-pay event: its start and end times,
 * and its tiers (sLimitRewardsList), each with a threshold, items and button text.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace SinglePay
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_SinglePay_View
	// Desc		: 单笔充值信息

	[Serializable, ProtoContract(Name = @"Msg_S_C_SinglePay_View")]
	public partial class Msg_S_C_SinglePay_View : IExtensible
	{
		private int _nBeginTime;
		[ProtoMember(1, IsRequired = true, Name = @"nBeginTime", DataFormat = DataFormat.TwosComplement)]
		public int nBeginTime
		{
			get { return _nBeginTime; }
			set { _nBeginTime = value; }
		}

		private int _nEndTime;
		[ProtoMember(2, IsRequired = true, Name = @"nEndTime", DataFormat = DataFormat.TwosComplement)]
		public int nEndTime
		{
			get { return _nEndTime; }
			set { _nEndTime = value; }
		}

		private readonly List<sLimitRewardsList> _listLimit = new List<sLimitRewardsList>();
		/// <summary>
		/// The list is read-only and created with the object, so protobuf-net fills it by adding
		/// decoded entries; when the field is absent, the list is empty, never null.
		/// </summary>
		[ProtoMember(3, Name = @"listLimit", DataFormat = DataFormat.Default)]
		public List<sLimitRewardsList> listLimit
		{
			get { return _listLimit; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
