/*
 * Two required ints, nDoubleCost at tag 1 and nLeftTime at tag 2, both always present on the wire.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Win")]
    [Serializable]
    public class Msg_S_C_Win : global::ProtoBuf.IExtensible
    {
        private int _nDoubleCost;
        private int _nLeftTime;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nDoubleCost", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDoubleCost
        {
            get { return _nDoubleCost; }
            set { _nDoubleCost = value; }
        }
        /// <summary>
        /// An nLeftTime of 60 encodes as 10 3C. The class attaches no unit or timer behaviour to
        /// the value.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nLeftTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLeftTime
        {
            get { return _nLeftTime; }
            set { _nLeftTime = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
