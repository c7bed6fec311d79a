/*
 * Defines the protobuf-net contracts for a public copy: a server view record with required text
 * and item counts plus four optional integer parameters, a client request that names a copy by id,
 * an item count update, a short name-and-text message, and a list of boss records. Sharing a
 * property name does not mean sharing a tag number, since nNeedItemId is tag 5 in the view record
 * but tag 1 in the update. Each message must therefore be decoded into its own class, and changing
 * any tag or DataFormat breaks the peer.
 */
namespace PublicCopy
{
	#region Header

	/**
	* @file     : PublicCopyPacket.cs
	* @brief    : This file created by a tools (C# To Msg (Protocol for TX) v1.0)
	* @history  : NULL
	* @date     : 08/29/2016(mm/dd/yyyy) 11:53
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
	/// Tags 1 to 8 are required and are written every time, even when zero; tags 9 to 12 are
	/// optional and are written only while their Specified flag is true.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_S_C_View_Info")]
	public class Msg_S_C_View_Info : IExtensible
	{
		#region Field

		private int _nPublicCopyId;
		private string _strPubilcCopyName;
		private string _strPublicCopyExplain1;
		private string _strPublicCopyExplain2;
		private int _nNeedItemId;
		private string _strItemdName;
		private int _nNeedItemNum;
		private int _nHaveItemNum;
		/// <summary>
		/// Nullable backing fields record presence for the optional tags: null means the value was
		/// not received or is not to be sent, which is different from a real 0.
		/// </summary>
		private int? _nParam1;
		private int? _nParam2;
		private int? _nParam3;
		private int? _nParam4;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nPublicCopyId", DataFormat = DataFormat.TwosComplement)]
		public int nPublicCopyId
		{
			get
			{
				return this._nPublicCopyId;
			}
			set
			{
				this._nPublicCopyId = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = @"strPubilcCopyName", DataFormat = DataFormat.Default)]
		public string strPubilcCopyName
		{
			get
			{
				return this._strPubilcCopyName;
			}
			set
			{
				this._strPubilcCopyName = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = @"strPublicCopyExplain1", DataFormat = DataFormat.Default)]
		public string strPublicCopyExplain1
		{
			get
			{
				return this._strPublicCopyExplain1;
			}
			set
			{
				this._strPublicCopyExplain1 = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = @"strPublicCopyExplain2", DataFormat = DataFormat.Default)]
		public string strPublicCopyExplain2
		{
			get
			{
				return this._strPublicCopyExplain2;
			}
			set
			{
				this._strPublicCopyExplain2 = value;
			}
		}

		[ProtoMember(5, IsRequired = true, Name = @"nNeedItemId", DataFormat = DataFormat.TwosComplement)]
		public int nNeedItemId
		{
			get
			{
				return this._nNeedItemId;
			}
			set
			{
				this._nNeedItemId = value;
			}
		}

		[ProtoMember(6, IsRequired = true, Name = @"strItemdName", DataFormat = DataFormat.Default)]
		public string strItemdName
		{
			get
			{
				return this._strItemdName;
			}
			set
			{
				this._strItemdName = value;
			}
		}

		[ProtoMember(7, IsRequired = true, Name = @"nNeedItemNum", DataFormat = DataFormat.TwosComplement)]
		public int nNeedItemNum
		{
			get
			{
				return this._nNeedItemNum;
			}
			set
			{
				this._nNeedItemNum = value;
			}
		}

		[ProtoMember(8, IsRequired = true, Name = @"nHaveItemNum", DataFormat = DataFormat.TwosComplement)]
		public int nHaveItemNum
		{
			get
			{
				return this._nHaveItemNum;
			}
			set
			{
				this._nHaveItemNum = value;
			}
		}

		/// <summary>
		/// Reading an absent nParam1 returns 0, so callers must check nParam1Specified to tell an
		/// unset value from a zero that was sent.
		/// </summary>
		[ProtoMember(9, IsRequired = false, Name = @"nParam1", DataFormat = DataFormat.TwosComplement)]
		public int nParam1
		{
			get
			{
				return this._nParam1 ?? default(int);
			}
			set
			{
				this._nParam1 = value;
			}
		}
		/// <summary>
		/// The setter acts only when the requested state differs from the current one. Example:
		/// with _nParam1 null, setting true stores the getter's 0, so tag 9 is written as 0; with
		/// _nParam1 at 7, setting false nulls it and tag 9 is dropped; setting true while at 7
		/// keeps 7.
		/// </summary>
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool nParam1Specified
		{
			get
			{ return this._nParam1 != null; }
			set
			{
				if (value == (this._nParam1 == null))
					this._nParam1 = value ? this.nParam1 : (int?)null;
			}
		}
		/// <summary>
		/// protobuf-net finds these through the ShouldSerialize and Reset naming pattern; nParam2
		/// to nParam4 repeat the same pattern for tags 10 to 12.
		/// </summary>
		private bool ShouldSerializenParam1() { return nParam1Specified; }
		private void ResetnParam1() { nParam1Specified = false; }

		[ProtoMember(10, IsRequired = false, Name = @"nParam2", DataFormat = DataFormat.TwosComplement)]
		public int nParam2
		{
			get
			{
				return this._nParam2 ?? default(int);
			}
			set
			{
				this._nParam2 = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool nParam2Specified
		{
			get
			{ return this._nParam2 != null; }
			set
			{
				if (value == (this._nParam2 == null))
					this._nParam2 = value ? this.nParam2 : (int?)null;
			}
		}
		private bool ShouldSerializenParam2() { return nParam2Specified; }
		private void ResetnParam2() { nParam2Specified = false; }

		[ProtoMember(11, IsRequired = false, Name = @"nParam3", DataFormat = DataFormat.TwosComplement)]
		public int nParam3
		{
			get
			{
				return this._nParam3 ?? default(int);
			}
			set
			{
				this._nParam3 = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool nParam3Specified
		{
			get
			{ return this._nParam3 != null; }
			set
			{
				if (value == (this._nParam3 == null))
					this._nParam3 = value ? this.nParam3 : (int?)null;
			}
		}
		private bool ShouldSerializenParam3() { return nParam3Specified; }
		private void ResetnParam3() { nParam3Specified = false; }

		/// <summary>
		/// This is the last optional parameter, at tag 12. Because the setter stores into the
		/// nullable field, assigning any value, including 0, marks it present.
		/// </summary>
		[ProtoMember(12, IsRequired = false, Name = @"nParam4", DataFormat = DataFormat.TwosComplement)]
		public int nParam4
		{
			get
			{
				return this._nParam4 ?? default(int);
			}
			set
			{
				this._nParam4 = value;
			}
		}
		[System.Xml.Serialization.XmlIgnore]
		[System.ComponentModel.Browsable(false)]
		public bool nParam4Specified
		{
			get
			{ return this._nParam4 != null; }
			set
			{
				if (value == (this._nParam4 == null))
					this._nParam4 = value ? this.nParam4 : (int?)null;
			}
		}
		private bool ShouldSerializenParam4() { return nParam4Specified; }
		private void ResetnParam4() { nParam4Specified = false; }
		#endregion

		#region Extensible
		private IExtension extensionObject;

		/// <summary>
		/// Unknown tags, such as any beyond 12, go into this extension store and cannot be reached
		/// through the properties.
		/// </summary>
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}

	/// <summary>
	/// Its single required field at tag 1 uses the same varint encoding as the view record's
	/// nPublicCopyId, so an id read from one can be sent in the other unchanged.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_C_S_Enter_Map")]
	public class Msg_C_S_Enter_Map : IExtensible
	{
		#region Field

		private int _nPublicCopyId;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nPublicCopyId", DataFormat = DataFormat.TwosComplement)]
		public int nPublicCopyId
		{
			get
			{
				return this._nPublicCopyId;
			}
			set
			{
				this._nPublicCopyId = value;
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
	/// Reuses two of the view record's property names, but at tags 1 and 2 instead of 5 and 8, so
	/// neither class can decode the other's bytes.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_S_C_UpDate_Item_Info")]
	public class Msg_S_C_UpDate_Item_Info : IExtensible
	{
		#region Field

		private int _nNeedItemId;
		private int _nHaveItemNum;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"nNeedItemId", DataFormat = DataFormat.TwosComplement)]
		public int nNeedItemId
		{
			get
			{
				return this._nNeedItemId;
			}
			set
			{
				this._nNeedItemId = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = @"nHaveItemNum", DataFormat = DataFormat.TwosComplement)]
		public int nHaveItemNum
		{
			get
			{
				return this._nHaveItemNum;
			}
			set
			{
				this._nHaveItemNum = value;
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
	/// Two required strings at tags 1 and 2, each written length-prefixed.
	/// </summary>
	[Serializable, ProtoContract(Name = @"Msg_S_C_Less_View")]
	public class Msg_S_C_Less_View : IExtensible
	{
		#region Field

		private string _strCopyName;
		private string _strCoptEcs;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"strCopyName", DataFormat = DataFormat.Default)]
		public string strCopyName
		{
			get
			{
				return this._strCopyName;
			}
			set
			{
				this._strCopyName = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = @"strCoptEcs", DataFormat = DataFormat.Default)]
		public string strCoptEcs
		{
			get
			{
				return this._strCoptEcs;
			}
			set
			{
				this._strCoptEcs = value;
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
	/// One boss entry inside Msg_S_C_Send_Wzsd_Boss_Info. Every field is required, and nBossIsDead
	/// is an int rather than a bool, so any varint value can arrive in it, not just 0 or 1.
	/// </summary>
	[Serializable, ProtoContract(Name = @"sWzsdBossInfo")]
	public class sWzsdBossInfo : IExtensible
	{
		#region Field

		private string _strBossName;
		private int _nBossIsDead;
		private int _nBossReliveTime;
		private int _nSort;
		private int _nPosX;
		private int _nPosY;
		#endregion

		#region Property

		[ProtoMember(1, IsRequired = true, Name = @"strBossName", DataFormat = DataFormat.Default)]
		public string strBossName
		{
			get
			{
				return this._strBossName;
			}
			set
			{
				this._strBossName = value;
			}
		}

		[ProtoMember(2, IsRequired = true, Name = @"nBossIsDead", DataFormat = DataFormat.TwosComplement)]
		public int nBossIsDead
		{
			get
			{
				return this._nBossIsDead;
			}
			set
			{
				this._nBossIsDead = value;
			}
		}

		[ProtoMember(3, IsRequired = true, Name = @"nBossReliveTime", DataFormat = DataFormat.TwosComplement)]
		public int nBossReliveTime
		{
			get
			{
				return this._nBossReliveTime;
			}
			set
			{
				this._nBossReliveTime = value;
			}
		}

		[ProtoMember(4, IsRequired = true, Name = @"nSort", DataFormat = DataFormat.TwosComplement)]
		public int nSort
		{
			get
			{
				return this._nSort;
			}
			set
			{
				this._nSort = value;
			}
		}

		/// <summary>
		/// The coordinates are signed ints; under TwosComplement a negative coordinate encodes as
		/// ten bytes.
		/// </summary>
		[ProtoMember(5, IsRequired = true, Name = @"nPosX", DataFormat = DataFormat.TwosComplement)]
		public int nPosX
		{
			get
			{
				return this._nPosX;
			}
			set
			{
				this._nPosX = value;
			}
		}

		[ProtoMember(6, IsRequired = true, Name = @"nPosY", DataFormat = DataFormat.TwosComplement)]
		public int nPosY
		{
			get
			{
				return this._nPosY;
			}
			set
			{
				this._nPosY = value;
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

	[Serializable, ProtoContract(Name = @"Msg_S_C_Send_Wzsd_Boss_Info")]
	public class Msg_S_C_Send_Wzsd_Boss_Info : IExtensible
	{
		#region Field

		/// <summary>
		/// Each list entry is one length-delimited sWzsdBossInfo under repeated tag 1. On decode,
		/// entries are appended to this list, which is never null, in the order they arrive; an
		/// empty list sends nothing.
		/// </summary>
		private readonly List<sWzsdBossInfo> _bossList = new List<sWzsdBossInfo>();
		#endregion

		#region Property

		[ProtoMember(1, Name = @"bossList", DataFormat = DataFormat.Default)]
		public List<sWzsdBossInfo> bossList
		{
			get
			{
				return this._bossList;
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
