/*
 * Two tip kinds with implicit values: STAR is 0, ORDER is 1.
 */
namespace com.game.module.PowerStar
{
	public enum PowerStarTipsType  
    {
		STAR,//星灵秘籍XX%
        ORDER//全民战力No.X
    }
}
