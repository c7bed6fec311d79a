/*
 * Protobuf contract for the medal preview reply, with one repeated field 1 of sXunzhangPreviewInfo
 * entries.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Achieve
{
	//--------------------------------------------------------------------------

	// Message	: Msg_S_C_Xunzhang_Preview
	// Desc		: 勋章预览

	[Serializable, ProtoContract(Name = @"Msg_S_C_Xunzhang_Preview")]
	public partial class Msg_S_C_Xunzhang_Preview : IExtensible
	{
		/// <summary>
		/// The list is read-only with no setter, so protobuf-net appends decoded entries into it.
		/// An absent field leaves it empty, never null.
		/// </summary>
		private readonly List<sXunzhangPreviewInfo> _XunZhangList = new List<sXunzhangPreviewInfo>();
		[ProtoMember(1, Name = @"XunZhangList", DataFormat = DataFormat.Default)]
		public List<sXunzhangPreviewInfo> XunZhangList
		{
			get { return _XunZhangList; }
		}
		private IExtension extensionObject;
		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
			{ return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
	}
}
