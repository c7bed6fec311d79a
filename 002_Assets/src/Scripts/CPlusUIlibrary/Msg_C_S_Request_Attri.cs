/*
 * Requests with two required ints, nClassId at tag 1 and nMinId at tag 2, plus an extension store
 * that keeps fields it does not know.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_C_S_Request_Attri")]
    [Serializable]
    public class Msg_C_S_Request_Attri : global::ProtoBuf.IExtensible
    {
        private int _nClassId;
        private int _nMinId;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nClassId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nClassId
        {
            get { return _nClassId; }
            set { _nClassId = value; }
        }
        /// <summary>
        /// The key byte for tag 2 is (2 &lt;&lt; 3) | 0 = 0x10. An nMinId of 300 follows as the
        /// two-byte varint AC 02.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nMinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinId
        {
            get { return _nMinId; }
            set { _nMinId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
