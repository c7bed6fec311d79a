/*
 * Declares one protobuf-net message with five required numeric fields, two of them 64-bit, all
 * encoded as plain varints and exposed through simple get and set.
 */
using System;
using ProtoBuf;

namespace NeiGong
{
	[Serializable, ProtoContract(Name="Msg_S_C_NeiGong_Interface_Info")]
	public class Msg_S_C_NeiGong_Interface_Info : IExtensible
	{
		private int _nNeiGongLevel;
		[ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nNeiGongLevel")]
		public int nNeiGongLevel
		{
			get
			{
				return this._nNeiGongLevel;
			}
			set
			{
				this._nNeiGongLevel = value;
			}
		}

		private long _nNeiGongNowExp;
		/// <summary>
		/// As a varint, a long value up to 127 costs one byte, and long.MaxValue costs nine.
		/// </summary>
		[ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nNeiGongNowExp")]
		public long nNeiGongNowExp
		{
			get
			{
				return this._nNeiGongNowExp;
			}
			set
			{
				this._nNeiGongNowExp = value;
			}
		}

		private long _nNeiGongNeedExp;
		[ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nNeiGongNeedExp")]
		public long nNeiGongNeedExp
		{
			get
			{
				return this._nNeiGongNeedExp;
			}
			set
			{
				this._nNeiGongNeedExp = value;
			}
		}

		private int _nNeiGongNum;
		[ProtoMember(4, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nNeiGongNum")]
		public int nNeiGongNum
		{
			get
			{
				return this._nNeiGongNum;
			}
			set
			{
				this._nNeiGongNum = value;
			}
		}

		private int _nCutPercent;
		/// <summary>
		/// Nothing here clamps this value, so 150 or -5 passes through encode and decode unchanged.
		/// </summary>
		[ProtoMember(5, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="nCutPercent")]
		public int nCutPercent
		{
			get
			{
				return this._nCutPercent;
			}
			set
			{
				this._nCutPercent = value;
			}
		}

		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
		}
	}
}
