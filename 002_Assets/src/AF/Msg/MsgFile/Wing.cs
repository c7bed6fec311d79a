/*
 * Declares the protobuf-net contracts for wings. sWingListInfo is one entry holding an item id, an
 * open flag and a level, and Msg_S_C_Send_Wing_List carries a repeated list of those entries.
 * Msg_S_C_Send_Wing_View holds current and needed luck and feather counts, the current and next
 * item ids, a level and an open state. Msg_C_S_Raise_Wing, Msg_S_C_Wing_Explain and
 * Msg_S_C_Wing_Raise_Info each wrap a single value. Data moves only through the properties into
 * and out of a serializer, and every instance keeps unknown fields in its own extension object.
 */
using System;
using System.Xml.Serialization;
using System.Collections.Generic;
using ProtoBuf;

/// <summary>
/// Wing
/// wing消息协议
/// </summary>
namespace Wing
{
	//--------------------------------------------------------------------------
	// Message: sWingListInfo

	// Desc	:翅膀列表中单个翅膀结构

	[Serializable, ProtoContract(Name=@"sWingListInfo")]
	public partial class sWingListInfo : IExtensible
	{
		
		private int _nItemId;
		[ProtoMember(1, IsRequired = true, Name=@"nItemId", DataFormat = DataFormat.TwosComplement)]
		public int nItemId
		{
			get { return _nItemId; }
			set { _nItemId = value; }
		}

		/// <summary>
		/// A bool with DataFormat.Default goes on the wire as a varint 0 or 1. Because the field is
		/// required, false is still written rather than left out.
		/// </summary>
		private bool _bOpenState;
		[ProtoMember(2, IsRequired = true, Name=@"bOpenState", DataFormat = DataFormat.Default)]
		public bool bOpenState
		{
			get { return _bOpenState; }
			set { _bOpenState = value; }
		}

		private int _nLevel;
		[ProtoMember(3, IsRequired = true, Name=@"nLevel", DataFormat = DataFormat.TwosComplement)]
		public int nLevel
		{
			get { return _nLevel; }
			set { _nLevel = value; }
		}
		/// <summary>
		/// This extension holder belongs to this instance alone, so fields kept from an unknown tag
		/// travel with this one list entry when it is written again.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/**************************************************/
	// Message: Msg_S_C_Send_Wing_View

	// Desc	:具体翅膀界面信息

	[Serializable, ProtoContract(Name=@"Msg_S_C_Send_Wing_View")]
	public partial class Msg_S_C_Send_Wing_View : IExtensible
	{
		
		/// <summary>
		/// The four counters form now and need pairs under tags 1 to 4, and the class enforces no
		/// relation between them. For example, nNowLuck 150 with nNeedLuck 100 is stored and sent
		/// unchanged, just as 30 of 100 would be.
		/// </summary>
		private int _nNowLuck;
		[ProtoMember(1, IsRequired = true, Name=@"nNowLuck", DataFormat = DataFormat.TwosComplement)]
		public int nNowLuck
		{
			get { return _nNowLuck; }
			set { _nNowLuck = value; }
		}

		private int _nNeedLuck;
		[ProtoMember(2, IsRequired = true, Name=@"nNeedLuck", DataFormat = DataFormat.TwosComplement)]
		public int nNeedLuck
		{
			get { return _nNeedLuck; }
			set { _nNeedLuck = value; }
		}

		private int _nNowFeather;
		[ProtoMember(3, IsRequired = true, Name=@"nNowFeather", DataFormat = DataFormat.TwosComplement)]
		public int nNowFeather
		{
			get { return _nNowFeather; }
			set { _nNowFeather = value; }
		}

		private int _nNeedFeather;
		[ProtoMember(4, IsRequired = true, Name=@"nNeedFeather", DataFormat = DataFormat.TwosComplement)]
		public int nNeedFeather
		{
			get { return _nNeedFeather; }
			set { _nNeedFeather = value; }
		}

		/// <summary>
		/// The current and next item ids are independent tags 5 and 6; nothing here checks that
		/// nNextItemId differs from nNowItemId or follows from it.
		/// </summary>
		private int _nNowItemId;
		[ProtoMember(5, IsRequired = true, Name=@"nNowItemId", DataFormat = DataFormat.TwosComplement)]
		public int nNowItemId
		{
			get { return _nNowItemId; }
			set { _nNowItemId = value; }
		}

		private int _nNextItemId;
		[ProtoMember(6, IsRequired = true, Name=@"nNextItemId", DataFormat = DataFormat.TwosComplement)]
		public int nNextItemId
		{
			get { return _nNextItemId; }
			set { _nNextItemId = value; }
		}

		private int _nNowLevel;
		[ProtoMember(7, IsRequired = true, Name=@"nNowLevel", DataFormat = DataFormat.TwosComplement)]
		public int nNowLevel
		{
			get { return _nNowLevel; }
			set { _nNowLevel = value; }
		}

		/// <summary>
		/// Unlike sWingListInfo.bOpenState, this field is an int, so it can carry values other than
		/// 0 and 1. The class gives no meaning to any of them.
		/// </summary>
		private int _nOpenState;
		[ProtoMember(8, IsRequired = true, Name=@"nOpenState", DataFormat = DataFormat.TwosComplement)]
		public int nOpenState
		{
			get { return _nOpenState; }
			set { _nOpenState = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/**************************************************/
	// Message: Msg_C_S_Raise_Wing

	// Desc	:请求翅膀升阶

	[Serializable, ProtoContract(Name=@"Msg_C_S_Raise_Wing")]
	public partial class Msg_C_S_Raise_Wing : IExtensible
	{
		
		/// <summary>
		/// The class applies no range check, so a negative value is accepted. Under TwosComplement
		/// a negative int is encoded as a ten-byte varint instead of failing.
		/// </summary>
		private int _nUseVcoin;
		[ProtoMember(1, IsRequired = true, Name=@"nUseVcoin", DataFormat = DataFormat.TwosComplement)]
		public int nUseVcoin
		{
			get { return _nUseVcoin; }
			set { _nUseVcoin = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/**************************************************/
	// Message: Msg_S_C_Send_Wing_List

	// Desc	:发送翅膀列表显示

	[Serializable, ProtoContract(Name=@"Msg_S_C_Send_Wing_List")]
	public partial class Msg_S_C_Send_Wing_List : IExtensible
	{
		
		/// <summary>
		/// The list is readonly and get-only, so it is never null. Decoding appends one
		/// sWingListInfo for each tag 1 entry in arrival order, and an empty list writes nothing.
		/// </summary>
		private readonly List<sWingListInfo> _ItemList = new List<sWingListInfo>();
		[ProtoMember(1, Name=@"ItemList", DataFormat = DataFormat.Default)]
		public List<sWingListInfo> ItemList
		{
				get { return _ItemList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: Msg_S_C_Wing_Explain

	// Desc	:发送翅膀玩法说明

	[Serializable, ProtoContract(Name=@"Msg_S_C_Wing_Explain")]
	public partial class Msg_S_C_Wing_Explain : IExtensible
	{
		
		/// <summary>
		/// Because the field is required, the string is always written under tag 1, and an empty
		/// explanation still produces the tag.
		/// </summary>
		private string _strExplain;
		[ProtoMember(1, IsRequired = true, Name=@"strExplain", DataFormat = DataFormat.Default)]
		public string strExplain
		{
			get { return _strExplain; }
			set { _strExplain = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
	/**************************************************/
	// Message: Msg_S_C_Wing_Raise_Info

	// Desc	:发送翅膀升阶返回

	[Serializable, ProtoContract(Name=@"Msg_S_C_Wing_Raise_Info")]
	public partial class Msg_S_C_Wing_Raise_Info : IExtensible
	{
		
		/// <summary>
		/// This single required int goes out even when it is 0, so the receiver always gets an
		/// explicit result value.
		/// </summary>
		private int _nRaiseInfo;
		[ProtoMember(1, IsRequired = true, Name=@"nRaiseInfo", DataFormat = DataFormat.TwosComplement)]
		public int nRaiseInfo
		{
			get { return _nRaiseInfo; }
			set { _nRaiseInfo = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
