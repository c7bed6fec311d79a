/*
 * Four required ints at tags 1 to 4, all written even when 0. The class does not compare the
 * fields, so any relation between a kill count and its need value is left to the code that reads
 * them.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Real_Time_Info")]
    [Serializable]
    public class Msg_S_C_Real_Time_Info : global::ProtoBuf.IExtensible
    {
        private int _nNeedKillBoss;
        private int _nNeddKillMon;
        private int _nKillBossNum;
        private int _nKillMonNum;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nNeedKillBoss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedKillBoss
        {
            get { return _nNeedKillBoss; }
            set { _nNeedKillBoss = value; }
        }
        /// <summary>
        /// The spelling nNeddKillMon appears only in the contract Name used for schema naming. The
        /// binary wire uses tag 2, so the spelling does not affect decoding.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nNeddKillMon", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeddKillMon
        {
            get { return _nNeddKillMon; }
            set { _nNeddKillMon = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nKillBossNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nKillBossNum
        {
            get { return _nKillBossNum; }
            set { _nKillBossNum = value; }
        }
        /// <summary>
        /// The key for tag 4 is 0x20, so an nKillMonNum of 150 encodes as 20 96 01, with 150
        /// needing two varint bytes.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nKillMonNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nKillMonNum
        {
            get { return _nKillMonNum; }
            set { _nKillMonNum = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
