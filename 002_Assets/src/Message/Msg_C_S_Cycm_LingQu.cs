/*
 * Request message with one required integer multiple, written with fully qualified protobuf-net
 * names.
 */
namespace XycmPackageMsg
{
  [global::ProtoBuf.ProtoContract(Name=@"Msg_C_S_Cycm_LingQu")]
  [global::System.Serializable]
  public class Msg_C_S_Cycm_LingQu : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Explicit parameterless constructor; nMultiple stays 0 until it is set.
    /// </summary>
    public Msg_C_S_Cycm_LingQu() {}
    
    private int _nMultiple;
    /// <summary>
    /// This is required field 1, so a multiple of 2 goes out as 0x08 0x02, and a multiple of 0 is
    /// still written.
    /// </summary>
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"nMultiple", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int nMultiple
    {
      get { return _nMultiple; }
      set { _nMultiple = value; }
    }
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }
}
