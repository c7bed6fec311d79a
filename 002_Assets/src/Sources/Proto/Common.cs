/*
 * Declares one protobuf-net contract in the Common namespace that carries four required strings at
 * tags 1 to 4. It implements IExtensible so that unrecognized tags are kept in an extension
 * object.
 */
using System;
using ProtoBuf;
namespace Common
{
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name = @"Msg_S_C_Common_Answer_Acquire_Equip_Info")]
    public partial class Msg_S_C_Common_Answer_Acquire_Equip_Info : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// A public parameterless constructor, which protobuf-net can use to create the instance
        /// before it fills in fields.
        /// </summary>
        public Msg_S_C_Common_Answer_Acquire_Equip_Info() { }

        /// <summary>
        /// Each of the four string fields is required, so all four are written on every
        /// serialization, each as a length-prefixed UTF-8 value.
        /// </summary>
        private string _strMianJiaAcquireInfo;
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strMianJiaAcquireInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strMianJiaAcquireInfo
        {
            get { return _strMianJiaAcquireInfo; }
            set { _strMianJiaAcquireInfo = value; }
        }
        private string _strJianJiaAcquireInfo;
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"strJianJiaAcquireInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strJianJiaAcquireInfo
        {
            get { return _strJianJiaAcquireInfo; }
            set { _strJianJiaAcquireInfo = value; }
        }
        private string _strHuXiAcquireInfo;
        [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"strHuXiAcquireInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strHuXiAcquireInfo
        {
            get { return _strHuXiAcquireInfo; }
            set { _strHuXiAcquireInfo = value; }
        }
        private string _strZuShiAcquireInfo;
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"strZuShiAcquireInfo", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strZuShiAcquireInfo
        {
            get { return _strZuShiAcquireInfo; }
            set { _strZuShiAcquireInfo = value; }
        }
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
