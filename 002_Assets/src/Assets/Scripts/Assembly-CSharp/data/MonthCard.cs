/*
 * Defines two protobuf-net contracts: a request holding a single index, and a record of four
 * required ints and one string. The record is not wrapped in any message in this file, so it
 * reaches the wire only when another contract nests it or it is serialized directly.
 */
using System;
using ProtoBuf;

namespace MonthCard
{
	[ProtoContract(Name="Msg_C_S_MonthCard_GetRewards")]
	[Serializable]
	public class Msg_C_S_MonthCard_GetRewards : IExtensible
	{
		private int _nIndex;
		private IExtension extensionObject;
		
		[ProtoMember(1, IsRequired=true, Name="nIndex", DataFormat = DataFormat.TwosComplement)]
		public int nIndex
		{
			get { return _nIndex; }
			set { _nIndex = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public Msg_C_S_MonthCard_GetRewards()
		{
		}

	}

	[ProtoContract(Name="sLimitRewardsList")]
	[Serializable]
	public class sLimitRewardsList : IExtensible
	{
		private int _nPayNum;
		private int _nReturnNum;
		private int _nRewards;
		private string _strBtn;
		private int _nRemainTime;
		private IExtension extensionObject;
		
		/// <summary>
		/// Each int below uses TwosComplement, a plain varint: 0 costs one byte after the tag,
		/// while any negative value costs ten.
		/// </summary>
		[ProtoMember(1, IsRequired=true, Name="nPayNum", DataFormat = DataFormat.TwosComplement)]
		public int nPayNum
		{
			get { return _nPayNum; }
			set { _nPayNum = value; }
		}
		
		[ProtoMember(2, IsRequired=true, Name="nReturnNum", DataFormat = DataFormat.TwosComplement)]
		public int nReturnNum
		{
			get { return _nReturnNum; }
			set { _nReturnNum = value; }
		}
		
		[ProtoMember(3, IsRequired=true, Name="nRewards", DataFormat = DataFormat.TwosComplement)]
		public int nRewards
		{
			get { return _nRewards; }
			set { _nRewards = value; }
		}
		
		/// <summary>
		/// The only string in the record, at tag 4 between the integer fields, written as
		/// length-prefixed UTF-8.
		/// </summary>
		[ProtoMember(4, IsRequired=true, Name="strBtn", DataFormat = DataFormat.Default)]
		public string strBtn
		{
			get { return _strBtn; }
			set { _strBtn = value; }
		}
		
		[ProtoMember(5, IsRequired=true, Name="nRemainTime", DataFormat = DataFormat.TwosComplement)]
		public int nRemainTime
		{
			get { return _nRemainTime; }
			set { _nRemainTime = value; }
		}
		
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

		public sLimitRewardsList()
		{
		}

	}
}
