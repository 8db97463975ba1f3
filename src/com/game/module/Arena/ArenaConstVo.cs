/*
 * Holds the arena's fixed maximum challenge count as a shared static read-only value.
 */
namespace Com.Game.Module.Arena
{
	public class ArenaConstVo
	{
		public static readonly int CHALLENGE_TIMES_MAX = 10;
	}
}
