/*
 * Declares a static id field and a message-dispatch callback delegate on the partial InterClient
 * component.
 */
using InterMsg;

using UnityEngine;

/*
 处理和服务器的通信逻辑
    主要是接收消息的处理(文档先行)
*/

public partial class InterClient : MonoBehaviour
{	
	//美容师ID
	private static uint mBeautySrcId = 0;

	public delegate void DispatchMsgCb(object id, object param, bool executeRightNow = false);
}
