/*
 * Handles the task push window: the text of msg before '?' is split on '#', and unless the first
 * field is "nil" the quick-push panel opens in its "快速任务" form.
 */
using System.Collections.Generic;

public class TaskQuickPushHandler 
{
	public void OnHandle(Dictionary<object,object> windowparam)
	{
		string msg = (string)windowparam["msg"];
		msg = Global.SplitString(msg,'?')[0];
		
		string[] msgArray = Global.SplitString(msg,'#');
		
		string isConten = msgArray[0];
		string canYouYuan = msgArray[1];
		string buttonTalkId = msgArray[2];
		
		// For "nil", "nil#t#k=a:b" opens link "b".
		if(isConten.Equals("nil"))
		{
			string subStr1 = Global.SplitString(buttonTalkId,'=')[1];
			string subStr2 = Global.SplitString(subStr1,':')[1];
			Global.uiMsgReceive._xmlDataParse.ParseLinkText(subStr2,string.Empty,false);
		}
		else
		{
			EquipQuickPush.InitParam initParam = new EquipQuickPush.InitParam();
			initParam.panelName = "快速任务";
			initParam.param1 = msg;
			
			UIManager.GetInstance().OpenCommon("equipquickpush",initParam);
		}
	}
}
