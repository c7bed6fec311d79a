/*
 * Seven required ints at tags 1 to 7: nLive, followed by three Min/Max pairs. The class stores
 * what it receives, and nothing here checks that a Min field is at most its Max. Every field is
 * written even when 0, so an encoded instance always has seven keys.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Sum_Attri")]
    [Serializable]
    public class Msg_S_C_Sum_Attri : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Each backing field starts at 0, which is also the value a required field is sent as if
        /// it was never set.
        /// </summary>
        private int _nLive;
        private int _nMinAttack;
        private int _nMaxAttack;
        private int _nMinDefense;
        private int _nMaxDefense;
        /// <summary>
        /// nMinmDefense and nMaxmDefense form a third pair, separate from nMinDefense and
        /// nMaxDefense, at tags 6 and 7.
        /// </summary>
        private int _nMinmDefense;
        private int _nMaxmDefense;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nLive", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLive
        {
            get { return _nLive; }
            set { _nLive = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nMinAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinAttack
        {
            get { return _nMinAttack; }
            set { _nMinAttack = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nMaxAttack", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxAttack
        {
            get { return _nMaxAttack; }
            set { _nMaxAttack = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nMinDefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinDefense
        {
            get { return _nMinDefense; }
            set { _nMinDefense = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nMaxDefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxDefense
        {
            get { return _nMaxDefense; }
            set { _nMaxDefense = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"nMinmDefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinmDefense
        {
            get { return _nMinmDefense; }
            set { _nMinmDefense = value; }
        }
        /// <summary>
        /// The key for tag 7 is (7 &lt;&lt; 3) | 0 = 0x38, so an nMaxmDefense of 1000 encodes as 38
        /// E8 07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"nMaxmDefense", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMaxmDefense
        {
            get { return _nMaxmDefense; }
            set { _nMaxmDefense = value; }
        }

        /// <summary>
        /// Created lazily. It keeps unrecognised fields so that a re-encode returns them to the
        /// wire.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
