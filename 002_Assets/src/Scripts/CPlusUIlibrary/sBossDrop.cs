/*
 * A sub-message holding one required int, nItemId, at tag 1. Msg_S_C_Boss_Info and
 * Msg_S_C_Person_Boss_Info carry it in their repeated dropList.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "sBossDrop")]
    [Serializable]
    public class sBossDrop : global::ProtoBuf.IExtensible
    {
        private int _nItemId;

        /// <summary>
        /// Inside each list element, an nItemId of 7 encodes as 08 07.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nItemId
        {
            get { return _nItemId; }
            set { _nItemId = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
