/*
 * Declares five protobuf-net message contracts that hold plain values and contain no logic beyond
 * property access. sMonthSkillInfo is used here as the element type of Msg_S_C_Month_Buff's
 * repeated list, and the other four stand alone. Each property maps to a fixed field number, so
 * the number, not the C# name, identifies the value on the wire. Every class keeps unrecognized
 * fields in its own extension object, so extra fields survive a decode and re-encode.
 */
using System;
using ProtoBuf;
using System.Collections.Generic;
namespace MonthMsg
{
	[Serializable, ProtoContract(Name="sMonthSkillInfo")]
	public class sMonthSkillInfo : IExtensible
	{
		private int _nBuffID;
		/// <summary>
		/// TwosComplement writes a plain varint: 5 takes one byte, but a negative value takes ten
		/// because it is sign-extended to 64 bits.
		/// </summary>
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nBuffID")]
		public int nBuffID
		{
			get
			{
				return this._nBuffID;
			}
			set
			{
				this._nBuffID = value;
			}
		}

		private int _nSkillActLevel;
		/// <summary>
		/// IsRequired makes protobuf-net write the field even when it is 0, so field 2 is always
		/// present in the encoded message.
		/// </summary>
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nSkillActLevel")]
		public int nSkillActLevel
		{
			get
			{
				return this._nSkillActLevel;
			}
			set
			{
				this._nSkillActLevel = value;
			}
		}

		private string _strSkillName;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="strSkillName")]
		public string strSkillName
		{
			get
			{
				return this._strSkillName;
			}
			set
			{
				this._strSkillName = value;
			}
		}

		private string _nSkillDesp;
		/// <summary>
		/// Field 4 is a string, even though its n prefix matches that of the int fields.
		/// </summary>
		[ProtoMember(4, IsRequired=true, DataFormat=DataFormat.Default, Name="nSkillDesp")]
		public string nSkillDesp
		{
			get
			{
				return this._nSkillDesp;
			}
			set
			{
				this._nSkillDesp = value;
			}
		}

		private IExtension extensionObject;

		/// <summary>
		/// protobuf-net calls this. With createIfMissing true it allocates the store in
		/// extensionObject on first use. With false it can return null if no unknown fields were
		/// read.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_C_S_Month_Upgrade")]
	public class Msg_C_S_Month_Upgrade : IExtensible
	{
		private bool _bBuy;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="bBuy")]
		public bool bBuy
		{
			get
			{
				return this._bBuy;
			}
			set
			{
				this._bBuy = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	/// <summary>
	/// Holds four required int fields, numbered 1 to 4, which are written on every encode, so an
	/// untouched instance sends four zeros.
	/// </summary>
	[Serializable, ProtoContract(Name="Msg_S_C_Month_Info")]
	public class Msg_S_C_Month_Info : IExtensible
	{
		private int _nLevel;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nLevel")]
		public int nLevel
		{
			get
			{
				return this._nLevel;
			}
			set
			{
				this._nLevel = value;
			}
		}

		private int _nItemID;
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nItemID")]
		public int nItemID
		{
			get
			{
				return this._nItemID;
			}
			set
			{
				this._nItemID = value;
			}
		}

		private int _nCount;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nCount")]
		public int nCount
		{
			get
			{
				return this._nCount;
			}
			set
			{
				this._nCount = value;
			}
		}

		private int _nPrice;
		[ProtoMember(4, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nPrice")]
		public int nPrice
		{
			get
			{
				return this._nPrice;
			}
			set
			{
				this._nPrice = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_S_C_Month_Buff")]
	public class Msg_S_C_Month_Buff : IExtensible
	{
		/// <summary>
		/// Each sMonthSkillInfo is encoded as its own length-delimited field 1 record, and an empty
		/// list writes no bytes.
		/// </summary>
		private readonly List<sMonthSkillInfo> _monthSkilllist = new List<sMonthSkillInfo>();

		[ProtoMember(1, DataFormat=DataFormat.Default, Name="monthSkilllist")]
		public List<sMonthSkillInfo> monthSkilllist
		{
			get
			{
				return this._monthSkilllist;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
	[Serializable, ProtoContract(Name="Msg_S_C_Month_Explain")]
	public class Msg_S_C_Month_Explain : IExtensible
	{
		private string _strExplain;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="strExplain")]
		public string strExplain
		{
			get
			{
				return this._strExplain;
			}
			set
			{
				this._strExplain = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
