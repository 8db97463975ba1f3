/*
 * Duel rank row: section, figure and rank_id numbers, a rank array and jagged reward rows.
 */
namespace com.game.data
{
	/**
	 * 类描述 ： 勇斗奴隶竞技场军衔表
	 */
	
	public class SysBraveDuelRankVo
    {
        public uint unikey;
        public uint section;
        public uint figure;
        public uint rank_id;
        public uint[] rank;
        public uint[][] reward;
        public uint title;
    }
}
