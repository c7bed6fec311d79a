/*
 * Declares protobuf-net contracts of two kinds. Small request messages carry an nPos, or an
 * nFromPos/nToPos pair. Reply messages carry sForgeItemInfo attribute lists, levels, counts, costs
 * or a single bSuccess flag. Each class exposes its wire fields as properties bound to fixed tag
 * numbers, and every non-list field is marked IsRequired, so it is written even when it holds its
 * default value. Lists are readonly and are filled in place rather than replaced. Every class also
 * keeps an extension object, so fields it does not declare survive a read-then-write round trip.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace EquipForge
{
	/// <summary>
	/// Appears inside the reply lists below as a length-prefixed sub-message holding one string and
	/// two varint integers; the class stores the values as given and computes nothing from them.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sForgeItemInfo")]
	public class sForgeItemInfo : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Written as UTF-8 under key 0A (tag 1, length-delimited); a three-character ASCII name
		/// would encode as 0A 03 followed by its three bytes.
		/// </summary>
		private string _strAttrName;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strAttrName", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strAttrName
		{
			get { return _strAttrName; }
			set { _strAttrName = value; }
		}
		private int _nAttrMinValue;
		/// <summary>
		/// TwosComplement means a plain varint: 300 takes two bytes (AC 02), while a negative value
		/// such as -5 takes ten, since no ZigZag mapping is applied.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nAttrMinValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nAttrMinValue
		{
			get { return _nAttrMinValue; }
			set { _nAttrMinValue = value; }
		}
		private int _nAttrMaxValue;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nAttrMaxValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nAttrMaxValue
		{
			get { return _nAttrMaxValue; }
			set { _nAttrMaxValue = value; }
		}
		/// <summary>
		/// Created lazily by Extensible.GetExtensionObject, and only when createIfMissing is true;
		/// it holds fields whose tags this class does not declare and writes them back out on
		/// serialization.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//客户端到服务端

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Forge_Notify_Streng_Info")]
	public class Msg_C_S_Forge_Notify_Streng_Info : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The only field here; because it is IsRequired, nPos 0 still serializes as 08 00 rather
		/// than as an empty message.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	/// <summary>
	/// The largest reply here has two attribute lists on tags 1 and 2 followed by ten required
	/// integers on tags 3 to 12; every tag is below 16, so every field key fits in one byte.
	/// </summary>
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Forge_Update_Streng_Info")]
	public class Msg_S_C_Forge_Update_Streng_Info : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Readonly, so code building a reply must call Add on it, and merging a second payload
		/// into an existing instance appends entries instead of replacing them.
		/// </summary>
		private readonly global::System.Collections.Generic.List<sForgeItemInfo> _curAttrList = new global::System.Collections.Generic.List<sForgeItemInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"curAttrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<sForgeItemInfo> curAttrList
		{
			get { return _curAttrList; }
		}

		/// <summary>
		/// Decoded independently of curAttrList; nothing in this class requires the two lists to
		/// share a length or an order.
		/// </summary>
		private readonly global::System.Collections.Generic.List<sForgeItemInfo> _nextAttrList = new global::System.Collections.Generic.List<sForgeItemInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"nextAttrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<sForgeItemInfo> nextAttrList
		{
			get { return _nextAttrList; }
		}

		/// <summary>
		/// nPos is tag 3 here but tag 1 in the request messages, because each class numbers its own
		/// fields; reordering properties in source does not change the wire format, but changing a
		/// tag number does.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private int _nCurLevel;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nCurLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurLevel
		{
			get { return _nCurLevel; }
			set { _nCurLevel = value; }
		}
		/// <summary>
		/// nCurUpCount and nMaxUpCount travel as separate raw integers; nothing is derived from
		/// them here.
		/// </summary>
		private int _nCurUpCount;
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nCurUpCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurUpCount
		{
			get { return _nCurUpCount; }
			set { _nCurUpCount = value; }
		}
		private int _nMaxUpCount;
		[global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nMaxUpCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nMaxUpCount
		{
			get { return _nMaxUpCount; }
			set { _nMaxUpCount = value; }
		}
		private int _nBuyCountCostItem;
		/// <summary>
		/// Tags 7 and 8 form a pair, as do nCostItem and nCostCount on tags 11 and 12; each value
		/// is its own varint, so one can be present without the other being meaningful.
		/// </summary>
		[global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nBuyCountCostItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nBuyCountCostItem
		{
			get { return _nBuyCountCostItem; }
			set { _nBuyCountCostItem = value; }
		}
		private int _nBuyCountCostCount;
		[global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nBuyCountCostCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nBuyCountCostCount
		{
			get { return _nBuyCountCostCount; }
			set { _nBuyCountCostCount = value; }
		}
		private int _nSuccessRate;
		/// <summary>
		/// A raw integer with no scale or range applied by this class; its unit is whatever the
		/// sender chose.
		/// </summary>
		[global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nSuccessRate", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nSuccessRate
		{
			get { return _nSuccessRate; }
			set { _nSuccessRate = value; }
		}
		private int _nSureSuccessCost;
		/// <summary>
		/// Tag 10 as a varint gives the key byte 50 ((10 &lt;&lt; 3) | 0), so a value of 20 encodes
		/// as 50 14.
		/// </summary>
		[global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"nSureSuccessCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nSureSuccessCost
		{
			get { return _nSureSuccessCost; }
			set { _nSureSuccessCost = value; }
		}
		private int _nCostItem;
		[global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"nCostItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCostItem
		{
			get { return _nCostItem; }
			set { _nCostItem = value; }
		}
		private int _nCostCount;
		/// <summary>
		/// Tag 12 gives the key byte 60, the highest key used in this file.
		/// </summary>
		[global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"nCostCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCostCount
		{
			get { return _nCostCount; }
			set { _nCostCount = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Forge_Notify_Do_Streng")]
	public class Msg_C_S_Forge_Notify_Do_Streng : global::ProtoBuf.IExtensible
	{
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private bool _bCostBySure;
		/// <summary>
		/// A bool in Default format is sent as a varint 0 or 1 under key 10; because it is
		/// IsRequired, false is still sent, as 10 00.
		/// </summary>
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"bCostBySure", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bCostBySure
		{
			get { return _bCostBySure; }
			set { _bCostBySure = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Forge_Notify_Buy_Count")]
	public class Msg_C_S_Forge_Notify_Buy_Count : global::ProtoBuf.IExtensible
	{
		private int _nPos;
		/// <summary>
		/// Same single-field layout as Msg_C_S_Forge_Notify_Streng_Info. The contract Name is not
		/// written to the wire, so only the type chosen for decoding tells the two apart.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//服务端到客户端

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Forge_Streng_Result")]
	public class Msg_S_C_Forge_Streng_Result : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// The whole message is two bytes: 08 01 for true and 08 00 for false.
		/// </summary>
		private bool _bSuccess;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//客户端到服务端

	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Forge_Notify_Trans_Info")]
	public class Msg_C_S_Forge_Notify_Trans_Info : global::ProtoBuf.IExtensible
	{
		private int _nFromPos;
		/// <summary>
		/// Same layout as Msg_C_S_Forge_Notify_Do_Trans below; for nFromPos 1 and nToPos 2, both
		/// encode to 08 01 10 02.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nFromPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nFromPos
		{
			get { return _nFromPos; }
			set { _nFromPos = value; }
		}
		private int _nToPos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nToPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nToPos
		{
			get { return _nToPos; }
			set { _nToPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

    /// <summary>
    /// Unlike Msg_S_C_Forge_Update_Streng_Info, this reply pairs its two attribute lists only with
    /// a cost pair, on tags 3 and 4.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Forge_Answer_Trans_Info")]
    public class Msg_S_C_Forge_Answer_Trans_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each sForgeItemInfo is written as its own tag-1 entry with a length prefix; an empty
        /// list writes nothing, and decoding then leaves attrList empty, never null.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sForgeItemInfo> _attrList = new global::System.Collections.Generic.List<sForgeItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"attrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sForgeItemInfo> attrList
        {
            get { return _attrList; }
        }

        private readonly global::System.Collections.Generic.List<sForgeItemInfo> _nextAttrList = new global::System.Collections.Generic.List<sForgeItemInfo>();
        [global::ProtoBuf.ProtoMember(2, Name = @"nextAttrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<sForgeItemInfo> nextAttrList
        {
            get { return _nextAttrList; }
        }

        private int _nCostItem;
        /// <summary>
        /// Same property name as in Msg_S_C_Forge_Update_Streng_Info but tag 3 instead of 11, so
        /// the raw bytes of one message cannot be decoded as the other.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nCostItem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCostItem
        {
            get { return _nCostItem; }
            set { _nCostItem = value; }
        }
        private int _nCostCount;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nCostCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCostCount
        {
            get { return _nCostCount; }
            set { _nCostCount = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

	//客户端到服务端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Forge_Notify_Do_Trans")]
	public class Msg_C_S_Forge_Notify_Do_Trans : global::ProtoBuf.IExtensible
	{
		private int _nFromPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nFromPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nFromPos
		{
			get { return _nFromPos; }
			set { _nFromPos = value; }
		}
		private int _nToPos;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nToPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nToPos
		{
			get { return _nToPos; }
			set { _nToPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//服务端到客户端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Forge_Trans_Result")]
	public class Msg_S_C_Forge_Trans_Result : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Encodes exactly like the bSuccess field of Msg_S_C_Forge_Streng_Result: two bytes, 08 01
		/// or 08 00.
		/// </summary>
		private bool _bSuccess;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}



	//服务端到客户端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Mana_Update_Mana")]
	public class Msg_S_C_Mana_Update_Mana : global::ProtoBuf.IExtensible
	{
		private int _nMana;
		/// <summary>
		/// A single varint; for nMana 1000 the message is 08 E8 07 (1000 = 7 × 128 + 104, low group
		/// first with its continuation bit set).
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nMana", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nMana
		{
			get { return _nMana; }
			set { _nMana = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//客户端到服务端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Mana_Notify_Info")]
	public class Msg_C_S_Mana_Notify_Info : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Matches the layout of Msg_C_S_Mana_Notify_Do and the two Recover requests below, so only
		/// the type used for decoding distinguishes them.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//服务端到客户端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Mana_Update_Info")]
	public class Msg_S_C_Mana_Update_Info : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Reuses sForgeItemInfo from the forge messages, so any change to that class also changes
		/// the wire layout of this reply.
		/// </summary>
		private readonly global::System.Collections.Generic.List<sForgeItemInfo> _curAttrList = new global::System.Collections.Generic.List<sForgeItemInfo>();
		[global::ProtoBuf.ProtoMember(1, Name=@"curAttrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<sForgeItemInfo> curAttrList
		{
			get { return _curAttrList; }
		}

		private readonly global::System.Collections.Generic.List<sForgeItemInfo> _nextAttrList = new global::System.Collections.Generic.List<sForgeItemInfo>();
		[global::ProtoBuf.ProtoMember(2, Name=@"nextAttrList", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public global::System.Collections.Generic.List<sForgeItemInfo> nextAttrList
		{
			get { return _nextAttrList; }
		}

		private int _nCurLevel;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nCurLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCurLevel
		{
			get { return _nCurLevel; }
			set { _nCurLevel = value; }
		}
		/// <summary>
		/// Sent as a separate varint beside nCurLevel; this class does not compare the two values
		/// and passes them through as received.
		/// </summary>
		private int _nMaxLevel;
		[global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nMaxLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nMaxLevel
		{
			get { return _nMaxLevel; }
			set { _nMaxLevel = value; }
		}
		private int _nCost;
		/// <summary>
		/// Tag 5 gives the key byte 28, so a cost of 150 encodes as 28 96 01.
		/// </summary>
		[global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nCost
		{
			get { return _nCost; }
			set { _nCost = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//客户端到服务端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Mana_Notify_Do")]
	public class Msg_C_S_Mana_Notify_Do : global::ProtoBuf.IExtensible
	{
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//服务端到客户端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Mana_Send_Result")]
	public class Msg_S_C_Mana_Send_Result : global::ProtoBuf.IExtensible
	{
		private bool _bSuccess;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	//客户端到服务端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Mana_Recover_Notify_Info")]
	public class Msg_C_S_Mana_Recover_Notify_Info : global::ProtoBuf.IExtensible
	{
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//服务端到客户端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Mana_Recover_Answer_Info")]
	public class Msg_S_C_Mana_Recover_Answer_Info : global::ProtoBuf.IExtensible
	{
		private int _nRecoverValue;
		/// <summary>
		/// Same varint rules as every other int here; nRecoverValue 50 encodes as 08 32.
		/// </summary>
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nRecoverValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nRecoverValue
		{
			get { return _nRecoverValue; }
			set { _nRecoverValue = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//客户端到服务端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Mana_Recover_Notify_Do")]
	public class Msg_C_S_Mana_Recover_Notify_Do : global::ProtoBuf.IExtensible
	{
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos; }
			set { _nPos = value; }
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//服务端到客户端
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Mana_Recover_Send_Result")]
	public class Msg_S_C_Mana_Recover_Send_Result : global::ProtoBuf.IExtensible
	{
		private bool _bSuccess;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bSuccess
		{
			get { return _bSuccess; }
			set { _bSuccess = value; }
		}
		/// <summary>
		/// As in every class here, the field is passed by ref so the shared helper can create and
		/// store the extension object on first use and return the same object afterwards.
		/// </summary>
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
