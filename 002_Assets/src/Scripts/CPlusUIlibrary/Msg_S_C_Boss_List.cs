/*
 * Carries a repeated list of sBossInfo at tag 1, where each element goes on the wire as its own
 * tag-1 entry.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Boss_List")]
    [Serializable]
    public class Msg_S_C_Boss_List : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Getter-only readonly list. Callers add to it before sending, and decoding appends every
        /// tag-1 entry in order.
        /// </summary>
        private readonly System.Collections.Generic.List<sBossInfo> _bosslist = new System.Collections.Generic.List<sBossInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"bosslist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sBossInfo> bosslist
        {
            get { return _bosslist; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
