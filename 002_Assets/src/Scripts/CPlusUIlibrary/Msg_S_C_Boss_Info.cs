/*
 * Describes one boss: a required name and id at tags 1 and 2, then two repeated lists, sBossDrop
 * entries at tag 3 and sBossUpdateMap entries at tag 4. The lists are created with the object and
 * have no setter, so the deserializer fills them by adding to the existing instance instead of
 * assigning a new one.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Boss_Info")]
    [Serializable]
    public class Msg_S_C_Boss_Info : global::ProtoBuf.IExtensible
    {
        private string _strName;
        private int _nBossId;
        /// <summary>
        /// Readonly and set here, so dropList is never null. An empty list writes nothing for tag
        /// 3.
        /// </summary>
        private readonly System.Collections.Generic.List<sBossDrop> _dropList = new System.Collections.Generic.List<sBossDrop>();

        private readonly System.Collections.Generic.List<sBossUpdateMap> _updatemap = new System.Collections.Generic.List<sBossUpdateMap>();

        [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string strName
        {
            get { return _strName; }
            set { _strName = value; }
        }
        [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"nBossId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nBossId
        {
            get { return _nBossId; }
            set { _nBossId = value; }
        }
        [global::ProtoBuf.ProtoMember(3, Name = @"dropList", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sBossDrop> dropList
        {
            get { return _dropList; }
        }

        /// <summary>
        /// Not required: if tag 4 is absent, updatemap stays empty after decoding, and several
        /// tag-4 entries are appended in the order they arrive.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, Name = @"updatemap", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sBossUpdateMap> updatemap
        {
            get { return _updatemap; }
        }

        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
