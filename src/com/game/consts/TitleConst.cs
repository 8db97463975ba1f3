/*
 * Two constants: a uint title id and an int type code.
 */
namespace com.game.consts
{
	public class TitleConst
	{
		public const uint MARRY_TITLE = 30005u;

		public const int TYPE_LUANDOU = 6;
	}
}
