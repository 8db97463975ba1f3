/// <summary>
/// 操作类型
/// </summary>
public enum OperateType
{
	/// <summary>
	/// Values start at 1; no member is 0.
	/// </summary>
	open			= 1,	//打开
	flag			= 2,   //插旗
}
