/*
 * Window categories and draw layers; ViewLayer values rise from BaseLayer 0 to NoneLayer 6.
 */
namespace com.game.module.test
{
    public enum ViewType
    {
        NormalView = 0,            // 默认窗口类型
        BattleView = 1,              // 战斗的窗口类型
        /// <summary>
        /// ViewType skips 2, so CityView is 3 rather than the next value.
        /// </summary>
        CityView = 3              // 城中的窗口类型
    }

    public enum ViewLayer
    {
        BaseLayer=0,
        LowLayer=1,
        MiddleLayer=2,
        HighLayer=3,
        TopLayer=4,
		/// <summary>
		/// 用于处理顶层的UICamera遮挡主层UICamera&amp;模型中UICamera事件的问题<para></para>
		/// </summary>
		TopUILabyer = 5,
        NoneLayer=6
    }
}
