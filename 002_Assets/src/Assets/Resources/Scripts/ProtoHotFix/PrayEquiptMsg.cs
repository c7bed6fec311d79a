/*
 * Declares protobuf-net contracts for equipment request and reply messages. Most requests carry a
 * single slot position nPos; one adds a second position; and one carries a type, a buy flag and an
 * optional lock value. Replies carry tip strings, material ids with counts and a price, or lists
 * of sForgeItemInfo attribute ranges. Msg_C_S_Pray_Equipt is the only class here with an optional
 * field. It pairs a nullable backing value with a Specified property and ShouldSerialize/Reset
 * methods, so tag 4 is written only when set. All other scalars are required and always written.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace PrayEquiptMsg
{
    //客户端发送

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sForgeItemInfo")]
    public class sForgeItemInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// One attribute row: a name plus a min and a max int32. It is the element type of both
        /// sArrtInfo and sArrtTempInfo below. Nothing here checks that the min does not exceed the
        /// max.
        /// </summary>
        private string _strAttrName;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strAttrName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strAttrName
        {
            get { return _strAttrName; }
            set { _strAttrName = value; }
        }

        private int _nAttrMinValue;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nAttrMinValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAttrMinValue
        {
            get { return _nAttrMinValue; }
            set { _nAttrMinValue = value; }
        }

        private int _nAttrMaxValue;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nAttrMaxValue", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAttrMaxValue
        {
            get { return _nAttrMaxValue; }
            set { _nAttrMaxValue = value; }
        }

        /// <summary>
        /// Stores wire fields this class does not declare so they survive re-encoding; the store is
        /// created lazily through GetExtensionObject.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sNeedItemInfo")]
    public class sNeedItemInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// An item id and count pair, both required int32 under tags 1 and 2.
        /// </summary>
        private int _nItemId;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemId
        {
            get { return _nItemId; }
            set { _nItemId = value; }
        }

        private int _nItemNum;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nItemNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemNum
        {
            get { return _nItemNum; }
            set { _nItemNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


	//< 祈求装备
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt")]
	public class Msg_C_S_Pray_Equipt : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Tags 1 to 3 are required and always written. Tag 4 below is the optional one.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos;}
			set {_nPos = value;}
		}

		private int _nType;
		[global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nType
		{
			get { return _nType;}
			set {_nType = value;}
		}

		/// <summary>
		/// Required bool, so false is written as a varint 0 instead of being left out.
		/// </summary>
		private bool _bBuy;
		[global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"bBuy", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public bool bBuy
		{
			get { return _bBuy;}
			set {_bBuy = value;}
		}

		/// <summary>
		/// Nullable backing value: null means tag 4 is absent. IsRequired = false lets protobuf-net
		/// skip the tag, and the ShouldSerialize method below decides when to do so.
		/// </summary>
		private int? _nArrtLock;
		[global::ProtoBuf.ProtoMember(4, IsRequired = false, Name=@"nArrtLock", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nArrtLock
		{
			// Returns 0 when absent, so this getter alone cannot tell "not sent" from "sent as 0";
			// check nArrtLockSpecified to distinguish them.
			get { return _nArrtLock ?? default(int); }
			// Any assignment, including 0, makes the backing value non-null and so marks tag 4 for
			// writing.
			set { _nArrtLock = value; }
		}

		/// <summary>
		/// Hidden from XmlSerializer and property grids; this property exists for protobuf-net's
		/// Specified convention and for callers.
		/// </summary>
		[global::System.Xml.Serialization.XmlIgnoreAttribute]
		[global::System.ComponentModel.Browsable(false)]
		public bool nArrtLockSpecified
		{
			get { return _nArrtLock != null; }
			// Changes the backing value only when the requested state differs from the current
			// one. If it is null and set to true, it stores this.nArrtLock, which reads 0, so the
			// field becomes present as 0. If it holds 5 and is set to false, it becomes null. If
			// it holds 5 and is set to true, 5 is kept.
			set { bool useValue = value; if (useValue == (_nArrtLock == null)) _nArrtLock = useValue ? this.nArrtLock : default(int?); }
		}
		/// <summary>
		/// protobuf-net finds this method by its ShouldSerialize naming convention and skips tag 4
		/// when it returns false.
		/// </summary>
		private bool ShouldSerializenArrtLock() { return nArrtLockSpecified; }
		/// <summary>
		/// Reset-named method that clears the value back to absent through the Specified setter.
		/// </summary>
		private void ResetnArrtLock() { nArrtLockSpecified = false; }

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	//< 祈求装备洗炼锁定属性
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt_Arrt_Save")]
	public class Msg_C_S_Pray_Equipt_Arrt_Save : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Only required int32 field; this class's body has the same shape as several other
		/// nPos-only requests here.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos;}
			set {_nPos = value;}
		}

		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	//< 祈求装备洗炼属性替换
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt_Arrt_Shift")]
	public class Msg_C_S_Pray_Equipt_Arrt_Shift : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Tag 1 is the slot position.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos;}
			set {_nPos = value;}
		}


        /// <summary>
        /// The second position travels as tag 2. Both positions are required, so 0 is sent
        /// explicitly for either one.
        /// </summary>
        private int _nShiftPos;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nShiftPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nShiftPos
        {
            get { return _nShiftPos; }
            set { _nShiftPos = value; }
        }
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	//< 祈求装备结果反馈
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt_Result")]
	public class Msg_C_S_Pray_Equipt_Result : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Required int32: a result of 0 is written, so the receiver always finds tag 1.
		/// </summary>
		private int _nResult;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nResult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nResult
		{
			get { return _nResult;}
			set {_nResult = value;}
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//< 一键洗练到最大值
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt_Arrt_Max")]
	public class Msg_C_S_Pray_Equipt_Arrt_Max : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// For the same nPos value, this body encodes to exactly the same bytes as the other
		/// single-nPos requests. Anything that tells them apart on the wire must come from outside
		/// the message body.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos;}
			set {_nPos = value;}
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}



	//< 缓存服务器装备洗练数据
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt_Arrt_temp")]
	public class Msg_C_S_Pray_Equipt_Arrt_temp : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same single required nPos at tag 1 as the requests above.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos;}
			set {_nPos = value;}
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}



	//< 装备洗炼属性替换，获取当前保存的属性
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Pray_Equipt_Arrt_Shift_Info")]
	public class Msg_C_S_Pray_Equipt_Arrt_Shift_Info : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same single required nPos at tag 1 as the requests above.
		/// </summary>
		private int _nPos;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
		public int nPos
		{
			get { return _nPos;}
			set {_nPos = value;}
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}


	//////////////////////////////////////////////////////////////////////////
	//服务端/客户端 发送

	//< 客户端祈求装备升品提示
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Pray_Equipt_Tips")]
	public class Msg_S_C_Pray_Equipt_Tips : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// A single required string under tag 1.
		/// </summary>
		private string _strTips;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strTips
		{
			get { return _strTips;}
			set {_strTips = value;}
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//< 客户端祈求装备全自动升品提示
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Pray_Equipt_Auto_Tips")]
	public class Msg_S_C_Pray_Equipt_Auto_Tips : global::ProtoBuf.IExtensible
	{
		/// <summary>
		/// Same layout as Msg_S_C_Pray_Equipt_Tips. Only the contract Name differs, so the encoded
		/// bytes are identical for the same text.
		/// </summary>
		private string _strTips;
		[global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strTips", DataFormat = global::ProtoBuf.DataFormat.Default)]
		public string strTips
		{
			get { return _strTips;}
			set {_strTips = value;}
		}
		private global::ProtoBuf.IExtension extensionObject;
		global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
		{ return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}

	//< 客户端祈求装备
	[global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Pray_Equipt")]
    public class Msg_S_C_Pray_Equipt : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Five required int32 values under tags 1 to 5, with each material id followed by its
        /// count.
        /// </summary>
        private int _nOrdinaryMaterialsID;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nOrdinaryMaterialsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nOrdinaryMaterialsID
        {
            get { return _nOrdinaryMaterialsID; }
            set { _nOrdinaryMaterialsID = value; }
        }

        /// <summary>
        /// Property and Name strings use "Nun" as spelled. Renaming them changes nothing on the
        /// wire; only the tag number matters there.
        /// </summary>
        private int _nOrdinaryMaterialsNun;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nOrdinaryMaterialsNun", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nOrdinaryMaterialsNun
        {
            get { return _nOrdinaryMaterialsNun; }
            set { _nOrdinaryMaterialsNun = value; }
        }

        private int _nAdvancedMaterialsID;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nAdvancedMaterialsID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAdvancedMaterialsID
        {
            get { return _nAdvancedMaterialsID; }
            set { _nAdvancedMaterialsID = value; }
        }

        private int _nAdvancedMaterialsIDNun;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nAdvancedMaterialsIDNun", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAdvancedMaterialsIDNun
        {
            get { return _nAdvancedMaterialsIDNun; }
            set { _nAdvancedMaterialsIDNun = value; }
        }

        /// <summary>
        /// Tag 5 is the last field. Adding a field means choosing an unused tag number, not reusing
        /// one of 1 to 5.
        /// </summary>
        private int _nOrdinaryMaterialsPrice;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nOrdinaryMaterialsPrice", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nOrdinaryMaterialsPrice
        {
            get { return _nOrdinaryMaterialsPrice; }
            set { _nOrdinaryMaterialsPrice = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    //< 客户端祈求装备所有属性
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Pray_Equipt_Arrt_Info")]
    public class Msg_S_C_Pray_Equipt_Arrt_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Repeated embedded sForgeItemInfo messages under tag 1. The getter-only list means
        /// decoding appends to the instance created here.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sForgeItemInfo> _sArrtInfo = new global::System.Collections.Generic.List<sForgeItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"sArrtInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sForgeItemInfo> sArrtInfo
        {
            get { return _sArrtInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    //< 客户端祈求装备洗练缓存属性界面信息
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Pray_Equipt_Arrt_Temp_Info")]
    public class Msg_S_C_Pray_Equipt_Arrt_Temp_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same element type and tag as sArrtInfo in the previous class, so the two message bodies
        /// are byte-for-byte alike for equal lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sForgeItemInfo> _sArrtTempInfo = new global::System.Collections.Generic.List<sForgeItemInfo>();
        [global::ProtoBuf.ProtoMember(1, Name = @"sArrtTempInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sForgeItemInfo> sArrtTempInfo
        {
            get { return _sArrtTempInfo; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
