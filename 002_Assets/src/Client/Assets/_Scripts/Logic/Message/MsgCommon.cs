/*
 * Defines protobuf-net message contracts in the Common namespace, each holding one or a few scalar
 * fields or a single repeated list of a nested contract. Three classes are only list wrappers
 * whose element contracts are declared here as well: sCommonFlyMapInfo, sBossDropList and
 * sLevelOpenInfo. Every scalar field is marked IsRequired, so zeros, false values and empty
 * strings are still written. Every class keeps undeclared tags in an extension object so they
 * survive a re-encode. Several classes share an identical layout, so the bytes alone cannot tell
 * them apart and the decoder has to be told the target type.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using Common;
using ProtoBuf;

namespace Common
{
    /// <summary>
    /// Holds an int nType at tag 1, two longs at tags 2 and 3, and an int nReason at tag 4.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_ResUpdate")]
    public class Msg_S_C_ResUpdate : IExtensible
    {
        /// <summary>
        /// The nested enum is not used by any property, since nType is a plain int. To compare
        /// them, cast first, e.g. (Type)msg.nType == Type.Round when nType is 2. Values other than
        /// 1 and 2 still decode without error.
        /// </summary>
        public enum Type
        {
            Reborn = 1,
            Round = 2,
        }

        private int _nType;
        /// <summary>
        /// Encoded as 64-bit varints, so the full long range goes through; a negative value takes
        /// ten bytes.
        /// </summary>
        private long _nCurVal;
        private long _nChangeVal;
        private int _nReason;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nType")]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nCurVal")]
        public long nCurVal
        {
            get { return _nCurVal; }
            set { _nCurVal = value; }
        }

        /// <summary>
        /// Nothing in this class ties nChangeVal to nCurVal; each is set and sent on its own.
        /// </summary>
        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nChangeVal")]
        public long nChangeVal
        {
            get { return _nChangeVal; }
            set { _nChangeVal = value; }
        }

        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nReason")]
        public int nReason
        {
            get { return _nReason; }
            set { _nReason = value; }
        }

        /// <summary>
        /// Like every GetExtensionObject in this file, it creates the backing object lazily and
        /// only when createIfMissing is true.
        /// </summary>
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single required int at tag 1. Zero is still written because of IsRequired.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Send_Server_Start_Day")]
    public class Msg_S_C_Send_Server_Start_Day : IExtensible
    {
        private int _nStartDay;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nStartDay")]
        public int nStartDay
        {
            get { return _nStartDay; }
            set { _nStartDay = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of mapList. It holds five required fields: nIndex, strMapName, nType, nLevel
    /// and nRebornLevel.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sCommonFlyMapInfo")]
    public class sCommonFlyMapInfo : IExtensible
    {
        private int _nIndex;
        private string _strMapName;
        private int _nType;
        private int _nLevel;
        private int _nRebornLevel;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nIndex")]
        public int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }

        /// <summary>
        /// DataFormat.Default for a string gives a length-prefixed UTF-8 field.
        /// </summary>
        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strMapName")]
        public string strMapName
        {
            get { return _strMapName; }
            set { _strMapName = value; }
        }

        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nType")]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        [ProtoMember(4, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nLevel")]
        public int nLevel
        {
            get { return _nLevel; }
            set { _nLevel = value; }
        }

        [ProtoMember(5, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nRebornLevel")]
        public int nRebornLevel
        {
            get { return _nRebornLevel; }
            set { _nRebornLevel = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Its layout, a single required int at tag 1, is identical to that of
    /// Msg_C_S_Common_Fly_To_Map and Msg_C_D_Common_Round_Open. Bytes written by one decode cleanly
    /// as the others.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_S_Common_Fly")]
    public class Msg_C_S_Common_Fly : IExtensible
    {
        private int _nIndex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nIndex")]
        public int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A wrapper around one repeated field. The list is readonly and decoded in place; an empty
    /// list writes no bytes, and the decoder then produces an empty list, not null.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Send_Fly_Map_Info")]
    public class Msg_S_C_Common_Send_Fly_Map_Info : IExtensible
    {
        private readonly List<sCommonFlyMapInfo> _mapList = new List<sCommonFlyMapInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, DataFormat = DataFormat.Default, Name = @"mapList")]
        public List<sCommonFlyMapInfo> mapList
        {
            get { return _mapList; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Same wire shape as Msg_C_S_Common_Fly, and it differs only in class name.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_S_Common_Fly_To_Map")]
    public class Msg_C_S_Common_Fly_To_Map : IExtensible
    {
        private int _nIndex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nIndex")]
        public int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Both fields are strings, including strMapID, so any text goes through unchanged. Neither is
    /// checked against the other here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_S_Common_Fly_To_Npc")]
    public class Msg_C_S_Common_Fly_To_Npc : IExtensible
    {
        private string _strNpcName;
        private string _strMapID;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default,
            Name = @"strNpcName")]
        public string strNpcName
        {
            get { return _strNpcName; }
            set { _strNpcName = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strMapID")]
        public string strMapID
        {
            get { return _strMapID; }
            set { _strMapID = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A 32-bit signed value at tag 1, so it cannot hold anything beyond int range.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Send_Current_Time")]
    public class Msg_S_C_Send_Current_Time : IExtensible
    {
        private int _int32CurrentTime;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"int32CurrentTime")]
        public int int32CurrentTime
        {
            get { return _int32CurrentTime; }
            set { _int32CurrentTime = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A bool is written as a varint of 0 or 1. Because of IsRequired, false is still sent.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Safe_Area_Change")]
    public class Msg_S_C_Common_Safe_Area_Change : IExtensible
    {
        private bool _bEnter;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name = @"bEnter")]
        public bool bEnter
        {
            get { return _bEnter; }
            set { _bEnter = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds a single required string at tag 1, with no validation in the contract.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_S_Fly_To")]
    public class Msg_C_S_Fly_To : IExtensible
    {
        private string _strFlyName;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strFlyName")]
        public string strFlyName
        {
            get { return _strFlyName; }
            set { _strFlyName = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single int at tag 1, the same shape as sBossDropList and Msg_S_C_Common_Client_Achieve.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_S_Send_Boss_Id")]
    public class Msg_C_S_Send_Boss_Id : IExtensible
    {
        private int _nMonId;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nMonId")]
        public int nMonId
        {
            get { return _nMonId; }
            set { _nMonId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Each element holds one item id. The list itself lives in Msg_S_C_Boss_Drop_List.droplist.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sBossDropList")]
    public class sBossDropList : IExtensible
    {
        private int _nItemId;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nItemId")]
        public int nItemId
        {
            get { return _nItemId; }
            set { _nItemId = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Duplicate ids in droplist are kept as separate elements, because the list does no
    /// de-duplication.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Boss_Drop_List")]
    public class Msg_S_C_Boss_Drop_List : IExtensible
    {
        private readonly List<sBossDropList> _droplist = new List<sBossDropList>();
        private IExtension extensionObject;

        [ProtoMember(1, DataFormat = DataFormat.Default, Name = @"droplist")]
        public List<sBossDropList> droplist
        {
            get { return _droplist; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A lone bool at tag 1, the same shape as Msg_S_C_Common_Safe_Area_Change.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Auto_Fight")]
    public class Msg_S_C_Common_Auto_Fight : IExtensible
    {
        private bool _bOpen;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name = @"bOpen")]
        public bool bOpen
        {
            get { return _bOpen; }
            set { _bOpen = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Element type of levelopenlist, with a string at tag 1 and two ints at tags 2 and 3.
    /// </summary>
    [Serializable, ProtoContract(Name = @"sLevelOpenInfo")]
    public class sLevelOpenInfo : IExtensible
    {
        private string _strName;
        private int _nOpenLevel;
        private int _nTrailer;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strName")]
        public string strName
        {
            get { return _strName; }
            set { _strName = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"nOpenLevel")]
        public int nOpenLevel
        {
            get { return _nOpenLevel; }
            set { _nOpenLevel = value; }
        }

        [ProtoMember(3, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nTrailer")]
        public int nTrailer
        {
            get { return _nTrailer; }
            set { _nTrailer = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// The elements are decoded in wire order into the readonly list; nothing sorts them by
    /// nOpenLevel.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Send_Level_Open")]
    public class Msg_S_C_Common_Send_Level_Open : IExtensible
    {
        private readonly List<sLevelOpenInfo> _levelopenlist = new List<sLevelOpenInfo>();
        private IExtension extensionObject;

        [ProtoMember(1, DataFormat = DataFormat.Default, Name = @"levelopenlist")]
        public List<sLevelOpenInfo> levelopenlist
        {
            get { return _levelopenlist; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// Holds a single required int at tag 1. Msg_C_D_Common_Sure_Times_Exp uses the same tag and
    /// type.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Times_Exp")]
    public class Msg_S_C_Common_Times_Exp : IExtensible
    {
        private int _nType;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nType")]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// It matches Msg_S_C_Common_Times_Exp field for field, so one nType value can be copied across
    /// unchanged.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_D_Common_Sure_Times_Exp")]
    public class Msg_C_D_Common_Sure_Times_Exp : IExtensible
    {
        private int _nType;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nType")]
        public int nType
        {
            get { return _nType; }
            set { _nType = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single string at tag 1, the same shape as Msg_C_S_Fly_To.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_S_Boss_Fly_To")]
    public class Msg_C_S_Boss_Fly_To : IExtensible
    {
        private string _strMapName;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strMapName")]
        public string strMapName
        {
            get { return _strMapName; }
            set { _strMapName = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// nSign is a plain int; no set of allowed values is enforced here.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Client_Achieve")]
    public class Msg_S_C_Common_Client_Achieve : IExtensible
    {
        private int _nSign;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nSign")]
        public int nSign
        {
            get { return _nSign; }
            set { _nSign = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }

    /// <summary>
    /// A single int at tag 1, laid out the same as the two fly request classes above.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_C_D_Common_Round_Open")]
    public class Msg_C_D_Common_Round_Open : IExtensible
    {
        private int _nIndex;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement, Name = @"nIndex")]
        public int nIndex
        {
            get { return _nIndex; }
            set { _nIndex = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// Two required strings at tags 1 and 2, written as length-prefixed UTF-8.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Answer_First_Pay_Tips")]
    public class Msg_S_C_Common_Answer_First_Pay_Tips : IExtensible
    {
        private string _strTitle;
        private string _strContent;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strTitle")]
        public string strTitle
        {
            get { return _strTitle; }
            set { _strTitle = value; }
        }

        [ProtoMember(2, IsRequired = true, DataFormat = DataFormat.Default, Name = @"strContent")]
        public string strContent
        {
            get { return _strContent; }
            set { _strContent = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
    
    /// <summary>
    /// A single int at tag 1; any value that fits an int is accepted.
    /// </summary>
    [Serializable, ProtoContract(Name = @"Msg_S_C_Common_Answer_If_Pay_Number")]
    public class Msg_S_C_Common_Answer_If_Pay_Number : IExtensible
    {
        private int _intValue;
        private IExtension extensionObject;

        [ProtoMember(1, IsRequired = true, DataFormat = DataFormat.TwosComplement,
            Name = @"intValue")]
        public int intValue
        {
            get { return _intValue; }
            set { _intValue = value; }
        }

        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        {
            return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
        }
    }
}
