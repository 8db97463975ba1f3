/*
 * A single int constant for player hurt-back move speed.
 */
namespace com.game.consts
{
	public class SpeedConst
	{
		public const int PlayerHurtBackMoveSpeed = 4;
	}
}
