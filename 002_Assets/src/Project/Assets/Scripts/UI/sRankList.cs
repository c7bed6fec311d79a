/*
 * A protobuf-net message for one ranked player: name (field 1), job (2) and sex (3), all required.
 * TowerUIDialog.AddRankData appends each page of these to one list and prints only strName,
 * numbered by position across all pages received so far.
 */
using System;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: sRankList
	// Desc		: 排行玩家

	[Serializable, ProtoContract(Name = @"sRankList")]
	public partial class sRankList : IExtensible
	{
		private string _strName;
		[ProtoMember(1, IsRequired = true, Name = @"strName", DataFormat = DataFormat.Default)]
		public string strName
		{
			get { return _strName; }
			set { _strName = value; }
		}

		private int _nJob;
		[ProtoMember(2, IsRequired = true, Name = @"nJob", DataFormat = DataFormat.TwosComplement)]
		public int nJob
		{
			get { return _nJob; }
			set { _nJob = value; }
		}

		private int _nSex;
		[ProtoMember(3, IsRequired = true, Name = @"nSex", DataFormat = DataFormat.TwosComplement)]
		public int nSex
		{
			get { return _nSex; }
			set { _nSex = value; }
		}
		/// <summary>
		/// Keeps fields that the contract does not name, so they survive deserialising and
		/// reserialising.
		/// </summary>
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
