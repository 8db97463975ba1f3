/*
 * Four clear-data kinds numbered 0 to 3; TYPE_KILL_MONSTER is the default.
 */
namespace com.game.module.copy
{
	public enum CopyClearDataType{
        TYPE_KILL_MONSTER = 0,
        TYPE_CONTINUE_CUT = 1,
        TYPE_COLLECT_ITEM = 2,
        TYPE_LIVE_TIME = 3
    };
}
