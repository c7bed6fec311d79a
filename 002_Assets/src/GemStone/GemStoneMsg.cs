/*
 * Defines protobuf-net contracts for GemStoneMsg. sStoneItemInfo (nPos, nExp, nType) and
 * sStonePosInfo (nPos, nOpenCengShu) are row types that Msg_S_C_Gem_Stone_Pos_Exp and
 * Msg_S_C_Gem_Stone_Pos_Open_Info carry as lists. The Msg_C_S_ messages name positions:
 * Msg_C_S_Gem_Stone_Pos_Exp sends one nPos, Msg_C_S_Gem_Stone_Devour sends nPosDevour, nType and a
 * list of positions, and Msg_C_S_Gem_Stone_Set sends nPosSet, nType and nPos. Every field is a
 * required int except the repeated ones, and each class keeps unknown fields in its extension
 * object.
 */
namespace GemStoneMsg
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sStoneItemInfo")]
    public partial class sStoneItemInfo : global::ProtoBuf.IExtensible
    {
        private int _nPos;

        /// <summary>
        /// nPos is a raw int with no range check here. The same name recurs in sStonePosInfo and in
        /// several requests, which is the only link between them that this file shows.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPos
        {
            get { return _nPos; }
            set { _nPos = value; }
        }
        private int _nExp;

        /// <summary>
        /// nExp is a raw int; no level or cap is derived from it here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nExp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nExp
        {
            get { return _nExp; }
            set { _nExp = value; }
        }
        private int _nType;

        /// <summary>
        /// nType values carry no meaning in this class; they are copied through unchanged, as are
        /// the nType fields of the Devour and Set requests.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sStonePosInfo")]
    public partial class sStonePosInfo : global::ProtoBuf.IExtensible
    {
        private int _nPos;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPos
        {
            get { return _nPos; }
            set { _nPos = value; }
        }
        private int _nOpenCengShu;

        /// <summary>
        /// Sent as a plain varint; no relation to nPos or to sStoneItemInfo.nExp is enforced here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nOpenCengShu", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nOpenCengShu
        {
            get { return _nOpenCengShu; }
            set { _nOpenCengShu = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Gem_Stone_Pos_Exp")]
    public partial class Msg_C_S_Gem_Stone_Pos_Exp : global::ProtoBuf.IExtensible
    {
        private int _nPos;

        /// <summary>
        /// This is the only field, and because it is required, an nPos of 0 is still written and
        /// the message is never empty.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPos
        {
            get { return _nPos; }
            set { _nPos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Gem_Stone_Devour")]
    public partial class Msg_C_S_Gem_Stone_Devour : global::ProtoBuf.IExtensible
    {
        private int _nPosDevour;

        /// <summary>
        /// nPosDevour has its own tag, separate from posList. Nothing here stops it from also
        /// appearing in posList or checks posList for duplicates.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nPosDevour", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPosDevour
        {
            get { return _nPosDevour; }
            set { _nPosDevour = value; }
        }
        private int _nType;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }
        /// <summary>
        /// A repeated int without IsPacked, so each entry is written as its own tag-3 varint: [2,
        /// 5] becomes two fields, 3=2 then 3=5, read back in that order. The list is readonly and
        /// getter-only, so decoding appends to it, and an empty list writes nothing.
        /// </summary>
        private readonly global::System.Collections.Generic.List<int> _posList = new global::System.Collections.Generic.List<int>();

        [global::ProtoBuf.ProtoMember(3, Name = @"posList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public global::System.Collections.Generic.List<int> posList
        {
            get { return _posList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Gem_Stone_Set")]
    public partial class Msg_C_S_Gem_Stone_Set : global::ProtoBuf.IExtensible
    {
        private int _nPosSet;

        /// <summary>
        /// nPosSet (tag 1) and nPos (tag 3) are two distinct ints of the same type. Swapping them
        /// compiles but changes the message, and this class does not relate them in any way.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nPosSet", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPosSet
        {
            get { return _nPosSet; }
            set { _nPosSet = value; }
        }
        private int _nType;

        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }
        private int _nPos;

        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPos
        {
            get { return _nPos; }
            set { _nPos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Gem_Stone_Shop_Type")]
    public partial class Msg_S_C_Gem_Stone_Shop_Type : global::ProtoBuf.IExtensible
    {
        private int _nShopType;

        /// <summary>
        /// A single required int whose values are not interpreted here.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nShopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nShopType
        {
            get { return _nShopType; }
            set { _nShopType = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Gem_Stone_Pos_Exp")]
    public partial class Msg_S_C_Gem_Stone_Pos_Exp : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A getter-only readonly list, filled by appending one sStoneItemInfo per tag-1 entry; for
        /// a freshly decoded message, an empty list means no rows were sent.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemStoneMsg.sStoneItemInfo> _stoneItemList = new global::System.Collections.Generic.List<GemStoneMsg.sStoneItemInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"stoneItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemStoneMsg.sStoneItemInfo> stoneItemList
        {
            get { return _stoneItemList; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Gem_Stone_Pos_Open_Info")]
    public partial class Msg_S_C_Gem_Stone_Pos_Open_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Same pattern for sStonePosInfo rows: rows keep their wire order, and duplicate nPos
        /// values are not merged.
        /// </summary>
        private readonly global::System.Collections.Generic.List<GemStoneMsg.sStonePosInfo> _stonePosList = new global::System.Collections.Generic.List<GemStoneMsg.sStonePosInfo>();

        [global::ProtoBuf.ProtoMember(1, Name = @"stonePosList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public global::System.Collections.Generic.List<GemStoneMsg.sStonePosInfo> stonePosList
        {
            get { return _stonePosList; }
        }

        /// <summary>
        /// Keeps fields whose tags are not declared here so they survive a decode and re-encode;
        /// created only when createIfMissing is true.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
    
}
