/*
 * Holds one string, strMapName, at protobuf-net tag 1, encoded as length-prefixed UTF-8. Unknown
 * tags are kept in the extension object.
 */
using System;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_C_S_Fly")]
    [Serializable]
    public class Msg_C_S_Fly : global::ProtoBuf.IExtensible
    {
        private string _strMapName;
        
        /// <summary>
        /// The tag number, not the property name, identifies this field on the wire. Renaming is
        /// harmless, but renumbering breaks decoding by the peer.
        /// </summary>
        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strMapName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strMapName
        {
            get { return _strMapName; }
            set { _strMapName = value; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
