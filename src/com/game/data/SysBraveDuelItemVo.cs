/*
 * Data row for one duel item; effect is jagged, while honor and diam are flat arrays.
 */
namespace com.game.data
{
	/**
	 * 类描述 ：勇斗奴隶竞技场育道具表
	 */
	public class SysBraveDuelItemVo
    {
        public uint unikey;
        public uint id;
        public string name;
        public string use;
        public uint[][] effect;
        public uint[] honor;
        public uint[] diam;
        public uint icon;
    }
}
