/*
 * Defines the protobuf-net message contracts for privilege awards: a client request that carries
 * one key string, and a server reply that holds a list of per-privilege records. Each property is
 * mapped to a wire field number through ProtoMember, so a property can be renamed without effect,
 * but changing a tag number or DataFormat breaks compatibility with the peer. Fields this code
 * does not recognise are kept in each instance's extension object instead of being discarded.
 */
namespace PrivilegePacketMsg
{
	#region Header

	/**
	* @file     : PrivilegePacket.cs
	* @brief    : This file created by a tools (C# To Msg (Protocol for TX) v1.0)
	* @history  : NULL
	* @date     : 08/29/2016(mm/dd/yyyy) 11:56
	* @modify   : NULL
	* @note/log : Please do not modify this file unless
	*			  you know exactly what you are doing!!!
	*			  All The fields that DO NOT use Nullable are
	*			  required, use the Nullable<> for optional.
	*/
	using System;
	using System.Xml;
	using System.Collections.Generic;
	using ProtoBuf;

	#endregion

	[Serializable, ProtoContract(Name = @"Msg_C_S_Privilege_Award")]
	public class Msg_C_S_Privilege_Award : IExtensible
	{
		#region Field

		private string _strKey;
		#endregion

		#region Property

		/// <summary>
		/// The request's only payload is this required string at tag 1, written length-prefixed.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"strKey", DataFormat = DataFormat.Default)]
		public string strKey
		{
			get
			{
				return this._strKey;
			}
			set
			{
				this._strKey = value;
			}
		}
		#endregion

		#region Extensible
		private IExtension extensionObject;

		/// <summary>
		/// protobuf-net calls this explicit IExtensible member to store fields it does not
		/// recognise; with createIfMissing false it returns whatever is already held, so the store
		/// is only allocated when needed.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	[Serializable, ProtoContract(Name = @"sPrivilegeInfo")]
	public class sPrivilegeInfo : IExtensible
	{
		#region Field

		private int _nPrice;
		private int _nDay;
		private int _nRemainTime;
		private int _nState;
		private string _strName;
		private string _strAtt1;
		private string _strAtt2;
		private string _strAtt3;
		private string _strDesp;
		#endregion

		#region Property

		/// <summary>
		/// Ints in this record use TwosComplement, which is a plain varint: small non-negative
		/// values take one or two bytes, but any negative value costs ten bytes on the wire.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nPrice", DataFormat = DataFormat.TwosComplement)]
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

		[ProtoMember(2, IsRequired = true, Name = @"nDay", DataFormat = DataFormat.TwosComplement)]
		public int nDay
		{
			get
			{
				return this._nDay;
			}
			set
			{
				this._nDay = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = @"nRemainTime", DataFormat = DataFormat.TwosComplement)]
		public int nRemainTime
		{
			get
			{
				return this._nRemainTime;
			}
			set
			{
				this._nRemainTime = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = @"nState", DataFormat = DataFormat.TwosComplement)]
		public int nState
		{
			get
			{
				return this._nState;
			}
			set
			{
				this._nState = value;
			}
		}

		[ProtoMember(5, IsRequired = true, Name = @"strName", DataFormat = DataFormat.Default)]
		public string strName
		{
			get
			{
				return this._strName;
			}
			set
			{
				this._strName = value;
			}
		}

		[ProtoMember(6, IsRequired = true, Name = @"strAtt1", DataFormat = DataFormat.Default)]
		public string strAtt1
		{
			get
			{
				return this._strAtt1;
			}
			set
			{
				this._strAtt1 = value;
			}
		}

		[ProtoMember(7, IsRequired = true, Name = @"strAtt2", DataFormat = DataFormat.Default)]
		public string strAtt2
		{
			get
			{
				return this._strAtt2;
			}
			set
			{
				this._strAtt2 = value;
			}
		}

		/// <summary>
		/// Tag 8 is the only optional field in this record; a null backing string means absent,
		/// while the getter returns an empty string so that callers never see null.
		/// </summary>
		[ProtoMember(8, IsRequired = false, Name = @"strAtt3", DataFormat = DataFormat.Default)]
		public string strAtt3
		{
			get
			{
				return this._strAtt3 ?? "";
			}
			set
			{
				this._strAtt3 = value;
			}
		}
		/// <summary>
		/// Presence flag for strAtt3. Setting it true while unset stores the getter's fallback, so
		/// the field becomes an empty string and will be written. Setting it false while set clears
		/// it to null. Setting the state it already reports changes nothing.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool strAtt3Specified
		{
			get
			{
				return this._strAtt3 != null;
			}
			set
			{
				if (value == (this._strAtt3 == null))
				{
					this._strAtt3 = value ? this.strAtt3 : null;
				}
			}
		}
		/// <summary>
		/// protobuf-net finds these helpers by name: ShouldSerialize decides whether tag 8 is
		/// emitted, and Reset clears it.
		/// </summary>
		private bool ShouldSerializestrAtt3() { return strAtt3Specified; }
		private void ResetstrAtt3() { strAtt3Specified = false; }

		[ProtoMember(9, IsRequired = true, Name = @"strDesp", DataFormat = DataFormat.Default)]
		public string strDesp
		{
			get
			{
				return this._strDesp;
			}
			set
			{
				this._strDesp = value;
			}
		}
		#endregion

		#region Extensible
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	[Serializable, ProtoContract(Name = @"Msg_S_C_Privilege_Info")]
	public class Msg_S_C_Privilege_Info : IExtensible
	{
		#region Field

		/// <summary>
		/// The list is readonly and has only a getter, so it is never null and protobuf-net adds
		/// decoded records into it; an empty list writes no bytes for tag 1.
		/// </summary>
		private readonly List<sPrivilegeInfo> _listPrivilegeInfo = new List<sPrivilegeInfo>();
		#endregion

		#region Property

		[ProtoMember(1, Name = @"listPrivilegeInfo", DataFormat = DataFormat.Default)]
		public List<sPrivilegeInfo> listPrivilegeInfo
		{
			get
			{
				return this._listPrivilegeInfo;
			}
		}
		#endregion

		#region Extensible
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}
}
