/*
 * A protobuf-net message of eight required ints, numbered 1 to 7 and then 9, with no tag 8
 * declared. Each field is written even when 0, so an encoded instance carries all eight keys. The
 * class only stores values and derives nothing from them.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Open_Boss_Grade")]
    [Serializable]
    public class Msg_S_C_Open_Boss_Grade : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// No range checks: any int the peer sends, negatives included, is stored as it is.
        /// </summary>
        private int _nClassId;
        private int _nMinId;
        private int _nLevel;
        private int _nCanGetGrade;
        private int _nNeedGold;
        private int _nHaveGrade;
        private int _nNeedGrade;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nClassId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nClassId
        {
            get { return _nClassId; }
            set { _nClassId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nMinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMinId
        {
            get { return _nMinId; }
            set { _nMinId = value; }
        }
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nCanGetGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCanGetGrade
        {
            get { return _nCanGetGrade; }
            set { _nCanGetGrade = value; }
        }
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nNeedGold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedGold
        {
            get { return _nNeedGold; }
            set { _nNeedGold = value; }
        }
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"nHaveGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nHaveGrade
        {
            get { return _nHaveGrade; }
            set { _nHaveGrade = value; }
        }
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"nNeedGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedGrade
        {
            get { return _nNeedGrade; }
            set { _nNeedGrade = value; }
        }
        /// <summary>
        /// Numbered 9, not 8. An incoming tag-8 field has no property, so it lands in the extension
        /// object, while nShopType reads only tag 9.
        /// </summary>
        private int _nShopType;
        /// <summary>
        /// Tag 9 gives the key (9 &lt;&lt; 3) | 0 = 0x48, so an nShopType of 3 encodes as 48 03.
        /// </summary>
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"nShopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nShopType
        {
            get { return _nShopType; }
            set { _nShopType = value; }
        }

        /// <summary>
        /// Extensible.GetExtensionObject creates this lazily when createIfMissing is true. It holds
        /// the raw bytes of unknown fields, so re-encoding the message reproduces them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
