namespace PrayEquiptMsg
{
	#region Header

	/**
	* @file     : PrayEquipt.cs
	* @brief    : This file created by a tools (C# To Msg (Protocol for TX) v1.0)
	* @history  : NULL
	* @date     : 06/30/2016(mm/dd/yyyy) 16:17
	* @modify   : NULL
	* @note/log : Please do not modify this file unless
	*			  you know exactly what you are doing!!!
	*			  All The fields that DO NOT use Nullable are
	*			  required, use the Nullable<> for optional.
	*/
	using System;
	using System.Collections.Generic;
	using ProtoBuf;

	#endregion

	[Serializable, ProtoContract(Name = @"Msg_S_C_Pray_Equipt_Arrt_Shift_Info")]
	public class Msg_S_C_Pray_Equipt_Arrt_Shift_Info : IExtensible
	{
		#region Field

		private readonly List<sNeedItemInfo> _sNeedInfo = new List<sNeedItemInfo>();
		#endregion

		#region Property

		/// <summary>
		/// There is no setter. The serializer appends decoded items to this list, which is created
		/// at construction, so sNeedInfo is never null and an empty list writes nothing to the
		/// wire.
		/// </summary>
		[ProtoMember(1, Name = @"sNeedInfo", DataFormat = DataFormat.Default)]
		public List<sNeedItemInfo> sNeedInfo
		{
			get
			{
				return this._sNeedInfo;
			}
		}
		#endregion

		#region Extensible
		private IExtension extensionObject;

		IExtension IExtensible.GetExtensionObject(bool createIfMissing)
		{
			return Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
		}
		#endregion
	}
}
