/*
 * Two menu views: StateLevelView is 0 and the default, GuardView is 1.
 */
namespace com.game.module.StateLevel
{
    public enum ViewTypeMenu 
    {
		StateLevelView = 0,       // 国力
		GuardView =1              // 国护
	}
}
