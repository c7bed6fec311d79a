/*
 * Ranking page message with a required page number and that page's rows as sRankList entries;
 * TowerSystem.Req_RankInfo sends a page number as text on the TongTianTa lua channel.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TongTianTaRank
	// Desc		: 通天塔排行

	[Serializable, ProtoContract(Name = @"Msg_S_C_TongTianTaRank")]
	public partial class Msg_S_C_TongTianTaRank : IExtensible
	{
		private int _nPage;
		[ProtoMember(1, IsRequired = true, Name = @"nPage", DataFormat = DataFormat.TwosComplement)]
		public int nPage
		{
			get { return _nPage; }
			set { _nPage = value; }
		}

		/// <summary>
		/// Repeated field 2 holds one length-prefixed sRankList per row under tag 0x12; the list is
		/// empty, not null, when no rows arrive.
		/// </summary>
		private readonly List<sRankList> _strRankList = new List<sRankList>();
		[ProtoMember(2, Name = @"strRankList", DataFormat = DataFormat.Default)]
		public List<sRankList> strRankList
		{
			get { return _strRankList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
