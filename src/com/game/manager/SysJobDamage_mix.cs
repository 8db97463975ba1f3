/*
 * Holds an id and a data_per value as public fields, with an empty constructor.
 */
using com.game.data;
using com.game.manager;
using com.net;

namespace com.game.manager {
	public class SysJobDamage_mix
	{
		public int id;
		public int data_per;
		
		public SysJobDamage_mix()
		{
		}
	}
}
