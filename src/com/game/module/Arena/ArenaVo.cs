/*
 * Carries one player's arena state as plain public fields: ranks, remaining challenges, wins,
 * cooldown, rewards and purchases.
 */
namespace Com.Game.Module.Arena
{
	public class ArenaVo
	{
		public uint rank;

		public uint bestRank;

		public ushort challengeRemainTimes;

		public ushort win;

		public uint cd;

		public long awardDiamBind;

		public long awardArenaCoin;

		public ushort buyTimes;

		public ushort curDiamond;
	}
}
