using UnityEngine;

/// <summary>
/// 当Bugly捕获到Unity运行时异常时回调该对象
/// 以便SDK能够将堆栈信息上报到服务器
/// 注意 ：需要将SDK的回调API(BuglyAgent.RegisterLogCallback)设置为该函数，才能收到回调
/// </summary>
public abstract class BuglyCallback
{
	/// <summary>
	/// Implementations receive each Unity log entry with its text, stack trace and log type.
	/// </summary>
	public abstract void OnApplicationLogCallbackHandler(string condition, string stackTrace, LogType type);
}
