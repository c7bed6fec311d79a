/*
 * Pairs a repeated sPersonBossAward list at tag 1 with a required int, ntime, at tag 2.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Send_Award_List")]
    [Serializable]
    public class Msg_S_C_Send_Award_List : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Readonly, so it is never null. An empty list writes no tag-1 entries, while ntime is
        /// still always written.
        /// </summary>
        private readonly System.Collections.Generic.List<sPersonBossAward> _awardlist = new System.Collections.Generic.List<sPersonBossAward>();

        [global::ProtoBuf.ProtoMember(1, Name = @"awardlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sPersonBossAward> awardlist
        {
            get { return _awardlist; }
        }

        private int _ntime;
        /// <summary>
        /// The key for tag 2 is 0x10. An ntime of 0 is still sent as 10 00 because the member is
        /// required.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"ntime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int ntime
        {
            get { return _ntime; }
            set { _ntime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
