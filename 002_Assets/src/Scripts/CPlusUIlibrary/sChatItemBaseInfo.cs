/*
 * Twelve required ints at tags 1 to 12: nHp and nMp, then five base/Max pairs in which nAc, nMac,
 * nDc, nMc and nSc are each followed by their Max. Unlike the Boss namespace classes, it lives in
 * CPlusCommonMsg and declares every backing field, the extension store included, before the
 * properties. Each field is written even when 0, so an encoded instance always contains twelve
 * keys.
 */
using System;
using CPlusCommonMsg;
using ProtoBuf;

namespace CPlusCommonMsg
{
    [global::ProtoBuf.ProtoContract(Name=@"sChatItemBaseInfo")]
    [Serializable]
    public class sChatItemBaseInfo : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No validation: a pair whose base value exceeds its Max is stored and sent unchanged.
        /// </summary>
        private int _nHp;

        private int _nMp;

        private int _nAc;

        private int _nAcMax;

        private int _nMac;

        private int _nMacMax;

        private int _nDc;

        private int _nDcMax;

        private int _nMc;

        private int _nMcMax;

        private int _nSc;

        private int _nScMax;

        /// <summary>
        /// Extensible.GetExtensionObject creates this lazily. Fields with tags above 12 from a peer
        /// are kept here and re-emitted when this object is serialized.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nHp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nHp
        {
            get { return _nHp; }
            set { _nHp = value; }
        }

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nMp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMp
        {
            get { return _nMp; }
            set { _nMp = value; }
        }

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nAc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAc
        {
            get { return _nAc; }
            set { _nAc = value; }
        }

        /// <summary>
        /// Each Max property takes the tag right after its base value, so pairs sit next to each
        /// other in tag order: nAc at 3, nAcMax at 4.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nAcMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nAcMax
        {
            get { return _nAcMax; }
            set { _nAcMax = value; }
        }

        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"nMac", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMac
        {
            get { return _nMac; }
            set { _nMac = value; }
        }

        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nMacMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMacMax
        {
            get { return _nMacMax; }
            set { _nMacMax = value; }
        }

        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"nDc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDc
        {
            get { return _nDc; }
            set { _nDc = value; }
        }

        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"nDcMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDcMax
        {
            get { return _nDcMax; }
            set { _nDcMax = value; }
        }

        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"nMc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMc
        {
            get { return _nMc; }
            set { _nMc = value; }
        }

        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"nMcMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMcMax
        {
            get { return _nMcMax; }
            set { _nMcMax = value; }
        }

        /// <summary>
        /// nSc is tag 11, with key (11 &lt;&lt; 3) | 0 = 0x58, so a value of 25 encodes as 58 19.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"nSc", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nSc
        {
            get { return _nSc; }
            set { _nSc = value; }
        }

        /// <summary>
        /// Tag 12 is the highest here. Renumbering any field would break decoding by peers built
        /// against these tags.
        /// </summary>
        [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"nScMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nScMax
        {
            get { return _nScMax; }
            set { _nScMax = value; }
        }

        /// <summary>
        /// An explicit interface implementation, so it is reachable only through an IExtensible
        /// reference. With createIfMissing false, it returns the current store, which may be null.
        /// </summary>
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
