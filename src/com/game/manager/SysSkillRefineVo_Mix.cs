/*
 * Holds an id plus data_per and data_fixed values as public fields, with an empty constructor.
 */
using com.game.data;
using com.game.manager;
using com.net;

namespace com.game.manager {
	public class SysSkillRefineVo_Mix
	{
		public int id;
		public int data_per;
		public int data_fixed;
		
		public SysSkillRefineVo_Mix()
		{
		}
	}
}
