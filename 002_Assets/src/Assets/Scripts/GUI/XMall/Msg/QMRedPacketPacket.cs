/*
 * Defines protobuf-net contracts for red packet messages: three client requests that each carry
 * only an int type, two server updates that carry money totals with a list of log entries, and
 * messages for help text, an icon signal and a boolean result. Both update messages share the log
 * entry class, so changing its tags changes both. Required fields are always written, while the
 * log entry's name and time are optional and tracked through nullable backing fields with
 * Specified flags.
 */
namespace QMRedPacketMsg
{
	#region Header

	/**
	* @file     : QMRedPacketPacket.cs
	* @brief    : This file created by a tools (C# To Msg (Protocol for TX) v1.0)
	* @history  : NULL
	* @date     : 06/30/2016(mm/dd/yyyy) 16:46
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

	/// <summary>
	/// A log record nested in the update messages' logList; only nMoney is required, so a record
	/// may arrive carrying just tag 2.
	/// </summary>
	[Serializable, ProtoContract(Name = @"sQMRedPacketLogInfo")]
	public class sQMRedPacketLogInfo : IExtensible
	{
		#region Field

		private string _strPlayerName;
		private int _nMoney;
		private int? _nTime;
		#endregion

		#region Property

		/// <summary>
		/// Optional tag 1: an absent name reads back as an empty string, so use
		/// strPlayerNameSpecified to tell an absent name from an empty one that was sent.
		/// </summary>
		[ProtoMember(1, IsRequired = false, Name = @"strPlayerName", DataFormat = DataFormat.Default)]
		public string strPlayerName
		{
			get
			{
				return this._strPlayerName ?? "";
			}
			set
			{
				this._strPlayerName = value;
			}
		}
		/// <summary>
		/// Setting this true while unset stores "" so tag 1 is written as an empty string; setting
		/// it false while set nulls the field so tag 1 is omitted; any other assignment does
		/// nothing.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool strPlayerNameSpecified
		{
			get
			{
				return this._strPlayerName != null;
			}
			set
			{
				if (value == (this._strPlayerName == null))
				{
					this._strPlayerName = value ? this.strPlayerName : null;
				}
			}
		}
		/// <summary>
		/// These are the protobuf-net hooks, found by name, that decide and clear the presence of
		/// tag 1; tag 3 below has the same pair.
		/// </summary>
		private bool ShouldSerializestrPlayerName() { return strPlayerNameSpecified; }
		private void ResetstrPlayerName() { strPlayerNameSpecified = false; }

		[ProtoMember(2, IsRequired = true, Name = @"nMoney", DataFormat = DataFormat.TwosComplement)]
		public int nMoney
		{
			get
			{
				return this._nMoney;
			}
			set
			{
				this._nMoney = value;
			}
		}

		/// <summary>
		/// Optional tag 3: an unset value reads as 0, and any assignment, even 0, makes the field
		/// present and written.
		/// </summary>
		[ProtoMember(3, IsRequired = false, Name = @"nTime", DataFormat = DataFormat.TwosComplement)]
		public int nTime
		{
			get
			{
				return this._nTime ?? default(int);
			}
			set
			{
				this._nTime = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool nTimeSpecified
		{
			get
			{ return this._nTime != null; }
			set
			{
				if (value == (this._nTime == null))
					this._nTime = value ? this.nTime : (int?)null;
			}
		}
		private bool ShouldSerializenTime() { return nTimeSpecified; }
		private void ResetnTime() { nTimeSpecified = false; }
		#endregion

		#region Extensible
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// This request and the next two share one shape, a required nType at tag 1, so for the same
	/// value their encoded bytes are identical and nothing in the payload tells them apart. Which
	/// message was sent has to be carried outside these bytes.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_C2S_QMRedPacket_Type_Info")]
	public class Msg_C2S_QMRedPacket_Type_Info : IExtensible
	{
		#region Field

		private int _nType;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get
			{
				return this._nType;
			}
			set
			{
				this._nType = value;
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

	[Serializable, ProtoContract(Name = @"Msg_C2S_RedPacket_Can_Grab")]
	public class Msg_C2S_RedPacket_Can_Grab : IExtensible
	{
		#region Field

		private int _nType;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get
			{
				return this._nType;
			}
			set
			{
				this._nType = value;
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

	[Serializable, ProtoContract(Name = @"Msg_C2S_RedPacket_Owner_Info")]
	public class Msg_C2S_RedPacket_Owner_Info : IExtensible
	{
		#region Field

		private int _nType;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get
			{
				return this._nType;
			}
			set
			{
				this._nType = value;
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

	[Serializable, ProtoContract(Name = @"Msg_S2C_QMRedPacket_Update_Info")]
	public class Msg_S2C_QMRedPacket_Update_Info : IExtensible
	{
		#region Field

		/// <summary>
		/// Required money totals at tags 1 and 2; as TwosComplement varints, a negative amount
		/// takes ten bytes.
		/// </summary>
		private int _nRestMoney;
		private int _nCountMoney;
		/// <summary>
		/// protobuf-net fills this readonly list by appending each decoded log entry; merging into
		/// an instance that already holds entries adds to them rather than replacing them.
		/// </summary>
		private readonly List<sQMRedPacketLogInfo> _logList = new List<sQMRedPacketLogInfo>();
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nRestMoney", DataFormat = DataFormat.TwosComplement)]
		public int nRestMoney
		{
			get
			{
				return this._nRestMoney;
			}
			set
			{
				this._nRestMoney = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = @"nCountMoney", DataFormat = DataFormat.TwosComplement)]
		public int nCountMoney
		{
			get
			{
				return this._nCountMoney;
			}
			set
			{
				this._nCountMoney = value;
			}
		}

		[ProtoMember(3, Name = @"logList", DataFormat = DataFormat.Default)]
		public List<sQMRedPacketLogInfo> logList
		{
			get
			{
				return this._logList;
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

	/// <summary>
	/// Same shape and tags as Msg_S2C_QMRedPacket_Update_Info, with tag 1 named nCanGetMoney
	/// instead of nRestMoney, so bytes of one decode cleanly as the other and the receiver must
	/// know which one it expects.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_S2C_QMRedPacket_Fuli_Update_Info")]
	public class Msg_S2C_QMRedPacket_Fuli_Update_Info : IExtensible
	{
		#region Field

		private int _nCanGetMoney;
		private int _nCountMoney;
		private readonly List<sQMRedPacketLogInfo> _logList = new List<sQMRedPacketLogInfo>();
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nCanGetMoney", DataFormat = DataFormat.TwosComplement)]
		public int nCanGetMoney
		{
			get
			{
				return this._nCanGetMoney;
			}
			set
			{
				this._nCanGetMoney = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = @"nCountMoney", DataFormat = DataFormat.TwosComplement)]
		public int nCountMoney
		{
			get
			{
				return this._nCountMoney;
			}
			set
			{
				this._nCountMoney = value;
			}
		}

		[ProtoMember(3, Name = @"logList", DataFormat = DataFormat.Default)]
		public List<sQMRedPacketLogInfo> logList
		{
			get
			{
				return this._logList;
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

	/// <summary>
	/// A single required string at tag 1, written length-prefixed.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_S2C_RedPacket_Help")]
	public class Msg_S2C_RedPacket_Help : IExtensible
	{
		#region Field

		private string _strVar;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"strVar", DataFormat = DataFormat.Default)]
		public string strVar
		{
			get
			{
				return this._strVar;
			}
			set
			{
				this._strVar = value;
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

	/// <summary>
	/// Server-to-client message with the same single required int at tag 1 as the nType requests.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_S2C_RedPacket_Show_Icon")]
	public class Msg_S2C_RedPacket_Show_Icon : IExtensible
	{
		#region Field

		private int _nType;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nType", DataFormat = DataFormat.TwosComplement)]
		public int nType
		{
			get
			{
				return this._nType;
			}
			set
			{
				this._nType = value;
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

	[Serializable, ProtoContract(Name = @"Msg_S2C_RedPacket_Result")]
	public class Msg_S2C_RedPacket_Result : IExtensible
	{
		#region Field

		private bool _bResult;
		#endregion

		#region Property

		/// <summary>
		/// A required bool at tag 1, encoded as a varint 0 or 1 and written even when false.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"bResult", DataFormat = DataFormat.Default)]
		public bool bResult
		{
			get
			{
				return this._bResult;
			}
			set
			{
				this._bResult = value;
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
