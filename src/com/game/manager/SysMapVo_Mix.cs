/*
 * Holds an id and a fight_capacity value as public fields, with an empty constructor.
 */
using com.game.data;
using com.game.manager;
using com.net;

namespace com.game.manager {
	public class SysMapVo_Mix
	{
		public int id;
		public int fight_capacity;
		
		public SysMapVo_Mix()
		{
		}
	}
}
