/// <summary>
/// 任务类型
/// </summary>

public class TaskType {
	/// <summary>
	/// Fixed task ids that TaskManager compares task ids and current against.
	/// </summary>
	public const int MainLine = 150;		//主线任务
	public const int DemondSlayer = 153;	//除妖
	public const int Lilian = 154;			//历练
	public const int Collect = 405;			//采集
}
