/*
 * Defines the protobuf-net contracts for the GoldTask messages. sRewardList pairs nItemID with
 * nNum. Msg_S_C_Send_View_Info carries nLeftCount, strDesc, nTaskState, strNpcName and a list of
 * sRewardList rows. The ProtoMember tag numbers fix the wire layout, not the property names or the
 * order of declaration, so changing a tag breaks compatibility with whatever encodes or decodes
 * the same message.
 */
namespace GoldTask
{  /// <summary>
   ///    本日黄金任务 接收方
   /// </summary>
   /// <summary>
   ///    奖励
   /// </summary>
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"sRewardList")]
  public partial class sRewardList : global::ProtoBuf.IExtensible
  {
    private int _nItemID;

    /// <summary>
    /// Tag 1 is encoded as a plain varint. IsRequired makes protobuf-net write it even when it is
    /// 0, and a negative value takes ten bytes on the wire.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nItemID
    {
      get { return _nItemID; }
      set { _nItemID = value; }
    }
    private int _nNum;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"nNum", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nNum
    {
      get { return _nNum; }
      set { _nNum = value; }
    }
    /// <summary>
    /// Holds fields read from the wire whose tags this class does not declare, so they are written
    /// back out when the object is serialized again. The library creates it lazily, only when
    /// createIfMissing is true.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Msg_S_C_Send_View_Info")]
  public partial class Msg_S_C_Send_View_Info : global::ProtoBuf.IExtensible
  {
    private int _nLeftCount;

    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nLeftCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nLeftCount
    {
      get { return _nLeftCount; }
      set { _nLeftCount = value; }
    }
    private string _strDesc;

    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"strDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strDesc
    {
      get { return _strDesc; }
      set { _strDesc = value; }
    }
    /// <summary>
    /// Readonly and getter-only, so the deserializer appends each tag-3 entry to this existing
    /// list. Decoding into an instance that already holds rewards adds to them, and an empty list
    /// writes no bytes.
    /// </summary>
    private readonly global::System.Collections.Generic.List<GoldTask.sRewardList> _AwardList = new global::System.Collections.Generic.List<GoldTask.sRewardList>();

    [global::ProtoBuf.ProtoMember(3, Name=@"AwardList", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public global::System.Collections.Generic.List<GoldTask.sRewardList> AwardList
    {
      get { return _AwardList; }
    }

    private int _nTaskState;

    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"nTaskState", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nTaskState
    {
      get { return _nTaskState; }
      set { _nTaskState = value; }
    }
    private string _strNpcName;

    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"strNpcName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string strNpcName
    {
      get { return _strNpcName; }
      set { _strNpcName = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
  
}
