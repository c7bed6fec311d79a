/*
 * Carries one required int, nID, under protobuf-net wire tag 1. The extension object keeps any
 * tags this class does not declare, so they survive a decode and re-encode.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_C_S_Choise_Boss")]
    [Serializable]
    public class Msg_C_S_Choise_Boss : global::ProtoBuf.IExtensible
    {
        private int _nID;

        /// <summary>
        /// IsRequired makes the value go on the wire even when it is 0.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nID
        {
            get { return _nID; }
            set { _nID = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
