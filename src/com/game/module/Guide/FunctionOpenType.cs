using UnityEngine;

namespace com.game.module.Guide {
	/// <summary>
	/// Starts at 1, so a default of 0 matches no open type.
	/// </summary>
	public enum FunctionOpenType{
		DownLow=1,		//下提示条，对应UIPanel8(因为处理底部对齐所以位置靠下)
		DownHight=2,	//下提示条，对应UIPanel7
		Up=3,			//上提示条，对应UIPanel6
		Normal=4,		//没有提示条
		BottomRight = 5 //右下提示条 默认是下高 增幅定于10 对应UIPanel6(为了显示也是重新创建一个UIPanel6)
	}
}
