/*
 * Synthesis cost row: currency type, cost amounts and required fragment count.
 */
namespace com.game.data
{
	public class SysCardCostVo 
	{
		public uint unikey;
		/** 合成货币类型(战魂（soul）100,军团币（1301）4103,金币500)）**/
		public uint type;
		/** 合成货币消耗(战魂（soul）数量,军团币数量,金币数量)**/
		public uint[] cost;
		/** 合成所需不同碎片数量**/
		public uint num;
    }
}
