/*
 * A sub-message pairing a map name string at tag 1 with a required int, nHaveBoss, at tag 2.
 * Msg_S_C_Boss_Info carries a repeated list of it.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "sBossUpdateMap")]
    [Serializable]
    public class sBossUpdateMap : global::ProtoBuf.IExtensible
    {
        private string _strMapName;
        private int _nHaveBoss;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strMapName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strMapName
        {
            get { return _strMapName; }
            set { _strMapName = value; }
        }
        /// <summary>
        /// An int, not a bool: any value the peer sends is kept, and nothing here maps it to true
        /// or false. A value of 1 encodes as 10 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nHaveBoss", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nHaveBoss
        {
            get { return _nHaveBoss; }
            set { _nHaveBoss = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
