/*
 * Dungeon progress message of five required integers: a floor number, then two kill/total pairs,
 * one for bosses and one for small monsters, decoded by protobuf-net by field number.
 */
using System;
using ProtoBuf;

namespace TongTianTa
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_TongTianTaCopyInfo
	// Desc		: 通天塔副本进度

	[Serializable, ProtoContract(Name = @"Msg_S_C_TongTianTaCopyInfo")]
	public partial class Msg_S_C_TongTianTaCopyInfo : IExtensible
	{
		private int _nTongTianTaCengShu;
		/// <summary>
		/// Field 1 shares its name and number with Msg_S_C_TongTianTa_View.nTongTianTaCengShu.
		/// </summary>
		[ProtoMember(1, IsRequired = true, Name = @"nTongTianTaCengShu", DataFormat = DataFormat.TwosComplement)]
		public int nTongTianTaCengShu
		{
			get { return _nTongTianTaCengShu; }
			set { _nTongTianTaCengShu = value; }
		}

		private int _nKillBoss;
		/// <summary>
		/// Each kill count and its total sit in neighbouring fields: 1 boss killed out of 3 encodes
		/// as 0x10 0x01 0x18 0x03.
		/// </summary>
		[ProtoMember(2, IsRequired = true, Name = @"nKillBoss", DataFormat = DataFormat.TwosComplement)]
		public int nKillBoss
		{
			get { return _nKillBoss; }
			set { _nKillBoss = value; }
		}

		private int _nSumBoss;
		[ProtoMember(3, IsRequired = true, Name = @"nSumBoss", DataFormat = DataFormat.TwosComplement)]
		public int nSumBoss
		{
			get { return _nSumBoss; }
			set { _nSumBoss = value; }
		}

		private int _nKillSmallMonster;
		/// <summary>
		/// Fields 4 and 5 repeat the boss pattern for small monsters under tags 0x20 and 0x28, and
		/// each is written even when it is 0.
		/// </summary>
		[ProtoMember(4, IsRequired = true, Name = @"nKillSmallMonster", DataFormat = DataFormat.TwosComplement)]
		public int nKillSmallMonster
		{
			get { return _nKillSmallMonster; }
			set { _nKillSmallMonster = value; }
		}

		private int _nSumSmallMonster;
		[ProtoMember(5, IsRequired = true, Name = @"nSumSmallMonster", DataFormat = DataFormat.TwosComplement)]
		public int nSumSmallMonster
		{
			get { return _nSumSmallMonster; }
			set { _nSumSmallMonster = value; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
