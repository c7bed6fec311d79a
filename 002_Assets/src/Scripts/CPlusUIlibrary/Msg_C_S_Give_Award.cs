/*
 * Sends two required ints, nMult at tag 1 and nID at tag 2. Both are written even when 0, and the
 * peer reads them by tag, not by declaration order.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_C_S_Give_Award")]
    [Serializable]
    public class Msg_C_S_Give_Award : global::ProtoBuf.IExtensible
    {
        private int _nMult;
        private int _nID;

        /// <summary>
        /// Worked example: a message with nMult 2 and nID 5 encodes as 08 02 10 05, since the
        /// varint keys are (1 &lt;&lt; 3) | 0 = 0x08 and (2 &lt;&lt; 3) | 0 = 0x10.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nMult", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMult
        {
            get { return _nMult; }
            set { _nMult = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            get { return _nID; }
            set { _nID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
