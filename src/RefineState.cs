/// <summary>
/// 式神界面状态
/// </summary>
public enum RefineState
{
    /// <summary>
    /// refine is 0, so it is the default state.
    /// </summary>
    refine = 0,		//融合
    extract = 1		//提取
}
