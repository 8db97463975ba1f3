/*
 * Module numbers as int constants: one through ten by name, then 86 and 87, whose names spell out
 * their two digits.
 */
namespace com.game.consts
{
	public class ProtocolConst
	{
		public const int MODULE_ONE = 1;

		public const int MODULE_TWO = 2;

		public const int MODULE_THREE = 3;

		public const int MODULE_FOUR = 4;

		public const int MODULE_FIVE = 5;

		public const int MODULE_SIX = 6;

		public const int MODULE_SEVEN = 7;

		public const int MODULE_EIGHT = 8;

		public const int MODULE_NINE = 9;

		public const int MODULE_TEN = 10;

		public const int MODULE_EIGHT_SIX = 86;

		public const int MODULE_EIGHT_SEVEN = 87;
	}
}
