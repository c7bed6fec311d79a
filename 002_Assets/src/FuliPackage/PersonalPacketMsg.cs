/*
 * Defines protobuf-net contracts for the FuLiPackageMsg messages, and the GDefine alias is just
 * another name for this same namespace. sLevelFuLiList groups nLevel and nRebornLevel with a
 * reward item list and strBtn, and Msg_S_C_LevelFuLi_Send_Item sends a list of those rows.
 * Msg_S_C_View_Info combines sActivityInfo rows, sAwardSendInfo rows and nNowHavePoint in one
 * message. Msg_C_S_Give_Award and Msg_S_C_Award_Success each carry only an nBoxId, the same field
 * name and type that sAwardSendInfo uses.
 */
using GDefine = FuLiPackageMsg;

namespace FuLiPackageMsg
{  /// <summary>
   ///    等级福利礼包  个人礼包
   /// </summary>
  /// <summary>
  ///    等级福利礼包
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sLevelFuLiList")]
  public partial class sLevelFuLiList : global::ProtoBuf.IExtensible
  {
    private int _nLevel;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nLevel
    {
      get { return _nLevel; }
      set { _nLevel = value; }
    }
    private int _nRebornLevel;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nRebornLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nRebornLevel
    {
      get { return _nRebornLevel; }
      set { _nRebornLevel = value; }
    }
    /// <summary>
    /// Elements are named through the GDefine alias, so sRewardsItemList resolves inside
    /// FuLiPackageMsg. Because the list is readonly and getter-only, decoding appends entries to it
    /// instead of replacing it.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GDefine.sRewardsItemList> _listItem = new global::System.Collections.Generic.List<GDefine.sRewardsItemList>();

    [global::ProtoBuf.ProtoMember(3, Name=@"listItem", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GDefine.sRewardsItemList> listItem
    {
      get { return _listItem; }
    }

    private string _strBtn;

    /// <summary>
    /// Strings with DataFormat.Default are written as length-prefixed UTF-8 fields.
    /// </summary>
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"strBtn", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strBtn
    {
      get { return _strBtn; }
      set { _strBtn = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_LevelFuLi_Send_Item")]
  public partial class Msg_S_C_LevelFuLi_Send_Item : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the message's only field, and an empty list writes nothing, so a message with no
    /// rows serializes to zero bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sLevelFuLiList> _listLimit = new global::System.Collections.Generic.List<FuLiPackageMsg.sLevelFuLiList>();

    [global::ProtoBuf.ProtoMember(1, Name=@"listLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FuLiPackageMsg.sLevelFuLiList> listLimit
    {
      get { return _listLimit; }
    }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  ///    活跃度
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sActivityInfo")]
  public partial class sActivityInfo : global::ProtoBuf.IExtensible
  {
    private string _strName;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"strName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strName
    {
      get { return _strName; }
      set { _strName = value; }
    }
    private int _nHaveCount;

    /// <summary>
    /// nHaveCount and nNeedCount are sent as raw counts. Nothing here compares them or caps
    /// nHaveCount at nNeedCount.
    /// </summary>
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nHaveCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nHaveCount
    {
      get { return _nHaveCount; }
      set { _nHaveCount = value; }
    }
    private int _nNeedCount;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNeedCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedCount
    {
      get { return _nNeedCount; }
      set { _nNeedCount = value; }
    }
    private int _nGivePoint;

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nGivePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nGivePoint
    {
      get { return _nGivePoint; }
      set { _nGivePoint = value; }
    }
    private string _strIconId;

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"strIconId", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strIconId
    {
      get { return _strIconId; }
      set { _strIconId = value; }
    }
    /// <summary>
    /// This class does not check the values listed below, so any int, including one outside that
    /// list, is stored and sent unchanged.
    /// </summary>
    private int _nJoinType;

    /// <summary>
    ///   1 修炼场  2 历练场 3 宝图 4每日游戏
    /// </summary>
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"nJoinType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nJoinType
    {
      get { return _nJoinType; }
      set { _nJoinType = value; }
    }
    private string _strMainTitle;

    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"strMainTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strMainTitle
    {
      get { return _strMainTitle; }
      set { _strMainTitle = value; }
    }
    /// <summary>
    /// Optional tag 8: the backing field stays null while the tag is absent, and that null is the
    /// only record that the value was not set.
    /// </summary>
    private string _strSmallTitle;

    [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"strSmallTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strSmallTitle
    {
      // Readers never get null here, because an absent value reads as string.Empty. Use
      // strSmallTitleSpecified to tell an absent title from one that was sent empty.
      get { return _strSmallTitle ?? string.Empty; }
      set { _strSmallTitle = value; }
    }
    /// <summary>
    /// True exactly when the backing field is non-null. XmlIgnore and Browsable(false) keep this
    /// flag out of XML serialization and property grids.
    /// </summary>
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool strSmallTitleSpecified
    {
      get { return _strSmallTitle != null; }
      // Changes the field only when the requested state differs from the current one. If the field
      // is null and this is set to true, true == true, so the field becomes this.strSmallTitle,
      // which is string.Empty. If the field holds "x" and this is set to false, false == false, so
      // the field becomes null. Setting true while it holds "x" leaves it as it is.
      set { if (value == (_strSmallTitle == null)) _strSmallTitle = value ? this.strSmallTitle : (string)null; }
    }
    /// <summary>
    /// protobuf-net finds ShouldSerialize and Reset methods by member name, so these tie the
    /// writing of tag 8 to strSmallTitleSpecified. A title set to an empty string is still written.
    /// </summary>
    private bool ShouldSerializestrSmallTitle() { return strSmallTitleSpecified; }
    private void ResetstrSmallTitle() { strSmallTitleSpecified = false; }

    /// <summary>
    /// Tag 9 follows the same optional pattern as strSmallTitle. Null means absent, the getter maps
    /// null to string.Empty, and strScriptSpecified with its ShouldSerialize and Reset methods
    /// decides whether the tag is written.
    /// </summary>
    private string _strScript;

    [global::ProtoBuf.ProtoMember(9, IsRequired = false, Name=@"strScript", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strScript
    {
      get { return _strScript ?? string.Empty; }
      set { _strScript = value; }
    }
    [global::System.Xml.Serialization.XmlIgnore]
    [global::System.ComponentModel.Browsable(false)]
    public bool strScriptSpecified
    {
      get { return _strScript != null; }
      set { if (value == (_strScript == null)) _strScript = value ? this.strScript : (string)null; }
    }
    private bool ShouldSerializestrScript() { return strScriptSpecified; }
    private void ResetstrScript() { strScriptSpecified = false; }

    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  /// <summary>
  ///    礼包信息
  /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sAwardSendInfo")]
  public partial class sAwardSendInfo : global::ProtoBuf.IExtensible
  {
    private int _nBoxId;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nBoxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBoxId
    {
      get { return _nBoxId; }
      set { _nBoxId = value; }
    }
    /// <summary>
    /// nBoxState is a raw int; this class gives its values no meaning and does not check them.
    /// </summary>
    private int _nBoxState;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nBoxState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBoxState
    {
      get { return _nBoxState; }
      set { _nBoxState = value; }
    }
    private int _nNeedPoint;

    /// <summary>
    /// Nothing here compares nNeedPoint with Msg_S_C_View_Info.nNowHavePoint; both are sent as
    /// plain ints.
    /// </summary>
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNeedPoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNeedPoint
    {
      get { return _nNeedPoint; }
      set { _nNeedPoint = value; }
    }
    private int _nItemId;

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nItemId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItemId
    {
      get { return _nItemId; }
      set { _nItemId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_View_Info")]
  public partial class Msg_S_C_View_Info : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// ActivityList (tag 1) and AwardList (tag 2) are independent repeated fields. Their entries
    /// are not paired by index, and either list may be empty without affecting the other.
    /// </summary>
    private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sActivityInfo> _ActivityList = new global::System.Collections.Generic.List<FuLiPackageMsg.sActivityInfo>();

    [global::ProtoBuf.ProtoMember(1, Name=@"ActivityList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FuLiPackageMsg.sActivityInfo> ActivityList
    {
      get { return _ActivityList; }
    }

    private readonly global::System.Collections.Generic.List<FuLiPackageMsg.sAwardSendInfo> _AwardList = new global::System.Collections.Generic.List<FuLiPackageMsg.sAwardSendInfo>();

    [global::ProtoBuf.ProtoMember(2, Name=@"AwardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<FuLiPackageMsg.sAwardSendInfo> AwardList
    {
      get { return _AwardList; }
    }

    /// <summary>
    /// Required tag 3 is written after both lists, so a value of 0 is still sent.
    /// </summary>
    private int _nNowHavePoint;

    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"nNowHavePoint", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNowHavePoint
    {
      get { return _nNowHavePoint; }
      set { _nNowHavePoint = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Give_Award")]
  public partial class Msg_C_S_Give_Award : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// This is the only field, and because it is required, even an nBoxId of 0 is written, so the
    /// encoded message is never empty.
    /// </summary>
    private int _nBoxId;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nBoxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBoxId
    {
      get { return _nBoxId; }
      set { _nBoxId = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Award_Success")]
  public partial class Msg_S_C_Award_Success : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Same single-field layout as Msg_C_S_Give_Award, so the bytes of one decode as the other;
    /// only the contract name differs.
    /// </summary>
    private int _nBoxId;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nBoxId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nBoxId
    {
      get { return _nBoxId; }
      set { _nBoxId = value; }
    }
    /// <summary>
    /// Keeps any fields from the wire whose tags this class lacks, allocated only when the library
    /// asks with createIfMissing.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
