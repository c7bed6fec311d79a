/*
 * A sub-message for one award entry: required ints nItemId, nCount and nBind at tags 1 to 3. It is
 * the element type of awardlist in Msg_S_C_Person_Boss_Info and Msg_S_C_Send_Award_List.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "sPersonBossAward")]
    [Serializable]
    public class sPersonBossAward : global::ProtoBuf.IExtensible
    {
        private int _nItemId;
        private int _nCount;
        private int _nBind;

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemId
        {
            get { return _nItemId; }
            set { _nItemId = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nCount
        {
            get { return _nCount; }
            set { _nCount = value; }
        }
        /// <summary>
        /// nBind is an int, not a bool, so any value the peer sends is kept. An entry with item 5,
        /// count 2 and nBind 1 encodes as 08 05 10 02 18 01.
        /// </summary>
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"nBind", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nBind
        {
            get { return _nBind; }
            set { _nBind = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
