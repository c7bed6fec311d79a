/*
 * Defines the guild contracts: an attribute record of six ints, a message carrying a current and a
 * next list of those records, and a set of one- or two-field messages holding names, a flag, an
 * amount, a position, a string identifier or a donation total. None of the messages refers to
 * another except through sGuildAttrInfo. Every scalar member is required and written even at its
 * default, and every class keeps unknown tags in its own extension store so they survive a read
 * and a rewrite.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace GuildMsg
{
    //公会属性信息
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"sGuildAttrInfo")]
    public partial class sGuildAttrInfo : global::ProtoBuf.IExtensible
    {
        public sGuildAttrInfo() {}
        
        private int _mDC;
        /// <summary>
        /// The six ints sit at tags 1 to 6, and nothing here relates a field to its Max
        /// counterpart. Because all six are required, even an all-zero record costs twelve bytes,
        /// one key byte and one value byte per tag.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"mDC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mDC
        {
            get { return _mDC; }
            set { _mDC = value; }
        }
        private int _mDCMax;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"mDCMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mDCMax
        {
            get { return _mDCMax; }
            set { _mDCMax = value; }
        }
        private int _mMC;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"mMC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mMC
        {
            get { return _mMC; }
            set { _mMC = value; }
        }
        private int _mMCMax;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"mMCMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mMCMax
        {
            get { return _mMCMax; }
            set { _mMCMax = value; }
        }
        private int _mSC;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"mSC", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mSC
        {
            get { return _mSC; }
            set { _mSC = value; }
        }
        private int _mSCMax;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"mSCMax", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int mSCMax
        {
            get { return _mSCMax; }
            set { _mSCMax = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Guild_Send_Attr")]
    public partial class Msg_S_C_Guild_Send_Attr : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// Both lists are created empty along with the object, so callers add records with Add
        /// rather than assigning a new list.
        /// </summary>
        public Msg_S_C_Guild_Send_Attr() {}
    
        /// <summary>
        /// curAttrInfo at tag 1 and nextAttrInfo at tag 2 are separate repeated fields with no
        /// length link, so a reader that pairs entries by index must handle lists of different
        /// sizes, including either one being empty.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sGuildAttrInfo> _curAttrInfo = new global::System.Collections.Generic.List<sGuildAttrInfo>();
        [global::ProtoBuf.ProtoMember(1, Name=@"curAttrInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGuildAttrInfo> curAttrInfo
        {
            get { return _curAttrInfo; }
        }
    
        /// <summary>
        /// Appended to in place like curAttrInfo, so merging a second message into the same
        /// instance grows both lists.
        /// </summary>
        private readonly global::System.Collections.Generic.List<sGuildAttrInfo> _nextAttrInfo = new global::System.Collections.Generic.List<sGuildAttrInfo>();
        [global::ProtoBuf.ProtoMember(2, Name=@"nextAttrInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public System.Collections.Generic.List<sGuildAttrInfo> nextAttrInfo
        {
            get { return _nextAttrInfo; }
        }
    
        /// <summary>
        /// Unknown tags read into this message stay with this instance and are written back when it
        /// is serialized again.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guild_Invite_Enter")]
    public partial class Msg_C_S_Guild_Invite_Enter : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guild_Invite_Enter() {}
        
        private string _strTargetName;
        /// <summary>
        /// The target is identified only by this string, written as length-prefixed UTF-8 under tag
        /// 1.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strTargetName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strTargetName
        {
            get { return _strTargetName; }
            set { _strTargetName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Guild_BeInvite_Enter")]
    public partial class Msg_S_C_Guild_BeInvite_Enter : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Guild_BeInvite_Enter() {}
        
        private string _strGuildName;
        /// <summary>
        /// Tags 1 and 2 carry two separate strings; swapping their numbers would make each be read
        /// into the other's property.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strGuildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strGuildName
        {
            get { return _strGuildName; }
            set { _strGuildName = value; }
        }
        private string _strPlayerName;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strPlayerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strPlayerName
        {
            get { return _strPlayerName; }
            set { _strPlayerName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guild_Force_Enter")]
    public partial class Msg_C_S_Guild_Force_Enter : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guild_Force_Enter() {}
        
        private string _strGuildName;
        /// <summary>
        /// Same single string at tag 1 as Msg_C_S_Guild_Invite_Enter, so the two messages share a
        /// wire layout and only the chosen type separates a guild name from a target name.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strGuildName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strGuildName
        {
            get { return _strGuildName; }
            set { _strGuildName = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guild_Enter_Result")]
    public partial class Msg_C_S_Guild_Enter_Result : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guild_Enter_Result() {}
        
        private bool _bSuccess;
        /// <summary>
        /// A bool is sent as a varint 0 or 1; being required, a false result still produces the two
        /// bytes 0x08 0x00 rather than an empty message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"bSuccess", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool bSuccess
        {
            get { return _bSuccess; }
            set { _bSuccess = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guild_Notify_Donate")]
    public partial class Msg_C_S_Guild_Notify_Donate : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guild_Notify_Donate() {}
        
        private int _nMoney;
        /// <summary>
        /// nMoney is not range-checked here; as a TwosComplement varint an amount of 100 costs one
        /// byte after the key, while a negative amount would take ten.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nMoney", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nMoney
        {
            get { return _nMoney; }
            set { _nMoney = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
  
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guild_Add_Depot_Item")]
    public partial class Msg_C_S_Guild_Add_Depot_Item : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guild_Add_Depot_Item() {}
        
        private int _nPos;
        /// <summary>
        /// nPos is a plain int at tag 1; which container it indexes is decided by the code that
        /// handles the message.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nPos", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nPos
        {
            get { return _nPos; }
            set { _nPos = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_C_S_Guild_Take_Depot_Item")]
    public partial class Msg_C_S_Guild_Take_Depot_Item : global::ProtoBuf.IExtensible
    {
        public Msg_C_S_Guild_Take_Depot_Item() {}
        
        private string _nIdentID;
        /// <summary>
        /// Declared as a string, so tag 1 uses the length-delimited wire type; changing the
        /// property to an int would switch it to a varint and the other side could no longer decode
        /// it.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nIdentID", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string nIdentID
        {
            get { return _nIdentID; }
            set { _nIdentID = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Guild_Update_Donation")]
    public partial class Msg_S_C_Guild_Update_Donation : global::ProtoBuf.IExtensible
    {
        public Msg_S_C_Guild_Update_Donation() {}
        
        private int _nDonation;
        /// <summary>
        /// A single required int at tag 1, so a zero total is still sent as 0x08 0x00.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nDonation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDonation
        {
            get { return _nDonation; }
            set { _nDonation = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }
}
