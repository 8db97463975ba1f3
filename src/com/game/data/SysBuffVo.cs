/*
 * Plain data row for one buff or debuff; it holds only public fields and has no logic.
 */
using UnityEngine;

namespace com.game.data
{
	public class SysBuffVo  
	{	
		public uint unikey;
		
		public int id;
		public string name;
		public string desc;

		public int lvl;
		public bool is_debuff;
		public int type;
		
		/// <summary>
		/// No length is fixed here, so readers must bounds-check before indexing.
		/// </summary>
		public int[] valueArray;
		public int last_type;
		public int last_val;
		public int last_val_pet;
		public int last_interval;
		public bool dead_remove;
		public int res;
        public bool show;
		public int effect;
		public int eff_position;
		public bool can_turn;
		public int target;//  0自己，1敌人第一个活着的目标  2敌人所有活着的目标
        public int state_perform;//效果表现类型/0-无/1-状态/2-免伤/3-反伤/4-空白类弹框/5-回血/6-加怒气上限/7-挑衅/8-上毒
    }
}
