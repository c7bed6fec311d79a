/*
 * Two required ints, nHaveBossGrade at tag 1 and nNeedBossGrade at tag 2. There is no logic here
 * relating them.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Success")]
    [Serializable]
    public class Msg_S_C_Success : global::ProtoBuf.IExtensible
    {
        private int _nHaveBossGrade;
        private int _nNeedBossGrade;
        
        /// <summary>
        /// Written even when 0. A negative value, which the int type allows, costs ten bytes under
        /// TwosComplement because it is not zigzag-encoded.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"nHaveBossGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nHaveBossGrade
        {
            get { return _nHaveBossGrade; }
            set { _nHaveBossGrade = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nNeedBossGrade", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedBossGrade
        {
            get { return _nNeedBossGrade; }
            set { _nNeedBossGrade = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
