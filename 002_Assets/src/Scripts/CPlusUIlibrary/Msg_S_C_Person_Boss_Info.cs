/*
 * Describes a personal boss entry: a required name and id at tags 1 and 2, a repeated sBossDrop
 * list at tag 3, seven required ints at tags 4 to 10, and a repeated sPersonBossAward list at tag
 * 11. Backing fields sit next to their properties, and only the tag numbers, not the declaration
 * order, decide how fields are matched. Both lists are readonly, so decoding appends into them and
 * they are never null.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Boss
{
    [global::ProtoBuf.ProtoContract(Name = "Msg_S_C_Person_Boss_Info")]
    [Serializable]
    public class Msg_S_C_Person_Boss_Info : global::ProtoBuf.IExtensible
    {
        private string _strName;
        private int _nBossId;
        /// <summary>
        /// An empty list emits nothing, so a receiver sees no tag 3 at all. Each drop entry is
        /// decoded as an sBossDrop and added here.
        /// </summary>
        private readonly System.Collections.Generic.List<sBossDrop> _dropList = new System.Collections.Generic.List<sBossDrop>();

        private readonly System.Collections.Generic.List<sPersonBossAward> _awardlist = new System.Collections.Generic.List<sPersonBossAward>();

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
        /// Starts the block of required ints at tag 4. The tag, not the position after the list,
        /// identifies the field on the wire.
        /// </summary>
        private int _nNeedReel;
        /// <summary>
        /// The key for tag 4 is (4 &lt;&lt; 3) | 0 = 0x20, so an nNeedReel of 10 encodes as 20 0A.
        /// </summary>
        [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"nNeedReel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedReel
        {
            get { return _nNeedReel; }
            set { _nNeedReel = value; }
        }
        private int _nHaveReel;
        [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"nHaveReel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nHaveReel
        {
            get { return _nHaveReel; }
            set { _nHaveReel = value; }
        }
        private int _nNeedLevel;
        [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"nNeedLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedLevel
        {
            get { return _nNeedLevel; }
            set { _nNeedLevel = value; }
        }
        /// <summary>
        /// Like its neighbours, this is written even when 0, so the receiver cannot tell a 0 that
        /// was set from one that was never assigned.
        /// </summary>
        private int _nNeedReborn;
        [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"nNeedReborn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedReborn
        {
            get { return _nNeedReborn; }
            set { _nNeedReborn = value; }
        }
        private int _nNeedGongJi;
        [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"nNeedGongJi", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nNeedGongJi
        {
            get { return _nNeedGongJi; }
            set { _nNeedGongJi = value; }
        }
        private int _nDisplayType;
        [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"nDisplayType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nDisplayType
        {
            get { return _nDisplayType; }
            set { _nDisplayType = value; }
        }

        /// <summary>
        /// Tag 10 is the last required int. Its key, (10 &lt;&lt; 3) | 0 = 0x50, still fits in one
        /// byte, as the key of any tag up to 15 does.
        /// </summary>
        private int _nShopType;
        [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"nShopType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
        public int nShopType
        {
            get { return _nShopType; }
            set { _nShopType = value; }
        }

        /// <summary>
        /// Repeated, not required: a message with no awards decodes to an empty awardlist, never to
        /// null.
        /// </summary>
        [global::ProtoBuf.ProtoMember(11, Name = @"awardlist", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<sPersonBossAward> awardlist
        {
            get { return _awardlist; }
        }

        /// <summary>
        /// Keeps unknown tags, such as ones above 11, so that forwarding this object re-emits them.
        /// </summary>
        private global::ProtoBuf.IExtension extensionObject;
        global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

}
