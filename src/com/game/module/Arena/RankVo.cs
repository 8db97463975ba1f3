/*
 * Carries one leaderboard row as public fields: rank, name, level and fight number.
 */
namespace Com.Game.Module.Arena
{
	public class RankVo
	{
		public ushort rank;

		public string name;

		public uint level;

		public ulong fightNum;
	}
}
